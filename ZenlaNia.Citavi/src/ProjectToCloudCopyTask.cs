/*
 * Creates a cloud copy of a local project as a hidden background task. RunAsync writes the project
 * and its settings as XML into a new temp folder, zips each XML file and deletes it, asks the web
 * API for a temporary blob container, and uploads every top-level file of the folder through
 * UploadFileAsync. It then runs the uploadEnd web job with the name, description and container
 * name. RunAsync and UploadFileAsync share _fileCount and _uploadedCount for progress. Errors are
 * logged and not rethrown, and removal of the temp folder is attempted whatever happens.
 */
using Azure;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;
using Azure.Storage.Blobs.Specialized;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Azure.Storage;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi
{
	public class ProjectToCloudCopyTask : BackgroundTask
	{
		#region Fields

		/// <summary>
		/// Lower case so they equal the names Path.ChangeExtension builds from the lower-case XML
		/// paths, e.g. "project.xml" becomes "project.zip", which UploadFileAsync compares
		/// ordinally.
		/// </summary>
		private static readonly string ProjectZipFileName = "Project.zip".ToLowerInvariant();
		private static readonly string ProjectXmlFileName = "Project.xml".ToLowerInvariant();
		private static readonly string ProjectSettingsZipFileName = "ProjectSettings.zip".ToLowerInvariant();
		private static readonly string ProjectSettingsXmlFileName = "ProjectSettings.xml".ToLowerInvariant();

		/// <summary>
		/// _fileCount is set before the uploads start; _uploadedCount counts finished files and
		/// sets the percentage UploadFileAsync reports.
		/// </summary>
		private int _fileCount;
		private int _uploadedCount;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Both arguments are required; backgroundTaskSettings may be null and is passed on to the
		/// base task.
		/// </summary>
		public ProjectToCloudCopyTask(Project project, CreateCloudCopySettings createCloudCopySettings, BackgroundTaskSettings backgroundTaskSettings = null) : base(backgroundTaskSettings)
		{
			if (project == null)
			{
				throw new ArgumentNullException("Project");
			}

			if (createCloudCopySettings == null)
			{
				throw new ArgumentNullException("createCloudCopySettings");
			}

			Project = project;
			CopySettings = createCloudCopySettings;
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Set in RunAsync from the temporary container response, before UploadFileAsync first uses
		/// it.
		/// </summary>
		public BlobContainerClient Container { get; private set; }

		public override bool Hidden
		{
			get { return true; }
		}

		public override bool AllowPending
		{
			get { return false; }
		}

		#region Client Upload Properties

		/// <summary>
		/// ProjectKey and ProjectUrl are filled from the uploadEnd result only when it has those
		/// keys; otherwise they stay null.
		/// </summary>
		public string ProjectKey { get; private set; }

		public string ProjectUrl { get; private set; }

		public CreateCloudCopySettings CopySettings { get; private set; }

		#endregion Client Upload Properties

		#region WebJob Upload Properties

		/// <summary>
		/// Container name of the temporary container, sent to the uploadEnd web job as
		/// TemporaryKey.
		/// </summary>
		public string TemporaryKey { get; private set; }

		#endregion WebJob Upload Properties

		#endregion Properties

		#region Methods

		protected override async Task RunAsync()
		{
			DirectoryInfo tempDirectory = null;
			try
			{
				// A random file name without its extension gives a new folder under the temp path,
				// so separate runs don't share files.
				tempDirectory = new DirectoryInfo( Path.Combine( Path.GetTempPath(), Path.GetFileNameWithoutExtension( Path.GetRandomFileName() ) ) );
				tempDirectory.Create();

				// Write Project.xml and ProjectSettings.xml
				var tempProjectXmlFullPath = Path.Combine( tempDirectory.FullName, ProjectXmlFileName );
				var tempProjectSettingsXmlFullPath = Path.Combine( tempDirectory.FullName, ProjectSettingsXmlFileName );

				var writeProjectDataToXmlSettings = new WriteProjectDataToXmlSettings()
				{
					// Options for the cloud copy.
					IncludeLinkedFiles = CopySettings.IncludeLinkedFiles,
					SaveReferenceCover = CopySettings.SaveReferenceCover,

					// Settings that better fit our needs.
					SaveAsCloudDbXml = true,
					WriteProjectSettings = false,
					WriteContactInfosAsPlainText = true
				};

				Project.SaveAsXml( tempProjectXmlFullPath, CancellationToken, Progress, writeProjectDataToXmlSettings, ProjectXmlExportCompatibility.Citavi6 );
				// Both settings objects are saved into this one store, which writes to the same
				// path as tempProjectSettingsXmlFullPath.
				var uploadProjectSettingsStore = new XmlSettingsStore( Path.Combine( tempDirectory.FullName, ProjectSettingsXmlFileName ), IdentityType.Citavi );
				// Each settings object is read from its provider before it is saved, so the store
				// gets the provider's current values.
				await Project.ProjectSettings.Provider.ReadSettingsAsync( CancellationToken, Project.ProjectSettings, Project.ProjectUserSettings );
				await Project.ProjectSettings.SaveAsync( uploadProjectSettingsStore, CancellationToken );
				await Project.ProjectUserSettings.Provider.ReadSettingsAsync( CancellationToken, Project.ProjectUserSettings );
				await Project.ProjectUserSettings.SaveAsync( uploadProjectSettingsStore, CancellationToken );
				var zipFileInfo = new FileInfo( Path.ChangeExtension( tempProjectXmlFullPath, ".zip" ) );
				// The two zips run in parallel on the thread pool, and each archive holds one
				// entry named like its XML file.
				var zippingProjectXmlTask = Task.Run( () =>
				{
					using ( var archive = ZipFile.Open( zipFileInfo.FullName, ZipArchiveMode.Create ) )
					{
						archive.CreateEntryFromFile( tempProjectXmlFullPath, ProjectXmlFileName );
					}
				} );
				// The awaited continuations below run whatever the outcome of zipping, so the
				// await waits for the deletes.
				var zipFileInfo1 = new FileInfo( Path.ChangeExtension( tempProjectSettingsXmlFullPath, ".zip" ) );
				var zippingProjectSettingsXmlTask = Task.Run( () =>
				{
					using ( var archive = ZipFile.Open( zipFileInfo1.FullName, ZipArchiveMode.Create ) )
					{
						archive.CreateEntryFromFile( tempProjectSettingsXmlFullPath, ProjectSettingsXmlFileName );
					}
				} );

				// Delete the xml files when zipping has finished.
				await Task.WhenAll(
					zippingProjectXmlTask.ContinueWith( t => { File.Delete( tempProjectXmlFullPath ); } ),
					zippingProjectSettingsXmlTask.ContinueWith( t => { File.Delete( tempProjectSettingsXmlFullPath ); } )
				);
				// Write Project.xml and ProjectSettings.xml

				// Request Temporary Container
				var temporaryContainerResponse = await CitaviWebApiClient.GetFromCitaviApiAsync( CitaviAccount.WebApiClient, "getTemporaryContainer", CancellationToken, true );
				// A non-success status throws here and ends the run in the catch below, before
				// anything is uploaded.
				temporaryContainerResponse.EnsureSuccessStatusCode();
				var azureBlobAccess = await temporaryContainerResponse.Content.ReadAsAsync<AzureBlobAccess>();
				TemporaryKey = azureBlobAccess.ContainerName;
				// The shared access signature is appended to the container URI to authorise the
				// client; a null Uri adds an empty string.
				Container = new BlobContainerClient( new Uri( azureBlobAccess.Uri?.ToString() + azureBlobAccess.SharedAccessSignature ) );
				// Request Temporary Container

				var fileInfos = tempDirectory.GetFiles( "*.*", SearchOption.TopDirectoryOnly );
				// Set before the loop because UploadFileAsync divides by it; with no files the
				// loop never runs.
				_fileCount = fileInfos.Length;
				
				foreach ( var fileInfo in fileInfos )
				{
					// Upload to Azure Blob
					await UploadFileAsync(fileInfo, CancellationToken, Progress);
				}

				// WebJob Call
				var requestBody = new Dictionary<string, string>
				{
					{ "ProjectName", CopySettings.ProjectName },
					{ "Description", CopySettings.Description ?? string.Empty  },
					{ "TemporaryKey", TemporaryKey}
				};

				ReportProgress( ProjectCloudUploadStatus.ProjectCreating, Strings.ProjectCloudUpload_WaitingForActivation );
				var webJobres = await new CitaviWebJob( CitaviAccount.WebApiClient, "uploadEnd" ).RunAsync( requestBody, CancellationToken, Progress, 60000 );

				if ( webJobres.ContainsKey( "ProjectKey" ) )
				{
					ProjectKey = webJobres["ProjectKey"];
				}

				if ( webJobres.ContainsKey( "ProjectUrl" ) )
				{
					ProjectUrl = webJobres["ProjectUrl"];
				}

				// Reports completion with ProjectUrl, which is null when the job result had no
				// such key.
				ReportProgress( ProjectCloudUploadStatus.Complete, ProjectUrl );
			}
			catch ( Exception ex )
			{
				// Any failure above, cancellation included, is logged and not rethrown, so the
				// returned task completes normally.
				Telemetry.TrackException( ex, SeverityLevel.Error, ExceptionFlow.Eat );
			}
			finally
			{
				// Remove folder
				try
				{
					if ( tempDirectory != null )
					{
						if ( tempDirectory.Exists )
						{
							try
							{
								// Files are set to Normal first because a recursive
								// Directory.Delete fails on read-only files; a failure here is
								// logged and the delete still runs.
								foreach ( var fs in tempDirectory.GetFileSystemInfos( "*.*", SearchOption.AllDirectories ).OfType<FileInfo>() )
								{
									fs.Attributes = FileAttributes.Normal;
								}
							}
							catch ( Exception ex )
							{
								Telemetry.TrackException( ex, SeverityLevel.Warning, ExceptionFlow.Eat );
							}

							tempDirectory.Delete( true );
						}
					}
				}
				catch ( Exception ex )
				{
					// Cleanup failures are logged as warnings and never leave the finally block.
					Telemetry.TrackException( ex, SeverityLevel.Warning, ExceptionFlow.Eat );
				}
			}
		}

		/// <summary>
		/// Uploads one file unless a blob of that name already exists. The two zips keep their own
		/// names; any other file is stored under its metadata's PhysicalName and gets that metadata
		/// and, if present, its ContentType header.
		/// </summary>
		private async Task UploadFileAsync( FileInfo fileInfo, CancellationToken cancellationToken, IProgress<PercentageAndTextProgressInfo> progress )
		{
			var fileName = fileInfo.Name;
			if ( fileInfo.Name.Equals( ProjectSettingsZipFileName, System.StringComparison.Ordinal ) ||
			fileInfo.Name.Equals( ProjectZipFileName, System.StringComparison.Ordinal ) )
			{
				using ( var fileStream = new FileStream( fileInfo.FullName, FileMode.Open, FileAccess.Read ) )
				{
					var blob = Container.GetBlockBlobClient( fileInfo.Name );

					// Only if it doesn't exist already.
					if ( !await blob.ExistsAsync() )
					{
						await blob.UploadAsync( fileStream, cancellationToken: cancellationToken );
					}
				}
			}
			else
			{
				var metadata = fileInfo.GetMetadata();
				var blob = Container.GetBlockBlobClient( metadata["PhysicalName"] );

				// Only if it doesn't exist already.
				if ( !await blob.ExistsAsync() )
				{
					using ( var fileStream = new FileStream( fileInfo.FullName, FileMode.Open, FileAccess.Read ) )
					{
						await blob.UploadAsync( fileStream, cancellationToken: cancellationToken );
					}

					// Add metadata to blob.
					await blob.SetMetadataAsync( metadata, cancellationToken: cancellationToken );
					var contentDisposition = ( await blob.GetPropertiesAsync() )?.Value?.ContentDisposition;
					// The name shown in progress comes from the blob's Content-Disposition when
					// one can be parsed; otherwise the local name is kept.
					fileName = LinkedResourceUtility.FileNameFromContentDisposition( contentDisposition ) ?? fileName;

					if ( metadata.TryGetValue( "ContentType", out var contentType ) )
					{
						blob.SetHttpHeaders( new BlobHttpHeaders() { ContentType = contentType } );
					}
				}
			}

			// The percentage is computed before the increment, so with 4 files the reports are 0,
			// 25, 50 and 75, skipped existing blobs included.
			ReportProgress( _uploadedCount * 100 / _fileCount, string.Format( Strings.ProjectCloudUpload_FileUpload, fileName ) );
			_uploadedCount++;
		}

		#endregion Methods
	}

	/// <summary>
	/// Options for one cloud copy; by default all linked files are included and covers are saved.
	/// IncludeLinkedFiles and SaveReferenceCover go to the XML export, and ProjectName and
	/// Description go to the uploadEnd job.
	/// </summary>
	public class CreateCloudCopySettings
	{
		#region Properties

		public string ProjectName { get; set; }

		public string Description { get; set; }

		public IncludeLinkedFilesType IncludeLinkedFiles { get; set; } = IncludeLinkedFilesType.All;

		public bool SaveReferenceCover { get; set; } = true;

		#endregion Properties
	}
}

/*
 * Derives and caches the output locations for one export run from the export settings, the project
 * name and an optional name extension. The constructor builds DirectoryName before the base file
 * name, and that order must hold because the file-name fallback reads DirectoryName. Each path
 * property is computed on first access and then cached. Every file property builds on
 * TargetDirectory except ZipFile, which sits under the zip target setting, so changes made to the
 * settings after the first read are not reflected.
 */
using System.IO;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	public class ExporterPathes
	{
		public ExporterPathes(ExporterSettings exportToZipDialogSettings, Project project, string nameExtensions)
		{
			_nameExtension = nameExtensions;
			_exportToZipDialogSettings = exportToZipDialogSettings;
			// For a project named Thesis this gives Export_Thesis_ followed by CreationDate
			// formatted as yyyy-MM-dd_HHmmss.
			DirectoryName = string.Format("Export_{0}_{1:yyyy-MM-dd_HHmmss}", project.Name, _exportToZipDialogSettings.CreationDate);
			_fileName = GenerateFileName(project);
		}

		/// <summary>
		/// Held by reference and read lazily by the path properties, so its values at each
		/// property's first access are what count.
		/// </summary>
		private ExporterSettings _exportToZipDialogSettings;
		private readonly string _fileName;
		private readonly string _nameExtension;

		#region Pathes

		/// <summary>
		/// Each cached path stays null until its property is first read.
		/// </summary>
		private DirectoryInfo _targetDirectory;
		private FileInfo _citaviFile;
		private FileInfo _excelFile;
		private FileInfo _risFile;
		private FileInfo _docxFile;
		private FileInfo _pdfFile;
		private FileInfo _zipFile;

		#endregion

		#region Properties

		/// <summary>
		/// Takes the project name, the free name, or for any other option value DirectoryName, then
		/// optionally appends _yyyy-MM-dd for Date or _yyyy-MM-dd_HHmmss for DateAndTime. Any other
		/// date option leaves the name unchanged. Example: Thesis with ProjectName and Date gives
		/// Thesis_ plus the creation date.
		/// </summary>
		private string GenerateFileName(Project project)
		{
			var filename = string.Empty;

			switch (_exportToZipDialogSettings.SelectDataFormatPage_FileNameOptions)
			{
				case SelectDataFormatPage_FileNameOptions.ProjectName:
					filename = project.Name;
					break;
				case SelectDataFormatPage_FileNameOptions.FreeName:
					filename = _exportToZipDialogSettings.SelectDataFormatPage_FreeName;
					break;
				default:
					filename = DirectoryName;
					break;
			}

			if (_exportToZipDialogSettings.SelectDataFormatPage_AddDateTimeToName)
			{
				switch (_exportToZipDialogSettings.SelectDataFormatPage_AddDateTimeOptions)
				{
					case SelectDataFormatPage_AddDateTimeOptions.Date:
						filename = string.Format("{0}_{1:yyyy-MM-dd}", filename, _exportToZipDialogSettings.CreationDate);
						break;
					case SelectDataFormatPage_AddDateTimeOptions.DateAndTime:
						filename = string.Format("{0}_{1:yyyy-MM-dd_HHmmss}", filename, _exportToZipDialogSettings.CreationDate);
						break;
				}
			}

			return filename;
		}

		public string DirectoryName { get; }

		/// <summary>
		/// In ZIP mode this is DirectoryName under the temp path, and the name extension is
		/// ignored; otherwise it is DirectoryName under the target directory, with the extension as
		/// a further subfolder when one is given.
		/// </summary>
		public DirectoryInfo TargetDirectory
		{
			get
			{
				if (_targetDirectory == null)
				{
					_targetDirectory = _exportToZipDialogSettings.SelectExportTargetPage_TargetOptions == SelectExportTargetPage_Options.ZIP
										   ? new DirectoryInfo(Path.Combine(Path.GetTempPath(), DirectoryName))
										   : !string.IsNullOrEmpty(_nameExtension)
											   ? new DirectoryInfo(Path.Combine(_exportToZipDialogSettings.SelectExportTargetPage_TargetDirectory, DirectoryName, _nameExtension))
											   : new DirectoryInfo(Path.Combine(_exportToZipDialogSettings.SelectExportTargetPage_TargetDirectory, DirectoryName));
				}

				return _targetDirectory;
			}
		}

		/// <summary>
		/// The file name is the base name, plus _ and the name extension when one is given, then
		/// .ctv6. The Excel, RIS, Word and PDF properties follow the same pattern with their own
		/// endings.
		/// </summary>
		public FileInfo CitaviFile
		{
			get
			{
				if (_citaviFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_citaviFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}_{_nameExtension}.ctv6"));
					}
					else
					{
						_citaviFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}.ctv6"));
					}
				}

				return _citaviFile;
			}
		}

		public FileInfo ExcelFile
		{
			get
			{
				if (_excelFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_excelFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}_{_nameExtension}.xlsx"));
					}
					else
					{
						_excelFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}.xlsx"));
					}
				}

				return _excelFile;
			}
		}

		public FileInfo RisFile
		{
			get
			{
				if (_risFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_risFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}_{_nameExtension}.ris"));
					}
					else
					{
						_risFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}.ris"));
					}
				}

				return _risFile;
			}
		}

		public FileInfo DocxFile
		{
			get
			{
				if (_docxFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_docxFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}_{_nameExtension}.docx"));
					}
					else
					{
						_docxFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}.docx"));
					}
				}

				return _docxFile;
			}
		}

		public FileInfo PdfFile
		{
			get
			{
				if (_pdfFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_pdfFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}_{_nameExtension}.pdf"));
					}
					else
					{
						_pdfFile = new FileInfo(Path.Combine(TargetDirectory.FullName, $"{_fileName}.pdf"));
					}
				}

				return _pdfFile;
			}
		}

		/// <summary>
		/// With a name extension the archive becomes DirectoryName/extension.zip under the zip
		/// target; otherwise it is DirectoryName.zip directly in it.
		/// </summary>
		public FileInfo ZipFile
		{
			get
			{
				if (_zipFile == null)
				{
					if (!string.IsNullOrEmpty(_nameExtension))
					{
						_zipFile = new FileInfo(Path.Combine(_exportToZipDialogSettings.SelectExportTargetPage_TargetZip, DirectoryName, $"{_nameExtension}.zip"));
					}
					else
					{
						_zipFile = new FileInfo(Path.Combine(_exportToZipDialogSettings.SelectExportTargetPage_TargetZip, DirectoryName + ".zip"));
					}
				}

				return _zipFile;
			}
		}

		#endregion
	}
}

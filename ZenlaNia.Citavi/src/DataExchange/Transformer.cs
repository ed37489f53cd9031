using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
	public class Transformer : MarshalByRefObject, IDisposable
	{
		#region Fields
		public const string PubMedOnlineImportTransformerIdString = "a9ad523d-076e-46ce-994c-e44c07df41f0";

		private string _author = "Copyright © 2017 Example Ltd. All rights reserved.";
		private bool _builtIn = true;
		private Version _citaviVersion = new Version(4, 0, 0, 0);
		private CultureInfo _culture = CultureInfo.GetCultureInfo("en-US");
		private ImportFieldEditing _fieldEditing;
		private string _name = string.Empty;
		private string _fileName = string.Empty;
		private Guid _id = Guid.Empty;
		private bool _isInEdit;
		private Mapping _mapping;
		private RecordLayout _recordLayout;
		private SubEncoding _subEncoding = new SubEncoding();
		private int _version = 1;
		private TransformerBibTeXExportSettings _bibTeXExportSettings;
		private TransformerFileImportSettings _fileImportSettings;
		private TransformerFileExportSettings _fileExportSettings;
		private TransformerOnlineExportSettings _onlineExportSettings;
		private TransformerOnlineImportSettings _onlineImportSettings;
		private InformationProviderType _provider;
		private TransformerType _transformerType;
		private SemaphoreSlim ParallelWorkSemSim = new SemaphoreSlim(4); // magic number for the best multi-threaded cpu performance.
		#endregion Fields

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Transformer"/> class.
		/// </summary>
		public Transformer()
		{
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether this instance is valid.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid { get; private set; } = true;

		/// <summary>
		/// Gets the author.
		/// </summary>
		/// <value>The author.</value>
		public string Author
		{
			get { return _author; }
			set { _author = value; }
		}

		/// <summary>
		/// Gets or sets the access.
		/// </summary>
		/// <value>The access.</value>
		public TransformerAccess Access { get; private set; }

		/// <summary>
		/// Gets or sets the bibliography export settings.
		/// </summary>
		/// <value>The BibTeX export settings.</value>
		public TransformerBibTeXExportSettings BibTeXExportSettings
		{
			get { return _bibTeXExportSettings; }
			set { _bibTeXExportSettings = value; }
		}

		/// <summary>
		/// Gets a value indicating whether [built in].
		/// </summary>
		/// <value><c>true</c> if [built in]; otherwise, <c>false</c>.</value>
		public bool BuiltIn
		{
			get { return _builtIn; }
		}

		/// <summary>
		/// Gets the citavi version.
		/// </summary>
		/// <value>
		/// The citavi version.
		/// </value>
		public Version CitaviVersion
		{
			get { return _citaviVersion; }
		}

		/// <summary>
		/// Gets or sets the possible concentration areas.
		/// </summary>
		/// <value>The concentration areas.</value>
		public ConcentrationArea ConcentrationAreas { get; set; }

		/// <summary>
		/// Gets the culture.
		/// </summary>
		/// <value>The culture.</value>
		public CultureInfo Culture
		{
			get { return _culture; }
			internal set { _culture = value; }
		}

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// The name as shown (and saved as "DisplayName").
		/// </summary>
		public string DisplayName => Name;

		/// <summary>
		/// Gets the field editing.
		/// </summary>
		/// <value>The field editing.</value>
		public ImportFieldEditing FieldEditing
		{
			get { return _fieldEditing; }
			internal set { _fieldEditing = value; }
		}

		/// <summary>
		/// Gets the name of the file.
		/// </summary>
		/// <value>The name of the file.</value>
		public string FileName
		{
			get { return _fileName; }
			internal set { _fileName = value; }
		}

		/// <summary>
		/// Gets or sets the file export settings.
		/// </summary>
		/// <value>The file export settings.</value>
		public TransformerFileExportSettings FileExportSettings
		{
			get { return _fileExportSettings; }
			set { _fileExportSettings = value; }
		}

		/// <summary>
		/// Gets or sets the file import settings.
		/// </summary>
		/// <value>The file import settings.</value>
		public TransformerFileImportSettings FileImportSettings
		{
			get { return _fileImportSettings; }
			set { _fileImportSettings = value; }
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is in edit mode.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is in edit mode; otherwise, <c>false</c>.
		/// </value>
		public bool IsInEditMode
		{
			get { return _isInEdit; }
			set { _isInEdit = value; }
		}

		/// <summary>
		/// Gets a value indicating whether this instance is disposed.
		/// </summary>
		/// <value><c>true</c> if this instance is disposed; otherwise, <c>false</c>.</value>
		public bool IsDisposed
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets the keywords.
		/// </summary>
		/// <value>The keywords.</value>
		public string Keywords
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the mapping.
		/// </summary>
		/// <value>The mapping.</value>
		public Mapping Mapping
		{
			get { return _mapping; }
			internal set { _mapping = value; }
		}

		/// <summary>
		/// Gets the online export settings.
		/// </summary>
		/// <value>The online export settings.</value>
		public TransformerOnlineExportSettings OnlineExportSettings
		{
			get { return _onlineExportSettings; }
		}

		/// <summary>
		/// Gets or sets the online import settings.
		/// </summary>
		/// <value>The online import settings.</value>
		public TransformerOnlineImportSettings OnlineImportSettings
		{
			get { return _onlineImportSettings; }
			internal set { _onlineImportSettings = value; }
		}

		/// <summary>
		/// Gets or sets the provider.
		/// </summary>
		/// <value>The provider.</value>
		public InformationProviderType Provider
		{
			get { return _provider; }
			set { _provider = value; }
		}

		/// <summary>
		/// Gets or sets the file layout.
		/// </summary>
		/// <value>The file layout.</value>
		public RecordLayout RecordLayout
		{
			get { return _recordLayout; }
			internal set { _recordLayout = value; }
		}

		/// <summary>
		/// Gets the version.
		/// </summary>
		/// <value>The version.</value>
		public int Version
		{
			get { return _version; }
			private set { _version = value; }
		}

		/// <summary>
		/// Gets or sets the sub encoding.
		/// </summary>
		/// <value>The sub encoding.</value>
		internal SubEncoding SubEncoding
		{
			get { return _subEncoding; }
			set { _subEncoding = value; }
		}

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public BackOfficeEntityStatus Status { get; set; }

		/// <summary>
		/// Gets the type.
		/// </summary>
		/// <value>The type.</value>
		public TransformerType TransformerType
		{
			// Computed once and cached: the flags are only derived while the stored value is
			// Undefined, so setting a settings object later does not change an already computed
			// type.
			get
			{
				if (this._transformerType == TransformerType.None)
				{
					// RecordLayout is read only when file import settings exist; a converter with
					// file import settings must also have a record layout.
					if (FileImportSettings != null && RecordLayout.Format == ImportRecordFormat.Application)
					{
						_transformerType |= TransformerType.ApplicationImport;
					}
					else if (FileImportSettings != null)
					{
						_transformerType |= TransformerType.FileImport;
					}

					if (FileExportSettings != null)
					{
						_transformerType |= TransformerType.FileExport;
					}

					if (BibTeXExportSettings != null)
					{
						_transformerType |= TransformerType.BibTeXExport;
					}

					if (OnlineImportSettings != null)
					{
						_transformerType |= TransformerType.OnlineImport;
					}

					if (OnlineExportSettings != null)
					{
						// This assigns instead of OR-ing, so a converter with online export
						// settings reports only OnlineExport and the flags gathered above are
						// discarded.
						_transformerType = TransformerType.OnlineExport;
					}

				}
				return _transformerType;
			}
		}

		/// <summary>
		/// The ArxivTransformerId
		/// </summary>
		public static readonly Guid ArxivTransformerId = new Guid("182157e7-52c0-4c69-81da-b031fd222706");

		/// <summary>
		/// The BibTexExportTransformerId
		/// </summary>
		public static readonly Guid BibTeXExportTransformerId = new Guid("af1377fb-e271-40b0-aee5-1020de3878d7");

		/// <summary>
		/// The BibTexTransformerId
		/// </summary>
		public static readonly Guid BibTeXImportTransformerId = new Guid("9706f3c1-af51-445b-9b69-3ce37d6173d7");

		/// <summary>
		/// The Bookends transformer GUID
		/// </summary>
		public static readonly Guid Bookends = new Guid("ACCAC5CE-8C4A-40FC-823B-2F0810A1D4B9");

		/// <summary>
		/// The CrossRefMetaData GUID
		/// </summary>
		public static readonly Guid CrossRefMetaData = new Guid("354EF331-D977-4DE3-6235-192CE9B019BD");

		/// <summary>
		/// The CrossRefId
		/// </summary>
		public static readonly Guid CrossRefTransformerId = new Guid("CC35FE7F-7D00-4816-9304-71121159FEF4");

		/// <summary>
		/// The DataCiteTransformerId
		/// </summary>
		public static readonly Guid DataCiteTransformerId = new Guid("1FD49CBA-D8E0-4D71-B031-FD54D0777C2E");

		/// <summary>
		/// EndNote File-Format
		/// </summary>
		public static readonly Guid EndNoteTaggedTransformerId = new Guid("1bdc9da0-123c-4cdf-96de-b9fe2eaef9da");

		/// <summary>
		/// EndNote Web-Format
		/// </summary>
		public static readonly Guid EndNoteXmlTransformerId = new Guid("ACCAC5CE-8C4A-40FC-823B-2F0810A1D4B8");

		/// <summary>
		/// The FIS_Datenbank transformer GUID
		/// </summary>
		public static readonly Guid FISTransformerId = new Guid("1bdc9da0-7986-4cdf-96de-b9fe2eaef9da");

		/// <summary>
		/// The GbvTransformerId
		/// </summary>
		public static readonly Guid GbvTransformerId = new Guid("b7978129-4fcd-4112-a462-26bfed698a9f");

		/// <summary>
		/// The K10PlusTransformerId
		/// </summary>
		public static readonly Guid K10PlusTransformerId = new Guid("df091162-859e-4ff3-a04d-466ecad29d83");

		/// <summary>
		/// The LoCTransformerId
		/// </summary>
		public static readonly Guid LoCTransformerId = new Guid("5fb9465a-e25b-4941-a8fb-1a97bf142413");

		/// <summary>
		/// The OpenUrlResolverTransformerId
		/// </summary>
		public static readonly Guid OpenUrlResolverTransformerId = new Guid("F1F11DC3-E558-4669-865E-A5BF6E40CF08");

		/// <summary>
		/// The OvidTransformerId
		/// </summary>
		public static readonly Guid OvidTransformerId = new Guid("E9E3B4CE-A7C3-4704-99B0-D845B8FF1309");

		/// <summary>
		/// The ScienceDirectTransformerId
		/// </summary>
		public static readonly Guid ScienceDirectTransformerId = new Guid("a3538628-7318-4b9b-af2c-bfd04a3ef9d6");

		/// <summary>
		/// The ProCite transformer GUID
		/// </summary>
		public static readonly Guid ProCiteTransformerId = new Guid("d7278a36-8cb0-4bc3-7766-3e574412ae2e");

		/// <summary>
		/// The PubMedCentral-Online GUID
		/// </summary>
		public static readonly Guid PubMedCentralOnlineImportTransformerId = new Guid("0b94bd1e-3327-4921-bc6c-974ad02dc70e");

		/// <summary>
		/// The PubMed-File GUID
		/// </summary>
		public static readonly Guid PubMedFileImportTransformerId = new Guid("3d2c0414-066b-4a30-b011-06136eb493f9");

		/// <summary>
		/// The PubMed-Online GUID
		/// </summary>
		public static readonly Guid PubMedOnlineImportTransformerId = new Guid("a9ad523d-076e-46ce-994c-e44c07df41f0");

		/// <summary>
		/// The ReferenceManagerTransformerId
		/// </summary>
		public static readonly Guid ReferenceManagerTransformerId = new Guid("1bdc9da0-3265-1236-96de-b9fe2eaef9da");

		/// <summary>
		/// The RefWorksTransformerId
		/// </summary>
		public static readonly Guid RefWorksTransformerId = new Guid("9b710eaa-1302-4a8a-b26b-4516565f0052");

		/// <summary>
		/// The RISTransformerId
		/// </summary>
		public static readonly Guid RISTransformerId = new Guid("1bdc9da0-328c-4cdf-96de-b9fe2eaef9da");

		/// <summary>
		/// The WorldCatTransformerId
		/// </summary>
		public static readonly Guid WorldCatTransformerId = new Guid("b7978129-4fcd-2075-a462-26bfed698a9f");

		/// <summary>
		/// The WoSTransformerId
		/// </summary>
		public static readonly Guid WoSTransformerId = new Guid("591ceeeb-d70b-9532-6325-aafad9076dda");

		/// <summary>
		/// The Mendeley transformer
		/// </summary>
		public static readonly Guid MendeleyTransfromerId = new Guid("3a8ad1aa-d722-459f-8c9e-58857b17f660");

		/// <summary>
		/// The Mendeley transformer API
		/// </summary>
		public static readonly Guid MendeleyApiTransformerId = new Guid("3a8ad1aa-d722-459f-8c9e-58857b17f661");

		/// <summary>
		/// The Zotero transformer GUID
		/// </summary>
		public static readonly Guid ZoteroTransformerId = new Guid("250f19cb-9f05-4683-a0b9-764b8b68a17a");

		/// <summary>
		/// The Zotero API transformer GUID
		/// </summary>
		public static readonly Guid ZoteroApiTransformerId = new Guid("250f19cb-9f05-4684-a0b9-764b8b68a17a");

		/// <summary>
		/// The NVivo project export
		/// </summary>
		public static readonly Guid NVivoExportTransformerId = new Guid("EE1EC4F3-944C-4905-8606-24796EBF6AC0");

		/// <summary>
		/// The NVivo project import
		/// </summary>
		public static readonly Guid NVivoImportTransformerId = new Guid("7715E73C-E635-4A86-814D-62C7A3A087AC");

		#endregion Properties

		#region Methods
		/// <summary>
		/// Adds the help context.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="helpContextRtf">The help context RTF.</param>
		/// <param name="twoLetterIsoName">Name of the two letter iso.</param>
		public void AddHelpContext(TransformerType type, string helpContextRtf, string twoLetterIsoName)
		{
			TransformerHelpContext helpContext = null;

			switch (type)
			{
				case TransformerType.FileImport:
				case TransformerType.ApplicationImport:
					// We overrode all old FileSettings Helpcontexts to not sure if we have to expect old Helpcontexts at this point, so it is better to leave that part of the code.
					if (_fileImportSettings.HelpContext == null)
					{
						_fileImportSettings.HelpContext = new TransformerHelpContext();
					}
					helpContext = _fileImportSettings.HelpContext;
					break;

				// A converter carries either file export or BibTeX export settings; file export
				// settings take precedence when both are present.
				case TransformerType.FileExport:
					if (_fileExportSettings != null)
					{
						if (_fileExportSettings.HelpContext == null)
						{
							_fileExportSettings.HelpContext = new TransformerHelpContext();
						}
						helpContext = _fileExportSettings.HelpContext;
					}
					else if (_bibTeXExportSettings != null)
					{
						if (_bibTeXExportSettings.HelpContext == null)
						{
							_bibTeXExportSettings.HelpContext = new TransformerHelpContext();
						}
						helpContext = _bibTeXExportSettings.HelpContext;
					}
					break;

				case TransformerType.OnlineExport:
					if (_onlineExportSettings.HelpContext == null)
					{
						_onlineExportSettings.HelpContext = new TransformerHelpContext();
					}
					helpContext = _onlineExportSettings.HelpContext;
					break;

				case TransformerType.OnlineImport:
					if (_onlineImportSettings.HelpContext == null)
					{
						_onlineImportSettings.HelpContext = new TransformerHelpContext();
					}
					helpContext = _onlineImportSettings.HelpContext;
					break;

				default:
					break;
			}

			// Types not listed in the switch, and FileExport when neither export settings object
			// exists, leave helpContext null, so this call throws.
			helpContext.AddHelpContext(twoLetterIsoName, helpContextRtf);
		}

		/// <summary>
		/// Clones this instance.
		/// </summary>
		/// <returns></returns>
		public Transformer Clone()
		{
			// The copy is a user-owned converter with a fresh Id and a "copy of" name, stamped
			// with the running application version, so it never collides with the source or counts
			// as built in.
			Transformer transformer = new Transformer
			{
				_author = _author
			};

			if (_bibTeXExportSettings != null)
			{
				transformer._bibTeXExportSettings = _bibTeXExportSettings.Clone();
			}

			transformer._builtIn = false;
			transformer._citaviVersion = Environment.InformationalVersion;
			transformer.ConcentrationAreas = ConcentrationAreas;
			transformer._culture = _culture;
			transformer._name = string.Format(Strings.CopyOf, _name);
			// Field editing, mapping and record layout are cloned without null checks, so the
			// source must have all three set.
			transformer._fieldEditing = _fieldEditing.Clone();

			if (_fileExportSettings != null)
			{
				transformer._fileExportSettings = _fileExportSettings.Clone();
			}

			if (_fileImportSettings != null)
			{
				transformer._fileImportSettings = _fileImportSettings.Clone();
			}

			transformer._id = Guid.NewGuid();
			transformer._mapping = _mapping.Clone();

			if (_onlineImportSettings != null)
			{
				// The online import settings receive the new converter so that the copy refers to
				// its own owner rather than the source.
				transformer._onlineImportSettings = _onlineImportSettings.Clone(transformer);
			}

			if (_onlineExportSettings != null)
			{
				transformer._onlineExportSettings = _onlineExportSettings.Clone();
			}

			transformer._recordLayout = _recordLayout.Clone();

			if (_subEncoding != null)
			{
				transformer._subEncoding = _subEncoding.Clone();
			}

			// The mapping of a BibTeX export converter is validated again after copying.
			if (transformer.BibTeXExportSettings != null)
			{
				transformer.Mapping.Validate();
			}

			return transformer;
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Repeated Dispose calls are ignored.
			if (IsDisposed) return;

			IsDisposed = true;

			if (disposing)
			{
				// Releasing can throw when the semaphore is already at its maximum count, and that
				// exception is deliberately swallowed here.
				try { ParallelWorkSemSim.Release(); } catch { }
			}
		}
		/// <summary>
		/// Gets the help context.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public string GetHelpContext(TransformerType type)
		{
			string helpContext = string.Empty;
			try
			{
				switch (type)
				{
					case TransformerType.FileImport:
					case TransformerType.ApplicationImport:
						helpContext = _fileImportSettings.HelpContext != null ? _fileImportSettings.HelpContext.ToString() : string.Empty;
						break;
					case TransformerType.FileExport:
						if (_fileExportSettings != null)
						{
							helpContext = _fileExportSettings.HelpContext != null ? _fileExportSettings.HelpContext.ToString() : string.Empty;
						}
						else if (_bibTeXExportSettings != null)
						{
							helpContext = _bibTeXExportSettings.HelpContext != null ? _bibTeXExportSettings.HelpContext.ToString() : string.Empty;
						}
						// When neither file nor BibTeX export gives a text, the online export help
						// text is used instead; its HelpContext is not null-checked here, but any
						// exception is caught and tracked below.
						if (string.IsNullOrEmpty(helpContext))
							helpContext = _onlineExportSettings != null ? _onlineExportSettings.HelpContext.ToString() : string.Empty;
						break;

					case TransformerType.OnlineExport:
						if (_onlineExportSettings != null)
						{
							helpContext = _onlineExportSettings.HelpContext != null ? _onlineExportSettings.HelpContext.ToString() : string.Empty;
						}
						break;
					case TransformerType.OnlineImport:
						if (_onlineImportSettings != null)
						{
							helpContext = _onlineImportSettings.HelpContext != null ? _onlineImportSettings.HelpContext.ToString() : string.Empty;
						}
						break;
					default:
						break;
				}
			}
			catch (Exception ex)
			{
				ex.Track();
			}
			return helpContext;

		}
		/// <summary>
		/// Generates the name of the file.
		/// </summary>
		/// <returns></returns>
		public void GenerateFileName()
		{
			// Non-word characters are stripped from the display name, so "My Format (v2)" becomes
			// "MyFormatv2.CitaviTX"; different names can therefore produce the same file name.
			_fileName = Regex.Replace(Name, @"\W", string.Empty) + ".CitaviTX";
		}

		/// <summary>
		/// Gets the data exchange.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <returns></returns>
		public System.Reflection.Assembly GetDataExchangeAssembly(TransformerType type)
		{
			switch (type)
			{
				case TransformerType.FileImport:
				// A BibTeX export converter has no FileExport case of its own, so for it the
				// result is null.
				case TransformerType.ApplicationImport:
					if (FileImportSettings != null)
					{
						return FileImportSettings.Assembly;
					}
					break;
				case TransformerType.OnlineImport:
					if (OnlineImportSettings != null)
					{
						return OnlineImportSettings.Assembly;
					}
					break;
				case TransformerType.OnlineExport:
					if (OnlineExportSettings != null)
					{
						return OnlineExportSettings.Assembly;
					}
					break;

				case TransformerType.FileExport:
					if (FileExportSettings != null)
					{
						return FileExportSettings.Assembly;
					}
					break;

				default:
					break;
			}

			return null;
		}

		/// <summary>
		/// Gets the export file-extension.
		/// </summary>
		/// <returns></returns>
		public string GetExportFileExtension()
		{
			// BibTeX export always writes ".bib"; otherwise file export settings must be present.
			if (_bibTeXExportSettings != null)
			{
				return ".bib";
			}

			return _fileExportSettings.DefaultFileExtension;
		}

		/// <summary>
		/// Loads the transformer.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <param name="fileName">Name of the file.</param>
		public void Load(Stream stream, string fileName)
		{
			try
			{
				_fileName = fileName;

				using (var reader = XmlReader.Create(stream))
				{
					// The reader may already stand on the Transformer element; otherwise the first
					// one in the stream is used, and a stream without one marks the converter
					// invalid.
					if (reader.Name == "Transformer" || reader.ReadToFollowing("Transformer"))
					{
						try
						{
							using (var transformerReader = reader.ReadSubtree())
							{
								while (transformerReader.Read())
								{
									if (transformerReader.NodeType == XmlNodeType.Element)
									{
										switch (transformerReader.Name)
										{
											case "Author":
												// The switch relies on document order: FieldEditing
												// gets the mapping read before it and Mapping gets
												// the record layout read before it, so elements
												// arriving out of order receive null.
												_author = transformerReader.ReadString();
												break;

											case "Access":
												Access = (TransformerAccess)Enum.Parse(typeof(TransformerAccess), transformerReader.ReadString());
												break;

											case "BibTeXExportSettings":
												_bibTeXExportSettings = new TransformerBibTeXExportSettings();
												_bibTeXExportSettings.Load(transformerReader.ReadSubtree());
												break;

											case "BuiltIn":
												_builtIn = Convert.ToBoolean(transformerReader.ReadString());
												break;

											case "CitaviVersion":
												_citaviVersion = new Version(transformerReader.ReadString());
												// A file written by a newer application version is
												// marked invalid, but it is still loaded.
												if (_citaviVersion > Environment.InformationalVersion)
												{
													if (Environment.InformationalVersion.Major >= 3)
													{
														IsValid = false;
													}
												}
												break;

											case "Culture":
												try
												{
													var value = transformerReader.ReadString().Trim();
													// An empty Culture element falls back to the current
													// UI culture; an unknown culture name is tracked and
													// the previous culture is kept.
													_culture = string.IsNullOrEmpty(value) ? Thread.CurrentThread.CurrentUICulture : CultureInfo.GetCultureInfo(value);
												}
												catch (Exception ex)
												{
													ex.Track();
												}
												break;

											case "ConcentrationAreas":
												ConcentrationAreas = TransformerConverter.ParseConcentrationArea(transformerReader.ReadString());
												break;

											case "DisplayName":
											// "DisplayName" is the element Save writes; "Name" is
											// read as well. The same applies to the other paired
											// element names below.
											case "Name":
												_name = transformerReader.ReadString();
												break;

											case "FieldEditing":
												using (var fieldEditingReader = transformerReader.ReadSubtree())
													_fieldEditing = new ImportFieldEditing(fieldEditingReader, _mapping);
												break;

											case "FileImportSettings":
											case "FileSettings":
												using (var settingsReader = transformerReader.ReadSubtree())
													_fileImportSettings = new TransformerFileImportSettings(settingsReader);
												break;

											case "FileExportSettings":
												using (var exportReader = transformerReader.ReadSubtree())
													_fileExportSettings = new TransformerFileExportSettings(exportReader);
												break;

											case "HelpContext":
												// A top-level HelpContext attaches to the first
												// settings object already loaded, in this order of
												// preference, so it must follow its settings
												// element; if none has been loaded yet, it is
												// ignored.
												if (_bibTeXExportSettings != null)
												{
													_bibTeXExportSettings.HelpContext = new TransformerHelpContext(transformerReader);
												}
												else if (_fileExportSettings != null)
												{
													_fileExportSettings.HelpContext = new TransformerHelpContext(transformerReader);
												}
												else if (_fileImportSettings != null)
												{
													_fileImportSettings.HelpContext = new TransformerHelpContext(transformerReader);
												}
												else if (_onlineExportSettings != null)
												{
													_onlineExportSettings.HelpContext = new TransformerHelpContext(transformerReader);
												}
												else if (_onlineImportSettings != null)
												{
													_onlineImportSettings.HelpContext = new TransformerHelpContext(transformerReader);
												}
												break;

											case "Id":
												_id = new Guid(transformerReader.ReadString());
												break;

											case "Keywords":
												Keywords = transformerReader.ReadString();
												break;

											case "Mapping":
												using (var mappingReader = transformerReader.ReadSubtree())
													_mapping = new Mapping(mappingReader, _recordLayout);
												break;

											case "OnlineImportSettings":
											case "OnlineSettings":
												using (var onlineSettingsReader = transformerReader.ReadSubtree())
													_onlineImportSettings = new TransformerOnlineImportSettings(this, onlineSettingsReader);
												break;

											case "OnlineExportSettings":
												using (var onlineSettingsReader = transformerReader.ReadSubtree())
												{
													_onlineExportSettings = new TransformerOnlineExportSettings(onlineSettingsReader);
												}
												// For this one converter Id, missing export groups
												// are filled with a default list; this depends on Id
												// having been read before OnlineExportSettings.
												if (Id == new Guid("af1377fb-1032-6352-aee5-1020de3878d7"))
												{
													if (_onlineExportSettings != null)
													{
														if (_onlineExportSettings.AvailableGroups == null)
														{
															_onlineExportSettings.AvailableGroups = new List<string>
															{
																"public",
																"private",
																"friends"
															};
															_onlineExportSettings.Group = "?";
														}
													}
												}
												break;

											case "Provider":
												_provider = transformerReader.ReadString().ParseEnum<InformationProviderType>();
												break;

											case "RecordLayout":
											case "FileLayout":
												_recordLayout = new RecordLayout(transformerReader.ReadSubtree(), this);
												break;

											case "Status":
												Status = (BackOfficeEntityStatus)Enum.Parse(typeof(BackOfficeEntityStatus), transformerReader.ReadString());
												break;

											case "Version":
												string versionString = transformerReader.ReadString();
												// A dotted version string such as "1.2" is not an
												// integer counter and is reset to 1.
												if (versionString.IndexOf(".") != -1)
												{
													_version = 1;
												}
												else
												{
													_version = int.Parse(versionString);
												}
												break;

											default:
												break;
										}
									}
								}
							}
						}
						catch (Exception ex)
						{
							// A failure while parsing leaves the fields read so far in place and
							// marks the converter invalid.
							ex.Track(severity: ApplicationInsights.SeverityLevel.Error, addData: Telemetry.Context("Name", Name), addData2: Telemetry.Context("Id", Id));
							IsValid = false;
						}
					}
					else
					{
						IsValid = false;
					}
				}
			}
			catch (Exception ex)
			{
				// Failures outside the inner parse, such as in opening the reader, are only
				// tracked and do not change IsValid.
				ex.Track(addData: Telemetry.Context("Description", fileName));
			}
		}

		/// <summary>
		/// Saves the transformer to the specified <see cref="Stream"/>.
		/// </summary>
		/// <param name="stream">The stream.</param>
		/// <returns></returns>
		public bool Save(Stream stream)
		{
			var settings = new XmlWriterSettings
			{
				Encoding = Encoding.UTF8,
				Indent = true
			};

			bool saved;
			using (var writer = XmlWriterSafe.Create(stream, settings))
			{
				saved = Save(writer);
			}

			// The edit flag is cleared only when the inner Save succeeded.
			if (saved)
			{
				_isInEdit = false;
			}
			return saved;
		}

		/// <summary>
		/// </summary>
		/// <param name="writer"></param>
		/// <returns></returns>
		private bool Save(XmlWriterSafe writer)
		{
			try
			{
				writer.WriteStartElement("Transformer");

				writer.WriteElementString("DisplayName", _name);
				writer.WriteElementString("Id", _id.ToString());
				writer.WriteElementString("BuiltIn", _builtIn.ToString());
				writer.WriteElementString("Version", _version.ToString());
				writer.WriteElementString("CitaviVersion", _citaviVersion.ToString(2));
				writer.WriteElementString("Author", _author);
				writer.WriteElementString("Culture", _culture.ToString());
				writer.WriteElementString("ConcentrationAreas", ConcentrationAreas.ToString());

				if(this.Keywords != null)
				{
					writer.WriteElementString("Keywords", Keywords);
				}

				if (_provider != InformationProviderType.Unknown)
				{
					writer.WriteElementString("Provider", _provider.ToString());
				}

				writer.WriteElementString("Status", Status.ToString());
				writer.WriteElementString("Access", Access.ToString());

				if (_fileImportSettings != null)
				{
					_fileImportSettings.Save(writer);
				}

				if (_onlineImportSettings != null)
				{
					_onlineImportSettings.Save(writer);
				}

				if (_onlineExportSettings != null)
				{
					_onlineExportSettings.Save(writer);
				}

				if (_fileExportSettings != null)
				{
					_fileExportSettings.Save(writer);
				}

				if (_bibTeXExportSettings != null)
				{
					_bibTeXExportSettings.Save(writer, true);
				}

				// Record layout, mapping and field editing are written without null checks; a
				// missing one throws, and the exception is tracked, so the method returns false.
				_recordLayout.Save(writer);
				_mapping.Save(writer);

				_fieldEditing.Save(writer);

				writer.WriteEndElement();

				return true;
			}
			catch (Exception ex)
			{
				ex.Track();
			}
			return false;
		}

		/// <summary>
		/// Saves to byte array.
		/// </summary>
		/// <returns></returns>
		public byte[] SaveToByteArray(int newVersion = -1)
		{
			// -1 means keep the current version; any other value overwrites it before writing.
			if (newVersion != -1)
			{
				_version = newVersion;
			}

			using (var stream = new MemoryStream())
			{
				Save(stream);
				_isInEdit = false;

				return stream.ToArray();
			}
		}

		internal void TryParallelWorking(bool start, CancellationToken token) // start-stop
		{
			if (start)
			{
				// Wait gives up after 10 seconds without throwing, but its result is ignored, so
				// the work goes ahead and the later Release still happens; a cancelled token
				// throws instead.
				this.ParallelWorkSemSim.Wait(TimeSpan.FromSeconds(10), token); // some timeout is good.
			}
			else
			{
				// Every stop must pair with one start; an extra Release beyond the initial count
				// of 4 throws SemaphoreFullException.
				this.ParallelWorkSemSim.Release();
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String" /> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			if (OnlineImportSettings != null)
			{
				var sb = new StringBuilder();
				sb.AppendLine(Name);
				sb.AppendFormat("URL: {0}\r\n", OnlineImportSettings.ServerAddress);
				sb.AppendFormat("Port: {0}\r\n", OnlineImportSettings.Port.ToString());
				if (Provider != InformationProviderType.Unknown)
				{
					sb.AppendFormat("Provider: {0}\r\n", Provider.GetEnumName());
				}
				sb.AppendLine();
				return sb.ToString();
			}
			return Name;
		}
		#endregion Methods

		#region Static Methods
		/// <summary>
		/// Creates the specified engine.
		/// </summary>
		/// <param name="engine">The engine.</param>
		/// <param name="recordFormat">The file format.</param>
		/// <returns></returns>
		public static Transformer Create(CitaviEngine engine, ImportRecordFormat recordFormat)
		{
			// Only the TeX, tagged text, tabular text, Excel and SQLite formats are supported;
			// anything else throws NotSupportedException.
			Transformer transformer = null;

			switch (recordFormat)
			{
				case ImportRecordFormat.TeX:
					transformer = new Transformer();
					transformer._builtIn = false;
					transformer._author = engine.Settings.General.UserName;
					transformer._bibTeXExportSettings = new TransformerBibTeXExportSettings();
					// The record layout must exist before the mapping, because the mapping is
					// built from it.
					transformer._recordLayout = new RecordLayout(transformer);
					transformer._mapping = new Mapping(transformer.RecordLayout);
					transformer._fieldEditing = new ImportFieldEditing();
					transformer._recordLayout.Format = recordFormat;
					transformer._recordLayout.Encoding = "?";
					transformer._id = Guid.NewGuid();

					break;

				case ImportRecordFormat.TextTagged:
					transformer = new Transformer();
					transformer._builtIn = false;
					transformer._author = engine.Settings.General.UserName;
					transformer._fileImportSettings = new TransformerFileImportSettings();
					transformer._recordLayout = new RecordLayout(transformer);
					transformer._mapping = new Mapping(transformer.RecordLayout);
					transformer._fieldEditing = new ImportFieldEditing();
					transformer._recordLayout.Format = recordFormat;
					transformer._recordLayout.Encoding = "?";
					transformer._id = Guid.NewGuid();

					transformer._fileImportSettings.AddSupportedFileTypeString(FileDialogFilters.Txt, engine.Settings.General.UICulture.TwoLetterISOLanguageName);
					break;

				case ImportRecordFormat.Excel:
				case ImportRecordFormat.TextTabular:
				case ImportRecordFormat.SQLite:
					transformer = new Transformer();
					transformer._builtIn = false;
					transformer._author = engine.Settings.General.UserName;
					transformer._fileImportSettings = new TransformerFileImportSettings();
					transformer._recordLayout = new RecordLayout(transformer);
					transformer._mapping = new Mapping(transformer.RecordLayout);
					transformer._fieldEditing = new ImportFieldEditing();
					transformer._recordLayout.Format = recordFormat;
					transformer._id = Guid.NewGuid();
					// The record delimiter is a regular expression that matches either CR or LF,
					// so CRLF line ends split records as well.
					transformer._recordLayout.RecordDelimiter = "\r|\n"; // Chr(13), Chr(10), Chr(13)+Chr(10) 
					transformer._recordLayout.RecordTagLayout = "^£\\d+?:";

					switch (recordFormat)
					{
						case ImportRecordFormat.Excel:
							transformer._fileImportSettings.AddSupportedFileTypeString(FileDialogFilters.Excel, engine.Settings.General.UICulture.TwoLetterISOLanguageName);
							break;
						case ImportRecordFormat.SQLite:
							transformer._fileImportSettings.AddSupportedFileTypeString(FileDialogFilters.SQLite, engine.Settings.General.UICulture.TwoLetterISOLanguageName);
							break;
						default:
							transformer._fileImportSettings.AddSupportedFileTypeString(FileDialogFilters.TabularText, engine.Settings.General.UICulture.TwoLetterISOLanguageName);
							break;
					}
					break;

				default:
					throw new NotSupportedException();
			}

			// A new converter starts in edit mode; Save clears this.
			transformer._isInEdit = true;

			return transformer;
		}

		#endregion Static Methods
	}
}

/*
 * Groups the per-area UI settings objects, which all share one settings provider, and creates each
 * one lazily on first property access. When the provider has a readable store, LoadAsync replaces
 * every object with a fresh one and reads them all in one provider call. Otherwise it migrates a
 * legacy file (the c5 file is preferred over the older one): it reads the file, deletes it and
 * saves every object. ReloadAsync re-reads the existing objects in place and then raises
 * SettingsReloaded. SaveAsync writes the current objects through the provider. After any load, the
 * proofing-tools culture is pushed to RtfUtility.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.Settings
{
	public class UISettings
	{
		#region Events

		/// <summary>
		/// Raised only by ReloadAsync, after the provider has finished reading; the sender is this
		/// instance and the event args are null.
		/// </summary>
		public event EventHandler SettingsReloaded;
		private void OnSettingsReloaded()
		{
			this.SettingsReloaded?.Invoke(this, null);
		}
		#endregion

		#region Constructors

		/// <summary>
		/// With this overload no provider is stored, so the Provider getter later creates a
		/// Desktop-type provider for this engine on first use.
		/// </summary>
		public UISettings(CitaviEngine engine)
		{
			this.Engine = engine;
		}
		public UISettings(CitaviEngine engine, CitaviSettingsProvider provider) : this(engine)
		{
			this._settingsProvider = provider;
		}

		#endregion

		private AddOnsSettings _addons;
		private BackupSettings _backup;
		private CitationStyleEditorSettings _citationStyleEditor;
		private CopyOrMoveToProjectSettings _copyOrMoveToProject;
		private ElectronicLocationSettings _electronicLocations;
		private GeneralUISettings _general;
		private InitialDirectorySettings _initialDirectories;
		private MainFormSettings _mainForm;
		private OutputSettings _output;
		private PersonsDialogSettings _personsDialog;
		private PreviewSettings _preview;
		private ProofingToolsSettings _proofingTools;
		private PublicationAssistantSettings _publicationAssistant;
		private ReferenceGridFormSettings _referenceGridForm;
		private ReferenceTabFieldSettings _referenceTabFields;
		private ReferenceTypeSelectionDialogSettings _referenceTypeSelectionDialog;
		private WarningSettings _warnings;
		private WordProcessorSettings _wordProcessor;

		/// <summary>
		/// Every settings object is built with this same instance, so all of them read from and
		/// write to the stores this provider manages.
		/// </summary>
		public CitaviSettingsProvider Provider
		{
			get
			{
				if (this._settingsProvider == null) this._settingsProvider = new CitaviSettingsProvider(this.Engine, CitaviSettingsType.Desktop);
				return this._settingsProvider;
			}
		}
		private CitaviSettingsProvider _settingsProvider;
		private CitaviEngine Engine { get; set; }

		#region Properties

		/// <summary>
		/// Like the other getters, this creates the object on first access; AddOns and Backup are
		/// the only two that also receive the engine. LoadAsync and LoadC5Settings assign fresh
		/// instances to these fields, so a reference a caller took before a load is no longer the
		/// one that gets saved.
		/// </summary>
		public AddOnsSettings AddOns
		{
			get
			{
				if (this._addons == null) this._addons = new AddOnsSettings(this.Engine, this.Provider);
				return this._addons;
			}
		}
		public BackupSettings Backup
		{
			get
			{
				if (this._backup == null) this._backup = new BackupSettings(this.Engine, this.Provider);
				return this._backup;
			}
		}
		public CitationStyleEditorSettings CitationStyleEditor
		{
			get
			{
				if (this._citationStyleEditor == null) this._citationStyleEditor = new CitationStyleEditorSettings(this.Provider);
				return this._citationStyleEditor;
			}
		}

		public CopyOrMoveToProjectSettings CopyOrMoveToProject
		{
			get
			{
				if (this._copyOrMoveToProject == null) this._copyOrMoveToProject = new CopyOrMoveToProjectSettings(this.Provider);
				return this._copyOrMoveToProject;
			}
		}

		public ElectronicLocationSettings ElectronicLocations
		{
			get
			{
				if (this._electronicLocations == null) this._electronicLocations = new ElectronicLocationSettings(this.Provider);
				return this._electronicLocations;
			}
		}

		public GeneralUISettings General
		{
			get
			{
				if (this._general == null) this._general = new GeneralUISettings(this.Provider);
				return this._general;
			}
		}
		public InitialDirectorySettings InitialDirectories
		{
			get
			{
				if (this._initialDirectories == null) this._initialDirectories = new InitialDirectorySettings(this.Provider);
				return this._initialDirectories;
			}
		}
		public MainFormSettings MainForm
		{
			get
			{
				if (this._mainForm == null) this._mainForm = new MainFormSettings(this.Provider);
				return this._mainForm;
			}
		}
		public OutputSettings Output
		{
			get
			{
				if (this._output == null) this._output = new OutputSettings(this.Provider);
				return this._output;
			}
		}
		public PersonsDialogSettings PersonsDialog
		{
			get
			{
				if (this._personsDialog == null) this._personsDialog = new PersonsDialogSettings(this.Provider);
				return this._personsDialog;
			}
		}
		public PreviewSettings Preview
		{
			get
			{
				if (this._preview == null) this._preview = new PreviewSettings(this.Provider);
				return this._preview;
			}
		}
		public ProofingToolsSettings ProofingTools
		{
			get
			{
				if (this._proofingTools == null) this._proofingTools = new ProofingToolsSettings(this.Provider);
				return this._proofingTools;
			}
		}
		public PublicationAssistantSettings PublicationAssistant
		{
			get
			{
				if (this._publicationAssistant == null) this._publicationAssistant = new PublicationAssistantSettings(this.Provider);
				return this._publicationAssistant;
			}
		}
		public ReferenceGridFormSettings ReferenceGridForm
		{
			get
			{
				if (this._referenceGridForm == null) this._referenceGridForm = new ReferenceGridFormSettings(this.Provider);
				return this._referenceGridForm;
			}
		}
		public ReferenceTabFieldSettings ReferenceTabFields
		{
			get
			{
				if (this._referenceTabFields == null) this._referenceTabFields = new ReferenceTabFieldSettings(this.Provider);
				return this._referenceTabFields;
			}
		}
		public ReferenceTypeSelectionDialogSettings ReferenceTypeSelectionDialog
		{
			get
			{
				if (this._referenceTypeSelectionDialog == null) this._referenceTypeSelectionDialog = new ReferenceTypeSelectionDialogSettings(this.Provider);
				return this._referenceTypeSelectionDialog;
			}
		}
		public WarningSettings Warnings
		{
			get
			{
				if (this._warnings == null) this._warnings = new WarningSettings(this.Provider);
				return this._warnings;
			}
		}
		public WordProcessorSettings WordProcessor
		{
			get
			{
				if (this._wordProcessor == null) this._wordProcessor = new WordProcessorSettings(this.Provider);
				return this._wordProcessor;
			}
		}

		#endregion

		#region Methods
		/// <summary>
		/// Convenience overload that cannot be cancelled.
		/// </summary>
		public async Task LoadAsync()
		{
			await LoadAsync(CancellationToken.None);
		}
		public async Task LoadAsync(CancellationToken cancellationToken)
		{
			// Fresh instances are created before the read so that values read from the store do
			// not mix with state held by earlier objects.
			if (this.Provider.HasReadableStore)
			{
				this._addons = new AddOnsSettings(this.Engine, this.Provider);
				this._backup = new BackupSettings(this.Engine, this.Provider);
				this._citationStyleEditor = new CitationStyleEditorSettings(this.Provider);
				this._copyOrMoveToProject = new CopyOrMoveToProjectSettings(this.Provider);
				this._electronicLocations = new ElectronicLocationSettings(this.Provider);
				this._general = new GeneralUISettings(this.Provider);
				this._initialDirectories = new InitialDirectorySettings(this.Provider);
				this._mainForm = new MainFormSettings(this.Provider);
				this._output = new OutputSettings(this.Provider);
				this._preview = new PreviewSettings(this.Provider);
				this._personsDialog = new PersonsDialogSettings(this.Provider);
				this._proofingTools = new ProofingToolsSettings(this.Provider);
				this._publicationAssistant = new PublicationAssistantSettings(this.Provider);
				this._referenceGridForm = new ReferenceGridFormSettings(this.Provider);
				this._referenceTabFields = new ReferenceTabFieldSettings(this.Provider);
				this._referenceTypeSelectionDialog = new ReferenceTypeSelectionDialogSettings(this.Provider);
				this._warnings = new WarningSettings(this.Provider);
				this._wordProcessor = new WordProcessorSettings(this.Provider);
				// The add-ons settings object is read here too, as in ReloadAsync.
				await this.Provider.ReadSettingsAsync(cancellationToken, new CitaviSettingsBase[] {
					this._addons,
					this._backup,
					this._citationStyleEditor,
					this._copyOrMoveToProject,
					this._electronicLocations,
					this._general,
					this._initialDirectories,
					this._mainForm,
					this._output,
					this._personsDialog,
					this._proofingTools,
					this._publicationAssistant,
					this._referenceGridForm,
					this._referenceTabFields,
					this._referenceTypeSelectionDialog,
					this._warnings,
					this._wordProcessor,
					this._preview
				});
				// On a first desktop login every object is saved with ignoreDirtyState true and no
				// explicit store.
				if (CitaviAccount.IsFirstDesktopLogin)
				{
					await this.SaveAsync(true, cancellationToken, null);
				}
			}
			else
			{
				// Both legacy file paths live in the user settings folder; they are checked only
				// when the provider has no readable store.
				var filePathC5 = Path.Combine(this.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings, null), "c5-UISettings.convert");

				var filePathC4 = Path.Combine(this.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.UserSettings, null), "UISettings.convert");

				// The c5 file wins, and only one legacy file is converted per call, even if both
				// exist.
				if (File.Exists(filePathC5))
				{
					ApplicationInsights.Telemetry.TrackTrace("C5 UISettingsPath is", ApplicationInsights.SeverityLevel.Verbose, ("filePathC5", filePathC5));
					await this.LoadC5Settings(filePathC5, cancellationToken);
					// Deleting the file makes later loads skip this conversion. The save that
					// follows passes ignoreDirtyState true, so every object is written, not just
					// those marked as changed.
					File.Delete(filePathC5);
					await this.SaveAsync(true, cancellationToken);
				}
				else if (File.Exists(filePathC4))
				{
					ApplicationInsights.Telemetry.TrackTrace("C3/4 UISettingsPath is", ApplicationInsights.SeverityLevel.Verbose, ("filePathC4", filePathC4));
					// The reader is disposed right after LoadC4Settings returns, before the file
					// is deleted.
					using (var r = XmlReader.Create(filePathC4))
					{
						this.LoadC4Settings(r);
					}
					ApplicationInsights.Telemetry.TrackTrace("Delete 3/4 UISettings", ApplicationInsights.SeverityLevel.Verbose);
					File.Delete(filePathC4);
					await this.SaveAsync(true, cancellationToken);
				}
			}
			// The null check matters when there is no readable store and neither legacy file
			// exists: the proofing-tools object may then never have been created, and the culture
			// is left as it was.
			if (this._proofingTools != null)
				RtfUtility.DefaultCulture = this._proofingTools.DefaultSpellCheckCulture;
		}
		/// <summary>
		/// The root element's first attribute is taken as the format version. The Version
		/// constructor throws if that attribute is not a version string, and this stops the whole
		/// import. The parsed version is passed on to each section loader.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void LoadC4Settings(XmlReader reader)
		{
			reader.MoveToContent();
			reader.MoveToFirstAttribute();
			Version version = new Version(reader.ReadContentAsString());
			reader.MoveToElement();

			// Each known child element is passed to its settings object as a subtree. Disposing
			// the subtree reader leaves the outer reader at the end of that element, so one
			// section cannot read into the next. Unknown names are skipped. Here the objects come
			// from the lazy getters, so existing instances are reused, not replaced.
			while (XmlReaderUtility.ReadToElement(reader))
			{
				switch (reader.Name)
				{
					case "Backup":
						using (var r = reader.ReadSubtree()) { this.Backup.LoadXml(r, version); }
						break;
					case "CitationStyleEditor":
						using (var r = reader.ReadSubtree()) { this.CitationStyleEditor.LoadXml(r, version); }
						break;
					case "CopyOrMoveToProjectSettings":
						using (var r = reader.ReadSubtree()) { this.CopyOrMoveToProject.LoadXml(r, version); }
						break;
					case "ElectronicLocations":
						using (var r = reader.ReadSubtree()) { this.ElectronicLocations.LoadXml(r, version); }
						break;
					case "General":
						using (var r = reader.ReadSubtree()) { this.General.LoadXml(r, version); }
						break;
					// This section calls LoadC4Settings, unlike the others, which call LoadXml.
					case "InitialDirectories":
						using (var r = reader.ReadSubtree()) { this.InitialDirectories.LoadC4Settings(r, version); }
						break;
					case "MainForm":
						using (var r = reader.ReadSubtree()) { this.MainForm.LoadXml(r, version); }
						break;
					case "Output":
						using (var r = reader.ReadSubtree()) { this.Output.LoadXml(r, version); }
						break;
					case "PersonsDialog":
						using (var r = reader.ReadSubtree()) { this.PersonsDialog.LoadXml(r, version); }
						break;
					case "ProofingTools":
						using (var r = reader.ReadSubtree()) { this.ProofingTools.LoadXml(r, version); }
						break;
					case "PublicationAssistant":
						using (var r = reader.ReadSubtree()) { this.PublicationAssistant.LoadXml(r, version); }
						break;
					case "ReferenceGridForm":
						using (var r = reader.ReadSubtree()) { this.ReferenceGridForm.LoadXml(r, version); }
						break;
					case "ReferenceTabFields":
						using (var r = reader.ReadSubtree()) { this.ReferenceTabFields.LoadXml(r, version); }
						break;
					case "ReferenceTypeSelectionDialog":
						using (var r = reader.ReadSubtree()) { this.ReferenceTypeSelectionDialog.LoadXml(r, version); }
						break;
					case "Warnings":
						using (var r = reader.ReadSubtree()) { this.Warnings.LoadXml(r, version); }
						break;
					case "WordProcessor":
						using (var r = reader.ReadSubtree()) { this.WordProcessor.LoadXml(r, version); }
						break;
				}
			}
		}
		/// <summary>
		/// Swaps the provider's local store to an XML store on the legacy file, builds fresh
		/// objects and reads them from that file. The finally block restores the original store
		/// even on an exception or cancellation, so the SaveAsync that follows in LoadAsync writes
		/// to the normal store. The add-ons object is not recreated here and keeps its current
		/// state.
		/// </summary>
		private async Task LoadC5Settings(string filePath, CancellationToken cancellationToken)
		{
			var existingStore = this.Provider.LocalStore;
			try
			{
				this.Provider.LocalStore = new XmlSettingsStore(filePath, IdentityType.User);
				this._backup = new BackupSettings(this.Engine, this.Provider);
				this._citationStyleEditor = new CitationStyleEditorSettings(this.Provider);
				this._copyOrMoveToProject = new CopyOrMoveToProjectSettings(this.Provider);
				this._electronicLocations = new ElectronicLocationSettings(this.Provider);
				this._general = new GeneralUISettings(this.Provider);
				this._initialDirectories = new InitialDirectorySettings(this.Provider);
				this._mainForm = new MainFormSettings(this.Provider);
				this._output = new OutputSettings(this.Provider);
				this._preview = new PreviewSettings(this.Provider);
				this._personsDialog = new PersonsDialogSettings(this.Provider);
				this._proofingTools = new ProofingToolsSettings(this.Provider);
				this._publicationAssistant = new PublicationAssistantSettings(this.Provider);
				this._referenceGridForm = new ReferenceGridFormSettings(this.Provider);
				this._referenceTabFields = new ReferenceTabFieldSettings(this.Provider);
				this._referenceTypeSelectionDialog = new ReferenceTypeSelectionDialogSettings(this.Provider);
				this._warnings = new WarningSettings(this.Provider);
				this._wordProcessor = new WordProcessorSettings(this.Provider);
				await this.Provider.ReadSettingsAsync(cancellationToken, new CitaviSettingsBase[] {
					this._backup,
					this._citationStyleEditor,
					this._copyOrMoveToProject,
					this._electronicLocations,
					this._general,
					this._initialDirectories,
					this._mainForm,
					this._output,
					this._personsDialog,
					this._proofingTools,
					this._publicationAssistant,
					this._referenceGridForm,
					this._referenceTabFields,
					this._referenceTypeSelectionDialog,
					this._warnings,
					this._wordProcessor,
					this._preview
				});
			}
			finally
			{
				this.Provider.LocalStore = existingStore;
			}
		}
		/// <summary>
		/// Reads into the objects that already exist rather than new ones, so references held by
		/// callers stay valid and see the reloaded values; SettingsReloaded is raised only after
		/// the read completes.
		/// </summary>
		public async Task ReloadAsync(CancellationToken cancellationToken = default)
		{
			await this.Provider.ReadSettingsAsync(cancellationToken, new CitaviSettingsBase[] {
				this._addons,
				this._backup,
				this._citationStyleEditor,
				this._copyOrMoveToProject,
				this._electronicLocations,
				this._general,
				this._initialDirectories,
				this._mainForm,
				this._output,
				this._personsDialog,
				this._proofingTools,
				this._publicationAssistant,
				this._referenceGridForm,
				this._referenceTabFields,
				this._referenceTypeSelectionDialog,
				this._warnings,
				this._wordProcessor
			});

			this.OnSettingsReloaded();
		}
		/// <summary>
		/// Passes ignoreDirtyState false and leaves it to the provider's WriteSettingsAsync to
		/// decide which objects to write.
		/// </summary>
		public Task SaveAsync(CancellationToken cancellationToken = default)
		{
			return SaveAsync(false, cancellationToken);
		}
		/// <summary>
		/// Passes the fields, not the properties, so saving never creates a settings object: any
		/// object that was never accessed or loaded is passed as a null entry. A null store is
		/// forwarded to the provider as is.
		/// </summary>
		public Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default, CitaviSettingsStore store = null)
		{
			return this.Provider.WriteSettingsAsync(store, ignoreDirtyState, cancellationToken, new CitaviSettingsBase[]{
						this._addons,
						this._backup,
						this._citationStyleEditor,
						this._copyOrMoveToProject,
						this._electronicLocations,
						this._general,
						this._initialDirectories,
						this._mainForm,
						this._output,
						this._personsDialog,
						this._proofingTools,
						this._publicationAssistant,
						this._referenceGridForm,
						this._referenceTabFields,
						this._referenceTypeSelectionDialog,
						this._warnings,
						this._wordProcessor,
						this._preview
			});
		}
		#endregion
	}
}

/*
 * Runs an export wizard whose steps are numbered by _tabIndex. Apply reads the controls of the
 * current step into shared fields: the reference selection, the active transformer and an export
 * profile in _dataExchangeProperty. Step 0 picks the references and step 1 picks the transformer
 * and creates the file profile. Step 2 sets the target and BibTeX options, and step 3 can save the
 * profile under a name. Steps 4, 6 and 7 clone, edit and save a BibTeX transformer, and step 8
 * builds an online profile. Later steps rely on what earlier ones set, so the steps must be
 * applied in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls.DataExchange;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class ExportWizardDialog : ProjectShellForm
    {
        #region Overrides

        /// <summary>
        /// Writes the given profile list into the project's data exchange settings by three routes,
        /// one after another. First it goes through the settings property value collection, then
        /// through the property itself, then it clears a private field.
        /// </summary>
        public void UpdateExportProfiles(Project project, List<DataExchangeProperty> updatedExportProfiles)
        {
            var dataExchangeSettings = project.Engine.Settings.DataExchange;

            // The collection is looked up by property name; if there is no entry for it, the ?.
            // skips the write.
            var savedDataExchangePropertiesField = dataExchangeSettings.GetCitaviSettingsPropertyValueCollection["SavedDataExchangeProperties"];
            savedDataExchangePropertiesField?.SetPropertyValue(updatedExportProfiles);

            // The lookup includes non-public members, so the property can be set even when its
            // setter is not public.
            typeof(DataExchangeSettings).GetProperty("SavedDataExchangeProperties", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(dataExchangeSettings, updatedExportProfiles);

            // Where DataExchangeSettings has a private _savedDataExchangeProperties field, it is
            // reset to null after the property has been set. If the field does not exist, the ?.
            // on the next line skips this.
            var savedDataExchangePropertiesFieldInfo = typeof(DataExchangeSettings).GetField("_savedDataExchangeProperties", BindingFlags.NonPublic | BindingFlags.Instance);
            savedDataExchangePropertiesFieldInfo?.SetValue(dataExchangeSettings, null);

            var updatedSavedProfiles = dataExchangeSettings.SavedDataExchangeProperties;

        }

        /// <summary>
        /// Sets up handlers and layout before base.OnLoad is called, so they are in place by the
        /// time the base form's load logic runs.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Four pages have their radio buttons passed to ObserveRadioButtonDoubleClick; the
            // transformer list gets its own double-click hook just below.
            ObserveRadioButtonDoubleClick(tabularDefinitionSelectionTabPage);
            ObserveRadioButtonDoubleClick(fileSelectionTabPage);
            ObserveRadioButtonDoubleClick(saveDataExchangePropertyTabPage);
            ObserveRadioButtonDoubleClick(bibTeXExportSaveTransformerTabTabPage);

            transformerListControl1.TransformerDoubleClick += control_DoubleClick;
            ObserveTransformerListControl(true);

            // PolishScaling is always given two editors at a time; each call pairs editors from
            // the BibTeX settings page.
            PolishScaling(new List<TextEditor>() { bibTeXExportTransformerTextFormatTextEditor, bibTeXExportTransformerFieldDelimiterTextEditor});
            PolishScaling(new List<TextEditor>() { bibTeXExportTransformerPersonNameSequenceTextEditor, bibTeXExportTransformerPersonSplitterTextEditor});
            PolishScaling(new List<TextEditor>() { bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor, bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor});
            // With TabStop off, the help box and the tab control are skipped when the user moves
            // focus with the Tab key.
            helpBox.TabStop = false;
            mainTabControl.TabStop = false;
            base.OnLoad(e);
        }
        #endregion Overrides

        #region Methods

        /// <summary>
        /// Commits the controls of the step in _tabIndex and returns an already completed task. The
        /// result is false when the step is not accepted: nothing is selected, the user declines an
        /// overwrite, a built-in would be replaced, or the dialog closes. Step 5 and any other
        /// index fall through and return true without doing anything.
        /// </summary>
        private Task<bool> Apply()
        {
            switch (_tabIndex)
            {
                // If none of the three radio buttons is checked, _referenceSelection keeps its
                // earlier value, which starts as All.
                case 0:
                    if (referenceSelectionSelectedRadioButton.Checked)
                    {
                        this._referenceSelection = ReferenceSelection.Selected;
                    }
                    else if (referenceSelectionFilteredRadioButton.Checked)
                    {
                        this._referenceSelection = ReferenceSelection.Filter;
                    }
                    else if (referenceSelectionAllRadionButton.Checked)
                    {
                        this._referenceSelection = ReferenceSelection.All;
                    }

                    break;
                case 1:
                    _activeTransformer = transformerListControl1.SelectedTransformer;
                    // With no transformer selected, the step fails and no profile is created.
                    if (_activeTransformer == null) return Task.FromResult(false);
                    // The copy-or-move-to-project transformer ends the wizard here with
                    // DialogResult.OK. It returns false so that no further step runs. The caller
                    // can still read the chosen transformer through the Transformer property.
                    if (transformerListControl1.SelectedTransformer.Id == DesktopTransformerManager.CopyOrMoveToProjectTransformer.Id)
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                        return Task.FromResult(false);
                    }

                    // A fresh profile is built each time step 1 is applied, so going back and
                    // forward again discards any file name or BibTeX options set on the previous
                    // one.
                    this._dataExchangeProperty = new FileExportDataExchangeProperty();
                    this._dataExchangeProperty.ReferenceSelection = this._referenceSelection;
                    this._dataExchangeProperty.Transformer = _activeTransformer;
                    // A BibTeX transformer is remembered as the publication assistant's default
                    // BibTeX transformer.
                    if (_activeTransformer.BibTeXExportSettings != null)
                    {
                        Program.Settings.PublicationAssistant.DefaultBibTeXTransformerId = _activeTransformer.Id;
                    }

                    break;
                case 2:
                    // A clipboard export is stored as an empty FileName; a file export takes the
                    // editor text as it stands.
                    if (exportToClipboardRadioButton.Checked)
                    {
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).FileName = string.Empty;
                    }
                    else
                    {
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).FileName = this.exportFileNameTextEditor.Text;
                    }

                    // When the profile-saving page is switched off, _tabIndex is moved to 3 here,
                    // so it already points past step 2 when this method returns.
                    if (!_showSaveDataExchangePropertyPage) _tabIndex = 3;
                    // Only BibTeX transformers get these options. The settings are cloned first,
                    // so the checkboxes change the profile's copy and not the transformer's own
                    // settings. That copy is then also stored as the project's BibTeX export
                    // settings.
                    if (_activeTransformer.BibTeXExportSettings != null)
                    {
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).BibTeXExportSettings = _activeTransformer.BibTeXExportSettings.Clone();
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).BibTeXExportSettings.PlaceCapitalLettersInBraces = exportSettingsBibTeXUseBracesCheckBox.Checked;
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).BibTeXExportSettings.UseLaTeXPackage = exportSettingsBibTeXUseLaTeXCheckBox.Checked;
                        (this._dataExchangeProperty as FileExportDataExchangeProperty).BibTeXExportSettings.UseLaTeXURLPackage = exportSettingsBibTeXUseLaTeXURLCheckBox.Checked;
                        Project.Engine.Settings.DataExchange.BibTeXExportSettings = (this._dataExchangeProperty as FileExportDataExchangeProperty).BibTeXExportSettings;
                        // A TeX source file counts only while its editor is enabled and not empty.
                        // In that case the export is forced to all references, and the user's
                        // choice is kept in _referenceSelectionTemp.
                        if(scanTeXFileTextEditor.Enabled && scanTeXFileTextEditor.TextLength>0)
                        {
                            (this._dataExchangeProperty as FileExportDataExchangeProperty).TeXSourceFileName = scanTeXFileTextEditor.Text;
                            _referenceSelectionTemp = this._referenceSelection;
                            this._referenceSelection = ReferenceSelection.All;
                            _dataExchangeProperty.ReferenceSelection = ReferenceSelection.All;
                        }
                        else
                        {
                            (this._dataExchangeProperty as FileExportDataExchangeProperty).TeXSourceFileName = string.Empty;
                            // A non-zero _referenceSelectionTemp means an earlier pass forced All,
                            // so the user's choice is restored. For example, choosing Selected and
                            // then entering a TeX file gives All. Coming back and clearing the
                            // file gives Selected again.
                            if (_referenceSelectionTemp != 0) this._referenceSelection = this._referenceSelectionTemp;
                            this._dataExchangeProperty.ReferenceSelection = this._referenceSelection;
                        }
                    }
                    

                    break;
                case 3:
                    // Only the Yes answer saves the profile; with No, the step just succeeds.
                    if (saveDataExchangePropertyYesRadioButton.Checked)
                    {
                        // ToList gives a separate list, so removals and additions reach the
                        // settings only through UpdateExportProfiles below.
                        var dataExchangeProperties = Project.Engine.Settings.DataExchange.SavedDataExchangeProperties.ToList();

                        ((DataExchangeProperty)_dataExchangeProperty).ProjectName = Project.Name;

                        // A clash needs the same project name and the same profile name, compared
                        // culture-invariantly and case-sensitively, and the item must be an export
                        // profile. Import profiles with that name are not counted.
                        var exportWithSameNameExists = dataExchangeProperties.Any(item => string.Equals(item.ProjectName, Project.Name, StringComparison.InvariantCulture) && string.Equals(item.Name, saveDataExchangePropertyNameTextEditor.Text, StringComparison.InvariantCulture) && item is IExportDataExchangeProperty);
                        if (exportWithSameNameExists)
                        {
                            // The default button is No. Any answer other than Yes stops the step,
                            // and nothing has been written yet.
                            if (MessageBox.Show(this, string.Format(Strings.DataExchangeProperty_Overwrite_Export, saveDataExchangePropertyNameTextEditor.Text), ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                            {
                                return Task.FromResult(false);
                            }
                            // After the user confirms, the clashing export profiles of this
                            // project are removed before the new one is added.
                            dataExchangeProperties.RemoveAll(item => string.Equals(item.ProjectName, Project.Name, StringComparison.InvariantCulture) && string.Equals(item.Name, saveDataExchangePropertyNameTextEditor.Text, StringComparison.InvariantCulture) && item is IExportDataExchangeProperty);
                        }

                        // Both branches do the same thing; the cast only differs by profile type,
                        // so the file or online profile is named and appended.
                        if (_dataExchangeProperty is FileExportDataExchangeProperty)
                        {
                            var dataExchangeProperty = _dataExchangeProperty as FileExportDataExchangeProperty;
                            dataExchangeProperty.Name = saveDataExchangePropertyNameTextEditor.Text;
                            dataExchangeProperties.Add(dataExchangeProperty);
                        }
                        else
                        {
                            var dataExchangeProperty = _dataExchangeProperty as OnlineExportDataExchangeProperty;
                            dataExchangeProperty.Name = saveDataExchangePropertyNameTextEditor.Text;
                            dataExchangeProperties.Add(dataExchangeProperty);
                        }

                        // The whole edited list replaces the saved profiles in one call.
                        this.UpdateExportProfiles(this.Project, dataExchangeProperties);
                    }

                    break;
                case 4:

                    // A built-in transformer is cloned before the BibTeX editing pages change it.
                    // A profile, if built, is then pointed at the clone, so the built-in stays untouched.
                    if (_activeTransformer.BuiltIn)
                    {
                        _activeTransformer = _activeTransformer.Clone();
                        if (_dataExchangeProperty != null) (_dataExchangeProperty as FileExportDataExchangeProperty).Transformer = _activeTransformer;
                    }

                    break;
                // Writes the settings page straight into _activeTransformer, which step 4 has
                // already replaced with a clone if it was built in.
                case 6:
                {
                    var bibTeXExportSettings = _activeTransformer.BibTeXExportSettings;
                    bibTeXExportSettings.FieldDelimiter = (BibTeXFieldDelimiter)bibTeXExportTransformerFieldDelimiterTextEditor.SelectedItem;
                    // The checked box stores a limit of 1000, and an unchecked box stores -1.
                    bibTeXExportSettings.MaxFieldLength = bibTeXExportTransformerMaxFieldLengthCheckBox.Checked ? 1000 : -1;
                    // When merging is off, all five merge settings are cleared, so values from an
                    // earlier pass do not survive.
                    if (bibTeXExportTransformerMergeTitleFieldsCheckBox.Checked)
                    {
                        bibTeXExportSettings.MergeTitleFieldsTitleSupplement = mergeTitleFieldsTitleSupplementCheckBox.Checked;
                        bibTeXExportSettings.MergeTitleFieldsTitleSupplementSeperator = bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor.Text;
                        bibTeXExportSettings.MergeTitleFieldsShortTitle = mergeTitleFieldsShortTitleCheckBox.Checked;
                        bibTeXExportSettings.MergeTitleFieldsShortTitleSeperator = bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor.Text;
                        bibTeXExportSettings.MergeTitleFieldsParentReference=mergeTitleFieldsParentReferenceCheckBox.Checked;
                    }
                    else
                    {
                        bibTeXExportSettings.MergeTitleFieldsTitleSupplement = false;
                        bibTeXExportSettings.MergeTitleFieldsTitleSupplementSeperator = string.Empty;
                        bibTeXExportSettings.MergeTitleFieldsShortTitle = false;
                        bibTeXExportSettings.MergeTitleFieldsShortTitleSeperator = string.Empty;
                        bibTeXExportSettings.MergeTitleFieldsParentReference = false;
                    }

                    bibTeXExportSettings.UseBibLaTeXPackage = bibTeXExportTransformerUseBibLaTeXCheckBox.Checked;
                    bibTeXExportSettings.UseLaTeXPackage = bibTeXExportTransformerUseLaTeXCheckBox.Checked;
                    bibTeXExportSettings.UseCrossRefPackage = bibTeXExportTransformerUseCrossRefCheckBox.Checked;
                    bibTeXExportSettings.UseLaTeXURLPackage = bibTeXExportTransformerUseLaTeXUrlCheckBox.Checked;
                    bibTeXExportSettings.UseUnixFormat = bibTeXExportTransformerUseUnixFormatCheckBox.Checked;
                    bibTeXExportSettings.PlaceCapitalLettersInBraces = bibTeXExportTransformerUseBracesCheckBox.Checked;
                    bibTeXExportSettings.YearTwoDigits = bibTeXExportTransformerYearTwoDigitsCheckBox.Checked;
                    bibTeXExportSettings.ExportTaggedFields = bibTeXExportTransformerExportTaggedFieldsCheckBox.Checked;
                    // Of the person parser settings, only those for the author role are changed
                    // here.
                    _activeTransformer.FieldEditing.KeywordSplitter = bibTeXExportTransformerKeywordSplitterTextEditor.Text;
                    _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Splitter = bibTeXExportTransformerPersonSplitterTextEditor.Text;
                    _activeTransformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence = (PersonNameSequence)bibTeXExportTransformerPersonNameSequenceTextEditor.SelectedItem;
                    // The encoding is stored as its code page number in text form; for example,
                    // UTF-8 is stored as "65001".
                    _activeTransformer.RecordLayout.Encoding = ((System.Text.Encoding)bibTeXExportTransformerTextFormatTextEditor.SelectedItem).CodePage.ToString();

                    break;
                    }

                case 7:
                    // Choosing No leaves the transformer unsaved, and the branch below also
                    // switches off the profile-saving page.
                    if (bibTeXExportTransformerSaveYesRadioButton.Checked)
                    {
                        // The help text is stored for the current UI language under its two-letter
                        // code, for example "de".
                        _activeTransformer.AddHelpContext(TransformerType.FileExport, bibTeXExportTransformerHelpContextTextEditor.Rtf, Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName);
                        _activeTransformer.Name = bibTeXExportTransformerNameTextEditor.Text;
                        // The file name is generated again after the rename, and every check below
                        // uses this new name.
                        _activeTransformer.GenerateFileName();

                        // built-ins should never be overriden
                        var os = false;
                        // This check compares names ordinally and case-sensitively. Any built-in
                        // transformer with that file name blocks the save with an error.
                        var filteredTransformers = Program.Engine.TransformerManager.AllTransformers.Where(t =>string.CompareOrdinal(t.FileName, _activeTransformer.FileName) == 0 && t.BuiltIn);
                        if (filteredTransformers.Any())
                        {
                            MessageBox.Show(this, string.Format(Strings.TransformerCannotOverrideBuiltIn, _activeTransformer.FileName), "Citavi", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                            return Task.FromResult(false);
                        }

                        // An existing file with the same name in the mappings folder needs
                        // confirmation. No stops the step, and Yes marks it for replacement.
                        if (System.IO.File.Exists(System.IO.Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings), _activeTransformer.FileName)))
                        {
                            if (MessageBox.Show(this, string.Format(Strings.TransformerOverride, _activeTransformer.Name), "Citavi", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                            {
                                return Task.FromResult(false);
                            }
                            os = true;
                        }
                        string filePath;
                        if (os)
                        {

                            // Removal matches file names case-insensitively. The new transformer
                            // takes over the Id of the one it replaces, so that Id stays the same.
                            var transformerToRemove = Program.Engine.TransformerManager.AllTransformers.Where(t => string.Compare(t.FileName, _activeTransformer.FileName, StringComparison.InvariantCultureIgnoreCase) == 0).FirstOrDefault();
                            if (transformerToRemove != null)
                            {
                                _activeTransformer.Id = transformerToRemove.Id;
                                Program.Engine.TransformerManager.Remove(transformerToRemove);
                            }
                        }
                        // File.Create overwrites any existing file. The transformer is then
                        // registered and added to the export favorites, marked as checked.
                        filePath = System.IO.Path.Combine(Program.Engine.DesktopEngineConfiguration.GetFolderPath(CitaviFolder.Mappings), _activeTransformer.FileName);
                        using (var fileStream = System.IO.File.Create(filePath))
                        {
                            _activeTransformer.Save(fileStream);
                            Program.Engine.TransformerManager.Add(_activeTransformer);
                            Program.Engine.Settings.DataExchange.AddTransformerFavorite(TransformerFavoriteType.Export, _activeTransformer.Id);
                            Program.Engine.Settings.DataExchange.MarkTransformerFavoriteAsChecked(TransformerFavoriteType.Export, _activeTransformer.Id, true);
                        }
                    }
                    else
                    {
                        // This flag is read by step 2, which then sets _tabIndex to 3 as if the
                        // saving page had been handled.
                        _showSaveDataExchangePropertyPage = false;
                    }

                    // The profile, if one exists, is pointed at the transformer as it now stands,
                    // with its new name and possibly a taken-over Id.
                    if (_dataExchangeProperty != null)
                    {
                        (_dataExchangeProperty as FileExportDataExchangeProperty).Transformer = _activeTransformer;
                    }

                    break;
                case 8:
                {
                    // Always builds a new online profile, replacing any file profile built by step
                    // 1.
                    _dataExchangeProperty = new OnlineExportDataExchangeProperty();

                    var onlineEDP = _dataExchangeProperty as OnlineExportDataExchangeProperty;

                    // Stored credentials are looked up by transformer. When found, they supply the
                    // username and password, and only the group comes from the editor.
                    var credential = Program.Engine.Settings.DataExchange.OnlineRequestCredentials[_activeTransformer];
                    if (credential != null)
                    {
                        credential.ApplyCredentials(out var password, out var username, out _);
                            onlineEDP.Password = password;
                            onlineEDP.Username = username;
                            onlineEDP.Group = onlineExportGroupTextEditor.Text;
                    }
                    else
                    {
                        onlineEDP.Group = onlineExportGroupTextEditor.Text;
                        onlineEDP.Password = onlineExportPasswordTextEditor.Text;
                        onlineEDP.Username = onlineExportUsernameTextEditor.Text;
                    }

                    onlineEDP.ReferenceSelection = this._referenceSelection;

                    // Online exports built here are always set not to synchronize.
                    onlineEDP.Synchronize = false;

                    _dataExchangeProperty.Transformer = _activeTransformer;

                    // A new credential is stored only when none existed, and only if the save box
                    // is both checked and visible. It is keyed by the transformer Id and shown
                    // under the transformer's name.
                    if (credential == null && saveExportCredentialsCheckBox.Checked && saveExportCredentialsCheckBox.Visible)
                    {
                        credential = new OnlineRequestCredential();
                        credential.SetCredentials(onlineEDP.Username, onlineEDP.Password, onlineEDP.Group);
                        credential.DisplayName = _activeTransformer.Name;
                        credential.Id = _dataExchangeProperty.Transformer.Id;

                        Program.Engine.Settings.DataExchange.OnlineRequestCredentials.Add(credential);
                    }

                    break;
                }
            }

            // Every step that did not return earlier reports success.
            return Task.FromResult(true);
        }

        /// <summary>
        /// Starts the wizard at step 0 with no transformer and no profile.
        /// </summary>
        internal ExportWizardDialog(ProjectShellForm dialogOwner) : base(dialogOwner)
        {
            InitializeComponent();
        }
        /// <summary>
        /// With a transformer, the wizard starts at step 4 to edit that transformer. The
        /// transformer must carry BibTeX settings or an ArgumentNullException is thrown. A null
        /// transformer behaves like the plain constructor.
        /// </summary>
        internal ExportWizardDialog(ProjectShellForm dialogOwner, Transformer transformer) : this(dialogOwner)
        {
            if (transformer != null)
            {
                if (transformer.BibTeXExportSettings == null) throw new ArgumentNullException("transformer.BibTeXExportSettings");
                _activeTransformer = transformer;
                _tabIndex = 4;
                RefreshHelpContext();
            }
        }
        #endregion Methods

        #region Properties

        /// <summary>
        /// These expose the wizard's outcome to the caller; both hold whatever the last applied
        /// steps left, even after step 1 closes the dialog early.
        /// </summary>
        internal ReferenceSelection ReferenceSelection { get { return _referenceSelection; } }
        internal Transformer Transformer { get { return _activeTransformer; } }

        #endregion Properties

        #region Fields

        /// <summary>
        /// Null until step 1 or step 8 creates a file or online profile. Steps 2 and 3 cast it
        /// without a null check, so they rely on one of those steps having run first.
        /// </summary>
        private IExportDataExchangeProperty _dataExchangeProperty = null;
        private Transformer _activeTransformer = null;
        /// <summary>
        /// Starts as All, so step 0 with no radio button checked still leaves a valid selection.
        /// </summary>
        private ReferenceSelection _referenceSelection = ReferenceSelection.All;
        /// <summary>
        /// Zero means no selection is held back. Step 2 fills it when a TeX file forces All, and
        /// restores from it when the file is cleared.
        /// </summary>
        private ReferenceSelection _referenceSelectionTemp = 0;
        private TextEditor _activeBibTeXRefEditor = null;
        /// <summary>
        /// The step Apply commits. Step 2 may change it, and the transformer constructor sets it to
        /// 4.
        /// </summary>
        private int _tabIndex = 0;
        private List<int> _tabHistory = new List<int>();
        private bool _bibTeXReferenceTypeMappingIsValid = false;
        /// <summary>
        /// True until step 7 is answered No. Once it is false, step 2 moves _tabIndex to 3.
        /// </summary>
        private bool _showSaveDataExchangePropertyPage = true;
        private ImportReferenceType _activeReferenceType;
        private ComboBoxHelperCollection _bibTeXReferenceTypes = new ComboBoxHelperCollection();
        private SortedDictionary<string, ImportReferenceType> _refTypes = new SortedDictionary<string, ImportReferenceType>();
        private IContainer components = null;

        #endregion

        /// <summary>
        /// Controls created in InitializeComponent. Apply reads their Checked, Text and
        /// SelectedItem values according to the current step.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Controls.Help.CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel leftPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Label titleLabel;
        private UltraTabControl mainTabControl;
        private UltraTabSharedControlsPage tabularDefinitionSelectionTabShared;
        private UltraTabPageControl tabularDefinitionSelectionTabPage;
        private UltraTabPageControl transformerSelectionTabPage;
        private UltraTabPageControl fileSelectionTabPage;
        private ZenlaNia.Controls.Button fileSelectionDialogButton;
        private TextEditor exportFileNameTextEditor;
        private UltraTabPageControl saveDataExchangePropertyTabPage;
        private ZenlaNia.Controls.RadioButton saveDataExchangePropertyYesRadioButton;
        private ZenlaNia.Controls.RadioButton saveDataExchangePropertyNoRadioButton;
        private TextEditor saveDataExchangePropertyNameTextEditor;
        private UltraTabPageControl bibTeXExportReferenceTypeMappingTabPage;
        private UltraTabPageControl bibTeXExportFieldMappingTabPage;
        private UltraTabPageControl bibTeXExportSettingsTabPage;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseUnixFormatCheckBox;
        /// <summary>
        /// Step 6 maps this box to a MaxFieldLength of 1000 when checked and -1 when unchecked.
        /// </summary>
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerMaxFieldLengthCheckBox;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseLaTeXUrlCheckBox;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseCrossRefCheckBox;
        private TextEditor bibTeXExportTransformerTextFormatTextEditor;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseLaTeXCheckBox;
        private TextEditor bibTeXExportTransformerMergeTitleFieldsTitleSupplementTextEditor;
        private TextEditor bibTeXExportTransformerMergeTitleFieldsShortTitleTextEditor;
        private ZenlaNia.Controls.Label bibTeXExportTransformerMergeTitleFieldsTitleSupplementLabel;
        private ZenlaNia.Controls.Label bibTeXExportTransformerMergeTitleFieldsShortTitleLabel;
        private ZenlaNia.Controls.CheckBox mergeTitleFieldsTitleSupplementCheckBox;
        private ZenlaNia.Controls.CheckBox mergeTitleFieldsShortTitleCheckBox;
        private TextEditor bibTeXExportTransformerKeywordSplitterTextEditor;
        private ZenlaNia.Controls.Label bibTeXExportTransformerKeywordSplitterLabel;
        private TextEditor bibTeXExportTransformerPersonSplitterTextEditor;
        private ZenlaNia.Controls.Label bibTeXExportTransformerPersonNameSplitterLabel;
        private ZenlaNia.Controls.Label bibTeXExportTransformerPersonNameSequenceLabel;
        private TextEditor bibTeXExportTransformerFieldDelimiterTextEditor;
        private ZenlaNia.Controls.Label bibTeXExportTransformerFieldDelimiterLabel;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerYearTwoDigitsCheckBox;
        private TextEditor bibTeXExportTransformerPersonNameSequenceTextEditor;
        private ZenlaNia.Controls.Label bibTeXExportTransformerTextFormatLabel;
        /// <summary>
        /// When unchecked, step 6 ignores the three merge checkboxes and the two separator editors
        /// and clears their settings.
        /// </summary>
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerMergeTitleFieldsCheckBox;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseBracesCheckBox;
        private TextEditor referenceTypeSelectionTextEditor;
        private System.Windows.Forms.Panel fieldPanel;
        private ZenlaNia.Controls.Label referenceTypeLabel;
        private UltraTabPageControl bibTeXExportSaveTransformerTabTabPage;
        private TextEditor bibTeXExportTransformerHelpContextTextEditor;
        private ZenlaNia.Controls.Label customTransformerHelpContextLabel;
        private TextEditor bibTeXExportTransformerNameTextEditor;
        private ZenlaNia.Controls.RadioButton bibTeXExportTransformerSaveYesRadioButton;
        private ZenlaNia.Controls.RadioButton bibTeXExportTransformerSaveNoRadioButton;
        private ZenlaNia.Controls.RadioButton exportToFileRadioButton;
        /// <summary>
        /// Only this button is tested in step 2. Any other state counts as a file export using
        /// exportFileNameTextEditor.
        /// </summary>
        private ZenlaNia.Controls.RadioButton exportToClipboardRadioButton;
        private UltraTabPageControl onlineExportCredentialsTabPage;
        private ZenlaNia.Controls.Label onlineExportGroupLabel;
        private ZenlaNia.Controls.Label onlineExportPasswordLabel;
        private ZenlaNia.Controls.Label onlineExportUsernameLabel;
        /// <summary>
        /// The group always comes from this editor in step 8, even when stored credentials supply
        /// the username and password.
        /// </summary>
        private TextEditor onlineExportGroupTextEditor;
        private TextEditor onlineExportPasswordTextEditor;
        private TextEditor onlineExportUsernameTextEditor;
        private TransformerListControl transformerListControl1;
        private ZenlaNia.Controls.RadioButton referenceSelectionSelectedRadioButton;
        private ZenlaNia.Controls.RadioButton referenceSelectionFilteredRadioButton;
        private ZenlaNia.Controls.RadioButton referenceSelectionAllRadionButton;
        private ImageButton backButton;
        private ImageButton nextButton;
        private ZenlaNia.Controls.CheckBox mergeTitleFieldsParentReferenceCheckBox;
        private UltraTabControl exportSettingsUltraTabControl;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage2;
        private UltraTabPageControl simpleExportSettingsBibTeXTabPage;
        private ZenlaNia.Controls.Label exportSettingsBibTeXTitleLabel;
        /// <summary>
        /// These three boxes feed the profile's cloned BibTeX settings in step 2, not the
        /// transformer itself.
        /// </summary>
        private ZenlaNia.Controls.CheckBox exportSettingsBibTeXUseLaTeXURLCheckBox;
        private ZenlaNia.Controls.CheckBox exportSettingsBibTeXUseLaTeXCheckBox;
        private ZenlaNia.Controls.CheckBox exportSettingsBibTeXUseBracesCheckBox;
        private ZenlaNia.Controls.Label exportSettingsModifyBibTeXTransformerLabel;
        /// <summary>
        /// This box counts in step 8 only while it is visible and only when no stored credential
        /// exists.
        /// </summary>
        private ZenlaNia.Controls.CheckBox saveExportCredentialsCheckBox;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerUseBibLaTeXCheckBox;
        private ZenlaNia.Controls.CheckBox bibTeXExportTransformerExportTaggedFieldsCheckBox;
        private ZenlaNia.Controls.Button scanTeXFileDialogButton;
        /// <summary>
        /// Step 2 uses this editor only while it is enabled and holds text. A non-empty path forces
        /// all references to be exported.
        /// </summary>
        private TextEditor scanTeXFileTextEditor;
        private ZenlaNia.Controls.Label scanTeXFileLabel;
        private ZenlaNia.Controls.CheckBox scanTeXFileCheckBox;
    }
}

/*
 * A step-by-step editor that walks through a list of source columns one at a time and lets the
 * user assign each one an import field type and its clean-up settings. Inititialize finds or
 * creates the mapping for the reference type and opens the first entry. From then on,
 * InititializeNextField and InititializePreviousField move the shared index _currentIndex.
 * InititializeField finds or creates the ImportField for the current tag and preselects a type,
 * either the stored one or one guessed from localized terms. Changes to the field-type box run
 * UpdateActiveField, which fills the boxes from the transformer's per-type settings. Apply writes
 * the boxes back.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
    /// <summary>
    /// Holds state between calls: the active mapping, the active field and the list position.
    /// Inititialize must run before any navigation, Caption or IsLastField, since those read the
    /// list and the transformer.
    /// </summary>
    public sealed class ImportFieldMappingEditor : CitaviUserControl
    {
        #region Fields

        /// <summary>
        /// Mapping for the reference type passed to Inititialize; it is also stored in the
        /// transformer's FieldMappingCollection, so fields added to it become part of that mapping.
        /// </summary>
        private ImportFieldMapping _activeFieldMapping;
        /// <summary>
        /// The field for the tag at _currentIndex, owned by _activeFieldMapping; UpdateActiveField
        /// writes its FieldType, and Apply attaches substitutions to it.
        /// </summary>
        private ImportField _activeField;
        /// <summary>
        /// Choices offered in the field-type box for the reference type; InititializeField searches
        /// it to turn a field type into the item to select.
        /// </summary>
        private List<ImportFieldTypeListItem> _availableImportFieldTypes;
        /// <summary>
        /// Position in _simpleMappingList; it is -1 only between Inititialize and its first
        /// InititializeNextField call.
        /// </summary>
        private int _currentIndex;
        private ReadOnlyCollection<SimpleFieldMappingItem> _simpleMappingList;
        private Transformer _transformer;

        // Per-tag cache of the lookup terms, built on the first lookup of a tag.
        private static Dictionary<ImportFieldMappingTag, IEnumerable<string>> _importFieldMappingTermsDictionary;

        #endregion

        #region Events

        /// <summary>
        /// Localize runs before base.OnLoad, so handlers of the Load event already see the
        /// localized captions.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Localize();

            base.OnLoad(e);
        }

        /// <summary>
        /// Raised by UpdateActiveField each time the field-type choice is taken over; the property
        /// name in the arguments is the new ImportFieldType's name, for example "Title".
        /// </summary>
        public event PropertyChangedEventHandler ImportFieldChanged;

        private void OnImportFieldChanged(PropertyChangedEventArgs e)
        {
            ImportFieldChanged?.Invoke(this, e);
        }

        #endregion

        #region Constructors

        public ImportFieldMappingEditor()
        {
            InitializeComponent();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Compares against 0 only, so it also reads true before Inititialize has run.
        /// </summary>
        public bool IsFirstField
        {
            get { return _currentIndex == 0; }
        }
        /// <summary>
        /// Reads _simpleMappingList.Count, so it needs Inititialize first. With 5 entries it is
        /// true at index 4.
        /// </summary>
        public bool IsLastField
        {
            get { return _currentIndex == _simpleMappingList.Count - 1; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The transformer's substitutions for the field type are cleared before the boxes are
        /// read, so an empty box removes that kind of substitution instead of keeping an old one.
        /// Each non-empty box adds one substitution that replaces its matches with the empty
        /// string. The same object goes both onto the active field and into the transformer, keyed
        /// by field type, so tags mapped to the same type share these substitutions.
        /// </summary>
        public void Apply()
        {
            _transformer.FieldEditing.ClearSubstitution(_activeField.FieldType);

            Substitution substitution;

            if (substitutionsAtBeginTextEditor.TextLength > 0)
            {
                substitution = new Substitution();
                // Regex.Escape also escapes "|", so turning "\|" back into "|^" lets the user
                // separate alternatives with "|", each anchored at the beginning. Example: the
                // text "a.|b" becomes the pattern "^a\.|^b".
                substitution.Pattern = "^" + Regex.Escape(substitutionsAtBeginTextEditor.Text).Replace("\\|", "|^");
                substitution.ReplaceBy = string.Empty;

                _activeField.AddSubstitution(substitution);
                _transformer.FieldEditing.AddSubstitution(_activeField.FieldType, substitution);
            }

            if (substitutionsAtEndTextEditor.TextLength > 0)
            {
                substitution = new Substitution();
                // The "$" after each alternative anchors it at the end, and UpdateActiveField uses
                // the trailing one to tell this kind apart.
                substitution.Pattern = Regex.Escape(substitutionsAtEndTextEditor.Text).Replace("\\|", "$|") + "$";
                substitution.ReplaceBy = string.Empty;

                _activeField.AddSubstitution(substitution);
                _transformer.FieldEditing.AddSubstitution(_activeField.FieldType, substitution);
            }

            if (substitutionsAllTextEditor.TextLength > 0)
            {
                substitution = new Substitution();
                // Here "\|" becomes a plain "|", giving unanchored alternatives: "a.|b" becomes
                // "a\.|b" and removes every "a." and "b" anywhere in the value.
                substitution.Pattern = Regex.Escape(substitutionsAllTextEditor.Text).Replace("\\|", "|");
                substitution.ReplaceBy = string.Empty;

                _activeField.AddSubstitution(substitution);
                _transformer.FieldEditing.AddSubstitution(_activeField.FieldType, substitution);
            }

            // Visibility is set by UpdateActiveField, so person settings are written only when the
            // chosen type is one of its person field types. The settings object comes from the
            // transformer by field type, and its properties are changed in place.
            if (personNameGroupBox.Visible)
            {
                PersonTextParserSettings personTextParserSettings = _transformer.FieldEditing.GetPersonTextParserSettings(_activeField.FieldType);
                personTextParserSettings.Sequence = (PersonNameSequence)personNameSequenceTextEditor.SelectedItem;
                personTextParserSettings.Splitter = personNameSplitterTextEditor.Text;
            }

            // The keyword splitter is a single transformer-wide value, not a per-field one, and is
            // written only while the Keywords type is chosen.
            if (keywordSplitterGroupBox.Visible)
            {
                _transformer.FieldEditing.KeywordSplitter = keywordSplitterTextEditor.Text;
            }
        }
        /// <summary>
        /// Passing "{0}" as the first argument leaves the {0} placeholder of the resource text
        /// intact for a later string.Format, while {1} and {2} get the 1-based position and the
        /// count. At index 2 of 5 they become 3 and 5.
        /// </summary>
        public string Caption
        {
            get { return string.Format(Resources.Strings.ImportPreviewCaption, "{0}", _currentIndex + 1, _simpleMappingList.Count); }
        }
        /// <summary>
        /// The order matters: the transformer, the list and _availableImportFieldTypes must be set
        /// before InititializeNextField, because InititializeField reads all three.
        /// </summary>
        public void Inititialize(ReferenceType referenceType, Project project, Transformer transformer, ReadOnlyCollection<SimpleFieldMappingItem> simpleMappingList)
        {
            _transformer = transformer;
            _simpleMappingList = simpleMappingList;

            personNameSequenceTextEditor.SetListItemsFromEnum(typeof(PersonNameSequence), true, PersonNameSequence.FirstNameLastNameMixed, PersonNameSequence.LastnameFirstnameWithComma);

            _availableImportFieldTypes = ImportFieldTypeListItem.CreateTypedImportFieldTypeList(referenceType, project);

            fieldMappingTextEditor.ListItems = _availableImportFieldTypes;

            // A missing mapping is created and added to the collection at once, so later edits
            // land in the transformer. Enum.Parse needs the reference type id's text to be a name
            // or number of ImportReferenceType, otherwise it throws ArgumentException.
            if (_transformer.Mapping.FieldMappingCollection.HasMappingForReferenceType(referenceType.ReferenceTypeId))
            {
                _activeFieldMapping = _transformer.Mapping.FieldMappingCollection[referenceType.ReferenceTypeId];
            }
            else
            {
                _activeFieldMapping = new ImportFieldMapping();
                _activeFieldMapping.ReferenceType = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), referenceType.ReferenceTypeId.ToString());
                _transformer.Mapping.FieldMappingCollection.Add(_activeFieldMapping);
            }

            // -1 makes InititializeNextField skip Apply and step to index 0.
            _currentIndex = -1;

            InititializeNextField();

            // Runs after the first field is shown, so a sequence already loaded from person
            // settings is kept; FirstnameLastname is only the fallback for an empty choice.
            if (personNameSequenceTextEditor.SelectedItem == null)
            {
                personNameSequenceTextEditor.SelectedItem = PersonNameSequence.FirstnameLastname;
            }
        }
        /// <summary>
        /// Applies the data of the current active field to the model first
        /// and switches after that to the next field in the mapping list.
        /// </summary>
        public void InititializeNextField()
        {
            if (!(_currentIndex < 0)) // -1 = first call of InitializeEditor
            {
                Apply();
            }

            _currentIndex++;

            InititializeField();
        }
        /// <summary>
        /// Switches back to the previous field in the mapping list without
        /// applying the current one.
        /// </summary>
        public void InititializePreviousField()
        {
            // No range check happens here, so the caller must not call this at index 0. Moving to
            // -1 would make the list indexer in InititializeField throw. The current field's edits
            // are dropped, not applied.
            _currentIndex--;

            InititializeField();
        }
        /// <summary>
        /// Every visited tag ends up with an entry in _activeFieldMapping, because a missing one is
        /// added with type None. The type to preselect is the field's stored type when the list
        /// offers it and it is not None. Otherwise it is guessed from the column name.
        /// </summary>
        private void InititializeField()
        {
            tagTextEditor.Text = _simpleMappingList[_currentIndex].FieldName;
            _activeField = _activeFieldMapping[_simpleMappingList[_currentIndex].TagName];

            if (_activeField == null)
            {
                _activeField = new ImportField(ImportFieldType.None);
                _activeField.Tag = _simpleMappingList[_currentIndex].TagName;

                _activeFieldMapping.Add(_activeField);
            }

            // This is null when the stored type is not offered for this reference type, which
            // sends the code into the guessing branch.
            var selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == _activeField.FieldType).FirstOrDefault();

            if (selectedItem == null || selectedItem.ImportFieldType == ImportFieldType.None)
            {
                // Normalize the tag to lowercase letters and digits before comparing
                // it with the terms of each mapping tag.
                var normalizedTag = new string(tagTextEditor.Text.Where(c => char.IsLetterOrDigit(c)).ToArray()).ToLowerInvariant();

                // Mapping tags are tried in enum order, and the first whose terms contain the
                // normalized name wins, even if the matching type is not in the list. For example,
                // a column "Sub-Title" is compared as "subtitle".
                foreach (ImportFieldMappingTag mappingTag in Enum.GetValues(typeof(ImportFieldMappingTag)))
                {
                    IEnumerable<string> terms = GetImportFieldMappingTerms(mappingTag);

                    if (terms.Contains(normalizedTag))
                    {
                        switch (mappingTag)
                        {
                            // Authors prefers the full-name author type and falls back to
                            // organizations; Editors below checks the same two types in the
                            // reverse order.
                            case ImportFieldMappingTag.Authors:
                                selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.AuthorsFullName).FirstOrDefault();

                                if (selectedItem == null)
                                {
                                    selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.Organizations).FirstOrDefault();
                                }

                                break;
                            case ImportFieldMappingTag.Editors:
                                selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.Organizations).FirstOrDefault();

                                if (selectedItem == null)
                                {
                                    selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.AuthorsFullName).FirstOrDefault();
                                }

                                break;
                            case ImportFieldMappingTag.Pages:
                                // The field's own reference type decides the page type: journal
                                // and newspaper articles take ArticlePages, all others take
                                // PageRange.
                                if (_activeField.ReferenceTypeId == ImportReferenceType.JournalArticle || _activeField.ReferenceTypeId == ImportReferenceType.NewspaperArticle)
                                {
                                    selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.ArticlePages).FirstOrDefault();
                                }
                                else
                                {
                                    selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.PageRange).FirstOrDefault();
                                }

                                break;
                            default:
                                selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == MapImportFieldMappingTagToImportFieldType(mappingTag)).FirstOrDefault();

                                break;
                        }

                        break;
                    }
                }

                // Reached when no term matched or the matched type is not offered; the None item
                // is selected, and if the list has no None item the selection stays null.
                if (selectedItem == null)
                {
                    selectedItem = _availableImportFieldTypes.Where(fieldType => fieldType.ImportFieldType == ImportFieldType.None).FirstOrDefault();
                }
            }

            // The TextChanged handler then runs UpdateActiveField when this selection changes the
            // box's text.
            fieldMappingTextEditor.SelectedItem = selectedItem;
        }
        /// <summary>
        /// Returns the normalized terms that identify an <see cref="ImportFieldMappingTag"/>,
        /// collected from the tag's localized entries across every installed UI culture.
        /// The terms are built on the first lookup of a tag and cached afterwards.
        /// </summary>
        private static IEnumerable<string> GetImportFieldMappingTerms(ImportFieldMappingTag mappingTag)
        {
            // These three tags use fixed terms, so they are never looked up in the resources or
            // stored in the cache.
            switch (mappingTag)
            {
                case ImportFieldMappingTag.Doi:
                    return new[] { "doi" };
                case ImportFieldMappingTag.Isbn:
                    return new[] { "isbn" };
                case ImportFieldMappingTag.PubMedId:
                    return new[] { "pmid", "pubmed", "pubmedid" };
            }

            // The cache is static, so it is shared by all editor instances and filled lazily, one
            // tag at a time.
            if (_importFieldMappingTermsDictionary == null)
                _importFieldMappingTermsDictionary = new Dictionary<ImportFieldMappingTag, IEnumerable<string>>();

            if (!_importFieldMappingTermsDictionary.TryGetValue(mappingTag, out var terms))
            {
                var collectedTags = new List<string>();

                foreach (var cultureInfo in CitaviEngine.InstalledUICultures)
                {
                    // The resource key is the enum type name and value joined by "_", for example
                    // "ImportFieldMappingTag_Title". A culture with a missing or blank entry adds
                    // no terms.
                    var rawTags = Resources.Enums.ResourceManager.GetString($"{nameof(ImportFieldMappingTag)}_{mappingTag}", cultureInfo);

                    if (string.IsNullOrWhiteSpace(rawTags))
                        continue;

                    // Strip non alphanumeric characters (slashes, whitespace, punctuation) and
                    // drop entries that end up empty.
                    var cleanedTags =
                        rawTags.Split('|')
                            .Select(entry => new string(entry.Where(c => char.IsLetterOrDigit(c)).ToArray()).ToLowerInvariant())
                            .Where(cleaned => !string.IsNullOrEmpty(cleaned));

                    // Only letters and digits are kept and converted to lowercase. Example:
                    // "Title|Sub-title" yields "title" and "subtitle".
                    collectedTags.AddRange(cleanedTags);
                }

                // Distinct drops words that several cultures share, so a term listed in two
                // cultures is kept once. If no culture yields any text, the tag gets an empty set
                // and never matches.
                terms = collectedTags.Distinct();
                _importFieldMappingTermsDictionary[mappingTag] = terms;
            }

            return terms;
        }
        /// <summary>
        /// Maps an <see cref="ImportFieldMappingTag"/> to its
        /// <see cref="ImportFieldType"/> counterpart, or returns
        /// <see cref="ImportFieldType.None"/> when no native
        /// counterpart exists.
        /// </summary>
        private static ImportFieldType MapImportFieldMappingTagToImportFieldType(ImportFieldMappingTag mappingTag)
        {
            // Authors, Editors and Pages are resolved in InititializeField before this method is
            // reached. Any other tag not listed here is logged as a warning, and its None result
            // makes InititializeField pick the None item if the list has one.
            switch (mappingTag)
            {
                case ImportFieldMappingTag.Abstract:
                    return ImportFieldType.Abstract;
                case ImportFieldMappingTag.Doi:
                    return ImportFieldType.Doi;
                case ImportFieldMappingTag.FilePath:
                    return ImportFieldType.FileLink;

                case ImportFieldMappingTag.Isbn:
                    return ImportFieldType.Isbn;
                case ImportFieldMappingTag.Keywords:
                    return ImportFieldType.Keywords;
                case ImportFieldMappingTag.Notes:
                    return ImportFieldType.Notes;
                case ImportFieldMappingTag.Number:
                    return ImportFieldType.Number;

                case ImportFieldMappingTag.OnlineAddress:
                    return ImportFieldType.OnlineAddress;
                case ImportFieldMappingTag.Periodical:
                    return ImportFieldType.PeriodicalName;
                case ImportFieldMappingTag.PlaceOfPublication:
                    return ImportFieldType.PlaceOfPublication;
                case ImportFieldMappingTag.Publisher:
                    return ImportFieldType.Publishers;

                case ImportFieldMappingTag.PubMedId:
                    return ImportFieldType.PubMedId;
                case ImportFieldMappingTag.Title:
                    return ImportFieldType.Title;
                case ImportFieldMappingTag.Volume:
                    return ImportFieldType.Volume;
                case ImportFieldMappingTag.Year:
                    return ImportFieldType.Year;

                default:
                    Telemetry.TrackTrace("MapImportFieldMappingTagToImportFieldType: Tag is not treaded", SeverityLevel.Warning, ("Tag", mappingTag));

                    return ImportFieldType.None;
            }
        }
        /// <summary>
        /// Called from OnLoad; the labels and group boxes listed receive their localized text.
        /// </summary>
        public void Localize()
        {
            LocalizationSupport.LocalizeControls(this, citaviFieldLabel, personNameGroupBox, personNameSequenceLabel, personNameSplitterLabel, substitutionsAllLabel, substitutionsAtBeginLabel, substitutionsAtEndLabel, substitutionsGroupBox, tagLabel);
        }
        /// <summary>
        /// Writes the model properties of the combo box selected CitaviImportFieldType to the controls
        /// </summary>
        private void UpdateActiveField()
        {
            // A selection that is not an ImportFieldTypeListItem, including no selection, sets the
            // field to None.
            ImportFieldTypeListItem selectedItem = fieldMappingTextEditor.SelectedItem as ImportFieldTypeListItem;

            if (selectedItem == null)
            {
                _activeField.FieldType = ImportFieldType.None;
            }
            else
            {
                _activeField.FieldType = selectedItem.ImportFieldType;
            }

            // The event fires before the group boxes and text boxes are refreshed.
            OnImportFieldChanged(new PropertyChangedEventArgs(_activeField.FieldType.ToString()));

            // All ten of these types share the person-name settings group; settings are fetched
            // per type, so each type keeps its own splitter and sequence.
            bool isPersonField = _activeField.FieldType == ImportFieldType.ArticleAuthor
                                 || _activeField.FieldType == ImportFieldType.AuthorsFullName
                                 || _activeField.FieldType == ImportFieldType.EncyclopediaAuthor
                                 || _activeField.FieldType == ImportFieldType.Organizations
                                 || _activeField.FieldType == ImportFieldType.EditorsAbbreviation
                                 || _activeField.FieldType == ImportFieldType.EditorsFullName
                                 || _activeField.FieldType == ImportFieldType.EncyclopediaEditor
                                 || _activeField.FieldType == ImportFieldType.EncyclopediaArticleAuthor
                                 || _activeField.FieldType == ImportFieldType.EncyclopediaArticleEditor
                                 || _activeField.FieldType == ImportFieldType.EditorsConcatenated;

            if (isPersonField)
            {
                // The person and keyword groups occupy the same location, so the one being shown
                // is brought to the front.
                personNameGroupBox.BringToFront();

                PersonTextParserSettings personTextParserSettings = _transformer.FieldEditing.GetPersonTextParserSettings(_activeField.FieldType);
                personNameSplitterTextEditor.Text = personTextParserSettings.Splitter;
                personNameSequenceTextEditor.SelectedItem = personTextParserSettings.Sequence;
            }

            personNameGroupBox.Visible = isPersonField;

            bool isKeywordField = _activeField.FieldType == ImportFieldType.Keywords;

            if (isKeywordField)
            {
                keywordSplitterGroupBox.BringToFront();

                keywordSplitterTextEditor.Text = _transformer.FieldEditing.KeywordSplitter;
            }

            keywordSplitterGroupBox.Visible = isKeywordField;

            // The three boxes are emptied first, so a type without substitutions shows empty boxes
            // instead of those of the previously chosen type.
            List<Substitution> substitutions = _transformer.FieldEditing.GetSubstitutions(_activeField.FieldType);
            substitutionsAtBeginTextEditor.Text = string.Empty;
            substitutionsAtEndTextEditor.Text = string.Empty;
            substitutionsAllTextEditor.Text = string.Empty;

            if (substitutions != null)
            {
                foreach (Substitution substitution in substitutions)
                {
                    // Unescape reverses the escaping in Apply, so "^a\.|^b" gives "^a.|^b" and the
                    // begin box shows "a.|b". A leading "^" or a trailing "$" picks the box, and a
                    // later substitution of the same kind overwrites an earlier one.
                    string unescapedPattern = Regex.Unescape(substitution.Pattern);

                    if (unescapedPattern.StartsWith("^"))
                    {
                        substitutionsAtBeginTextEditor.Text = unescapedPattern.Substring(1).Replace("|^", "|");
                    }
                    else if (unescapedPattern.EndsWith("$"))
                    {
                        substitutionsAtEndTextEditor.Text = unescapedPattern.Substring(0, unescapedPattern.Length - 1).Replace("$|", "|");
                    }
                    else
                    {
                        // Unanchored substitutions are joined with "|", so two patterns "x" and
                        // "y" show as "x|y". Apply turns that text back into one substitution.
                        substitutionsAllTextEditor.Text += (substitutionsAllTextEditor.TextLength > 0 ? "|" + unescapedPattern : unescapedPattern);
                    }
                }
            }
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Every change of the field-type box's text takes the new choice into _activeField at
        /// once.
        /// </summary>
        private void fieldMappingTextEditor_TextChanged(object sender, EventArgs e)
        {
            UpdateActiveField();
        }

        #endregion

        #region Designer

        /// <summary>
        /// Disposed in Dispose when disposing is true.
        /// </summary>
        private IContainer components = null;

        private ZenlaNia.Controls.Label tagLabel;
        private TextEditor tagTextEditor;
        private ZenlaNia.Controls.Label citaviFieldLabel;
        private TextEditor fieldMappingTextEditor;
        private ZenlaNia.Controls.Label substitutionsAtBeginLabel;
        private ZenlaNia.Controls.Label substitutionsAtEndLabel;
        private ZenlaNia.Controls.Label substitutionsAllLabel;
        private ZenlaNia.Controls.GroupBox substitutionsGroupBox;
        private TextEditor substitutionsAllTextEditor;
        private TextEditor substitutionsAtEndTextEditor;
        private TextEditor substitutionsAtBeginTextEditor;
        private ZenlaNia.Controls.GroupBox personNameGroupBox;
        private TextEditor personNameSequenceTextEditor;
        private ZenlaNia.Controls.Label personNameSequenceLabel;
        private TextEditor personNameSplitterTextEditor;
        private ZenlaNia.Controls.Label personNameSplitterLabel;
        private ZenlaNia.Controls.GroupBox keywordSplitterGroupBox;
        private TextEditor keywordSplitterTextEditor;
        private ZenlaNia.Controls.Label keywordSplitterLabel;

        /// <summary>
        /// Clearing ImportFieldChanged releases all subscribers, so none of them is called after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            ImportFieldChanged = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The field-type box and the person-name sequence box are read-only
        /// drop-down lists. The person and keyword group boxes share one location and both start
        /// hidden until UpdateActiveField shows the matching one. Only the field-type box has a
        /// TextChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.tagLabel = new ZenlaNia.Controls.Label();
            this.tagTextEditor = new TextEditor();
            this.citaviFieldLabel = new ZenlaNia.Controls.Label();
            this.fieldMappingTextEditor = new TextEditor();
            this.substitutionsAtBeginLabel = new ZenlaNia.Controls.Label();
            this.substitutionsAtEndLabel = new ZenlaNia.Controls.Label();
            this.substitutionsAllLabel = new ZenlaNia.Controls.Label();
            this.substitutionsGroupBox = new ZenlaNia.Controls.GroupBox();
            this.substitutionsAllTextEditor = new TextEditor();
            this.substitutionsAtEndTextEditor = new TextEditor();
            this.substitutionsAtBeginTextEditor = new TextEditor();
            this.personNameGroupBox = new ZenlaNia.Controls.GroupBox();
            this.personNameSplitterTextEditor = new TextEditor();
            this.personNameSplitterLabel = new ZenlaNia.Controls.Label();
            this.personNameSequenceTextEditor = new TextEditor();
            this.personNameSequenceLabel = new ZenlaNia.Controls.Label();
            this.keywordSplitterGroupBox = new ZenlaNia.Controls.GroupBox();
            this.keywordSplitterTextEditor = new TextEditor();
            this.keywordSplitterLabel = new ZenlaNia.Controls.Label();
            ((ISupportInitialize)this.substitutionsGroupBox).BeginInit();
            this.substitutionsGroupBox.SuspendLayout();
            ((ISupportInitialize)this.personNameGroupBox).BeginInit();
            this.personNameGroupBox.SuspendLayout();
            ((ISupportInitialize)this.keywordSplitterGroupBox).BeginInit();
            this.keywordSplitterGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tagLabel
            // 
            this.tagLabel.Location = new Point(0, 3);
            this.tagLabel.Margin = new Padding(0, 0, 6, 0);
            this.tagLabel.Name = "tagLabel";
            this.tagLabel.Size = new Size(69, 15);
            this.tagLabel.TabIndex = 0;
            this.tagLabel.Text = "Spalte/Feld:";
            // 
            // tagTextEditor
            // 
            this.tagTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tagTextEditor.Label = this.tagLabel;
            this.tagTextEditor.Location = new Point(156, 0);
            this.tagTextEditor.Name = "tagTextEditor";
            this.tagTextEditor.Size = new Size(330, 21);
            this.tagTextEditor.TabIndex = 0;
            // 
            // citaviFieldLabel
            // 
            this.citaviFieldLabel.Location = new Point(1, 23);
            this.citaviFieldLabel.Margin = new Padding(0, 0, 6, 0);
            this.citaviFieldLabel.Name = "citaviFieldLabel";
            this.citaviFieldLabel.Size = new Size(67, 15);
            this.citaviFieldLabel.TabIndex = 2;
            this.citaviFieldLabel.Text = "Citavi-Feld:";
            // 
            // fieldMappingTextEditor
            // 
            this.fieldMappingTextEditor.AllowCut = false;
            this.fieldMappingTextEditor.AllowPaste = false;
            this.fieldMappingTextEditor.AllowUndo = false;
            this.fieldMappingTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.fieldMappingTextEditor.Cursor = Cursors.Arrow;
            this.fieldMappingTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.fieldMappingTextEditor.Label = this.citaviFieldLabel;
            this.fieldMappingTextEditor.Location = new Point(156, 20);
            this.fieldMappingTextEditor.Name = "fieldMappingTextEditor";
            this.fieldMappingTextEditor.ReadOnly = true;
            this.fieldMappingTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.fieldMappingTextEditor.Size = new Size(330, 21);
            this.fieldMappingTextEditor.TabIndex = 1;
            this.fieldMappingTextEditor.TextChanged += new EventHandler(this.fieldMappingTextEditor_TextChanged);
            // 
            // substitutionsAtBeginLabel
            // 
            this.substitutionsAtBeginLabel.Location = new Point(0, 24);
            this.substitutionsAtBeginLabel.Margin = new Padding(0, 0, 6, 0);
            this.substitutionsAtBeginLabel.Name = "substitutionsAtBeginLabel";
            this.substitutionsAtBeginLabel.Size = new Size(71, 15);
            this.substitutionsAtBeginLabel.TabIndex = 5;
            this.substitutionsAtBeginLabel.Text = "Am Anfang:";
            // 
            // substitutionsAtEndLabel
            // 
            this.substitutionsAtEndLabel.Location = new Point(0, 44);
            this.substitutionsAtEndLabel.Margin = new Padding(0, 0, 6, 0);
            this.substitutionsAtEndLabel.Name = "substitutionsAtEndLabel";
            this.substitutionsAtEndLabel.Size = new Size(58, 15);
            this.substitutionsAtEndLabel.TabIndex = 6;
            this.substitutionsAtEndLabel.Text = "Am Ende:";
            // 
            // substitutionsAllLabel
            // 
            this.substitutionsAllLabel.Location = new Point(0, 62);
            this.substitutionsAllLabel.Margin = new Padding(0, 0, 6, 0);
            this.substitutionsAllLabel.Name = "substitutionsAllLabel";
            this.substitutionsAllLabel.Size = new Size(47, 15);
            this.substitutionsAllLabel.TabIndex = 7;
            this.substitutionsAllLabel.Text = "Überall:";
            // 
            // substitutionsGroupBox
            // 
            this.substitutionsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.substitutionsGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAllTextEditor);
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAtEndTextEditor);
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAtBeginTextEditor);
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAtEndLabel);
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAllLabel);
            this.substitutionsGroupBox.Controls.Add(this.substitutionsAtBeginLabel);
            this.substitutionsGroupBox.Location = new Point(0, 65);
            this.substitutionsGroupBox.Margin = new Padding(6);
            this.substitutionsGroupBox.Name = "substitutionsGroupBox";
            this.substitutionsGroupBox.Size = new Size(486, 115);
            this.substitutionsGroupBox.TabIndex = 2;
            this.substitutionsGroupBox.Text = "Zeichen entfernen";
            // 
            // substitutionsAllTextEditor
            // 
            this.substitutionsAllTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.substitutionsAllTextEditor.Label = this.substitutionsAllLabel;
            this.substitutionsAllTextEditor.Location = new Point(155, 60);
            this.substitutionsAllTextEditor.Name = "substitutionsAllTextEditor";
            this.substitutionsAllTextEditor.Size = new Size(331, 21);
            this.substitutionsAllTextEditor.TabIndex = 2;
            // 
            // substitutionsAtEndTextEditor
            // 
            this.substitutionsAtEndTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.substitutionsAtEndTextEditor.Label = this.substitutionsAtEndLabel;
            this.substitutionsAtEndTextEditor.Location = new Point(155, 40);
            this.substitutionsAtEndTextEditor.Name = "substitutionsAtEndTextEditor";
            this.substitutionsAtEndTextEditor.Size = new Size(331, 21);
            this.substitutionsAtEndTextEditor.TabIndex = 1;
            // 
            // substitutionsAtBeginTextEditor
            // 
            this.substitutionsAtBeginTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.substitutionsAtBeginTextEditor.Label = this.substitutionsAtBeginLabel;
            this.substitutionsAtBeginTextEditor.Location = new Point(155, 21);
            this.substitutionsAtBeginTextEditor.Name = "substitutionsAtBeginTextEditor";
            this.substitutionsAtBeginTextEditor.Size = new Size(331, 21);
            this.substitutionsAtBeginTextEditor.TabIndex = 0;
            // 
            // personNameGroupBox
            // 
            this.personNameGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.personNameGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.personNameGroupBox.Controls.Add(this.personNameSplitterTextEditor);
            this.personNameGroupBox.Controls.Add(this.personNameSplitterLabel);
            this.personNameGroupBox.Controls.Add(this.personNameSequenceTextEditor);
            this.personNameGroupBox.Controls.Add(this.personNameSequenceLabel);
            this.personNameGroupBox.Location = new Point(0, 185);
            this.personNameGroupBox.Name = "personNameGroupBox";
            this.personNameGroupBox.Size = new Size(486, 81);
            this.personNameGroupBox.TabIndex = 9;
            this.personNameGroupBox.Text = "Personen";
            this.personNameGroupBox.Visible = false;
            // 
            // personNameSplitterTextEditor
            // 
            this.personNameSplitterTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.personNameSplitterTextEditor.Location = new Point(155, 40);
            this.personNameSplitterTextEditor.Name = "personNameSplitterTextEditor";
            this.personNameSplitterTextEditor.Size = new Size(331, 21);
            this.personNameSplitterTextEditor.TabIndex = 1;
            // 
            // personNameSplitterLabel
            // 
            this.personNameSplitterLabel.Location = new Point(0, 44);
            this.personNameSplitterLabel.Margin = new Padding(0, 0, 6, 0);
            this.personNameSplitterLabel.Name = "personNameSplitterLabel";
            this.personNameSplitterLabel.Size = new Size(81, 15);
            this.personNameSplitterLabel.TabIndex = 11;
            this.personNameSplitterLabel.Text = "Trennzeichen:";
            // 
            // personNameSequenceTextEditor
            // 
            this.personNameSequenceTextEditor.AllowCut = false;
            this.personNameSequenceTextEditor.AllowPaste = false;
            this.personNameSequenceTextEditor.AllowUndo = false;
            this.personNameSequenceTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.personNameSequenceTextEditor.Cursor = Cursors.Arrow;
            this.personNameSequenceTextEditor.DropDownStyle = ZenlaNia.Controls.DropDownStyle.DropDownList;
            this.personNameSequenceTextEditor.Location = new Point(155, 21);
            this.personNameSequenceTextEditor.Name = "personNameSequenceTextEditor";
            this.personNameSequenceTextEditor.ReadOnly = true;
            this.personNameSequenceTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.One;
            this.personNameSequenceTextEditor.Size = new Size(331, 21);
            this.personNameSequenceTextEditor.TabIndex = 0;
            // 
            // personNameSequenceLabel
            // 
            this.personNameSequenceLabel.Location = new Point(0, 24);
            this.personNameSequenceLabel.Margin = new Padding(0, 0, 6, 0);
            this.personNameSequenceLabel.Name = "personNameSequenceLabel";
            this.personNameSequenceLabel.Size = new Size(73, 15);
            this.personNameSequenceLabel.TabIndex = 6;
            this.personNameSequenceLabel.Text = "Reihenfolge:";
            // 
            // keywordSplitterGroupBox
            // 
            this.keywordSplitterGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.keywordSplitterGroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.HeaderSolid;
            this.keywordSplitterGroupBox.Controls.Add(this.keywordSplitterTextEditor);
            this.keywordSplitterGroupBox.Controls.Add(this.keywordSplitterLabel);
            this.keywordSplitterGroupBox.Location = new Point(0, 185);
            this.keywordSplitterGroupBox.Name = "keywordSplitterGroupBox";
            this.keywordSplitterGroupBox.Size = new Size(491, 59);
            this.keywordSplitterGroupBox.TabIndex = 3;
            this.keywordSplitterGroupBox.Text = "Schlagwörter";
            this.keywordSplitterGroupBox.Visible = false;
            // 
            // keywordSplitterTextEditor
            // 
            this.keywordSplitterTextEditor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.keywordSplitterTextEditor.Label = this.keywordSplitterLabel;
            this.keywordSplitterTextEditor.Location = new Point(156, 21);
            this.keywordSplitterTextEditor.Name = "keywordSplitterTextEditor";
            this.keywordSplitterTextEditor.Size = new Size(330, 21);
            this.keywordSplitterTextEditor.TabIndex = 0;
            // 
            // keywordSplitterLabel
            // 
            this.keywordSplitterLabel.Location = new Point(0, 23);
            this.keywordSplitterLabel.Margin = new Padding(0, 0, 6, 0);
            this.keywordSplitterLabel.Name = "keywordSplitterLabel";
            this.keywordSplitterLabel.Size = new Size(81, 15);
            this.keywordSplitterLabel.TabIndex = 6;
            this.keywordSplitterLabel.Text = "Trennzeichen:";
            // 
            // ImportFieldMappingEditor
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.personNameGroupBox);
            this.Controls.Add(this.keywordSplitterGroupBox);
            this.Controls.Add(this.substitutionsGroupBox);
            this.Controls.Add(this.fieldMappingTextEditor);
            this.Controls.Add(this.citaviFieldLabel);
            this.Controls.Add(this.tagTextEditor);
            this.Controls.Add(this.tagLabel);
            this.Name = "ImportFieldMappingEditor";
            this.Size = new Size(486, 282);
            ((ISupportInitialize)this.substitutionsGroupBox).EndInit();
            this.substitutionsGroupBox.ResumeLayout(false);
            this.substitutionsGroupBox.PerformLayout();
            ((ISupportInitialize)this.personNameGroupBox).EndInit();
            this.personNameGroupBox.ResumeLayout(false);
            this.personNameGroupBox.PerformLayout();
            ((ISupportInitialize)this.keywordSplitterGroupBox).EndInit();
            this.keywordSplitterGroupBox.ResumeLayout(false);
            this.keywordSplitterGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

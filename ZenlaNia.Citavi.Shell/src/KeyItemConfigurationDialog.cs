/*
 * Lets the user configure the key items of a citation-key template, either for one reference type
 * or, when the type is null, for the default key item. OnLoad tags each control of the five rows
 * with its zero-based row index, builds a sample reference for previews, applies the color scheme
 * and starts a 100 ms timer wired to LoadTimer_Tick. Initialize builds two-way lookup tables
 * between property ids and localized field names, hands one shared name list to all five field
 * editors, and loads the template's items into the rows. Items whose property has no listed name
 * are removed from the template, which the dialog edits in place and exposes through Template.
 * UpdateDateKeyItem copies a date item's format flag and pattern into the date group and shows its
 * help.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BibTeXCitationKey;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Globalization;
using Infragistics.Win.UltraWinTabControl;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
    public partial class KeyItemConfigurationDialog : FormBase
    {
        /// <summary>
        /// Backing field for the KeyAssistant property; the shown code only stores and returns it.
        /// </summary>
        ZenlaNia.Citavi.BibTeXCitationKey.KeyAssistant  _keyAssistant;
        /// <summary>
        /// The template being edited, passed in by the constructor and returned unchanged by
        /// Template. Initialize reads its KeyItems and removes items from it directly, so it must
        /// be non-null by then, and the caller's own instance is the one that changes.
        /// </summary>
        KeyTemplate _activeTemplate =  null;
        /// <summary>
        /// Null selects the default key item: it changes the dialog title and label, and makes
        /// Initialize sort and name fields without a reference type.
        /// </summary>
        ReferenceType _referenceType;

        /// <summary>
        /// Sample reference filled in OnLoad. It is owned by a new Project created there, not by
        /// the Project property.
        /// </summary>
        Reference _previewReference; 

        bool _ignoreEvents;

        /// <summary>
        /// Maps ReferencePropertyId to the localized name shown in the field lists. Initialize adds
        /// a pair only when neither the id nor the name is already present, so this table and
        /// _fieldTable2 stay exact inverses of each other.
        /// </summary>
        Hashtable _fieldTable = new Hashtable();

        /// <summary>
        /// Reverse lookup of _fieldTable, from localized name back to ReferencePropertyId.
        /// </summary>
        Hashtable _fieldTable2 = new Hashtable();

        /// <summary>
        /// One slot per row, indexed by the row Tag values 0 to 4; OnLoad fills all five with
        /// ReferencePropertyId.Empty.
        /// </summary>
        List<ReferencePropertyId> _lastReferenceProperties = new List<ReferencePropertyId>(5);

        /// <summary>
        /// The name list built by Initialize. The same list instance is also the ListItems of all
        /// five field editors.
        /// </summary>
        List<string> _refFields = new List<string>();

        /// <summary>
        /// Last date-time pattern taken from a date item, or the fallback chosen in
        /// UpdateDateKeyItem.
        /// </summary>
        string _lastDateTimeFormat = string.Empty;

        /// <summary>
        /// Pass <c>null</c> as <c>referenceType</c> to configure default <see cref="KeyItem"/>.
        /// </summary>
        public KeyItemConfigurationDialog(Form dialogOwner, ReferenceType referenceType, ZenlaNia.Citavi.BibTeXCitationKey.KeyTemplate activeTemplate) : base(dialogOwner)
        {
            // The constructor only stores its arguments and builds the designer controls; labels,
            // tags, the preview reference and the lists are all set up later, in OnLoad and
            // Initialize.
            _referenceType = referenceType;
            _activeTemplate = activeTemplate;
            InitializeComponent();
          
        }

        public ZenlaNia.Citavi.BibTeXCitationKey.KeyAssistant KeyAssistant
        {
            get { return _keyAssistant; }
            set { _keyAssistant = value; }
        }

        /// <summary>
        /// Used by Initialize only for custom fields, whose names are looked up with the project
        /// when one is set and without it when this is null.
        /// </summary>
        public Project Project
        {
            get;
            set;
        }

        public ZenlaNia.Citavi.BibTeXCitationKey.KeyTemplate Template
        {
            get { return _activeTemplate; }
        }


        #region Methods

        protected override void OnLoad(EventArgs e)
        {
            // The two separator lines and panel1 share one fixed gray that does not follow the
            // color scheme.
            this.panel1.BackColor = KnownColors.LineGray;
            this.previewLine.BackColor = KnownColors.LineGray;
            this.referenceTypeLine.BackColor = KnownColors.LineGray;

            // Initialize empty list of reference properties
            _lastReferenceProperties.Add(ReferencePropertyId.Empty);
            _lastReferenceProperties.Add(ReferencePropertyId.Empty);
            _lastReferenceProperties.Add(ReferencePropertyId.Empty);
            _lastReferenceProperties.Add(ReferencePropertyId.Empty);
            _lastReferenceProperties.Add(ReferencePropertyId.Empty);

            // With no reference type the default title is used; otherwise the type's
            // NameLocalizedAsChild is formatted into the same string for both the label and the
            // window title.
            if (_referenceType == null)
            {
                this.referenceTypeLabel.Text = Strings.KeyItemDialogDefault;
                this.Text = Strings.KeyItemDialogDefault;
            }
            else
            {
                this.referenceTypeLabel.Text = string.Format(Strings.KeyItemConfigurationDialog_referenceTypeLabel, _referenceType.NameLocalizedAsChild);
                this.Text = string.Format(Strings.KeyItemConfigurationDialog_referenceTypeLabel, _referenceType.NameLocalizedAsChild);
            }

            // Each row's controls carry the zero-based row index as their Tag. The field editor,
            // the row marker and both text editors of a row share one value, so the row, and its
            // slot in _lastReferenceProperties, can be read back from any of them as (int)Tag.
            this.field1Editor.Tag = 0;
            this.field2Editor.Tag = 1;
            this.field3Editor.Tag = 2;
            this.field4Editor.Tag = 3;
            this.field5Editor.Tag = 4;

            this.rowMarker1.Tag = 0;
            this.rowMarker2.Tag = 1;
            this.rowMarker3.Tag = 2;
            this.rowMarker4.Tag = 3;
            this.rowMarker5.Tag = 4;

            this.textAfter1Editor.Tag = 0;
            this.textBefore1Editor.Tag = 0;
            this.textAfter2Editor.Tag = 1;
            this.textBefore2Editor.Tag = 1;
            this.textAfter3Editor.Tag = 2;
            this.textBefore3Editor.Tag = 2;
            this.textAfter4Editor.Tag = 3;
            this.textBefore4Editor.Tag = 3;
            this.textAfter5Editor.Tag = 4;
            this.textBefore5Editor.Tag = 4;

            // The sample reference belongs to this new Project rather than to the Project
            // property, so filling it in creates no link to the project being configured.
            var project = new Project();
            this._previewReference = new Reference(project);

            // Fixed sample values. The year and all date fields get one shared string, and the
            // title-like, custom and specific fields get one shared title, so each of them has
            // some text to show.
            _previewReference.Title = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.AccessDate = "20.7.1969";
            _previewReference.Date = "20.7.1969";
            _previewReference.Date2 = "20.7.1969";
            _previewReference.Year = "20.7.1969";
            _previewReference.Edition = "4";
            _previewReference.CustomField1 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField2 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField3 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField4 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField5 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField6 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField7 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField8 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.CustomField9 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.Isbn = "123456790";
            _previewReference.Number = "5";
            _previewReference.PageCount = "120";
            _previewReference.PubMedId = "12345678";
            _previewReference.NumberOfVolumes = "2";
            _previewReference.OnlineAddress = "http://www.sample-site.example";
            _previewReference.OriginalPublication = "A Small Step for a Man, a Giant Leap for Mankind.";
            // The page range is built by applying the text "1-20" to PageRange.Empty, not by a
            // constructor.
            _previewReference.PageRange = PageRange.Empty.Update(@"1-20");
            _previewReference.ParallelTitle = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SeriesTitle = new SeriesTitle(project, "A Small Step for a Man, a Giant Leap for Mankind.");
            _previewReference.SpecificField1 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField2 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField3 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField4 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField5 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField6 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SpecificField7 = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.Subtitle = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.TitleInOtherLanguages = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.SourceOfBibliographicInformation = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.TitleSupplement = "A Small Step for a Man, a Giant Leap for Mankind.";
            _previewReference.UniformTitle = "A Small Step for a Man, a Giant Leap for Mankind.";

            // Three authors, two editors and one organization give the person settings more than
            // one name to work on; the three authors fill the three-person case.
            this._previewReference.Authors.Add(new Person(project, "Armstrong", "Neil"));
            this._previewReference.Authors.Add(new Person(project, "Aldrin", "Edwin"));
            this._previewReference.Authors.Add(new Person(project, "Collins", "Michael"));
            this._previewReference.Editors.Add(new Person(project, "Kennedy", "John"));
            this._previewReference.Editors.Add(new Person(project, "Nixon", "Richard"));
            this._previewReference.Organizations.Add(new Person(project, "NASA"));

            // The periodical gets a name, a standard abbreviation and one user abbreviation,
            // giving the periodical settings text to show.
            var periodical = new Periodical(project);
            periodical.Name = "Lunatic News";
            periodical.StandardAbbreviation = "LuN";
            periodical.UserAbbreviation1 = "LuN";

            _previewReference.Periodical = periodical;

            // The row markers get a hand cursor.
            this.rowMarker1.Cursor = KnownCursors.Hand;
            this.rowMarker2.Cursor = KnownCursors.Hand;
            this.rowMarker3.Cursor = KnownCursors.Hand;
            this.rowMarker4.Cursor = KnownCursors.Hand;
            this.rowMarker5.Cursor = KnownCursors.Hand;

            // Pushes the current scheme to the help box and row markers; this also sets
            // _inactiveBackColor.
            this.ChangeColorScheme(this.ColorScheme);


            // Further setup is left to LoadTimer_Tick, whose first tick comes about 100 ms later
            // on the UI thread, after this method and base.OnLoad have returned.
            Timer loadTimer = new Timer();
            loadTimer.Interval = 100;
            loadTimer.Tick += LoadTimer_Tick;
            loadTimer.Start(); 

            // base.OnLoad raises the Load event last, so Load handlers already see the tags, the
            // labels and the preview reference.
            base.OnLoad(e);
        }

        private bool _isInit = false;

        /// <summary>
        /// Starts at -1, outside the row indexes 0 to 4 held in the row controls' Tag values.
        /// </summary>
        private int _lastIndex = -1;

        private RowMarker _activeRowMarker = null;

        /// <summary>
        /// Builds the field name lists and loads the template into the rows. It reads
        /// _referenceType, Project and _activeTemplate, and fills _fieldTable, _fieldTable2 and
        /// _refFields. The tables are only added to and never cleared, so a name already present on
        /// a later run is skipped and does not appear again in that run's list.
        /// </summary>
        private void Initialize()
        {
            this.personMultipleSetsTabControl.ChangeColorScheme(ColorScheme);
            this.personMultipleSetsTabControl.TabHeaderAreaAppearance.BackColor = System.Drawing.Color.Transparent;
           
            // Only descriptors flagged as key definitions can be picked as a key field.
            IEnumerable<ReferencePropertyDescriptor> referencePropertyDescriptors = from property in ReferencePropertyDescriptor.GetPropertyDescriptors()
                                                                                    where property.IsKeyDefinition == true
                                                                                    select property;

            // Sorting uses StringComparer.CurrentCulture on the localized name. With a reference
            // type, non-custom fields are sorted by their type-specific name; custom fields always
            // sort by the untyped name.
            if (_referenceType == null)
            {
                referencePropertyDescriptors = referencePropertyDescriptors.OrderBy(property => property.IsCustomField ? property.GetNameLocalized() : property.GetNameLocalized() , StringComparer.CurrentCulture);
            }
            else
            {
                referencePropertyDescriptors = referencePropertyDescriptors.OrderBy(property => property.IsCustomField ? property.GetNameLocalized() : property.GetNameLocalized(_referenceType), StringComparer.CurrentCulture);
            }

            List<string> refFields = new List<string>();

            // For the list itself, custom fields use the project's name when Project is set, and
            // the default case names fields with ReferenceType.Unknown.
            foreach (ReferencePropertyDescriptor descriptor in referencePropertyDescriptors)
            {
                string localizedName;
                if (descriptor.IsCustomField)
                {
                    if (this.Project == null)
                        localizedName = descriptor.GetNameLocalized();
                    else
                        localizedName = descriptor.GetNameLocalized(this.Project);
                }
                else if (_referenceType == null)
                    localizedName = descriptor.GetNameLocalized(ReferenceType.Unknown);
                else
                    localizedName = descriptor.GetNameLocalized(_referenceType);

                
                // A name is listed only when it is non-empty, contains no "[" and neither its id
                // nor its name is already in the tables. When two descriptors share one name, the
                // first in sort order wins; the second gets no entry in _fieldTable, so a template
                // item using its id is removed in the loop below.
                if (!string.IsNullOrEmpty(localizedName) && localizedName.IndexOf("[") == -1 && !_fieldTable.ContainsKey(descriptor.PropertyId) && !_fieldTable2.ContainsKey(localizedName))
                {
                    refFields.Add(localizedName);
                    _fieldTable.Add(descriptor.PropertyId, localizedName);
                    _fieldTable2.Add(localizedName, descriptor.PropertyId);
                }
            }

            field1Editor.AutoInsertNullListValue = true;
            field2Editor.AutoInsertNullListValue = true;
            field3Editor.AutoInsertNullListValue = true;
            field4Editor.AutoInsertNullListValue = true;
            field5Editor.AutoInsertNullListValue = true;
            // All five editors get the same list instance, so a change to _refFields shows in
            // every row.
            field1Editor.ListItems = refFields;
            field2Editor.ListItems = refFields;
            field3Editor.ListItems = refFields;
            field4Editor.ListItems = refFields;
            field5Editor.ListItems = refFields;

            this._refFields = refFields;

            // Each person editor offers two choices: index 0 is the "all" format and index 1 is
            // the "first" format. Each starts at index 0.
            personNameEditor.ListItems = new string[] {Strings.KeyItemPersonFormatTypeAll, Strings.KeyItemPersonFormatTypeFirst };
            personNameEditor.SelectedIndex = 0;

            twoPersonsNameEditor.ListItems = new string[] { Strings.KeyItemPersonFormatTypeAll, Strings.KeyItemPersonFormatTypeFirst };
            twoPersonsNameEditor.SelectedIndex = 0;

            threePersonsNameEditor.ListItems = new string[] { Strings.KeyItemPersonFormatTypeAll, Strings.KeyItemPersonFormatTypeFirst };
            threePersonsNameEditor.SelectedIndex = 0;

            moreThanThreePersonsNameEditor.ListItems = new string[] { Strings.KeyItemPersonFormatTypeAll, Strings.KeyItemPersonFormatTypeFirst };
            moreThanThreePersonsNameEditor.SelectedIndex = 0;

           


            // Loads the stored key items into the five rows by position. Item 0 goes to row 1,
            // item 1 to row 2, and so on; items past the fifth are not shown. An item with an
            // empty property id leaves its row blank. An item that is removed below gives its row to
            // the next item, so each row keeps showing the item at its index in the template.
            for (int i = 0; i < _activeTemplate.KeyItems.Count; i++)
            {
                // An item with ReferencePropertyId.Empty is skipped and leaves its row at its
                // default state.
                ZenlaNia.Citavi.BibTeXCitationKey.KeyItem keyItem = _activeTemplate.KeyItems[i];

                if (keyItem.ReferencePropertyId != ReferencePropertyId.Empty)
                {
                    if (i == 0)
                    {
                        // The Hashtable indexer returns null for a missing key instead of
                        // throwing. An unlisted id therefore selects null, and the null check
                        // below sends the item to removal. Example: with items [A, X, B] and X
                        // unlisted, at i = 1 X is removed and i goes back to 1, so B, now at index
                        // 1, fills row 2.
                        this.field1Editor.SelectedItem = _fieldTable[keyItem.ReferencePropertyId];
                        if (field1Editor.SelectedItem != null)
                        {
                            this.textBefore1Editor.Text = keyItem.TextBefore;
                            this.textAfter1Editor.Text = keyItem.TextAfter;
                        }
                        else
                        {
                            _activeTemplate.Remove(keyItem.ReferencePropertyId);
                            // Stepping back one keeps i on the same index, which after the removal
                            // holds the next item; without it that item would be skipped.
                            i--;
                        }
                    }
                    else if (i == 1)
                    {
                        this.field2Editor.SelectedItem = _fieldTable[keyItem.ReferencePropertyId];
                        if (field2Editor.SelectedItem != null)
                        {
                            this.textBefore2Editor.Text = keyItem.TextBefore;
                            this.textAfter2Editor.Text = keyItem.TextAfter;
                        }
                        else
                        {
                            // Same removal and index step as for row 1.
                            _activeTemplate.Remove(keyItem.ReferencePropertyId); 
                            i--;
                        }
                    }
                    else if (i == 2)
                    {
                        this.field3Editor.SelectedItem = _fieldTable[keyItem.ReferencePropertyId];
                        if (field3Editor.SelectedItem != null)
                        {
                            this.textBefore3Editor.Text = keyItem.TextBefore;
                            this.textAfter3Editor.Text = keyItem.TextAfter;
                        }
                        else
                        {
                            // Same removal and index step as for row 1.
                            _activeTemplate.Remove(keyItem.ReferencePropertyId);
                            i--;
                        }
                    }
                    else if (i == 3)
                    {
                        this.field4Editor.SelectedItem = _fieldTable[keyItem.ReferencePropertyId];
                        if (field4Editor.SelectedItem != null)
                        {
                            this.textBefore4Editor.Text = keyItem.TextBefore;
                            this.textAfter4Editor.Text = keyItem.TextAfter;
                        }
                        else
                        {
                            // Same removal and index step as for row 1.
                            _activeTemplate.Remove(keyItem.ReferencePropertyId);
                            i--;
                        }
                    }
                    else if (i == 4)
                    {
                        this.field5Editor.SelectedItem = _fieldTable[keyItem.ReferencePropertyId];
                        if (field5Editor.SelectedItem != null)
                        {
                            this.textBefore5Editor.Text = keyItem.TextBefore;
                            this.textAfter5Editor.Text = keyItem.TextAfter;
                        }
                        else
                        {
                            // Same removal and index step as for row 1; items at index 5 and above
                            // never reach a row.
                            _activeTemplate.Remove(keyItem.ReferencePropertyId);
                            i--;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Localizes the listed controls through LocalizationSupport, then sets texts it does not
        /// cover: the four tabs, looked up by key, and one shared caption for all nine name-format
        /// editors. The help box is localized before base.Localize runs.
        /// </summary>
        public override void Localize()
        {
            ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, new Control[] {  cancelledButton, dateFormatCheckBox, fieldLabel, formatLabel, periodicalAbbreviation1RadioButton,periodicalAbbreviation2RadioButton, 
																	periodicalAbbreviation3RadioButton, periodicalFallbackCheckBox, periodicalFormatNoneRadioButton, 
                                                                    lowercaseCheckBox, okButton, 
                                                                    moreThanThreePersonsAbbreviateAfterPersonLabel, moreThanThreePersonsAbbreviateTextLabel, moreThanThreePersonsAbbreviateToIndexCountLabel, moreThanThreePersonsName2Label, 
                                                                    personAbbreviateAfterPersonLabel, personAbbreviateTextLabel, personAbbreviateToIndexCountLabel, personName2Label, 
																	previewLabel, selectedFieldSettingsLabel, 
																	textAbbreviateRadioButton, textAfterLabel, textBeforeLabel, 
				                                    textFirstWordRadioButton, textNoneRadioButton, textRemoveCharCountRadioButton, textRemoveWordCountRadioButton, 
                                                    threePersonsName2Label, twoPersonsName2Label, uppercaseCheckBox, useDifferentSetsForDifferentNumberOfPersonsCheckBox });
            this.personMultipleSetsTabControl.Tabs["OnePerson"].Text = Strings.KeyItemConfigurationDialog_personMultipleSetsTabControl_OnePerson;
            this.personMultipleSetsTabControl.Tabs["TwoPersons"].Text = Strings.KeyItemConfigurationDialog_personMultipleSetsTabControl_TwoPersons;
            this.personMultipleSetsTabControl.Tabs["ThreePersons"].Text = Strings.KeyItemConfigurationDialog_personMultipleSetsTabControl_ThreePerson;
            this.personMultipleSetsTabControl.Tabs["MoreThanThreePersons"].Text = Strings.KeyItemConfigurationDialog_personMultipleSetsTabControl_MoreThanThreePersons;
            string text = Strings.KeyItemConfigurationDialog_PersonsNameFormatSettings;
            this.personNameGroup1FormatEditor.Text = text;
            this.personNameGroup2FormatEditor.Text = text;
            this.onePersonNameGroupFormatEditor.Text = text;
            this.twoPersonsNameGroup1FormatEditor.Text = text;
            this.twoPersonsNameGroup2FormatEditor.Text = text;
            this.threePersonsNameGroup1FormatEditor.Text = text;
            this.threePersonsNameGroup2FormatEditor.Text = text;
            this.moreThanThreePersonsNameGroup1FormatEditor.Text = text;
            this.moreThanThreePersonsNameGroup2FormatEditor.Text = text;
            this.helpBox.Localize();
            base.Localize();
        }

        /// <summary>
        /// Ctrl+F12 sends "Info" to the help box and Ctrl+Shift+F12 sends "Edit", each marking the
        /// key handled. Any other key, an already handled event, or F12 without Ctrl just goes on
        /// to base.OnKeyDown, which is called on every path.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }
            Keys keys = e.KeyCode;
            Keys keys1 = keys;
            if (keys1 != Keys.F12)
            {
                base.OnKeyDown(e);
                return;
            }
            // Shift+F12 without Ctrl matches neither branch and stays unhandled.
            if (e.Control && !e.Shift)
            {
                e.Handled = true;
                if (this.helpBox != null)
                {
                    this.helpBox.PerformCommand("Info", null);
                }
            }
            else if (e.Control && e.Shift)
            {
                e.Handled = true;
                if (this.helpBox != null)
                {
                    this.helpBox.PerformCommand("Edit", null);
                }
            }
            base.OnKeyDown(e);
        }
     
        /// <summary>
        /// Passes the scheme to the help box and the five row markers, and keeps its ReadOnly color
        /// as the inactive back color before the base class applies the rest.
        /// </summary>
        protected override void ChangeColorScheme(ColorScheme colorScheme)
        {
            this.helpBox.ChangeColorScheme(colorScheme);
            this.rowMarker1.ColorScheme = colorScheme;
            this.rowMarker2.ColorScheme = colorScheme;
            this.rowMarker3.ColorScheme = colorScheme;
            this.rowMarker4.ColorScheme = colorScheme;
            this.rowMarker5.ColorScheme = colorScheme;

           _inactiveBackColor = colorScheme.ReadOnly;

            base.ChangeColorScheme(colorScheme);
        }

        /// <summary>
        /// Shows the date settings for one date key item. The format check box mirrors FormatDate,
        /// and the pattern editor is enabled only when formatting is on, with a white back when
        /// enabled and the scheme's ReadOnly color when disabled. The group and its help are shown
        /// only after the pattern has been chosen and the editor refreshed.
        /// </summary>
        private void UpdateDateKeyItem(DateKeyItem item)
        {
            this.dateFormatCheckBox.Checked = item.FormatDate;
            this.dateTimeFormatEditor.Enabled = item.FormatDate;
            if (this.dateTimeFormatEditor.Enabled)
            {
                this.dateTimeFormatEditor.BackColor = System.Drawing.Color.White;
            }
            else
            {
                this.dateTimeFormatEditor.BackColor = base.ColorScheme.ReadOnly;
            }

            try
            {
                // A non-empty item pattern wins; an empty one falls back to the program's general
                // DateTimeFormat setting. Example: an item pattern "yyyy" is kept, while "" takes
                // the general setting.
                if (item.DateTimePattern.Length > 0)
                {
                    _lastDateTimeFormat = item.DateTimePattern;
                }
                else
                {
                    _lastDateTimeFormat = Program.Engine.Settings.General.DateTimeFormat;
                }
            }
            catch (Exception exception)
            {
                Telemetry.TrackException(exception, SeverityLevel.Warning, ExceptionFlow.Eat);
                _lastDateTimeFormat = "d";
            }

            // The format editor is refreshed only after _lastDateTimeFormat has been set on every
            // path.
            RefreshDateTimeFormatEditor();
            this.dateGroupBox.Visible = true;
            this.helpBox.ShowHelp(HelpContext.KeyItemConfigurationDate);
        }

        #endregion

        /// <summary>
        /// Set from the scheme's ReadOnly color in ChangeColorScheme.
        /// </summary>
        private Color _inactiveBackColor;

        /// <summary>
        /// Designer container for components that need disposing.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel paddingPanel;
        private ZenlaNia.Controls.Button okButton;
        private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;
        private System.Windows.Forms.Panel contentPanel;
        private ZenlaNia.Controls.Button cancelledButton;
        /// <summary>
        /// The five field editors hold the field picked for each row. Their Tag is the row index
        /// and their list is the shared _refFields.
        /// </summary>
        private ZenlaNia.Controls.TextEditor field1Editor;
        private ZenlaNia.Controls.TextEditor field2Editor;
        private ZenlaNia.Controls.TextEditor field4Editor;
        private ZenlaNia.Controls.TextEditor field3Editor;
        private ZenlaNia.Controls.TextEditor textBefore2Editor;
        private ZenlaNia.Controls.TextEditor textAfter4Editor;
        private ZenlaNia.Controls.TextEditor textAfter3Editor;
        private ZenlaNia.Controls.TextEditor textAfter1Editor;
        private ZenlaNia.Controls.TextEditor textAfter2Editor;
        private ZenlaNia.Controls.TextEditor textBefore4Editor;
        private ZenlaNia.Controls.TextEditor textBefore3Editor;
        private ZenlaNia.Controls.TextEditor textBefore1Editor;
        private ZenlaNia.Controls.Label textAfterLabel;
        private ZenlaNia.Controls.Label fieldLabel;
        private ZenlaNia.Controls.Label textBeforeLabel;
        private ZenlaNia.Controls.TextEditor textAfter5Editor;
        private ZenlaNia.Controls.TextEditor textBefore5Editor;
        private ZenlaNia.Controls.TextEditor field5Editor;
        /// <summary>
        /// The text, date, periodical and person group boxes hold the settings for the selected
        /// field.
        /// </summary>
        private ZenlaNia.Controls.GroupBox textGroupBox;
        private ZenlaNia.Controls.RadioButton textRemoveWordCountRadioButton;
        private ZenlaNia.Controls.RadioButton textAbbreviateRadioButton;
        private ZenlaNia.Controls.CheckBox lowercaseCheckBox;
        private ZenlaNia.Controls.RadioButton textRemoveCharCountRadioButton;
        private ZenlaNia.Controls.RadioButton textNoneRadioButton;
        private ZenlaNia.Controls.RadioButton textFirstWordRadioButton;
        private ZenlaNia.Controls.GroupBox dateGroupBox;
        private ZenlaNia.Controls.CheckBox dateFormatCheckBox;
        private ZenlaNia.Controls.TextEditor dateTimeFormatEditor;
        private ZenlaNia.Controls.Label formatLabel;
        private ZenlaNia.Controls.GroupBox periodicalGroupBox;
        private ZenlaNia.Controls.CheckBox periodicalFallbackCheckBox;
        private ZenlaNia.Controls.RadioButton periodicalAbbreviation3RadioButton;
        private ZenlaNia.Controls.RadioButton periodicalAbbreviation2RadioButton;
        private ZenlaNia.Controls.RadioButton periodicalFormatNoneRadioButton;
        private ZenlaNia.Controls.RadioButton periodicalAbbreviation1RadioButton;
        private ZenlaNia.Controls.GroupBox personGroupBox;
        private ZenlaNia.Controls.TextEditor personNameGroup2FormatEditor;
        private ZenlaNia.Controls.TextEditor personNameGroup1FormatEditor;
        private ZenlaNia.Controls.TextEditor personNameEditor;
        private System.Windows.Forms.Panel referenceTypeLine;
        private ZenlaNia.Controls.Label referenceTypeLabel;
        private System.Windows.Forms.Panel previewLine;
        private ZenlaNia.Controls.Label previewLabel;
        private ZenlaNia.Controls.Label personName2Label;
        private ZenlaNia.Controls.Label previewTextLabel;
        private ZenlaNia.Controls.TextEditor textRemoveWordCountTextEditor;
        private ZenlaNia.Controls.TextEditor textRemoveCharCountTextEditor;
        /// <summary>
        /// One row marker per row, tagged 0 to 4 in OnLoad and given a hand cursor and the dialog's
        /// color scheme.
        /// </summary>
        private ZenlaNia.Controls.RowMarker rowMarker5;
        private ZenlaNia.Controls.RowMarker rowMarker4;
        private ZenlaNia.Controls.RowMarker rowMarker3;
        private ZenlaNia.Controls.RowMarker rowMarker2;
        private ZenlaNia.Controls.RowMarker rowMarker1;
        private ZenlaNia.Controls.Label personAbbreviateToIndexCountLabel;
        private ZenlaNia.Controls.Label personAbbreviateAfterPersonLabel;
        private ZenlaNia.Controls.TextEditor personAbbreviateTextEditor;
        private ZenlaNia.Controls.Label personAbbreviateTextLabel;
        private ZenlaNia.Controls.TextEditor personAbbreviateAfterPersonTextEditor;
        private ZenlaNia.Controls.TextEditor personAbbreviateToIndexTextEditor;
        private System.Windows.Forms.Panel panel1;
        private ZenlaNia.Controls.Label selectedFieldSettingsLabel;
        private ZenlaNia.Controls.CheckBox uppercaseCheckBox;
        private ZenlaNia.Controls.CheckBox useDifferentSetsForDifferentNumberOfPersonsCheckBox;
        private ZenlaNia.Controls.GroupBox personSingleSetGroupBox;
        /// <summary>
        /// Holds one tab per person count, addressed in Localize by the keys OnePerson, TwoPersons,
        /// ThreePersons and MoreThanThreePersons.
        /// </summary>
        private ZenlaNia.Controls.TabControl personMultipleSetsTabControl;
        /// <summary>
        /// Infragistics tab page controls hosting each person-count tab's editors.
        /// </summary>
        private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl personMultipleSetsOnePersonTabPageControl;
        private ZenlaNia.Controls.TextEditor onePersonNameGroupFormatEditor;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl personMultipleSetsTwoPersonsTabPageControl;
        private ZenlaNia.Controls.TextEditor twoPersonsNameEditor;
        private ZenlaNia.Controls.TextEditor twoPersonsNameGroup1FormatEditor;
        private ZenlaNia.Controls.TextEditor twoPersonsNameGroup2FormatEditor;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl personMultipleSetsThreePersonsTabPageControl;
        private ZenlaNia.Controls.TextEditor threePersonsNameEditor;
        private ZenlaNia.Controls.TextEditor threePersonsNameGroup1FormatEditor;
        private ZenlaNia.Controls.TextEditor threePersonsNameGroup2FormatEditor;
        private Infragistics.Win.UltraWinTabControl.UltraTabPageControl personMultipleSetsMoreThanThreePersonsTabPageControl;
        /// <summary>
        /// Its list is filled in Initialize with the same two name-format choices as the other
        /// person editors.
        /// </summary>
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsNameEditor;
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsAbbreviateAfterPersonTextEditor;
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsAbbreviateTextEditor;
        private ZenlaNia.Controls.Label moreThanThreePersonsName2Label;
        private ZenlaNia.Controls.Label moreThanThreePersonsAbbreviateTextLabel;
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsAbbreviateToIndexTextEditor;
        private ZenlaNia.Controls.Label moreThanThreePersonsAbbreviateAfterPersonLabel;
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsNameGroup1FormatEditor;
        private ZenlaNia.Controls.TextEditor moreThanThreePersonsNameGroup2FormatEditor;
        private ZenlaNia.Controls.Label moreThanThreePersonsAbbreviateToIndexCountLabel;
        private ZenlaNia.Controls.GroupBox personMultipleSetsGroupBox;
        private ZenlaNia.Controls.Label threePersonsName2Label;
        private ZenlaNia.Controls.Label twoPersonsName2Label;
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls.Editors;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Settings;
using static ZenlaNia.Controls.Control2;
using Label = ZenlaNia.Controls.Label;
using BorderStyle = ZenlaNia.Controls.BorderStyle;
using SelectionMode = ZenlaNia.Controls.SelectionMode;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
  public partial class ReferenceSmartRepeaterRow
  {
    #region Fields

    private CitaviCategoryTextEditor _categoriesEditor;
    private Label _categoriesLabel;
    private Panel _categoriesLine;
    private Panel _categoriesPanel;
    private CoverControl _coverBox;
    private PictureBox _label1PictureBox;
    private PictureBox _label2PictureBox;
    private Label _referenceTypeLabel;

    private Label _abstractLabel;
    private Panel _abstractLine;
    private TextEditor _abstractEditor;
    private Panel _abstractPanel;

    private Label _additionsLabel;
    private Panel _additionsLine;
    private TextEditor _additionsEditor;
    private Panel _additionsPanel;

    private Label _affiliationLabel;
    private Panel _affiliationLine;
    private TextEditor _affiliationEditor;
    private Panel _affiliationPanel;

    private Label _arxivIDLabel;
    private Panel _arxivIDLine;
    private TextEditor _arxivIDEditor;
    private Panel _arxivIDPanel;

    private Label _bibTeXKeyLabel;
    private Panel _bibTeXKeyLine;
    private TextEditor _bibTeXKeyEditor;
    private Panel _bibTeXKeyPanel;

    private Label _citationKeyLabel;
    private Panel _citationKeyLine;
    private TextEditor _citationKeyEditor;
    private Panel _citationKeyPanel;

    private Label _createdByLabel;
    private Panel _createdByLine;
    private TextEditor _createdByEditor;
    private Panel _createdByPanel;

    private Label _customField1Label;
    private Panel _customField1Line;
    private TextEditor _customField1Editor;
    private Panel _customField1Panel;

    private Label _customField2Label;
    private Panel _customField2Line;
    private TextEditor _customField2Editor;
    private Panel _customField2Panel;

    private Label _customField3Label;
    private Panel _customField3Line;
    private TextEditor _customField3Editor;
    private Panel _customField3Panel;

    private Label _customField4Label;
    private Panel _customField4Line;
    private TextEditor _customField4Editor;
    private Panel _customField4Panel;

    private Label _customField5Label;
    private Panel _customField5Line;
    private TextEditor _customField5Editor;
    private Panel _customField5Panel;

    private Label _customField6Label;
    private Panel _customField6Line;
    private TextEditor _customField6Editor;
    private Panel _customField6Panel;

    private Label _customField7Label;
    private Panel _customField7Line;
    private TextEditor _customField7Editor;
    private Panel _customField7Panel;

    private Label _customField8Label;
    private Panel _customField8Line;
    private TextEditor _customField8Editor;
    private Panel _customField8Panel;

    private Label _customField9Label;
    private Panel _customField9Line;
    private TextEditor _customField9Editor;
    private Panel _customField9Panel;

    private Label _doiLabel;
    private Panel _doiLine;
    private TextEditor _doiEditor;
    private Panel _doiPanel;

    private Label _evaluationLabel;
    private Panel _evaluationLine;
    private TextEditor _evaluationEditor;
    private Panel _evaluationPanel;
    private RatingEditor _ratingEditor;

    private TextEditor _formattedReferenceEditor;
    private Panel _formattedReferenceLine;
    private Panel _formattedReferencePanel;

    private Label _groupsLabel;
    private Panel _groupsLine;
    private TextEditor _groupsEditor;
    private Panel _groupsPanel;

    private Label _isbnLabel;
    private Panel _isbnLine;
    private TextEditor _isbnEditor;
    private Panel _isbnPanel;

    private Label _keywordsLabel;
    private Panel _keywordsLine;
    private TextEditor _keywordsEditor;
    private Panel _keywordsPanel;

    private Label _languageLabel;
    private Panel _languageLine;
    private TextEditor _languageEditor;
    private Panel _languagePanel;

    private List<TextEditor> _locationEditors;
    private Label _locationsLabel;
    private Panel _locationsLine;
    private Panel _locationsPanel;

    private Label _modifiedByLabel;
    private Panel _modifiedByLine;
    private TextEditor _modifiedByEditor;
    private Panel _modifiedByPanel;

    private Label _notesLabel;
    private Panel _notesLine;
    private TextEditor _notesEditor;
    private Panel _notesPanel;

    private Label _pageCountLabel;
    private Panel _pageCountLine;
    private TextEditor _pageCountEditor;
    private Panel _pageCountPanel;

    private Label _originalCheckedByLabel;
    private Panel _originalCheckedByLine;
    private TextEditor _originalCheckedByEditor;
    private Panel _originalCheckedByPanel;

    private Label _originalPublicationLabel;
    private Panel _originalPublicationLine;
    private TextEditor _originalPublicationEditor;
    private Panel _originalPublicationPanel;

    private Label _othersInvolvedLabel;
    private Panel _othersInvolvedLine;
    private TextEditor _othersInvolvedEditor;
    private Panel _othersInvolvedPanel;

    private Label _parallelTitleLabel;
    private Panel _parallelTitleLine;
    private TextEditor _parallelTitleEditor;
    private Panel _parallelTitlePanel;

    private Label _pmcIdLabel;
    private Panel _pmcIdLine;
    private TextEditor _pmcIdEditor;
    private Panel _pmcIdPanel;

    private Label _priceLabel;
    private Panel _priceLine;
    private TextEditor _priceEditor;
    private Panel _pricePanel;

    private Label _pubMedIdLabel;
    private Panel _pubMedIdLine;
    private TextEditor _pubMedIdEditor;
    private Panel _pubMedIdPanel;

    private Label _quotationsLabel;
    private Panel _quotationsLine;
    private List<TextEditor> _quotationEditors;
    private Panel _quotationsPanel;

    private TextEditor _shortTitleEditor;

    private Label _sourceOfBibliographicInformationLabel;
    private Panel _sourceOfBibliographicInformationLine;
    private TextEditor _sourceOfBibliographicInformationEditor;
    private Panel _sourceOfBibliographicInformationPanel;

    private Label _tableOfContentsLabel;
    private Panel _tableOfContentsLine;
    private TextEditor _tableOfContentsEditor;
    private Panel _tableOfContentsPanel;

    private List<TextEditor> _taskEditors;
    private Label _tasksLabel;
    private Panel _tasksLine;
    private Panel _tasksPanel;

    private Label _titleInOtherLanguagesLabel;
    private Panel _titleInOtherLanguagesLine;
    private TextEditor _titleInOtherLanguagesEditor;
    private Panel _titleInOtherLanguagesPanel;

    private Label _translatedTitleLabel;
    private Panel _translatedTitleLine;
    private TextEditor _translatedTitleEditor;
    private Panel _translatedTitlePanel;

    private Label _translatorsLabel;
    private Panel _translatorsLine;
    private TextEditor _translatorsEditor;
    private Panel _translatorsPanel;

    private Label _uniformTitleLabel;
    private Panel _uniformTitleLine;
    private TextEditor _uniformTitleEditor;
    private Panel _uniformTitlePanel;

    private int _editorLeft;
    private int _lineDistance;
    private int _editorWidth;
    private int _x; // Left margin of the panel
    private int _y; // Top of control to add

    #endregion

    #region Properties

    #region Controls on Content Panel controls

    public CitaviCategoryTextEditor CategoriesEditor
    {
      get
      {
        if (_categoriesEditor is null)
        {
          _categoriesEditor = new()
          {
            AllowContextMenu = false,
            AllowCut = false,
            AllowPaste = false,
            AmbientBackColor = true,
            AutoHeight = true,
            BorderStyle = BorderStyle.None,
            Location = new Point(ScaleX(130), _lineDistance),
            Multiline = true,
            ReadOnly = true,
            SelectionMode = SelectionMode.Suppress,
            TabStop = false
          };

          ObserveControl(_categoriesEditor, true);
          CategoriesPanel.Controls.Add(_categoriesEditor);
        }
        return _categoriesEditor;
      }
    }

    public Label CategoriesLabel
    {
      get { return _categoriesLabel ?? (_categoriesLabel = CreateLabel(CategoriesPanel, ReferencePropertyDescriptor.Categories)); }
    }

    public Panel CategoriesLine
    {
      get { return _categoriesLine ?? (_categoriesLine = CreateLine()); }
    }

    public Panel CategoriesPanel
    {
      get { return _categoriesPanel ?? (_categoriesPanel = CreatePanel()); }
    }

    public CoverControl CoverBox
    {
      get
      {
        if (_coverBox == null)
        {
          _coverBox = new CoverControl
          {
            Size = new Size(ScaleX(115), ScaleY(163)),
            TabStop = false
          };
          ObserveControl(_coverBox, true);
          FormattedReferencePanel.Controls.Add(_coverBox);
        }
        return _coverBox;
      }
    }

    public PictureBox Label1PictureBox
    {
      get
      {
        if (_label1PictureBox == null)
        {
          var readWrite = ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

          _label1PictureBox = new PictureBox
          {
            Size = new(16, 16),
            SizeMode = PictureBoxSizeMode.Zoom
          };
          _label1PictureBox.Scale(Control2.AutoScaleSize);

          if (readWrite)
          {
            ObserveLabel1(true);
            _label1PictureBox.Cursor = KnownCursors.Hand;
          }

          ContentPanel.Controls.Add(_label1PictureBox);
        }
        return _label1PictureBox;
      }
    }

    public PictureBox Label2PictureBox
    {
      get
      {
        if (_label2PictureBox == null)
        {
          var readWrite = ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

          _label2PictureBox = new PictureBox
          {
            Size = new(16, 16),
            SizeMode = PictureBoxSizeMode.Zoom
          };
          _label2PictureBox.Scale(Control2.AutoScaleSize);

          if (readWrite)
          {
            ObserveLabel2(true);
            _label2PictureBox.Cursor = KnownCursors.Hand;
          }

          ContentPanel.Controls.Add(_label2PictureBox);
        }
        return _label2PictureBox;
      }
    }

    public Label ReferenceTypeLabel
    {
      get
      {
        if (_referenceTypeLabel == null)
        {
          var hasPermission = ListItem.Project.DesktopProjectConfiguration.Permissions.PermissionResolved == ProjectPermissionResolved.ReadWrite;

          _referenceTypeLabel = CreateLabel(FormattedReferencePanel, ReferencePropertyDescriptor.ReferenceType, false);
          _referenceTypeLabel.Style = hasPermission ? LabelStyle.Link : LabelStyle.BackColor;
          _referenceTypeLabel.Top = ScaleY(2);
          _referenceTypeLabel.Size = new(ScaleX(125), ScaleY(17));

          if (hasPermission)
            ObserveReferenceTypeLabel(true);
        }

        return _referenceTypeLabel;
      }
    }

    public Label AbstractLabel
    {
      get { return _abstractLabel ?? (_abstractLabel = CreateLabel(AbstractPanel, ReferencePropertyDescriptor.Abstract)); }
    }

    public Panel AbstractLine
    {
      get { return _abstractLine ?? (_abstractLine = CreateLine()); }
    }

    public TextEditor AbstractEditor
    {
      get
      {
        if (_abstractEditor is null)
        {
          _abstractEditor = CreateTextEditor(AbstractPanel);
          _abstractEditor.DetectLinks = true;
          _abstractEditor.ShowLinkTooltips = false;
        }

        return _abstractEditor;
      }
    }

    public Panel AbstractPanel
    {
      get { return _abstractPanel ?? (_abstractPanel = CreatePanel()); }
    }

    public Label AdditionsLabel
    {
      get { return _additionsLabel ?? (_additionsLabel = CreateLabel(AdditionsPanel, ReferencePropertyDescriptor.Additions)); }
    }

    public Panel AdditionsLine
    {
      get { return _additionsLine ?? (_additionsLine = CreateLine()); }
    }

    public TextEditor AdditionsEditor
    {
      get
      {
        if (_additionsEditor is null)
        {
          _additionsEditor = CreateTextEditor(AdditionsPanel);
          _additionsEditor.DetectLinks = true;
          _additionsEditor.ShowLinkTooltips = false;
        }

        return _additionsEditor;
      }
    }

    public Panel AdditionsPanel
    {
      get { return _additionsPanel ?? (_additionsPanel = CreatePanel()); }
    }

    public Label AffiliationLabel
    {
      get { return _affiliationLabel ?? (_affiliationLabel = CreateLabel(AffiliationPanel, ReferencePropertyDescriptor.Affiliation)); }
    }

    public Panel AffiliationLine
    {
      get { return _affiliationLine ?? (_affiliationLine = CreateLine()); }
    }

    public TextEditor AffiliationEditor
    {
      get { return _affiliationEditor ?? (_affiliationEditor = CreateTextEditor(AffiliationPanel)); }
    }

    public Panel AffiliationPanel
    {
      get { return _affiliationPanel ?? (_affiliationPanel = CreatePanel()); }
    }

    public Label ArxivIDLabel
    {
      get { return _arxivIDLabel ?? (_arxivIDLabel = CreateLabel(ArxivIDPanel, ReferencePropertyDescriptor.ArxivId)); }
    }

    public Panel ArxivIDLine
    {
      get { return _arxivIDLine ?? (_arxivIDLine = CreateLine()); }
    }

    public TextEditor ArxivIDEditor
    {
      get { return _arxivIDEditor ?? (_arxivIDEditor = CreateTextEditor(ArxivIDPanel)); }
    }

    public Panel ArxivIDPanel
    {
      get { return _arxivIDPanel ?? (_arxivIDPanel = CreatePanel()); }
    }

    public Label BibTeXKeyLabel
    {
      get { return _bibTeXKeyLabel ?? (_bibTeXKeyLabel = CreateLabel(BibTeXKeyPanel, ReferencePropertyDescriptor.BibTeXKey)); }
    }

    public Panel BibTeXKeyLine
    {
      get { return _bibTeXKeyLine ?? (_bibTeXKeyLine = CreateLine()); }
    }

    public TextEditor BibTeXKeyEditor
    {
      get { return _bibTeXKeyEditor ?? (_bibTeXKeyEditor = CreateTextEditor(BibTeXKeyPanel)); }
    }

    public Panel BibTeXKeyPanel
    {
      get { return _bibTeXKeyPanel ?? (_bibTeXKeyPanel = CreatePanel()); }
    }

    public Label CitationKeyLabel
    {
      get { return _citationKeyLabel ?? (_citationKeyLabel = CreateLabel(CitationKeyPanel, ReferencePropertyDescriptor.CitationKey)); }
    }

    public Panel CitationKeyLine
    {
      get { return _citationKeyLine ?? (_citationKeyLine = CreateLine()); }
    }

    public TextEditor CitationKeyEditor
    {
      get { return _citationKeyEditor ?? (_citationKeyEditor = CreateTextEditor(CitationKeyPanel)); }
    }

    public Panel CitationKeyPanel
    {
      get { return _citationKeyPanel ?? (_citationKeyPanel = CreatePanel()); }
    }

    public Label CreatedByLabel
    {
      get { return _createdByLabel ?? (_createdByLabel = CreateLabel(CreatedByPanel, ReferencePropertyDescriptor.CreatedBy)); }
    }

    public Panel CreatedByLine
    {
      get { return _createdByLine ?? (_createdByLine = CreateLine()); }
    }

    public TextEditor CreatedByEditor
    {
      get { return _createdByEditor ?? (_createdByEditor = CreateTextEditor(CreatedByPanel)); }
    }

    public Panel CreatedByPanel
    {
      get { return _createdByPanel ?? (_createdByPanel = CreatePanel()); }
    }

    public Label CustomField1Label
    {
      get { return _customField1Label ?? (_customField1Label = CreateLabel(CustomField1Panel, ReferencePropertyDescriptor.CustomField1)); }
    }

    public Panel CustomField1Line
    {
      get { return _customField1Line ?? (_customField1Line = CreateLine()); }
    }

    public TextEditor CustomField1Editor
    {
      get { return _customField1Editor ?? (_customField1Editor = CreateTextEditor(CustomField1Panel)); }
    }

    public Panel CustomField1Panel
    {
      get { return _customField1Panel ?? (_customField1Panel = CreatePanel()); }
    }

    public Label CustomField2Label
    {
      get { return _customField2Label ?? (_customField2Label = CreateLabel(CustomField2Panel, ReferencePropertyDescriptor.CustomField2)); }
    }

    public Panel CustomField2Line
    {
      get { return _customField2Line ?? (_customField2Line = CreateLine()); }
    }

    public TextEditor CustomField2Editor
    {
      get { return _customField2Editor ?? (_customField2Editor = CreateTextEditor(CustomField2Panel)); }
    }

    public Panel CustomField2Panel
    {
      get { return _customField2Panel ?? (_customField2Panel = CreatePanel()); }
    }

    public Label CustomField3Label
    {
      get { return _customField3Label ?? (_customField3Label = CreateLabel(CustomField3Panel, ReferencePropertyDescriptor.CustomField3)); }
    }

    public Panel CustomField3Line
    {
      get { return _customField3Line ?? (_customField3Line = CreateLine()); }
    }

    public TextEditor CustomField3Editor
    {
      get { return _customField3Editor ?? (_customField3Editor = CreateTextEditor(CustomField3Panel)); }
    }

    public Panel CustomField3Panel
    {
      get { return _customField3Panel ?? (_customField3Panel = CreatePanel()); }
    }

    public Label CustomField4Label
    {
      get { return _customField4Label ?? (_customField4Label = CreateLabel(CustomField4Panel, ReferencePropertyDescriptor.CustomField4)); }
    }

    public Panel CustomField4Line
    {
      get { return _customField4Line ?? (_customField4Line = CreateLine()); }
    }

    public TextEditor CustomField4Editor
    {
      get { return _customField4Editor ?? (_customField4Editor = CreateTextEditor(CustomField4Panel)); }
    }

    public Panel CustomField4Panel
    {
      get { return _customField4Panel ?? (_customField4Panel = CreatePanel()); }
    }

    public Label CustomField5Label
    {
      get { return _customField5Label ?? (_customField5Label = CreateLabel(CustomField5Panel, ReferencePropertyDescriptor.CustomField5)); }
    }

    public Panel CustomField5Line
    {
      get { return _customField5Line ?? (_customField5Line = CreateLine()); }
    }

    public TextEditor CustomField5Editor
    {
      get { return _customField5Editor ?? (_customField5Editor = CreateTextEditor(CustomField5Panel)); }
    }

    public Panel CustomField5Panel
    {
      get { return _customField5Panel ?? (_customField5Panel = CreatePanel()); }
    }

    public Label CustomField6Label
    {
      get { return _customField6Label ?? (_customField6Label = CreateLabel(CustomField6Panel, ReferencePropertyDescriptor.CustomField6)); }
    }

    public Panel CustomField6Line
    {
      get { return _customField6Line ?? (_customField6Line = CreateLine()); }
    }

    public TextEditor CustomField6Editor
    {
      get { return _customField6Editor ?? (_customField6Editor = CreateTextEditor(CustomField6Panel)); }
    }

    public Panel CustomField6Panel
    {
      get { return _customField6Panel ?? (_customField6Panel = CreatePanel()); }
    }

    public Label CustomField7Label
    {
      get { return _customField7Label ?? (_customField7Label = CreateLabel(CustomField7Panel, ReferencePropertyDescriptor.CustomField7)); }
    }

    public Panel CustomField7Line
    {
      get { return _customField7Line ?? (_customField7Line = CreateLine()); }
    }

    public TextEditor CustomField7Editor
    {
      get { return _customField7Editor ?? (_customField7Editor = CreateTextEditor(CustomField7Panel)); }
    }

    public Panel CustomField7Panel
    {
      get { return _customField7Panel ?? (_customField7Panel = CreatePanel()); }
    }

    public Label CustomField8Label
    {
      get { return _customField8Label ?? (_customField8Label = CreateLabel(CustomField8Panel, ReferencePropertyDescriptor.CustomField8)); }
    }

    public Panel CustomField8Line
    {
      get { return _customField8Line ?? (_customField8Line = CreateLine()); }
    }

    public TextEditor CustomField8Editor
    {
      get { return _customField8Editor ?? (_customField8Editor = CreateTextEditor(CustomField8Panel)); }
    }

    public Panel CustomField8Panel
    {
      get { return _customField8Panel ?? (_customField8Panel = CreatePanel()); }
    }

    public Label CustomField9Label
    {
      get { return _customField9Label ?? (_customField9Label = CreateLabel(CustomField9Panel, ReferencePropertyDescriptor.CustomField9)); }
    }

    public Panel CustomField9Line
    {
      get { return _customField9Line ?? (_customField9Line = CreateLine()); }
    }

    public TextEditor CustomField9Editor
    {
      get { return _customField9Editor ?? (_customField9Editor = CreateTextEditor(CustomField9Panel)); }
    }

    public Panel CustomField9Panel
    {
      get { return _customField9Panel ?? (_customField9Panel = CreatePanel()); }
    }

    public Label DoiLabel
    {
      get { return _doiLabel ?? (_doiLabel = CreateLabel(DoiPanel, ReferencePropertyDescriptor.Doi)); }
    }

    public Panel DoiLine
    {
      get { return _doiLine ?? (_doiLine = CreateLine()); }
    }

    public TextEditor DoiEditor
    {
      get { return _doiEditor ?? (_doiEditor = CreateTextEditor(DoiPanel)); }
    }

    public Panel DoiPanel
    {
      get { return _doiPanel ?? (_doiPanel = CreatePanel()); }
    }

    public Label EvaluationLabel
    {
      get { return _evaluationLabel ?? (_evaluationLabel = CreateLabel(EvaluationPanel, ReferencePropertyDescriptor.Evaluation)); }
    }

    public Panel EvaluationLine
    {
      get { return _evaluationLine ?? (_evaluationLine = CreateLine()); }
    }

    public TextEditor EvaluationEditor
    {
      get { return _evaluationEditor ?? (_evaluationEditor = CreateTextEditor(EvaluationPanel)); }
    }

    public Panel EvaluationPanel
    {
      get { return _evaluationPanel ?? (_evaluationPanel = CreatePanel()); }
    }

    public RatingEditor RatingEditor
    {
      get
      {
        if (_ratingEditor == null)
        {
          _ratingEditor = new RatingEditor
          {
            Location = new Point(0, ScaleY(3)),
            Size = new(80, 16)
          };
          _ratingEditor.Scale(Control2.AutoScaleSize);

          ObserveRatingEditor(true);
          EvaluationPanel.Controls.Add(_ratingEditor);
        }
        return _ratingEditor;
      }
    }

    public TextEditor FormattedReferenceEditor
    {
      get { return _formattedReferenceEditor ?? (_formattedReferenceEditor = CreateTextEditor(FormattedReferencePanel)); }
    }

    public Panel FormattedReferenceLine
    {
      get { return _formattedReferenceLine ?? (_formattedReferenceLine = CreateLine()); }
    }

    public Panel FormattedReferencePanel
    {
      get { return _formattedReferencePanel ?? (_formattedReferencePanel = CreatePanel()); }
    }

    public Label GroupsLabel
    {
      get { return _groupsLabel ?? (_groupsLabel = CreateLabel(GroupsPanel, ReferencePropertyDescriptor.Groups)); }
    }

    public Panel GroupsLine
    {
      get { return _groupsLine ?? (_groupsLine = CreateLine()); }
    }

    public TextEditor GroupsEditor
    {
      get { return _groupsEditor ?? (_groupsEditor = CreateTextEditor(GroupsPanel)); }
    }

    public Panel GroupsPanel
    {
      get { return _groupsPanel ?? (_groupsPanel = CreatePanel()); }
    }

    public Label IsbnLabel
    {
      get { return _isbnLabel ?? (_isbnLabel = CreateLabel(IsbnPanel, ReferencePropertyDescriptor.Isbn)); }
    }

    public Panel IsbnLine
    {
      get { return _isbnLine ?? (_isbnLine = CreateLine()); }
    }

    public TextEditor IsbnEditor
    {
      get { return _isbnEditor ?? (_isbnEditor = CreateTextEditor(IsbnPanel)); }
    }

    public Panel IsbnPanel
    {
      get { return _isbnPanel ?? (_isbnPanel = CreatePanel()); }
    }

    public Label KeywordsLabel
    {
      get { return _keywordsLabel ?? (_keywordsLabel = CreateLabel(KeywordsPanel, ReferencePropertyDescriptor.Keywords)); }
    }

    public Panel KeywordsLine
    {
      get { return _keywordsLine ?? (_keywordsLine = CreateLine()); }
    }

    public TextEditor KeywordsEditor
    {
      get { return _keywordsEditor ?? (_keywordsEditor = CreateTextEditor(KeywordsPanel)); }
    }

    public Panel KeywordsPanel
    {
      get { return _keywordsPanel ?? (_keywordsPanel = CreatePanel()); }
    }

    public Label LanguageLabel
    {
      get { return _languageLabel ?? (_languageLabel = CreateLabel(LanguagePanel, ReferencePropertyDescriptor.Language)); }
    }

    public Panel LanguageLine
    {
      get { return _languageLine ?? (_languageLine = CreateLine()); }
    }

    public TextEditor LanguageEditor
    {
      get { return _languageEditor ?? (_languageEditor = CreateTextEditor(LanguagePanel)); }
    }

    public Panel LanguagePanel
    {
      get { return _languagePanel ?? (_languagePanel = CreatePanel()); }
    }

    public List<TextEditor> LocationEditors
    {
      get { return _locationEditors ?? (_locationEditors = new()); }
    }

    public Label LocationsLabel
    {
      get { return _locationsLabel ?? (_locationsLabel = CreateLabel(LocationsPanel, ReferencePropertyDescriptor.Locations)); }
    }

    public Panel LocationsLine
    {
      get { return _locationsLine ?? (_locationsLine = CreateLine()); }
    }

    public Panel LocationsPanel
    {
      get { return _locationsPanel ?? (_locationsPanel = CreatePanel()); }
    }

    public Label ModifiedByLabel
    {
      get { return _modifiedByLabel ?? (_modifiedByLabel = CreateLabel(ModifiedByPanel, ReferencePropertyDescriptor.ModifiedBy)); }
    }

    public Panel ModifiedByLine
    {
      get { return _modifiedByLine ?? (_modifiedByLine = CreateLine()); }
    }

    public TextEditor ModifiedByEditor
    {
      get { return _modifiedByEditor ?? (_modifiedByEditor = CreateTextEditor(ModifiedByPanel)); }
    }

    public Panel ModifiedByPanel
    {
      get { return _modifiedByPanel ?? (_modifiedByPanel = CreatePanel()); }
    }

    public Label NotesLabel
    {
      get { return _notesLabel ?? (_notesLabel = CreateLabel(NotesPanel, ReferencePropertyDescriptor.Notes)); }
    }

    public Panel NotesLine
    {
      get { return _notesLine ?? (_notesLine = CreateLine()); }
    }

    public TextEditor NotesEditor
    {
      get { return _notesEditor ?? (_notesEditor = CreateTextEditor(NotesPanel)); }
    }

    public Panel NotesPanel
    {
      get { return _notesPanel ?? (_notesPanel = CreatePanel()); }
    }

    public Label PageCountLabel
    {
      get { return _pageCountLabel ?? (_pageCountLabel = CreateLabel(PageCountPanel, ReferencePropertyDescriptor.PageCount)); }
    }

    public Panel PageCountLine
    {
      get { return _pageCountLine ?? (_pageCountLine = CreateLine()); }
    }

    public TextEditor PageCountEditor
    {
      get { return _pageCountEditor ?? (_pageCountEditor = CreateTextEditor(PageCountPanel)); }
    }

    public Panel PageCountPanel
    {
      get { return _pageCountPanel ?? (_pageCountPanel = CreatePanel()); }
    }

    public Label OriginalCheckedByLabel
    {
      get { return _originalCheckedByLabel ?? (_originalCheckedByLabel = CreateLabel(OriginalCheckedByPanel, ReferencePropertyDescriptor.OriginalCheckedBy)); }
    }

    public Panel OriginalCheckedByLine
    {
      get { return _originalCheckedByLine ?? (_originalCheckedByLine = CreateLine()); }
    }

    public TextEditor OriginalCheckedByEditor
    {
      get { return _originalCheckedByEditor ?? (_originalCheckedByEditor = CreateTextEditor(OriginalCheckedByPanel)); }
    }

    public Panel OriginalCheckedByPanel
    {
      get { return _originalCheckedByPanel ?? (_originalCheckedByPanel = CreatePanel()); }
    }

    public Label OriginalPublicationLabel
    {
      get { return _originalPublicationLabel ?? (_originalPublicationLabel = CreateLabel(OriginalPublicationPanel, ReferencePropertyDescriptor.OriginalPublication)); }
    }

    public Panel OriginalPublicationLine
    {
      get { return _originalPublicationLine ?? (_originalPublicationLine = CreateLine()); }
    }

    public TextEditor OriginalPublicationEditor
    {
      get { return _originalPublicationEditor ?? (_originalPublicationEditor = CreateTextEditor(OriginalPublicationPanel)); }
    }

    public Panel OriginalPublicationPanel
    {
      get { return _originalPublicationPanel ?? (_originalPublicationPanel = CreatePanel()); }
    }

    public Label OthersInvolvedLabel
    {
      get { return _othersInvolvedLabel ?? (_othersInvolvedLabel = CreateLabel(OthersInvolvedPanel, ReferencePropertyDescriptor.OthersInvolved)); }
    }

    public Panel OthersInvolvedLine
    {
      get { return _othersInvolvedLine ?? (_othersInvolvedLine = CreateLine()); }
    }

    public TextEditor OthersInvolvedEditor
    {
      get { return _othersInvolvedEditor ?? (_othersInvolvedEditor = CreateTextEditor(OthersInvolvedPanel)); }
    }

    public Panel OthersInvolvedPanel
    {
      get { return _othersInvolvedPanel ?? (_othersInvolvedPanel = CreatePanel()); }
    }

    public Label ParallelTitleLabel
    {
      get { return _parallelTitleLabel ?? (_parallelTitleLabel = CreateLabel(ParallelTitlePanel, ReferencePropertyDescriptor.ParallelTitle)); }
    }

    public Panel ParallelTitleLine
    {
      get { return _parallelTitleLine ?? (_parallelTitleLine = CreateLine()); }
    }

    public TextEditor ParallelTitleEditor
    {
      get { return _parallelTitleEditor ?? (_parallelTitleEditor = CreateTextEditor(ParallelTitlePanel)); }
    }

    public Panel ParallelTitlePanel
    {
      get { return _parallelTitlePanel ?? (_parallelTitlePanel = CreatePanel()); }
    }

    public Label PmcIdLabel
    {
      get { return _pmcIdLabel ?? (_pmcIdLabel = CreateLabel(PmcIdPanel, ReferencePropertyDescriptor.PmcId)); }
    }

    public Panel PmcIdLine
    {
      get { return _pmcIdLine ?? (_pmcIdLine = CreateLine()); }
    }

    public TextEditor PmcIdEditor
    {
      get { return _pmcIdEditor ?? (_pmcIdEditor = CreateTextEditor(PmcIdPanel)); }
    }

    public Panel PmcIdPanel
    {
      get { return _pmcIdPanel ?? (_pmcIdPanel = CreatePanel()); }
    }

    public Label PriceLabel
    {
      get { return _priceLabel ?? (_priceLabel = CreateLabel(PricePanel, ReferencePropertyDescriptor.Price)); }
    }

    public Panel PriceLine
    {
      get { return _priceLine ?? (_priceLine = CreateLine()); }
    }

    public TextEditor PriceEditor
    {
      get { return _priceEditor ?? (_priceEditor = CreateTextEditor(PricePanel)); }
    }

    public Panel PricePanel
    {
      get { return _pricePanel ?? (_pricePanel = CreatePanel()); }
    }

    public Label PubMedIdLabel
    {
      get { return _pubMedIdLabel ?? (_pubMedIdLabel = CreateLabel(PubMedIdPanel, ReferencePropertyDescriptor.PubMedId)); }
    }

    public Panel PubMedIdLine
    {
      get { return _pubMedIdLine ?? (_pubMedIdLine = CreateLine()); }
    }

    public TextEditor PubMedIdEditor
    {
      get { return _pubMedIdEditor ?? (_pubMedIdEditor = CreateTextEditor(PubMedIdPanel)); }
    }

    public Panel PubMedIdPanel
    {
      get { return _pubMedIdPanel ?? (_pubMedIdPanel = CreatePanel()); }
    }

    public Label QuotationsLabel
    {
      get { return _quotationsLabel ?? (_quotationsLabel = CreateLabel(QuotationsPanel, ReferencePropertyDescriptor.Quotations)); }
    }

    public Panel QuotationsLine
    {
      get { return _quotationsLine ?? (_quotationsLine = CreateLine()); }
    }

    public List<TextEditor> QuotationEditors
    {
      get { return _quotationEditors ?? (_quotationEditors = new()); }
    }

    public Panel QuotationsPanel
    {
      get { return _quotationsPanel ?? (_quotationsPanel = CreatePanel()); }
    }

    public TextEditor ShortTitleEditor
    {
      get
      {
        if (_shortTitleEditor is null)
        {
          _shortTitleEditor = CreateTextEditor(FormattedReferencePanel);
          _shortTitleEditor.Font = Environment.DefaultFontBold;
        }

        return _shortTitleEditor;
      }
    }

    public Label SourceOfBibliographicInformationLabel
    {
      get { return _sourceOfBibliographicInformationLabel ?? (_sourceOfBibliographicInformationLabel = CreateLabel(SourceOfBibliographicInformationPanel, ReferencePropertyDescriptor.SourceOfBibliographicInformation)); }
    }

    public Panel SourceOfBibliographicInformationLine
    {
      get { return _sourceOfBibliographicInformationLine ?? (_sourceOfBibliographicInformationLine = CreateLine()); }
    }

    public TextEditor SourceOfBibliographicInformationEditor
    {
      get { return _sourceOfBibliographicInformationEditor ?? (_sourceOfBibliographicInformationEditor = CreateTextEditor(SourceOfBibliographicInformationPanel)); }
    }

    public Panel SourceOfBibliographicInformationPanel
    {
      get { return _sourceOfBibliographicInformationPanel ?? (_sourceOfBibliographicInformationPanel = CreatePanel()); }
    }

    public Label TableOfContentsLabel
    {
      get { return _tableOfContentsLabel ?? (_tableOfContentsLabel = CreateLabel(TableOfContentsPanel, ReferencePropertyDescriptor.TableOfContents)); }
    }

    public Panel TableOfContentsLine
    {
      get { return _tableOfContentsLine ?? (_tableOfContentsLine = CreateLine()); }
    }

    public TextEditor TableOfContentsEditor
    {
      get { return _tableOfContentsEditor ?? (_tableOfContentsEditor = CreateTextEditor(TableOfContentsPanel)); }
    }

    public Panel TableOfContentsPanel
    {
      get { return _tableOfContentsPanel ?? (_tableOfContentsPanel = CreatePanel()); }
    }

    public List<TextEditor> TaskEditors
    {
      get { return _taskEditors ?? (_taskEditors = new()); }
    }

    public Label TasksLabel
    {
      get { return _tasksLabel ?? (_tasksLabel = CreateLabel(TasksPanel, ReferencePropertyDescriptor.Tasks)); }
    }

    public Panel TasksLine
    {
      get { return _tasksLine ?? (_tasksLine = CreateLine()); }
    }

    public Panel TasksPanel
    {
      get { return _tasksPanel ?? (_tasksPanel = CreatePanel()); }
    }

    public Label TitleInOtherLanguagesLabel
    {
      get { return _titleInOtherLanguagesLabel ?? (_titleInOtherLanguagesLabel = CreateLabel(TitleInOtherLanguagesPanel, ReferencePropertyDescriptor.TitleInOtherLanguages)); }
    }

    public Panel TitleInOtherLanguagesLine
    {
      get { return _titleInOtherLanguagesLine ?? (_titleInOtherLanguagesLine = CreateLine()); }
    }

    public TextEditor TitleInOtherLanguagesEditor
    {
      get { return _titleInOtherLanguagesEditor ?? (_titleInOtherLanguagesEditor = CreateTextEditor(TitleInOtherLanguagesPanel)); }
    }

    public Panel TitleInOtherLanguagesPanel
    {
      get { return _titleInOtherLanguagesPanel ?? (_titleInOtherLanguagesPanel = CreatePanel()); }
    }

    public Label TranslatedTitleLabel
    {
      get { return _translatedTitleLabel ?? (_translatedTitleLabel = CreateLabel(TranslatedTitlePanel, ReferencePropertyDescriptor.TranslatedTitle)); }
    }

    public Panel TranslatedTitleLine
    {
      get { return _translatedTitleLine ?? (_translatedTitleLine = CreateLine()); }
    }

    public TextEditor TranslatedTitleEditor
    {
      get { return _translatedTitleEditor ?? (_translatedTitleEditor = CreateTextEditor(TranslatedTitlePanel)); }
    }

    public Panel TranslatedTitlePanel
    {
      get { return _translatedTitlePanel ?? (_translatedTitlePanel = CreatePanel()); }
    }

    public Label TranslatorsLabel
    {
      get { return _translatorsLabel ?? (_translatorsLabel = CreateLabel(TranslatorsPanel, ReferencePropertyDescriptor.Translators)); }
    }

    public Panel TranslatorsLine
    {
      get { return _translatorsLine ?? (_translatorsLine = CreateLine()); }
    }

    public TextEditor TranslatorsEditor
    {
      get { return _translatorsEditor ?? (_translatorsEditor = CreateTextEditor(TranslatorsPanel)); }
    }

    public Panel TranslatorsPanel
    {
      get { return _translatorsPanel ?? (_translatorsPanel = CreatePanel()); }
    }

    public Label UniformTitleLabel
    {
      get { return _uniformTitleLabel ?? (_uniformTitleLabel = CreateLabel(UniformTitlePanel, ReferencePropertyDescriptor.UniformTitle)); }
    }

    public Panel UniformTitleLine
    {
      get { return _uniformTitleLine ?? (_uniformTitleLine = CreateLine()); }
    }

    public TextEditor UniformTitleEditor
    {
      get { return _uniformTitleEditor ?? (_uniformTitleEditor = CreateTextEditor(UniformTitlePanel)); }
    }

    public Panel UniformTitlePanel
    {
      get { return _uniformTitlePanel ?? (_uniformTitlePanel = CreatePanel()); }
    }

    #endregion

    #endregion

    #region Methods

    private Label CreateLabel(Panel parentPanel, ReferencePropertyDescriptor property) => CreateLabel(parentPanel, property, true);

    private Label CreateLabel(Panel parentPanel, ReferencePropertyDescriptor property, bool localize)
    {
      var label = new Label
      {
        Location = new(0, _lineDistance),
        AutoSize = false,
        Size = new Size(ScaleX(125), ScaleY(17))
      };
      if (localize)
        LocalizeLabel(label, property);

      if (parentPanel is null)
        ContentPanel.Controls.Add(label);
      else
        parentPanel.Controls.Add(label);

      ObserveControl(label, true);
      return label;
    }

    private Panel CreateLine()
    {
      var line = new Panel
      {
        Height = 1,
        BackColor = KnownColors.LineGray,
        Location = new Point(ScaleX(130), 0)
      };
      ContentPanel.Controls.Add(line);
      return line;
    }

    private Panel CreatePanel()
    {
      var panel = new Panel
      {
        Location = new(0, 0)
      };
      ContentPanel.Controls.Add(panel);
      ObserveControl(panel, true);
      return panel;
    }

    private void CreateSubObjectEditors(int count, List<TextEditor> collection, Panel parentPanel)
    {
      if (collection.Count == count)
        return;

      TextEditor textEditor;

      if (collection.Count > count)
      {
        for (int i = count; i < collection.Count; i++)
        {
          textEditor = collection[i];
          ObserveControl(textEditor, false);
          parentPanel.Controls.Remove(textEditor);
          textEditor.Dispose();
        }

        collection.RemoveRange(count, collection.Count - count);
      }
      else
      {
        for (int i = collection.Count; i < count; i++)
        {
          textEditor = CreateTextEditor(parentPanel);
          collection.Add(textEditor);
        }
      }
    }

    private TextEditor CreateTextEditor(Panel parentPanel)
    {
      var textEditor = new TextEditor
      {
        AllowContextMenu = false,
        AllowCut = false,
        AllowPaste = false,
        AmbientBackColor = true,
        AutoHeight = true,
        BorderStyle = BorderStyle.None,
        Location = new Point(ScaleX(130), _lineDistance),
        Multiline = true,
        ReadOnly = true,
        SelectionMode = SelectionMode.Suppress,
        TabStop = false
      };
      ObserveControl(textEditor, true);

      if (parentPanel is null)
        ContentPanel.Controls.Add(textEditor);
      else
        parentPanel.Controls.Add(textEditor);

      return textEditor;
    }

    public Label GetLabel(ReferencePropertyDescriptor property)
    {
      switch (property.PropertyId)
      {
        case ReferencePropertyId.Abstract:
        case ReferencePropertyId.WorksAbstract:
          return AbstractLabel;
        case ReferencePropertyId.Additions:
          return AdditionsLabel;
        case ReferencePropertyId.Affiliation:
          return AffiliationLabel;
        case ReferencePropertyId.ArxivId:
          return ArxivIDLabel;
        case ReferencePropertyId.BibTeXKey:
          return BibTeXKeyLabel;
        case ReferencePropertyId.Categories:
          return CategoriesLabel;
        case ReferencePropertyId.CitationKey:
          return CitationKeyLabel;
        case ReferencePropertyId.CreatedBy:
          return CreatedByLabel;
        case ReferencePropertyId.CustomField1:
          return CustomField1Label;
        case ReferencePropertyId.CustomField2:
          return CustomField2Label;
        case ReferencePropertyId.CustomField3:
          return CustomField3Label;
        case ReferencePropertyId.CustomField4:
          return CustomField4Label;
        case ReferencePropertyId.CustomField5:
          return CustomField5Label;
        case ReferencePropertyId.CustomField6:
          return CustomField6Label;
        case ReferencePropertyId.CustomField7:
          return CustomField7Label;
        case ReferencePropertyId.CustomField8:
          return CustomField8Label;
        case ReferencePropertyId.CustomField9:
          return CustomField9Label;
        case ReferencePropertyId.Doi:
          return DoiLabel;
        case ReferencePropertyId.Evaluation:
        case ReferencePropertyId.WorksEvaluation:
          return EvaluationLabel;
        case ReferencePropertyId.Group:
          return GroupsLabel;
        case ReferencePropertyId.Isbn:
          return IsbnLabel;
        case ReferencePropertyId.Keywords:
          return KeywordsLabel;
        case ReferencePropertyId.Language:
          return LanguageLabel;
        case ReferencePropertyId.Locations:
          return LocationsLabel;
        case ReferencePropertyId.ModifiedBy:
          return ModifiedByLabel;
        case ReferencePropertyId.Notes:
          return NotesLabel;
        case ReferencePropertyId.OriginalCheckedBy:
          return OriginalCheckedByLabel;
        case ReferencePropertyId.OriginalPublication:
          return OriginalPublicationLabel;
        case ReferencePropertyId.OthersInvolved:
          return OthersInvolvedLabel;
        case ReferencePropertyId.PageCount:
          return PageCountLabel;
        case ReferencePropertyId.ParallelTitle:
          return ParallelTitleLabel;
        case ReferencePropertyId.PmcId:
          return PmcIdLabel;
        case ReferencePropertyId.Price:
          return PriceLabel;
        case ReferencePropertyId.PubMedId:
          return PubMedIdLabel;
        case ReferencePropertyId.Quotations:
          return QuotationsLabel;
        case ReferencePropertyId.ReferenceType:
          return ReferenceTypeLabel;
        case ReferencePropertyId.SourceOfBibliographicInformation:
          return SourceOfBibliographicInformationLabel;
        case ReferencePropertyId.Tasks:
          return TasksLabel;
        case ReferencePropertyId.TitleInOtherLanguages:
          return TitleInOtherLanguagesLabel;
        case ReferencePropertyId.TableOfContents:
        case ReferencePropertyId.WorksTableOfContents:
          return TableOfContentsLabel;
        case ReferencePropertyId.TranslatedTitle:
          return TranslatedTitleLabel;
        case ReferencePropertyId.Translators:
          return TranslatorsLabel;
        case ReferencePropertyId.UniformTitle:
          return UniformTitleLabel;
        default:
          return null;
      }
    }

    public Panel GetLine(ReferencePropertyDescriptor property)
    {
      if (property is null)
        return null;

      switch (property.PropertyId)
      {
        case ReferencePropertyId.Abstract:
        case ReferencePropertyId.WorksAbstract:
          return AbstractLine;
        case ReferencePropertyId.Affiliation:
          return AffiliationLine;
        case ReferencePropertyId.Additions:
          return AdditionsLine;
        case ReferencePropertyId.ArxivId:
          return ArxivIDLine;
        case ReferencePropertyId.BibTeXKey:
          return BibTeXKeyLine;
        case ReferencePropertyId.Categories:
          return CategoriesLine;
        case ReferencePropertyId.CitationKey:
          return CitationKeyLine;
        case ReferencePropertyId.CreatedBy:
          return CreatedByLine;
        case ReferencePropertyId.CoverPath:
        case ReferencePropertyId.FormattedReference:
        case ReferencePropertyId.BibliographicRecord:
        case ReferencePropertyId.ReferenceType:
        case ReferencePropertyId.ShortTitle:
          return FormattedReferenceLine;
        case ReferencePropertyId.CustomField1:
          return CustomField1Line;
        case ReferencePropertyId.CustomField2:
          return CustomField2Line;
        case ReferencePropertyId.CustomField3:
          return CustomField3Line;
        case ReferencePropertyId.CustomField4:
          return CustomField4Line;
        case ReferencePropertyId.CustomField5:
          return CustomField5Line;
        case ReferencePropertyId.CustomField6:
          return CustomField6Line;
        case ReferencePropertyId.CustomField7:
          return CustomField7Line;
        case ReferencePropertyId.CustomField8:
          return CustomField8Line;
        case ReferencePropertyId.CustomField9:
          return CustomField9Line;
        case ReferencePropertyId.Doi:
          return DoiLine;
        case ReferencePropertyId.Evaluation:
        case ReferencePropertyId.WorksEvaluation:
          return EvaluationLine;
        case ReferencePropertyId.Group:
          return GroupsLine;
        case ReferencePropertyId.Isbn:
          return IsbnLine;
        case ReferencePropertyId.Keywords:
          return KeywordsLine;
        case ReferencePropertyId.Language:
          return LanguageLine;
        case ReferencePropertyId.Locations:
          return LocationsLine;
        case ReferencePropertyId.ModifiedBy:
          return ModifiedByLine;
        case ReferencePropertyId.Notes:
          return NotesLine;
        case ReferencePropertyId.OriginalCheckedBy:
          return OriginalCheckedByLine;
        case ReferencePropertyId.OriginalPublication:
          return OriginalPublicationLine;
        case ReferencePropertyId.OthersInvolved:
          return OthersInvolvedLine;
        case ReferencePropertyId.PageCount:
          return PageCountLine;
        case ReferencePropertyId.ParallelTitle:
          return ParallelTitleLine;
        case ReferencePropertyId.PmcId:
          return PmcIdLine;
        case ReferencePropertyId.Price:
          return PriceLine;
        case ReferencePropertyId.Quotations:
          return QuotationsLine;
        case ReferencePropertyId.PubMedId:
          return PubMedIdLine;
        case ReferencePropertyId.SourceOfBibliographicInformation:
          return SourceOfBibliographicInformationLine;
        case ReferencePropertyId.Tasks:
          return TasksLine;
        case ReferencePropertyId.TitleInOtherLanguages:
          return TitleInOtherLanguagesLine;
        case ReferencePropertyId.TableOfContents:
        case ReferencePropertyId.WorksTableOfContents:
          return TableOfContentsLine;
        case ReferencePropertyId.TranslatedTitle:
          return TranslatedTitleLine;
        case ReferencePropertyId.Translators:
          return TranslatorsLine;
        case ReferencePropertyId.UniformTitle:
          return UniformTitleLine;
        default:
          return null;
      }
    }

    public Panel GetPanel(ReferencePropertyDescriptor property)
    {
      switch (property.PropertyId)
      {
        case ReferencePropertyId.Abstract:
        case ReferencePropertyId.WorksAbstract:
          return AbstractPanel;
        case ReferencePropertyId.Affiliation:
          return AffiliationPanel;
        case ReferencePropertyId.Additions:
          return AdditionsPanel;
        case ReferencePropertyId.ArxivId:
          return ArxivIDPanel;
        case ReferencePropertyId.BibTeXKey:
          return BibTeXKeyPanel;
        case ReferencePropertyId.Categories:
          return CategoriesPanel;
        case ReferencePropertyId.CitationKey:
          return CitationKeyPanel;
        case ReferencePropertyId.CreatedBy:
          return CreatedByPanel;
        case ReferencePropertyId.CoverPath:
        case ReferencePropertyId.ReferenceType:
        case ReferencePropertyId.FormattedReference:
        case ReferencePropertyId.BibliographicRecord:
        case ReferencePropertyId.ShortTitle:
          return FormattedReferencePanel;
        case ReferencePropertyId.CustomField1:
          return CustomField1Panel;
        case ReferencePropertyId.CustomField2:
          return CustomField2Panel;
        case ReferencePropertyId.CustomField3:
          return CustomField3Panel;
        case ReferencePropertyId.CustomField4:
          return CustomField4Panel;
        case ReferencePropertyId.CustomField5:
          return CustomField5Panel;
        case ReferencePropertyId.CustomField6:
          return CustomField6Panel;
        case ReferencePropertyId.CustomField7:
          return CustomField7Panel;
        case ReferencePropertyId.CustomField8:
          return CustomField8Panel;
        case ReferencePropertyId.CustomField9:
          return CustomField9Panel;
        case ReferencePropertyId.Doi:
          return DoiPanel;
        case ReferencePropertyId.Evaluation:
        case ReferencePropertyId.WorksEvaluation:
          return EvaluationPanel;
        case ReferencePropertyId.Group:
          return GroupsPanel;
        case ReferencePropertyId.Keywords:
          return KeywordsPanel;
        case ReferencePropertyId.Isbn:
          return IsbnPanel;
        case ReferencePropertyId.Language:
          return LanguagePanel;
        case ReferencePropertyId.Locations:
          return LocationsPanel;
        case ReferencePropertyId.ModifiedBy:
          return ModifiedByPanel;
        case ReferencePropertyId.Notes:
          return NotesPanel;
        case ReferencePropertyId.OriginalCheckedBy:
          return OriginalCheckedByPanel;
        case ReferencePropertyId.OriginalPublication:
          return OriginalPublicationPanel;
        case ReferencePropertyId.OthersInvolved:
          return OthersInvolvedPanel;
        case ReferencePropertyId.Quotations:
          return QuotationsPanel;
        case ReferencePropertyId.PageCount:
          return PageCountPanel;
        case ReferencePropertyId.ParallelTitle:
          return ParallelTitlePanel;
        case ReferencePropertyId.PmcId:
          return PmcIdPanel;
        case ReferencePropertyId.Price:
          return PricePanel;
        case ReferencePropertyId.PubMedId:
          return PubMedIdPanel;
        case ReferencePropertyId.SourceOfBibliographicInformation:
          return SourceOfBibliographicInformationPanel;
        case ReferencePropertyId.Tasks:
          return TasksPanel;
        case ReferencePropertyId.TitleInOtherLanguages:
          return TitleInOtherLanguagesPanel;
        case ReferencePropertyId.TableOfContents:
        case ReferencePropertyId.WorksTableOfContents:
          return TableOfContentsPanel;
        case ReferencePropertyId.TranslatedTitle:
          return TranslatedTitlePanel;
        case ReferencePropertyId.Translators:
          return TranslatorsPanel;
        case ReferencePropertyId.UniformTitle:
          return UniformTitlePanel;
        default:
          return null;
      }
    }

    public List<TextEditor> GetSubCollectionTextEditors(ReferencePropertyDescriptor property)
    {
      switch (property.PropertyId)
      {
        case ReferencePropertyId.Locations:
          return LocationEditors;
        case ReferencePropertyId.Quotations:
          return QuotationEditors;
        case ReferencePropertyId.Tasks:
          return TaskEditors;
      }

      return null;
    }

    public TextEditor GetTextEditor(ReferencePropertyDescriptor property)
    {
      switch (property.PropertyId)
      {
        case ReferencePropertyId.Abstract:
        case ReferencePropertyId.WorksAbstract:
          return AbstractEditor;
        case ReferencePropertyId.Affiliation:
          return AffiliationEditor;
        case ReferencePropertyId.Additions:
          return AdditionsEditor;
        case ReferencePropertyId.ArxivId:
          return ArxivIDEditor;
        case ReferencePropertyId.BibTeXKey:
          return BibTeXKeyEditor;
        case ReferencePropertyId.Categories:
          return CategoriesEditor;
        case ReferencePropertyId.CitationKey:
          return CitationKeyEditor;
        case ReferencePropertyId.CreatedBy:
          return CreatedByEditor;
        case ReferencePropertyId.CustomField1:
          return CustomField1Editor;
        case ReferencePropertyId.CustomField2:
          return CustomField2Editor;
        case ReferencePropertyId.CustomField3:
          return CustomField3Editor;
        case ReferencePropertyId.CustomField4:
          return CustomField4Editor;
        case ReferencePropertyId.CustomField5:
          return CustomField5Editor;
        case ReferencePropertyId.CustomField6:
          return CustomField6Editor;
        case ReferencePropertyId.CustomField7:
          return CustomField7Editor;
        case ReferencePropertyId.CustomField8:
          return CustomField8Editor;
        case ReferencePropertyId.CustomField9:
          return CustomField9Editor;
        case ReferencePropertyId.Doi:
          return DoiEditor;
        case ReferencePropertyId.Evaluation:
        case ReferencePropertyId.WorksEvaluation:
          return EvaluationEditor;
        case ReferencePropertyId.FormattedReference:
        case ReferencePropertyId.BibliographicRecord:
          return FormattedReferenceEditor;
        case ReferencePropertyId.Group:
          return GroupsEditor;
        case ReferencePropertyId.Keywords:
          return KeywordsEditor;
        case ReferencePropertyId.Isbn:
          return IsbnEditor;
        case ReferencePropertyId.Language:
          return LanguageEditor;
        case ReferencePropertyId.ModifiedBy:
          return ModifiedByEditor;
        case ReferencePropertyId.Notes:
          return NotesEditor;
        case ReferencePropertyId.OriginalCheckedBy:
          return OriginalCheckedByEditor;
        case ReferencePropertyId.OriginalPublication:
          return OriginalPublicationEditor;
        case ReferencePropertyId.OthersInvolved:
          return OthersInvolvedEditor;
        case ReferencePropertyId.PageCount:
          return PageCountEditor;
        case ReferencePropertyId.ParallelTitle:
          return ParallelTitleEditor;
        case ReferencePropertyId.PmcId:
          return PmcIdEditor;
        case ReferencePropertyId.Price:
          return PriceEditor;
        case ReferencePropertyId.PubMedId:
          return PubMedIdEditor;
        case ReferencePropertyId.ShortTitle:
          return ShortTitleEditor;
        case ReferencePropertyId.SourceOfBibliographicInformation:
          return SourceOfBibliographicInformationEditor;
        case ReferencePropertyId.TitleInOtherLanguages:
          return TitleInOtherLanguagesEditor;
        case ReferencePropertyId.TableOfContents:
        case ReferencePropertyId.WorksTableOfContents:
          return TableOfContentsEditor;
        case ReferencePropertyId.TranslatedTitle:
          return TranslatedTitleEditor;
        case ReferencePropertyId.Translators:
          return TranslatorsEditor;
        case ReferencePropertyId.UniformTitle:
          return UniformTitleEditor;
        default:
          return null;
      }
    }

    private void ObserveLabel1(bool start)
    {
      if (start)
        _label1PictureBox.Click += label1PictureBox_Click;
      else
        _label1PictureBox.Click -= label1PictureBox_Click;
    }

    private void ObserveLabel2(bool start)
    {
      if (start)
        _label2PictureBox.Click += label2PictureBox_Click;
      else
        _label2PictureBox.Click -= label2PictureBox_Click;
    }

    private void ObserveRatingEditor(bool start)
    {
      if (start)
        _ratingEditor.ValueChanged += ratingEditor_ValueChanged;
      else
        _ratingEditor.ValueChanged -= ratingEditor_ValueChanged;
    }

    private void ObserveReferenceTypeLabel(bool start)
    {
      if (start)
        _referenceTypeLabel.LinkClicked += referenceTypeLabel_LinkClicked;
      else
        _referenceTypeLabel.LinkClicked -= referenceTypeLabel_LinkClicked;
    }
    #endregion
  }
}

/*
 * Draws one entry of a bibliography grouping list as a custom-painted WinForms control. The entry
 * has an icon, a bold caption, an optional description line and an optional line about references
 * that have no value for the grouping. An instance stands either for one BibliographyGrouping or,
 * when IsUngroupedReferencesEditor is true, for the ungrouped-references settings of its
 * IBibliographyGroupingsParent. OnPaint reads the Caption, Description and Icon properties, each
 * of which switches on the grouping's mode and type to pick localized text or a bitmap, and passes
 * the text to DrawFormattedString, which renders at most one inline italic span. The Selected flag
 * changes both the background color and the text brush chosen in OnPaint, and one shared static
 * StringFormat is used for all measuring and drawing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
  /// <summary>
  /// Whenever IsUngroupedReferencesEditor is false, GroupingsParent must be a BibliographyGrouping,
  /// because Caption, Description, Icon and OnPaint cast it with as and dereference the result
  /// without a null check.
  /// </summary>
  internal class BibliographyGroupingEditor : CitaviUserControl
  {
    #region Fields

    private RectangleF _emptyReferencesRect;
    private bool _selected;
    /// <summary>
    /// Backing field for the StringFormat property; being static, a single instance is shared by
    /// every editor and filled on first access.
    /// </summary>
    private static StringFormat _stringFormat;
    private IContainer components = null;

    #endregion

    /// <summary>
    /// Stores the project and parent before InitializeComponent runs. ResizeRedraw makes the
    /// control repaint fully on every resize, which matters because the text rectangles in OnPaint
    /// take their width from Width and ellipsis trimming depends on it.
    /// </summary>
    public BibliographyGroupingEditor(Project project, IBibliographyGroupingsParent groupingsParent, bool isUngroupedReferencesEditor)
    {
      Project = project;
      GroupingsParent = groupingsParent;
      IsUngroupedReferencesEditor = isUngroupedReferencesEditor;

      InitializeComponent();

      this.SetStyle(ControlStyles.ResizeRedraw, true);
    }

    #region Properties

    /// <summary>
    /// Text of the first, bold line. For the ungrouped editor it is the settings caption, or the
    /// NoCaption placeholder when that is null or empty. In All mode a Manual caption type uses the
    /// grouping's own caption with the same fallback, and any other caption type asks GetCaption
    /// with the project. In any other mode a fixed per-type text is used; types missing from that
    /// switch, such as Caption, CreatedBy or SavedSearches, throw NotImplementedException.
    /// </summary>
    string Caption
    {
      get
      {
        string caption;
        if (IsUngroupedReferencesEditor)
        {
          caption = string.IsNullOrEmpty(GroupingsParent.UngroupedReferencesSettings.Caption) ? ControlTexts.BibliographyGrouping_NoCaption : GroupingsParent.UngroupedReferencesSettings.Caption;
        }
        else
        {
          var bibliographyGrouping = GroupingsParent as BibliographyGrouping;
          switch (bibliographyGrouping.GroupingMode)
          {
            case BibliographyGroupingMode.All:
              switch (bibliographyGrouping.CaptionType)
              {
                case BibliographyGroupingCaptionType.Manual:
                  caption = string.IsNullOrEmpty(bibliographyGrouping.Caption) ? ControlTexts.BibliographyGrouping_NoCaption : bibliographyGrouping.Caption;
                  break;
                default:
                  caption = bibliographyGrouping.GetCaption(Project);
                  break;
              }
              break;
            default:
              switch (bibliographyGrouping.GroupingType)
              {
                case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
                  caption = ControlTexts.BibliographyGrouping_PersonAll;
                  break;
                case BibliographyGroupingType.Categories:
                  caption = ControlTexts.BibliographyGrouping_CategoryAll;
                  break;
                case BibliographyGroupingType.CustomField1:
                  caption = ControlTexts.BibliographyGrouping_CustomField1All;
                  break;
                case BibliographyGroupingType.CustomField2:
                  caption = ControlTexts.BibliographyGrouping_CustomField2All;
                  break;
                case BibliographyGroupingType.CustomField3:
                  caption = ControlTexts.BibliographyGrouping_CustomField3All;
                  break;
                case BibliographyGroupingType.CustomField4:
                  caption = ControlTexts.BibliographyGrouping_CustomField4All;
                  break;
                case BibliographyGroupingType.CustomField5:
                  caption = ControlTexts.BibliographyGrouping_CustomField5All;
                  break;
                case BibliographyGroupingType.CustomField6:
                  caption = ControlTexts.BibliographyGrouping_CustomField6All;
                  break;
                case BibliographyGroupingType.CustomField7:
                  caption = ControlTexts.BibliographyGrouping_CustomField7All;
                  break;
                case BibliographyGroupingType.CustomField8:
                  caption = ControlTexts.BibliographyGrouping_CustomField8All;
                  break;
                case BibliographyGroupingType.CustomField9:
                  caption = ControlTexts.BibliographyGrouping_CustomField9All;
                  break;
                case BibliographyGroupingType.Groups:
                  caption = ControlTexts.BibliographyGrouping_GroupAll;
                  break;
                case BibliographyGroupingType.Keywords:
                  caption = ControlTexts.BibliographyGrouping_KeywordAll;
                  break;
                case BibliographyGroupingType.ModifiedBy:
                  caption = ControlTexts.BibliographyGrouping_ModifiedByAll;
                  break;
                case BibliographyGroupingType.Periodical:
                  caption = ControlTexts.BibliographyGrouping_PeriodicalAll;
                  break;
                case BibliographyGroupingType.Publishers:
                  caption = ControlTexts.BibliographyGrouping_PublisherAll;
                  break;
                case BibliographyGroupingType.ReferenceTypes:
                  caption = ControlTexts.BibliographyGrouping_ReferenceTypeAll;
                  break;
                case BibliographyGroupingType.SeriesTitle:
                  caption = ControlTexts.BibliographyGrouping_SeriesTitleAll;
                  break;
                case BibliographyGroupingType.Tasks:
                  caption = ControlTexts.BibliographyGrouping_TaskAll;
                  break;
                case BibliographyGroupingType.YearResolved:
                  caption = ControlTexts.BibliographyGrouping_YearResolvedAll;
                  break;
                default:
                  throw new NotImplementedException();
              }
              break;
          }
        }
        return caption;
      }
    }

    /// <summary>
    /// Text of the second line. In All mode the filter is first resolved into a display value,
    /// which is then inserted into a per-type template with FormatString. Outside All mode it
    /// returns the empty-references text for groupings that allow empty references and otherwise
    /// throws NotImplementedException.
    /// </summary>
    string Description
    {
      get
      {
        if (IsUngroupedReferencesEditor)
          return ControlTexts.BibliographyGrouping_UngroupedReferencesDescription;

        var bibliographyGrouping = GroupingsParent as BibliographyGrouping;
        switch (bibliographyGrouping.GroupingMode)
        {
          case BibliographyGroupingMode.All:
            string value;
            switch (bibliographyGrouping.GroupingType)
            {
              case BibliographyGroupingType.Groups:
              case BibliographyGroupingType.Keywords:
              case BibliographyGroupingType.Tasks:
              case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
              case BibliographyGroupingType.Periodical:
              case BibliographyGroupingType.Publishers:
              case BibliographyGroupingType.SeriesTitle:
              case BibliographyGroupingType.Categories:
                // Entity-backed types show the entity's FullName. When no entity is found, the
                // stored FilterText is shown instead, or Strings.NA when that is null or empty
                // too.
                var entity = bibliographyGrouping.GetEntity(Project);
                value = entity == null ? string.IsNullOrEmpty(bibliographyGrouping.FilterText) ? Strings.NA : bibliographyGrouping.FilterText : entity.FullName;
                break;
              case BibliographyGroupingType.ReferenceTypes:
                // An empty FilterValue yields null without any lookup; otherwise the stored value
                // is resolved to a reference type and its localized name is used.
                value = string.IsNullOrEmpty(bibliographyGrouping.FilterValue) ? null : ReferenceType.GetReferenceType(bibliographyGrouping.FilterValue).NameLocalized;
                break;
              default:
                // The remaining types, custom fields, year, creator and modifier among them, show
                // the raw FilterValue.
                value = bibliographyGrouping.FilterValue;
                break;
            }

            switch (bibliographyGrouping.GroupingType)
            {
              case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
                return ControlTexts.BibliographyGrouping_PersonSingle.FormatString(value);
              // The Caption type ignores the resolved value and returns a fixed text.
              case BibliographyGroupingType.Caption:
                return ControlTexts.BibliographyGrouping_CaptionSingle;
              case BibliographyGroupingType.Categories:
                return ControlTexts.BibliographyGrouping_CategorySingle.FormatString(value);
              case BibliographyGroupingType.CreatedBy:
                return ControlTexts.BibliographyGrouping_CreatedBySingle.FormatString(value);
              case BibliographyGroupingType.CustomField1:
                return ControlTexts.BibliographyGrouping_CustomField1Single.FormatString(value);
              case BibliographyGroupingType.CustomField2:
                return ControlTexts.BibliographyGrouping_CustomField2Single.FormatString(value);
              case BibliographyGroupingType.CustomField3:
                return ControlTexts.BibliographyGrouping_CustomField3Single.FormatString(value);
              case BibliographyGroupingType.CustomField4:
                return ControlTexts.BibliographyGrouping_CustomField4Single.FormatString(value);
              case BibliographyGroupingType.CustomField5:
                return ControlTexts.BibliographyGrouping_CustomField5Single.FormatString(value);
              case BibliographyGroupingType.CustomField6:
                return ControlTexts.BibliographyGrouping_CustomField6Single.FormatString(value);
              case BibliographyGroupingType.CustomField7:
                return ControlTexts.BibliographyGrouping_CustomField7Single.FormatString(value);
              case BibliographyGroupingType.CustomField8:
                return ControlTexts.BibliographyGrouping_CustomField8Single.FormatString(value);
              case BibliographyGroupingType.CustomField9:
                return ControlTexts.BibliographyGrouping_CustomField9Single.FormatString(value);
              case BibliographyGroupingType.Groups:
                return ControlTexts.BibliographyGrouping_GroupSingle.FormatString(value);
              case BibliographyGroupingType.Keywords:
                return ControlTexts.BibliographyGrouping_KeywordSingle.FormatString(value);
              case BibliographyGroupingType.ModifiedBy:
                return ControlTexts.BibliographyGrouping_ModifiedBySingle.FormatString(value);
              case BibliographyGroupingType.Periodical:
                return ControlTexts.BibliographyGrouping_PeriodicalSingle.FormatString(value);
              case BibliographyGroupingType.Publishers:
                return ControlTexts.BibliographyGrouping_PublisherSingle.FormatString(value);
              case BibliographyGroupingType.ReferenceTypes:
                return ControlTexts.BibliographyGrouping_ReferenceTypeSingle.FormatString(value);
              case BibliographyGroupingType.SavedSearches:
                return ControlTexts.BibliographyGrouping_SavedSearchSingle.FormatString(value);
              case BibliographyGroupingType.SeriesTitle:
                return ControlTexts.BibliographyGrouping_SeriesTitleSingle.FormatString(value);
              case BibliographyGroupingType.Tasks:
                return ControlTexts.BibliographyGrouping_TaskSingle.FormatString(value);
              case BibliographyGroupingType.YearResolved:
                return ControlTexts.BibliographyGrouping_YearResolvedSingle.FormatString(value);
              default:                
                throw new NotImplementedException();
            }
          default:
            if (bibliographyGrouping.CanHaveEmptyReferences)
            {
              return GetAutoTextForEmptyReferences(bibliographyGrouping.GroupingType);
            }
            throw new NotImplementedException();  
        }

      }
    }

    public IBibliographyGroupingsParent GroupingsParent { get; private set; }

    /// <summary>
    /// Maps the grouping type to a resource bitmap. The ungrouped editor has its own bitmap;
    /// reference types, custom fields, creator, modifier and year share the Reference bitmap;
    /// unlisted types throw NotImplementedException. The switch runs again on every read.
    /// </summary>
    Bitmap Icon
    {
      get
      {
        Bitmap icon;
        if (IsUngroupedReferencesEditor)
          icon = Properties.Resources.UngroupedReferences;
        else
        {
          var bibliographyGrouping = GroupingsParent as BibliographyGrouping;

          switch (bibliographyGrouping.GroupingType)
          {
            case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
              icon = Properties.Resources.Person;
              break;
            case BibliographyGroupingType.Caption:
              icon = Properties.Resources.RectangularTextSelection;
              break;
            case BibliographyGroupingType.Categories:
              icon = Properties.Resources.Category;
              break;
            case BibliographyGroupingType.ReferenceTypes:
            case BibliographyGroupingType.CustomField1:
            case BibliographyGroupingType.CustomField2:
            case BibliographyGroupingType.CustomField3:
            case BibliographyGroupingType.CustomField4:
            case BibliographyGroupingType.CustomField5:
            case BibliographyGroupingType.CustomField6:
            case BibliographyGroupingType.CustomField7:
            case BibliographyGroupingType.CustomField8:
            case BibliographyGroupingType.CustomField9:
            case BibliographyGroupingType.CreatedBy:
            case BibliographyGroupingType.ModifiedBy:
            case BibliographyGroupingType.YearResolved:
              icon = Properties.Resources.Reference;
              break;
            case BibliographyGroupingType.Groups:
              icon = Properties.Resources.Group;
              break;
            case BibliographyGroupingType.Keywords:
              icon = Properties.Resources.Keyword;
              break;
            case BibliographyGroupingType.Periodical:
              icon = Properties.Resources.Periodical;
              break;
            case BibliographyGroupingType.Publishers:
              icon = Properties.Resources.Publisher;
              break;
            case BibliographyGroupingType.SavedSearches:
              icon = Properties.Resources.SavedSearchExpand;
              break;
            case BibliographyGroupingType.SeriesTitle:
              icon = Properties.Resources.SeriesTitle;
              break;
            case BibliographyGroupingType.Tasks:
              icon = Properties.Resources.Workspace_Tasks;
              break;
            default:
              throw new NotImplementedException();
          }
        }
        return icon;
      }
    }

    public bool IsUngroupedReferencesEditor { get; private set; }

    /// <summary>
    /// Setting it recolors the background with the project's color-scheme selection color, or sets
    /// Color.Empty when cleared; OnPaint reads the same field to choose the text brush.
    /// </summary>
    public bool Selected
    {
      get { return _selected; }
      set
      {
        _selected = value;
        BackColor = value ? Drawing.KnownColors.GetColor(Project.ProjectSettings.ColorScheme.GetKnownColorIdentifier(Drawing.ColorSchemeMember.Selection)) : Color.Empty;
      }
    }

    /// <summary>
    /// A typographic format built on first use and shared by all instances. EllipsisCharacter
    /// trimming ends text that overflows its rectangle with an ellipsis. MeasureTrailingSpaces
    /// makes MeasureString count trailing spaces, which the piece-by-piece layout in
    /// DrawFormattedString and the label-then-value layout in OnPaint rely on to leave a gap
    /// between pieces.
    /// </summary>
    static StringFormat StringFormat
    {
      get
      {
        return LazyInitializer.EnsureInitialized(ref _stringFormat, () =>
        {
          StringFormat stringFormat = StringFormat.GenericTypographic;
          stringFormat.Trimming = StringTrimming.EllipsisCharacter;
          stringFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
          return stringFormat;
        });
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Draws text into rect with a default font chosen by the Bold and Strikeout flags of
    /// fontStyle; other flags have no effect. Only the first &lt;i&gt;...&lt;/i&gt; pair is
    /// honored. The text before it is drawn normally, the part inside is drawn in the matching
    /// italic font just right of the measured prefix, and the rest follows the italic part. It
    /// returns rect unchanged.
    /// </summary>
    RectangleF DrawFormattedString(Graphics g, string text, RectangleF rect, Brush brush, FontStyle fontStyle)
    {
      // we use italic if a term in the string is surrounded with <i> </i>
      Font font;
      Font italicFont;

      // Four font pairs cover bold or regular, each with or without strikeout, so the italic span
      // keeps the weight and strikeout of the surrounding text.
      if (fontStyle.HasFlag(FontStyle.Bold))
      {
        if (fontStyle.HasFlag(FontStyle.Strikeout))
        {
          font = Environment.DefaultFontBoldStrikeOut;
          italicFont = Environment.DefaultFontBoldItalicStrikeOut;
        }
        else
        {
          font = Environment.DefaultFontBold;
          italicFont = Environment.DefaultFontBoldItalic;
        }
      }
      else
      {
        if (fontStyle.HasFlag(FontStyle.Strikeout))
        {
          font = Environment.DefaultFontStrikeOut;
          italicFont = Environment.DefaultFontItalicStrikeOut;
        }
        else
        {
          font = Environment.DefaultFont;
          italicFont = Environment.DefaultFontItalic;
        }
      }

      var i = text.IndexOf(@"<i>");
      var j = text.IndexOf(@"</i>");
      // Plain drawing happens when there is no opening tag, or when the closing tag is missing
      // (IndexOf gives -1) or comes before the opening tag; in those cases any tags are drawn
      // literally.
      if (i == -1 || j < i)
      {
        g.DrawString(text, font, brush, rect, StringFormat);
      }
      else
      {
        // For "Keyword <i>foo</i> bar", i is 8 and j is 14, so the pieces are "Keyword ", then
        // Substring(11, 3) = "foo", then Substring(18) = " bar". The prefix is measured with one
        // extra space so the italic piece starts after a gap.
        var str = text.Substring(0, i);

        SizeF boundSize = g.MeasureString(str + @" ", font, rect.Location, StringFormat);
        g.DrawString(str, font, brush, rect, StringFormat);

        str = text.Substring(i + 3, j - i - 3);
        // The italic rectangle is shifted right by the prefix width and narrowed by the same
        // amount, so its ellipsis trimming still ends at the original right edge.
        RectangleF boundingRect = new RectangleF(rect.Left + boundSize.Width, rect.Top, rect.Width - boundSize.Width, rect.Height);
        SizeF italicBoundSize = g.MeasureString(str + @" ", italicFont, boundingRect.Size, StringFormat);
        g.DrawString(str, italicFont, brush, boundingRect, StringFormat);

        str = text.Substring(j + 4);
        // A closing tag at the very end leaves nothing to draw, so the third call is skipped;
        // otherwise the suffix starts after both measured widths.
        if (string.IsNullOrEmpty(str) == false)
        {
          RectangleF boundingRect2 = new RectangleF(rect.Left + boundSize.Width + italicBoundSize.Width, rect.Top, rect.Width - boundSize.Width - italicBoundSize.Width, rect.Height);
          g.DrawString(str, font, brush, boundingRect2, StringFormat);
        }
      }
      return rect;
    }

    /// <summary>
    /// Returns the localized text for references that have no value for the given grouping type. It
    /// serves both as the Description outside All mode and as the label of the empty-references
    /// line in OnPaint. Types without such a text, Caption, ReferenceTypes and SavedSearches among
    /// them, get an empty string instead of an exception.
    /// </summary>
    public static string GetAutoTextForEmptyReferences(BibliographyGroupingType groupingType)
    {
      string autoText;
      switch (groupingType)
      {
        case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
          autoText = ControlTexts.BibliographyGroupingEditor_PersonAll_None;
          break;
        case BibliographyGroupingType.Categories:
          autoText = ControlTexts.BibliographyGroupingEditor_CategoryAll_None;
          break;
        case BibliographyGroupingType.CreatedBy:
          autoText = ControlTexts.BibliographyGroupingEditor_CreatedByAll_None;
          break;
        case BibliographyGroupingType.CustomField1:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField1All_None;
          break;
        case BibliographyGroupingType.CustomField2:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField2All_None;
          break;
        case BibliographyGroupingType.CustomField3:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField3All_None;
          break;
        case BibliographyGroupingType.CustomField4:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField4All_None;
          break;
        case BibliographyGroupingType.CustomField5:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField5All_None;
          break;
        case BibliographyGroupingType.CustomField6:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField6All_None;
          break;
        case BibliographyGroupingType.CustomField7:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField7All_None;
          break;
        case BibliographyGroupingType.CustomField8:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField8All_None;
          break;
        case BibliographyGroupingType.CustomField9:
          autoText = ControlTexts.BibliographyGroupingEditor_CustomField9All_None;
          break;
        case BibliographyGroupingType.Groups:
          autoText = ControlTexts.BibliographyGroupingEditor_GroupAll_None;
          break;
        case BibliographyGroupingType.Keywords:
          autoText = ControlTexts.BibliographyGroupingEditor_KeywordAll_None;
          break;
        case BibliographyGroupingType.ModifiedBy:
          autoText = ControlTexts.BibliographyGroupingEditor_ModifiedByAll_None;
          break;
        case BibliographyGroupingType.Periodical:
          autoText = ControlTexts.BibliographyGroupingEditor_PeriodicalAll_None;
          break;
        case BibliographyGroupingType.Publishers:
          autoText = ControlTexts.BibliographyGroupingEditor_PublisherAll_None;
          break;
        case BibliographyGroupingType.SeriesTitle:
          autoText = ControlTexts.BibliographyGroupingEditor_SeriesTitleAll_None;
          break;
        case BibliographyGroupingType.Tasks:
          autoText = ControlTexts.BibliographyGroupingEditor_TaskAll_None;
          break;
        case BibliographyGroupingType.YearResolved:
          autoText = ControlTexts.BibliographyGroupingEditor_YearResolvedAll_None;
          break;
        default:
          autoText = string.Empty;
          break;
      }
      return autoText;
    }

    /// <summary>
    /// Paints up to three text rows right of a 25-unit icon margin, each 17 units below the
    /// previous and all scaled by Control2, then the icon. The caption row is always drawn, the
    /// description row only for the ungrouped editor or a grouping in All mode, and the
    /// empty-references row only for a grouping that can have empty references.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {

      Brush foregroundBrush;
      // Enabled and selected text is white, except on the Yellow color scheme where it is black;
      // unselected text is black and disabled text dark gray.
      if (Enabled)
        foregroundBrush = _selected ? (Project.ProjectSettings.ColorScheme == Drawing.ColorSchemes.Yellow ? Brushes.Black : Brushes.White) : Brushes.Black;
      else
        foregroundBrush = Drawing.KnownBrushes.DarkDarkGray;

      BibliographyGrouping bibliographyGrouping = GroupingsParent as BibliographyGrouping;
      // Suppressed entries are still drawn, but their caption and description get a strikeout
      // font.
      bool suppress = IsUngroupedReferencesEditor ? GroupingsParent.UngroupedReferencesSettings.Suppress : bibliographyGrouping.Suppress;


      // the bold rect with the icon
      var fontStyle = FontStyle.Bold;
      if (suppress) fontStyle |= FontStyle.Strikeout;

      // The caption rectangle starts at x 25 and y 5 and spans the rest of the width, so a long
      // caption is cut with an ellipsis.
      var boldRect = new Rectangle(Control2.ScaleX(25), Control2.ScaleY(5), Width - Control2.ScaleX(25), Control2.ScaleY(17));
      var boldRectLocation = new PointF(boldRect.X, boldRect.Y);
      DrawFormattedString(e.Graphics, Caption, boldRect, foregroundBrush, fontStyle);

      if (IsUngroupedReferencesEditor || bibliographyGrouping.GroupingMode == BibliographyGroupingMode.All)
      {
        fontStyle = FontStyle.Regular;
        if (suppress) fontStyle |= FontStyle.Strikeout;

        // The description row keeps the caption rectangle's size and moves down 17 units.
        boldRect = new Rectangle(boldRect.X, boldRect.Y + Control2.ScaleY(17), boldRect.Width, boldRect.Height);
        boldRectLocation = new PointF(boldRect.X, boldRect.Y);
        DrawFormattedString(e.Graphics, Description, boldRect, foregroundBrush, fontStyle);
      }

      // The ungrouped editor and groupings without empty references clear _emptyReferencesRect and
      // draw no third line.
      if (IsUngroupedReferencesEditor || bibliographyGrouping.CanHaveEmptyReferences == false)
      {
        _emptyReferencesRect = RectangleF.Empty;
      }
      else
      {
        fontStyle = FontStyle.Regular;
        var settings = ((BibliographyGrouping)GroupingsParent).EmptyReferencesSettings;

        // The row goes 17 units below the last drawn row. In unscaled units that is y 39 after a
        // description row at 22, or y 22 when no description was drawn and the last row was the
        // caption at 5.
        boldRectLocation = new PointF(boldRect.X, boldRectLocation.Y + Control2.ScaleY(17));

        // The label is drawn at a point, not inside a rectangle, so it is not trimmed; its
        // measured width, including the trailing space of ": ", moves the value to its right.
        var s = GetAutoTextForEmptyReferences(bibliographyGrouping.GroupingType);
        s += @": ";
        e.Graphics.DrawString(s, Environment.DefaultFont, foregroundBrush, boldRectLocation, StringFormat);
        var sz = e.Graphics.MeasureString(s, Environment.DefaultFont, boldRectLocation, StringFormat);
        boldRectLocation = new PointF(boldRectLocation.X + sz.Width, boldRectLocation.Y);

        // A suppressed empty-references group shows only a struck-out Suppressed text, with no
        // caption or position.
        if (settings.Suppress)
        {
          e.Graphics.DrawString(ControlTexts.BibliographyGroupingEditor_Suppressed, Environment.DefaultFontStrikeOut, foregroundBrush, boldRectLocation, StringFormat);
        }
        else
        {
          // Auto captions show the generated text in quotes. Manual captions show the stored
          // caption in quotes, passed through Truncate(25, true), or the unquoted NoCaption
          // placeholder when it is empty. The position's enum name follows after a comma.
          switch (bibliographyGrouping.EmptyReferencesSettings.CaptionType)
          {
            case BibliographyGroupingCaptionType.Auto:
              s = @"""" + EmptyReferencesSettings.GetAutoText(bibliographyGrouping.GroupingType) + @"""";
              break;
            case BibliographyGroupingCaptionType.Manual:
              s = string.IsNullOrEmpty(bibliographyGrouping.EmptyReferencesSettings.Caption) ? ControlTexts.BibliographyGrouping_NoCaption : @"""" + bibliographyGrouping.EmptyReferencesSettings.Caption.Truncate(25, true) + @"""";
              break;
          }
          s += @", " + bibliographyGrouping.EmptyReferencesSettings.Position.GetEnumName();

          e.Graphics.DrawString(s, Environment.DefaultFont, foregroundBrush, boldRectLocation, StringFormat);

        }
      }

      // The icon is drawn after the text at a fixed scaled offset inside the left margin;
      // base.OnPaint runs last, so Paint handlers draw on top of everything here.
      if (Icon != null)
        e.Graphics.DrawImage(Icon.ScaleBitmap(), new PointF(Control2.ScaleX(3), Control2.ScaleY(6)));

      base.OnPaint(e);
    }

    /// <summary>
    /// Disposes the designer container if one exists, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the designer name and a default size of 519 by 40; no child controls or components are
    /// created here, so components stays null.
    /// </summary>
    private void InitializeComponent()
    {
      this.Name = "BibliographyGroupingEditor";
      this.Size = new System.Drawing.Size(519, 40);
    }

    #endregion
  }
}

/*
 * Writes knowledge items and reference lists into an Aspose.Words document through a
 * DocumentBuilder, following the options of a KnowledgeItemComposition. Each item is written in
 * order: core statement, then body text or linked file (image field, embedded image or hyperlink),
 * caption, reference anchor and metadata lines, with paragraph breaks and formatting resets
 * between items. Item references are not formatted here: an empty run is left in the body text or
 * in a new footnote and registered as a placeholder entry on the composition. InsertReferences
 * instead builds a CitationManager over the references and lets AsposeWordsPublication write the
 * bibliography.
 */
using Aspose.Words;
using Aspose.Words.Lists;
using Aspose.Words.Replacing;
using Aspose.Words.Saving;
using Aspose.Words.Tables;

using PDFNet = pdftron.PDF;
using PDFNetFilter = pdftron.Filters.Filter;

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

using MWord = Microsoft.Office.Interop.Word;

namespace ZenlaNia.Citavi.Composition;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class CompositionUtility
{
  #region Properties

  /// <summary>
  /// Returns A4 (ISO) or Letter (USA) depending on the current culture and regional setting.
  /// </summary>
  public static PaperSize DefaultPaperSize
  {
    get
    {
      // Decided by the current region's measurement system, so the same machine always gets the
      // same answer until its regional settings change.
      if (System.Globalization.RegionInfo.CurrentRegion.IsMetric)
        return PaperSize.A4;
      else
        return PaperSize.Letter;
    }
  }

  #endregion

  #region Methods

  /// <summary>
  /// Calculates the ImageSize to a given payload height and width
  /// </summary>
  internal static void CalculateImageSize(string imagePath, double containerHeight, double containerWidth, out double targetHeight, out double targetWidth)
  {
    // The image is loaded only to read its pixel size and is disposed before the method returns.
    using (var inImage = Image.FromFile(imagePath))
    {
      // Both outputs start as the rounded container size, so an image larger than the box keeps
      // one side at the full container length.
      targetHeight = Math.Round(containerHeight, 2);
      targetWidth  = Math.Round(containerWidth, 2);

      var fitHeight = ConvertUtil.PixelToPoint(inImage.Height);
      var fitWidth  = ConvertUtil.PixelToPoint(inImage.Width);

      // An image smaller than the box in both directions keeps its natural size and is never
      // enlarged. Equality in either direction falls through to scaling, which gives the same size
      // in that case.
      if (fitHeight < targetHeight && fitWidth < targetWidth)
      {
        targetHeight = Math.Round(fitHeight, 2);
        targetWidth  = Math.Round(fitWidth, 2);
      }
      else
      {
        // heightOffset is really the width ratio and widthOffset the height ratio. The side with
        // the larger ratio stays at container length and the other side shrinks. Example: box
        // 300x300, image 600x300 pt: ratios 2 and 1, so height becomes 300*(1/2)=150 and width
        // stays 300, keeping 2:1.
        var heightOffset = fitWidth / targetWidth;
        var widthOffset = fitHeight / targetHeight;

        if (heightOffset > widthOffset)
          targetHeight = Math.Round(targetHeight * (widthOffset / heightOffset), 2);
        else
          targetWidth = Math.Round(targetWidth * (heightOffset / widthOffset), 2);

      }
    }
  }

  /// <summary>
  /// Wraps the single item in a list so the one-item case follows the same rendering path,
  /// including the rule that the last item gets no trailing separator.
  /// </summary>
  internal static void InsertKnowledgeItem(this DocumentBuilder builder, KnowledgeItem knowledgeItem, KnowledgeItemComposition composition)
  {
    InsertKnowledgeItems(builder, new List<KnowledgeItem>() { knowledgeItem }, composition);
  }
  internal static void InsertKnowledgeItems(this DocumentBuilder builder, IEnumerable<KnowledgeItem> knowledgeItems, KnowledgeItemComposition composition)
  {
    // Null or empty input writes nothing and leaves the builder untouched.
    if (knowledgeItems == null || !knowledgeItems.Any())
      return;

    // The style comes from the first item's project and stays null under OmitReference. Every call
    // to InsertKnowledgeItemReference below checks the same setting first, so the null is never
    // dereferenced there.
    var citationStyle = composition.ReferenceHandling == KnowledgeItemCompositionReferenceHandling.OmitReference ? null : knowledgeItems.First().Project.ProjectUserSettings.CitationStyle;
    // Items are read by position so the next item can be checked for being a subheading when the
    // separator is written.
    var count = knowledgeItems.Count();
    for (var i = 0; i < count; i++)
    {
      var knowledgeItem = knowledgeItems.ElementAt(i);
      // Highlight items are skipped entirely, with no separator, so the spacing rule sees only the
      // remaining neighbours.
      if (knowledgeItem.QuotationType == QuotationType.Highlight)
        continue;

      switch (knowledgeItem.KnowledgeItemType)
      {
        case KnowledgeItemType.File:
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement))
          {
            if (composition.CoreStatementStyle != null)
              builder.ParagraphFormat.Style = composition.CoreStatementStyle;

            // The builder's formatting is cleared right after the core statement so its style does
            // not carry into the file content below.
            builder.Writeln(knowledgeItem.ToString());
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
          }
          // The file content is written only if some visible row is not the core statement. This
          // is the same test used for text items below.
          if (composition.Rows.Where(row => row.Visible).Any(item => item.Property != KnowledgeItemPropertyDescriptor.CoreStatement))
          {
            switch (knowledgeItem.Address.LinkedResourceType)
            {
              case LinkedResourceType.RemoteUri:
                // Remote addresses are never downloaded or embedded; they only become a hyperlink
                // to the resolved absolute URI.
                builder.InsertHyperlink((string)knowledgeItem.Address, knowledgeItem.Address.Resolve().ToString(UriFormatStyle.Absolute), false);
                break;

              case LinkedResourceType.AttachmentFile:
              case LinkedResourceType.AttachmentRemote:
              case LinkedResourceType.AbsoluteFileUri:
              case LinkedResourceType.RelativeFileUri:
                var fileInfo = knowledgeItem.Address.Resolve().GetFileInfo();
                // Only existing local files can be shown as images. A missing file falls back to a
                // hyperlink, and other resource types insert nothing here.
                if (fileInfo != null && fileInfo.Exists)
                  switch (fileInfo.Extension.ToLowerInvariant())
                  {
                    case ".bmp":
                    case ".gif":
                    case ".jpg":
                    case ".png":
                    case ".emf":
                    case ".wmf":
                    case ".jpeg":
                      // EmbedImage and ResampleImage pick one of three modes: a linked picture
                      // field, a resampled thumbnail, or the original image scaled to fit a
                      // 300x300 pt box.
                      if (!composition.EmbedImage)
                      {
                        try
                        {
                          // Backslashes are doubled because Word field codes treat a single
                          // backslash as an escape. The \d switch keeps the picture data out of
                          // the document, so it shows only while the file stays at that path.
                          var imageLink = String.Format("INCLUDEPICTURE \"{0}\" \\* MERGEFORMAT \\d", fileInfo.FullName.Replace(@"\", @"\\"));
                          builder.InsertField(imageLink);

                          Telemetry.TrackTrace("InsertKnowledgeItem > Image > Link", SeverityLevel.Verbose, ("KnowledgeItem", knowledgeItem.CoreStatement), ("Image", fileInfo.FullName), ("Field code", imageLink));
                        }
                        catch (Exception ex)
                        {
                          // Image failures are logged and swallowed, so one bad file does not stop
                          // the remaining items from being written.
                          Telemetry.TrackException(ex);
                        }
                      }
                      else if (composition.EmbedImage && composition.ResampleImage)
                      {
                        try
                        {
                          // The 300 pt target is converted to a pixel count for the thumbnail
                          // size.
                          var desiredResolution = (int)ConvertUtil.PointToPixel(300);
                          builder.InsertThumbnail(fileInfo.FullName, desiredResolution);
                        }
                        catch (Exception ex)
                        {
                          Telemetry.TrackException(ex);
                        }
                      }
                      else if (composition.EmbedImage && !composition.ResampleImage)
                      {
                        try
                        {
                          var containerWidth = 300;
                          var containerHeight = 300;
                          // The file is measured twice, once here to fit it into the 300x300 pt
                          // box and again when the builder inserts it.
                          CalculateImageSize(fileInfo.FullName, containerHeight, containerWidth, out double calculatedHeight, out double calculatedWidth);
                          builder.InsertImage(fileInfo.FullName, calculatedWidth, calculatedHeight);

                          Telemetry.TrackTrace(new GarretraTraceTelemetry
                          {
                            Message = "InsertKnowledgeItem > Image > Embed",
                            SeverityLevel = SeverityLevel.Verbose,
                            Properties =
                            {
                              {"KnowledgeItem", knowledgeItem?.CoreStatement.ToStringSafe()},
                              {"Image", fileInfo.FullName},
                              {"Inserted Width", calculatedWidth.ToString()},
                              {"Inserted Height", calculatedHeight.ToString()},
                            }
                          });
                        }
                        catch (Exception ex)
                        {
                          Telemetry.TrackException(ex);
                        }
                      }

                      // The image paragraph is ended whichever mode ran, including when the insert
                      // failed.
                      builder.Writeln();
                      break;

                    // Any extension not in the image list is linked, not embedded.
                    default:
                      builder.InsertHyperlink((string)knowledgeItem.Address, knowledgeItem.Address.Resolve().ToString(UriFormatStyle.Absolute), false);
                      builder.Writeln();
                      break;
                  }
                else
                {
                  builder.InsertHyperlink((string)knowledgeItem.Address, knowledgeItem.Address.Resolve().ToString(UriFormatStyle.Absolute), false);
                  builder.Writeln();
                }
                break;
            }

            // The caption starts in its own paragraph, and its text is left open so a page range
            // or citation can follow on the same line.
            if (!string.IsNullOrEmpty(knowledgeItem.ImageDescription))
            {
              builder.Writeln();
              builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Caption;
              builder.Write(knowledgeItem.ImageDescription);
            }

            if (knowledgeItem.Reference != null && composition.ReferenceHandling != KnowledgeItemCompositionReferenceHandling.OmitReference)
              InsertKnowledgeItemReference(knowledgeItem, builder, composition, citationStyle);
          }

          break;

        // Subheadings use Write, not Writeln. The separator at the end of the loop ends their
        // paragraph, and it also resets the style to Normal for the next item.
        case KnowledgeItemType.Subheading:
          if (composition.SubheadingStyle != null)
            builder.ParagraphFormat.Style = composition.SubheadingStyle;

          builder.Write(knowledgeItem.ToString());
          break;

        default:
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement))
          {
            if (composition.CoreStatementStyle != null)
              builder.ParagraphFormat.Style = composition.CoreStatementStyle;

            builder.Writeln(knowledgeItem.ToString());
            // Resetting to Normal here keeps the core statement style off the RTF body text that
            // follows.
            builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
          }
          if (composition.Rows.Where(row => row.Visible).Any(item => item.Property != KnowledgeItemPropertyDescriptor.CoreStatement))
          {
            builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;

            // The item's rich text is inserted with its own formatting. Clearing the font
            // afterwards stops that formatting from reaching the reference and metadata lines.
            builder.InsertRtf(knowledgeItem.TextRtf);
            builder.Font.ClearFormatting();

            if (knowledgeItem.Reference != null && composition.ReferenceHandling != KnowledgeItemCompositionReferenceHandling.OmitReference)
              InsertKnowledgeItemReference(knowledgeItem, builder, composition, citationStyle);
          }
          break;
      }

      // Metadata lines are added only for text and file items. Subheadings and other types get
      // none.
      switch (knowledgeItem.KnowledgeItemType)
      {
        case KnowledgeItemType.Text:
        case KnowledgeItemType.File:

          // Categories, keywords and groups print only when visible and not empty. Modifier text
          // prints whenever its row is visible. Each line starts a new paragraph in Normal style
          // with cleared formatting.
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.Categories) && knowledgeItem.Categories.Any())
          {
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
            builder.Write(KnowledgeItemPropertyDescriptor.Categories.GetNameLocalized(false) + ": " + knowledgeItem.Categories.ToString("; "));
          }
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.Keywords) && knowledgeItem.Keywords.Any())
          {
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
            builder.Write(KnowledgeItemPropertyDescriptor.Keywords.GetNameLocalized(false) + ": " + knowledgeItem.Keywords.ToString("; "));
          }
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.Groups) && knowledgeItem.Groups.Any())
          {
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
            builder.Write(KnowledgeItemPropertyDescriptor.Groups.GetNameLocalized(false) + ": " + knowledgeItem.Groups.ToString("; "));
          }
          if (composition.IsRowVisible(KnowledgeItemPropertyDescriptor.ModifiedBy))
          {
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
            builder.Write(KnowledgeItemPropertyDescriptor.ModifiedBy.GetNameLocalized(true) + ": " + knowledgeItem.GetModificationText());
          }
          break;
      }

      // Separators go only between items, so the last item leaves the builder right after its own
      // content.
      if (i < count - 1)
      {
        // When core statements are hidden and neither this nor the next item is a subheading, one
        // extra empty paragraph is added to keep body texts visibly apart.
        if (!composition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement) &&
            knowledgeItem.KnowledgeItemType != KnowledgeItemType.Subheading &&
            knowledgeItems.ElementAt(i + 1).KnowledgeItemType != KnowledgeItemType.Subheading)
        {
          builder.Writeln();
          builder.ParagraphFormat.ClearFormatting();
        }

        builder.Writeln();
        builder.Font.ClearFormatting();
        builder.ParagraphFormat.ClearFormatting();
        builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
      }
    }
  }

  /// <summary>
  /// The handling setting is checked before the citation style. The style's citation system is only
  /// consulted for handling values not listed here, where footnote-based systems give footnotes and
  /// all others give in-text anchors.
  /// </summary>
  private static void InsertKnowledgeItemReference(KnowledgeItem knowledgeItem, DocumentBuilder builder, KnowledgeItemComposition composition, CitationStyle citationStyle, string overridingPlaceholder = null)
  {
    switch (composition.ReferenceHandling)
    {
      case KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes:
        Telemetry.TrackTrace("Calling InsertKnowledgeItemReferenceAsFootnote", SeverityLevel.Verbose, ("KnowledgeItemCompositionReferenceHandling", composition.ReferenceHandling.ToStringSafe()));
        InsertKnowledgeItemReferenceAsFootnote(knowledgeItem, builder, composition, overridingPlaceholder);
        break;
      case KnowledgeItemCompositionReferenceHandling.FullFormatWithInTextCitations:
      case KnowledgeItemCompositionReferenceHandling.InsertPageRange:
      case KnowledgeItemCompositionReferenceHandling.InsertShortTitle:
        Telemetry.TrackTrace("Calling InsertKnowledgeItemReferenceInText", SeverityLevel.Verbose, ("KnowledgeItemCompositionReferenceHandling", composition.ReferenceHandling.ToStringSafe()));
        InsertKnowledgeItemReferenceInText(knowledgeItem, builder, composition, overridingPlaceholder);
        break;
      default:
        switch (citationStyle.CitationSystem)
        {
          case BackOffice.CitationSystem.FootnoteCitation:
          case BackOffice.CitationSystem.FootnoteCitationKey:
          case BackOffice.CitationSystem.FootnoteFullCitation:
            Telemetry.TrackTrace("Calling InsertKnowledgeItemReferenceAsFootnote", SeverityLevel.Verbose, ("KnowledgeItemCompositionReferenceHandling", composition.ReferenceHandling.ToStringSafe()), ("CitationSystem", citationStyle.CitationSystem.ToStringSafe()));
            InsertKnowledgeItemReferenceAsFootnote(knowledgeItem, builder, composition, overridingPlaceholder);
            break;
          default:
            Telemetry.TrackTrace("Calling InsertKnowledgeItemReferenceInText", SeverityLevel.Verbose, ("KnowledgeItemCompositionReferenceHandling", composition.ReferenceHandling.ToStringSafe()), ("CitationSystem", citationStyle.CitationSystem.ToStringSafe()));
            InsertKnowledgeItemReferenceInText(knowledgeItem, builder, composition, overridingPlaceholder);
            break;
        }
        break;
    }
  }
  /// <summary>
  /// Page range and short title are written as plain text right away. Every other handling leaves
  /// an empty placeholder run to be filled through the composition's entry list.
  /// </summary>
  private static void InsertKnowledgeItemReferenceInText(KnowledgeItem knowledgeItem, DocumentBuilder builder, KnowledgeItemComposition composition, string overridingPlaceholder = null)
  {
    switch (composition.ReferenceHandling)
    {
      case KnowledgeItemCompositionReferenceHandling.InsertPageRange:
        if (knowledgeItem.Reference != null)
        {
          var pageRange = knowledgeItem.PageRange;
          // No leading space only for a file item without a caption, because the builder then
          // starts a new paragraph after the image or link. Otherwise the range follows text on
          // the same line.
          var space = knowledgeItem.KnowledgeItemType == KnowledgeItemType.File ? string.IsNullOrEmpty(knowledgeItem.ImageDescription) ? string.Empty : @" " : @" ";
          // Nothing is written when the start page renders as empty text.
          if (!String.IsNullOrEmpty(pageRange.StartPage.ToString()))
          {
            string prefix = String.Empty;
            switch (knowledgeItem.PageRange.NumberingType)
            {
              case NumberingType.TwoColumn:
                prefix = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Column;
                break;
              case NumberingType.Margin:
                prefix = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Margin;
                break;
              case NumberingType.NonNumericalValue:
                prefix = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Other;
                break;
              case NumberingType.Paragraph:
                prefix = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Paragraph;
                break;
              default:
                prefix = Resources.Strings.NumberingTypeSmartRepeaterRowCaption_Page;
                break;
            }

            // Non-numerical ranges are written bare, e.g. " (" + range + ")". Other numbering
            // types get their localized caption in front, e.g. " (" + page caption + range + ")".
            if (knowledgeItem.PageRange.NumberingType == NumberingType.NonNumericalValue)
              builder.Write(string.Format("{0}({1})", space, pageRange));
            else
              builder.Write(string.Format("{0}({1}{2})", space, prefix, pageRange));
          }
        }
        break;

      case KnowledgeItemCompositionReferenceHandling.InsertShortTitle:
        if (knowledgeItem.Reference != null)
        {
          builder.Write(" " + knowledgeItem.Reference.ToString());
        }
        break;

      default:
        // The optional space is applied to text items only.
        if (knowledgeItem.Project.ProjectUserSettings.CitationStyle.IsSpaceBeforeCitationRequired && knowledgeItem.KnowledgeItemType == KnowledgeItemType.Text)
          builder.Write(" ");

        // An empty run is appended to the current paragraph as an anchor. The placeholder entry
        // records it together with the builder, the item and the BodyText story type.
        var run = new Run(builder.Document);
        builder.CurrentParagraph.Runs.Add(run);

        var placeholder = new AsposeWordsPlaceholderEntry(builder, run, knowledgeItem, StoryRangeType.BodyText);
        composition.AsposeWordsPlaceholderEntries.Add(placeholder);
        break;
    }
  }
  private static void InsertKnowledgeItemReferenceAsFootnote(KnowledgeItem knowledgeItem, DocumentBuilder builder, KnowledgeItemComposition composition, string overridingPlaceholder = null)
  {
    // The footnote is created with a single space, and the anchor run goes into its first
    // paragraph. The entry is marked with the Footnote story type so it is told apart from body
    // anchors.
    var footnote = builder.InsertFootnote(FootnoteType.Footnote, " ");
    var run = new Run(builder.Document);

    footnote.Paragraphs[0].Runs.Add(run);

    var placeholder = new AsposeWordsPlaceholderEntry(builder, run, knowledgeItem, StoryRangeType.Footnote);
    composition.AsposeWordsPlaceholderEntries.Add(placeholder);
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  public static void InsertReference(this DocumentBuilder builder, Reference reference)
  {
    // Grouping is not suppressed for a single reference, and the project's own citation style is
    // used.
    InsertReferences(builder, new List<Reference>() { reference }, suppressGrouping: false);
  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  public static void InsertReferences(this DocumentBuilder builder, IEnumerable<Reference> references, CitationStyle citationStyle = null, BibliographyGroupingSet groupingSet = null, ReferenceCompositionSortOption sortOption = ReferenceCompositionSortOption.Custom, bool suppressGrouping = false)
  {
    if (references == null || !references.Any())
      return;

    // The engine and, unless one is passed, the citation style come from the first reference's
    // project. References from several projects are therefore formatted with that first project's
    // settings.
    var engine = references.First().Project.Engine;

    citationStyle = citationStyle ?? references.First().Project.ProjectUserSettings.CitationStyle;

    var manager = new CitationManager(engine, citationStyle, references.Cast<Reference>());
    manager.GroupingSet = groupingSet;
    manager.SuppressGrouping = suppressGrouping;

    // Only OrderOfAppearance sorts by the citation style. Every other option, including the Custom
    // default, sorts by grouping.
    if (sortOption == ReferenceCompositionSortOption.OrderOfAppearance)
      manager.BibliographyCitations.Sort(citationStyle, null);
    else
      manager.BibliographyCitations.SortByGrouping();

    // The bibliography is written at the builder's current position.
    AsposeWordsPublication.ComposeBibliography(builder, manager, false);
  }
  #endregion
}

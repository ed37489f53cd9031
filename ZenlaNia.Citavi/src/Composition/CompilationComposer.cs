/*
 * Composes a compilation of knowledge items into an Aspose.Words document and serves them through
 * the generic composer interface. ComposeDocument takes one of two paths. With an explicit
 * Collection, ComposeCollection writes a single title and the flat item list. Otherwise
 * ComposeByCategory walks categories recursively, starting from the root category or from every
 * top-level project category, and uncategorized items are appended after them.
 * KnowledgeItemComposition is shared state: its placeholder list is prepared first, filled during
 * insertion and formatted at the end, before fields are updated and TOC tab stops trimmed. The
 * root parent survives JSON serialization as text in one of two string fields.
 */
namespace ZenlaNia.Citavi.Composition;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Serialization;
using ZenlaNia.Citavi.Settings;
using Document = Aspose.Words.Document;
using DocumentBuilder = Aspose.Words.DocumentBuilder;
using Paragraph = Aspose.Words.Paragraph;
using StyleIdentifier = Aspose.Words.StyleIdentifier;
using List = Aspose.Words.Lists.List;

/// <summary>
/// Creates the compilation for knowledge items.
/// </summary>
[DataContract]
public sealed class CompilationComposer : CitaviEntityCollectionComposer, IComposer<KnowledgeItem>
{
    /// <summary>
    /// Backing field for KnowledgeItemComposition; it may stay null until the property getter first
    /// creates it.
    /// </summary>
    [DataMember]                  private KnowledgeItemComposition _knowledgeItemComposition;
    /// <summary>
    /// Holds the root parent as JSON only when it is a Project; OnDeserialized reads it first and
    /// then clears it.
    /// </summary>
    [DataMember(IsRequired = true)] private string                 _serializedProject;

    /// <summary>
    /// Holds the root parent as JSON when it is not a Project; read by OnDeserialized only if the
    /// project string is null or empty.
    /// </summary>
    [DataMember(IsRequired = true)] private string _serializedCategory;

    /// <summary>
    /// The collection of knowledge items to compose.
    /// </summary>
    [DataMember]
    public IEnumerable<KnowledgeItem> Collection { get; set; }

    /// <summary>
    /// If <see langword="true"/>, compose the contents of empty categories as well.
    /// </summary>
    /// <value>Default is <see langword="false"/>.</value>
    [DataMember]
    public bool IncludeEmptyCategories { get; set; }

    /// <summary>
    /// If <see langword="true"/>, compose knowledge items with no category only and nothing else.
    /// </summary>
    /// <value>Default is <see langword="false"/>.</value>
    [DataMember]
    public bool IncludeKnowledgeItemsWithNoCategoryOnly { get; set; }

    /// <summary>
    /// If <see langword="true"/>, compose the knowledge items of subcategories categories as well.
    /// </summary>
    /// <value>Default is <see langword="false"/>.</value>
    [DataMember]
    public bool IncludeSubcategories { get; set; }

    /// <summary>
    /// Configures how the knowledge item will be composed.
    /// </summary>
    [DataMember]
    public KnowledgeItemComposition KnowledgeItemComposition
    {
        // EnsureInitialized creates a default instance on the first read while the field is null,
        // so assigning null through the setter yields a fresh instance on the next read.
        get => LazyInitializer.EnsureInitialized(ref _knowledgeItemComposition);
        set => _knowledgeItemComposition = value;
    }

    /// <summary>
    /// The root category parent whose categories and knowledge items to compose.
    /// </summary>
    public ICategoryHierarchyParent RootCategoryParent { get; private set; }

    /// <summary>
    /// Used by JSON deserialization, which leaves RootCategoryParent unset until OnDeserialized
    /// rebuilds it.
    /// </summary>
    [JsonConstructor]
    internal CompilationComposer() {  }
    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="rootCategoryParent">Root category or project that acts as parent.</param>
    /// <exception cref="ArgumentNullException"><paramref name="rootCategoryParent"/> is <see langword="null"/>.</exception>
    /// <seealso cref="Collection"/>
    public CompilationComposer(ICategoryHierarchyParent rootCategoryParent) : base(rootCategoryParent.Project.Engine)
    {
        this.RootCategoryParent = rootCategoryParent;
    }

    #region aspose.words
    /// <summary>
    /// Recursive: each call writes one heading, the category's own items, and then optionally
    /// recurses into its children.
    /// </summary>
    private void ComposeByCategory(Category category, DocumentBuilder builder)
    {
        // Returning here also skips every subcategory, because the recursion below is never
        // reached.
        if (!this.IncludeEmptyCategories && !category.HasKnowledgeItems(true)) { return; }
        
        builder.Font.ClearFormatting();
        builder.ParagraphFormat.ClearFormatting();
        // The heading depth comes from the category level, so a category at Level 2 asks for
        // heading level 3.
        builder.ParagraphFormat.StyleIdentifier = RtfUtility.GetHeadingStyleIdentifier(category.Level + 1);
        builder.Writeln(category.Name);
        
        // Resets to Normal after the heading, so the item text does not inherit the heading style.
        builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
        if (category.KnowledgeItems.Any())
        {
            CompositionUtility.InsertKnowledgeItems(builder, category.KnowledgeItems, this.KnowledgeItemComposition);
            // The blank line and the formatting reset keep the next heading from carrying over
            // item formatting.
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            builder.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
        }

        // Without IncludeSubcategories, only the categories passed in by the caller are written.
        if (this.IncludeSubcategories && category.HasChildren)
        {
            foreach (Category subCategory in category.Categories)
            {
                this.ComposeByCategory(subCategory, builder);
            }
        }
    }

    /// <summary>
    /// Used only when Collection is set: one Heading1 title followed by every item, with no
    /// category headings.
    /// </summary>
    private void ComposeCollection(DocumentBuilder builder)
    {
        builder.Font.ClearFormatting();
        builder.ParagraphFormat.ClearFormatting();
        builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Heading1;
        
        if (this.RootCategoryParent is Category category)
        {
            // Compares counts, not members, so a different selection of the same size still gets
            // the plain category name.
            if (category.KnowledgeItems.Count == this.Collection.Count())
            {
                builder.Writeln(category.FullName);
            }
            else
            {
                // Partial selections are titled with the SelectedItemsFrom format around the
                // category's full name.
                builder.Writeln(String.Format(Resources.Strings.SelectedItemsFrom, category.FullName));
            }
        }
        else
        {
            if(this.IncludeKnowledgeItemsWithNoCategoryOnly)
            {
                // Root is not a Category here, so the comparison is made against the project's
                // filtered uncategorized items.
                int knowledgeItemsWithNoCategoryCount = this.RootCategoryParent.Project.KnowledgeItemsWithNoCategoryFiltered.Count;
                if (this.Collection.Count() == knowledgeItemsWithNoCategoryCount)
                {
                    builder.Writeln(Resources.ControlTexts.KnowledgeItemsWithNoCategory);
                }
                else
                {
                    builder.Writeln(String.Format(Resources.Strings.SelectedItemsFrom, Resources.ControlTexts.KnowledgeItemsWithNoCategory));
                }
            }
            else
            {
                // Subheadings are excluded from this count so it can be compared with the selected
                // items.
                int allKnowledgeItemsCount = this.RootCategoryParent.Project.AllKnowledgeItemsFiltered.Count(KnowledgeItemFilter.ExcludeSubheadingsFilter);
                // A non-empty HeaderText takes precedence, and it is always wrapped in
                // SelectedItemsFrom, even when every item is selected.
                if (!string.IsNullOrEmpty(this.HeaderText))
                {
                    builder.Writeln(String.Format(Resources.Strings.SelectedItemsFrom, this.HeaderText));
                }
                else if (this.Collection.Count() == allKnowledgeItemsCount)
                {
                    builder.Writeln(Resources.ControlTexts.AllKnowledgeItems);
                }
                else
                {
                    builder.Writeln(String.Format(Resources.Strings.SelectedItemsFrom, Resources.ControlTexts.AllKnowledgeItems));
                }
            }
        }

        builder.Font.ClearFormatting();
        builder.ParagraphFormat.ClearFormatting();
        builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
        // Collection is inserted in its own enumeration order.
        CompositionUtility.InsertKnowledgeItems(builder, this.Collection, this.KnowledgeItemComposition);
    }
    
    /// <summary>
    /// Creates an Aspose.Words <see cref="Document"/> with the compilation of knowledge items.
    /// </summary>
    /// <seealso cref="IncludeEmptyCategories"/>
    /// <seealso cref="IncludeSubcategories"/>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Document ComposeDocument()
    {
        var showCategoryClassification = this.RootCategoryParent.Project.ProjectUserSettings.ShowCategoryClassification;
        // && binds tighter than ||, so numbering is turned off when the setting is on and an
        // explicit Collection is given, or when the root is a Project and only uncategorized items
        // are wanted.
        if (showCategoryClassification && this.Collection != null || this.RootCategoryParent is Project && this.IncludeKnowledgeItemsWithNoCategoryOnly) { showCategoryClassification = false; }
        
        var document = RtfUtility.CreateOutputDocument(showCategoryClassification);
        var builder = new DocumentBuilder(document);
        // Add a table of contents
        builder.InsertTableOfContents("\\o \"1-3\" \\h \\z");
        builder.Writeln();

        //Set the list start at 1 of next element
        if (this.RootCategoryParent is Category parentCategory && showCategoryClassification && document.Lists[0] is List list)
        {
            // Walks up from the root category so each ancestor's list level starts at that
            // ancestor's Index + 1. For example, Index 2 makes its level start at 3, so numbering
            // matches the category's place in the full tree.
            var currentCategory = parentCategory;
            while (currentCategory != null)
            {
                // Word lists have nine levels (0 to 8), so deeper categories are skipped.
                if(currentCategory.Level > 8) { currentCategory = currentCategory.ParentCategory; continue; }
                list.ListLevels[currentCategory.Level].StartAt = currentCategory.Index + 1;
                currentCategory = currentCategory.ParentCategory;
            }
        }

        // Initialize the required lists with palceholder entries.
        if (this.KnowledgeItemComposition.ReferenceHandling is KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes or KnowledgeItemCompositionReferenceHandling.Endnotes or KnowledgeItemCompositionReferenceHandling.FullFormatWithInTextCitations)
        {
            // A fresh list for each call; the placeholder entries are read after insertion and
            // decide whether the publication is formatted.
            this.KnowledgeItemComposition.AsposeWordsPlaceholderEntries = new();
        }

        if (this.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement))
        {
            // The style is taken from this output document so inserted core statements refer to
            // its own style table.
            this.KnowledgeItemComposition.CoreStatementStyle = document.Styles[StyleIdentifier.Subtitle];
        }

        // Add the knowledge items
        this.KnowledgeItemComposition.SubheadingStyle = document.Styles[StyleIdentifier.Title];
        // With no explicit collection, the output follows the category hierarchy instead of a flat
        // list.
        if (this.Collection == null)
        {
            if (this.RootCategoryParent is Category category)
            {
                this.ComposeByCategory(category, builder);
            }
            else
            {
                if (this.IncludeKnowledgeItemsWithNoCategoryOnly == false)
                {
                    foreach (var topLevelCategory in this.RootCategoryParent.Project.Categories)
                    {
                        this.ComposeByCategory(topLevelCategory, builder);
                    }
                }

                // Uncategorized items come after all category sections, under their own
                // non-heading title.
                if (this.RootCategoryParent.Project.KnowledgeItemsWithNoCategoryFiltered.Any())
                {
                    // A separating blank line is written only when category sections were written
                    // above it.
                    if (this.RootCategoryParent.Project.Categories.Any() && this.IncludeKnowledgeItemsWithNoCategoryOnly == false)
                    {
                        builder.Writeln();
                    }
                    builder.Font.ClearFormatting();
                    builder.ParagraphFormat.ClearFormatting();
                    builder.Font.Bold = true;
                    // The title is 1.5 times the Normal font size, rounded up; for example, 11 pt
                    // gives 16.5, which becomes 17 pt.
                    builder.Font.Size = Math.Ceiling(document.Styles[StyleIdentifier.Normal].Font.Size * 1.5);
                    // With a Normal line spacing of 12, the space after is 36.
                    builder.ParagraphFormat.SpaceAfter = Math.Ceiling(document.Styles[StyleIdentifier.Normal].ParagraphFormat.LineSpacing * 3);
                    builder.ParagraphFormat.KeepTogether = true;
                    builder.ParagraphFormat.KeepWithNext = true;
                    builder.ParagraphFormat.SuppressAutoHyphens = true;

                    builder.Writeln(Resources.ControlTexts.KnowledgeItemsWithNoCategory);
                    builder.Font.ClearFormatting();
                    builder.ParagraphFormat.ClearFormatting();
                    builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
                    
                    CompositionUtility.InsertKnowledgeItems(builder, this.RootCategoryParent.Project.KnowledgeItemsWithNoCategoryFiltered, this.KnowledgeItemComposition);
                }
            }
        }
        else
        {
            this.ComposeCollection(builder);
        }

        // Insert the endnotes if there are any knowledge items with text references.
        if (this.KnowledgeItemComposition.ReferenceHandling is KnowledgeItemCompositionReferenceHandling.FullFormatWithFootnotes or KnowledgeItemCompositionReferenceHandling.Endnotes or KnowledgeItemCompositionReferenceHandling.FullFormatWithInTextCitations)
        {
            // Separates the items from the notes that Format adds.
            builder.Writeln();
            builder.Font.ClearFormatting();
            builder.ParagraphFormat.ClearFormatting();
            // The list is non-null here because the same condition set it at 291.
            if (this.KnowledgeItemComposition.AsposeWordsPlaceholderEntries.Any())
            {
                var publication = new AsposeWordsPublication(this.Engine, this.KnowledgeItemComposition.AsposeWordsPlaceholderEntries, this.RootCategoryParent.Project.ProjectUserSettings.CitationStyle);
                publication.Format();
            }
        }

        // Fills the TOC from the headings written above; it runs after all content, including the
        // formatted notes, so every entry is included.
        document.UpdateFields();

        // Remove the first tab stop from the table of contents entries.
        foreach (Paragraph p in document.GetChildNodes(Aspose.Words.NodeType.Paragraph, isDeep: true))
        {
            switch (p.ParagraphFormat.StyleIdentifier)
            {
                case StyleIdentifier.Toc1:
                case StyleIdentifier.Toc2:
                case StyleIdentifier.Toc3:
                case StyleIdentifier.Toc4:
                case StyleIdentifier.Toc5:
                case StyleIdentifier.Toc6:
                case StyleIdentifier.Toc7:
                case StyleIdentifier.Toc8:
                case StyleIdentifier.Toc9:
                    // Only paragraphs with more than one tab stop lose their first, so each TOC
                    // entry keeps at least one.
                    if (p.ParagraphFormat.TabStops.Count > 1)
                    {
                        p.ParagraphFormat.TabStops.RemoveByIndex(0);
                    }
                    break;
            }
        }
        
        return document;
    }
    #endregion

    #region explicit interface

    /// <summary>
    /// Name of the collected type as a plain string for the non-generic interface.
    /// </summary>
    string IComposer.CollectedTypeName => "KnowledgeItem";
    IEnumerable IComposer.          Collection
    {
        get => (this as IComposer<KnowledgeItem>).Collection;
        // A value that is not an IEnumerable<KnowledgeItem> becomes null through as, which clears
        // Collection and brings back the derived fallback below.
        set => (this as IComposer<KnowledgeItem>).Collection = value as IEnumerable<KnowledgeItem>;
    }


    /// <summary>
    /// Returns the explicit Collection if set; otherwise the root category's items (deep when
    /// IncludeSubcategories is true), or the project's uncategorized or all filtered items.
    /// </summary>
    IEnumerable<KnowledgeItem>  IComposer<KnowledgeItem>.Collection
    {
        get
        {
            if(this.Collection != null)
            {
                return this.Collection;
            }
            else if(this.RootCategoryParent is Category category)
            {
                if(this.IncludeSubcategories == true)
                {
                    return category.GetKnowledgeItemsDeep();
                }
                else
                {
                    return category.KnowledgeItems;
                }
            }
            else
            {
                if(this.IncludeKnowledgeItemsWithNoCategoryOnly == true)
                {
                    return RootCategoryParent.Project.KnowledgeItemsWithNoCategoryFiltered;
                }
                return RootCategoryParent.Project.AllKnowledgeItemsFiltered;
            }
        }
        // Writes the public property, so setting the collection switches ComposeDocument to the
        // flat ComposeCollection path.
        set => this.Collection = value;
    }

    [OnDeserialized]
    private void OnDeserialized(StreamingContext context)
    {
        // A non-empty project string wins; otherwise the root is rebuilt from the category string.
        if (!String.IsNullOrEmpty(this._serializedProject))
        {
            this.RootCategoryParent = CitaviJsonConvert.DeserializeObject<Project>(this._serializedProject);
        }
        else
        {
            this.RootCategoryParent = CitaviJsonConvert.DeserializeObject<Category>(this._serializedCategory);
        }

        // Both strings are cleared after use so the JSON text is not kept alongside the rebuilt
        // objects.
        this._serializedCategory = null;
        this._serializedProject = null;
    }

    [OnSerializing]
    private void OnSerializing(StreamingContext context)
    {
        // Any root that is not a Project is cast to Category and stored in the category field.
        if (this.RootCategoryParent is Project)
        {
            this._serializedProject = CitaviJsonConvert.SerializeObject(((Project)this.RootCategoryParent), CitaviSerializationContextType.ProjectStorage);
        }
        else
        {
            this._serializedCategory = CitaviJsonConvert.SerializeObject(((Category)this.RootCategoryParent), CitaviSerializationContextType.ProjectStorage);
        }
    }
    #endregion
}

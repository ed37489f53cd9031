namespace ZenlaNia.Citavi.Composition;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Aspose.Words;
using Newtonsoft.Json;
using ZenlaNia.Citavi.Citations;

/// <summary>
/// Creates the bibliography for a reference collection.
/// </summary>
[DataContract]
public class BibliographyComposer : ReferenceCollectionComposer
{
    [JsonConstructor]
    internal BibliographyComposer() { }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public BibliographyComposer(CitaviEngine engine) : base(engine) {}

    /// <summary>
    /// Constructor with a collection of Reference objects.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="engine"/> or <paramref name="collection"/> is <see langword="null"/>.</exception>
    public BibliographyComposer(CitaviEngine engine, IEnumerable<Reference> collection) : base(engine, collection) {}
    
    #region aspose.words
    /// <summary>
    /// Creates an Aspose.Words <see cref="Document"/> with the bibliography.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Document ComposeDocument() => ComposeDocument(this);

    /// <summary>
    /// Static so other composers of a reference collection can produce the same bibliography output
    /// from their own settings.
    /// </summary>
    internal static Document ComposeDocument(ReferenceCollectionComposer composer)
    {
        // With no references, an empty plain document is returned at once, so neither the header
        // nor the citation style is ever applied.
        if (composer.Collection == null || !composer.Collection.Any()) { return RtfUtility.CreateDocument(false); }
        
        Document document = RtfUtility.CreateOutputDocument(false);
        DocumentBuilder builder = new(document);
        
        // Add a header
        ReferenceCollectionComposer.InsertHeaderText(composer, builder);
        
        // The collection is first sorted by the composer's sort setting; custom sort then keeps
        // that order instead of re-sorting by the citation style.
        CompositionUtility.InsertReferences(builder,
                                            ReferenceCollectionComposer.Sort(composer),
                                            composer.CitationStyle,
                                            composer.GroupingSet,
                                            sortOption: ReferenceCompositionSortOption.Custom,
                                            suppressGrouping: composer.SuppressGrouping);
        
        return document;
    }
    #endregion

    #region Html
    /// <summary>
    /// Creates a string with the bibliography formatted as a HTML document.
    /// </summary>
    public override string ComposeHtml(HtmlCompositionOptions compositionOptions)
    {
        // Sorting happens before the citation manager is built, so bibliography entries start in
        // the composer's order; the following sort then applies the citation style's own ordering.
        var sortedReferences = ReferenceCollectionComposer.Sort(this);
        var citationManager = new CitationManager(this.Engine, this.CitationStyle, sortedReferences);

        // Sort citations
        citationManager.BibliographyCitations.Sort(this.CitationStyle, null);

        // Add the body
        var htmlPublication = new HtmlPublication
        {
            CitationManager = citationManager,
            CompositionOptions = compositionOptions,
            IncludeHeader = this.IncludeHeader
        };

        return htmlPublication.ComposeBibliography();
    }
    #endregion
}

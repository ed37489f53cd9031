using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Aspose.Words;
using Newtonsoft.Json;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Composition;

/// <summary>
/// Represents a grouped bibliography composer for <see cref="ZenlaNia.Citavi.Composition.Reference"/> collections, allowing the bibliography to be displayed with additional annotations.
/// </summary>
[System.Runtime.Serialization.DataContract]
public class GroupedAnnotatedBibliographyComposer : ReferenceCollectionComposer
{
    #region Variables
    private GroupDescriptorCollection<Reference> _groupDescriptors;
    private BibliographyComposition _bibliographyComposition;
    #endregion //Variables

    #region Constructors
    /// <summary>
    /// Json.NET uses this non-public constructor when deserializing.
    /// </summary>
    [JsonConstructor]
    internal GroupedAnnotatedBibliographyComposer()
    {
    }

    /// <param name="engine"></param>
    public GroupedAnnotatedBibliographyComposer(CitaviEngine engine) : base(engine)
    {
    }

    /// <param name="engine"></param>
    /// <param name="collection"></param>
    public GroupedAnnotatedBibliographyComposer(CitaviEngine engine, IList<Reference> collection) : base(engine, collection)
    {
    }
    #endregion //Cunstructors

    /// <summary>
    /// Gets or sets a <see cref="ZenlaNia.Citavi.Composition.BibliographyComposition"/> used for composing the bibliography.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public BibliographyComposition BibliographyComposition
    {
		// If the field is null, a default instance is created and stored, so this getter never
		// returns null. Setting null makes the next read create a fresh instance.
		get => LazyInitializer.EnsureInitialized(ref _bibliographyComposition);
		set => _bibliographyComposition = value;
    }

    /// <summary>
    /// Gets or sets the collection of Descriptor objects.
    /// </summary>
    [System.Runtime.Serialization.DataMember]
    public GroupDescriptorCollection<Reference> GroupDescriptors
    {
		// As with BibliographyComposition, the getter never returns null. Setting null causes a
		// new empty collection to be created on the next read.
		get => LazyInitializer.EnsureInitialized(ref _groupDescriptors);
		set => _groupDescriptors = value;
    }

    #region Methods
    /// <summary>
    /// Composes the document.
    /// </summary>
    /// <returns>Aspose.Words.Document</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override Document ComposeDocument() => GroupedBibliographyComposer.ComposeDocument(this, GroupDescriptors, BibliographyComposition);

    #endregion //Methods
}

/*
 * Holds a reference property identifier together with an optional display identifier as a
 * read-only value, fixed at construction and exposed through getters. A value is empty only when
 * both parts hold their empty or none values, and the shared Empty instance is built that way.
 */
namespace ZenlaNia.Citavi.Shell
{
  internal struct FanOutProperty
  {
    #region Variables

    private ZenlaNia.Citavi.Metadata.ReferencePropertyId _referencePropertyId;
    private ReferencePropertyDisplayId                        _referencePropertyDisplayId;

    #endregion Variables

    #region Constructors

    /// <summary>
    /// The display identifier defaults to None, so a caller that passes only a property identifier
    /// gets a value whose emptiness depends on that identifier alone.
    /// </summary>
    public FanOutProperty(Citavi.Metadata.ReferencePropertyId propertyId, ReferencePropertyDisplayId propertyDisplayId = ReferencePropertyDisplayId.None)
    {
      _referencePropertyId = propertyId;
      _referencePropertyDisplayId = propertyDisplayId;
    }

    #endregion Constructors

    #region Properties

    public Citavi.Metadata.ReferencePropertyId ReferencePropertyId
    {
      get { return _referencePropertyId; }
    }

    public ReferencePropertyDisplayId ReferencePropertyDisplayId
    {
      get { return _referencePropertyDisplayId; }
    }

    public bool IsEmpty
    {
      // Both conditions must hold, so an Empty property identifier paired with a display
      // identifier other than None is not empty.
      get { return ReferencePropertyId == Citavi.Metadata.ReferencePropertyId.Empty && ReferencePropertyDisplayId == ReferencePropertyDisplayId.None; }
    }

    #endregion Properties

    #region Static Members

    public static readonly FanOutProperty Empty = new FanOutProperty(Citavi.Metadata.ReferencePropertyId.Empty, ReferencePropertyDisplayId.None);

    #endregion Static Members
  }
}

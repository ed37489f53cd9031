/*
 * Declares, for COM interop, a subset of the Windows Firewall interfaces and enums: switching the
 * current profile's firewall on or off, and adding rules. One path runs from INetFwMgr.LocalPolicy
 * to INetFwPolicy.CurrentProfile for the on/off flag. The other runs from INetFwPolicy2.Rules to
 * INetFwRules.Add for a configured INetFwRule. The interfaces only describe members. ComImport
 * with each Guid binds them to existing COM types, DispId and MarshalAs fix how each call and
 * value crosses into COM, and TypeIdentifier makes them equivalent to other declarations with the
 * same identity. Instances come from COM objects created at run time.
 */
using System.CodeDom.Compiler;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{
  /// <summary>
  /// Rule collection returned by INetFwPolicy2.Rules. Because it derives from IEnumerable, foreach
  /// works over it, with COM interop supplying the enumerator.
  /// </summary>
  [
    ComImport,
    Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009"),
    TypeIdentifier
  ]
  public interface INetFwRules : IEnumerable
  {
    [DispId(1)]
    int Count
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
      get;
    }

    /// <summary>
    /// The rule is passed as a COM interface pointer, so the properties set on it beforehand travel
    /// with it into the collection.
    /// </summary>
    [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
    void Add([In, MarshalAs(UnmanagedType.Interface)] INetFwRule rule);
  }

  /// <summary>
  /// Start of the profile path: LocalPolicy, then CurrentProfile, reaches FirewallEnabled.
  /// </summary>
  [
    ComImport,
    Guid("F7898AF5-CAC4-4632-A2EC-DA06E5111AF2"),
    TypeIdentifier
  ]
  public interface INetFwMgr
  {

    [DispId(1)]
    INetFwPolicy LocalPolicy
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }
  }

  [
    ComImport,
    Guid("D46D2478-9AC9-4008-9DC7-5563CE5536CC"),
    TypeIdentifier
  ]
  public interface INetFwPolicy
  {

    [DispId(1)]
    INetFwProfile CurrentProfile
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }
  }

  /// <summary>
  /// Only Rules is declared. DispId 7 must equal the member's dispatch ID in the COM type, or
  /// late-bound calls reach a different member.
  /// </summary>
  [
    ComImport,
    Guid("98325047-C671-4174-8D81-DEFCD3F03186"),
    TypeIdentifier
  ]
  public interface INetFwPolicy2
  {

    [DispId(7)]
    INetFwRules Rules
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(7)]
      [return: MarshalAs(UnmanagedType.Interface)]
      get;
    }
  }

  [
    ComImport,
    Guid("174A0DDA-E9F9-449D-993B-21AB667CA456"),
    TypeIdentifier
  ]
  public interface INetFwProfile
  {

    /// <summary>
    /// VariantBool marshals the value as a COM VARIANT_BOOL, where true is -1 rather than 1.
    /// </summary>
    [DispId(2)]
    bool FirewallEnabled
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(2)]
      [param: In, MarshalAs(UnmanagedType.VariantBool)]
      set;
    }
  }

  [
    ComImport,
    Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2"),
    TypeIdentifier
  ]
  public interface INetFwRule
  {

    /// <summary>
    /// BStr marshals strings as COM BSTRs in both directions, for this and the other string
    /// properties.
    /// </summary>
    [DispId(1)]
    string Name
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(1)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(3)]
    string ApplicationName
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(3)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Typed as int, so an NET_FW_IP_PROTOCOL_ value is cast before assignment; for example,
    /// (int)NET_FW_IP_PROTOCOL_TCP is 6.
    /// </summary>
    [DispId(5)]
    int Protocol
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(5)]
      [param: In]
      set;
    }

    [DispId(8)]
    string LocalAddresses
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(8)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(9)]
    string RemoteAddresses
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(9)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    /// <summary>
    /// Enum-typed, so the value crosses as its integer: NET_FW_RULE_DIR_IN is 1.
    /// </summary>
    [DispId(11)]
    NET_FW_RULE_DIRECTION_ Direction
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(11)]
      [param: In]
      set;
    }

    [DispId(13)]
    string InterfaceTypes
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)]
      [return: MarshalAs(UnmanagedType.BStr)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(13)]
      [param: In, MarshalAs(UnmanagedType.BStr)]
      set;
    }

    [DispId(14)]
    bool Enabled
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(14)]
      [param: In, MarshalAs(UnmanagedType.VariantBool)]
      set;
    }

    /// <summary>
    /// A bitmask of NET_FW_PROFILE2_ values; for example, DOMAIN | PRIVATE gives 1 | 2 = 3.
    /// </summary>
    [DispId(16)]
    int Profiles
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(16)]
      [param: In]
      set;
    }

    [DispId(17)]
    bool EdgeTraversal
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)]
      [return: MarshalAs(UnmanagedType.VariantBool)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(17)]
      [param: In, MarshalAs(UnmanagedType.VariantBool)]
      set;
    }

    /// <summary>
    /// BLOCK crosses as 0 and ALLOW as 1.
    /// </summary>
    [DispId(18)]
    NET_FW_ACTION_ Action
    {
      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)]
      get;

      [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(18)]
      [param: In]
      set;
    }
  }

  /// <summary>
  /// The scope GUID and the name together give this enum its identity for type equivalence.
  /// </summary>
  [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_ACTION_")]
  public enum NET_FW_ACTION_
  {
    NET_FW_ACTION_BLOCK,
    NET_FW_ACTION_ALLOW,
    /// <summary>
    /// One past the last action, so its value is 2.
    /// </summary>
    NET_FW_ACTION_MAX
  }

  [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_RULE_DIRECTION_")]
  public enum NET_FW_RULE_DIRECTION_
  {
    /// <summary>
    /// Numbering starts at 1, so OUT is 2 and MAX is 3; 0 names no direction.
    /// </summary>
    NET_FW_RULE_DIR_IN = 1,
    NET_FW_RULE_DIR_OUT,
    NET_FW_RULE_DIR_MAX
  }

  [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_PROFILE_TYPE2_")]
  public enum NET_FW_PROFILE2_
  {
    /// <summary>
    /// Powers of two so that profiles combine with bitwise OR. ALL is int.MaxValue, which sets
    /// every non-sign bit and so covers every profile bit.
    /// </summary>
    NET_FW_PROFILE2_DOMAIN = 1,
    NET_FW_PROFILE2_PRIVATE = 2,
    NET_FW_PROFILE2_PUBLIC = 4,
    NET_FW_PROFILE2_ALL = int.MaxValue
  }

  [TypeIdentifier("58fbcf7c-e7a9-467c-80b3-fc65e8fcca08", "NetFwTypeLib.NET_FW_IP_PROTOCOL_")]
  public enum NET_FW_IP_PROTOCOL_
  {
    /// <summary>
    /// TCP 6 and UDP 17 are the standard IP protocol numbers. ANY is 256, outside the 0–255
    /// protocol range, so it cannot collide with a real protocol.
    /// </summary>
    NET_FW_IP_PROTOCOL_TCP = 6,
    NET_FW_IP_PROTOCOL_UDP = 17,
    NET_FW_IP_PROTOCOL_ANY = 256
  }
}

/*
 * Defines the base contract for settings stores. Subclasses read and write batches of settings
 * keyed by property, in sync and async forms, and report availability, store kind and location.
 * The single-property Read and ReadAsync wrap one property in a list, call the batch overload and
 * return its first value, or null if nothing came back. GetUserId picks a user identifier
 * according to IdentityType, which subclasses assign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.Settings
{
  public abstract class CitaviSettingsStore
  {
    #region Abstract Properties
    public abstract bool IsAvailable { get; }
    internal abstract SettingsStoreType StoreType { get; }
    public abstract Uri Uri { get; }
    #endregion Abstract Properties

    #region Abstract Methods
    internal abstract Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken);
    internal abstract Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken = default);
    internal abstract Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken = default);
    internal abstract int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken = default);
    #endregion Abstract Methods

    #region Protected Methods
    /// <summary>
    /// Windows identity yields the account SID (or the name on Mono), and Citavi identity yields
    /// CitaviAccount.ContactKey. Any other IdentityType value throws InvalidOperationException, so
    /// a subclass must set IdentityType before this is called.
    /// </summary>
    protected string GetUserId()
    {
      switch (IdentityType)
      {
        case IdentityType.Windows:
          return GetWindowsUserId();
        case IdentityType.Citavi:
          return CitaviAccount.ContactKey;
        default:
          throw new InvalidOperationException("Unknown/unhandled value of IdentityType was used for this SettingsStore.");
      }
    }
    /// <summary>
    /// The current Windows account's SID. Mono has no SIDs (WindowsIdentity.User throws
    /// NotImplementedException); there the account name stands in, stable per user as well.
    /// </summary>
    internal static string GetWindowsUserId()
    {
      var identity = WindowsIdentity.GetCurrent();
      try
      {
        return identity.User.Value;
      }
      catch (NotImplementedException)
      {
        return identity.Name;
      }
    }
    #endregion Protected Methods

    #region Public Methods
    public async Task<string> ReadAsync(CitaviSettingsProperty property, CancellationToken cancellationToken = default)
    {
      var values = await ReadAsync(new List<CitaviSettingsProperty>() { property }, cancellationToken);
      // An empty result, such as a key absent from the store, gives null, the default for string.
      // Only one property is requested, so "first" is simply that property's entry.
      return values.Any() ? values.First().Value : default;
    }
    public string Read(CitaviSettingsProperty property, CancellationToken cancellationToken = default)
    {
      var values = Read(new List<CitaviSettingsProperty>() { property }, cancellationToken);
      return values.Any() ? values.First().Value : default;
    }
    #endregion Public Methods

    #region Public Properties
    /// <summary>
    /// The setter is protected, so only subclasses assign it; until then it holds the enum's
    /// default value.
    /// </summary>
    public virtual IdentityType IdentityType { get; protected set; }
    #endregion Public Properties
  }
}

/*
 * Keeps settings in a private dictionary that lives only as long as the store instance, so nothing
 * is persisted. The store reports itself as always available, of the Temporary kind and with no
 * Uri. Read copies out only the keys that exist, and Write sets or removes entries by key. The
 * async forms run the sync code on the caller's thread and wrap the result in a completed task.
 * The cancellation token is passed along but never consulted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Settings
{
  public class InMemorySettingsStore : CitaviSettingsStore
  {
    public InMemorySettingsStore(IdentityType identityType)
    {
      IdentityType = identityType;

      // Settings has no initializer, so this creates a fresh dictionary for each new store.
      if (Settings is null)
      {
        Settings = new Dictionary< string, string>();
      }
    }

    #region Public Properties
    public override bool IsAvailable => true;
    #endregion Public Properties

    #region Properties
    private Dictionary<string, string> Settings { get; set; }
    internal override SettingsStoreType StoreType => SettingsStoreType.Temporary;
    public override Uri Uri => null;
    #endregion Properties

    #region Internal Methods
    internal override Dictionary<string, string> Read(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken)
    {
      var results = new Dictionary<string, string>();

      foreach (var property in collection)
      {
        var identifier = property.Key;
        // Missing keys are skipped, so the result can hold fewer entries than were requested.
        // Duplicate keys in the input collapse into one entry.
        if (Settings.TryGetValue(identifier, out var settingsValue))
        {
          results[identifier] = settingsValue;
        }
      }

      return results;
    }
    internal override Task<Dictionary<string, string>> ReadAsync(IEnumerable<CitaviSettingsProperty> collection, CancellationToken cancellationToken) =>
      Task.FromResult(Read(collection, cancellationToken));
    internal override int Write(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken)
    {
      int count = 0;

      foreach (var propertyValue in collection)
      {
        // Counts every item processed, removals included, not just actual changes. For example,
        // three values where one is null for an absent key still return 3.
        count++;
        var identifier = propertyValue.Property.Key;
        var settingsObjectValue = propertyValue.SerializedValue;

        // A null serialized value means delete. Any other value is stored as its ToString() text.
        if (settingsObjectValue == null)
        {
          if (Settings.ContainsKey(identifier))
          {
            Settings.Remove(identifier);
          }
        }
        else
        {
          Settings[identifier] = settingsObjectValue.ToString();
        }
      }

      return count;
    }
    internal override Task<int> WriteAsync(IEnumerable<CitaviSettingsPropertyValue> collection, CancellationToken cancellationToken) =>
      Task.FromResult(Write(collection, cancellationToken));

    #endregion Internal Methods
  }
}

/*
 * Keeps the user's favourite reference types for a selection dialog in two forms: a cached list of
 * ReferenceType objects and a persisted list of ids stored under the key "FavoriteIds" through the
 * base class GetValue/SetValue. The cache is built lazily from the stored ids. When no ids are
 * stored it falls back to Book, BookEdited and JournalArticle and writes those back. LoadXml
 * (legacy XML) and SetFavorites both replace the cache and then rewrite the id list, so the
 * persisted value matches what GetFavorites returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Runtime.Serialization;

namespace ZenlaNia.Citavi.Settings
{
public class ReferenceTypeSelectionDialogSettings : CitaviSettingsBase
{
	#region Variables

	/// <summary>
	/// Null means the cache has not been built yet. Once built, the getter never rebuilds it from
	/// FavoriteIds; only LoadXml replaces it.
	/// </summary>
	private List<ReferenceType> _favorites;

	#endregion

	#region Constructors

	public ReferenceTypeSelectionDialogSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion

	#region Properties

	private List<ReferenceType> Favorites
	{
		get
		{
			if (this._favorites == null)
			{
				this._favorites = new List<ReferenceType>();

				// Only null counts as "nothing stored": a stored but empty id list yields an empty
				// favourites list, not the three defaults.
				if (this.FavoriteIds != null)
				{
					foreach (var referenceTypeId in this.FavoriteIds)
					{
						this._favorites.Add(ReferenceType.GetReferenceType(referenceTypeId));
					}
				}
				else
				{
					this._favorites = new List<ReferenceType>
					{
						ReferenceType.Book,
						ReferenceType.BookEdited,
						ReferenceType.JournalArticle
					};

					// Save new values
					this.FavoriteIds = this._favorites.Select(item => item.ReferenceTypeId).ToList();
				}
			}

			return this._favorites;
		}
	}
	/// <summary>
	/// Persisted under the key "FavoriteIds"; the list is rewritten as a whole on every change
	/// rather than edited in place.
	/// </summary>
	[DataMember]
	private List<ReferenceTypeId> FavoriteIds
	{
		get
		{
			return this.GetValue<List<ReferenceTypeId>>("FavoriteIds");
		}
		set
		{
			this.SetValue(value, "FavoriteIds");
		}
	}

	#endregion

	#region Methods

	/// <summary>
	/// Returns a copy, so callers can change the returned list without touching the cache or the
	/// stored ids.
	/// </summary>
	public List<ReferenceType> GetFavorites()
	{
		return Favorites.ToList();
	}
	/// <summary>
	/// Starts from an empty list and adds one entry per ReferenceTypeFavorite element, ignoring
	/// other element names. An exception on one element is reported to telemetry and swallowed, so
	/// reading continues with the next element.
	/// </summary>
	internal void LoadXml(XmlReader r, System.Version version)
	{
		this._favorites = new List<ReferenceType>();

		while (XmlReaderUtility.ReadToElement(r))
		{
			try
			{
				switch (r.Name)
				{
					case "ReferenceTypeFavorite":
						this._favorites.Add(ReferenceType.GetReferenceType(r.ReadElementContentAsString()));
						break;
				}
			}
			catch (System.Exception ex)
			{
				ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Swallow, ("Description", "Error while reading ReferenceTypeSelectionDialogSettings"));
			}
		}

		this.FavoriteIds = this._favorites.Select(item => item.ReferenceTypeId).ToList();
	}
	/// <summary>
	/// Reading Favorites first forces the lazy build, which may write the defaults, before the list
	/// is cleared. Duplicates are dropped and the first occurrence keeps its place, e.g. [Book,
	/// JournalArticle, Book] becomes [Book, JournalArticle].
	/// </summary>
	public void SetFavorites(IList<ReferenceType> referenceTypes)
	{
		Favorites.Clear();

		foreach (ReferenceType referenceType in referenceTypes)
		{
			if (!Favorites.Contains(referenceType))
				Favorites.Add(referenceType);
		}
		this.FavoriteIds = Favorites.Select(item => item.ReferenceTypeId).ToList();
	}

	#endregion
}
}

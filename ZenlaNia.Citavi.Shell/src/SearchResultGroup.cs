/*
 * Sorts the hits of a search into one group per kind of item, each with a caption and an icon for
 * the result-groups tree. GetResultGroups walks the found items once, asks GetResultGroupType for
 * each item's kind and creates the group for a kind when it first meets it, so groups keep the
 * order in which their kinds first occur. Items of no listed kind are dropped. Icon and ToString
 * choose a resource image and a caption by the group type; both fall back to the reference image
 * and caption, which cover References and any other value.
 */
using System.Collections.Generic;
using System.Drawing;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The hits of one search, split by the kind of item they are; one group per node of the
	/// search form's result-groups tree.
	/// </summary>
	internal class SearchResultGroup
	{
		#region Constructors

		/// <summary>
		/// Private, so groups are only made by GetResultGroups, always with a type found there.
		/// </summary>
		private SearchResultGroup(SearchResultGroupType resultGroupType)
		{
			ResultGroupType = resultGroupType;
		}

		#endregion

		#region Properties

		public SearchResultGroupType ResultGroupType { get; }

		/// <summary>
		/// Filled by GetResultGroups in the order the items came in; the list stays open to changes
		/// by callers.
		/// </summary>
		public List<ICitaviEntity> Items { get; } = new List<ICitaviEntity>();

		public Image Icon
		{
			get
			{
				switch (ResultGroupType)
				{
					case SearchResultGroupType.Categories: return Properties.Resources.Category;
					case SearchResultGroupType.EntityLinks: return Properties.Resources.EntityLinkActive;
					case SearchResultGroupType.Groups: return Properties.Resources.Group;
					case SearchResultGroupType.Keywords: return Properties.Resources.Keyword;
					case SearchResultGroupType.KnowledgeItems: return Properties.Resources.QuotationText;
					case SearchResultGroupType.Libraries: return Properties.Resources.Library;
					case SearchResultGroupType.Locations: return Properties.Resources.Location;
					case SearchResultGroupType.Periodicals: return Properties.Resources.Periodical;
					case SearchResultGroupType.Persons: return Properties.Resources.Person;
					case SearchResultGroupType.Publishers: return Properties.Resources.Publisher;
					case SearchResultGroupType.SeriesTitles: return Properties.Resources.SeriesTitle;
					case SearchResultGroupType.TaskItems: return Properties.Resources.ReferenceTask;
					// References has no case of its own and lands here, as does any type not
					// listed above.
					default: return Properties.Resources.Reference;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sorts the found items into groups by their kind, in the order the kinds first occur.
		/// </summary>
		public static List<SearchResultGroup> GetResultGroups(IEnumerable<ICitaviEntity> foundItems)
		{
			// Example: items [Reference A, Person P, Reference B] give [References {A, B}, Persons
			// {P}]; the dictionary finds the References group again for B, and the list keeps the
			// order.
			var groups = new List<SearchResultGroup>();
			var byType = new Dictionary<SearchResultGroupType, SearchResultGroup>();
			// A null sequence yields an empty list rather than an exception.
			if (foundItems == null) return groups;

			foreach (var item in foundItems)
			{
				var type = GetResultGroupType(item);
				// Null items and items of no listed kind get no group and are skipped.
				if (type == null) continue;
				if (!byType.TryGetValue(type.Value, out var group))
				{
					group = new SearchResultGroup(type.Value);
					byType.Add(type.Value, group);
					groups.Add(group);
				}
				group.Items.Add(item);
			}
			return groups;
		}

		private static SearchResultGroupType? GetResultGroupType(ICitaviEntity item)
		{
			// The first matching case decides, so an item that matches several of these types goes
			// to the earliest; a null item matches none and returns null.
			switch (item)
			{
				case Reference _: return SearchResultGroupType.References;
				case KnowledgeItem _: return SearchResultGroupType.KnowledgeItems;
				case TaskItem _: return SearchResultGroupType.TaskItems;
				case Category _: return SearchResultGroupType.Categories;
				case Keyword _: return SearchResultGroupType.Keywords;
				case Group _: return SearchResultGroupType.Groups;
				case Person _: return SearchResultGroupType.Persons;
				case Publisher _: return SearchResultGroupType.Publishers;
				case Periodical _: return SearchResultGroupType.Periodicals;
				case SeriesTitle _: return SearchResultGroupType.SeriesTitles;
				case Library _: return SearchResultGroupType.Libraries;
				case Location _: return SearchResultGroupType.Locations;
				case EntityLink _: return SearchResultGroupType.EntityLinks;
				default: return null;
			}
		}

		public override string ToString()
		{
			switch (ResultGroupType)
			{
				case SearchResultGroupType.Categories: return Entities.Categories;
				case SearchResultGroupType.EntityLinks: return Entities.EntityLinks;
				case SearchResultGroupType.Groups: return Entities.Groups;
				case SearchResultGroupType.Keywords: return Entities.Keywords;
				case SearchResultGroupType.KnowledgeItems: return Entities.KnowledgeItems;
				case SearchResultGroupType.Libraries: return Entities.Libraries;
				case SearchResultGroupType.Locations: return Entities.Locations;
				case SearchResultGroupType.Periodicals: return Entities.Periodicals;
				case SearchResultGroupType.Persons: return Entities.Persons;
				case SearchResultGroupType.Publishers: return Entities.Publishers;
				case SearchResultGroupType.SeriesTitles: return Entities.SeriesTitles;
				case SearchResultGroupType.TaskItems: return Entities.TaskItems;
				// References and any unlisted type share the references caption, in step with
				// Icon.
				default: return Entities.References;
			}
		}

		/// <summary>
		/// The caption; the project is accepted for callers that name it, the captions do not
		/// depend on it.
		/// </summary>
		public string ToString(Project project) => ToString();

		#endregion
	}
}

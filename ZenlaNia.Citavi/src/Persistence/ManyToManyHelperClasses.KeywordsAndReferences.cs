/*
 * Defines join rows that pair two Guids, a parent and a subitem, and most of them expose that pair
 * through the IParentSubitem or IParentSubitemWithIndex interfaces so shared code can treat them
 * alike. KnowledgeItemKeyword also carries an ordering index. For DesktopCloud projects it
 * serializes an entity-aspect object built from the project's save map, plus an index recomputed
 * from the live keyword. Its CompareTo orders pending entity changes by keyword, then by index,
 * and it reverses the direction for modifications that moved an item toward the end.
 */
using Breeze.ContextProvider;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Serialization;
using System;
using System.Runtime.Serialization;
namespace ZenlaNia.Citavi.Persistence
{
	[DataContract]
	class KnowledgeItemKeyword : IParentSubitemWithIndex, ISaveToDbComparable<KnowledgeItemKeyword>
	{
		[DesktopCloudDataMember(Name = "entityAspect")]
		object DataContractEntityAspect
		{
			get
			{
				// A null Project also returns here, since null never equals DesktopCloud, so the
				// member serializes as null outside DesktopCloud projects.
				if (Project?.ProjectType != ProjectType.DesktopCloud)
					return null;

				var saveMap = Project.PersistenceManager.SaveMapExtractor();

				if (saveMap is null)
					return null;

				var clsMap = saveMap[this];

				// The entity state is reported as Modified whatever the row's real state, and the
				// type name carries the namespace suffix after ":#".
				return new
				{
					entityTypeName = GetType().Name + ":#ZenlaNia.Citavi.Persistence",
					entityState = EntityState.Modified,
					originalValuesMap = clsMap.OriginalValuesMap
				};
			}
		}

		[DataMember]
		public Guid KeywordId { get; set; }
		[DataMember]
		public Guid KnowledgeItemId { get; set; }

		public int? KnowledgeItemIndex { get; set; }
		internal int OriginalKnowledgeItemIndex { get; set; }
		internal Project Project { get; set; }



		/// <summary>
		/// The keyword is the parent here, while the Reference* rows below treat the reference as
		/// the parent.
		/// </summary>
		Guid IParentSubitemWithIndex.SubitemId { get => KnowledgeItemId; set => KnowledgeItemId = value; }
		Guid IParentSubitemWithIndex.ParentId { get => KeywordId; set => KeywordId = value; }

		/// <summary>
		/// A null index reads as 0 through the interface.
		/// </summary>
		int IParentSubitemWithIndex.Index { get => KnowledgeItemIndex ?? default; set => KnowledgeItemIndex = value; }

		#region ISaveToDbComparable

		int ISaveToDbComparable<KnowledgeItemKeyword>.CompareTo(KnowledgeItemKeyword other, EntityState entityState)
		{
			// Keywords produce "conflicting" EntityChanges
			if (KeywordId != other.KeywordId)
				return KeywordId.CompareTo(other.KeywordId);

			// A missing index on either side is logged and the pair is treated as equal (0)
			// instead of throwing.
			if (KnowledgeItemIndex.HasValue == false || other.KnowledgeItemIndex.HasValue == false)
			{
				Telemetry.TrackException(new InvalidOperationException($"{nameof(ISaveToDbComparable<KnowledgeItemKeyword>)} cannot evaluate sort order since {nameof(KnowledgeItemIndex)}.{nameof(KnowledgeItemIndex.HasValue)} is false."), SeverityLevel.Error, ExceptionFlow.Eat);
				return default;
			}

			int thisSortOrder;
			int otherSortOrder;

			if (entityState == EntityState.Modified)
			{
				// An item whose index did not grow gets 1, and one that moved later gets -1. For
				// example, index 2 with original 5 gives 1, and index 6 with original 3 gives -1.
				thisSortOrder = KnowledgeItemIndex <= OriginalKnowledgeItemIndex ? 1 : -1;
				otherSortOrder = other.KnowledgeItemIndex <= other.OriginalKnowledgeItemIndex ? 1 : -1;

				// Mixed directions compare as equal, leaving their relative order to the caller.
				if (thisSortOrder != otherSortOrder)
					return default; // "KnowledgeItemKeyword.CompareTo(KnowledgeItemKeyword other)" Index sort direction changed from "Ascending" to "Descending" so we cannot evaluate EntityChange conflicts

				// If both KnowledgeItemKeyword swapped their position we are able to sort them during modification
				return KnowledgeItemIndex.Value.CompareTo(other.KnowledgeItemIndex.Value) * thisSortOrder;
			}

			// States other than Modified sort by plain ascending index.
			return KnowledgeItemIndex.Value.CompareTo(other.KnowledgeItemIndex.Value);
		}

		#endregion

		/// <summary>
		/// Non-DesktopCloud serialization writes the stored index unchanged.
		/// </summary>
		[CitaviDataMember(DesktopCloud = false)]
		private int? DataContractKnowledgeItemIndex { get => KnowledgeItemIndex; set => KnowledgeItemIndex = value; }

		/// <summary>
		/// On read it returns the knowledge item's current position in the keyword's KnowledgeItems
		/// list. It falls back to the stored index when the project, the keyword or the knowledge
		/// item cannot be found.
		/// </summary>
		[DesktopCloudDataMember(Name = "KnowledgeItemIndex")]
		private int? DataContractKnowledgeItemIndex2
		{
			get
			{
				if (Project == null)
					return KnowledgeItemIndex;

				var keyword = Project.Keywords.FindId(KeywordId);

				if (keyword == null)
					return KnowledgeItemIndex;

				var knowledgeItem = Project.AllKnowledgeItems.FindId(KnowledgeItemId);

				if (knowledgeItem == null)
					return KnowledgeItemIndex;

				// We return the actual index to improve the sorting of SortedEFKnowledgeItemsCollections<Keyword, KnowledgeItem>
				return keyword.KnowledgeItems.IndexOf(knowledgeItem);
			}

			// Writing only updates the stored index, so a later read may return a different,
			// recomputed value.
			set => KnowledgeItemIndex = value;
		}
	}

	class ReferenceCategory : IParentSubitem
	{
		public Guid CategoryId { get; set; }
		public Guid ReferenceId { get; set; }

		Guid IParentSubitem.ParentId { get => ReferenceId; set => ReferenceId = value; }
		Guid IParentSubitem.SubitemId { get => CategoryId; set => CategoryId = value; }
	}

	class ReferenceGroup : IParentSubitem
	{
		public Guid GroupId { get; set; }
		public Guid ReferenceId { get; set; }

		Guid IParentSubitem.ParentId { get => ReferenceId; set => ReferenceId = value; }
		Guid IParentSubitem.SubitemId { get => GroupId; set => GroupId = value; }
	}

	class ReferenceKeyword : IParentSubitem
	{
		public Guid KeywordId { get; set; }
		public Guid ReferenceId { get; set; }

		Guid IParentSubitem.ParentId { get => ReferenceId; set => ReferenceId = value; }
		Guid IParentSubitem.SubitemId { get => KeywordId; set => KeywordId = value; }
	}

	/// <summary>
	/// Implements neither interface, so code that works through IParentSubitem cannot handle it.
	/// </summary>
	class ReferenceReference
	{
		public Guid ParentReferenceId { get; set; }
		public Guid ChildReferenceId { get; set; }
	}

	/// <summary>
	/// Role classes below add no members, so the role is told apart only by the subclass type.
	/// </summary>
	class ReferencePerson : IParentSubitemWithIndex
	{
		public int Index { get; set; }
		public Guid PersonId { get; set; }
		public Guid ReferenceId { get; set; }

		Guid IParentSubitemWithIndex.ParentId { get => ReferenceId; set => ReferenceId = value; }
		Guid IParentSubitemWithIndex.SubitemId { get => PersonId; set => PersonId = value; }
		int IParentSubitemWithIndex.Index { get => Index; set => Index = value; }
	}
	class ReferenceAuthor : ReferencePerson { }
	class ReferenceCollaborator : ReferencePerson { }
	class ReferenceEditor : ReferencePerson { }
	class ReferenceOrganization : ReferencePerson { }
	class ReferenceOthersInvolved : ReferencePerson { }
	class ReferenceTranslator : ReferencePerson { }

	class ReferencePublisher : IParentSubitemWithIndex
	{
		public int Index { get; set; }
		public Guid PublisherId { get; set; }
		public Guid ReferenceId { get; set; }

		Guid IParentSubitemWithIndex.ParentId { get => ReferenceId; set => ReferenceId = value; }
		Guid IParentSubitemWithIndex.SubitemId { get => PublisherId; set => PublisherId = value; }
		int IParentSubitemWithIndex.Index { get => Index; set => Index = value; }
	}

	class SeriesTitleEditor : IParentSubitemWithIndex
	{
		public int Index { get; set; }
		public Guid PersonId { get; set; }
		public Guid SeriesTitleId { get; set; }

		Guid IParentSubitemWithIndex.ParentId { get => SeriesTitleId; set => SeriesTitleId = value; }
		Guid IParentSubitemWithIndex.SubitemId { get => PersonId; set => PersonId = value; }
		int IParentSubitemWithIndex.Index { get => Index; set => Index = value; }
	}

	/// <summary>
	/// Public, unlike the join rows above. It ties a project key to a user id and that user's role.
	/// </summary>
	public class UserProject
	{
		public string ProjectKey { get; set; }

		public string UserId { get; set; }

		public ProjectRoleType Role { get; set; }
	}
}

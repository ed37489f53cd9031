/*
 * Holds a named set of bibliography groupings, saves and loads it as XML, refreshes it from an
 * update service, and arranges bibliography citations into a tree of grouping results. Load reads
 * the element layout that Save writes, and CheckForUpdatesAsync passes a downloaded document
 * through Load, so all three must agree on element names. Group reads the groupings and the
 * ungrouped-references settings to build its results. RefreshSavedSearches copies a project's
 * saved searches into the groupings. UngroupedReferencesSettings and its subclass
 * EmptyReferencesSettings hold the caption, position and suppress flag for the heading that
 * collects citations no grouping claims.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi.Citations
{
	[DataContract]
	public class BibliographyGroupingSet : IBibliographyGroupingsParent, IComparable<BibliographyGroupingSet>, IUpdatableCitationStyleElement
	{
		#region Fields

		/// <summary>
		/// Stays null until Groupings is first read, so HasGroupings can test for content without
		/// creating the collection.
		/// </summary>
		[DataMember]
		private BibliographyGroupingCollection _groupings;
		private object _idSyncLock = new object();
		private Guid _id;
		/// <summary>
		/// Set once Id has been assigned or first read; from then on the lazy getter returns _id as
		/// it is.
		/// </summary>
		private bool _idInitialized;
		[DataMember]
		private UngroupedReferencesSettings _ungroupedReferencesSettings;

		#endregion Fields

		#region Constructors

		/// <summary>
		/// Each new set gets a fresh random Id; the XmlReader constructor skips this and takes the
		/// given id instead.
		/// </summary>
		public BibliographyGroupingSet()
		{
			Id = Guid.NewGuid();
		}

		public BibliographyGroupingSet(string name)
		   : this()
		{
			Name = name;
		}

		/// <summary>
		/// A Guid.Empty id is dropped by the Id setter, so the id stays unset until the XML
		/// supplies one or the getter fixes it at Guid.Empty.
		/// </summary>
		public BibliographyGroupingSet(XmlReader reader, Guid id, Version version)
		{
			Id = id;
			Version = version;
			Load(reader);
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// False when any resolved grouping uses mode All, with caption groupings expanded into
		/// their children; Group then adds no ungrouped-references heading.
		/// </summary>
		public bool CanHaveUngroupedReferences
		{
			get
			{
				if (GetGroupingsResolved().ToList().Any(g => g.GroupingMode == BibliographyGroupingMode.All))
				{
					return false;
				}

				return true;
			}
		}

		public BibliographyGroupingCollection Groupings =>
					LazyInitializer.EnsureInitialized(ref _groupings, () => new BibliographyGroupingCollection());

		public bool HasGroupings => _groupings != null && _groupings.Any();

		[DataMember]
		public Guid Id
		{
			get
			{
				// On the first read with nothing assigned, the value is fixed at Guid.Empty and
				// marked initialized, so later reads do not run the factory again.
				return LazyInitializer.EnsureInitialized(ref _id, ref _idInitialized, ref _idSyncLock, () => default);
			}
			set
			{
				lock (_idSyncLock)
				{
					// An empty Guid is ignored rather than stored, so neither a constructor nor
					// Load can clear an existing id with it.
					if (value == Guid.Empty)
					{
						return;
					}

					_id = value;
					_idInitialized = true;
				}
			}
		}

		string IUpdatableCitationStyleElement.Id => Id.ToString();

		[DataMember]
		public string Name { get; set; }

		public UngroupedReferencesSettings UngroupedReferencesSettings
		{
			// The getter creates default settings on first read, so this property never returns
			// null.
			get => LazyInitializer.EnsureInitialized(ref _ungroupedReferencesSettings);
			set => _ungroupedReferencesSettings = value;
		}

		[DataMember]
		public System.Version Version { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Makes this set a distinct copy: later update checks ask about the new id with an empty
		/// version, and Save omits the version attribute.
		/// </summary>
		public void AssignNewIdAndRemoveVersion()
		{
			Id = Guid.NewGuid();
			Version = null;
		}

		public async Task<bool> CheckForUpdatesAsync(CancellationToken token = new CancellationToken())
		{
			var updated = false;
			var serviceManager = new ServiceManager(ControllerType.CitationStyleElement);
			// The current Id and Version travel in the query string; a null Version yields an
			// empty version value.
			var citationStyleElementInfo = await serviceManager.GetAsync<CitationStyleElementInfo>("GetUpdate", token, $"id={Id}&version={Version}");
			// Only a newer version starts the download; a null reply or an equal or older version
			// leaves the set unchanged and returns false.
			if (citationStyleElementInfo != null && citationStyleElementInfo.VersionResolved > Version)
			{
				Telemetry.TrackTrace($"Update {citationStyleElementInfo.Name} / {Id}");
				using (var httpClient = new HttpClient())
				{
					var s = await httpClient.GetStreamAsync(citationStyleElementInfo.DownloadLink);
					using (var r = System.Xml.XmlReader.Create(s))
					{
						r.ReadToElement();
						// Load overwrites the groupings, name and settings only for elements
						// present in the download; anything it does not find keeps its current
						// value.
						Load(r);
						updated = true;
					}
				}
			}

			return updated;
		}

		public int CompareTo(BibliographyGroupingSet other)
		{
			// A null other sorts before any set. Names compare ordinally, so case differences
			// order by character code.
			if (other == null)
			{
				return 1;
			}

			return StringComparer.Ordinal.Compare(Name, other.Name);
		}

		/// <summary>
		/// Flattens the top level: each Caption grouping is replaced by the groupings its own
		/// GetGroupingsResolved yields, and every other grouping passes through. The sequence is
		/// lazy and reads Groupings again on each enumeration.
		/// </summary>
		internal IEnumerable<BibliographyGrouping> GetGroupingsResolved()
		{
			if (!HasGroupings)
			{
				yield break;
			}

			foreach (var grouping in Groupings)
			{
				if (grouping.GroupingType == BibliographyGroupingType.Caption)
				{
					foreach (var resolvedGrouping in grouping.GetGroupingsResolved())
					{
						yield return resolvedGrouping;
					}
					continue;
				}
				yield return grouping;
			}
		}

		public List<BibliographyGroupingResult> Group(IEnumerable<BibliographyCitation> citations, Func<BibliographyCitation, Reference> referenceLookup = null)
		{
			// Without a lookup, each citation's own Reference is used both for matching and for
			// finding the project.
			referenceLookup ??= bc => bc.Reference;

			var results = new List<BibliographyGroupingResult>();

			// No groupings means one untitled result holding every citation in input order.
			if (!HasGroupings)
			{
				results.Add(new BibliographyGroupingResult { Citations = citations.ToList() });
				return results;
			}

			// Citations matched by a suppressed top-level Single grouping with a filter value are
			// removed. Except also drops duplicate citations. The query is deferred, so it is
			// evaluated again at each use below.
			var unsuppressedCitations =
				citations.Except(Groupings
											.Where(grouping => grouping.Suppress
																	&& grouping.GroupingMode == BibliographyGroupingMode.Single
																	&& !string.IsNullOrEmpty(grouping.FilterValue))
											.SelectMany(grouping => BibliographyGroupingResult.Matches(grouping, citations, referenceLookup), (grouping, citation) => citation));

			// When suppression removes everything, a single empty result is returned instead of an
			// empty list.
			if (!unsuppressedCitations.Any())
			{
				results.Add(new BibliographyGroupingResult());
				return results;
			}

			// The project comes from the first remaining citation's reference and is passed to
			// every Collect call.
			var project = referenceLookup(unsuppressedCitations.First()).Project;
			// Each top-level grouping that is not suppressed adds its collected results; results
			// with neither citations nor child results are dropped.
			results.AddRange(
				Groupings.Where(g => !g.Suppress)
								.SelectMany(grouping => BibliographyGroupingResult.Collect(project, unsuppressedCitations, grouping, null, referenceLookup, 0),
										(grouping, result) => new { grouping, result })
								.Where(a => a.result.Citations.Any() || a.result.HasResults)
								.Select(a => a.result));

			// Second pass, for every unsuppressed Single-mode Categories grouping at any depth:
			// each result for a subcategory is placed under a result for its parent category, with
			// caption-only headings built for parent categories that have no result of their own.
			foreach (var grouping in Groupings.TraverseHierarchy(g => g.HasGroupings, g => g.Groupings)
						.Where(grouping => grouping.GroupingType == BibliographyGroupingType.Categories && grouping.GroupingMode == BibliographyGroupingMode.Single && !grouping.Suppress))
			{
				// Snapshot taken before any move, so the removals below do not disturb this loop.
				var list = results.TraverseHierarchy(r => r.HasResults, r => r.Results).Where(result => result.Grouping == grouping).ToList();
				var subtitutedResults = new List<BibliographyGroupingResult>();
				foreach (var result in list)
				{
					// Results for root categories, and results not tied to a category, stay where
					// they are.
					if (result.CitaviEntity is not Category category || category.IsRootCategory)
					{
						continue;
					}

					var parentCategory = category.ParentCategory;
					// The parent is searched for among this grouping's real results and among
					// headings made in this pass, but only under the same parent result.
					var table = list.FirstOrDefault(r => r.CitaviEntity == parentCategory && r.ParentResult == result.ParentResult) ??
											subtitutedResults.FirstOrDefault(r => r.Caption.Equals(parentCategory.FullName) && r.ParentResult == result.ParentResult);

					var level = result.Level;
					var resultA = result;
					// Walks up the category chain. Each missing ancestor gets a new heading that
					// wraps resultA and pushes the wrapped subtree one level deeper. The walk
					// stops when an existing parent result is found or after a root category's
					// heading has been made.
					while (table == null)
					{
						var bibliographyGroupingResult = new BibliographyGroupingResult { Caption = parentCategory.FullName, Level = level, ParentResult = result.ParentResult };
						subtitutedResults.Add(bibliographyGroupingResult);
						bibliographyGroupingResult.Results.Add(resultA);
						foreach (var hit in resultA.TraverseHierarchy(r => r.HasResults, r => r.Results))
						{
							hit.Level++;
						}
						resultA = bibliographyGroupingResult;
						if (parentCategory.IsRootCategory)
						{
							break;
						}
						parentCategory = parentCategory.ParentCategory;
						// The caption-only headings created in this pass are searched here as
						// well as real results.
						table = list.FirstOrDefault(r => r.CitaviEntity == parentCategory && r.ParentResult == result.ParentResult) ??
											subtitutedResults.FirstOrDefault(r => r.Caption.Equals(parentCategory.FullName) && r.ParentResult == result.ParentResult);
					}
					// The original result is removed from wherever it sat: the top-level list or
					// its parent's Results.
					var groupingResults = result.ParentResult == null ? results : result.ParentResult.Results;
					var resultIndex = groupingResults.IndexOf(result);
					groupingResults.Remove(result);
					// No existing ancestor was found, so the outermost heading takes the result's
					// old place.
					if (table == null)
					{
						groupingResults.Insert(resultIndex, resultA);
					}
					else
					{
						table.Results.Add(resultA);
						// Places resultA one level below the table. Example: category C's result
						// sits at level 1 and its parent B has no result. A heading B is made at
						// level 1 and C moves to level 2. If ancestor A has a result at level 1,
						// the shift is 1 - 1 + 1 = 1, so B becomes 2 and C becomes 3.
						var levelShift = table.Level - resultA.Level + 1;
						foreach (var hit in resultA.TraverseHierarchy(r => r.HasResults, r => r.Results))
						{
							hit.Level += levelShift;
						}
					}
				}
			}

			// Citations found nowhere in the result tree, at any depth, go into one level-1 result
			// at the top or bottom. This is skipped when a grouping uses mode All or the settings
			// suppress it.
			if (CanHaveUngroupedReferences && !UngroupedReferencesSettings.Suppress)
			{
				var source = unsuppressedCitations.Except(results.TraverseHierarchy(r => r.HasResults, r => r.Results).SelectMany(result => result.Citations, (result, citation) => citation));
				if (source.Any())
				{
					var referencesSettings = new BibliographyGroupingResult
					{
						Citations = source.ToList(),
						Caption = UngroupedReferencesSettings.Caption,
						Level = 1
					};
					var insertIndex = UngroupedReferencesSettings.Position == UngroupedReferencesPosition.Top ? 0 : results.Count;
					results.Insert(insertIndex, referencesSettings);
				}
			}

			return results;
		}

		/// <summary>
		/// The version attribute is read only when an id attribute exists. A malformed id or
		/// version throws. Child elements with other names are not acted on.
		/// </summary>
		internal void Load(System.Xml.XmlReader r)
		{
			if (r.MoveToAttribute("id"))
			{
				Id = Guid.Parse(r.Value);
				if (r.MoveToAttribute("version"))
				{
					Version = new System.Version(r.Value);
				}
			}
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Groupings":
						// Replaces any existing groupings rather than merging with them.
						_groupings = new BibliographyGroupingCollection();
						using (var groupingsReader = r.ReadSubtree())
						{
							// Each BibliographyGrouping element gets its own subtree reader, so
							// one grouping's ReadXml cannot read past its element.
							while (groupingsReader.ReadToFollowing("BibliographyGrouping"))
							{
								using (var groupingReader = groupingsReader.ReadSubtree())
								{
									var grouping = new BibliographyGrouping();
									grouping.ReadXml(groupingReader);
									_groupings.Add(grouping);
								}
							}
						}
						break;

					// An Id element is accepted as well as the id attribute; Save writes only the
					// attribute.
					case "Id":
						Id = Guid.Parse(r.ReadElementContentAsString());
						break;

					case "Name":
						Name = r.ReadElementContentAsString();
						break;

					case "UngroupedReferencesSettings":
						// Always creates a base UngroupedReferencesSettings, replacing any
						// previous instance.
						UngroupedReferencesSettings = new UngroupedReferencesSettings();
						using (var reader = r.ReadSubtree())
							UngroupedReferencesSettings.ReadXml(reader);
						break;
				}
			}
		}

		/// <summary>
		/// For each resolved SavedSearches grouping, stores a JsonClone of the project's saved
		/// search whose name matches FilterValue, ignoring case. Groupings with no match keep their
		/// current SavedSearch.
		/// </summary>
		public void RefreshSavedSearches(Project project)
		{
			if (project == null)
			{
				throw new ArgumentNullException(nameof(project));
			}

			// ToList finishes the enumeration before any grouping is changed.
			foreach (var grouping in GetGroupingsResolved().Where(grouping => grouping.GroupingType == BibliographyGroupingType.SavedSearches).ToList())
			{
				var value = project.ProjectSettings.SavedSearches
										.Where(s => s.Name.Equals(grouping.FilterValue, StringComparison.OrdinalIgnoreCase))
										.FirstOrDefault();

				if (value != null)
				{
					grouping.SavedSearch = value.JsonClone();
				}
			}
		}

		/// <summary>
		/// Writes the layout Load reads: the id and optional version attributes, then Groupings,
		/// Name and the ungrouped-references settings. Reading Groupings here creates the
		/// collection if needed, so a Groupings element is always written, even when empty.
		/// </summary>
		public void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("BibliographyGroupingSet");
			w.WriteAttributeString("id", Id.ToString());
			if (Version != null)
			{
				w.WriteAttributeString("version", Version.ToString());
			}
			w.WriteStartElement("Groupings");
			foreach (var grouping in Groupings)
			{
				grouping.WriteXml(w);
			}
			w.WriteEndElement();
			w.WriteElementString("Name", Name);
			// The getter creates settings on demand, so this element is always written, with
			// defaults if null was assigned through the setter.
			UngroupedReferencesSettings?.WriteXml(w);
			w.WriteEndElement();
		}

		/// <summary>
		/// Retrieves a string that represents this BibliographyGroupingSet
		/// </summary>
		public override string ToString()
		{
			// Falls back to the localized not-available text when the name is null or empty.
			return !string.IsNullOrEmpty(Name) ? Name : $"{Strings.NA}";
		}

		#endregion Methods
	}

	/// <summary>
	/// Settings for the heading that gathers citations no grouping claimed: its caption, whether it
	/// goes first or last, and whether it appears at all.
	/// </summary>
	[DataContract]
	public class UngroupedReferencesSettings
	{
		#region Properties

		[DataMember]
		public string Caption { get; set; }

		/// <summary>
		/// DefaultValue is metadata only and does not assign Top; a new instance starts at the
		/// enum's zero value.
		/// </summary>
		[DataMember]
		[DefaultValue(typeof(UngroupedReferencesPosition), nameof(UngroupedReferencesPosition.Top))]
		public virtual UngroupedReferencesPosition Position { get; set; }

		[DataMember]
		public bool Suppress { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Reads whichever of Caption, Position and Suppress are present, and absent elements keep
		/// their values. Suppress must read as True or False, which matches the text WriteXml
		/// produces.
		/// </summary>
		internal virtual void ReadXml(System.Xml.XmlReader r)
		{
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Caption":
						Caption = r.ReadElementContentAsString();
						break;

					case "Position":
						Position = r.ReadElementContentAsString().ParseEnum<UngroupedReferencesPosition>();
						break;

					case "Suppress":
						Suppress = Convert.ToBoolean(r.ReadElementContentAsString());
						break;
				}
			}
		}

		internal virtual void WriteXml(XmlWriterSafe w)
		{
			w.WriteStartElement("UngroupedReferencesSettings");
			// A null or empty caption is omitted, so reading it back leaves Caption unchanged.
			if (!string.IsNullOrEmpty(Caption))
			{
				w.WriteElementString("Caption", Caption);
			}
			w.WriteElementString("Position", Position.ToString());
			w.WriteElementString("Suppress", Suppress.ToString());
			w.WriteEndElement();
		}

		#endregion Methods
	}

	/// <summary>
	/// Ungrouped-references settings that add a caption type and default to the bottom position.
	/// </summary>
	[DataContract]
	public class EmptyReferencesSettings : UngroupedReferencesSettings
	{
		#region Constructors

		/// <summary>
		/// Sets Bottom explicitly because the DefaultValue attribute on Position assigns nothing.
		/// </summary>
		public EmptyReferencesSettings()
		{
			Position = UngroupedReferencesPosition.Bottom;
		}

		#endregion Constructors

		#region Properties

		[DataMember]
		public BibliographyGroupingCaptionType CaptionType { get; set; }

		/// <summary>
		/// This override has its own backing value, separate from the base auto-property.
		/// </summary>
		[DataMember]
		[DefaultValue(typeof(UngroupedReferencesPosition), nameof(UngroupedReferencesPosition.Bottom))]
		public override UngroupedReferencesPosition Position { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Maps a grouping type to its localized all-none text; any type not listed returns an
		/// empty string.
		/// </summary>
		public static string GetAutoText(BibliographyGroupingType groupingType)
		{
			switch (groupingType)
			{
				case BibliographyGroupingType.AuthorsOrEditorsOrInstitutions:
					return ControlTexts.BibliographyGrouping_PersonAll_None;

				case BibliographyGroupingType.Categories:
					return ControlTexts.BibliographyGrouping_CategoryAll_None;

				case BibliographyGroupingType.CreatedBy:
					return ControlTexts.BibliographyGrouping_CreatedByAll_None;

				case BibliographyGroupingType.CustomField1:
					return ControlTexts.BibliographyGrouping_CustomField1All_None;

				case BibliographyGroupingType.CustomField2:
					return ControlTexts.BibliographyGrouping_CustomField2All_None;

				case BibliographyGroupingType.CustomField3:
					return ControlTexts.BibliographyGrouping_CustomField3All_None;

				case BibliographyGroupingType.CustomField4:
					return ControlTexts.BibliographyGrouping_CustomField4All_None;

				case BibliographyGroupingType.CustomField5:
					return ControlTexts.BibliographyGrouping_CustomField5All_None;

				case BibliographyGroupingType.CustomField6:
					return ControlTexts.BibliographyGrouping_CustomField6All_None;

				case BibliographyGroupingType.CustomField7:
					return ControlTexts.BibliographyGrouping_CustomField7All_None;

				case BibliographyGroupingType.CustomField8:
					return ControlTexts.BibliographyGrouping_CustomField8All_None;

				case BibliographyGroupingType.CustomField9:
					return ControlTexts.BibliographyGrouping_CustomField9All_None;

				case BibliographyGroupingType.Groups:
					return ControlTexts.BibliographyGrouping_GroupAll_None;

				case BibliographyGroupingType.Keywords:
					return ControlTexts.BibliographyGrouping_KeywordAll_None;

				case BibliographyGroupingType.ModifiedBy:
					return ControlTexts.BibliographyGrouping_ModifiedByAll_None;

				case BibliographyGroupingType.Periodical:
					return ControlTexts.BibliographyGrouping_PeriodicalAll_None;

				case BibliographyGroupingType.Publishers:
					return ControlTexts.BibliographyGrouping_PublisherAll_None;

				case BibliographyGroupingType.SeriesTitle:
					return ControlTexts.BibliographyGrouping_SeriesTitleAll_None;

				case BibliographyGroupingType.Tasks:
					return ControlTexts.BibliographyGrouping_TaskAll_None;

				case BibliographyGroupingType.YearResolved:
					return ControlTexts.BibliographyGrouping_YearResolvedAll_None;

				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Same as the base reader, with CaptionType read as well.
		/// </summary>
		internal override void ReadXml(System.Xml.XmlReader r)
		{
			while (r.ReadToElement())
			{
				switch (r.Name)
				{
					case "Caption":
						Caption = r.ReadElementContentAsString();
						break;
					case "CaptionType":
						CaptionType = r.ReadElementContentAsString().ParseEnum<BibliographyGroupingCaptionType>();
						break;
					case "Position":
						Position = r.ReadElementContentAsString().ParseEnum<UngroupedReferencesPosition>();
						break;
					case "Suppress":
						Suppress = Convert.ToBoolean(r.ReadElementContentAsString());
						break;
				}
			}
		}

		internal override void WriteXml(XmlWriterSafe w)
		{
			// Uses the same element name as the base class and adds a CaptionType element before
			// Position.
			w.WriteStartElement("UngroupedReferencesSettings");
			if (!string.IsNullOrEmpty(Caption))
			{
				w.WriteElementString("Caption", Caption);
			}
			w.WriteElementString("CaptionType", CaptionType.ToString());
			w.WriteElementString("Position", Position.ToString());
			w.WriteElementString("Suppress", Suppress.ToString());
			w.WriteEndElement();
		}

		#endregion Methods
	}
}

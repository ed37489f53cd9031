/*
 * Holds the per-project settings and keeps them in step with the owning Project. Values live in
 * the base settings store through GetValue/SetValue, and a few collections are also cached in
 * fields so later reads return the same instance. Two XML layouts are handled: LoadXml/SaveXml use
 * a ProjectSettings element, while LoadXmlC4/SaveXmlC4 use a CitaviUserSettings document that can
 * also carry per-user values. Before saving, saved searches referenced by grouping sets are copied
 * into those groupings; after loading, embedded copies are added back to SavedSearches when no
 * search of that name exists. Changes to several properties are reported to the Project through
 * OnSettingsChanged.
 */
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Collections;
using ZenlaNia.Drawing;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace ZenlaNia.Citavi
{
	[CitaviSettings(CloudSync = true)]
	[Serializable]
	public class ProjectSettings : CitaviSettingsBase
	{
		#region Fields

		/// <summary>
		/// Cache for the grouping set chosen by ActiveBibliographyGroupingSetId; with the flag and
		/// lock below it is filled once by LazyInitializer and cleared whenever that id is set.
		/// </summary>
		private BibliographyGroupingSet _ActiveBibliographyGroupingSet;
		/// <summary>
		/// False means the cached set must be looked up again on the next get; the
		/// ActiveBibliographyGroupingSetId setter resets it to false.
		/// </summary>
		private bool _ActiveBibliographyGroupingSetInitialized;
		/// <summary>
		/// Passed by ref to LazyInitializer and also locked by the ActiveBibliographyGroupingSet
		/// setter, so the lazy lookup and an explicit set do not interleave.
		/// </summary>
		private object _ActiveBibliographyGroupingSetSyncLock = new object();
		/// <summary>
		/// Backing cache for BibliographyGroupingSets; it is read directly in several places so
		/// that checking for content does not trigger lazy creation.
		/// </summary>
		private NotificationCollection<BibliographyGroupingSet> _BibliographyGroupingSets;
		private CustomFieldSettingsCollection _CustomFieldSettingsCollection;
		/// <summary>
		/// Owning project, not serialized; it is null on instances built by the JsonConstructor,
		/// and then change notifications to the project and project-dependent values are skipped.
		/// </summary>
		[NonSerialized]
		private Project _Project;
		private NotificationCollection<SavedSearch> _SavedSearches;

		#endregion Fields

		#region Methods

		#region Protected Overriden Methods

		/// <summary>
		/// Maps selected property names to project-level settings change events before passing the
		/// change to the base class. Without a project nothing is raised, not even the base call.
		/// </summary>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Project == null)
			{
				return;
			}

			switch (e.PropertyName)
			{
				// Matched by a literal string because no property of that name is declared in this
				// class.
				case "AutoSave":
					Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.AutoSave));
					break;

				case nameof(ColorSchemeIdentifier):
					Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.ColorScheme));
					break;

				case nameof(Description):
					Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.Description));
					break;
			}

			base.OnPropertyChanged(sender, e);
		}

		/// <summary>
		/// Runs after settings are loaded, including the explicit call at the end of LoadXml. With
		/// no project it returns early and skips the base handler.
		/// </summary>
		protected override void OnSettingsLoaded(object sender, SettingsLoadedEventArgs e)
		{
			if (Project == null)
			{
				return;
			}

			// As we serialze the Project Configuration into the Project Settings, we need to copy the IsUtc-value too:
			if (Project.DesktopProjectConfiguration != null)
			{
				Project.DesktopProjectConfiguration.WasUtcWhenLoaded = IsUtc;
			}


			// Restores saved searches embedded into groupings by OnSettingsSaving. For each
			// SavedSearches grouping whose SavedSearch is set and whose FilterValue matches no
			// existing search name (case-insensitive), a JSON clone is added. For example, a
			// grouping with FilterValue "open" is added only if no search named "open" or "OPEN"
			// exists. Checking the backing field avoids creating the collection when there are no
			// sets.
			if (_BibliographyGroupingSets != null)
			{
				SavedSearches.AddRange(BibliographyGroupingSets
						.Where(groupingSet => groupingSet.HasGroupings)
						.SelectMany(groupingSet => groupingSet.Groupings,
						(groupingSet, grouping) => new { groupingSet, grouping })
							.Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches
								&& a.grouping.SavedSearch != null
								&& !SavedSearches.Any(savedSearch => savedSearch.Name.Equals(a.grouping.FilterValue, StringComparison.OrdinalIgnoreCase)))
							.Select(a => a.grouping.SavedSearch.JsonClone()));
			}

			base.OnSettingsLoaded(sender, e);
		}

		protected override void OnSettingsSaving(object sender, EventArgs e)
		{
			// Before saving, each SavedSearches grouping gets a fresh JSON clone of the search
			// whose name equals its FilterValue, so the grouping set carries its search with it.
			// This match is ordinal and case-sensitive, unlike the case-insensitive match on load;
			// groupings with no matching search keep whatever copy they already hold.
			if (_BibliographyGroupingSets != null && _BibliographyGroupingSets.Any())
			{
				foreach (var a in BibliographyGroupingSets
					.Where(groupingSet => groupingSet.HasGroupings)
					.SelectMany(groupingSet => groupingSet.Groupings,
					(groupingSet, grouping) => new { groupingSet, grouping })
						.Where(a => a.grouping.GroupingType == BibliographyGroupingType.SavedSearches)
						.Select(a => new { a, savedSearch = SavedSearches.FirstOrDefault(s => s.Name.Equals(a.grouping.FilterValue, StringComparison.Ordinal)) })
						.Select(a => new { Grouping = a.a.grouping, SavedSearch = a.savedSearch }))
				{
					if (a.SavedSearch != null)
					{
						a.Grouping.SavedSearch = a.SavedSearch.JsonClone();
					}
				}
			}

			base.OnSettingsSaving(sender, e);
		}

		#endregion Protected Overriden Methods

		#region Public Methods

		/// <summary>
		/// Asks each grouping set that has a Version to check for updates, one after another. The
		/// first exception ends the loop, is sent to telemetry and is not rethrown, so the
		/// remaining sets are not checked.
		/// </summary>
		public async Task CheckForBibliographyGroupingSetUpdatesAsync()
		{
			try
			{
				foreach (var item in BibliographyGroupingSets)
				{
					if (item.Version != null)
					{
						await item.CheckForUpdatesAsync(CancellationToken.None);
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Parameterless constructor for JSON deserialization; it backs the settings with an
		/// in-memory store and leaves the project null.
		/// </summary>
		[JsonConstructor]
		private ProjectSettings() : base(new CitaviSettingsProvider(new InMemorySettingsStore(IdentityType.Windows), CitaviSettingsType.Project))
		{
		}

		/// <summary>
		/// Normal constructor binding the settings to their project and a storage provider.
		/// </summary>
		public ProjectSettings(Project project, CitaviSettingsProvider provider) : base(provider)
		{
			_Project = project;
		}

		/// <summary>
		/// Reads the CitaviUserSettings XML written by SaveXmlC4, and also a layout with a
		/// ProjectSettings root or flat FreeText1 elements. Events are suspended while reading and
		/// restored in finally; any exception goes to telemetry and is swallowed, keeping whatever
		/// values were read before the failure.
		/// </summary>
		internal void LoadXmlC4(string settingsXml)
		{
			try
			{
				SuspendEvents = true;

				using (var sr = new StringReader(settingsXml))
				{
					using (var r = XmlReader.Create(sr))
					{
						var version = new Version(0, 0, 0, 0);

						while (r.ReadToElement())
						{
							switch (r.Name)
							{
								case "CitaviUserSettings":
									// Takes the first attribute as the version; new Version throws
									// on a non-version string, which ends the load through the
									// catch.
									r.MoveToFirstAttribute();
									version = new Version(r.Value);
									r.MoveToElement();
									break;
								case "ProjectSettings":
									r.MoveToFirstAttribute();
									version = new Version(r.Value);
									r.MoveToElement();
									break;
								case "ColorSchema":
								case "ColorScheme":
									// Unknown or unparsable scheme names fall back to Grape.
									ColorScheme = ColorSchemes.GetColorScheme(Enum.TryParse<ColorSchemeIdentifier>(r.ReadElementContentAsString(), ignoreCase: true, result: out ColorSchemeIdentifier colorSchemeIdentifier) ? colorSchemeIdentifier : ColorSchemeIdentifier.Grape);
									break;
								case "CustomFields":
									using (var subReader = r.ReadSubtree())
									{
										CustomFields = new CustomFieldSettingsCollection(this);
										CustomFields.LoadC4Settings(subReader);
									}
									break;
								// The older layout stores custom fields as flat elements; the
								// first one triggers LoadC2Settings with the reader positioned
								// there. Any later one is skipped whenever the cached collection
								// is already set, including by an earlier CustomFields element.
								case "FreeText1LabelName":
									if (_CustomFieldSettingsCollection != null)
									{
										break;
									}
									CustomFields = new CustomFieldSettingsCollection(this);
									CustomFields.LoadC2Settings(r, version);
									break;
								case "FreeText1CompareType":
									if (_CustomFieldSettingsCollection != null)
									{
										break;
									}
									CustomFields = new CustomFieldSettingsCollection(this);
									CustomFields.LoadC2Settings(r, version);
									break;
								case "Description":
									Description = r.ReadElementContentAsString();
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			finally
			{
				SuspendEvents = false;
			}
		}

		/// <summary>
		/// Reads a ProjectSettings element as written by SaveXml. Events are suspended while each
		/// known child is read; then the dirty state is cleared and OnSettingsLoaded runs with
		/// events already re-enabled so its changes are raised. Unlike LoadXmlC4, exceptions reach
		/// the caller, and finally only resets SuspendEvents.
		/// </summary>
		internal void LoadXml(XmlReader r)
		{
			try
			{
				SuspendEvents = true;
				EnsureInitialized();

				while (r.ReadToElement())
				{
					switch (r.Name)
					{
						case "ActiveBibliographyGroupingSetId":
							// An unparsable id leaves the previous active set unchanged.
							if (Guid.TryParse(r.ReadElementContentAsString(), out Guid activeBibliographyGroupingSetId))
							{
								ActiveBibliographyGroupingSetId = activeBibliographyGroupingSetId;
							}
							break;

						case "AttachmentsFolderPath":
							AttachmentsFolderPath = r.ReadElementContentAsString();
							break;

						case "BibliographyGroupingSets":
							// Goes through the setter: with a cached collection, ReplaceBy is
							// called with this empty one and the cached instance is kept. Sets are
							// then added to whatever BibliographyGroupingSets returns.
							BibliographyGroupingSets = new NotificationCollection<BibliographyGroupingSet>();
							using (var subReader = r.ReadSubtree())
							{
								// Each set is read through its own subtree reader, so a set's Load
								// cannot read past the end of its element.
								while (subReader.ReadToFollowing("BibliographyGroupingSet"))
								{
									using (var subSubReader = subReader.ReadSubtree())
									{
										var setting = new BibliographyGroupingSet();
										setting.Load(subSubReader);
										BibliographyGroupingSets.Add(setting);
									}
								}
							}
							break;

						case "ColorScheme":
						case "ColorSchema":
							// Unknown or unparsable names fall back to Grape, as in LoadXmlC4.
							ColorSchemeIdentifier = Enum.TryParse<ColorSchemeIdentifier>(r.ReadElementContentAsString(), ignoreCase: true, result: out ColorSchemeIdentifier colorSchemeIdentifier) ? colorSchemeIdentifier : ColorSchemeIdentifier.Grape;
							break;

						case "CustomFields":
							using (var subReader = r.ReadSubtree())
							{
								CustomFields = new CustomFieldSettingsCollection(this);
								CustomFields.LoadC4Settings(subReader);
							}
							break;

						case "Description":
							Description = r.ReadElementContentAsString();
							break;

						case "IsUtc":
							IsUtc = r.ReadElementContentAsBoolean();
							break;

						case "LastChangeTime":
							// Parsed with the current culture, matching the culture-dependent
							// ToString in SaveXml; an unparsable value keeps the old time.
							if (DateTime.TryParse(r.ReadElementContentAsString(), out DateTime lastChangeTime))
							{
								LastChangeTime = lastChangeTime;
							}
							break;

						case "SavedSearches":
							using (var subReader = r.ReadSubtree())
							{
								// The setter either refills the cached collection or builds a new
								// one from this empty one; searches are then added to whatever
								// SavedSearches returns.
								SavedSearches = new NotificationCollection<SavedSearch>();
								while (subReader.ReadToFollowing("SavedSearch"))
								{
									var savedSearch = new SavedSearch();
									using (var subSubReader = subReader.ReadSubtree())
									{
										savedSearch.LoadXml(subSubReader);
									}
									SavedSearches.Add(savedSearch);
								}
							}
							break;
					}
				}

				// Cleared before OnSettingsLoaded so the values just read are not treated as
				// unsaved changes.
				ResetDirtyState();
				SuspendEvents = false;
				OnSettingsLoaded(this, new SettingsLoadedEventArgs(null));
			}
			finally
			{
				SuspendEvents = false;
			}
		}

		/// <summary>
		/// Builds a new collection from the given settings, bound to this instance, and stores it
		/// through the CustomFields setter.
		/// </summary>
		internal void ReplaceCustomFieldSettings(CustomFieldSettingsCollection settings)
		{
			CustomFields = new CustomFieldSettingsCollection(this, settings);
		}

		/// <summary>
		/// Both overloads only forward to the base implementation.
		/// </summary>
		public override Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken)
			=> base.SaveAsync(ignoreDirtyState, cancellationToken);

		public override Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken = default, bool isCloudSync = false)
			=> base.SaveAsync(ignoreDirtyState, cancellationToken, isCloudSync);

		/// <summary>
		/// Writes the project settings as one ProjectSettings element in the order LoadXml reads
		/// them. Empty grouping set and saved search collections are omitted, and their backing
		/// fields are read directly so saving does not create them; an empty active set id is
		/// omitted too.
		/// </summary>
		internal void SaveXml(XmlWriterSafe w)
		{
			w.WriteStartElement("ProjectSettings");

	#nullable disable
			if (ActiveBibliographyGroupingSetId != Guid.Empty)
				w.WriteElementString("ActiveBibliographyGroupingSetId", ActiveBibliographyGroupingSetId.ToString());

			w.WriteStartElement("AttachmentsFolderPath");
			w.WriteString(AttachmentsFolderPath);
			w.WriteEndElement();

			if (_BibliographyGroupingSets != null && _BibliographyGroupingSets.Any())
			{
				w.WriteStartElement("BibliographyGroupingSets");
				foreach (var setting in _BibliographyGroupingSets)
				{
					setting.Save(w);
				}
				w.WriteEndElement();
			}
			w.WriteStartElement("ColorScheme");
			// Written as CDATA; LoadXml reads the element content and parses it back into the
			// identifier.
			w.WriteCData(ColorScheme.Identifier.ToString());
			w.WriteEndElement();

			CustomFields.SaveXml(w, "CustomFields");

			w.WriteStartElement("Description");
			w.WriteCData(Description);
			w.WriteEndElement();

			w.WriteElementValue("IsUtc", IsUtc);

			// Trimmed to whole seconds and formatted with the current culture, which LoadXml's
			// DateTime.TryParse expects.
			w.WriteElementString("LastChangeTime", LastChangeTime.TrimToSecond().ToString());

			if (_SavedSearches != null && _SavedSearches.Any())
			{
				w.WriteStartElement("SavedSearches");
				foreach (var savedSearch in _SavedSearches)
				{
					savedSearch.SaveXml(w);
				}
				w.WriteEndElement();
			}

			w.WriteEndElement();
	#nullable enable
		}

		/// <summary>
		/// Builds the CitaviUserSettings document read by LoadXmlC4, with the application version
		/// as root attribute. Project values are always written; user values are written only when
		/// userSettings is given, and each list only when non-empty, so passing null yields just
		/// the project part.
		/// </summary>
		internal string SaveXmlC4(ProjectUserSettings? userSettings = null /* Optional to support Saving Settings for all users */)
		{
			var sb = new StringBuilder();
			using (var sWriter = new StringWriter(sb))
			{
				using (var wSafe = XmlWriterSafe.Create(sWriter, new XmlWriterSettings { Indent = true }))
				{
					wSafe.WriteStartDocument(standalone: true);
					wSafe.WriteStartElement("CitaviUserSettings");

					wSafe.WriteAttributeString("version", Environment.InformationalVersion.ToString());

					if (userSettings != null)
						if (userSettings.ActiveCategoryId != Guid.Empty)
							wSafe.WriteElementString("ActiveCategoryId", userSettings.ActiveCategoryId.ToString());

					// When the style object is already loaded, both its id and file name are
					// written; otherwise only the stored id is written, without forcing the style
					// to load.
					if (userSettings != null && userSettings._citationStyle != null)
					{
						wSafe.WriteElementString("CitationStyleId", userSettings.CitationStyle.Id.ToString());
						wSafe.WriteElementString("CitationStyleFileName", userSettings.CitationStyle.FileName);
					}
					else if (userSettings != null && userSettings.CitationStyleId != Guid.Empty) // its lazy-initialized
						wSafe.WriteElementString("CitationStyleId", userSettings.CitationStyleId.ToString());

					wSafe.WriteElementString("ColorScheme", ColorScheme.Identifier.ToString());

					CustomFields.SaveXml(wSafe, "CustomFields");

					wSafe.WriteStartElement("Description");
					wSafe.WriteCData(Description);
					wSafe.WriteEndElement();

					if (userSettings != null && userSettings.ExpandedCategoryNodes != null && userSettings.ExpandedCategoryNodes.Count() > 0)
					{
						wSafe.WriteStartElement("ExpandedCategoryNodes");
						// Items are joined with a pipe character into one CDATA value.
						wSafe.WriteCData(CollectionUtility.ToString(userSettings.ExpandedCategoryNodes, seperator: "|"));
						wSafe.WriteEndElement();
					}

					if (userSettings != null && userSettings.LastAssignedCategoryIds != null && userSettings.LastAssignedCategoryIds.Count() > 0)
					{
						wSafe.WriteStartElement("LastAssignedCategoryIds");
						wSafe.WriteCData(CollectionUtility.ToString(userSettings.LastAssignedCategoryIds, seperator: "|"));
						wSafe.WriteEndElement();
					}

					if (userSettings != null)
						if (userSettings.LastReferenceId != Guid.Empty)
							wSafe.WriteElementString("LastReferenceId", userSettings.LastReferenceId.ToString());

					if (userSettings != null && userSettings.SearchMruQueries != null && userSettings.SearchMruQueries.Count() > 0)
					{
						string delimiter = "\r\n";
						// Queries are joined with CR LF, so "a" and "b" become "a\r\nb". Aggregate
						// needs at least one element, which the count check above ensures.
						string searchMruQuerys = userSettings.SearchMruQueries.Aggregate((i, j) => i + delimiter + j);
						wSafe.WriteStartElement("SearchMruQueries");
						wSafe.WriteCData(searchMruQuerys);
						wSafe.WriteEndElement();
					}

					// Each sort property is written as its descriptor and direction strings; the
					// import sort order below uses the same layout.
					if (userSettings != null && userSettings.SortOrder != null && userSettings.SortOrder.Count() > 0)
					{
						wSafe.WriteStartElement("SortOrder");
						foreach (var item in userSettings.SortOrder)
						{
							wSafe.WriteStartElement("SortProperty");
							wSafe.WriteElementString("ReferencePropertyId", item.PropertyDescriptor.ToString());
							wSafe.WriteElementString("SortDirection", item.SortDirection.ToString());
							wSafe.WriteEndElement();
						}
						wSafe.WriteEndElement();
					}

					if (userSettings != null && userSettings.SortOrderImport != null && userSettings.SortOrderImport.Count() > 0)
					{
						wSafe.WriteStartElement("SortOrderImport");
						foreach (var item in userSettings.SortOrderImport)
						{
							wSafe.WriteStartElement("SortProperty");
							wSafe.WriteElementString("ReferencePropertyId", item.PropertyDescriptor.ToString());
							wSafe.WriteElementString("SortDirection", item.SortDirection.ToString());
							wSafe.WriteEndElement();
						}
						wSafe.WriteEndElement();
					}

					if (userSettings != null)
						wSafe.WriteElementString("ShowCategoryClassification", userSettings.ShowCategoryClassification.ToString().ToLowerInvariant());

					wSafe.WriteEndElement();
				}
			}
			return sb.ToString();
		}

		#region Browsable(false) API

		/// <summary>
		/// Public entry hidden from IntelliSense that routes to the internal AttachmentsFolderPath
		/// setter, including its shared-folder check.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetAttachmentsFolderPath(string path)
		{
			AttachmentsFolderPath = path;
		}

		#endregion Browsable(false) API

		/// <summary>
		/// Lets code outside this class set LastChangeTime, whose setter is private.
		/// </summary>
		internal void SetLastChangeTime(DateTime lastChangeTime)
		{
			LastChangeTime = lastChangeTime;
		}

		#endregion Public Methods

		#endregion Methods

		#region Properties

		#region Public Properties

		#region Not serialized

		/// <summary>
		/// GroupingSetId is serialized by custom code. BibliographyGroupingSet is not.
		/// </summary>
		public BibliographyGroupingSet ActiveBibliographyGroupingSet
		{
			// Looks up the set with the stored id once and caches the result, including null,
			// until the id changes. No id gives null, as does an id with no matching set.
			get => LazyInitializer.EnsureInitialized(ref _ActiveBibliographyGroupingSet, ref _ActiveBibliographyGroupingSetInitialized, ref _ActiveBibliographyGroupingSetSyncLock, () =>
			{
				if (!ActiveBibliographyGroupingSetId.HasValue)
				{
					return null;
				}

				return BibliographyGroupingSets.Where(item => item.Id == ActiveBibliographyGroupingSetId).FirstOrDefault();
			});

			// Stores the given set as already resolved, then records its id. The id setter clears
			// the cache, so after a real change the next get looks the set up again by id. The
			// notification is sent only when the id changed and the project has a desktop
			// configuration.
			set
			{
				lock (_ActiveBibliographyGroupingSetSyncLock)
				{
					_ActiveBibliographyGroupingSet = value;
					_ActiveBibliographyGroupingSetInitialized = true;
				}

				Guid? newActiveBibliographyGroupingSetId = value?.Id;

				if (ActiveBibliographyGroupingSetId == newActiveBibliographyGroupingSetId)
				{
					return;
				}

				ActiveBibliographyGroupingSetId = newActiveBibliographyGroupingSetId;

				if (_Project is not null && _Project.DesktopProjectConfiguration is not null)
				{
					_Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.ActiveBibliographyGroupingSet));
				}
			}
		}

		#endregion Not serialized

		#region Settings Fields

		[CitaviSettingsProperty(false)]
		[DataMember]
		public string AttachmentsFolderPath
		{
			// Desktop cloud and volatile projects, and projects ignoring the shared path, always
			// use the project's default attachments folder. Otherwise the stored path is returned;
			// if it is empty and an admin shared folder is set, Path.Combine of that folder and
			// the project name is used, so shared folder S and project P give S joined with P.
			get
			{
				if (Project?.ProjectType == ProjectType.DesktopCloud)
				{
					return Project.Addresses.DefaultAttachmentsFolderPath;
				}

				if (Project?.ProjectType == ProjectType.Volatile)
				{
					return Project.Addresses.DefaultAttachmentsFolderPath;
				}

				if (Project?.IgnoreSharedAttachmentPath ?? false)
				{
					return Project.Addresses.DefaultAttachmentsFolderPath;
				}

				var path = GetValue<string>();
				if (string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(AdminSettings.SharedAttachmentsFolder) && Project != null)
				{
					path = Path.Combine(AdminSettings.SharedAttachmentsFolder, Project.Name);
				}
				return path;
			}
			internal set
			{
				// A value equal to the computed shared default is ignored: nothing is stored, so
				// the getter keeps deriving it, and any earlier stored path stays. The comparison
				// is case-sensitive.
				if (!string.IsNullOrEmpty(AdminSettings.SharedAttachmentsFolder) && (Project != null && string.Equals(value, Path.Combine(AdminSettings.SharedAttachmentsFolder, Project.Name), StringComparison.InvariantCulture)))
				{
					return;
				}

				SetValue(value);
			}
		}

		[DataMember]
		public bool AutoExportPdfAnnotations
		{
			get => GetValue<bool>();
			set => SetValue(value);
		}

		[DataMember]
		public NotificationCollection<BibliographyGroupingSet> BibliographyGroupingSets
		{
			// Filled on first read through GetValueOrCreateInstance, with AutoSort turned on, and
			// cached afterwards.
			get => LazyInitializer.EnsureInitialized(ref _BibliographyGroupingSets, () =>
			{
	#nullable disable
				var v = GetValueOrCreateInstance<NotificationCollection<BibliographyGroupingSet>>(nameof(BibliographyGroupingSets), false, false, false, true);
				v.AutoSort = true;
				return v;
	#nullable enable
			});
			// Null clears both the cache and the stored value. With a cached collection, the
			// cached instance is kept and filled through ReplaceBy; otherwise the given collection
			// is stored and cached. A change event follows in every case when the project has a
			// desktop configuration.
			set
			{
				if (value == null)
				{
					_BibliographyGroupingSets = null;
					SetValue(null);
				}
				else if (_BibliographyGroupingSets != null)
				{
					_BibliographyGroupingSets.ReplaceBy(value);
				}
				else
				{
					SetValue(value);
					_BibliographyGroupingSets = value;
					_BibliographyGroupingSets.AutoSort = true;
				}

				if (_Project is not null && _Project.DesktopProjectConfiguration is not null)
				{
					_Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.BibliographyGroupingSets));
				}
			}
		}

		public ColorScheme ColorScheme
		{
			// Resolved from the stored identifier on each read.
			get => ColorSchemes.GetColorScheme(ColorSchemeIdentifier);
			// Null maps to Grape. With a desktop configuration, the known project entry with the
			// same connection identifier (case-insensitive) gets the same identifier and the
			// engine reports a ProjectColorScheme change; with no such entry nothing more happens.
			set
			{
				ColorSchemeIdentifier = value is null ? ColorSchemeIdentifier.Grape : value.Identifier;
				if (_Project is not null)
				{
					if (_Project.DesktopProjectConfiguration is not null)
					{
						var knownProject = _Project.Engine.Settings.General.KnownProjects.FirstOrDefault(item => item.ConnectionIdentifier.Equals(_Project.DesktopProjectConfiguration.ConnectionIdentifier, StringComparison.OrdinalIgnoreCase));
						if (knownProject != null)
						{
							knownProject.ColorSchemeIdentifier = ColorSchemeIdentifier;
							_Project.Engine.OnSettingsChanged(this, "ProjectColorScheme");
						}
					}
				}
			}
		}

		[DataMember]
		[DefaultValue(ColorSchemeIdentifier.Grape)]
		public ColorSchemeIdentifier ColorSchemeIdentifier
		{
			get => GetValue<ColorSchemeIdentifier>();
			set => SetValue(value);
		}

		[DataMember]
		public CustomFieldSettingsCollection CustomFields
		{
			// Resolved once from the stored value; if nothing is stored, a new collection is
			// created and stored. Either way its ProjectSettings points back to this instance.
			get
			{
				if (_CustomFieldSettingsCollection == null)
				{
					_CustomFieldSettingsCollection = GetValue<CustomFieldSettingsCollection>();
					if (_CustomFieldSettingsCollection == null)
					{
						_CustomFieldSettingsCollection = new CustomFieldSettingsCollection(this) { ProjectSettings = this };
						SetValue(_CustomFieldSettingsCollection);
					}
					else
					{
						_CustomFieldSettingsCollection.ProjectSettings = this;
					}
				}

				return _CustomFieldSettingsCollection;
			}
			// A null value is stored as is; the next get then finds nothing stored and creates a
			// fresh collection.
			internal set
			{
				_CustomFieldSettingsCollection = value;
				if (_CustomFieldSettingsCollection != null)
				{
					_CustomFieldSettingsCollection.ProjectSettings = this;
				}
				SetValue(value);
			}
		}

		[DataMember]
		[DefaultValue("")]
		public string Description
		{
			get => GetValue<string>();
			// Non-empty text goes through StringUtility.Clean, and null is stored as an empty
			// string; ProjectName below follows the same rule.
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					value = StringUtility.Clean(value);
				}

				SetValue(value ?? string.Empty);
			}
		}

		[DataMember]
		public int? ImportGroupCount
		{
			// A missing value reads as 25 and stored values below 5 read as 5, so 3 gives 5 and 40
			// gives 40; the getter never returns null. The setter also raises values below 5 to 5
			// but stores null as null.
			get
			{
				var count = GetValue<int?>();
				return count is not null ? Math.Max(5, count.Value) : 25;
			}

			set
			{
				if (value is not null && value < 5)
				{
					value = 5;
				}

				SetValue(value);
			}
		}

		[DataMember]
		public bool IsUtc
		{
			// Volatile and Word add-in projects always report UTC, whatever value is stored.
			get
			{
				if (Project?.ProjectType == ProjectType.Volatile)
				{
					return true;
				}

				if (Project?.ProjectType == ProjectType.WordAddIn)
				{
					return true;
				}

				return GetValue<bool>();
			}
			internal set => SetValue(value);
		}

		[DataMember]
		[CitaviSettingsProperty(false)]
		public DateTime LastChangeTime
		{
			// Reads as Environment.NullDate when nothing is stored.
			get => GetValueOrGetDefault(ZenlaNia.Environment.NullDate);
			private set => SetValue(value);
		}

		[DataMember]
		public string ProjectName
		{
			get => GetValue<string>();
			set
			{
				if (!string.IsNullOrEmpty(value))
				{
					value = StringUtility.Clean(value);
				}

				SetValue(value ?? string.Empty);
			}
		}

		public Project Project => _Project;

		[DataMember]
		public NotificationCollection<SavedSearch> SavedSearches
		{
			// Filled on first read through GetValueOrCreateInstance, with AutoSort on, and cached
			// afterwards.
			get
			{
				if (_SavedSearches == null)
				{
					_SavedSearches = GetValueOrCreateInstance<NotificationCollection<SavedSearch>>(nameof(SavedSearches), false, true, true, true);
					_SavedSearches.AutoSort = true;
				}
				return _SavedSearches;
			}
			// Same pattern as BibliographyGroupingSets, except that null returns without a change
			// event, and a new collection is filled by copying the given items with notifications
			// suspended, so the caller's collection is not the one stored.
			set
			{
				if (value == null)
				{
					_SavedSearches = null;
					SetValue(null);
					return;
				}
				if (_SavedSearches != null)
				{
					_SavedSearches.ReplaceBy(value);
				}
				else
				{
					_SavedSearches = new NotificationCollection<SavedSearch>(false, true, true, true);
					_SavedSearches.AutoSort = true;
					_SavedSearches.SuspendNotification();
					_SavedSearches.AddRange(value);
					_SavedSearches.ResumeNotification();

					SetValue(_SavedSearches);
				}
				if (_Project is not null && _Project.DesktopProjectConfiguration is not null)
				{
					_Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.SavedSearches));
				}
			}
		}

		#endregion Settings Fields

		#region Activity Sets

		/// <summary>
		/// Stored id of the active grouping set; being private, it is changed from outside only
		/// through ActiveBibliographyGroupingSet.
		/// </summary>
		[DataMember]
		private Guid? ActiveBibliographyGroupingSetId
		{
			get => GetValue<Guid>();

			// Clearing the cache before storing makes the next ActiveBibliographyGroupingSet get
			// look the set up again with the new id.
			set
			{
				_ActiveBibliographyGroupingSet = null;
				_ActiveBibliographyGroupingSetInitialized = false;

				SetValue(value);
			}
		}

		#endregion Activity Sets

		#endregion Public Properties

		#endregion Properties
	}
}

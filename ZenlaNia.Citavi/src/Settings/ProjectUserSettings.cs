/*
 * Holds a project's per-user view state and citation style choice, keeps the values through the
 * base settings class, and reads and writes them as XML in two layouts. LoadXml and SaveXml handle
 * one nested element inside a larger document. LoadXmlC4 and SaveXmlC4 handle a standalone string.
 * The citation style is kept twice: CitationStyleId is the persisted key, and _citationStyle is a
 * lazily resolved object whose ChangeComplete event is observed. Changing the id clears the cache,
 * so the next CitationStyle read resolves it again. Style changes mark every project reference for
 * RTF refresh and raise a settings-changed notification on the Project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.Settings
{
	[CitaviSettings(UsesKeyDanger = true, UsesRelativeFileNames = true)]
	public class ProjectUserSettings : CitaviSettingsBase, IDisposable
	{
		#region Fields

		/// <summary>
		/// Resolved style for CitationStyleId. It is not persisted. Null means the CitationStyle
		/// getter resolves it again on the next read.
		/// </summary>
		[NonSerialized]
		internal CitationStyle _citationStyle;

		/// <summary>
		/// Owning project, set once by the constructor. The null checks in OnPropertyChanged,
		/// ShowCategoryClassification, SaveAsync and the change handler let those paths run without
		/// one.
		/// </summary>
		[NonSerialized]
		private Project _project;

		#endregion

		#region Methods

		/// <summary>
		/// Turns two property changes into project-level notifications: CitationStyleId maps to
		/// ProjectSettingsType.CitationStyle, and ShowCategoryClassification maps to its own type.
		/// Without a project the method returns before calling the base implementation, so base
		/// handling is skipped as well.
		/// </summary>
		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (Project==null) return;

			switch (e.PropertyName)
			{
				case nameof(CitationStyleId):
					Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CitationStyle));
					break;
				case "ShowCategoryClassification":
					Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.ShowCategoryClassification));
					break;
				default:
					break;
			}

			base.OnPropertyChanged(sender, e);
		}

		#endregion

		#region Constructors

		internal ProjectUserSettings(Project project, CitaviSettingsProvider provider)
			: base(provider)
		{
			_project = project;
		}

		#endregion

		#region Properties

		[EditorBrowsable(EditorBrowsableState.Never)] [DataMember] [CitaviSettingsProperty(UsesKeyDanger = false)] public Guid ActiveCategoryId { get => GetValue<Guid>(); set => SetValue(value); }

		public CitationStyle CitationStyle
		{
			get
			{
				if (_citationStyle == null)
				{
					// An unset id in a non-volatile project goes straight to the default style. A
					// volatile project with an unset id takes the lookup branch below instead and
					// asks the manager for Guid.Empty.
					if (CitationStyleId == Guid.Empty && Project.ProjectType != ProjectType.Volatile)
					{
						_citationStyle = Project.Engine.CitationStyleManager.CitaviDefaultCitationStyle;
						ObserveCitationStyle(start: true);
					}
					else
					{
						try
						{
							// An unknown id yields the default style rather than null. For
							// example, if CitationStyleId names a style that Get no longer
							// returns, the default is cached and observed.
							_citationStyle = Project.Engine.CitationStyleManager.Get(CitationStyleId) ?? Project.Engine.CitationStyleManager.CitaviDefaultCitationStyle;
							ObserveCitationStyle(start: true);
						}
						catch (Exception e)
						{
							// If the lookup throws, the failure is logged as a warning and the
							// default is cached without subscribing to its ChangeComplete event.
							e.TrackException(SeverityLevel.Warning);
							_citationStyle = Project.Engine.CitationStyleManager.CitaviDefaultCitationStyle;
						}
					}
				}
				return _citationStyle;
			}
			set
			{
				// This is a reference comparison, so assigning the instance already cached does
				// nothing, not even RTF invalidation.
				if (value != _citationStyle)
				{
					// Detaches from the old style first, so its later changes no longer refresh
					// this project's references.
					if (_citationStyle != null) ObserveCitationStyle(start: false);

					// The default style chosen here is cached but not observed, so its
					// ChangeComplete does not reach CitationStyle_ChangeComplete.
					if (value == null) //Setting default citation style
					{
						_citationStyle = Project.Engine.CitationStyleManager.CitaviDefaultCitationStyle;
					}
					else
					{
						_citationStyle = value;
						ObserveCitationStyle(start: true);
					}
					// Writing the id after the cache is set keeps the cache, because the
					// CitationStyleId setter clears _citationStyle only when the new id differs
					// from the cached style's Id.
					CitationStyleId = _citationStyle.Id;

					// Each reference is flagged with UpdateRtf so its RTF is refreshed under the
					// new style.
					foreach (Reference reference in Project.References)
					{
						reference.UpdateRtf = true;
					}
				}
			}
		}

		/// <summary>
		/// Persisted key for the style. Setting an id that differs from the cached style's Id drops
		/// _citationStyle. For example, loading a stored id while another style is cached makes the
		/// next CitationStyle read resolve the stored id. Setting the same id keeps the cache.
		/// </summary>
		[DataMember]
		public Guid CitationStyleId { get => GetValue<Guid>(); set { SetValue(value); if (value != _citationStyle?.Id) _citationStyle = null; } }

		/// <summary>
		/// Maps a reference id to a location id. SaveXml writes each pair as
		/// "referenceId|locationId", and ValidateDefaultLocations prunes pairs whose reference or
		/// location no longer exists.
		/// </summary>
		[DataMember] [CitaviSettingsProperty(UsesKeyDanger = true)] public Dictionary<Guid, Guid> DefaultLocations
		{
			get => GetValueOrCreateInstance<Dictionary<Guid, Guid>>();
			set => SetValue(value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)] [DataMember] [CitaviSettingsProperty(UsesKeyDanger = false)] public List<Guid> ExpandedCategoryNodes
		{
			get => GetValueOrCreateInstance<List<Guid>>();
			set => SetValue(value);
		}

		[EditorBrowsable(EditorBrowsableState.Never)] [DataMember] [CitaviSettingsProperty(UsesKeyDanger = false)] public List<Guid> LastAssignedCategoryIds
		{
			get => GetValueOrCreateInstance<List<Guid>>();
			set => SetValue(value);
		}

		[DataMember] [CitaviSettingsProperty(UsesKeyDanger = false)] public Guid LastReferenceId
		{
			get => GetValue<Guid>();
			set
			{
				// Guid.Empty is ignored, so the setter cannot clear this value and the last stored
				// id stays.
				if (value == Guid.Empty) return;
				SetValue(value);
			}
		}

		public Project Project => _project;

		[DataMember] [DefaultValue(true)] public bool ShowCategoryClassification
		{
			get => GetValue<bool>();
			set
			{
				// Returning on an unchanged value avoids the store and the cache reset below. When
				// the value does change, the project's category full-name cache dictionary is set
				// to null.
				if (value == GetValue<bool>()) return;
				SetValue(value);
				if (Project != null && Project._allCategories != null) Project._allCategories._fullNameCacheDictionary = null;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)] [DataMember] public List<string> SearchMruQueries
		{
			get => GetValueOrCreateInstance<List<string>>();
			set => SetValue(value);
		}

		[DataMember] public List<PropertySortDescriptor<Reference>> SortOrder
		{
			get
			{
				List<PropertySortDescriptor<Reference>> value = GetValue<List<PropertySortDescriptor<Reference>>>();

				// The first read with nothing stored creates the author/year/title order and
				// stores it. Later reads return that same list, and SaveXml writes it.
				if (value == null)
				{
					value = ReferenceComparer.AuthorYearTitle.GetSortDescriptors();
					SetValue(value);
				}

				return value;
			}

			set => SetValue(value);
		}

		[DataMember] public List<PropertySortDescriptor<Reference>> SortOrderImport
		{
			get
			{
				// Uses the same lazy default as SortOrder, but the list is kept independently of
				// SortOrder.
				List<PropertySortDescriptor<Reference>> value = GetValue<List<PropertySortDescriptor<Reference>>>();

				if (value == null)
				{
					value = ReferenceComparer.AuthorYearTitle.GetSortDescriptors();
					SetValue(value);
				}

				return value;
			}

			set => SetValue(value);
		}

		#endregion

		#region Methods
		
		public async Task ChangeCitationStyleAsync(KnownCitationStyle knownCitationStyle)
		{
			// If the manager returns null, the current style is kept. Otherwise the assignment
			// goes through the CitationStyle setter, with its unsubscribe, id update and RTF
			// invalidation.
			var citationStyle = await Project.Engine.CitationStyleManager.GetAsync(knownCitationStyle, CancellationToken.None);
			if (citationStyle != null) CitationStyle = citationStyle;
		}

		public void Dispose()
		{
			Dispose(disposing: true);
		}

		/// <summary>
		/// Only detaches the ChangeComplete handler from the cached style; nothing else is
		/// released.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing && _citationStyle != null)
				ObserveCitationStyle(start: false);
		}

		/// <summary>
		/// Does nothing when no style is cached. Start and stop calls pair on the same instance,
		/// which is why the setter stops before replacing _citationStyle.
		/// </summary>
		private void ObserveCitationStyle(bool start)
		{
			if (_citationStyle == null)
				return; //No Citation Style currently selected

			if (start)
				_citationStyle.ChangeComplete += CitationStyle_ChangeComplete;
			else
				_citationStyle.ChangeComplete -= CitationStyle_ChangeComplete;
		}

		/// <summary>
		/// Applies each recognised child element of r to its property. SuspendEvents is held for
		/// the whole read and released in finally. ResetDirtyState runs only when the loop ends
		/// without an exception, so freshly loaded values are not counted as unsaved changes. An
		/// exception outside the sort blocks ends the read at that element, keeps the values
		/// already applied and is logged as a warning.
		/// </summary>
		internal void LoadXml(XmlReader r)
		{
			try
			{
				SuspendEvents = true;
				while (r.ReadToElement())
				{
					switch (r.Name)
					{
						case nameof(ActiveCategoryId):
							ActiveCategoryId = new Guid(r.ReadElementContentAsString());
							break;
						case nameof(CitationStyleId):
							// A malformed id is skipped quietly. By contrast, the Guid constructor
							// used for ActiveCategoryId and LastReferenceId throws on bad text and
							// ends the whole load.
							if (Guid.TryParse(r.ReadElementContentAsString(), out Guid citationStyleId))
								CitationStyleId = citationStyleId;
							break;
						case nameof(DefaultLocations):
							// Each DefaultLocation holds "referenceId|locationId". For example,
							// text "A|B" stores DefaultLocations[A] = B, and a repeated reference
							// id overwrites the earlier location.
							using (var subReader = r.ReadSubtree())
							{
								while (subReader.ReadToFollowing("DefaultLocation"))
								{
									var defaultLocation = subReader.ReadString();
									var referenceId = new Guid(defaultLocation.Split('|')[0]);
									var locationId = new Guid(defaultLocation.Split('|')[1]);
									DefaultLocations[referenceId] = locationId;
								}
							}
							break;
						case nameof(ExpandedCategoryNodes):
							// Ids are pipe-separated with empty entries dropped, so "A||B|" yields
							// the two Guids A and B.
							ExpandedCategoryNodes = r.ReadElementContentAsString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Guid(id)).ToList();
							break;
						case nameof(LastAssignedCategoryIds):
							LastAssignedCategoryIds = r.ReadElementContentAsString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Guid(id)).ToList();
							break;
						case nameof(LastReferenceId):
							LastReferenceId = new Guid(r.ReadElementContentAsString());
							break;
						case "ShowCategoryClassification":
							ShowCategoryClassification = r.ReadElementContentAsBoolean();
							break;
						case "SearchMruQueries":
							// Queries are joined with CRLF on save. Splitting on both CRLF and LF
							// also accepts LF-only text, and blank lines are dropped.
							SearchMruQueries = r.ReadElementContentAsString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
							break;
						case nameof(SortOrder):
							// Each SortProperty supplies a ReferencePropertyId followed by a
							// SortDirection. A failure is logged as an error and keeps the
							// descriptors parsed before it. An empty result falls back to
							// ShortTitleAscending, not the AuthorYearTitle default used by the
							// SortOrder getter.
							var s = new List<PropertySortDescriptor<Reference>>();

							try
							{
								using (var subReader = r.ReadSubtree())
								{
									while (subReader.ReadToFollowing("SortProperty"))
									{
										subReader.ReadToFollowing("ReferencePropertyId");
										var property = subReader.ReadElementContentAsString();
										var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(property);

										subReader.ReadToFollowing("SortDirection");
										var sortOrder = subReader.ReadEnum<ListSortDirection>();
										s.Add(new PropertySortDescriptor<Reference>(descriptor, sortOrder));
									}
								}
							}
							catch (Exception e)
							{
								e.TrackException(SeverityLevel.Error);
							}

							if (!s.Any())
								s.AddRange(ReferenceComparer.ShortTitleAscending.GetSortDescriptors());
							
							SortOrder = s;

							break;
						case nameof(SortOrderImport):
							// Uses the same parsing and fallback as the SortOrder case, but stores
							// the result in SortOrderImport.
							var t = new List<PropertySortDescriptor<Reference>>();

							try
							{
								using (var subReader = r.ReadSubtree())
								{
									while (subReader.ReadToFollowing("SortProperty"))
									{
										subReader.ReadToFollowing("ReferencePropertyId");
										var property = subReader.ReadElementContentAsString();
										var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(property);

										subReader.ReadToFollowing("SortDirection");
										var sortOrder = subReader.ReadEnum<ListSortDirection>();
										t.Add(new PropertySortDescriptor<Reference>(descriptor, sortOrder));
									}
								}
							}
							catch (Exception e)
							{
								e.TrackException(SeverityLevel.Error);
							}

							if (!t.Any())
								t.AddRange(ReferenceComparer.ShortTitleAscending.GetSortDescriptors());

							SortOrderImport = t;

							break;
					}
				}
				ResetDirtyState();
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning);
			}
			finally
			{
				SuspendEvents = false;
			}

		}

		/// <summary>
		/// Parses a standalone settings document with the same element rules as LoadXml, except
		/// that it has no DefaultLocations case and does not touch SuspendEvents or the dirty
		/// state. Any exception outside the sort blocks stops parsing, keeps the values already
		/// applied and is logged as a warning.
		/// </summary>
		internal void LoadXmlC4(string settingsXml)
		{
			try
			{
				using (var textReader = new StringReader(settingsXml))
				{
					using (var r = XmlReader.Create(textReader))
					{
						while (r.ReadToElement())
						{
							switch (r.Name)
							{
								case "ActiveCategoryId":
									ActiveCategoryId = new Guid(r.ReadElementContentAsString());
									break;
								case "CitationStyleId":
									if (Guid.TryParse(r.ReadElementContentAsString(), out Guid citationStyleId))
										CitationStyleId = citationStyleId;

									break;
								case "ExpandedCategoryNodes":
									ExpandedCategoryNodes = r.ReadElementContentAsString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Guid(id)).ToList();
									break;
								case "LastAssignedCategoryIds":
									LastAssignedCategoryIds = r.ReadElementContentAsString().Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Select(id => new Guid(id)).ToList();
									break;
								case "LastReferenceId":
									LastReferenceId = new Guid(r.ReadElementContentAsString());
									break;
								case "ShowCategoryClassification":
									ShowCategoryClassification = r.ReadElementContentAsBoolean();
									break;
								case "SearchMruQueries":
									SearchMruQueries = r.ReadElementContentAsString().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
									break;
								case "SortOrder":
									var s = new List<PropertySortDescriptor<Reference>>();

									try
									{
										using (var subReader = r.ReadSubtree())
										{
											while (subReader.ReadToFollowing("SortProperty"))
											{
												subReader.ReadToFollowing("ReferencePropertyId");
												var property = subReader.ReadElementContentAsString();
												var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(property);

												subReader.ReadToFollowing("SortDirection");
												var sortOrder = subReader.ReadEnum<ListSortDirection>();
												s.Add(new PropertySortDescriptor<Reference>(descriptor, sortOrder));
											}
										}
									}
									catch (Exception e)
									{
										e.TrackException(SeverityLevel.Error);
									}

									if (!s.Any())
										s.AddRange(ReferenceComparer.ShortTitleAscending.GetSortDescriptors());

									SortOrder = s;

									break;
								case "SortOrderImport":
									var t = new List<PropertySortDescriptor<Reference>>();

									try
									{
										using (var subReader = r.ReadSubtree())
										{
											while (subReader.ReadToFollowing("SortProperty"))
											{
												subReader.ReadToFollowing("ReferencePropertyId");
												var property = subReader.ReadElementContentAsString();
												var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(property);

												subReader.ReadToFollowing("SortDirection");
												var sortOrder = subReader.ReadEnum<ListSortDirection>();
												t.Add(new PropertySortDescriptor<Reference>(descriptor, sortOrder));
											}
										}
									}
									catch (Exception e)
									{
										e.TrackException(SeverityLevel.Error);
									}

									if (!t.Any())
										t.AddRange(ReferenceComparer.ShortTitleAscending.GetSortDescriptors());

									SortOrderImport = t;

									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				ex.TrackException(SeverityLevel.Warning);
			}
		}

		/// <summary>
		/// Clean up invalid default locations
		/// </summary>
		public void ValidateDefaultLocations()
		{
			if (!DefaultLocations.Any())
				return;

			// First drops pairs whose reference id is no longer in Project.References, then pairs
			// whose location id is not in Project.AllLocations. A pair that fails either test is
			// removed.
			DefaultLocations.RemoveAll(item => Project.References.FindId(item.Key) == null);
			DefaultLocations.RemoveAll(item => Project.AllLocations.FindId(item.Value) == null);
		}

		internal void SaveXml(XmlWriterSafe w)
		{
			// Writes one ProjectUserSettings element into an outer document. Ids, lists and sort
			// orders that are empty are left out, while ShowCategoryClassification is written
			// every time.
			w.WriteStartElement(nameof(ProjectUserSettings));

			if (ActiveCategoryId != Guid.Empty) w.WriteElementString(nameof(ActiveCategoryId), ActiveCategoryId.ToString());

			if (CitationStyleId != Guid.Empty) w.WriteElementString("CitationStyleId", CitationStyleId.ToString());

			if (DefaultLocations.Count() > 0)
			{
				w.WriteStartElement("DefaultLocations");

				foreach (var item in DefaultLocations)
					w.WriteElementString("DefaultLocation", $"{item.Key}|{item.Value}");

				w.WriteEndElement(); // DefaultLocations
			}

			if (LastReferenceId != Guid.Empty) w.WriteElementString("LastReferenceId", LastReferenceId.ToString());

			if (ExpandedCategoryNodes.Count() > 0)
			{
				w.WriteStartElement("ExpandedCategoryNodes");
				w.WriteCData(ExpandedCategoryNodes.ToString("|"));
				w.WriteEndElement();
			}

			if (LastAssignedCategoryIds.Any())
			{
				w.WriteStartElement("LastAssignedCategoryIds");
				w.WriteCData(LastAssignedCategoryIds.ToString("|"));
				w.WriteEndElement();
			}
			// Lowercase "true"/"false" matches the xs:boolean form that
			// ReadElementContentAsBoolean parses on load; the "True" produced by bool.ToString
			// would not match.
			w.WriteElementString("ShowCategoryClassification", ShowCategoryClassification.ToString().ToLowerInvariant());

			if (SearchMruQueries != null)
			{
				// Aggregate without a seed throws on an empty sequence, which is why the count is
				// checked first. Two queries "a" and "b" become "a\r\nb", which LoadXml splits
				// back apart.
				if (SearchMruQueries.Count() > 0)
				{
					var delimiter = "\r\n";
					var searchQueryString = SearchMruQueries.Aggregate((i, j) => i + delimiter + j);
					w.WriteStartElement("SearchMruQueries");
					w.WriteCData(searchQueryString);
					w.WriteEndElement();
				}
			}

			if (SortOrder.Any())
			{
				w.WriteStartElement(nameof(SortOrder));

				foreach (var sort in SortOrder)
				{
					w.WriteStartElement("SortProperty");
					// The descriptor's ToString text is what LoadXml later passes to
					// ReferencePropertyDescriptor.GetPropertyDescriptor, and the direction is
					// written as the enum name that ReadEnum reads back.
					w.WriteElementString("ReferencePropertyId", sort.PropertyDescriptor.ToString());
					w.WriteElementString("SortDirection", sort.SortDirection.ToString());
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}

			if (SortOrderImport.Any())
			{
				w.WriteStartElement(nameof(SortOrderImport));

				foreach (var sort in SortOrderImport)
				{
					w.WriteStartElement("SortProperty");
					w.WriteElementString("ReferencePropertyId", sort.PropertyDescriptor.ToString());
					w.WriteElementString("SortDirection", sort.SortDirection.ToString());
					w.WriteEndElement();
				}
				w.WriteEndElement();
			}

			w.WriteEndElement();
		}

		internal string SaveXmlC4()
		{
			// Builds a standalone indented document with a version attribute for LoadXmlC4, and
			// does not write DefaultLocations. The style id comes from the cached _citationStyle
			// rather than CitationStyleId, so no style id is written when nothing is cached.
			// CitationStyleFileName is written alongside it, but LoadXmlC4 has no case for that
			// element.
			var builder = new StringBuilder();
			using (var textWriter = new StringWriter(builder))
			{
				using (var w = XmlWriterSafe.Create(textWriter, new XmlWriterSettings() { Indent = true }))
				{
					w.WriteStartDocument(true);

					w.WriteStartElement(nameof(ProjectUserSettings));
					w.WriteAttributeString("version", Environment.InformationalVersion.ToString());

					if (ActiveCategoryId != Guid.Empty)
						w.WriteElementString("ActiveCategoryId", ActiveCategoryId.ToString());

					if (_citationStyle != null)
					{
						w.WriteElementString("CitationStyleId", _citationStyle.Id.ToString());
						w.WriteElementString("CitationStyleFileName", _citationStyle.FileName);
					}

					if (ExpandedCategoryNodes.Count() > 0)
					{
						w.WriteStartElement("ExpandedCategoryNodes");
						w.WriteCData(ExpandedCategoryNodes.ToString("|"));
						w.WriteEndElement();
					}

					if (LastAssignedCategoryIds.Any())
					{
						w.WriteStartElement("LastAssignedCategoryIds");
						w.WriteCData(LastAssignedCategoryIds.ToString("|"));
						w.WriteEndElement();
					}
					w.WriteElementString("ShowCategoryClassification", ShowCategoryClassification.ToString().ToLowerInvariant());

					if (SearchMruQueries != null)
					{
						if (SearchMruQueries.Count() > 0)
						{
							var delimiter = "\r\n";
							var searchQueryString = SearchMruQueries.Aggregate((i, j) => i + delimiter + j);
							w.WriteStartElement("SearchMruQueries");
							w.WriteCData(searchQueryString);
							w.WriteEndElement();
						}
					}

					if (SortOrder.Any()) // save current SortOrder
					{
						w.WriteStartElement("SortOrder");

						foreach (var sort in SortOrder)
						{
							w.WriteStartElement("SortProperty");
							w.WriteElementString("ReferencePropertyId", sort.PropertyDescriptor.ToString());
							w.WriteElementString("SortDirection", sort.SortDirection.ToString());
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}

					if (SortOrderImport.Any()) // save current SortOrderImport
					{
						w.WriteStartElement("SortOrderImport");

						foreach (var sort in SortOrderImport)
						{
							w.WriteStartElement("SortProperty");
							w.WriteElementString("ReferencePropertyId", sort.PropertyDescriptor.ToString());
							// The element written here is SortDirection, which is what the loader
							// looks for.
							w.WriteElementString("SortDirection", sort.SortDirection.ToString());
							w.WriteEndElement();
						}
						w.WriteEndElement();
					}

					w.WriteEndElement();
				}
			}
			return builder.ToString();
		}

		public override Task SaveAsync(bool ignoreDirtyState, CancellationToken cancellationToken)
		{
			// Prunes stale default locations before the base class saves. Without a project the
			// pruning is skipped, because it needs the project's reference and location lists.
			if (Project != null)
				ValidateDefaultLocations();

			return base.SaveAsync(ignoreDirtyState, cancellationToken);
		}

		/// <summary>
		/// Handles a completed change reported by the observed style. It flags every reference for
		/// RTF update and raises the same CitationStyle notification that a CitationStyleId change
		/// produces in OnPropertyChanged.
		/// </summary>
		private void CitationStyle_ChangeComplete(object sender, EventArgs e)
		{
			if (Project == null)
				return;

			foreach (Reference r in Project.References)
				r.UpdateRtf = true;

			Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CitationStyle));
		}
		#endregion
	}
}

/*
 * Presents one Reference as a table row, exposing its fields as string, date, bool or bitmap
 * properties that a caller reads by name, and writes most plain text fields straight back to the
 * reference through setters. The plain columns cut long texts to 10000 characters, replace tabs
 * with spaces and cap person lists at 50 names. The GroupBy columns give a grouping value. Some
 * are derived from a date, the cover or the online address (the "mode" keys). Others pick one
 * element of a list-valued field by an index stored per fan-out property (the "fan-out" keys).
 * Static helpers map plain column keys, GroupBy keys, ReferencePropertyDescriptor and
 * FanOutProperty values onto each other, and the multiplicity and atom-collection methods tell a
 * caller how many rows a fan-out yields. Observe hooks the reference's PropertyChanged and
 * re-raises each change under the names of the properties here that depend on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell.AddOns.ExportToZip
{
	/// <summary>
	/// All row data lives in the wrapped reference except the cover cache and the fan-out indices,
	/// so two items over the same reference differ only in those indices and in their cached cover.
	/// </summary>
	internal class ReferenceTableDisplayItem : ZenlaNia.Controls.IDisplayItem<Reference>, INotifyPropertyChanged
	{
		#region Private Fields

		/// <summary>
		/// Nearly every property dereferences this without a null check, so it must be set, by the
		/// constructor or the Reference setter, before any property is read or Observe is called.
		/// </summary>
		private Reference _reference;

		/// <summary>
		/// Holds the last cover loaded by Cover. It is set together with _coverBitmapPath and
		/// reused only while the resolved cover path still matches that path.
		/// </summary>
		private Bitmap _coverBitmap;

		/// <summary>
		/// The local path _coverBitmap was loaded from. Cover compares it to the current path
		/// ignoring case to decide whether the cached bitmap still applies.
		/// </summary>
		private string _coverBitmapPath;

		/// <summary>
		/// Ordered pairs of a fan-out property and an element index, appended by
		/// SetGroupByFanOutListIndexNEW. While this is null, every GroupBy fan-out getter falls
		/// back to the whole list. Lookups return the first pair whose property id and display id
		/// both match, so a later pair with the same key is never read.
		/// </summary>
		private List<KeyValuePair<FanOutProperty, int>> _groupByFanOutListIndicesNEW;

		#endregion Private Fields

		#region Events

		/// <summary>
		/// Raised through OnPropertyChanged, chiefly from Reference_PropertyChanged while
		/// Observe(true) is in effect. Observe(false) removes every handler at once.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null-conditional invoke makes raising with no subscribers a no-op, so change
		/// forwarding needs no guard of its own.
		/// </summary>
		internal void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion Events

		#region Constructors

		/// <summary>
		/// Leaves the reference null. The Reference setter has to supply one before any property or
		/// Observe is used.
		/// </summary>
		public ReferenceTableDisplayItem()
		{
        }

		/// <summary>
		/// Stores the given reference as is, so every setter below edits that reference directly.
		/// </summary>
		internal ReferenceTableDisplayItem(Reference reference)
		{
			_reference = reference;
		}

		#endregion Constructors

		#region Properties

		public string Abstract
		{
			get
			{
				// Keeps at most the first 10000 characters; a 25000-character abstract becomes
				// 10000 characters, and a shorter one is kept whole.
				var abstractText = _reference.Abstract.Text.Length > 10000 ? _reference.Abstract.Text.Substring(0,10000) : _reference.Abstract.Text;
				// Each tab becomes a space, so the value never carries a tab. Evaluation and
				// TableOfContents apply the same cut and replacement.
				return abstractText.Replace("\t", " ");
			}
		}

		public string AccessDate
		{
			get => _reference.AccessDate;
			set => _reference.AccessDate = value;
		}

		public string SourceEntityLinks
		{
			get
			{
				// Keeps only links whose source is this very reference object, compared by
				// identity through the object cast, and whose target is also a Reference. Links to
				// other kinds of entity are left out.
				var sourceReferenceLinks = Reference.EntityLinks.Where(entityLink => (object)entityLink.Source == Reference && entityLink.Target is Reference).ToList();
				if (!sourceReferenceLinks.Any())
					return string.Empty;

				// Orders the links by their own default comparison, so the text does not depend on
				// the order of the EntityLinks collection.
				sourceReferenceLinks.Sort();
				var sb = new StringBuilder();
				foreach (var referenceLink in sourceReferenceLinks)
				{
					// A link with target data shows it in parentheses after the target; one
					// without shows the target alone.
					sb.Append(string.IsNullOrEmpty(referenceLink.TargetData) ? referenceLink.Target.ToString() : $"{referenceLink.Target} ({referenceLink.TargetData})");
					sb.Append("; ");
				}

				// Drops the trailing "; ". For links to A, and to B with target data "p. 3", the
				// builder holds "A; B (p. 3); " and the result is "A; B (p. 3)". The list is
				// non-empty here, so the length is at least 2.
				return sb.ToString(0, sb.Length - 2);
			}
		}

		public string Additions
		{
			get => _reference.Additions;
			set => _reference.Additions = value;
		}

		public string Affiliation
		{
			get => _reference.Affiliation;
			set => _reference.Affiliation = value;
		}

		public string ArxivId
		{
			get => _reference.ArxivId;
			set => _reference.ArxivId = value;
		}

		/// <summary>
		/// With more than 50 authors, the first 50 are joined with "; " and " et al." is added; 51
		/// authors give 50 names plus " et al.". With 50 or fewer, the collection's own ToString is
		/// used. Collaborators, Editors, Organizations, OthersInvolved, Translators and
		/// AuthorsOrEditorsOrOrganizations follow the same rule.
		/// </summary>
		public string Authors => _reference.Authors.Count > 50 ? _reference.Authors.Take(50).ToString("; ") + " et al." : _reference.Authors.ToString();

		public string AuthorsOrEditorsOrOrganizations => _reference.AuthorsOrEditorsOrOrganizations.Count > 50 ? _reference.AuthorsOrEditorsOrOrganizations.Take(50).ToString("; ") + " et al." : _reference.AuthorsOrEditorsOrOrganizations.ToString();

		public string BibTeXKey => _reference.BibTeXKey;

		public string Categories => _reference.Categories.ToString();

		public string CitationKey => _reference.CitationKey;

		public string Collaborators => _reference.Collaborators.Count > 50 ? _reference.Collaborators.Take(50).ToString("; ") + " et al." : _reference.Collaborators.ToString();

		/// <summary>
		/// The bitmap is loaded once per cover file and returned again on later reads. It is an
		/// in-memory copy, so the file is not kept open. Any of these gives null: no cover, a path
		/// that is not a file, a missing file, or an image the Bitmap constructor cannot load.
		/// </summary>
		public Bitmap Cover
		{
			get 
			{
				// The cover path is resolved on every read, so a changed cover on the reference is
				// seen without any notification.
				var coverPath = _reference.CoverPath.Resolve();
				// The local path must be non-empty and name an existing file before any loading is
				// tried. Failing any check returns null and leaves the cache untouched.
				if (coverPath != null && coverPath.IsFile && !string.IsNullOrEmpty(coverPath.GetLocalPathSafe()) && File.Exists(coverPath.GetLocalPathSafe()))
				{
					try
					{
						string path = coverPath.GetLocalPathSafe();
						// A cache hit needs a cached bitmap and the same path ignoring case. A
						// different path loads a new bitmap and replaces both cache fields.
						if (_coverBitmap != null && string.Equals(_coverBitmapPath, path, StringComparison.OrdinalIgnoreCase))
						{
							return _coverBitmap;
						}
						// The bitmap read from disk is disposed when the using block ends, and
						// only the copy made from it is stored in the cache.
						using (Bitmap bitmap = new Bitmap(path))
						{
							_coverBitmap = new Bitmap(bitmap);
							_coverBitmapPath = path;
						}
						return _coverBitmap;
					}
					catch (Exception)
					{
						// Any exception while loading gives null. Both cache fields keep their
						// previous values, because they are assigned only after both bitmaps are
						// built.
						return null;
					}
				}
				return  null;
			}
		}

		public string CreatedBy => _reference.Created.FullName;

		public DateTime CreatedOn => _reference.CreatedOn;

		public string CustomField1 { get => _reference.CustomField1; set => _reference.CustomField1 = value; }

		public string CustomField2 { get => _reference.CustomField2; set => _reference.CustomField2 = value; }

		public string CustomField3 { get => _reference.CustomField3; set => _reference.CustomField3 = value; }

		public string CustomField4 { get => _reference.CustomField4; set => _reference.CustomField4 = value; }

		public string CustomField5 { get => _reference.CustomField5; set => _reference.CustomField5 = value; }

		public string CustomField6 { get => _reference.CustomField6; set => _reference.CustomField6 = value; }

		public string CustomField7 { get => _reference.CustomField7; set => _reference.CustomField7 = value; }

		public string CustomField8 { get => _reference.CustomField8; set => _reference.CustomField8 = value; }

		public string CustomField9 { get => _reference.CustomField9; set => _reference.CustomField9 = value; }

		public string Date { get => _reference.Date; set => _reference.Date = value; }

		public string Date2 { get => _reference.Date2; set => _reference.Date2 = value; }

		public string Doi => _reference.Doi;

		public string Edition
		{
			get => _reference.Edition;
			set => _reference.Edition = value;
		}

		public string EditionNumberResolved => _reference.EditionNumberResolved;

		public string Editors => _reference.Editors.Count > 50 ? _reference.Editors.Take(50).ToString("; ") + " et al." : _reference.Editors.ToString();

		/// <summary>
		/// Taken from the periodical. A reference with no periodical gives an empty string rather
		/// than null; ISSN below does the same.
		/// </summary>
		public string Eissn => Reference.Periodical == null ? string.Empty : Reference.Periodical.Eissn;

		public string Evaluation
		{
			get
			{
				// Cut to 10000 characters and stripped of tabs the same way as Abstract.
				var evaluationText = _reference.Evaluation.Text.Length > 10000 ? _reference.Evaluation.Text.Substring(0, 10000) : _reference.Evaluation.Text;
				return evaluationText.Replace("\t", " ");
			}
		}

		/// <summary>
		/// Unlike AccessDate, returns a DateTime when DateTimeInformation can parse the stored
		/// text. Text it cannot parse gives null, so all such rows share one null value.
		/// </summary>
		public DateTime? GroupByAccessDate
		{
			get
			{
				DateTime temp;

				if (DateTimeInformation.TryParse(_reference.AccessDate, out temp))
				{
					return temp;
				}
				else
				{
					return null;
				}
			}
		}

		public string GroupByAuthors
		{
			get
			{
				// -1 means no fan-out index is stored for authors.
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Authors);

				if (index == -1)
				{
					// With no index, the row shows the capped Authors text.
					return Authors;
				}
				else
				{
					// With an index, the row shows a single author: for authors A, B and C, index
					// 1 gives B. The index is used without a range check, so it must fit the
					// current list. The same pattern serves Categories, Collaborators, Groups,
					// Keywords, Organizations, OthersInvolved, Publishers, Tasks and Translators.
					return _reference.Authors[index].ToString();
				}
			}
		}

		public string GroupByAuthorsOrEditorsOrOrganizations
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);

				if (index == -1)
				{
					return AuthorsOrEditorsOrOrganizations;
				}
				else
				{
					// Indexes the combined authors, editors or organizations list, which is the
					// same list whose count GetGroupByFanOutPropertyMultiplicity reports for this
					// property.
					return _reference.AuthorsOrEditorsOrOrganizations[index].ToString();
				}
			}
		}

		public string GroupByCategories
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Categories);

				if (index == -1)
				{
					return Categories;
				}
				else
				{
					return _reference.Categories[index].ToString();
				}
			}
		}

		public string GroupByCollaborators
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Collaborators);

				if (index == -1)
				{
					return Collaborators;
				}
				else
				{
					return _reference.Collaborators[index].ToString();
				}
			}
		}

		/// <summary>
		/// Yields the localized yes or no text. It only checks that the cover path resolves to a
		/// file, not that the file exists, so it can say yes while Cover returns null.
		/// </summary>
		public string GroupByCover => _reference.CoverPath.Resolve() == null || !_reference.CoverPath.Resolve().IsFile ? Strings.CoverNo : Strings.CoverYes;

		public string GroupByDate
		{
			get
			{
				DateTime temp;
				// Only the year of a parsed date is kept; a date parsed as 3 May 2019 groups as
				// "2019". Anything unparseable groups under the localized no-year text.
				if (DateTimeInformation.TryParse(_reference.Date, out temp))
				{
					return temp.ToString("yyyy");
				}
				return Strings.NoYearParsed;
			}
		}

		public string GroupByDate2
		{
			get
			{
				DateTime temp;
				if (DateTimeInformation.TryParse(_reference.Date2, out temp))
				{
					return temp.ToString("yyyy");
				}
				return Strings.NoYearParsed;
			}
		}

		public string GroupByEditors
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Editors);

				if (index == -1)
				{
					// Without an index this uses the collection's ToString directly, so unlike
					// Editors it has no 50-name cap.
					return _reference.Editors.ToString();
				}
				else
				{
					return _reference.Editors[index].ToString();
				}
			}
		}

		public string GroupByGroups
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Groups);

				if (index == -1)
				{
					return Groups;
				}
				else
				{
					return _reference.Groups[index].ToString();
				}
			}
		}

		public string GroupByKeywords
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Keywords);

				if (index == -1)
				{
					return Keywords;
				}
				else
				{
					return _reference.Keywords[index].ToString();
				}
			}
		}

		public string GroupByLocations
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Locations);

				// Returns an empty string when no index is set and the reference has no locations.
				// This keeps First below from running on an empty list.
				if (index == -1 && !_reference.Locations.Any()) return string.Empty;

				var distinctList = new List<string>();
				foreach (var location in _reference.Locations)
				{
					// Each location is turned into a group label with the default display id and
					// all flags false. These are the same arguments
					// GetGroupByFanOutPropertyMultiplicity uses for plain Locations, so index and
					// count refer to the same list of labels.
					distinctList.Add(GetGroupByRowLabelLocation(location));
				}

				// Locations with equal labels collapse into one entry. For example, two library
				// locations both get the generic library label and count once, and the index
				// counts positions in this deduplicated list.
				distinctList = distinctList.Distinct().ToList();

				if (index == -1)
				{
					// The list is non-empty here: either an index was set, which skips the early
					// return, or at least one location exists.
					return distinctList.First();
				}
				else
				{
					// An index past the end of the deduplicated list gives an empty string instead
					// of throwing.
					if (index < distinctList.Count)
					{
						return distinctList[index];
					}
					else
					{
						return string.Empty;
					}
				}
			}
		}

		public string GroupByLocationsElectronic
		{
			get
			{
				// The lookup key includes the display id, so an index stored for electronic
				// locations does not affect the plain Locations grouping.
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsElectronic);

				if (index == -1 && !_reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress).Any()) return string.Empty;

				var distinctList = new List<string>();
				foreach (var location in _reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress))
				{
					// Labels are built with the electronic display id, so a remote address is
					// labelled by its host; two remote addresses on the same host share one group.
					distinctList.Add(GetGroupByRowLabelLocation(location, ReferencePropertyDisplayId.LocationsElectronic));
				}

				distinctList = distinctList.Distinct().ToList();

				if (index == -1)
				{
					return distinctList.First();
				}
				else
				{
					if (index < distinctList.Count)
					{
						return distinctList[index];
					}
					else
					{
						return string.Empty;
					}
				}
			}
		}

		public string GroupByLocationsInLibrary
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInLibrary);

				// Only library locations are considered. Each is labelled by its library's text,
				// or the localized n/a text when it has no library.
				if (index == -1 && !_reference.Locations.GetLocationsOfType(LocationType.Library).Any()) return string.Empty;

				var distinctList = new List<string>();
				foreach (var location in _reference.Locations.GetLocationsOfType(LocationType.Library))
				{
					distinctList.Add(GetGroupByRowLabelLocation(location, ReferencePropertyDisplayId.LocationsInLibrary));
				}

				distinctList = distinctList.Distinct().ToList();

				if (index == -1)
				{
					return distinctList.First();
				}
				else
				{
					if (index < distinctList.Count)
					{
						return distinctList[index];
					}
					else
					{
						return string.Empty;
					}
				}
			}
		}

		public string GroupByLocationsInPrivateCollection
		{
			get
			{
				// Only private-collection locations are considered. Each is labelled by its
				// address converted to a string.
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInPrivateCollection);

				if (index == -1 && !_reference.Locations.GetLocationsOfType(LocationType.PrivateCollection).Any()) return string.Empty;

				var distinctList = new List<string>();
				foreach (var location in _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection))
				{
					distinctList.Add(GetGroupByRowLabelLocation(location, ReferencePropertyDisplayId.LocationsInPrivateCollection));
				}

				distinctList = distinctList.Distinct().ToList();

				if (index == -1)
				{
					return distinctList.First();
				}
				else
				{
					if (index < distinctList.Count)
					{
						return distinctList[index];
					}
					else
					{
						return string.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Reduces the online address to its host part through ParseUrl; worked examples are given
		/// there.
		/// </summary>
		public string GroupByOnlineAddress => ParseUrl(_reference.OnlineAddress);

		public string GroupByOrganizations
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Organizations);

				if (index == -1)
				{
					return Organizations;
				}
				else
				{
					return _reference.Organizations[index].ToString();
				}
			}
		}

		public DateTime? GroupByOriginalCheckedBy
		{
			get
			{
				DateTime temp;

				// Parses the stored text as a date; if parsing fails the result is null, just as
				// for GroupByAccessDate.
				if (DateTimeInformation.TryParse(_reference.OriginalCheckedBy, out temp))
				{
					return temp;
				}
				else
				{
					return null;
				}
			}
		}

		public string GroupByOriginalPublication
		{
			get
			{
				DateTime temp;
				if (DateTimeInformation.TryParse(_reference.OriginalPublication, out temp))
				{
					return temp.ToString("yyyy");
				}
				return Strings.NoYearParsed;
			}
		}

		public string GroupByOthersInvolved
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.OthersInvolved);

				if (index == -1)
				{
					return OthersInvolved;
				}
				else
				{
					return _reference.OthersInvolved[index].ToString();
				}
			}
		}

		public string GroupByPublishers
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Publishers);

				if (index == -1)
				{
					return Publishers;
				}
				else
				{
					return _reference.Publishers[index].ToString();
				}
			}
		}

		public string GroupByTasks
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Tasks);

				if (index == -1)
				{
					return Tasks;
				}
				else
				{
					return _reference.Tasks[index].ToString();
				}
			}
		}

		public string GroupByTranslators
		{
			get
			{
				var index = GetGroupByFanOutListIndex(ReferencePropertyId.Translators);

				if (index == -1)
				{
					return Translators;
				}
				else
				{
					return _reference.Translators[index].ToString();
				}
			}
		}

		public string GroupByYear
		{
			get
			{
				DateTime temp;
				// Uses the raw Year text. GroupByYearResolved below uses YearResolved instead,
				// with the same year-only formatting and no-year fallback.
				if (DateTimeInformation.TryParse(_reference.Year, out temp))
				{
					return temp.ToString("yyyy");
				}
				return Strings.NoYearParsed;
			}
		}

        public string GroupByYearResolved
		{
			get
			{
				DateTime temp;
				if (DateTimeInformation.TryParse(_reference.YearResolved, out temp))
				{
					return temp.ToString("yyyy");
				}
				return Strings.NoYearParsed;
			}
		}

		public string Groups => _reference.Groups.ToString();

		/// <summary>
		/// True when any electronic location points to a local file (absolute or relative file URI)
		/// or to an attachment (file or remote). A web link alone gives false.
		/// </summary>
		public bool HasAttachment => Reference.Locations.Where(location => location.LocationType == LocationType.ElectronicAddress && (location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote || location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri)).Any();

		public bool HasLabel1 => _reference.HasLabel1;

		public bool HasLabel2 => _reference.HasLabel2;

		/// <summary>
		/// Uses the identifier's ToString, so the column holds its text form.
		/// </summary>
		public string ID => _reference.Id.ToString();

		public string Isbn
		{
			get => _reference.Isbn;
			set => _reference.Isbn = value;
		}

		public string ISSN => Reference.Periodical == null ? string.Empty : Reference.Periodical.Issn;

		public string Keywords
		{
			// The getter yields the collection's text form. The setter parses text back into
			// keyword objects of the project.
			get => _reference.Keywords.ToString();
			set
			{
				// Leading and trailing spaces and semicolons are removed first. Without this, "a;
				// b; " would differ from the stored "a; b" and trigger a needless rewrite.
				value = value.Trim(' ', ';');
				var before = Reference.Keywords.ToString();
				// Text equal to the current keyword text changes nothing and raises no collection
				// change.
				if (value.Equals(before, StringComparison.Ordinal)) return;
				// The old keywords are copied before the collection is cleared or replaced,
				// because Cleanup runs afterwards and needs the previous set.
				var previousKeywords = new List<Keyword>(Reference.Keywords);
				if (string.IsNullOrEmpty(value))
				{
					Reference.Keywords.Clear();
					// Empty text removes every keyword, then hands the former ones to the
					// project's keyword Cleanup.
					Reference.Project.Keywords.Cleanup(previousKeywords);
				}
				else

				{
					var keywords = KeywordTextParser.Parse(value, Reference.Project);
					// The parsed result is compared again, because text that differs only in form
					// can still parse to the same keywords as before. In that case nothing is
					// replaced.
					if (keywords.ToString().Equals(before, StringComparison.Ordinal)) return;
					Reference.Keywords.ReplaceBy(keywords);
					// Cleanup always runs after ReplaceBy, so it sees the new state of the
					// reference.
					Reference.Project.Keywords.Cleanup(previousKeywords);
				}
			}
		}

		public string Language
		{ get => _reference.Language; set => _reference.Language = value; }

		/// <summary>
		/// Joins the library of every location that has one, with "; ", in location order.
		/// Duplicate libraries are not merged.
		/// </summary>
		public string Library => _reference.Locations.Where(location => location.Library != null).Select(location => location.Library).ToList().ToString("; ");

		/// <summary>
		/// Electronic addresses come first, then all other locations by their own ToString, joined
		/// with "; ". Collection order is kept within each part.
		/// </summary>
		public string Locations => _reference.Locations.Where(location => location.LocationType == LocationType.ElectronicAddress).Select(location => location.Address.ToString()).Concat(_reference.Locations.Where(location => location.LocationType != LocationType.ElectronicAddress).Select(location => location.ToString())).ToList().ToString("; ");

		/// <summary>
		/// Lists only the addresses of electronic locations, not the location objects.
		/// </summary>
		public string LocationsElectronic => _reference.Locations.Where(location => location.LocationType == LocationType.ElectronicAddress).Select(location => location.Address).ToList().ToString("; ");

        public string LocationsInLibrary => _reference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");

		public string LocationsInPrivateCollection => _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection).ToString("; ");

        /// <summary>
        /// Only library locations with a non-empty call number contribute; the private-collection
        /// variant further down applies the same filter.
        /// </summary>
        public string LocationsInLibraryCallNumber => _reference.Locations.Where(location => location.LocationType == LocationType.Library && !string.IsNullOrEmpty(location.CallNumber)).Select(location => location.CallNumber).ToList().ToString("; ");

		/// <summary>
		/// Private-collection locations with an empty or null address are skipped through
		/// LinkedResource.IsNullOrEmpty.
		/// </summary>
		public string LocationsInPrivateCollectionAddress => _reference.Locations.Where(location => location.LocationType == LocationType.PrivateCollection && !LinkedResource.IsNullOrEmpty(location.Address)).Select(location => location.Address).ToList().ToString("; ");

        public string LocationsInPrivateCollectionCallNumber => _reference.Locations.Where(location => location.LocationType == LocationType.PrivateCollection && !string.IsNullOrEmpty(location.CallNumber)).Select(location => location.CallNumber).ToList().ToString("; ");

		public string ModifiedBy => _reference.Modified.FullName;

		public DateTime ModifiedOn => _reference.ModifiedOn;

		public string Notes
		{
			// The getter replaces tabs with spaces. The setter stores the text as given, so tabs
			// written here come back as spaces on the next read.
			get => _reference.Notes.Replace("\t", " "); 
			set => _reference.Notes = value;
		}

		public string Number { get => _reference.Number; set => _reference.Number = value; }

		public string NumberOfVolumes
		{
			get => _reference.NumberOfVolumes;
			set => _reference.NumberOfVolumes = value;
		}

		public string OnlineAddress
		{
			get => _reference.OnlineAddress;
			set => _reference.OnlineAddress = value;
		}

		public string Organizations => _reference.Organizations.Count > 50 ? _reference.Organizations.Take(50).ToString("; ") + " et al." : _reference.Organizations.ToString();

		public string OriginalCheckedBy
		{
			get => _reference.OriginalCheckedBy;
			set => _reference.OriginalCheckedBy = value;
		}

		public string OriginalPublication
		{
			get => _reference.OriginalPublication;
			set => _reference.OriginalPublication = value;
		}

		public string OthersInvolved => _reference.OthersInvolved.Count > 50 ? _reference.OthersInvolved.Take(50).ToString("; ") + " et al." : _reference.OthersInvolved.ToString();

		public string PageCount
		{
			// Explicit conversion of the page-count value to text. The setter assigns a string
			// back to the same property.
			get => (string)_reference.PageCount;
			set => _reference.PageCount = value;
		}

		public string PageRange
		{
			get => _reference.PageRange.ToString();
			// The new range comes from the current one's Update, so the parsing of the text is
			// left to the page-range type.
			set => _reference.PageRange = _reference.PageRange.Update(value);
		}

		public string ParallelTitle
		{
			get => _reference.ParallelTitle;
			set => _reference.ParallelTitle = value;
		}

		/// <summary>
		/// Empty when the reference has no parent, otherwise the parent's text form.
		/// </summary>
		public string ParentReference => _reference.ParentReference == null ? string.Empty : _reference.ParentReference.ToString();

		public string TargetEntityLinks
		{
			get
			{
				// Mirrors SourceEntityLinks from the other side: it keeps links whose target is
				// this reference and whose source is a Reference, and shows each source with its
				// source data.
				var targetReferenceLinks = Reference.EntityLinks.Where(entityLink => (object)entityLink.Target == Reference && entityLink.Source is Reference).ToList();
				if (!targetReferenceLinks.Any())
					return string.Empty;

				targetReferenceLinks.Sort();
				var sb = new StringBuilder();
				foreach (var referenceLink in targetReferenceLinks)
				{
					sb.Append(string.IsNullOrEmpty(referenceLink.SourceData) ? referenceLink.Source.ToString() : $"{referenceLink.Source} ({referenceLink.SourceData})");
					sb.Append("; ");
				}

				// Trims the final "; " the same way as SourceEntityLinks.
				return sb.ToString(0, sb.Length - 2);
			}
		}

		public string Periodical => _reference.Periodical == null ? string.Empty : _reference.Periodical.ToString();

		public string PlaceOfPublication
		{
			get => _reference.PlaceOfPublication;
			set => _reference.PlaceOfPublication = value;
		}

		public string PmcId
		{
			get => _reference.PmcId;
			set => _reference.PmcId = value;
		}

		public string Price
		{
			get => _reference.Price;
			set => _reference.Price = value;
		}

		public string Publishers
		{
			get => _reference.Publishers.ToString();
			set
			{
				// Uses the same trim, compare, snapshot, parse and Cleanup order as the Keywords
				// setter, applied to publishers and the project's publisher list.
				value = value.Trim(' ', ';');
				var before = _reference.Publishers.ToString();
				if (value.Equals(before, StringComparison.Ordinal)) return;
				// ToList takes the snapshot before the collection changes, so Cleanup receives the
				// former publishers.
				var previousPublishers = _reference.Publishers.ToList();
				if (string.IsNullOrEmpty(value))
				{
					_reference.Publishers.Clear();
					_reference.Project.Publishers.Cleanup(previousPublishers);
				}
				else

				{
					var publishers = PublisherTextParser.Parse(value, _reference.Project);
					if (publishers.ToString().Equals(before, StringComparison.Ordinal)) return;
					_reference.Publishers.ReplaceBy(publishers);
					_reference.Project.Publishers.Cleanup(previousPublishers);
				}

			}
		}

		public string PubMedId => _reference.PubMedId;

		public short Rating => _reference.Rating;

		/// <summary>
		/// Observe hooks whichever reference is current when it runs. To swap the reference while
		/// observing, call Observe(false) before the change and Observe(true) after, so the handler
		/// moves to the new object.
		/// </summary>
		internal Reference Reference
		{
			get => _reference;
			set => _reference = value;
		}

		/// <summary>
		/// Explicit interface member that hands the wrapped reference to generic display code.
		/// </summary>
		Reference ZenlaNia.Controls.IDisplayItem<Reference>.SourceItem => Reference;

		/// <summary>
		/// Shows the reference type by its localized child name.
		/// </summary>
		public string ReferenceType => _reference.ReferenceType.NameLocalizedAsChild;

		/// <summary>
		/// Series title and its editors give an empty string when absent, otherwise their text
		/// form.
		/// </summary>
		public string SeriesTitle => _reference.SeriesTitle == null ? string.Empty : _reference.SeriesTitle.ToString();

		public string SeriesTitleEditors => _reference.SeriesTitleEditors == null ? string.Empty : _reference.SeriesTitleEditors.ToString();

		public string ShortTitle => _reference.ShortTitle;

		public string SourceOfBibliographicInformation
		{
			get => _reference.SourceOfBibliographicInformation;
			set => _reference.SourceOfBibliographicInformation = value;
		}

		public string SpecificField1
		{
			get => _reference.SpecificField1;
			set => _reference.SpecificField1 = value;
		}

		public string SpecificField2
		{
			get => _reference.SpecificField2;
			set => _reference.SpecificField2 = value;
		}

		public string SpecificField3
		{
			get => _reference.SpecificField3;
			set => _reference.SpecificField3 = value;
		}

		public string SpecificField4
		{
			get => _reference.SpecificField4;
			set => _reference.SpecificField4 = value;
		}

		public string SpecificField5
		{
			get => _reference.SpecificField5;
			set => _reference.SpecificField5 = value;
		}

		public string SpecificField6
		{
			get => _reference.SpecificField6;
			set => _reference.SpecificField6 = value;
		}

		public string SpecificField7
		{
			get => _reference.SpecificField7;
			set => _reference.SpecificField7 = value;
		}

		public string StorageMedium
		{
			get => _reference.StorageMedium;
			set => _reference.StorageMedium = value;
		}

		public string Subtitle
		{
			get => _reference.Subtitle;
			set => _reference.Subtitle = value;
		}

		public string TableOfContents
		{
			get
			{
				var tableOfContentsText = _reference.TableOfContents.Text.Length > 10000 ? _reference.TableOfContents.Text.Substring(0, 10000) : _reference.TableOfContents.Text;
				return tableOfContentsText.Replace("\t", " ");
			}
		}

		public string Tasks => _reference.Tasks.ToString();

		public string TextLinks
		{
			// Like Notes, reading replaces tabs while writing stores the text unchanged.
			get => _reference.TextLinks.Replace("\t", " "); 
			set => _reference.TextLinks = value;
		}

		public string Title
		{
			get => _reference.Title; 
			set => _reference.Title = value;
		}

		public string TitleInOtherLanguages
		{
			get => _reference.TitleInOtherLanguages;
			set => _reference.TitleInOtherLanguages = value;
		}

		public string TitleSupplement
		{
			get => _reference.TitleSupplement;
			set => _reference.TitleSupplement = value;
		}

		public string TranslatedTitle
		{
			get => _reference.TranslatedTitle;
			set => _reference.TranslatedTitle = value;
		}

		public string Translators => _reference.Translators.Count > 50 ? _reference.Translators.Take(50).ToString("; ") + " et al." : _reference.Translators.ToString();

		public string UniformTitle
		{
			get => _reference.UniformTitle;
			set => _reference.UniformTitle = value;
		}

		public string Volume
		{
			get => _reference.Volume;
			set => _reference.Volume = value;
		}

		public string Year
		{
			get => _reference.Year;
			set => _reference.Year = value;
		}

		/// <summary>
		/// Read-only; Reference_PropertyChanged raises it when Year changes.
		/// </summary>
		public string YearResolved => _reference.YearResolved;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Copies the template's index pairs into a new list, so later appends on either item do
		/// not affect the other. The template must already hold a list; a null list makes the List
		/// constructor throw ArgumentNullException.
		/// </summary>
		internal void CloneGroupByListIndices(ReferenceTableDisplayItem template)
		{
			_groupByFanOutListIndicesNEW = new List<KeyValuePair<FanOutProperty, int>>(template._groupByFanOutListIndicesNEW);
		}

		/// <summary>
		/// Maps a column key, which is the name of a property here, to the descriptor of the
		/// underlying reference field. Empty or unknown keys give null.
		/// </summary>
		public static ReferencePropertyDescriptor GetColumnPropertyDescriptor(string key)
		{
			if (string.IsNullOrEmpty(key))
				return null;

			switch (key)
			{
				case nameof(Abstract):
					return ReferencePropertyDescriptor.Abstract;
				case nameof(AccessDate):
					return ReferencePropertyDescriptor.AccessDate;
				case nameof(Additions):
					return ReferencePropertyDescriptor.Additions;
				case nameof(ArxivId):
					return ReferencePropertyDescriptor.ArxivId;
				case nameof(Authors):
					return ReferencePropertyDescriptor.Authors;
				case nameof(AuthorsOrEditorsOrOrganizations):
					return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations;
				case nameof(BibTeXKey):
					return ReferencePropertyDescriptor.BibTeXKey;
				case nameof(Categories):
					return ReferencePropertyDescriptor.Categories;
				case nameof(CitationKey):
					return ReferencePropertyDescriptor.CitationKey;
				case nameof(Collaborators):
					return ReferencePropertyDescriptor.Collaborators;
				case nameof(Cover):
					// The cover column maps to the cover path descriptor, since the bitmap is
					// derived from that path.
					return ReferencePropertyDescriptor.CoverPath;
				case nameof(CreatedBy):
					// Created and modified columns have no static descriptor field here and are
					// looked up by property id.
					return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CreatedBy);
				case nameof(CreatedOn):
					return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CreatedOn);
				case nameof(CustomField1):
					return ReferencePropertyDescriptor.CustomField1;
				case nameof(CustomField2):
					return ReferencePropertyDescriptor.CustomField2;
				case nameof(CustomField3):
					return ReferencePropertyDescriptor.CustomField3;
				case nameof(CustomField4):
					return ReferencePropertyDescriptor.CustomField4;
				case nameof(CustomField5):
					return ReferencePropertyDescriptor.CustomField5;
				case nameof(CustomField6):
					return ReferencePropertyDescriptor.CustomField6;
				case nameof(CustomField7):
					return ReferencePropertyDescriptor.CustomField7;
				case nameof(CustomField8):
					return ReferencePropertyDescriptor.CustomField8;
				case nameof(CustomField9):
					return ReferencePropertyDescriptor.CustomField9;
				case nameof(Date):
					return ReferencePropertyDescriptor.Date;
				case nameof(Date2):
					return ReferencePropertyDescriptor.Date2;
				case nameof(Doi):
					return ReferencePropertyDescriptor.Doi;
				case nameof(Edition):
					return ReferencePropertyDescriptor.Edition;
				case nameof(EditionNumberResolved):
					return ReferencePropertyDescriptor.EditionNumberResolved;
				case nameof(Editors):
					return ReferencePropertyDescriptor.Editors;
				case nameof(Evaluation):
					return ReferencePropertyDescriptor.Evaluation;
				// Each GroupBy key maps to the same descriptor as its plain column. For example,
				// GroupByDate and Date both give the Date descriptor.
				case nameof(GroupByAccessDate):
					return ReferencePropertyDescriptor.AccessDate;
				case nameof(GroupByAuthors):
					return ReferencePropertyDescriptor.Authors;
				case nameof(GroupByAuthorsOrEditorsOrOrganizations):
					return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations;
				case nameof(GroupByCategories):
					return ReferencePropertyDescriptor.Categories;
				case nameof(GroupByCollaborators):
					return ReferencePropertyDescriptor.Collaborators;
				case nameof(GroupByCover):
					return ReferencePropertyDescriptor.CoverPath;
				case nameof(GroupByDate):
					return ReferencePropertyDescriptor.Date;
				case nameof(GroupByDate2):
					return ReferencePropertyDescriptor.Date2;
				case nameof(GroupByEditors):
					return ReferencePropertyDescriptor.Editors;
				case nameof(GroupByGroups):
					return ReferencePropertyDescriptor.Groups;
				case nameof(GroupByKeywords):
					return ReferencePropertyDescriptor.Keywords;
				case nameof(GroupByLocations):
					// All four location grouping keys, and all four plain location columns below,
					// share the single Locations descriptor.
					return ReferencePropertyDescriptor.Locations;
				case nameof(GroupByLocationsElectronic):
					return ReferencePropertyDescriptor.Locations;
				case nameof(GroupByLocationsInLibrary):
					return ReferencePropertyDescriptor.Locations;
				case nameof(GroupByLocationsInPrivateCollection):
					return ReferencePropertyDescriptor.Locations;
				case nameof(GroupByOnlineAddress):
					return ReferencePropertyDescriptor.OnlineAddress;
				case nameof(GroupByOrganizations):
					return ReferencePropertyDescriptor.Organizations;
				case nameof(GroupByOriginalCheckedBy):
					return ReferencePropertyDescriptor.OriginalCheckedBy;
				case nameof(GroupByOriginalPublication):
					return ReferencePropertyDescriptor.OriginalPublication;
				case nameof(GroupByOthersInvolved):
					return ReferencePropertyDescriptor.OthersInvolved;
				case nameof(GroupByPublishers):
					return ReferencePropertyDescriptor.Publishers;
				case nameof(GroupByTasks):
					return ReferencePropertyDescriptor.Tasks;
				case nameof(GroupByTranslators):
					return ReferencePropertyDescriptor.Translators;
				case nameof(GroupByYear):
					return ReferencePropertyDescriptor.Year;
				case nameof(GroupByYearResolved):
					return ReferencePropertyDescriptor.YearResolved;
				case nameof(Groups):
					return ReferencePropertyDescriptor.Groups;
				case nameof(HasLabel1):
					return ReferencePropertyDescriptor.HasLabel1;
				case nameof(HasLabel2):
					return ReferencePropertyDescriptor.HasLabel2;
				case nameof(Isbn):
					return ReferencePropertyDescriptor.Isbn;
				case nameof(Keywords):
					return ReferencePropertyDescriptor.Keywords;
				case nameof(Language):
					return ReferencePropertyDescriptor.Language;
				case nameof(Locations):
					return ReferencePropertyDescriptor.Locations;
				case nameof(LocationsElectronic):
					return ReferencePropertyDescriptor.Locations;
				case nameof(LocationsInLibrary):
					return ReferencePropertyDescriptor.Locations;
				case nameof(LocationsInPrivateCollection):
					return ReferencePropertyDescriptor.Locations;
				case nameof(ModifiedBy):
					return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ModifiedBy);
				case nameof(ModifiedOn):
					return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ModifiedOn);
				case nameof(Notes):
					return ReferencePropertyDescriptor.Notes;
				case nameof(Number):
					return ReferencePropertyDescriptor.Number;
				case nameof(NumberOfVolumes):
					return ReferencePropertyDescriptor.NumberOfVolumes;
				case nameof(OnlineAddress):
					return ReferencePropertyDescriptor.OnlineAddress;
				case nameof(Organizations):
					return ReferencePropertyDescriptor.Organizations;
				case nameof(OriginalCheckedBy):
					return ReferencePropertyDescriptor.OriginalCheckedBy;
				case nameof(OriginalPublication):
					return ReferencePropertyDescriptor.OriginalPublication;
				case nameof(OthersInvolved):
					return ReferencePropertyDescriptor.OthersInvolved;
				case nameof(PageCount):
					return ReferencePropertyDescriptor.PageCount;
				case nameof(PageRange):
					return ReferencePropertyDescriptor.PageRange;
				case nameof(ParallelTitle):
					return ReferencePropertyDescriptor.ParallelTitle;
				case nameof(ParentReference):
					return ReferencePropertyDescriptor.ParentReference;
				case nameof(Periodical):
					return ReferencePropertyDescriptor.Periodical;
				case nameof(PlaceOfPublication):
					return ReferencePropertyDescriptor.PlaceOfPublication;
				case nameof(PmcId):
					return ReferencePropertyDescriptor.PmcId;
				case nameof(Price):
					return ReferencePropertyDescriptor.Price;
				case nameof(Publishers):
					return ReferencePropertyDescriptor.Publishers;
				case nameof(PubMedId):
					return ReferencePropertyDescriptor.PubMedId;
				case nameof(Rating):
					return ReferencePropertyDescriptor.Rating;
				case nameof(ReferenceType):
					return ReferencePropertyDescriptor.ReferenceType;
				case nameof(SeriesTitle):
					return ReferencePropertyDescriptor.SeriesTitle;
				case nameof(SeriesTitleEditors):
					return ReferencePropertyDescriptor.SeriesTitleEditors;
				case nameof(ShortTitle):
					return ReferencePropertyDescriptor.ShortTitle;
				case nameof(SourceOfBibliographicInformation):
					return ReferencePropertyDescriptor.SourceOfBibliographicInformation;
				case nameof(SpecificField1):
					return ReferencePropertyDescriptor.SpecificField1;
				case nameof(SpecificField2):
					return ReferencePropertyDescriptor.SpecificField2;
				case nameof(SpecificField3):
					return ReferencePropertyDescriptor.SpecificField3;
				case nameof(SpecificField4):
					return ReferencePropertyDescriptor.SpecificField4;
				case nameof(SpecificField5):
					return ReferencePropertyDescriptor.SpecificField5;
				case nameof(SpecificField6):
					return ReferencePropertyDescriptor.SpecificField6;
				case nameof(SpecificField7):
					return ReferencePropertyDescriptor.SpecificField7;
				case nameof(StorageMedium):
					return ReferencePropertyDescriptor.StorageMedium;
				case nameof(Subtitle):
					return ReferencePropertyDescriptor.Subtitle;
				case nameof(TableOfContents):
					return ReferencePropertyDescriptor.TableOfContents;
				case nameof(Tasks):
					return ReferencePropertyDescriptor.Tasks;
				case nameof(TextLinks):
					return ReferencePropertyDescriptor.TextLinks;
				case nameof(Title):
					return ReferencePropertyDescriptor.Title;
				case nameof(TitleInOtherLanguages):
					return ReferencePropertyDescriptor.TitleInOtherLanguages;
				case nameof(TitleSupplement):
					return ReferencePropertyDescriptor.TitleSupplement;
				case nameof(TranslatedTitle):
					return ReferencePropertyDescriptor.TranslatedTitle;
				case nameof(Translators):
					return ReferencePropertyDescriptor.Translators;
				case nameof(UniformTitle):
					return ReferencePropertyDescriptor.UniformTitle;
				case nameof(Volume):
					return ReferencePropertyDescriptor.Volume;
				case nameof(Year):
					return ReferencePropertyDescriptor.Year;
				case nameof(YearResolved):
					return ReferencePropertyDescriptor.YearResolved;
			}
			return null;
		}

		public static string GetColumnHeaderCaptionLocalized(string key)
		{ 
			return string.Empty;
		}

		/// <summary>
		/// Scans the index list in insertion order and returns the first index whose property id
		/// and display id both match. It returns -1 when the list is null or has no match. For
		/// locations the display id tells the four location groupings apart.
		/// </summary>
		internal int GetGroupByFanOutListIndex(ReferencePropertyId propertyId, ReferencePropertyDisplayId propertyDisplayId = ReferencePropertyDisplayId.None)
		{
			if (_groupByFanOutListIndicesNEW == null)
			{
				return -1;
			}
			else
			{
				foreach (var kvp in _groupByFanOutListIndicesNEW)
				{
					if (kvp.Key.ReferencePropertyId == propertyId && kvp.Key.ReferencePropertyDisplayId == propertyDisplayId)
					{
						return kvp.Value;
					}
				}

				return -1;
			}
		}

		/// <summary>
		/// Returns the descriptor of the list field behind a fan-out GroupBy key, and null for null
		/// or any other key. The four location keys collapse to one Locations descriptor;
		/// GetGroupByFanOutPropertyDescriptorNEW keeps them apart.
		/// </summary>
		public static ReferencePropertyDescriptor GetGroupByFanOutPropertyDescriptor(string key)
		{
			if (key == null)
			{
				return null;
			}

			switch (key)
			{
				case nameof(GroupByAuthors):
					return ReferencePropertyDescriptor.Authors;
				case nameof(GroupByAuthorsOrEditorsOrOrganizations):
					return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations;
				case nameof(GroupByCategories):
					return ReferencePropertyDescriptor.Categories;
				case nameof(GroupByCollaborators):
					return ReferencePropertyDescriptor.Collaborators;
				case nameof(GroupByEditors):
					return ReferencePropertyDescriptor.Editors;
				case nameof(GroupByGroups):
					return ReferencePropertyDescriptor.Groups;
				case nameof(GroupByKeywords):
					return ReferencePropertyDescriptor.Keywords;
				case nameof(GroupByLocations):
				case nameof(GroupByLocationsElectronic):
				case nameof(GroupByLocationsInLibrary):
				case nameof(GroupByLocationsInPrivateCollection):
					return ReferencePropertyDescriptor.Locations;
				case nameof(GroupByOrganizations):
					return ReferencePropertyDescriptor.Organizations;
				case nameof(GroupByOthersInvolved):
					return ReferencePropertyDescriptor.OthersInvolved;
				case nameof(GroupByPublishers):
					return ReferencePropertyDescriptor.Publishers;
				case nameof(GroupByTasks):
					return ReferencePropertyDescriptor.Tasks;
				case nameof(GroupByTranslators):
					return ReferencePropertyDescriptor.Translators;
			}

			return null;
		}

		/// <summary>
		/// Builds the property id and display id pair used as the index key. Only the location keys
		/// get a display id other than None. An empty, null or unknown key yields
		/// FanOutProperty.Empty.
		/// </summary>
		public static FanOutProperty GetGroupByFanOutPropertyDescriptorNEW(string key)
		{
			if (string.IsNullOrEmpty(key))
				return FanOutProperty.Empty;

			switch (key)
			{
				case nameof(GroupByAuthors):
					return new FanOutProperty(ReferencePropertyId.Authors, ReferencePropertyDisplayId.None);
				case nameof(GroupByAuthorsOrEditorsOrOrganizations):
					return new FanOutProperty(ReferencePropertyId.AuthorsOrEditorsOrOrganizations, ReferencePropertyDisplayId.None);
				case nameof(GroupByCategories):
					return new FanOutProperty(ReferencePropertyId.Categories, ReferencePropertyDisplayId.None);
				case nameof(GroupByCollaborators):
					return new FanOutProperty(ReferencePropertyId.Collaborators, ReferencePropertyDisplayId.None);
				case nameof(GroupByEditors):
					return new FanOutProperty(ReferencePropertyId.Editors, ReferencePropertyDisplayId.None);
				case nameof(GroupByGroups):
					return new FanOutProperty(ReferencePropertyId.Groups, ReferencePropertyDisplayId.None);
				case nameof(GroupByKeywords):
					return new FanOutProperty(ReferencePropertyId.Keywords, ReferencePropertyDisplayId.None);
				case nameof(GroupByLocations):
					return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.None);
				case nameof(GroupByLocationsElectronic):
					return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsElectronic);
				case nameof(GroupByLocationsInLibrary):
					return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInLibrary);
				case nameof(GroupByLocationsInPrivateCollection):
					return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInPrivateCollection);
				case nameof(GroupByOrganizations):
					return new FanOutProperty(ReferencePropertyId.Organizations, ReferencePropertyDisplayId.None);
				case nameof(GroupByOthersInvolved):
					return new FanOutProperty(ReferencePropertyId.OthersInvolved, ReferencePropertyDisplayId.None);
				case nameof(GroupByPublishers):
					return new FanOutProperty(ReferencePropertyId.Publishers, ReferencePropertyDisplayId.None);
				case nameof(GroupByTasks):
					return new FanOutProperty(ReferencePropertyId.Tasks, ReferencePropertyDisplayId.None);
				case nameof(GroupByTranslators):
					return new FanOutProperty(ReferencePropertyId.Translators, ReferencePropertyDisplayId.None);
			}

			return FanOutProperty.Empty;
		}

		/// <summary>
		/// Returns the collection a fan-out property iterates over, read through its descriptor.
		/// For locations the display id picks the electronic, library or private-collection subset,
		/// and any other display id gives all locations. An unlisted property id returns null.
		/// </summary>
		public object GetGroupByFanOutAtomCollection(FanOutProperty fanOutProperty)
		{	
			switch (fanOutProperty.ReferencePropertyId)
			{
				case ReferencePropertyId.Authors:
					return ReferencePropertyDescriptor.Authors.GetValue(_reference);
				case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValue(_reference);
				case ReferencePropertyId.Categories:
					return ReferencePropertyDescriptor.Categories.GetValue(_reference);
				case ReferencePropertyId.Collaborators:
					return ReferencePropertyDescriptor.Collaborators.GetValue(_reference);
				case ReferencePropertyId.Editors:
					return ReferencePropertyDescriptor.Editors.GetValue(_reference);
				case ReferencePropertyId.Groups:
					return ReferencePropertyDescriptor.Groups.GetValue(_reference);
				case ReferencePropertyId.Keywords:
					return ReferencePropertyDescriptor.Keywords.GetValue(_reference);
				case ReferencePropertyId.Locations:
					switch (fanOutProperty.ReferencePropertyDisplayId)
					{
						case ReferencePropertyDisplayId.LocationsElectronic:
							return _reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress);
						case ReferencePropertyDisplayId.LocationsInLibrary:
							return _reference.Locations.GetLocationsOfType(LocationType.Library);
						case ReferencePropertyDisplayId.LocationsInPrivateCollection:
							return _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection);
						default:
							return ReferencePropertyDescriptor.Locations.GetValue(Reference);
					}
				case ReferencePropertyId.Organizations:
					return ReferencePropertyDescriptor.Organizations.GetValue(Reference);
				case ReferencePropertyId.OthersInvolved:
					return ReferencePropertyDescriptor.OthersInvolved.GetValue(Reference);
				case ReferencePropertyId.Publishers:
					return ReferencePropertyDescriptor.Publishers.GetValue(Reference);
				case ReferencePropertyId.Tasks:
					return ReferencePropertyDescriptor.Tasks.GetValue(Reference);
				case ReferencePropertyId.Translators:
					return ReferencePropertyDescriptor.Translators.GetValue(Reference);
			}

			return null;
		}

		/// <summary>
		/// Tells how many rows a fan-out property yields for this reference. For list fields it is
		/// the element count read through the same descriptor as the atom collection.
		/// </summary>
		public int GetGroupByFanOutPropertyMultiplicity(FanOutProperty fanOutProperty)
		{
			switch (fanOutProperty.ReferencePropertyId)
			{
				case ReferencePropertyId.Authors:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.Authors.GetValue(_reference)).Count;
				case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValue(_reference)).Count;
				case ReferencePropertyId.Categories:
					return ((ReferenceCategoryCollection)ReferencePropertyDescriptor.Categories.GetValue(_reference)).Count;
				case ReferencePropertyId.Collaborators:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.Collaborators.GetValue(_reference)).Count;
				case ReferencePropertyId.Editors:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.Editors.GetValue(_reference)).Count;
				case ReferencePropertyId.Groups:
					return ((ReferenceGroupCollection)ReferencePropertyDescriptor.Groups.GetValue(_reference)).Count;
				case ReferencePropertyId.Keywords:
					return ((ReferenceKeywordCollection)ReferencePropertyDescriptor.Keywords.GetValue(_reference)).Count;
				// For locations the count is the number of distinct group labels, not the number
				// of locations. This way it matches the lists the GroupByLocations getters index
				// into.
				case ReferencePropertyId.Locations:
					IEnumerable<Location> locations;
					var distinctList = new List<string>();
					var showLocationsElectronicDomain = false;
					var showLocationsInLibraryLibrary = false;
					var showLocationsInPrivateCollectionAddress = false;
					// Each location subset also sets the flag that matches it. For the subsets the
					// label code does not consult these flags, and the default case leaves all of
					// them false.
					switch (fanOutProperty.ReferencePropertyDisplayId)
					{
						case ReferencePropertyDisplayId.LocationsElectronic:
							locations = _reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress);
							showLocationsElectronicDomain = true;
							break;
						case ReferencePropertyDisplayId.LocationsInLibrary:
							locations = _reference.Locations.GetLocationsOfType(LocationType.Library);
							showLocationsInLibraryLibrary = true;
							break;
						case ReferencePropertyDisplayId.LocationsInPrivateCollection:
							locations = _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection);
							showLocationsInPrivateCollectionAddress = true;
							break;
						default:
							locations = _reference.Locations.ToList();
							break;
					}
					foreach (var location in locations)
					{
						distinctList.Add(GetGroupByRowLabelLocation(location, fanOutProperty.ReferencePropertyDisplayId, showLocationsElectronicDomain, showLocationsInLibraryLibrary, showLocationsInPrivateCollectionAddress));
					}
					// Example: three electronic locations, two remote ones on the same host and
					// one attachment, give two distinct labels, so the count is 2.
					distinctList = distinctList.Distinct().ToList();

					return distinctList.Count;
				case ReferencePropertyId.Organizations:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.Organizations.GetValue(Reference)).Count;
				case ReferencePropertyId.OthersInvolved:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.OthersInvolved.GetValue(Reference)).Count;
				case ReferencePropertyId.Publishers:
					return ((ReferencePublisherCollection)ReferencePropertyDescriptor.Publishers.GetValue(Reference)).Count;
				case ReferencePropertyId.Tasks:
					return ((ReferenceReferenceTaskCollection)ReferencePropertyDescriptor.Tasks.GetValue(Reference)).Count;
				case ReferencePropertyId.Translators:
					return ((ReferencePersonCollection)ReferencePropertyDescriptor.Translators.GetValue(_reference)).Count;
			}

			// Any property id not listed counts as 1, so a row that is not fanned out stays a
			// single row.
			return 1;
		}

		/// <summary>
		/// Turns a plain list column key into its fan-out GroupBy key, for example "Authors" into
		/// "GroupByAuthors". Null or any other key gives an empty string. "Locations" maps only to
		/// GroupByLocations, never to the three location subset keys.
		/// </summary>
		public static string GetGroupByFanOutReplacement(string key)
		{
			if (key == null)
			{
				return string.Empty;
			}

			switch (key)
			{
				case nameof(Authors):
				case nameof(AuthorsOrEditorsOrOrganizations):
				case nameof(Categories):
				case nameof(Collaborators):
				case nameof(Editors):
				case nameof(Groups):
				case nameof(Keywords):
				case nameof(Locations):
				case nameof(Organizations):
				case nameof(OthersInvolved):
				case nameof(Publishers):
				case nameof(Tasks):
				case nameof(Translators):
					return "GroupBy" + key;
			}

			return string.Empty;
		}

		/// <summary>
		/// Builds the text a location groups under. The display id selects the rule, and the three
		/// flags only matter in the None branch.
		/// </summary>
		private string GetGroupByRowLabelLocation(Location location, ReferencePropertyDisplayId groupBy = ReferencePropertyDisplayId.None, bool showDomain = false, bool showLibrary = false, bool showPrivateCollection = false)
		{
			switch (groupBy)
			{
				case ReferencePropertyDisplayId.None:
					// With display id None, the label depends on the location's own type.
					switch (location.LocationType)
					{
						case LocationType.ElectronicAddress:
							switch (location.Address.LinkedResourceType)
							{
								case LinkedResourceType.NotAnUri:
								case LinkedResourceType.AttachmentFile:
								case LinkedResourceType.AttachmentRemote:
								case LinkedResourceType.AbsoluteFileUri:
								case LinkedResourceType.RelativeFileUri:
								case LinkedResourceType.Empty:
									// Non-remote electronic addresses, including empty ones and
									// attachments, are labelled by the address's own group label.
									return groupBy == ReferencePropertyDisplayId.LocationsElectronic ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true);
								case LinkedResourceType.RemoteUri:
									// A remote address gets its resolved host inserted into a
									// localized format only when showDomain is true. The None-mode
									// callers here pass false, so they use the address's group
									// label instead.
									return showDomain ? string.Format(Strings.ElectronicAddressInfo_Remote_LocationLabel_withDomain_short, location.Address.Resolve().Host) : location.Address.GetGroupByRowLabel(true);
								default:
									// Any other resource type gets the address label, a colon and
									// the location's text.
									return location.Address.GetGroupByRowLabel(true) + ": " + location;
							}

						case LocationType.PrivateCollection:
							// A private collection gets either the generic private-collection
							// label or a formatted one containing the location, depending on
							// showPrivateCollection.
							return showPrivateCollection ? string.Format(Strings.AddressInfo_LocationTypePrivateCollection_LocationLabel_withCollection, location) : Strings.AddressInfo_LocationTypePrivateCollection_LocationLabel;
						case LocationType.Library:
							// With showLibrary the label is the library's text or the n/a text.
							// Without it, every library location gets the same generic label and
							// so falls into one group.
							return showLibrary ? location.Library == null ? Strings.NA : location.Library.ToString() : Strings.AddressInfo_LocationTypeLibrary_LocationLabel;
						default:
							return Strings.AddressInfo_LocationTypeUnknown_LocationLabel;
					}
				case ReferencePropertyDisplayId.LocationsInLibrary:
					// Under the library display id, a library location is labelled by its library,
					// and one without a library gets the n/a text.
					if (location.LocationType == LocationType.Library)
					{
						return location.Library == null ? Strings.NA : location.Library.ToString();
					}
					return showLibrary ? string.Format(Strings.AddressInfo_LocationTypeLibrary_LocationLabel_withLibrary, location.Library == null ? Strings.NA : location.Library.ToString()) : Strings.AddressInfo_LocationTypeLibrary_LocationLabel;
				case ReferencePropertyDisplayId.LocationsElectronic:
					// Under the electronic display id, a remote address is always labelled by its
					// host, with no flag involved; other types of location give an empty string.
					if (location.LocationType == LocationType.ElectronicAddress)
					{
						switch (location.Address.LinkedResourceType)
						{
							case LinkedResourceType.NotAnUri:
							case LinkedResourceType.AttachmentFile:
							case LinkedResourceType.AttachmentRemote:
							case LinkedResourceType.AbsoluteFileUri:
							case LinkedResourceType.RelativeFileUri:
							case LinkedResourceType.Empty:
								// Non-remote electronic addresses here use the address's group
								// label built with false, unlike the None branch, which passes
								// true.
								return location.Address.GetGroupByRowLabel(false);
							case LinkedResourceType.RemoteUri:
								return string.Format(Strings.ElectronicAddressInfo_Remote_LocationLabel_withDomain_short, location.Address.Resolve().Host);
							default:
								return location.Address.GetGroupByRowLabel(true) + ": " + location;
						}
					}
					return string.Empty;
				case ReferencePropertyDisplayId.LocationsInPrivateCollection:
					// Under the private-collection display id, the label is the address converted
					// to text with an explicit cast.
					return (string)location.Address;
			}
			// Display ids with no case of their own give an empty label.
			return string.Empty;
		}

		/// <summary>
		/// Returns the descriptor behind a mode GroupBy key, whose value is derived rather than
		/// picked from a list. Null and unknown keys give null.
		/// </summary>
		public static ReferencePropertyDescriptor GetGroupByModePropertyDescriptor(string key)
		{
			if (key == null)
			{
				return null;
			}

			switch (key)
			{
				case nameof(GroupByAccessDate):
					return ReferencePropertyDescriptor.AccessDate;
				case nameof(GroupByCover):
					return ReferencePropertyDescriptor.CoverPath;
				case nameof(GroupByDate):
					return ReferencePropertyDescriptor.Date;
				case nameof(GroupByDate2):
					return ReferencePropertyDescriptor.Date2;
				case nameof(GroupByOnlineAddress):
					return ReferencePropertyDescriptor.OnlineAddress;
				case nameof(GroupByOriginalCheckedBy):
					return ReferencePropertyDescriptor.OriginalCheckedBy;
				case nameof(GroupByOriginalPublication):
					return ReferencePropertyDescriptor.OriginalPublication;
				case nameof(GroupByYear):
					return ReferencePropertyDescriptor.Year;
				case nameof(GroupByYearResolved):
					return ReferencePropertyDescriptor.YearResolved;
			}

			return null;
		}

		/// <summary>
		/// Turns a plain column key that has a derived grouping into its GroupBy key, such as
		/// "Year" into "GroupByYear". Its key set must stay the same as in
		/// HasGroupByModeReplacement.
		/// </summary>
		public static string GetGroupByModeReplacement(string key)
		{
			if (key == null)
			{
				return string.Empty;
			}

			switch (key)
			{
				case nameof(AccessDate):
				case nameof(Cover):
				case nameof(Date):
				case nameof(Date2):
				case nameof(OnlineAddress):
				case nameof(OriginalCheckedBy):
				case nameof(OriginalPublication):
				case nameof(Year):
				case nameof(YearResolved):
					return "GroupBy" + key;
			}

			return string.Empty;
		}

		/// <summary>
		/// True exactly for the keys GetGroupByModeReplacement turns into a non-empty result.
		/// </summary>
		public static bool HasGroupByModeReplacement(string key)
		{
			if (key == null)
			{
				return false;
			}

			switch (key)
			{
				case nameof(AccessDate):
				case nameof(Cover):
				case nameof(Date):
				case nameof(Date2):
				case nameof(OnlineAddress):
				case nameof(OriginalCheckedBy):
				case nameof(OriginalPublication):
				case nameof(Year):
				case nameof(YearResolved):
					return true;
			}

			return false;
		}

		/// <summary>
		/// True exactly for the keys GetGroupByFanOutReplacement turns into a non-empty result.
		/// </summary>
		public static bool HasGroupByFanOutReplacement(string key)
		{
			if (key == null)
			{
				return false;
			}

			switch (key)
			{
				case nameof(Authors):
				case nameof(AuthorsOrEditorsOrOrganizations):
				case nameof(Categories):
				case nameof(Collaborators):
				case nameof(Editors):
				case nameof(Groups):
				case nameof(Keywords):
				case nameof(Locations):
				case nameof(Organizations):
				case nameof(OthersInvolved):
				case nameof(Publishers):
				case nameof(Tasks):
				case nameof(Translators):
					return true;
			}

			return false;
		}

		/// <summary>
		/// Recognizes the GroupBy names that GetGroupByModeReplacement produces; null and any other
		/// key give false.
		/// </summary>
		public static bool IsGroupByModeKey(string key)
		{
			if (key == null)
				return false;

			switch (key)
			{
				case nameof(GroupByAccessDate):
				case nameof(GroupByCover):
				case nameof(GroupByDate):
				case nameof(GroupByDate2):
				case nameof(GroupByOnlineAddress):
				case nameof(GroupByOriginalCheckedBy):
				case nameof(GroupByOriginalPublication):
				case nameof(GroupByYear):
				case nameof(GroupByYearResolved):
					return true;
			}

			return false;
		}

		/// <summary>
		/// Recognizes every fan-out GroupBy key, including the three location subset keys, which no
		/// replacement method produces.
		/// </summary>
		public static bool IsGroupByFanOutKey(string key)
		{
			if (key == null)
				return false;

			switch (key)
			{
				case nameof(GroupByAuthors):
				case nameof(GroupByAuthorsOrEditorsOrOrganizations):
				case nameof(GroupByCategories):
				case nameof(GroupByCollaborators):
				case nameof(GroupByEditors):
				case nameof(GroupByGroups):
				case nameof(GroupByKeywords):
				case nameof(GroupByLocations):
				case nameof(GroupByLocationsElectronic):
				case nameof(GroupByLocationsInLibrary):
				case nameof(GroupByLocationsInPrivateCollection):
				case nameof(GroupByOrganizations):
				case nameof(GroupByOthersInvolved):
				case nameof(GroupByPublishers):
				case nameof(GroupByTasks):
				case nameof(GroupByTranslators):
					return true;
			}

			return false;
		}

		/// <summary>
		/// Each Observe(true) adds one more subscription to the reference, so calls must be paired
		/// with Observe(false) to avoid duplicate notifications.
		/// </summary>
		internal void Observe(bool start)
		{
			if (start)
			{
				Reference.PropertyChanged += Reference_PropertyChanged;
			}
			else
			{
				// Stopping drops every subscriber of this item's own event as well as the hook on
				// the reference.
				PropertyChanged = null;
				Reference.PropertyChanged -= Reference_PropertyChanged;
			}
		}

		private static string ParseUrl(string url)
		{
			if (string.IsNullOrEmpty(url))
			{
				return string.Empty;
			}

			var startsWithHttpOrFtp = false;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
			{
				url = url.Substring(7);
				startsWithHttpOrFtp = true;
			}
			else if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				url = url.Substring(8);
				startsWithHttpOrFtp = true;
			}
			else if (url.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
			{
				url = url.Substring(6);
				startsWithHttpOrFtp = true;
			}

			// The "ftp" prefix test also matches any text that begins with those letters, such as
			// "ftpserver/dir", which gives "ftpserver".
			if (startsWithHttpOrFtp || url.StartsWith("www", StringComparison.OrdinalIgnoreCase) || url.StartsWith("ftp", StringComparison.OrdinalIgnoreCase))
			{
				// The text is cut at whichever comes first, a slash or a question mark.
				// "host?x=1/y" gives "host", and text with neither is returned whole.
				var indexOfSlash = url.IndexOfAny(new[] { '/', '?' });
				if (indexOfSlash == -1)
				{
					return url;
				}
				return url.Substring(0, indexOfSlash);
			}
			return url;
		}

		/// <summary>
		/// Parses person text into the collection for the given role, following the same trim,
		/// compare, snapshot, parse and Cleanup order as the Keywords setter.
		/// </summary>
		private void ValidatePersonField(string value, PersonRole personRole)
		{
			// The descriptor is found by the role's name, so each role value must match a
			// reference property name for this lookup to work.
			var descriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(personRole.ToString());
			var persons = (ReferencePersonCollection)descriptor.GetValue(_reference);

			value = value.Trim(' ', ';');
			var before = persons.ToString();

			// Text equal to the current person text ends the method with no change.
			if (before.Equals(value, StringComparison.Ordinal)) return;

			var previousPersons = new List<Person>(persons);
			if (string.IsNullOrEmpty(value))
			{
				persons.Clear();

				_reference.Project.Persons.Cleanup(previousPersons);
			}
			else
			{
				// Text containing a comma, for any role other than organization, is read as "last
				// name, first name" entries; "Doe, Jane; Roe, R." is one example. Organization
				// text, or text with no comma, keeps each semicolon-separated part as a full name.
				var personParserSettings = (personRole != PersonRole.Organization) && value.IndexOf(",", StringComparison.Ordinal) != -1
					? PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma
					: PersonTextParserSettings.Semicolon_KeepAsFullName;

				// Duplicates are allowed, so the same name entered twice stays as two entries.
				personParserSettings.AllowDuplicates = true;
				var parsed = PersonTextParser.ParseJoinedPersonNames(value, personParserSettings, _reference.Project);

				// If the parsed persons print the same as before, the collection is left
				// untouched.
				if (parsed.ToString().Equals(before, StringComparison.Ordinal)) return;

				persons.ReplaceBy(parsed);

				// Cleanup receives the persons held before ReplaceBy, through the collection's
				// project.
				persons.Project.Persons.Cleanup(previousPersons);
			}
		}

		/// <summary>
		/// Appends a pair without checking for an existing key. Because lookups take the first
		/// match, setting the same property twice leaves the first index in force.
		/// </summary>
		internal void SetGroupByFanOutListIndexNEW(FanOutProperty fanOutProperty, int index)
		{
			if (_groupByFanOutListIndicesNEW == null)
			{
				_groupByFanOutListIndicesNEW = new List<KeyValuePair<FanOutProperty, int>>();
			}

			_groupByFanOutListIndicesNEW.Add(new KeyValuePair<FanOutProperty, int>(fanOutProperty, index));
		}

		/// <summary>
		/// Turns a change on the reference into change events for every property here that depends
		/// on the changed field.
		/// </summary>
		private void Reference_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var reference = sender as Reference;
			// Events from senders other than a Reference are ignored.
			if (reference == null) return;

			var args = e as CitaviPropertyChangedEventArgs;
			var descriptor = args?.PropertyDescriptor as ReferencePropertyDescriptor;
			ReferencePropertyDescriptor property;

			// A reset raises only a Title change and stops there, before any descriptor is
			// examined.
			if (args?.IsReset ?? false)
			{
				OnPropertyChanged(nameof(Title));
				return;
			}

			if (descriptor != null)
			{
				property = descriptor;
			}
			else
			{
				// Without a descriptor, descriptor is null here, so the event is forwarded under
				// the original e.PropertyName.
				OnPropertyChanged(descriptor?.ToString() ?? e.PropertyName);
				return;
			}

			// Each field raises its plain column together with its derived and combined columns.
			// An author change, for example, also refreshes AuthorsOrEditorsOrOrganizations and
			// both matching GroupBy columns.
			switch (property.PropertyId)
			{
				case ReferencePropertyId.AccessDate:
					OnPropertyChanged(nameof(AccessDate));
					OnPropertyChanged(nameof(GroupByAccessDate));
					return;

				case ReferencePropertyId.Authors:
					OnPropertyChanged(nameof(Authors));
					OnPropertyChanged(nameof(AuthorsOrEditorsOrOrganizations));
					OnPropertyChanged(nameof(GroupByAuthors));
					OnPropertyChanged(nameof(GroupByAuthorsOrEditorsOrOrganizations));
					return;

				case ReferencePropertyId.Categories:
					OnPropertyChanged(nameof(Categories));
					OnPropertyChanged(nameof(GroupByCategories));
					return;

				case ReferencePropertyId.Collaborators:
					OnPropertyChanged(nameof(Collaborators));
					OnPropertyChanged(nameof(GroupByCollaborators));
					return;

				// A date change also refreshes the year groupings alongside GroupByDate.
				case ReferencePropertyId.Date:
					OnPropertyChanged(nameof(Date));
					OnPropertyChanged(nameof(GroupByDate));
					OnPropertyChanged(nameof(GroupByYear));
					OnPropertyChanged(nameof(GroupByYearResolved));
					return;

				case ReferencePropertyId.CoverPath:
					// Both the cover bitmap and its yes or no grouping depend on the cover path.
					OnPropertyChanged(nameof(Cover));
					OnPropertyChanged(nameof(GroupByCover));
					return;

				case ReferencePropertyId.Editors:
					OnPropertyChanged(nameof(Editors));
					OnPropertyChanged(nameof(AuthorsOrEditorsOrOrganizations));
					OnPropertyChanged(nameof(GroupByEditors));
					OnPropertyChanged(nameof(GroupByAuthorsOrEditorsOrOrganizations));
					return;

				case ReferencePropertyId.Groups:
					OnPropertyChanged(nameof(Groups));
					OnPropertyChanged(nameof(GroupByGroups));
					return;

				case ReferencePropertyId.Keywords:
					OnPropertyChanged(nameof(Keywords));
					OnPropertyChanged(nameof(GroupByKeywords));
					return;

				case ReferencePropertyId.Locations:
					OnPropertyChanged(nameof(Locations));
					OnPropertyChanged(nameof(LocationsElectronic));
					OnPropertyChanged(nameof(LocationsInLibrary));
					OnPropertyChanged(nameof(LocationsInPrivateCollection));
					OnPropertyChanged(nameof(GroupByLocations));
					OnPropertyChanged(nameof(GroupByLocationsElectronic));
					OnPropertyChanged(nameof(GroupByLocationsInLibrary));
					OnPropertyChanged(nameof(GroupByLocationsInPrivateCollection));
					return;

				case ReferencePropertyId.OnlineAddress:
					OnPropertyChanged(nameof(OnlineAddress));
					OnPropertyChanged(nameof(GroupByOnlineAddress));
					return;

				case ReferencePropertyId.Organizations:
					OnPropertyChanged(nameof(Organizations));
					OnPropertyChanged(nameof(AuthorsOrEditorsOrOrganizations));
					OnPropertyChanged(nameof(GroupByOrganizations));
					OnPropertyChanged(nameof(GroupByAuthorsOrEditorsOrOrganizations));
					return;

				case ReferencePropertyId.OriginalCheckedBy:
					OnPropertyChanged(nameof(OriginalCheckedBy));
					OnPropertyChanged(nameof(GroupByOriginalCheckedBy));
					return;

				case ReferencePropertyId.OriginalPublication:
					OnPropertyChanged(nameof(OriginalPublication));
					OnPropertyChanged(nameof(GroupByOriginalPublication));
					return;

				case ReferencePropertyId.OthersInvolved:
					OnPropertyChanged(nameof(OthersInvolved));
					OnPropertyChanged(nameof(GroupByOthersInvolved));
					return;

				case ReferencePropertyId.Publishers:
					OnPropertyChanged(nameof(Publishers));
					OnPropertyChanged(nameof(GroupByPublishers));
					return;

				// A change of how the short title is updated refreshes ShortTitle.
				case ReferencePropertyId.ShortTitleUpdateType:
					OnPropertyChanged(nameof(ShortTitle));
					return;

				case ReferencePropertyId.Tasks:
					OnPropertyChanged(nameof(Tasks));
					OnPropertyChanged(nameof(GroupByTasks));
					return;

				case ReferencePropertyId.Translators:
					OnPropertyChanged(nameof(Translators));
					OnPropertyChanged(nameof(GroupByTranslators));
					return;

				// A year change refreshes YearResolved and both year groupings as well.
				case ReferencePropertyId.Year:
					OnPropertyChanged(nameof(Year));
					OnPropertyChanged(nameof(YearResolved));
					OnPropertyChanged(nameof(GroupByYear));
					OnPropertyChanged(nameof(GroupByYearResolved));
					return;
				// These fields have no column here, or their changes are not forwarded, so they
				// raise nothing.
				case ReferencePropertyId.None:
				case ReferencePropertyId.CreatedBy:
				case ReferencePropertyId.CreatedOn:
				case ReferencePropertyId.EntityLinks:
				case ReferencePropertyId.Id:
				case ReferencePropertyId.ModifiedBy:
				case ReferencePropertyId.ModifiedOn:
				case ReferencePropertyId.StaticIds:
				case ReferencePropertyId.AbstractSourceTextFormat:
				case ReferencePropertyId.ChildReferences:
				case ReferencePropertyId.CitationKeyUpdateType:
				case ReferencePropertyId.EvaluationSourceTextFormat:
				case ReferencePropertyId.Folders:
				case ReferencePropertyId.FullText:
				case ReferencePropertyId.ImportDate:
				case ReferencePropertyId.ImportedFrom:
				case ReferencePropertyId.Quotations:
				case ReferencePropertyId.QuotationCount:
				case ReferencePropertyId.TableOfContentsSourceTextFormat:
					return;

				default:
					// Any other field raises an event named by the descriptor's ToString.
					OnPropertyChanged(property.ToString());
					return;
			}
		}

		#endregion Methods

	}
}

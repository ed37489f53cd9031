/*
 * Wraps one Reference as a row object for a table. Most properties read or write a field of the
 * wrapped Reference directly, while list fields are flattened to text, long texts are cut and
 * covers are loaded as bitmaps. A second set of GroupBy properties feeds grouping. Mode properties
 * reduce a value to a year, a date, a host or a yes/no text. Fan-out properties show a single list
 * entry, chosen by an index stored per row through SetGroupByFanOutListIndexNEW, and
 * GetGroupByFanOutPropertyMultiplicity tells how many such rows a reference yields. Observe(true)
 * hooks the Reference's change events, and Reference_PropertyChanged re-raises each change under
 * every dependent display property, so bound views also refresh derived columns.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;

namespace ZenlaNia.Citavi.Shell;

/// <summary>
/// One instance per displayed row. During fan-out grouping several instances can wrap the same
/// Reference, each with different list indices.
/// </summary>
internal class ReferenceTableDisplayItem : IDisplayItem<Reference>, INotifyPropertyChanged
{
	/// <summary>
	/// Nearly every getter dereferences this field, so it must be set, by the internal constructor
	/// or the Reference setter, before any property is read.
	/// </summary>
	private Reference _reference;

	/// <summary>
	/// Cached copy of the last cover loaded. It is only reused while _coverBitmapPath still equals
	/// the cover's current local path.
	/// </summary>
	private Bitmap _coverBitmap;

	/// <summary>
	/// Local path the cached bitmap came from. It is compared ignoring case, so a differently cased
	/// path to the same file reuses the cache.
	/// </summary>
	private string _coverBitmapPath;

	/// <summary>
	/// Pairs of fan-out property and list index for this row. It stays null until the first
	/// SetGroupByFanOutListIndexNEW call, and while it is null every lookup reports -1.
	/// </summary>
	private List<KeyValuePair<FanOutProperty, int>> _groupByFanOutListIndicesNEW;

	/// <summary>
	/// Explicit interface member, so generic display code reaches the wrapped Reference without the
	/// internal Reference property being public.
	/// </summary>
	Reference IDisplayItem<Reference>.SourceItem => Reference;

	public string Abstract
	{
		get
		{
			// Texts over 10000 characters are cut to their first 10000, so a cell never receives
			// an arbitrarily long text; shorter texts pass through unchanged.
			string text = ((_reference.Abstract.Text.Length > 10000) ? _reference.Abstract.Text.Substring(0, 10000) : _reference.Abstract.Text);
			// Tabs become single spaces, so the cell text holds no tab characters.
			return text.Replace("\t", " ");
		}
	}

	public string AccessDate
	{
		get
		{
			return _reference.AccessDate;
		}
		set
		{
			_reference.AccessDate = value;
		}
	}

	public string SourceEntityLinks
	{
		get
		{
			// Keeps only links that start at this reference and end at another Reference, so links
			// to other kinds of entity are not listed here.
			List<EntityLink> sourceReferenceLinks = Reference.EntityLinks.Where((EntityLink entityLink) => entityLink.Source == Reference && entityLink.Target is Reference).ToList();
			// With no matching links the result is an empty string rather than a lone separator.
			if (!sourceReferenceLinks.Any())
			{
				return string.Empty;
			}
			// Sorts by EntityLink's own ordering, so the text does not depend on the order in
			// which the links are stored.
			sourceReferenceLinks.Sort();
			StringBuilder stringBuilder = new StringBuilder();
			foreach (EntityLink item in sourceReferenceLinks)
			{
				// Each entry is the target's display text, with the link's target data in
				// parentheses when present. For example, targets A and B, where B has data "p. 5",
				// give "A; B (p. 5)".
				stringBuilder.Append(string.IsNullOrEmpty(item.TargetData) ? ((CitaviEntity)item.Target).ToString() : $"{item.Target} ({item.TargetData})");
				stringBuilder.Append("; ");
			}
			// Drops the trailing "; " left after the last entry. The empty case returned earlier,
			// so at least those two characters are present here.
			return stringBuilder.ToString(0, stringBuilder.Length - 2);
		}
	}

	public string Additions
	{
		get
		{
			return _reference.Additions;
		}
		set
		{
			_reference.Additions = value;
		}
	}

	public string Affiliation
	{
		get
		{
			return _reference.Affiliation;
		}
		set
		{
			_reference.Affiliation = value;
		}
	}

	public string ArxivId
	{
		get
		{
			return _reference.ArxivId;
		}
		set
		{
			_reference.ArxivId = value;
		}
	}

	public string Authors
	{
		get
		{
			// Lists of more than 50 people are shortened. For example, 51 authors give the first
			// 50 joined with "; " followed by " et al.", while 50 or fewer use the collection's
			// own text.
			if (_reference.Authors.Count > 50)
			{
				return _reference.Authors.Take(50).ToString("; ") + " et al.";
			}
			return _reference.Authors.ToString();
		}
	}

	public string AuthorsOrEditorsOrOrganizations
	{
		get
		{
			// Same 50-entry cut as Authors, applied to the combined authors, editors and
			// organizations list.
			if (_reference.AuthorsOrEditorsOrOrganizations.Count > 50)
			{
				return _reference.AuthorsOrEditorsOrOrganizations.Take(50).ToString("; ") + " et al.";
			}
			return _reference.AuthorsOrEditorsOrOrganizations.ToString();
		}
	}

	public string BibTeXKey => _reference.BibTeXKey;

	public string Categories => _reference.Categories.ToString();

	public string CitationKey => _reference.CitationKey;

	public string Collaborators
	{
		get
		{
			if (_reference.Collaborators.Count > 50)
			{
				return _reference.Collaborators.Take(50).ToString("; ") + " et al.";
			}
			return _reference.Collaborators.ToString();
		}
	}

	/// <summary>
	/// The bitmap is loaded once per cover file and returned again on later reads. It is an
	/// in-memory copy, so the file is not kept open. Non-file or missing covers give null.
	/// </summary>
	public Bitmap Cover
	{
		get
		{
			// Resolve turns the stored cover path into a Uri. A null result, a non-file URI or an
			// empty local path returns null before the file system is touched.
			Uri uri = _reference.CoverPath.Resolve();
			if (uri == null || !uri.IsFile || string.IsNullOrEmpty(uri.GetLocalPathSafe()))
			{
				return null;
			}
			// A file path that no longer exists on disk also gives null, without an exception and
			// without telemetry.
			if (!File.Exists(uri.GetLocalPathSafe()))
			{
				return null;
			}
			try
			{
				string path = uri.GetLocalPathSafe();
				// Cache hit: the path matches the last successful load, so no file is read.
				if (_coverBitmap != null && string.Equals(_coverBitmapPath, path, StringComparison.OrdinalIgnoreCase))
				{
					return _coverBitmap;
				}
				// Both cache fields are assigned only after the load and the copy have succeeded.
				// A file that fails to load therefore leaves the previous cache entry in place.
				using (Bitmap bitmap = new Bitmap(path))
				{
					_coverBitmap = new Bitmap(bitmap);
					_coverBitmapPath = path;
				}
				return _coverBitmap;
			}
			catch (Exception ex)
			{
				// Any load failure, such as an unreadable or non-image file, is reported to
				// telemetry together with the local path. The getter then returns null instead of
				// throwing.
				Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Unhandled, ("Description", "CoverUri.GetLocalPathSafe"), ("Value", uri.GetLocalPathSafe()));
				return null;
			}
		}
	}

	public string CreatedBy => _reference.Created.FullName;

	public DateTime CreatedOn => _reference.CreatedOn;

	public string CustomField1
	{
		get
		{
			return _reference.CustomField1;
		}
		set
		{
			_reference.CustomField1 = value;
		}
	}

	public string CustomField2
	{
		get
		{
			return _reference.CustomField2;
		}
		set
		{
			_reference.CustomField2 = value;
		}
	}

	public string CustomField3
	{
		get
		{
			return _reference.CustomField3;
		}
		set
		{
			_reference.CustomField3 = value;
		}
	}

	public string CustomField4
	{
		get
		{
			return _reference.CustomField4;
		}
		set
		{
			_reference.CustomField4 = value;
		}
	}

	public string CustomField5
	{
		get
		{
			return _reference.CustomField5;
		}
		set
		{
			_reference.CustomField5 = value;
		}
	}

	public string CustomField6
	{
		get
		{
			return _reference.CustomField6;
		}
		set
		{
			_reference.CustomField6 = value;
		}
	}

	public string CustomField7
	{
		get
		{
			return _reference.CustomField7;
		}
		set
		{
			_reference.CustomField7 = value;
		}
	}

	public string CustomField8
	{
		get
		{
			return _reference.CustomField8;
		}
		set
		{
			_reference.CustomField8 = value;
		}
	}

	public string CustomField9
	{
		get
		{
			return _reference.CustomField9;
		}
		set
		{
			_reference.CustomField9 = value;
		}
	}

	public string Date
	{
		get
		{
			return _reference.Date;
		}
		set
		{
			_reference.Date = value;
		}
	}

	public string Date2
	{
		get
		{
			return _reference.Date2;
		}
		set
		{
			_reference.Date2 = value;
		}
	}

	public string Doi => _reference.Doi;

	public string Edition
	{
		get
		{
			return _reference.Edition;
		}
		set
		{
			_reference.Edition = value;
		}
	}

	public string EditionNumberResolved => _reference.EditionNumberResolved;

	public string Editors
	{
		get
		{
			if (_reference.Editors.Count > 50)
			{
				return _reference.Editors.Take(50).ToString("; ") + " et al.";
			}
			return _reference.Editors.ToString();
		}
	}

	/// <summary>
	/// Periodical-based identifiers give empty text for references that have no periodical.
	/// </summary>
	public string Eissn => (Reference.Periodical == null) ? string.Empty : Reference.Periodical.Eissn;

	public string Evaluation
	{
		get
		{
			// Same 10000-character cut and tab replacement as Abstract, applied to the evaluation
			// text.
			string text = ((_reference.Evaluation.Text.Length > 10000) ? _reference.Evaluation.Text.Substring(0, 10000) : _reference.Evaluation.Text);
			return text.Replace("\t", " ");
		}
	}

	public DateTime? GroupByAccessDate
	{
		get
		{
			// Unlike the string-valued GroupBy date properties, this keeps the full parsed
			// DateTime. It returns null when AccessDate does not parse, so grouping sees a missing
			// value instead of a placeholder text.
			if (DateTimeInformation.TryParse(_reference.AccessDate, out var result))
			{
				return result;
			}
			return null;
		}
	}

	public string GroupByAuthors
	{
		get
		{
			// A result of -1 means this row carries no fan-out index for Authors, so the full
			// author text is shown. Otherwise only the author at the stored index is shown; for
			// example, index 1 of three authors shows the second author alone.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Authors);
			if (groupByFanOutListIndex == -1)
			{
				return Authors;
			}
			// The index comes from SetGroupByFanOutListIndexNEW and is used without a range check.
			// It must lie below the count that GetGroupByFanOutPropertyMultiplicity reports for
			// Authors.
			return _reference.Authors[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByAuthorsOrEditorsOrOrganizations
	{
		get
		{
			// Same index scheme as GroupByAuthors, applied to the combined authors, editors and
			// organizations list.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
			if (groupByFanOutListIndex == -1)
			{
				return AuthorsOrEditorsOrOrganizations;
			}
			return _reference.AuthorsOrEditorsOrOrganizations[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByCategories
	{
		get
		{
			// Same index scheme, applied to categories. Without an index the row shows every
			// category as one text.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Categories);
			if (groupByFanOutListIndex == -1)
			{
				return Categories;
			}
			return _reference.Categories[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByCollaborators
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Collaborators);
			if (groupByFanOutListIndex == -1)
			{
				return Collaborators;
			}
			return _reference.Collaborators[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByCover
	{
		get
		{
			// Only checks that the cover path resolves to a file URI, not that the file exists. A
			// dangling file path therefore groups under CoverYes, even though Cover returns null
			// for it.
			Uri uri = _reference.CoverPath.Resolve();
			if (uri == null || !uri.IsFile)
			{
				return Strings.CoverNo;
			}
			return Strings.CoverYes;
		}
	}

	public string GroupByDate
	{
		get
		{
			// A parsable date groups under its four-digit year; for example, any parsed day in
			// 2019 gives "2019". Anything unparsable falls into the shared NoYearParsed group.
			if (DateTimeInformation.TryParse(_reference.Date, out var result))
			{
				return result.ToString("yyyy");
			}
			return Strings.NoYearParsed;
		}
	}

	public string GroupByDate2
	{
		get
		{
			if (DateTimeInformation.TryParse(_reference.Date2, out var result))
			{
				return result.ToString("yyyy");
			}
			return Strings.NoYearParsed;
		}
	}

	public string GroupByEditors
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Editors);
			if (groupByFanOutListIndex == -1)
			{
				return _reference.Editors.ToString();
			}
			return _reference.Editors[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByGroups
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Groups);
			if (groupByFanOutListIndex == -1)
			{
				return Groups;
			}
			return _reference.Groups[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByKeywords
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Keywords);
			if (groupByFanOutListIndex == -1)
			{
				return Keywords;
			}
			return _reference.Keywords[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByLocations
	{
		get
		{
			// Uses display id None, so only an index stored for the plain Locations fan-out
			// matches, not the electronic, library or private-collection variants.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Locations);
			// With no fan-out index and no locations the cell is empty. This also keeps First
			// below from running on an empty list.
			if (groupByFanOutListIndex == -1 && !_reference.Locations.Any())
			{
				return string.Empty;
			}
			List<string> labels = new List<string>();
			foreach (Location item in _reference.Locations)
			{
				// Each location becomes a group label. Different locations can produce the same
				// label, for example two local files that GetGroupByRowLabel labels alike.
				labels.Add(GetGroupByRowLabelLocation(item));
			}
			// Duplicates are removed in first-seen order, so indices count distinct labels. This
			// matches the count GetGroupByFanOutPropertyMultiplicity returns for the same display
			// id.
			labels = labels.Distinct().ToList();
			if (groupByFanOutListIndex == -1)
			{
				// Without a fan-out index the row groups under its first label only.
				return labels.First();
			}
			// An index beyond the distinct labels gives an empty cell instead of an exception.
			if (groupByFanOutListIndex < labels.Count)
			{
				return labels[groupByFanOutListIndex];
			}
			return string.Empty;
		}
	}

	public string GroupByLocationsElectronic
	{
		get
		{
			// Same steps as GroupByLocations, restricted to electronic addresses. It uses its own
			// fan-out key, so an index stored for plain Locations does not apply here.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsElectronic);
			if (groupByFanOutListIndex == -1 && !_reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress).Any())
			{
				return string.Empty;
			}
			List<string> labels = new List<string>();
			foreach (Location item in _reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress))
			{
				labels.Add(GetGroupByRowLabelLocation(item, ReferencePropertyDisplayId.LocationsElectronic));
			}
			labels = labels.Distinct().ToList();
			if (groupByFanOutListIndex == -1)
			{
				return labels.First();
			}
			if (groupByFanOutListIndex < labels.Count)
			{
				return labels[groupByFanOutListIndex];
			}
			return string.Empty;
		}
	}

	public string GroupByLocationsInLibrary
	{
		get
		{
			// Only library locations are labelled here, so each label is the library's name, or NA
			// when the location has no library.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInLibrary);
			if (groupByFanOutListIndex == -1 && !_reference.Locations.GetLocationsOfType(LocationType.Library).Any())
			{
				return string.Empty;
			}
			List<string> labels = new List<string>();
			foreach (Location item in _reference.Locations.GetLocationsOfType(LocationType.Library))
			{
				labels.Add(GetGroupByRowLabelLocation(item, ReferencePropertyDisplayId.LocationsInLibrary));
			}
			labels = labels.Distinct().ToList();
			if (groupByFanOutListIndex == -1)
			{
				return labels.First();
			}
			if (groupByFanOutListIndex < labels.Count)
			{
				return labels[groupByFanOutListIndex];
			}
			return string.Empty;
		}
	}

	public string GroupByLocationsInPrivateCollection
	{
		get
		{
			// Only private-collection locations are labelled here, and each label is the
			// location's address converted to text.
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInPrivateCollection);
			if (groupByFanOutListIndex == -1 && !_reference.Locations.GetLocationsOfType(LocationType.PrivateCollection).Any())
			{
				return string.Empty;
			}
			List<string> labels = new List<string>();
			foreach (Location item in _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection))
			{
				labels.Add(GetGroupByRowLabelLocation(item, ReferencePropertyDisplayId.LocationsInPrivateCollection));
			}
			labels = labels.Distinct().ToList();
			if (groupByFanOutListIndex == -1)
			{
				return labels.First();
			}
			if (groupByFanOutListIndex < labels.Count)
			{
				return labels[groupByFanOutListIndex];
			}
			return string.Empty;
		}
	}

	/// <summary>
	/// Groups by host: ParseUrl reduces the online address to its host part.
	/// </summary>
	public string GroupByOnlineAddress => ParseUrl(_reference.OnlineAddress);

	public string GroupByOrganizations
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Organizations);
			if (groupByFanOutListIndex == -1)
			{
				return Organizations;
			}
			return _reference.Organizations[groupByFanOutListIndex].ToString();
		}
	}

	public DateTime? GroupByOriginalCheckedBy
	{
		get
		{
			if (DateTimeInformation.TryParse(_reference.OriginalCheckedBy, out var result))
			{
				return result;
			}
			return null;
		}
	}

	public string GroupByOriginalPublication
	{
		get
		{
			if (DateTimeInformation.TryParse(_reference.OriginalPublication, out var result))
			{
				return result.ToString("yyyy");
			}
			return Strings.NoYearParsed;
		}
	}

	public string GroupByOthersInvolved
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.OthersInvolved);
			if (groupByFanOutListIndex == -1)
			{
				return OthersInvolved;
			}
			return _reference.OthersInvolved[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByPublishers
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Publishers);
			if (groupByFanOutListIndex == -1)
			{
				return Publishers;
			}
			return _reference.Publishers[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByTasks
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Tasks);
			if (groupByFanOutListIndex == -1)
			{
				return Tasks;
			}
			return _reference.Tasks[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByTranslators
	{
		get
		{
			int groupByFanOutListIndex = GetGroupByFanOutListIndex(ReferencePropertyId.Translators);
			if (groupByFanOutListIndex == -1)
			{
				return Translators;
			}
			return _reference.Translators[groupByFanOutListIndex].ToString();
		}
	}

	public string GroupByYear
	{
		get
		{
			if (DateTimeInformation.TryParse(_reference.Year, out var result))
			{
				return result.ToString("yyyy");
			}
			return Strings.NoYearParsed;
		}
	}

	public string GroupByYearResolved
	{
		get
		{
			if (DateTimeInformation.TryParse(_reference.YearResolved, out var result))
			{
				return result.ToString("yyyy");
			}
			return Strings.NoYearParsed;
		}
	}

	public string Groups => _reference.Groups.ToString();

	public bool HasAttachment
	{
		get
		{
			// True when any electronic location points to a stored attachment, a local file by
			// absolute or relative URI, or a remote attachment. Plain remote URIs do not count.
			return Reference.Locations.Where((Location location) => location.LocationType == LocationType.ElectronicAddress && (location.Address.LinkedResourceType == LinkedResourceType.AttachmentFile || location.Address.LinkedResourceType == LinkedResourceType.AbsoluteFileUri || location.Address.LinkedResourceType == LinkedResourceType.RelativeFileUri || location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)).Any();
		}
	}

	public bool HasLabel1 => _reference.HasLabel1;

	public bool HasLabel2 => _reference.HasLabel2;

	public string ID => _reference.Id.ToString();

	public string Isbn
	{
		get
		{
			// Conversion to and from the Isbn type goes through its explicit operators.
			return (string)_reference.Isbn;
		}
		set
		{
			_reference.Isbn = (ZenlaNia.Citavi.Isbn)value;
		}
	}

	public string ISSN => (Reference.Periodical == null) ? string.Empty : Reference.Periodical.Issn;

	public string Keywords
	{
		get
		{
			return _reference.Keywords.ToString();
		}
		set
		{
			// Leading and trailing spaces and semicolons are dropped first, so "a; b; " compares
			// equal to a current text of "a; b".
			value = value.Trim(' ', ';');
			string text = Reference.Keywords.ToString();
			// Unchanged text is a no-op, so writing the same cell value back does not touch the
			// keyword list.
			if (!value.Equals(text, StringComparison.Ordinal))
			{
				// Copied before any change, so Cleanup receives the keywords the reference had
				// before the edit.
				List<Keyword> oldKeywords = new List<Keyword>(Reference.Keywords);
				// An emptied cell removes every keyword from the reference.
				if (string.IsNullOrEmpty(value))
				{
					Reference.Keywords.Clear();
					Reference.Project.Keywords.Cleanup(oldKeywords);
					return;
				}
				List<Keyword> parsedKeywords = KeywordTextParser.Parse(value, Reference.Project);
				// The parsed list is compared as text again. If parsing only normalises the input
				// back to the current text, the list is left as it is.
				if (!parsedKeywords.ToString().Equals(text, StringComparison.Ordinal))
				{
					Reference.Keywords.ReplaceBy(parsedKeywords);
					Reference.Project.Keywords.Cleanup(oldKeywords);
				}
			}
		}
	}

	public string Language
	{
		get
		{
			return _reference.Language;
		}
		set
		{
			_reference.Language = value;
		}
	}

	/// <summary>
	/// Names of the libraries of every location that has one, joined with "; ".
	/// </summary>
	public string Library => (from location in _reference.Locations
		where location.Library != null
		select location.Library).ToString("; ");

	/// <summary>
	/// Electronic addresses come first and all other locations follow, each group in stored order.
	/// For example, a URL plus a library copy give "&lt;address&gt;; &lt;library location
	/// text&gt;".
	/// </summary>
	public string Locations => (from location in _reference.Locations
		where location.LocationType == LocationType.ElectronicAddress
		select location.Address.ToString()).Concat(from location in _reference.Locations
		where location.LocationType != LocationType.ElectronicAddress
		select location.ToString()).ToString("; ");

	public string LocationsElectronic => (from location in _reference.Locations
		where location.LocationType == LocationType.ElectronicAddress
		select location.Address).ToString("; ");

	public string LocationsInLibrary => _reference.Locations.GetLocationsOfType(LocationType.Library).ToString("; ");

	public string LocationsInPrivateCollection => _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection).ToString("; ");

	/// <summary>
	/// Call numbers of library locations, skipping empty ones.
	/// </summary>
	public string LocationsInLibraryCallNumber => (from location in _reference.Locations
		where location.LocationType == LocationType.Library && !string.IsNullOrEmpty(location.CallNumber)
		select location.CallNumber).ToString("; ");

	/// <summary>
	/// Addresses of private-collection locations, skipping those without an address.
	/// </summary>
	public string LocationsInPrivateCollectionAddress => (from location in _reference.Locations
		where location.LocationType == LocationType.PrivateCollection && !LinkedResource.IsNullOrEmpty(location.Address)
		select location.Address).ToString("; ");

	public string LocationsInPrivateCollectionCallNumber => (from location in _reference.Locations
		where location.LocationType == LocationType.PrivateCollection && !string.IsNullOrEmpty(location.CallNumber)
		select location.CallNumber).ToString("; ");

	public string ModifiedBy => _reference.Modified.FullName;

	public DateTime ModifiedOn => _reference.ModifiedOn;

	public string Notes
	{
		get
		{
			// Tabs are replaced only on read; the setter stores the value unchanged.
			return _reference.Notes.Replace("\t", " ");
		}
		set
		{
			_reference.Notes = value;
		}
	}

	public string Number
	{
		get
		{
			return _reference.Number;
		}
		set
		{
			_reference.Number = value;
		}
	}

	public string NumberOfVolumes
	{
		get
		{
			return _reference.NumberOfVolumes;
		}
		set
		{
			_reference.NumberOfVolumes = value;
		}
	}

	public string OnlineAddress
	{
		get
		{
			return _reference.OnlineAddress;
		}
		set
		{
			_reference.OnlineAddress = value;
		}
	}

	public string Organizations
	{
		get
		{
			if (_reference.Organizations.Count > 50)
			{
				return _reference.Organizations.Take(50).ToString("; ") + " et al.";
			}
			return _reference.Organizations.ToString();
		}
	}

	public string OriginalCheckedBy
	{
		get
		{
			return _reference.OriginalCheckedBy;
		}
		set
		{
			_reference.OriginalCheckedBy = value;
		}
	}

	public string OriginalPublication
	{
		get
		{
			return _reference.OriginalPublication;
		}
		set
		{
			_reference.OriginalPublication = value;
		}
	}

	public string OthersInvolved
	{
		get
		{
			if (_reference.OthersInvolved.Count > 50)
			{
				return _reference.OthersInvolved.Take(50).ToString("; ") + " et al.";
			}
			return _reference.OthersInvolved.ToString();
		}
	}

	public string PageCount
	{
		get
		{
			return (string)_reference.PageCount;
		}
		set
		{
			_reference.PageCount = (ZenlaNia.PageCount)value;
		}
	}

	public string PageRange
	{
		get
		{
			return _reference.PageRange.ToString();
		}
		set
		{
			// Update builds a new page range from the text, starting from the current range, and
			// the result is assigned back to the reference.
			_reference.PageRange = _reference.PageRange.Update(value);
		}
	}

	public string ParallelTitle
	{
		get
		{
			return _reference.ParallelTitle;
		}
		set
		{
			_reference.ParallelTitle = value;
		}
	}

	/// <summary>
	/// Empty text when the reference has no parent reference.
	/// </summary>
	public string ParentReference => _reference.ParentReference?.ToString() ?? string.Empty;

	public string TargetEntityLinks
	{
		get
		{
			// Mirror of SourceEntityLinks: links that end at this reference and start at another
			// Reference, listed by their source and source data.
			List<EntityLink> targetReferenceLinks = Reference.EntityLinks.Where((EntityLink entityLink) => entityLink.Target == Reference && entityLink.Source is Reference).ToList();
			if (!targetReferenceLinks.Any())
			{
				return string.Empty;
			}
			targetReferenceLinks.Sort();
			StringBuilder stringBuilder = new StringBuilder();
			foreach (EntityLink item in targetReferenceLinks)
			{
				// The source's display text, with the link's source data in parentheses when
				// present.
				stringBuilder.Append(string.IsNullOrEmpty(item.SourceData) ? ((CitaviEntity)item.Source).ToString() : $"{item.Source} ({item.SourceData})");
				stringBuilder.Append("; ");
			}
			return stringBuilder.ToString(0, stringBuilder.Length - 2);
		}
	}

	public string Periodical => _reference.Periodical?.ToString() ?? string.Empty;

	public string PlaceOfPublication
	{
		get
		{
			return _reference.PlaceOfPublication;
		}
		set
		{
			_reference.PlaceOfPublication = value;
		}
	}

	public string PmcId
	{
		get
		{
			return _reference.PmcId;
		}
		set
		{
			_reference.PmcId = value;
		}
	}

	public string Price
	{
		get
		{
			return _reference.Price;
		}
		set
		{
			_reference.Price = value;
		}
	}

	public string Publishers
	{
		get
		{
			return _reference.Publishers.ToString();
		}
		set
		{
			// Same trim, compare, clear and parse steps as the Keywords setter, using the
			// publisher parser and the project's publisher list.
			value = value.Trim(' ', ';');
			string text = _reference.Publishers.ToString();
			if (!value.Equals(text, StringComparison.Ordinal))
			{
				List<Publisher> oldPublishers = _reference.Publishers.ToList();
				if (string.IsNullOrEmpty(value))
				{
					_reference.Publishers.Clear();
					_reference.Project.Publishers.Cleanup(oldPublishers);
					return;
				}
				List<Publisher> parsedPublishers = PublisherTextParser.Parse(value, _reference.Project);
				if (!parsedPublishers.ToString().Equals(text, StringComparison.Ordinal))
				{
					_reference.Publishers.ReplaceBy(parsedPublishers);
					_reference.Project.Publishers.Cleanup(oldPublishers);
				}
			}
		}
	}

	public string PubMedId => _reference.PubMedId;

	public short Rating => _reference.Rating;

	/// <summary>
	/// Setting this does not move the change subscription. Observe works on whichever reference is
	/// current, so call Observe(false) before replacing the reference and Observe(true) after.
	/// </summary>
	internal Reference Reference
	{
		get
		{
			return _reference;
		}
		set
		{
			_reference = value;
		}
	}

	/// <summary>
	/// Shows the reference type's localized child name rather than the type object itself.
	/// </summary>
	public string ReferenceType => _reference.ReferenceType.NameLocalizedAsChild;

	public string SeriesTitle => _reference.SeriesTitle?.ToString() ?? string.Empty;

	public string SeriesTitleEditors
	{
		get
		{
			// A missing series-title editor list gives empty text instead of throwing.
			if (_reference.SeriesTitleEditors == null)
			{
				return string.Empty;
			}
			return _reference.SeriesTitleEditors.ToString();
		}
	}

	public string ShortTitle => _reference.ShortTitle;

	public string SourceOfBibliographicInformation
	{
		get
		{
			return _reference.SourceOfBibliographicInformation;
		}
		set
		{
			_reference.SourceOfBibliographicInformation = value;
		}
	}

	public string SpecificField1
	{
		get
		{
			return _reference.SpecificField1;
		}
		set
		{
			_reference.SpecificField1 = value;
		}
	}

	public string SpecificField2
	{
		get
		{
			return _reference.SpecificField2;
		}
		set
		{
			_reference.SpecificField2 = value;
		}
	}

	public string SpecificField3
	{
		get
		{
			return _reference.SpecificField3;
		}
		set
		{
			_reference.SpecificField3 = value;
		}
	}

	public string SpecificField4
	{
		get
		{
			return _reference.SpecificField4;
		}
		set
		{
			_reference.SpecificField4 = value;
		}
	}

	public string SpecificField5
	{
		get
		{
			return _reference.SpecificField5;
		}
		set
		{
			_reference.SpecificField5 = value;
		}
	}

	public string SpecificField6
	{
		get
		{
			return _reference.SpecificField6;
		}
		set
		{
			_reference.SpecificField6 = value;
		}
	}

	public string SpecificField7
	{
		get
		{
			return _reference.SpecificField7;
		}
		set
		{
			_reference.SpecificField7 = value;
		}
	}

	public string StorageMedium
	{
		get
		{
			return _reference.StorageMedium;
		}
		set
		{
			_reference.StorageMedium = value;
		}
	}

	public string Subtitle
	{
		get
		{
			return _reference.Subtitle;
		}
		set
		{
			_reference.Subtitle = value;
		}
	}

	public string TableOfContents
	{
		get
		{
			string text = ((_reference.TableOfContents.Text.Length > 10000) ? _reference.TableOfContents.Text.Substring(0, 10000) : _reference.TableOfContents.Text);
			return text.Replace("\t", " ");
		}
	}

	public string Tasks => _reference.Tasks.ToString();

	public string TextLinks
	{
		get
		{
			return _reference.TextLinks.Replace("\t", " ");
		}
		set
		{
			_reference.TextLinks = value;
		}
	}

	public string Title
	{
		get
		{
			return _reference.Title;
		}
		set
		{
			_reference.Title = value;
		}
	}

	public string TitleInOtherLanguages
	{
		get
		{
			return _reference.TitleInOtherLanguages;
		}
		set
		{
			_reference.TitleInOtherLanguages = value;
		}
	}

	public string TitleSupplement
	{
		get
		{
			return _reference.TitleSupplement;
		}
		set
		{
			_reference.TitleSupplement = value;
		}
	}

	public string TranslatedTitle
	{
		get
		{
			return _reference.TranslatedTitle;
		}
		set
		{
			_reference.TranslatedTitle = value;
		}
	}

	public string Translators
	{
		get
		{
			if (_reference.Translators.Count > 50)
			{
				return _reference.Translators.Take(50).ToString("; ") + " et al.";
			}
			return _reference.Translators.ToString();
		}
	}

	public string UniformTitle
	{
		get
		{
			return _reference.UniformTitle;
		}
		set
		{
			_reference.UniformTitle = value;
		}
	}

	public string Volume
	{
		get
		{
			return _reference.Volume;
		}
		set
		{
			_reference.Volume = value;
		}
	}

	public string Year
	{
		get
		{
			return _reference.Year;
		}
		set
		{
			_reference.Year = value;
		}
	}

	public string YearResolved => _reference.YearResolved;

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Raises PropertyChanged with the given name; nothing happens when no handler is attached.
	/// </summary>
	internal void OnPropertyChanged(string propertyName)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Leaves the reference null, so Reference must be assigned before any property is read.
	/// </summary>
	public ReferenceTableDisplayItem()
	{
	}

	internal ReferenceTableDisplayItem(Reference reference)
	{
		_reference = reference;
	}

	/// <summary>
	/// Copies the template's fan-out indices into a new list, so later additions on either row do
	/// not affect the other. The template must already hold a list, because a null one makes the
	/// List constructor throw.
	/// </summary>
	internal void CloneGroupByListIndices(ReferenceTableDisplayItem template)
	{
		_groupByFanOutListIndicesNEW = new List<KeyValuePair<FanOutProperty, int>>(template._groupByFanOutListIndicesNEW);
	}

	/// <summary>
	/// Maps a column key to the descriptor of the Reference field behind it. GroupBy keys map to
	/// their source field's descriptor; for example, "GroupByYear" and "Year" both give Year. Null,
	/// empty and unknown keys give null.
	/// </summary>
	public static ReferencePropertyDescriptor GetColumnPropertyDescriptor(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return null;
		}
		switch (key)
		{
		case "Abstract":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Abstract);
		case "AccessDate":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.AccessDate);
		case "Additions":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Additions);
		case "ArxivId":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ArxivId);
		case "Authors":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Authors);
		case "AuthorsOrEditorsOrOrganizations":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
		case "BibTeXKey":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.BibTeXKey);
		case "Categories":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Categories);
		case "CitationKey":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CitationKey);
		case "Collaborators":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Collaborators);
		case "Cover":
			// The cover column is backed by the stored cover path, not by the bitmap.
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CoverPath);
		case "CreatedBy":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Created);
		case "CreatedOn":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CreatedOn);
		case "CustomField1":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField1);
		case "CustomField2":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField2);
		case "CustomField3":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField3);
		case "CustomField4":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField4);
		case "CustomField5":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField5);
		case "CustomField6":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField6);
		case "CustomField7":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField7);
		case "CustomField8":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField8);
		case "CustomField9":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CustomField9);
		case "Date":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Date);
		case "Date2":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Date2);
		case "Doi":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Doi);
		case "Edition":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Edition);
		case "EditionNumberResolved":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.EditionNumberResolved);
		case "Editors":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Editors);
		case "Evaluation":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Evaluation);
		case "GroupByAccessDate":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.AccessDate);
		case "GroupByAuthors":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Authors);
		case "GroupByAuthorsOrEditorsOrOrganizations":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
		case "GroupByCategories":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Categories);
		case "GroupByCollaborators":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Collaborators);
		case "GroupByCover":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.CoverPath);
		case "GroupByDate":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Date);
		case "GroupByDate2":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Date2);
		case "GroupByEditors":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Editors);
		case "GroupByGroups":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Groups);
		case "GroupByKeywords":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Keywords);
		case "GroupByLocations":
		case "GroupByLocationsElectronic":
		case "GroupByLocationsInLibrary":
		case "GroupByLocationsInPrivateCollection":
			// All four location group keys share the one Locations descriptor. The display id that
			// tells them apart lives only in FanOutProperty.
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Locations);
		case "GroupByOnlineAddress":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OnlineAddress);
		case "GroupByOrganizations":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Organizations);
		case "GroupByOriginalCheckedBy":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OriginalCheckedBy);
		case "GroupByOriginalPublication":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OriginalPublication);
		case "GroupByOthersInvolved":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OthersInvolved);
		case "GroupByPublishers":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Publishers);
		case "GroupByTasks":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Tasks);
		case "GroupByTranslators":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Translators);
		case "GroupByYear":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Year);
		case "GroupByYearResolved":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.YearResolved);
		case "Groups":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Groups);
		case "HasLabel1":
			// The HasLabel1 column maps to the HasLabel id, while HasLabel2 maps to HasLabel2.
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.HasLabel);
		case "HasLabel2":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.HasLabel2);
		case "Isbn":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Isbn);
		case "Keywords":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Keywords);
		case "Language":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Language);
		case "Locations":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Locations);
		case "LocationsElectronic":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Locations);
		case "LocationsInLibrary":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Locations);
		case "LocationsInPrivateCollection":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Locations);
		case "ModifiedBy":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Modified);
		case "ModifiedOn":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ModifiedOn);
		case "Notes":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Notes);
		case "Number":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Number);
		case "NumberOfVolumes":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.NumberOfVolumes);
		case "OnlineAddress":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OnlineAddress);
		case "Organizations":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Organizations);
		case "OriginalCheckedBy":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OriginalCheckedBy);
		case "OriginalPublication":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OriginalPublication);
		case "OthersInvolved":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.OthersInvolved);
		case "PageCount":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.PageCount);
		case "PageRange":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.PageRange);
		case "ParallelTitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ParallelTitle);
		case "ParentReference":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ParentReference);
		case "Periodical":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Periodical);
		case "PlaceOfPublication":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.PlaceOfPublication);
		case "PmcId":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.PmcId);
		case "Price":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Price);
		case "Publishers":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Publishers);
		case "PubMedId":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.PubMedId);
		case "Rating":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Rating);
		case "ReferenceType":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ReferenceType);
		case "SeriesTitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SeriesTitle);
		case "SeriesTitleEditors":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SeriesTitleEditors);
		case "ShortTitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.ShortTitle);
		case "SourceOfBibliographicInformation":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SourceOfBibliographicInformation);
		case "SpecificField1":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField1);
		case "SpecificField2":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField2);
		case "SpecificField3":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField3);
		case "SpecificField4":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField4);
		case "SpecificField5":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField5);
		case "SpecificField6":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField6);
		case "SpecificField7":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.SpecificField7);
		case "StorageMedium":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.StorageMedium);
		case "Subtitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Subtitle);
		case "TableOfContents":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.TableOfContents);
		case "Tasks":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Tasks);
		case "TextLinks":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.TextLinks);
		case "Title":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Title);
		case "TitleInOtherLanguages":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.TitleInOtherLanguages);
		case "TitleSupplement":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.TitleSupplement);
		case "TranslatedTitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.TranslatedTitle);
		case "Translators":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Translators);
		case "UniformTitle":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.UniformTitle);
		case "Volume":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Volume);
		case "Year":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.Year);
		case "YearResolved":
			return ReferencePropertyDescriptor.GetPropertyDescriptor(ReferencePropertyId.YearResolved);
		default:
			return null;
		}
	}

	/// <summary>
	/// Returns an empty string for every key.
	/// </summary>
	public static string GetColumnHeaderCaptionLocalized(string key)
	{
		return string.Empty;
	}

	/// <summary>
	/// Linear search over the stored pairs. It returns the index of the first pair whose property
	/// id and display id both match, or -1 when none matches or no list exists yet. The default
	/// display id None only matches pairs stored with None.
	/// </summary>
	internal int GetGroupByFanOutListIndex(ReferencePropertyId propertyId, ReferencePropertyDisplayId propertyDisplayId = ReferencePropertyDisplayId.None)
	{
		if (_groupByFanOutListIndicesNEW == null)
		{
			return -1;
		}
		foreach (KeyValuePair<FanOutProperty, int> item in _groupByFanOutListIndicesNEW)
		{
			if (item.Key.ReferencePropertyId == propertyId && item.Key.ReferencePropertyDisplayId == propertyDisplayId)
			{
				return item.Value;
			}
		}
		return -1;
	}

	/// <summary>
	/// Returns the descriptor of the list field that a fan-out GroupBy key spreads. Mode keys and
	/// plain column keys give null.
	/// </summary>
	public static ReferencePropertyDescriptor GetGroupByFanOutPropertyDescriptor(string key)
	{
		if (key == null)
		{
			return null;
		}
		switch (key)
		{
		case "GroupByAuthors":
			return ReferencePropertyDescriptor.Authors;
		case "GroupByAuthorsOrEditorsOrOrganizations":
			return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations;
		case "GroupByCategories":
			return ReferencePropertyDescriptor.Categories;
		case "GroupByCollaborators":
			return ReferencePropertyDescriptor.Collaborators;
		case "GroupByEditors":
			return ReferencePropertyDescriptor.Editors;
		case "GroupByGroups":
			return ReferencePropertyDescriptor.Groups;
		case "GroupByKeywords":
			return ReferencePropertyDescriptor.Keywords;
		case "GroupByLocations":
		case "GroupByLocationsElectronic":
		case "GroupByLocationsInLibrary":
		case "GroupByLocationsInPrivateCollection":
			return ReferencePropertyDescriptor.Locations;
		case "GroupByOrganizations":
			return ReferencePropertyDescriptor.Organizations;
		case "GroupByOthersInvolved":
			return ReferencePropertyDescriptor.OthersInvolved;
		case "GroupByPublishers":
			return ReferencePropertyDescriptor.Publishers;
		case "GroupByTasks":
			return ReferencePropertyDescriptor.Tasks;
		case "GroupByTranslators":
			return ReferencePropertyDescriptor.Translators;
		default:
			return null;
		}
	}

	/// <summary>
	/// Builds the FanOutProperty for a fan-out key and keeps the location variant in its display
	/// id. Null, empty and non-fan-out keys give FanOutProperty.Empty.
	/// </summary>
	public static FanOutProperty GetGroupByFanOutPropertyDescriptorNEW(string key)
	{
		if (string.IsNullOrEmpty(key))
		{
			return FanOutProperty.Empty;
		}
		switch (key)
		{
		case "GroupByAuthors":
			return new FanOutProperty(ReferencePropertyId.Authors);
		case "GroupByAuthorsOrEditorsOrOrganizations":
			return new FanOutProperty(ReferencePropertyId.AuthorsOrEditorsOrOrganizations);
		case "GroupByCategories":
			return new FanOutProperty(ReferencePropertyId.Categories);
		case "GroupByCollaborators":
			return new FanOutProperty(ReferencePropertyId.Collaborators);
		case "GroupByEditors":
			return new FanOutProperty(ReferencePropertyId.Editors);
		case "GroupByGroups":
			return new FanOutProperty(ReferencePropertyId.Groups);
		case "GroupByKeywords":
			return new FanOutProperty(ReferencePropertyId.Keywords);
		case "GroupByLocations":
			return new FanOutProperty(ReferencePropertyId.Locations);
		case "GroupByLocationsElectronic":
			return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsElectronic);
		case "GroupByLocationsInLibrary":
			return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInLibrary);
		case "GroupByLocationsInPrivateCollection":
			return new FanOutProperty(ReferencePropertyId.Locations, ReferencePropertyDisplayId.LocationsInPrivateCollection);
		case "GroupByOrganizations":
			return new FanOutProperty(ReferencePropertyId.Organizations);
		case "GroupByOthersInvolved":
			return new FanOutProperty(ReferencePropertyId.OthersInvolved);
		case "GroupByPublishers":
			return new FanOutProperty(ReferencePropertyId.Publishers);
		case "GroupByTasks":
			return new FanOutProperty(ReferencePropertyId.Tasks);
		case "GroupByTranslators":
			return new FanOutProperty(ReferencePropertyId.Translators);
		default:
			return FanOutProperty.Empty;
		}
	}

	/// <summary>
	/// Returns the collection whose entries a fan-out spreads, typed as object, so callers cast it.
	/// Location variants return the locations of their type, and a property id outside the list
	/// fields gives null.
	/// </summary>
	public object GetGroupByFanOutAtomCollection(FanOutProperty fanOutProperty)
	{
		switch (fanOutProperty.ReferencePropertyId)
		{
		case ReferencePropertyId.Authors:
		{
			return ReferencePropertyDescriptor.Authors.GetValue(_reference);
		}
		case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
		{
			return ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValue(_reference);
		}
		case ReferencePropertyId.Categories:
		{
			return ReferencePropertyDescriptor.Categories.GetValue(_reference);
		}
		case ReferencePropertyId.Collaborators:
		{
			return ReferencePropertyDescriptor.Collaborators.GetValue(_reference);
		}
		case ReferencePropertyId.Editors:
		{
			return ReferencePropertyDescriptor.Editors.GetValue(_reference);
		}
		case ReferencePropertyId.Groups:
		{
			return ReferencePropertyDescriptor.Groups.GetValue(_reference);
		}
		case ReferencePropertyId.Keywords:
		{
			return ReferencePropertyDescriptor.Keywords.GetValue(_reference);
		}
		case ReferencePropertyId.Locations:
		{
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
		}
		case ReferencePropertyId.Organizations:
		{
			return ReferencePropertyDescriptor.Organizations.GetValue(Reference);
		}
		case ReferencePropertyId.OthersInvolved:
		{
			return ReferencePropertyDescriptor.OthersInvolved.GetValue(Reference);
		}
		case ReferencePropertyId.Publishers:
		{
			return ReferencePropertyDescriptor.Publishers.GetValue(Reference);
		}
		case ReferencePropertyId.Tasks:
		{
			return ReferencePropertyDescriptor.Tasks.GetValue(Reference);
		}
		case ReferencePropertyId.Translators:
		{
			return ReferencePropertyDescriptor.Translators.GetValue(Reference);
		}
		default:
			return null;
		}
	}

	/// <summary>
	/// Number of rows the reference yields when fanned out over the property. For person, category,
	/// group, keyword, publisher and task lists this is the entry count; any other property gives
	/// 1, so non-list fields keep a single row.
	/// </summary>
	public int GetGroupByFanOutPropertyMultiplicity(FanOutProperty fanOutProperty)
	{
		switch (fanOutProperty.ReferencePropertyId)
		{
		case ReferencePropertyId.Authors:
		{
			// The cast relies on the Authors descriptor returning a ReferencePersonCollection; a
			// different type would throw InvalidCastException.
			ReferencePersonCollection authors = (ReferencePersonCollection)ReferencePropertyDescriptor.Authors.GetValue(_reference);
			return authors.Count;
		}
		case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
		{
			ReferencePersonCollection authorsOrEditorsOrOrganizations = (ReferencePersonCollection)ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations.GetValue(_reference);
			return authorsOrEditorsOrOrganizations.Count;
		}
		case ReferencePropertyId.Categories:
		{
			ReferenceCategoryCollection categories = (ReferenceCategoryCollection)ReferencePropertyDescriptor.Categories.GetValue(_reference);
			return categories.Count;
		}
		case ReferencePropertyId.Collaborators:
		{
			ReferencePersonCollection collaborators = (ReferencePersonCollection)ReferencePropertyDescriptor.Collaborators.GetValue(_reference);
			return collaborators.Count;
		}
		case ReferencePropertyId.Editors:
		{
			ReferencePersonCollection editors = (ReferencePersonCollection)ReferencePropertyDescriptor.Editors.GetValue(_reference);
			return editors.Count;
		}
		case ReferencePropertyId.Groups:
		{
			ReferenceGroupCollection groups = (ReferenceGroupCollection)ReferencePropertyDescriptor.Groups.GetValue(_reference);
			return groups.Count;
		}
		case ReferencePropertyId.Keywords:
		{
			ReferenceKeywordCollection keywords = (ReferenceKeywordCollection)ReferencePropertyDescriptor.Keywords.GetValue(_reference);
			return keywords.Count;
		}
		// Locations are counted by distinct label rather than by entry, so the result lines up
		// with the GroupByLocations getters.
		case ReferencePropertyId.Locations:
		{
			IEnumerable<Location> locations = null;
			List<string> labels = new List<string>();
			bool showDomain = false;
			bool showPrivateCollection = false;
			bool showLibrary = false;
			switch (fanOutProperty.ReferencePropertyDisplayId)
			{
			case ReferencePropertyDisplayId.LocationsElectronic:
				locations = _reference.Locations.GetLocationsOfType(LocationType.ElectronicAddress);
				showDomain = true;
				break;
			case ReferencePropertyDisplayId.LocationsInLibrary:
				locations = _reference.Locations.GetLocationsOfType(LocationType.Library);
				showLibrary = true;
				break;
			case ReferencePropertyDisplayId.LocationsInPrivateCollection:
				locations = _reference.Locations.GetLocationsOfType(LocationType.PrivateCollection);
				showPrivateCollection = true;
				break;
			default:
				// The plain Locations fan-out uses every location.
				locations = _reference.Locations.ToList();
				break;
			}
			foreach (Location item in locations)
			{
				// Labels are built as the GroupByLocations getters build them. The show flags set
				// above do not change the result for these filtered lists, so the counts and the
				// getters' indices agree.
				labels.Add(GetGroupByRowLabelLocation(item, fanOutProperty.ReferencePropertyDisplayId, showDomain, showLibrary, showPrivateCollection));
			}
			// Only distinct labels count. For example, three locations where two share a label
			// give 2 rows.
			labels = labels.Distinct().ToList();
			return labels.Count;
		}
		case ReferencePropertyId.Organizations:
		{
			ReferencePersonCollection organizations = (ReferencePersonCollection)ReferencePropertyDescriptor.Organizations.GetValue(Reference);
			return organizations.Count;
		}
		case ReferencePropertyId.OthersInvolved:
		{
			ReferencePersonCollection othersInvolved = (ReferencePersonCollection)ReferencePropertyDescriptor.OthersInvolved.GetValue(Reference);
			return othersInvolved.Count;
		}
		case ReferencePropertyId.Publishers:
		{
			ReferencePublisherCollection publishers = (ReferencePublisherCollection)ReferencePropertyDescriptor.Publishers.GetValue(Reference);
			return publishers.Count;
		}
		case ReferencePropertyId.Tasks:
		{
			ReferenceReferenceTaskCollection tasks = (ReferenceReferenceTaskCollection)ReferencePropertyDescriptor.Tasks.GetValue(Reference);
			return tasks.Count;
		}
		case ReferencePropertyId.Translators:
		{
			ReferencePersonCollection translators = (ReferencePersonCollection)ReferencePropertyDescriptor.Translators.GetValue(_reference);
			return translators.Count;
		}
		default:
			// Fields that hold no list fan out into exactly one row.
			return 1;
		}
	}

	/// <summary>
	/// Maps a list column key to its fan-out GroupBy key by prefixing "GroupBy", so "Keywords"
	/// becomes "GroupByKeywords". Locations maps only to the plain GroupByLocations, and every
	/// other key gives empty text.
	/// </summary>
	public static string GetGroupByFanOutReplacement(string key)
	{
		if (key == null)
		{
			return string.Empty;
		}
		switch (key)
		{
		case "Authors":
		case "AuthorsOrEditorsOrOrganizations":
		case "Categories":
		case "Collaborators":
		case "Editors":
		case "Groups":
		case "Keywords":
		case "Locations":
		case "Organizations":
		case "OthersInvolved":
		case "Publishers":
		case "Tasks":
		case "Translators":
			return "GroupBy" + key;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Builds the grouping label of one location for the given view. The strings come from
	/// localized resources, and callers deduplicate the results.
	/// </summary>
	private string GetGroupByRowLabelLocation(Location location, ReferencePropertyDisplayId groupBy = ReferencePropertyDisplayId.None, bool showDomain = false, bool showLibrary = false, bool showPrivateCollection = false)
	{
		switch (groupBy)
		{
		// Plain Locations view: the label depends only on the location type and the show flags.
		case ReferencePropertyDisplayId.None:
			switch (location.LocationType)
			{
			case LocationType.ElectronicAddress:
				// In this branch groupBy is None, so each listed link type takes
				// GetGroupByRowLabel(true). Only a remote URI with showDomain set is labelled with
				// its host instead.
				return location.Address.LinkedResourceType switch
				{
					LinkedResourceType.Empty => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.AttachmentFile => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.AbsoluteFileUri => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.RelativeFileUri => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.NotAnUri => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.RemoteUri => showDomain ? string.Format(Strings.ElectronicAddressInfo_Remote_LocationLabel_withDomain_short, location.Address.Resolve().Host) : location.Address.GetGroupByRowLabel(true), 
					LinkedResourceType.AttachmentRemote => (groupBy == ReferencePropertyDisplayId.LocationsElectronic) ? location.Address.GetGroupByRowLabel(false) : location.Address.GetGroupByRowLabel(true), 
					_ => location.Address.GetGroupByRowLabel(true) + ": " + location.ToString(), 
				};
			// Private collections share one generic label, unless showPrivateCollection asks for
			// the location text to be included.
			case LocationType.PrivateCollection:
				if (showPrivateCollection)
				{
					return string.Format(Strings.AddressInfo_LocationTypePrivateCollection_LocationLabel_withCollection, location.ToString());
				}
				return Strings.AddressInfo_LocationTypePrivateCollection_LocationLabel;
			// Libraries share one generic label, unless showLibrary asks for the library name,
			// with NA when none is set.
			case LocationType.Library:
				if (showLibrary)
				{
					if (location.Library != null)
					{
						return location.Library.ToString();
					}
					return Strings.NA;
				}
				return Strings.AddressInfo_LocationTypeLibrary_LocationLabel;
			default:
				return Strings.AddressInfo_LocationTypeUnknown_LocationLabel;
			}
		// Library view: library locations are labelled by library name, or NA when they have none.
		case ReferencePropertyDisplayId.LocationsInLibrary:
			if (location.LocationType == LocationType.Library)
			{
				if (location.Library == null)
				{
					return Strings.NA;
				}
				return location.Library.ToString();
			}
			// Non-library locations in this view get the generic library label, with the library
			// name included only when showLibrary is set.
			if (showLibrary)
			{
				return string.Format(Strings.AddressInfo_LocationTypeLibrary_LocationLabel_withLibrary, (location.Library == null) ? Strings.NA : location.Library.ToString());
			}
			return Strings.AddressInfo_LocationTypeLibrary_LocationLabel;
		case ReferencePropertyDisplayId.LocationsElectronic:
			if (location.LocationType == LocationType.ElectronicAddress)
			{
				// Electronic view: local and attachment links use GetGroupByRowLabel(false).
				// Remote URIs are labelled with their Uri.Host, so all links to one site share a
				// group.
				return location.Address.LinkedResourceType switch
				{
					LinkedResourceType.Empty => location.Address.GetGroupByRowLabel(false), 
					LinkedResourceType.AttachmentFile => location.Address.GetGroupByRowLabel(false), 
					LinkedResourceType.AbsoluteFileUri => location.Address.GetGroupByRowLabel(false), 
					LinkedResourceType.RelativeFileUri => location.Address.GetGroupByRowLabel(false), 
					LinkedResourceType.NotAnUri => location.Address.GetGroupByRowLabel(false), 
					LinkedResourceType.RemoteUri => string.Format(Strings.ElectronicAddressInfo_Remote_LocationLabel_withDomain_short, location.Address.Resolve().Host), 
					LinkedResourceType.AttachmentRemote => location.Address.GetGroupByRowLabel(false), 
					_ => location.Address.GetGroupByRowLabel(true) + ": " + location.ToString(), 
				};
			}
			// Non-electronic locations get an empty label in the electronic view.
			return string.Empty;
		case ReferencePropertyDisplayId.LocationsInPrivateCollection:
			// Private-collection view: the label is the location's address converted to text.
			return (string)location.Address;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Returns the descriptor of the field that a mode GroupBy key reduces. Fan-out keys and plain
	/// keys give null.
	/// </summary>
	public static ReferencePropertyDescriptor GetGroupByModePropertyDescriptor(string key)
	{
		if (key == null)
		{
			return null;
		}
		switch (key)
		{
		case "GroupByAccessDate":
			return ReferencePropertyDescriptor.AccessDate;
		case "GroupByCover":
			return ReferencePropertyDescriptor.CoverPath;
		case "GroupByDate":
			return ReferencePropertyDescriptor.Date;
		case "GroupByDate2":
			return ReferencePropertyDescriptor.Date2;
		case "GroupByOnlineAddress":
			return ReferencePropertyDescriptor.OnlineAddress;
		case "GroupByOriginalCheckedBy":
			return ReferencePropertyDescriptor.OriginalCheckedBy;
		case "GroupByOriginalPublication":
			return ReferencePropertyDescriptor.OriginalPublication;
		case "GroupByYear":
			return ReferencePropertyDescriptor.Year;
		case "GroupByYearResolved":
			return ReferencePropertyDescriptor.YearResolved;
		default:
			return null;
		}
	}

	/// <summary>
	/// Maps a mode-groupable column key to its GroupBy key, so "Date" becomes "GroupByDate" and
	/// "Cover" becomes "GroupByCover". Any other key gives empty text.
	/// </summary>
	public static string GetGroupByModeReplacement(string key)
	{
		if (key == null)
		{
			return string.Empty;
		}
		switch (key)
		{
		case "AccessDate":
		case "Cover":
		case "Date":
		case "Date2":
		case "OnlineAddress":
		case "OriginalCheckedBy":
		case "OriginalPublication":
		case "Year":
		case "YearResolved":
			return "GroupBy" + key;
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// True for exactly the nine keys GetGroupByModeReplacement maps; the two case lists must be
	/// kept identical.
	/// </summary>
	public static bool HasGroupByModeReplacement(string key)
	{
		if (key == null)
		{
			return false;
		}
		switch (key)
		{
		case "AccessDate":
		case "Cover":
		case "Date":
		case "Date2":
		case "OnlineAddress":
		case "OriginalCheckedBy":
		case "OriginalPublication":
		case "Year":
		case "YearResolved":
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// True for exactly the thirteen keys GetGroupByFanOutReplacement maps; the two case lists must
	/// be kept identical.
	/// </summary>
	public static bool HasGroupByFanOutReplacement(string key)
	{
		if (key == null)
		{
			return false;
		}
		switch (key)
		{
		case "Authors":
		case "AuthorsOrEditorsOrOrganizations":
		case "Categories":
		case "Collaborators":
		case "Editors":
		case "Groups":
		case "Keywords":
		case "Locations":
		case "Organizations":
		case "OthersInvolved":
		case "Publishers":
		case "Tasks":
		case "Translators":
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Recognizes the nine mode GroupBy keys, which are the results GetGroupByModeReplacement can
	/// produce.
	/// </summary>
	public static bool IsGroupByModeKey(string key)
	{
		if (key == null)
		{
			return false;
		}
		switch (key)
		{
		case "GroupByAccessDate":
		case "GroupByCover":
		case "GroupByDate":
		case "GroupByDate2":
		case "GroupByOnlineAddress":
		case "GroupByOriginalCheckedBy":
		case "GroupByOriginalPublication":
		case "GroupByYear":
		case "GroupByYearResolved":
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Recognizes the sixteen fan-out keys, including the three location variants that
	/// GetGroupByFanOutReplacement never produces.
	/// </summary>
	public static bool IsGroupByFanOutKey(string key)
	{
		if (key == null)
		{
			return false;
		}
		switch (key)
		{
		case "GroupByAuthors":
		case "GroupByAuthorsOrEditorsOrOrganizations":
		case "GroupByCategories":
		case "GroupByCollaborators":
		case "GroupByEditors":
		case "GroupByGroups":
		case "GroupByKeywords":
		case "GroupByLocations":
		case "GroupByLocationsElectronic":
		case "GroupByLocationsInLibrary":
		case "GroupByLocationsInPrivateCollection":
		case "GroupByOrganizations":
		case "GroupByOthersInvolved":
		case "GroupByPublishers":
		case "GroupByTasks":
		case "GroupByTranslators":
			return true;
		default:
			return false;
		}
	}

	/// <summary>
	/// Observe(true) subscribes to the current Reference's PropertyChanged. Each call adds one more
	/// subscription, so calls must be paired with Observe(false).
	/// </summary>
	internal void Observe(bool start)
	{
		if (start)
		{
			Reference.PropertyChanged += Reference_PropertyChanged;
			return;
		}
		// Stopping first drops every handler on this item's own PropertyChanged, then unsubscribes
		// from the reference. A stopped item therefore notifies no one, even if the reference
		// keeps changing.
		PropertyChanged = null;
		Reference.PropertyChanged -= Reference_PropertyChanged;
	}

	/// <summary>
	/// Reduces an address to its host for grouping. Null or empty input gives empty text.
	/// </summary>
	private static string ParseUrl(string url)
	{
		if (string.IsNullOrEmpty(url))
		{
			return string.Empty;
		}
		bool hasScheme = false;
		if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
		{
			url = url.Substring(7);
			hasScheme = true;
		}
		else if (url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
		{
			url = url.Substring(8);
			hasScheme = true;
		}
		else if (url.StartsWith("ftp://", StringComparison.OrdinalIgnoreCase))
		{
			url = url.Substring(6);
			hasScheme = true;
		}
		if (hasScheme || url.StartsWith("www", StringComparison.OrdinalIgnoreCase) || url.StartsWith("ftp", StringComparison.OrdinalIgnoreCase))
		{
			int hostEnd = url.IndexOfAny(new char[2] { '/', '?' });
			if (hostEnd == -1)
			{
				return url;
			}
			return url.Substring(0, hostEnd);
		}
		return url;
	}

	/// <summary>
	/// Replaces the person list for a role from edited text. The descriptor is looked up by the
	/// role's enum name, so that name must match a person-list descriptor.
	/// </summary>
	private void ValidatePersonField(string value, PersonRole personRole)
	{
		ReferencePropertyDescriptor propertyDescriptor = ReferencePropertyDescriptor.GetPropertyDescriptor(personRole.ToString());
		ReferencePersonCollection referencePersonCollection = (ReferencePersonCollection)propertyDescriptor.GetValue(_reference);
		value = value.Trim(' ', ';');
		string text = referencePersonCollection.ToString();
		// Text equal to the current list is a no-op.
		if (text.Equals(value, StringComparison.Ordinal))
		{
			return;
		}
		// Copied before any change, so Cleanup receives the persons the list held before the edit.
		List<Person> oldPersons = new List<Person>(referencePersonCollection);
		if (string.IsNullOrEmpty(value))
		{
			referencePersonCollection.Clear();
			_reference.Project.Persons.Cleanup(oldPersons);
			return;
		}
		// Text containing a comma is parsed as semicolon-separated "Last, First" entries, except
		// for organizations, whose names are always kept whole. For example, "Smith, Ann; Lee, Bo"
		// yields two persons split into last and first name.
		PersonTextParserSettings personTextParserSettings = ((personRole != PersonRole.Organization && value.IndexOf(",", StringComparison.Ordinal) != -1) ? PersonTextParserSettings.Semicolon_LastNameFirstnameWithComma : PersonTextParserSettings.Semicolon_KeepAsFullName);
		// Duplicates are allowed, so a name repeated in the text becomes a separate entry each
		// time.
		personTextParserSettings.AllowDuplicates = true;
		List<Person> parsedPersons = PersonTextParser.ParseJoinedPersonNames(value, personTextParserSettings, _reference.Project);
		// The list is replaced only when the parsed text differs from the current one.
		if (!parsedPersons.ToString().Equals(text, StringComparison.Ordinal))
		{
			referencePersonCollection.ReplaceBy(parsedPersons);
			referencePersonCollection.Project.Persons.Cleanup(oldPersons);
		}
	}

	/// <summary>
	/// Appends a pair without removing an existing pair for the same property. Lookup returns the
	/// first match, so a later Add for the same property does not change what the getters show.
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
	/// Translates a change on the wrapped reference into change notifications for every display
	/// property that depends on it.
	/// </summary>
	private void Reference_PropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		// Events whose sender is not a Reference are ignored.
		Reference reference = sender as Reference;
		if (reference == null)
		{
			return;
		}
		CitaviPropertyChangedEventArgs citaviPropertyChangedEventArgs = e as CitaviPropertyChangedEventArgs;
		ReferencePropertyDescriptor referencePropertyDescriptor = citaviPropertyChangedEventArgs?.PropertyDescriptor as ReferencePropertyDescriptor;
		// A reset raises only "Title" and skips the per-field handling.
		if (citaviPropertyChangedEventArgs?.IsReset == true)
		{
			OnPropertyChanged("Title");
			return;
		}
		ReferencePropertyDescriptor referencePropertyDescriptor2 = referencePropertyDescriptor;
		// Without a reference descriptor, the event's own property name is forwarded unchanged.
		if (referencePropertyDescriptor2 == null)
		{
			OnPropertyChanged(referencePropertyDescriptor?.ToString() ?? e.PropertyName);
			return;
		}
		switch (referencePropertyDescriptor2.PropertyId)
		{
		// Bookkeeping fields that have no column of their own raise nothing.
		case ReferencePropertyId.Isn:
		case ReferencePropertyId.Created:
		case ReferencePropertyId.CreatedOn:
		case ReferencePropertyId.Version:
		case ReferencePropertyId.Mirror:
		case ReferencePropertyId.Modified:
		case ReferencePropertyId.ModifiedOn:
		case ReferencePropertyId.ExternalId:
		case ReferencePropertyId.AbstractSourceTextFormat:
		case ReferencePropertyId.ChildReferences:
		case ReferencePropertyId.CitationKeyUpdateType:
		case ReferencePropertyId.EvaluationSourceTextFormat:
		case ReferencePropertyId.FullTextIndex:
		case ReferencePropertyId.FullTextIndex2:
		case ReferencePropertyId.ImportDate:
		case ReferencePropertyId.InCache:
		case ReferencePropertyId.QuotationCount:
		case ReferencePropertyId.Quotations:
		case ReferencePropertyId.TableOfContentsSourceTextFormat:
			break;
		case ReferencePropertyId.AccessDate:
			OnPropertyChanged("AccessDate");
			OnPropertyChanged("GroupByAccessDate");
			break;
		// Authors also feed the combined authors, editors and organizations list, so both its
		// plain and GroupBy columns are raised as well.
		case ReferencePropertyId.Authors:
			OnPropertyChanged("Authors");
			OnPropertyChanged("AuthorsOrEditorsOrOrganizations");
			OnPropertyChanged("GroupByAuthors");
			OnPropertyChanged("GroupByAuthorsOrEditorsOrOrganizations");
			break;
		case ReferencePropertyId.Categories:
			OnPropertyChanged("Categories");
			OnPropertyChanged("GroupByCategories");
			break;
		case ReferencePropertyId.Collaborators:
			OnPropertyChanged("Collaborators");
			OnPropertyChanged("GroupByCollaborators");
			break;
		// A date change also raises GroupByYear and GroupByYearResolved.
		case ReferencePropertyId.Date:
			OnPropertyChanged("Date");
			OnPropertyChanged("GroupByDate");
			OnPropertyChanged("GroupByYear");
			OnPropertyChanged("GroupByYearResolved");
			break;
		case ReferencePropertyId.CoverPath:
			OnPropertyChanged("Cover");
			OnPropertyChanged("GroupByCover");
			break;
		case ReferencePropertyId.Editors:
			OnPropertyChanged("Editors");
			OnPropertyChanged("AuthorsOrEditorsOrOrganizations");
			OnPropertyChanged("GroupByEditors");
			OnPropertyChanged("GroupByAuthorsOrEditorsOrOrganizations");
			break;
		case ReferencePropertyId.Groups:
			OnPropertyChanged("Groups");
			OnPropertyChanged("GroupByGroups");
			break;
		case ReferencePropertyId.Keywords:
			OnPropertyChanged("Keywords");
			OnPropertyChanged("GroupByKeywords");
			break;
		// One Locations change refreshes all four location columns and their four GroupBy columns.
		case ReferencePropertyId.Locations:
			OnPropertyChanged("Locations");
			OnPropertyChanged("LocationsElectronic");
			OnPropertyChanged("LocationsInLibrary");
			OnPropertyChanged("LocationsInPrivateCollection");
			OnPropertyChanged("GroupByLocations");
			OnPropertyChanged("GroupByLocationsElectronic");
			OnPropertyChanged("GroupByLocationsInLibrary");
			OnPropertyChanged("GroupByLocationsInPrivateCollection");
			break;
		case ReferencePropertyId.OnlineAddress:
			OnPropertyChanged("OnlineAddress");
			OnPropertyChanged("GroupByOnlineAddress");
			break;
		case ReferencePropertyId.Organizations:
			OnPropertyChanged("Organizations");
			OnPropertyChanged("AuthorsOrEditorsOrOrganizations");
			OnPropertyChanged("GroupByOrganizations");
			OnPropertyChanged("GroupByAuthorsOrEditorsOrOrganizations");
			break;
		case ReferencePropertyId.OriginalCheckedBy:
			OnPropertyChanged("OriginalCheckedBy");
			OnPropertyChanged("GroupByOriginalCheckedBy");
			break;
		case ReferencePropertyId.OriginalPublication:
			OnPropertyChanged("OriginalPublication");
			OnPropertyChanged("GroupByOriginalPublication");
			break;
		case ReferencePropertyId.OthersInvolved:
			OnPropertyChanged("OthersInvolved");
			OnPropertyChanged("GroupByOthersInvolved");
			break;
		case ReferencePropertyId.Publishers:
			OnPropertyChanged("Publishers");
			OnPropertyChanged("GroupByPublishers");
			break;
		// A change of the short-title update type is reported as a ShortTitle change.
		case ReferencePropertyId.ShortTitleUpdateType:
			OnPropertyChanged("ShortTitle");
			break;
		case ReferencePropertyId.Tasks:
			OnPropertyChanged("Tasks");
			OnPropertyChanged("GroupByTasks");
			break;
		case ReferencePropertyId.Translators:
			OnPropertyChanged("Translators");
			OnPropertyChanged("GroupByTranslators");
			break;
		case ReferencePropertyId.Year:
			OnPropertyChanged("Year");
			OnPropertyChanged("YearResolved");
			OnPropertyChanged("GroupByYear");
			OnPropertyChanged("GroupByYearResolved");
			break;
		default:
			// Any other field is raised under its descriptor's text, so a binding only refreshes
			// when that text equals one of this item's property names.
			OnPropertyChanged(referencePropertyDescriptor2.ToString());
			break;
		}
	}
}

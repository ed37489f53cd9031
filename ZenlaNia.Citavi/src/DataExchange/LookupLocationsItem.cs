/*
 * Represents one reference in a location lookup list, exposing display columns built from the
 * reference and from the lookup results attached to it. LocationsText assembles the location
 * summary on read and, as a side effect, updates FoundLocations. The Result, ResultIcon and
 * LocationsText setters raise Changed, which the owning collection turns into list-change
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenlaNia.Citavi;
using ZenlaNia.Resources;
using System.ComponentModel;
using System.Drawing;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>Item for LookupLocationsItemCollection</summary>
	public class LookupLocationsItem
	{

		#region Events

		///<summary>
		///  Raised when an item has been changed.
		///</summary>
		public event EventHandler Changed;

		private void OnChanged()
		{
			if (Changed != null)
			{
				// Changed is raised through Environment.SendEvent, not invoked inline. Only
				// setters that call OnChanged notify listeners; Checked, CreateDummyLocation and
				// Reference do not.
				Environment.SendEvent(delegate (object d)
				{
					Changed(this, EventArgs.Empty);
				});
			}
		}

		#endregion


		#region Membervariables


		private bool _checked;

		private bool _foundLocations;

		/// <summary>
		/// Text set explicitly through LocationsText; when it is non-empty it overrides the text
		/// built from the results.
		/// </summary>
		private string _locationsText;

		private Reference _reference;

		private System.Drawing.Image _resultImage;

		private List<LookupLocationsResult> _lookupLocationResultList = new List<LookupLocationsResult>();

		private bool _createDummyLocation;

		private string _result = string.Empty;

		#endregion


		#region Constructors


		public LookupLocationsItem()
		{
		}


		#endregion


		#region Readonly Properties


		/// <summary>Concatenated list of author and/or editor last names</summary>
		public string Author
		{
			get
			{
				if (_reference == null)
				{
					return string.Empty;
				}
				else
				{
					// Author last names come first, then editor last names, all joined with "; ".
					return CollectionUtility.ToString(_reference.Authors
						.Select(item => item.LastName)
						.Concat(_reference.Editors.Select(item => item.LastName)),
						"; ");
				}
			}
		}


		/// <summary>Checked</summary>
		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; }
		}


		/// <summary>Create dummy location</summary>
		[Bindable(false)]
		public bool CreateDummyLocation
		{
			get { return _createDummyLocation; }
			set { _createDummyLocation = value; }
		}


		/// <summary>Found locations</summary>
		[Bindable(false)]
		public bool FoundLocations
		{
			get { return _foundLocations; }
		}


		/// <summary>Locations text</summary>
		public string LocationsText
		{
			get
			{
				// Without a reference or any results, the free-form Result text is shown instead.
				if (_reference == null || !_lookupLocationResultList.Any())
				{
					if (_result != string.Empty)
						return _result;
					else
						return string.Empty;
				}

				if (!string.IsNullOrEmpty(_locationsText))
					return _locationsText;

				var tempLocation = string.Empty;
				// FoundLocations is refreshed only here, so it reflects the results as of the last
				// read of LocationsText.
				_foundLocations = false;
				// Example: result A with locations and result B without, with dummy creation on,
				// gives "<A locations>; B <dummy call number>". The trailing "; " is trimmed at
				// the end.
				foreach (var lookupLocationResult in _lookupLocationResultList)
				{
					if (lookupLocationResult.Locations != null && lookupLocationResult.Locations.Count > 0)
					{
						tempLocation += lookupLocationResult.Locations.ToString() + "; ";
						_foundLocations = true;
					}
					else if (_createDummyLocation)
						tempLocation += $"{lookupLocationResult.TransformerName} {Strings.LookupLocations_DummyLocationCallNumber}; ";
				}

				return tempLocation.Trim().TrimEnd(';');

			}
			set
			{
				_locationsText = value;
				OnChanged();
			}
		}


		/// <summary>Locations</summary>
		[Bindable(false)]
		public List<LookupLocationsResult> LookupLocationResultList
		{
			get { return _lookupLocationResultList; }
			set { _lookupLocationResultList = value; }
		}


		/// <summary>Title</summary>
		public string Title
		{
			get
			{
				if (_reference != null)
				{
					return _reference.Title;
				}
				else
				{
					return string.Empty;
				}
			}
		}


		#endregion


		#region Properties


		/// <summary>Reference</summary>
		[Bindable(false)]
		public Reference Reference
		{
			get { return _reference; }
			set { _reference = value; }
		}

		/// <summary>Result</summary>
		public string Result
		{
			get { return _result; }
			set
			{
				_result = value;
				OnChanged();
			}
		}


		/// <summary>Result icon</summary>
		public Image ResultIcon
		{
			get { return _resultImage; }
			set
			{
				_resultImage = value;
				OnChanged();
			}
		}

		#endregion
	}

}

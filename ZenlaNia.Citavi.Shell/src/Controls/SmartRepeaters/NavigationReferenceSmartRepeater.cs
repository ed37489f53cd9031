using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// Repeater for references in navigation lists: each row shows the reference (as its short title
	/// or as a formatted preview) and, when switched on, its BibTeX and citation keys in the chosen
	/// field order.
	/// </summary>
	public class NavigationReferenceSmartRepeater : SmartRepeater<Reference>
	{
		#region Fields

		private NavigationReferenceSmartRepeaterFieldOrder _fieldOrder = NavigationReferenceSmartRepeaterFieldOrder.ReferenceBibTeXCitation;
		private bool _showBibTeXKey;
		private bool _showCitationKey;
		private bool _showShortTitle = true;

		#endregion

		#region Constructors

		public NavigationReferenceSmartRepeater() { }

		#endregion

		#region Properties

		[DefaultValue(NavigationReferenceSmartRepeaterFieldOrder.ReferenceBibTeXCitation)]
		public NavigationReferenceSmartRepeaterFieldOrder FieldOrder
		{
			get { return _fieldOrder; }
			set
			{
				if (value == _fieldOrder) return;
				_fieldOrder = value;
				ResetLayout();
			}
		}

		[DefaultValue(false)]
		public bool ShowBibTeXKey
		{
			get { return _showBibTeXKey; }
			set
			{
				if (value == _showBibTeXKey) return;
				_showBibTeXKey = value;
				ResetLayout();
			}
		}

		[DefaultValue(false)]
		public bool ShowCitationKey
		{
			get { return _showCitationKey; }
			set
			{
				if (value == _showCitationKey) return;
				_showCitationKey = value;
				ResetLayout();
			}
		}

		[DefaultValue(true)]
		public bool ShowShortTitle
		{
			get { return _showShortTitle; }
			set
			{
				if (value == _showShortTitle) return;
				_showShortTitle = value;
				ResetLayout();
			}
		}

		#endregion

		#region Methods

		internal override SmartRepeaterRow<Reference> CreateRow()
		{
			return new ReferenceNavigationSmartRepeaterRow(this);
		}

		#endregion
	}
}

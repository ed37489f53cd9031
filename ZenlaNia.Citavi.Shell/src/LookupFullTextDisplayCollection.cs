/*
 * Shows references of a full-text lookup as rows of a grid. The collection wraps a notifying
 * reference list, and each item derives its Authors, Title and YearAndReferenceType text from its
 * reference when read. ProgressInt, ProgressText and State are stored on the item and raise
 * PropertyChanged only when the value changes.
 */
using System.ComponentModel;
using UltraGrid = Infragistics.Win.UltraWinGrid.UltraGrid;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Collections;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// The references of the full-text lookup as rows of its grid.
	/// </summary>
	internal class LookupFullTextDisplayCollection : BindingCollectionWrapper<Reference, LookupFullTextDisplayItem>
	{
		public LookupFullTextDisplayCollection(UltraGrid ultraGrid, NotificationCollection<Reference> references)
			: base(ultraGrid, references)
		{
		}
	}

	/// <summary>
	/// One reference of the full-text lookup: what identifies it, and the progress and outcome of its lookup.
	/// </summary>
	internal class LookupFullTextDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>, INotifyPropertyChanged
	{
		#region Fields

		int _progressInt;
		string _progressText = string.Empty;
		LookupFullTextState _state;

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties

		public Reference Reference { get; private set; }

		public string Authors => Reference.Authors.ToString();

		public string Title => Reference.Title;

		/// <summary>
		/// With YearResolved "2019" and type "Book" this gives "2019 – Book"; with an empty or null
		/// year it gives just "Book".
		/// </summary>
		public string YearAndReferenceType => string.IsNullOrEmpty(Reference.YearResolved)
			? Reference.ReferenceType.NameLocalized
			: $"{Reference.YearResolved} – {Reference.ReferenceType.NameLocalized}";

		public int ProgressInt
		{
			get => _progressInt;
			// The equality guard keeps bound grid cells from being notified when the value is set
			// but has not changed.
			set { if (value == _progressInt) return; _progressInt = value; OnPropertyChanged(nameof(ProgressInt)); }
		}

		public string ProgressText
		{
			get => _progressText;
			set { if (value == _progressText) return; _progressText = value; OnPropertyChanged(nameof(ProgressText)); }
		}

		public LookupFullTextState State
		{
			get => _state;
			set { if (value == _state) return; _state = value; OnPropertyChanged(nameof(State)); }
		}

		#endregion

		#region Methods

		void OnPropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

		#endregion

		#region Interfaces

		/// <summary>
		/// This settable explicit member is the only way to assign Reference from outside the
		/// class, since its own setter is private.
		/// </summary>
		Reference IBindingCollectionWrapperItem<Reference>.SourceItem
		{
			get => Reference;
			set => Reference = value;
		}

		Reference IDisplayItem<Reference>.SourceItem => Reference;

		#endregion
	}
}

using System.ComponentModel;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One reference found for a placeholder entry: whether it is the one chosen, and the
	/// reference as formatted text.
	/// </summary>
	public class FormatPublicationDisplayItem : IBindingCollectionWrapperItem<Reference>, INotifyPropertyChanged
	{
		#region Fields

		bool _checked;

		#endregion

		#region Events

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Properties

		public bool Checked
		{
			get => _checked;
			set { if (value == _checked) return; _checked = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Checked))); }
		}

		public string FormattedReference => Reference.ToString(TextFormat.Text);

		public Reference Reference { get; private set; }

		#endregion

		#region Interfaces

		Reference IBindingCollectionWrapperItem<Reference>.SourceItem
		{
			get => Reference;
			set => Reference = value;
		}

		#endregion
	}
}

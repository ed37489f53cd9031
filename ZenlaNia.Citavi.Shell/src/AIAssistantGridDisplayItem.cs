using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>
	/// One search result of the AI assistant grid: the check box that picks it for saving into the
	/// project (the grid's first column) and the reference it shows.
	/// </summary>
	internal sealed class AIAssistantGridDisplayItem : IBindingCollectionWrapperItem<Reference>, IDisplayItem<Reference>
	{
		#region Properties

		/// <summary>
		/// Checked to save the result into the project.
		/// </summary>
		public bool Selected { get; set; }

		public string ShortTitle => myReference?.ShortTitle;

		internal Reference myReference { get; private set; }

		#endregion

		#region Interfaces

		Reference IBindingCollectionWrapperItem<Reference>.SourceItem
		{
			get => myReference;
			set => myReference = value;
		}

		Reference IDisplayItem<Reference>.SourceItem => myReference;

		#endregion
	}
}

using System;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	/// <summary>
	/// A drag over or a drop on a smart repeater: the drag data and effects, and the list items on
	/// either side of the drop point (null at the start or end of the list).
	/// </summary>
	public class DragItemsEventArgs<T> : EventArgs where T : class
	{
		#region Constructors

		public DragItemsEventArgs(DragDropEffects allowedEffect, IDataObject data, DragDropEffects effect, T itemAfter, T itemBefore, int keyState)
		{
			AllowedEffect = allowedEffect;
			Data = data;
			Effect = effect;
			ItemAfter = itemAfter;
			ItemBefore = itemBefore;
			KeyState = keyState;
		}

		#endregion

		#region Properties

		public DragDropEffects AllowedEffect { get; }

		public IDataObject Data { get; }

		/// <summary>
		/// The effect the handlers allow; the repeater passes it back to the drag operation.
		/// </summary>
		public DragDropEffects Effect { get; set; }

		/// <summary>
		/// The item that follows the drop point.
		/// </summary>
		public T ItemAfter { get; }

		/// <summary>
		/// The item that precedes the drop point; dropped items are inserted after it.
		/// </summary>
		public T ItemBefore { get; }

		public int KeyState { get; }

		#endregion
	}
}

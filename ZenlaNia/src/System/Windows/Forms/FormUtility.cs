namespace System.Windows.Forms
{
	/// <summary>
	/// Helpers for forms and split containers.
	/// </summary>
	public static class FormUtility
	{
		/// <summary>
		/// Shows the form in front: restores it when minimized and activates it.
		/// </summary>
		public static void BringToFrontEx(this Form form)
		{
			if (form == null || form.IsDisposed) return;
			if (form.WindowState == FormWindowState.Minimized) form.WindowState = FormWindowState.Normal;
			if (!form.Visible) form.Show();
			var topMost = form.TopMost;
			form.TopMost = true;
			form.BringToFront();
			form.Activate();
			form.TopMost = topMost;
		}

		/// <summary>
		/// Sets the splitter distance, kept within the limits the panels' minimum sizes allow.
		/// </summary>
		public static void SetSplitterDistance(this SplitContainer splitContainer, int splitterDistance)
		{
			if (splitContainer == null) return;
			var size = splitContainer.Orientation == Orientation.Vertical ? splitContainer.Width : splitContainer.Height;
			var max = size - splitContainer.Panel2MinSize - splitContainer.SplitterWidth;
			if (max < splitContainer.Panel1MinSize) return;
			splitContainer.SplitterDistance = Math.Max(splitContainer.Panel1MinSize, Math.Min(max, splitterDistance));
		}
	}
}

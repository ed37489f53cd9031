using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Controls.WordProcessor
{
	public partial class WordProcessorControl
	{
		#region Page size

		public delegate void EventPageSizeChanging(object sender, ref int newPageSize);

		/// <summary>The height the text needs (in twips, margins included) changed; handlers may size the control to it.</summary>
		public event EventPageSizeChanging PageSizeChanging;

		int _contentHeight;

		/// <summary>Margin between border and text, in twips.</summary>
		int MarginTwips
		{
			get { return BorderMargin ? 100 : 0; }
		}

		/// <summary>Gives the margins of the page and its size in twips; the text has one page.</summary>
		public void TerGetMarginEx(int page, out int left, out int right, out int top, out int bottom, out int pageWidth, out int pageHeight)
		{
			left = right = top = bottom = MarginTwips;
			pageWidth = PixelsToTwips(ClientSize.Width);
			pageHeight = PixelsToTwips(ContentHeight()) + top + bottom;
		}

		int ContentHeight()
		{
			if (_contentHeight > 0) return _contentHeight;
			if (TextLength == 0) return Font.Height;
			return Math.Max(Font.Height, GetPositionFromCharIndex(TextLength - 1).Y - GetPositionFromCharIndex(0).Y + CaretFont.Height);
		}

		protected override void OnContentsResized(ContentsResizedEventArgs e)
		{
			base.OnContentsResized(e);
			_contentHeight = e.NewRectangle.Height;
			RaisePageSizeChanging();
		}

		/// <summary>Sizes the control to its text: through <see cref="PageSizeChanging"/> where handled, else itself.</summary>
		public void RecalculateHeight()
		{
			_contentHeight = 0;
			if (PageSizeChanging != null) RaisePageSizeChanging();
			else Height = ContentHeight() + TwipsToPixels(2 * MarginTwips) + (Height - ClientSize.Height) + 1;
		}

		void RaisePageSizeChanging()
		{
			var pageSize = PixelsToTwips(ContentHeight()) + 2 * MarginTwips;
			PageSizeChanging?.Invoke(this, ref pageSize);
		}

		/// <summary>Gives the line and column of the text at the point (<paramref name="x"/>, <paramref name="y"/>) of the control; false when it holds no text.</summary>
		public bool TerPixToTextPos(int mode, int x, int y, out int line, ref int column)
		{
			line = 0;
			if (TextLength == 0) return false;
			var index = GetCharIndexFromPosition(new Point(x, y));
			line = GetLineFromCharIndex(index);
			column = index - GetFirstCharIndexFromLine(line);
			return true;
		}

		#endregion
	}
}

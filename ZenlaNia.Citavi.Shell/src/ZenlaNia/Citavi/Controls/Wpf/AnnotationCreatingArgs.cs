// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	public class AnnotationCreatingArgs : EventArgs
	{
		public AnnotationCreatingArgs(AnnotationCreatingType type, Content contentInfo, short relevance, bool isSourceToolMarker)
		{
			Type = type;
			ContentInfo = contentInfo;
			Relevance = relevance;
			IsSourceToolMarker = isSourceToolMarker;
		}

		#region Properties

		public Content ContentInfo { get; }

		/// <summary>
		/// True when a marking tool made the selection, not a plain text selection.
		/// </summary>
		public bool IsSourceToolMarker { get; }

		public short Relevance { get; }

		public AnnotationCreatingType Type { get; }

		#endregion
	}
}

// Part of the PDF viewer control's stand-in (see PdfViewControl.cs): a type of its events and state.
using System;
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Controls.Wpf
{
	/// <summary>
	/// The annotations the user deletes in the PDF viewer: those without links and the links of the others.
	/// </summary>
	public class AnnotationDeletingArgs : EventArgs
	{
		public AnnotationDeletingArgs(IEnumerable<Annotation> annotations, IEnumerable<EntityLink> entityLinks)
		{
			Annotations = annotations;
			EntityLinks = entityLinks;
		}

		public IEnumerable<Annotation> Annotations { get; }

		public IEnumerable<EntityLink> EntityLinks { get; }
	}
}

/*
 * Implements ITimePathScope with getter-only Source, Appearance and View, Enabled settable only
 * inside the class, and a writable IsDirty flag and reference list.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	class TimePathDiagram : ITimePathScope, ICitaviEntityObserver
	{
		#region Properties

        public object Source { get; }

        public TimePathDiagramAppearance Appearance { get; }

        public TimePathDiagramViews View { get; }

		public bool Enabled { get; private set; }

		public bool IsDirty { get; set; }

        public IReadOnlyList<Reference> ReferenceObjectsToShow { get; set; }

        #endregion
    }
}

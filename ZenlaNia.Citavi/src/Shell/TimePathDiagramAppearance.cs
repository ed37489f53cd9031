/*
 * Holds a time-path diagram's radius and distance limits, the references to show and its angle.
 */
using System.Collections.Generic;

namespace ZenlaNia.Citavi.Shell
{
	class TimePathDiagramAppearance
	{
        #region Properties

        public double MinimumRadius { get; set; }

        public double MaximumRadius { get; set; }

        public double MinimumDistance { get; set; }

        public double MaximumDistance { get; set; }

        public IReadOnlyList<Reference> ReferenceObjectsToShow { get; set; }

        /// <summary>
        /// An angle of 450 gives true; 360 or less gives false.
        /// </summary>
        public bool IsSpiral => 360 < TimePathDiagramAngle;

        public int TimePathDiagramAngle { get; set; }

        #endregion
    }
}

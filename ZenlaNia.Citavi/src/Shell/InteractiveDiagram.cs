/*
 * Holds the drawing state of a diagram that derives from the Windows Forms Timer: its location and
 * size, inner and outer radii, the references to show, the Graphics to draw on and the appearance.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	partial class InteractiveDiagram : Timer
	{
        #region Variables

        RingSector _HoverSector;

		#endregion

		#region Properties

        public PointF DiagramLocation { get; set; }

        public SizeF DiagramSize { get; set; }

        /// <summary>
        /// Angles above 360 make this true, 450 for example; 360 exactly is not a spiral.
        /// </summary>
        public bool IsSpiral => 360 < this.TimePathDiagramAngle;

        public double InnerRadius { get; private set; }

        public double OuterRadius { get; private set; }

        public IReadOnlyList<ReferenceObject> ReferenceObjectsToShow { get; set; }

        public Graphics Graphics { get; set; }

        public TimePathDiagramAppearance Appearance { get; set; }

        #endregion
    }
}

/*
 * Builds a fixed set of logo shapes as GDI+ graphics paths, plus one blue and one red solid brush,
 * for callers to fill, outline or clip with. The static constructor runs once, before any member
 * of the class is first used. It creates the brushes, then a matrix that doubles every coordinate
 * and shifts it by 20 in x and y, then builds each path from hard-coded Bezier and line segments
 * and bakes that matrix into the path's points. The properties return those same stored instances
 * on every call, so all callers share them, and which brush goes with which path is left to the
 * caller.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
namespace Fenvano.Citavi.StartSwitch
{
    /// <summary>
    /// Contains drawing instructions which can be used to create a citavi-styled gdi+-drawing
    /// </summary>
    public static class CitaviGDI
    {
        #region Public things

        /// <summary>
        /// Blue Brush
        /// </summary>
        public static readonly Brush BlueBrush;
        /// <summary>
        /// Red Brush
        /// </summary>
        public static readonly Brush RedBrush;

        #endregion

        #region Private things

        /// <summary>
        /// Translates and scales the drawing
        /// </summary>
        public static Matrix _translateAndScaleMatrix;
        /// <summary>
        /// Graphics path of the "A"
        /// </summary>
        private static GraphicsPath _citaviA;
        /// <summary>
        /// Graphics path of the "A" used fo clipping
        /// </summary>
        private static GraphicsPath _citaviAClip;
        /// <summary>
        /// Graphics path of the aopstroph
        /// </summary>
        private static GraphicsPath _citaviApostroph;
        /// <summary>
        /// Graphics path of the reversed apostroph
        /// </summary>
        private static GraphicsPath _citaviApostrophReverse;
        /// <summary>
        /// Graphics path of the "C"
        /// </summary>
        private static GraphicsPath _citaviC;
        /// <summary>
        /// Graphics path of the "I"
        /// </summary>
        private static GraphicsPath _citaviI;
        /// <summary>
        /// Graphics path of the reversed "I"
        /// </summary>
        private static GraphicsPath _citaviIReverse;
        /// <summary>
        /// Graphics path of the "T"
        /// </summary>
        private static GraphicsPath _citaviT;
        /// <summary>
        /// Graphics path of the "V"
        /// </summary>
        private static GraphicsPath _citaviV;

        #endregion

        #region Getter implementations

        /// <summary>
        /// Graphics path of the "A"
        /// </summary>
        public static GraphicsPath A
        {
            // Returns the single instance built in the static constructor, not a copy: a caller
            // that transforms, extends or disposes it changes the path that every later caller of
            // A receives.
            get { return _citaviA; }
        }

        /// <summary>
        /// Graphics path of the "A" (for clipping)
        /// </summary>
        public static GraphicsPath AClip
        {
            // Shares its instance like A. Its points span x 88.687 to 98.468 and y 29.271 to
            // 41.951 before the transform, which lies inside the A's span of x 80.013 to 111.57
            // and y 12.526 to 46.628.
            get { return _citaviAClip; }
        }

        /// <summary>
        /// Graphics path of the apostroph
        /// </summary>
        public static GraphicsPath Apostroph
        {
            get { return _citaviApostroph; }
        }

        /// <summary>
        /// Graphics path of the reversed apostroph
        /// </summary>
        public static GraphicsPath ApostrophReverse
        {
            // Backed by its own hard-coded point list in GetApostrophReverse, not by Apostroph
            // transformed at run time, so changing one path never changes the other.
            get { return _citaviApostrophReverse; }
        }		

        /// <summary>
        /// Graphics path of the "C"
        /// </summary>
        public static GraphicsPath C
        {
            get { return _citaviC; }
        }

        /// <summary>
        /// Graphics path of the "I"
        /// </summary>
        public static GraphicsPath I
        {
            get { return _citaviI; }
        }

        /// <summary>
        /// Graphics path of the reversed "I"
        /// </summary>
        public static GraphicsPath IReverse
        {
            // Like ApostrophReverse, this comes from an independent point list in GetIReverse, and
            // its instance is shared by every caller.
            get { return _citaviIReverse; }
        }		

        /// <summary>
        /// Graphics path of the "T"
        /// </summary>
        public static GraphicsPath T
        {
            get { return _citaviT; }
        }

        /// <summary>
        /// Graphics path of the "V"
        /// </summary>
        public static GraphicsPath V
        {
            get { return _citaviV; }
        }		
        #endregion

        #region Static constructor

        /// <summary>
        /// static constructor; initializes the brushes and all path-related things
        /// </summary>
        static CitaviGDI()
        {
            // Opaque color from red, green and blue components 0, 55 and 135, with alpha 255 from
            // this overload; the brush is created once and shared, so disposing it would leave
            // every other user holding a disposed brush.
            BlueBrush = new SolidBrush(Color.FromArgb(0, 55, 135));
            // Opaque color from components 226, 31 and 25, shared by all callers under the same
            // rule as BlueBrush.
            RedBrush = new SolidBrush(Color.FromArgb(226, 31, 25));

            // Must exist before any Get* call below, because each of them transforms its new path
            // with this matrix; if this came after them, the field would still be null while the
            // paths are built.
            _translateAndScaleMatrix = new Matrix();
            // Translate followed by Scale, both in the default prepend order, applies the scale to
            // a point first and the shift second, so (x, y) becomes (2x + 20, 2y + 20); the C's
            // first point (0, 30.548), for example, ends at (20, 81.096).
            _translateAndScaleMatrix.Translate(20f, 20f);
            // The listed coordinates of all paths run from x 0 to 162.189 and y 0 to 57.394, so
            // after this matrix the drawing covers about x 20 to 344.378 and y 20 to 134.788.
            _translateAndScaleMatrix.Scale(2f, 2f);

            // Each Get* call builds a new path and applies the matrix to its points once, so
            // changing _translateAndScaleMatrix afterwards has no effect on any of these stored
            // paths.
            _citaviApostroph = GetApostroph();
            _citaviApostrophReverse = GetApostrophReverse();
            _citaviC = GetC();
            _citaviI = GetI();
            _citaviT = GetT();
            _citaviA = GetA();
            _citaviAClip = GetAClip();
            _citaviV = GetV();
            _citaviIReverse = GetIReverse();
        }

        #endregion

        #region Private getter implementations

        /// <summary>
        /// Generates a graphicspath for the apostroph
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's apostroph</returns>
        private static GraphicsPath GetApostroph()
        {
            // Builds one closed figure from segments that each start at the previous one's end
            // point, so the outline is continuous; its untransformed points span x 146.195 to
            // 157.957 and y 0 to 21.349.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(149.312f, 20.803f, 148.808f, 21.074f, 148.206f, 21.349f, 147.802f, 21.349f);
            p.AddBezier(147.802f, 21.349f, 147.101f, 21.349f, 146.698f, 20.986f, 146.698f, 20.35f);
            p.AddBezier(146.698f, 20.35f, 146.698f, 19.893f, 146.999f, 19.53f, 148.006f, 18.983f);
            p.AddBezier(148.006f, 18.983f, 151.424f, 16.981f, 153.736f, 13.963f, 153.736f, 10.777f);
            p.AddBezier(153.736f, 10.777f, 153.736f, 8.954998f, 153.233f, 8.006998f, 152.228f, 8.006998f);
            p.AddBezier(152.228f, 8.006998f, 151.927f, 8.006998f, 151.522f, 8.097998f, 150.82f, 8.189998f);
            // A short straight piece between two curves at constant y 8.189998, about 0.6 units
            // long.
            p.AddLine(150.82f, 8.189998f, 150.216f, 8.189998f);
            p.AddBezier(150.216f, 8.189998f, 147.904f, 8.189998f, 146.195f, 6.550998f, 146.195f, 4.278997f);
            // The y value -2.384186e-06 is effectively zero, so after the transform this topmost
            // edge sits at y 20 within float precision.
            p.AddBezier(146.195f, 4.278997f, 146.195f, 1.729997f, 148.306f, -2.384186e-06f, 151.221f, -2.384186e-06f);
            p.AddBezier(151.221f, -2.384186e-06f, 155.142f, -2.384186e-06f, 157.956f, 3.094998f, 157.956f, 7.644998f);
            p.AddBezier(157.956f, 7.644998f, 157.957f, 13.286f, 154.74f, 17.891f, 149.312f, 20.803f);
            // The last Bezier already ends on the start point (149.312, 20.803), so the closing
            // segment has no length, but the figure is now marked closed for filling and
            // outlining.
            p.CloseFigure();
            // The first point (149.312, 20.803) maps to (318.624, 61.606) under the 2x scale and
            // 20-unit shift.
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the reversed apostroph
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's reversed apostroph</returns>
        private static GraphicsPath GetApostrophReverse()
        {
            // Built from its own point list, spanning x 39.215 to 50.857 and y 36.439 to 57.394,
            // far to the left of Apostroph's x 146.195 to 157.957; each segment starts where the
            // last one ended.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(47.771f, 36.99f, 48.269f, 36.718f, 48.866f, 36.439f, 49.264f, 36.439f);
            p.AddBezier(49.264f, 36.439f, 49.959f, 36.439f, 50.358f, 36.807f, 50.358f, 37.449f);
            p.AddBezier(50.358f, 37.449f, 50.358f, 37.907f, 50.06f, 38.275f, 49.065f, 38.826f);
            p.AddBezier(49.065f, 38.826f, 45.682f, 40.845f, 43.394f, 43.89f, 43.394f, 47.102f);
            p.AddBezier(43.394f, 47.102f, 43.394f, 48.939f, 43.892f, 49.318f, 44.886f, 49.318f);
            p.AddBezier(44.886f, 49.318f, 45.184f, 49.318f, 45.584f, 49.227f, 46.28f, 49.134f);
            // A straight piece at constant y 49.134, about 0.6 units long, joining two curves in
            // the same way as in GetApostroph.
            p.AddLine(46.28f, 49.134f, 46.878f, 49.134f);
            p.AddBezier(46.878f, 49.134f, 49.166f, 49.134f, 50.857f, 50.787f, 50.857f, 53.078f);
            p.AddBezier(50.857f, 53.078f, 50.857f, 55.648f, 48.768f, 57.394f, 45.882f, 57.394f);
            p.AddBezier(45.882f, 57.394f, 42.002f, 57.394f, 39.217f, 54.27301f, 39.217f, 49.68201f);
            p.AddBezier(39.217f, 49.68201f, 39.215f, 43.997f, 42.398f, 39.925f, 47.771f, 36.99f);
            p.CloseFigure();
            // The first point (47.771, 36.99) maps to (115.542, 93.98).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "A"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "A"</returns>
        private static GraphicsPath GetA()
        {
            // The outline is a single figure that begins and ends at (109.716, 43.917), traced
            // through curves and three straight pieces, so the path holds no separate inner
            // figure.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(109.716f, 43.917f, 107.52f, 45.543f, 105.573f, 46.493f, 103.861f, 46.493f);
            p.AddBezier(103.861f, 46.493f, 101.574f, 46.493f, 100.004f, 45.34f, 98.577f, 42.56f);
            p.AddBezier(98.577f, 42.56f, 97.93401f, 41.405f, 97.792f, 41.199f, 97.505f, 41.199f);
            p.AddBezier(97.505f, 41.199f, 97.36101f, 41.199f, 97.148f, 41.337f, 96.93401f, 41.472f);
            p.AddLine(96.93401f, 41.472f, 95.86301f, 42.356f);
            p.AddBezier(95.86301f, 42.356f, 92.509f, 45.135f, 88.72301f, 46.628f, 86.08201f, 46.628f);
            p.AddBezier(86.08201f, 46.628f, 82.58201f, 46.628f, 80.22801f, 44.187f, 80.22801f, 40.521f);
            p.AddBezier(80.22801f, 40.521f, 80.22801f, 38.419f, 81.15701f, 36.182f, 82.65501f, 34.691f);
            p.AddBezier(82.65501f, 34.691f, 84.72601f, 32.725f, 86.44002f, 31.708f, 92.43701f, 29.202f);
            p.AddBezier(92.43701f, 29.202f, 94.43601f, 28.319f, 95.65001f, 27.844f, 96.07801f, 27.642f);
            p.AddBezier(96.07801f, 27.642f, 97.64901f, 27.031f, 97.93401f, 26.693f, 97.93401f, 25.065f);
            // A vertical straight run at x 97.93401 from y 25.065 up to 20.32.
            p.AddLine(97.93401f, 25.065f, 97.93401f, 20.32f);
            p.AddBezier(97.93401f, 20.32f, 97.93401f, 16.05f, 96.79102f, 14.289f, 94.14901f, 14.289f);
            p.AddBezier(94.14901f, 14.289f, 91.08001f, 14.289f, 88.93801f, 16.186f, 87.43901f, 20.32f);
            p.AddBezier(87.43901f, 20.32f, 86.65301f, 22.354f, 84.22601f, 23.846f, 81.65601f, 23.846f);
            p.AddBezier(81.65601f, 23.846f, 80.65601f, 23.846f, 80.01302f, 23.303f, 80.01302f, 22.49f);
            p.AddBezier(80.01302f, 22.49f, 80.01302f, 19.846f, 83.65401f, 15.913f, 87.79701f, 14.152f);
            p.AddBezier(87.79701f, 14.152f, 90.36701f, 13.068f, 93.22101f, 12.526f, 96.29202f, 12.526f);
            p.AddBezier(96.29202f, 12.526f, 102.218f, 12.526f, 105.074f, 14.22f, 105.074f, 17.812f);
            // The longest straight run of the A, vertical at x 105.074 from y 17.812 down to
            // 38.015.
            p.AddLine(105.074f, 17.812f, 105.074f, 38.015f);
            p.AddBezier(105.074f, 38.015f, 105.074f, 41.066f, 105.645f, 42.154f, 107.429f, 42.154f);
            p.AddBezier(107.429f, 42.154f, 108.215f, 42.154f, 108.929f, 41.883f, 109.642f, 41.338f);
            p.AddBezier(109.642f, 41.338f, 109.999f, 41.134f, 110.215f, 40.929f, 110.284f, 40.862f);
            p.AddBezier(110.284f, 40.862f, 110.498f, 40.72499f, 110.714f, 40.72499f, 110.857f, 40.72499f);
            p.AddBezier(110.857f, 40.72499f, 111.285f, 40.72499f, 111.57f, 40.99599f, 111.57f, 41.33699f);
            p.AddBezier(111.57f, 41.33699f, 111.57f, 42.087f, 110.999f, 42.968f, 109.716f, 43.917f);
            p.CloseFigure();
            // The first point (109.716, 43.917) maps to (239.432, 107.834).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "A" (for clipping)
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "A" used for clipping</returns>
        private static GraphicsPath GetAClip()
        {
            // A small closed figure of five Beziers and one vertical line at x 98.468; it is
            // stored and returned separately from the A, and nothing in this class combines the
            // two.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(98.468f, 30.081f, 98.468f, 29.54f, 98.252f, 29.271f, 97.682f, 29.271f);
            p.AddBezier(97.682f, 29.271f, 96.897f, 29.271f, 95.254f, 29.81f, 93.4f, 30.761f);
            p.AddBezier(93.4f, 30.761f, 89.972f, 32.456f, 88.687f, 34.218f, 88.687f, 37.135f);
            p.AddBezier(88.687f, 37.135f, 88.687f, 40.183f, 89.97201f, 41.951f, 92.11201f, 41.951f);
            p.AddBezier(92.11201f, 41.951f, 95.96801f, 41.951f, 98.46801f, 38.964f, 98.46801f, 34.286f);
            // The line starts at 98.46801 where the previous Bezier ended at that value, so the
            // join is exact; it runs back up to y 30.081, the figure's start point.
            p.AddLine(98.46801f, 34.286f, 98.46801f, 30.081f);
            p.CloseFigure();
            // The first point (98.468, 30.081) maps to (216.936, 80.162).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "C"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "C"</returns>
        private static GraphicsPath GetC()
        {
            // The figure starts at (0, 30.548), the only point with x 0 among all the paths, which
            // is why the transformed drawing's left edge is x 20.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(0f, 30.548f, 0f, 40.184f, 7.882f, 47.456f, 18.335f, 47.456f);
            p.AddBezier(18.335f, 47.456f, 22.858f, 47.456f, 27.264f, 45.954f, 30.418f, 43.334f);
            // A straight segment only about 0.002 units long linking two curves; it keeps the
            // figure continuous from one Bezier end point to the next.
            p.AddLine(30.418f, 43.334f, 30.42f, 43.333f);
            p.AddBezier(30.42f, 43.333f, 31.434f, 42.464f, 31.926f, 41.739f, 31.926f, 41.115f);
            p.AddBezier(31.926f, 41.115f, 31.926f, 40.593f, 31.5f, 40.134f, 31.012f, 40.134f);
            p.AddBezier(31.012f, 40.134f, 30.733f, 40.134f, 30.4f, 40.307f, 30.1f, 40.61f);
            p.AddBezier(30.1f, 40.61f, 28.382f, 42.012f, 24.754f, 43.12101f, 21.856f, 43.12101f);
            p.AddBezier(21.856f, 43.12101f, 14.758f, 43.12101f, 8.877999f, 36.964f, 8.467999f, 29.11101f);
            // A vertical run at x 8.467999 from y 29.11101 to 28.37901.
            p.AddLine(8.467999f, 29.11101f, 8.467999f, 28.37901f);
            p.AddBezier(8.467999f, 28.37901f, 8.467999f, 21.08601f, 13.396f, 14.44401f, 18.806f, 14.44401f);
            p.AddBezier(18.806f, 14.44401f, 20.691f, 14.44401f, 21.48f, 15.22001f, 23.775f, 18.28201f);
            p.AddBezier(23.775f, 18.28201f, 26.561f, 21.932f, 27.275f, 22.71601f, 28.505f, 22.71601f);
            p.AddBezier(28.505f, 22.71601f, 29.808f, 22.71601f, 30.909f, 20.27901f, 30.909f, 17.39601f);
            p.AddBezier(30.909f, 17.39601f, 30.909f, 14.47101f, 26.305f, 12.34801f, 19.959f, 12.34801f);
            // Ends on (0, 30.548), the start point, so CloseFigure adds no visible segment.
            p.AddBezier(19.959f, 12.34801f, 8.955f, 12.348f, 0f, 20.514f, 0f, 30.548f);
            p.CloseFigure();
            // The first point (0, 30.548) maps to (20, 81.096).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "I"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "I"</returns>
        private static GraphicsPath GetI()
        {
            // The figure opens with a straight segment rather than a curve, so its start point
            // (160.863, 46.688) is where the final Bezier must return; its points span x 143.027
            // to 162.189 and y 21.341 to 46.688.
            GraphicsPath p = new GraphicsPath();
            p.AddLine(160.863f, 46.688f, 159.683f, 46.688f);
            p.AddBezier(159.683f, 46.688f, 159.093f, 46.62f, 158.503f, 46.62f, 157.912f, 46.552f);
            p.AddBezier(157.912f, 46.552f, 155.481f, 46.416f, 154.303f, 46.348f, 152.681f, 46.348f);
            p.AddBezier(152.681f, 46.348f, 151.059f, 46.348f, 149.513f, 46.416f, 147.3f, 46.552f);
            p.AddLine(147.3f, 46.552f, 145.53f, 46.688f);
            p.AddLine(145.53f, 46.688f, 144.426f, 46.688f);
            p.AddBezier(144.426f, 46.688f, 143.395f, 46.688f, 143.027f, 46.484f, 143.027f, 45.805f);
            p.AddBezier(143.027f, 45.805f, 143.027f, 45.129f, 143.617f, 44.857f, 145.459f, 44.587f);
            p.AddBezier(145.459f, 44.587f, 148.555f, 44.179f, 148.775f, 43.84f, 148.775f, 39.295f);
            // A vertical run at x 148.775 from y 39.295 up to 33.887.
            p.AddLine(148.775f, 39.295f, 148.775f, 33.887f);
            p.AddBezier(148.775f, 33.887f, 148.775f, 30.158f, 148.112f, 29.209f, 145.238f, 29.076f);
            p.AddBezier(145.238f, 29.076f, 144.279f, 29.008f, 143.761f, 28.669f, 143.761f, 28.126f);
            p.AddBezier(143.761f, 28.126f, 143.761f, 27.585f, 144.14f, 27.264f, 145.016f, 26.974f);
            p.AddBezier(145.016f, 26.974f, 148.601f, 25.785f, 151.267f, 24.321f, 153.238f, 22.734f);
            p.AddLine(153.238f, 22.734f, 154.672f, 21.679f);
            p.AddBezier(154.672f, 21.679f, 154.893f, 21.474f, 155.261f, 21.341f, 155.557f, 21.341f);
            p.AddBezier(155.557f, 21.341f, 156.292f, 21.341f, 156.442f, 21.746f, 156.442f, 23.847f);
            // A vertical run at x 156.442 from y 23.847 down to 39.296, the longest straight piece
            // of this outline.
            p.AddLine(156.442f, 23.847f, 156.442f, 39.296f);
            p.AddBezier(156.442f, 39.296f, 156.442f, 43.841f, 156.736f, 44.18f, 159.831f, 44.588f);
            p.AddBezier(159.831f, 44.588f, 161.674f, 44.858f, 162.189f, 45.13f, 162.189f, 45.806f);
            p.AddBezier(162.189f, 45.806f, 162.188f, 46.483f, 161.894f, 46.688f, 160.863f, 46.688f);
            p.CloseFigure();
            // The first point (160.863, 46.688) maps to (341.726, 113.376).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the reversed "I"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's reversed "I"</returns>
        private static GraphicsPath GetIReverse()
        {
            GraphicsPath p = new GraphicsPath();
            p.AddLine(34.515f, 13.474f, 35.695f, 13.474f);
            p.AddBezier(35.695f, 13.474f, 36.284f, 13.542f, 36.873f, 13.542f, 37.464f, 13.611f);
            p.AddBezier(37.464f, 13.611f, 39.895f, 13.746f, 41.075f, 13.815f, 42.696f, 13.815f);
            p.AddBezier(42.696f, 13.815f, 44.317f, 13.815f, 45.864f, 13.747f, 48.076f, 13.611f);
            p.AddLine(48.076f, 13.611f, 49.845f, 13.474f);
            p.AddLine(49.845f, 13.474f, 50.951f, 13.474f);
            p.AddBezier(50.951f, 13.474f, 51.982f, 13.474f, 52.351f, 13.678f, 52.351f, 14.357f);
            p.AddBezier(52.351f, 14.357f, 52.351f, 15.034f, 51.761f, 15.306f, 49.919f, 15.576f);
            p.AddBezier(49.919f, 15.576f, 46.823f, 15.982f, 46.602f, 16.323f, 46.602f, 20.863f);
            p.AddLine(46.602f, 20.863f, 46.602f, 24.607f);
            p.AddBezier(46.602f, 24.607f, 46.602f, 28.336f, 47.267f, 29.285f, 50.14f, 29.418f);
            p.AddBezier(50.14f, 29.418f, 51.099f, 29.486f, 51.616f, 29.824f, 51.616f, 30.367f);
            p.AddBezier(51.616f, 30.367f, 51.616f, 30.909f, 51.24f, 31.23f, 50.362f, 31.519f);
            p.AddBezier(50.362f, 31.519f, 46.777f, 32.708f, 44.111f, 34.173f, 42.141f, 35.76f);
            p.AddLine(42.141f, 35.76f, 40.707f, 36.815f);
            p.AddBezier(40.707f, 36.815f, 40.486f, 37.021f, 40.118f, 37.153f, 39.822f, 37.153f);
            p.AddBezier(39.822f, 37.153f, 39.086f, 37.153f, 38.938f, 36.747f, 38.938f, 34.648f);
            // A vertical run at x 38.938 from y 34.648 up to 20.863.
            p.AddLine(38.938f, 34.648f, 38.938f, 20.863f);
            p.AddBezier(38.938f, 20.863f, 38.938f, 16.322f, 38.644f, 15.982f, 35.547f, 15.576f);
            p.AddBezier(35.547f, 15.576f, 33.70601f, 15.305f, 33.19001f, 15.034f, 33.19001f, 14.357f);
            // The last curve ends on (34.515, 13.474), the start of the opening line.
            p.AddBezier(33.19001f, 14.357f, 33.189f, 13.678f, 33.482f, 13.474f, 34.515f, 13.474f);
            p.CloseFigure();
            // The first point (34.515, 13.474) maps to (89.03, 46.948).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "T"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "T"</returns>
        private static GraphicsPath GetT()
        {
            // One closed figure starting and ending at (76.856, 43.121); its points span x 55.295
            // to 78.142 and y 5.686001 to 46.646, the smallest y of any letter path.
            GraphicsPath p = new GraphicsPath();
            p.AddBezier(76.856f, 43.121f, 73.873f, 45.574f, 70.89201f, 46.618f, 67.931f, 46.629f);
            p.AddBezier(67.931f, 46.629f, 62.935f, 46.646f, 59.722f, 43.509f, 59.722f, 38.691f);
            p.AddLine(59.722f, 38.691f, 59.722f, 17.345f);
            p.AddBezier(59.722f, 17.345f, 59.722f, 16.26f, 59.436f, 16.057f, 58.295f, 16.057f);
            // Three straight pieces in a row here, from x 58.295 to 56.652 at y about 16.1, each
            // starting where the last ended.
            p.AddLine(58.295f, 16.057f, 57.866f, 16.057f);
            p.AddLine(57.866f, 16.057f, 56.867f, 16.125f);
            p.AddLine(56.867f, 16.125f, 56.652f, 16.125f);
            p.AddBezier(56.652f, 16.125f, 55.653f, 16.125f, 55.295f, 15.853f, 55.295f, 15.31f);
            p.AddBezier(55.295f, 15.31f, 55.295f, 14.768f, 55.653f, 14.43f, 56.437f, 14.023f);
            p.AddLine(56.437f, 14.023f, 58.651f, 12.938f);
            p.AddBezier(58.651f, 12.938f, 60.435f, 12.058f, 63.15f, 9.618001f, 64.577f, 7.720001f);
            p.AddLine(64.577f, 7.720001f, 65.433f, 6.568001f);
            p.AddBezier(65.433f, 6.568001f, 65.86f, 5.957001f, 66.219f, 5.686001f, 66.719f, 5.686001f);
            p.AddBezier(66.719f, 5.686001f, 67.289f, 5.686001f, 67.647f, 6.160001f, 67.647f, 6.837001f);
            p.AddLine(67.647f, 6.837001f, 67.647f, 11.652f);
            p.AddBezier(67.647f, 11.652f, 67.647f, 13.075f, 67.931f, 13.345f, 69.57301f, 13.345f);
            // A horizontal run at y 13.345 from x 69.57301 to 75.96101.
            p.AddLine(69.57301f, 13.345f, 75.96101f, 13.345f);
            p.AddBezier(75.96101f, 13.345f, 77.31901f, 13.345f, 77.67701f, 13.616f, 77.67701f, 14.701f);
            p.AddBezier(77.67701f, 14.701f, 77.67701f, 15.719f, 77.31901f, 16.057f, 76.17701f, 16.057f);
            p.AddLine(76.17701f, 16.057f, 69.07301f, 16.057f);
            p.AddBezier(69.07301f, 16.057f, 67.79002f, 16.057f, 67.64701f, 16.194f, 67.64701f, 17.753f);
            // A vertical run at x 67.64701 from y 17.753 to 35.981.
            p.AddLine(67.64701f, 17.753f, 67.64701f, 35.981f);
            p.AddBezier(67.64701f, 35.981f, 67.64701f, 40.725f, 68.93201f, 42.63f, 72.07301f, 42.63f);
            p.AddBezier(72.07301f, 42.63f, 73.50101f, 42.63f, 74.50002f, 42.376f, 76.71201f, 41.016f);
            p.AddBezier(76.71201f, 41.016f, 76.99802f, 40.814f, 77.35501f, 40.745f, 77.49802f, 40.745f);
            p.AddBezier(77.49802f, 40.745f, 77.85502f, 40.745f, 78.14101f, 41.016f, 78.14101f, 41.356f);
            p.AddBezier(78.14101f, 41.356f, 78.142f, 41.901f, 77.698f, 42.429f, 76.856f, 43.121f);
            p.CloseFigure();
            // The first point (76.856, 43.121) maps to (173.712, 106.242).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        /// <summary>
        /// Generates a graphicspath for the "V"
        /// </summary>
        /// <returns>Returns a graphicspath displaying the citavi-logo's "V"</returns>
        private static GraphicsPath GetV()
        {
            // One closed figure spanning x 107.907 to 146.78 and y 12.938 to 47.154; its straight
            // segments are long diagonal runs, such as from (139.326, 20.153) to (127.691,
            // 45.713).
            GraphicsPath p = new GraphicsPath();
            p.AddLine(145.802f, 14.794f, 144.27f, 15f);
            p.AddBezier(144.27f, 15f, 142.181f, 15.276f, 140.996f, 16.512f, 139.326f, 20.153f);
            p.AddLine(139.326f, 20.153f, 127.691f, 45.713f);
            p.AddBezier(127.691f, 45.713f, 127.133f, 46.951f, 126.996f, 47.154f, 126.437f, 47.154f);
            p.AddBezier(126.437f, 47.154f, 125.879f, 47.154f, 125.601f, 46.88f, 125.183f, 45.92f);
            p.AddLine(125.183f, 45.92f, 114.315f, 20.014f);
            p.AddBezier(114.315f, 20.014f, 112.504f, 15.755f, 111.877f, 15.07f, 109.022f, 14.931f);
            p.AddBezier(109.022f, 14.931f, 108.254f, 14.862f, 107.907f, 14.588f, 107.907f, 13.97f);
            p.AddBezier(107.907f, 13.97f, 107.907f, 13.282f, 108.394f, 13.076f, 109.858f, 13.076f);
            p.AddBezier(109.858f, 13.076f, 110.416f, 13.076f, 110.972f, 13.146f, 111.6f, 13.146f);
            p.AddBezier(111.6f, 13.146f, 112.923f, 13.214f, 115.501f, 13.351f, 117.8f, 13.351f);
            p.AddBezier(117.8f, 13.351f, 120.029f, 13.351f, 121.77f, 13.282f, 123.026f, 13.146f);
            p.AddBezier(123.026f, 13.146f, 123.792f, 13.076f, 124.419f, 13.076f, 124.974f, 13.076f);
            p.AddBezier(124.974f, 13.076f, 126.089f, 13.076f, 126.508f, 13.282f, 126.508f, 13.9f);
            p.AddBezier(126.508f, 13.9f, 126.508f, 14.657f, 125.949f, 14.931f, 124.141f, 15.07f);
            p.AddBezier(124.141f, 15.07f, 122.467f, 15.208f, 121.563f, 15.892f, 121.563f, 16.991f);
            p.AddBezier(121.563f, 16.991f, 121.563f, 17.679f, 121.77f, 18.503f, 122.189f, 19.534f);
            // Two straight segments in a row meet at (129.293, 36.64), giving the outline a sharp
            // corner there instead of a curve.
            p.AddLine(122.189f, 19.534f, 129.293f, 36.64f);
            p.AddLine(129.293f, 36.64f, 135.424f, 23.175f);
            p.AddBezier(135.424f, 23.175f, 136.539f, 20.702f, 137.096f, 18.845f, 137.096f, 17.748f);
            p.AddBezier(137.096f, 17.748f, 137.096f, 15.961f, 136.051f, 15.137f, 133.823f, 15.069f);
            p.AddBezier(133.823f, 15.069f, 131.524f, 14.998f, 131.177f, 14.861f, 131.177f, 14.038f);
            p.AddBezier(131.177f, 14.038f, 131.177f, 13.35f, 131.593f, 13.076f, 132.986f, 13.076f);
            p.AddBezier(132.986f, 13.076f, 133.406f, 13.076f, 133.894f, 13.146f, 134.382f, 13.146f);
            p.AddBezier(134.382f, 13.146f, 136.053f, 13.282f, 137.585f, 13.351f, 138.979f, 13.351f);
            p.AddBezier(138.979f, 13.351f, 140.721f, 13.351f, 142.393f, 13.282f, 143.925f, 13.077f);
            p.AddBezier(143.925f, 13.077f, 144.552f, 13.009f, 145.11f, 12.938f, 145.528f, 12.938f);
            p.AddBezier(145.528f, 12.938f, 146.434f, 12.938f, 146.78f, 13.214f, 146.78f, 13.832f);
            // Returns to (145.802, 14.794), the start of the opening line, before the figure is
            // closed.
            p.AddBezier(146.78f, 13.832f, 146.777f, 14.382f, 146.431f, 14.726f, 145.802f, 14.794f);
            p.CloseFigure();
            // The first point (145.802, 14.794) maps to (311.604, 49.588).
            p.Transform(_translateAndScaleMatrix);
            return p;
        }

        #endregion
    }
}

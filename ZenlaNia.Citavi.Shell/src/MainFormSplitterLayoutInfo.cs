/*
 * Holds the main form's splitter layout together with the left and center pane widths, stored as
 * fractions of the client width. The Set methods turn pixel widths into these fractions, and the
 * Get methods turn them back into pixels for a given client width. The Get methods collapse any
 * pane that the layout hides and never return less than the pane's minimum expanded width. The
 * fractions persist through the Json properties and through SaveXml and LoadXml, and the XML
 * carries only the two fractions, not Layout.
 */
using System;
using System.Xml;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.Shell
{
    public class MainFormSplitterLayoutInfo
    {
        #region Constructors

        /// <summary>
        /// Omitted widths default to 0, which the Get methods treat as "no width stored" and answer
        /// with the minimum expanded width.
        /// </summary>
        [JsonConstructor]
        internal MainFormSplitterLayoutInfo(MainFormSplitterLayout layout, float leftPaneRelativeWidth = default, float centerPanelRelativeWidth = default)
        {
            Layout = layout;
            _leftPaneRelativeWidth = leftPaneRelativeWidth;
            _centerPaneRelativeWidth = centerPanelRelativeWidth;
        }

        #endregion

        #region Properties

        [JsonProperty]
        public MainFormSplitterLayout Layout { get; private set; }

        private float _leftPaneRelativeWidth;
        [JsonProperty]
        public float LeftPaneRelativeWidth
        {
            get => _leftPaneRelativeWidth;
            private set => _leftPaneRelativeWidth = value;
        }

        private float _centerPaneRelativeWidth;
        [JsonProperty]
        public float CenterPaneRelativeWidth
        {
            get => _centerPaneRelativeWidth;
            private set => _centerPaneRelativeWidth = value;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Example: a client width of 1000 and a fraction of 0.3 give 300 pixels, unless
        /// CenterPaneMinExpandedWidth is larger. Convert.ToInt32 rounds to the nearest integer, and
        /// exact halves go to the even neighbour.
        /// </summary>
        internal int GetCenterPaneWidth(int clientRectangleWidth)
        {
            switch (Layout)
            {
                case MainFormSplitterLayout.HideCenterPane:
                case MainFormSplitterLayout.ShowLeftPaneOnly:
                case MainFormSplitterLayout.ShowRightPaneOnly:
                    return MainForm.CollapsedWidth;

                default:
                    // A fraction of exactly 0 means nothing was stored, so the pane opens at its
                    // minimum width rather than collapsed.
                    if (_centerPaneRelativeWidth == default)
                        return MainForm.CenterPaneMinExpandedWidth;

                    return Convert.ToInt32(Math.Max(MainForm.CenterPaneMinExpandedWidth, clientRectangleWidth * _centerPaneRelativeWidth));
            }
        }

        /// <summary>
        /// Mirrors GetCenterPaneWidth but uses LeftPaneMinExpandedWidth and a different set of
        /// collapsing layouts.
        /// </summary>
        internal int GetLeftPaneWidth(int clientRectangleWidth)
        {
            switch (Layout)
            {
                case MainFormSplitterLayout.HideLeftPane:
                case MainFormSplitterLayout.ShowRightPaneOnly:
                case MainFormSplitterLayout.ShowCenterPaneOnly:
                    return MainForm.CollapsedWidth;
            }

            // Only the three layouts above collapse the left pane. All others, including
            // ShowLeftPaneOnly and HideCenterPane, scale it.
            if (_leftPaneRelativeWidth == default)
                return MainForm.LeftPaneMinExpandedWidth;

            return Convert.ToInt32(Math.Max(MainForm.LeftPaneMinExpandedWidth, clientRectangleWidth * _leftPaneRelativeWidth));
        }

        /// <summary>
        /// Reads element by element while ReadToElement succeeds. Names other than the two width
        /// elements are skipped, so their order in the XML does not matter.
        /// </summary>
        internal void LoadXml(System.Xml.XmlReader r, Version version)
        {
            while (r.ReadToElement())
            {
                // A value that fails to parse is reported to telemetry as a handled warning. The
                // loop then goes on, and the field keeps its previous value.
                try
                {
                    switch (r.Name)
                    {
                        case "CenterPaneRelativeWidth":
                            _centerPaneRelativeWidth = r.ReadElementContentAsFloat();
                            break;
                        case "LeftPaneRelativeWidth":
                            _leftPaneRelativeWidth = r.ReadElementContentAsFloat();
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Handled, ("Description", "Error while reading MainFormSplitterLayoutInfo"));
                }
            }
        }

        public void SetCenterPaneWidth(int clientRectangleWidth, int centerPanelWidth)
        {
            // A zero client width leaves the stored fraction untouched; dividing by it would store
            // infinity or NaN.
            if (clientRectangleWidth == 0)
                return;

            // Example: a 250-pixel pane in a 1000-pixel client area stores 0.25.
            _centerPaneRelativeWidth = Convert.ToSingle(centerPanelWidth) / Convert.ToSingle(clientRectangleWidth);
        }

        public void SetLeftPaneWidth(int clientRectangleWidth, int leftPanelWidth)
        {
            if (clientRectangleWidth == 0)
                return;

            _leftPaneRelativeWidth = Convert.ToSingle(leftPanelWidth) / Convert.ToSingle(clientRectangleWidth);
        }

        /// <summary>
        /// Writes an element named localName that wraps the center fraction and then the left
        /// fraction, which are the two names LoadXml looks for.
        /// </summary>
        internal void SaveXml(System.Xml.XmlWriterSafe w, string localName)
        {
            w.WriteStartElement(localName);
            {
                w.WriteStartElement("CenterPaneRelativeWidth");
                w.WriteValue((Single)_centerPaneRelativeWidth);
                w.WriteEndElement();

                w.WriteStartElement("LeftPaneRelativeWidth");
                w.WriteValue((Single)_leftPaneRelativeWidth);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        #endregion
    }
}

/*
 * Event data carrying the citation style that changed, set once in the constructor.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
    public class CitationStyleChangedEventArgs : EventArgs
    {
        public CitationStyleChangedEventArgs(CitationStyle citationStyle)
        {
            CitationStyle = citationStyle;
        }

        public CitationStyle CitationStyle { get; private set; }
    }
}

/*
 * Abstract base that keeps trimmed command text and leaves rendering for a named LaTeX editor,
 * plain or as a footnote, to subclasses.
 */
using System;

namespace ZenlaNia.Citavi.Citations
{
    public abstract class LaTeXCommand
    {
        #region Constructors

        public LaTeXCommand(String commandText)
        {
            // Null or empty input leaves CommandText null.
            if (!String.IsNullOrEmpty(commandText))
                this.CommandText = commandText.Trim();
        }
        #endregion

        #region Properties
        public String CommandText { get; set; }
        #endregion

        #region Methods

		public abstract String ToString(Boolean asFootnote, String preferredLaTeXEditor);        
        #endregion
    }
}

/*
 * Gives outside callers access to the form's toolbars, its text editor and its entity data.
 * GetCommandbar wraps a toolbar taken from the toolbars manager by key. The ICitaviEntityDataForm
 * members report Reference and Property.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using ZenlaNia.Controls.WordProcessor;
using Control = System.Windows.Forms.Control;

namespace ZenlaNia.Citavi.Shell
{
	public partial class RtfForm : ProjectShellForm, ICitaviEntityDataForm
	{
      #region Methods

      /// <summary>
      /// Each call builds a new wrapper around the toolbar found by key, and ids not listed return
      /// null. The cast assumes toolbarsManager is an UltraToolbarsManager.
      /// </summary>
      public RtfFormCommandbar GetCommandbar(RtfFormCommandbarId id)
      {
         switch (id)
         {
            case RtfFormCommandbarId.Menu:
               return new RtfFormCommandbar(((UltraToolbarsManager)toolbarsManager).Toolbars["Menu"]);
            case RtfFormCommandbarId.SpecialChars:
               return new RtfFormCommandbar(((UltraToolbarsManager)toolbarsManager).Toolbars["SpecialChars"]);
            case RtfFormCommandbarId.Toolbar:
               // The Toolbar id maps to the toolbar keyed "Standard".
               return new RtfFormCommandbar(((UltraToolbarsManager)toolbarsManager).Toolbars["Standard"]);
            default:
               return null;
         }
      }

      /// <summary>
      /// Only TextEditor is recognized, and any other id falls through to null.
      /// </summary>
      public Control GetControl(RtfFormControlId id)
      {
         switch (id)
         {
            case RtfFormControlId.TextEditor:
               return wordProcessor.Editor;
         }
         return null;
      }

      #endregion

      #region Interface Implementations

      #region ICitaviEntityDataForm

      [EditorBrowsable(EditorBrowsableState.Never)]
      public ToolbarsManager MainToolbarsManager => toolbarsManager;

      /// <summary>
      /// Both OriginalEntity and WorkingEntity return Reference, so the two are the same object.
      /// </summary>
      ICitaviEntity ICitaviEntityDataForm.OriginalEntity => Reference;
      ICitaviEntity ICitaviEntityDataForm.WorkingEntity => Reference;
      ICitaviPropertyDescriptor ICitaviEntityDataForm.Property => Property;

      #endregion

      #endregion
   }
}

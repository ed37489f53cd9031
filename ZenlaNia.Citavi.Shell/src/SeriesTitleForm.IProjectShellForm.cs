/*
 * Exposes the form to add-ons and to the shell. It names the form kind for add-on hosting, wraps
 * the "Standard" toolbar as a command bar, hands out the toolbars manager, and implements the
 * entity data form interface by returning the original and working copies.
 */
using System.ComponentModel;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
    public partial class SeriesTitleForm 
    {
        protected override AddOnHostingForm AddOnHostingForm
        {
            get
            {
                return AddOnHostingForm.SeriesTitleForm;
            }
        }

        #region IToolbarsIDE Members

        public SeriesTitleFormCommandbar GetCommandbar(SeriesTitleFormCommandbarId id)
        {
            switch (id)
            {
                case SeriesTitleFormCommandbarId.Toolbar:
                    // Only the Toolbar id is mapped, and each call wraps the toolbar in a new
                    // object. Any other id gets null.
                    return new SeriesTitleFormCommandbar(toolbarsManager.Toolbars["Standard"]);
            }
            return null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public ToolbarsManager MainToolbarsManager
        {
            get { return toolbarsManager; }
        }

        #endregion

        #region ICitaviEntityDataForm Members

        ICitaviEntity ICitaviEntityDataForm.OriginalEntity
        {
            get { return _originalSeriesTitle; }
        }

        ICitaviEntity ICitaviEntityDataForm.WorkingEntity
        {
            get { return _workingSeriesTitle; }
        }

        ICitaviPropertyDescriptor ICitaviEntityDataForm.Property
        {
            // The form edits the whole entity rather than a single property, so no property is
            // reported.
            get { return null; }
        }

        #endregion

        
    }
}

/*
 * Edits one LocationsFieldElement: RefreshInternal copies its font style, required flag and three
 * include flags into the controls, and Accept writes them back. Assigning a new element first runs
 * Accept on the old one and then loads the new one, so edits move into the element only at that
 * switch or on an explicit Accept. The font style editor is read-only; its drop-down opens a
 * FontStyleDropDownForm, and a style confirmed with OK becomes the editor's selected item with its
 * localized name as text. From OnLoad on, rows below the first of the main table get a filled
 * background and gray borders.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using Environment = ZenlaNia.Environment;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
    internal partial class LocationsFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
    {
        #region Variables
        /// <summary>
        /// Owner control whose ColorScheme is handed to the font style drop-down form; only the
        /// internal constructor sets it, so opening that drop-down relies on the instance having
        /// been built with an owner.
        /// </summary>
        private readonly ComponentPartEditorControl _componentPartEditorControl;
        /// <summary>
        /// Starts as the blue scheme and is replaced only through ChangeColorScheme; the drop-down
        /// form takes its scheme from the owner, not from this field.
        /// </summary>
        private ColorScheme _colorScheme = ColorSchemes.Blue;
        private LocationsFieldElement _locationsFieldElement;
        /// <summary>
        /// Records whether the CellPaint handler is attached, so ObserveMainTableLayoutPanel adds
        /// or removes it at most once.
        /// </summary>
        private bool _observeMainTableLayoutPanel;
        #endregion

        #region Constructors
        public LocationsFieldElementPropertyEditorControl()
        {
            // Set before the child controls are built; double buffering reduces flicker while the
            // table cells are custom painted.
            DoubleBuffered = true;
            InitializeComponent();
        }

        /// <summary>
        /// Creates a new instance of <see cref="LocationsFieldElementPropertyEditorControl"/>.
        /// </summary>
        /// <param name="componentPartEditorControl">An instance of <see cref="ComponentPartEditorControl"/> that contains this <see cref="LocationsFieldElementPropertyEditorControl"/>.</param>
        internal LocationsFieldElementPropertyEditorControl(ComponentPartEditorControl componentPartEditorControl) : this()
        {
            _componentPartEditorControl = componentPartEditorControl;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a <see cref="ColorScheme"/> object that is used by this control.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColorScheme ColorScheme
        {
            get { return _colorScheme; }
        }

        /// <summary>
        /// Gets or sets the <see cref="LocationsFieldElement"/> this control is intended to edit.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public LocationsFieldElement LocationsFieldElement
        {
            get { return _locationsFieldElement; }
            set
            {
                // Reassigning the same reference returns here, so it neither writes the controls
                // back nor reloads them.
                if (value == _locationsFieldElement) return;

                // Writes the current control values into the element being replaced, so pending
                // edits are kept; with no previous element Accept does nothing.
                Accept();

                _locationsFieldElement = value;

                // Loads the new element into the controls; when the new value is null the controls
                // keep showing the previous element's values.
                RefreshInternal();
            }
        }

        /// <summary>
        /// Resolves to German only when the engine's UI culture has the two-letter name "de" in any
        /// letter case, for example "de-AT" gives "de" while "fr-FR" gives "en"; design time and a
        /// missing engine also give "en".
        /// </summary>
        private CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null) return CultureInfo.GetCultureInfo("en");

                    if (string.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    {
                        return CultureInfo.GetCultureInfo("de");
                    }

                    return CultureInfo.GetCultureInfo("en");
                }

                return CultureInfo.GetCultureInfo("en");
            }
        }
        #endregion

        #region Overrides / Events
        protected override void OnLoad(EventArgs e)
        {
            // Attaching the paint handler here means custom cell painting begins only once the
            // control is loaded.
            ObserveMainTableLayoutPanel(true);
            base.OnLoad(e);
        }

        #endregion

        #region Interface Implementations
        object IPropertyEditorControl.SelectedObject
        {
            get { return LocationsFieldElement; }
            set
            {
                // Any value that is not a LocationsFieldElement turns into null through the as
                // cast, so it clears the edited element after its edits are accepted.
                var locationsFieldElement = value as LocationsFieldElement;
                if (locationsFieldElement == LocationsFieldElement) return;
                LocationsFieldElement = locationsFieldElement;
            }
        }

        void IPropertyEditorControl.Accept()
        {
            Accept();
        }
        bool IPropertyEditorControl.AcceptsObject(object selectedObject)
        {
            return selectedObject is LocationsFieldElement;
        }

        void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
        {
            // A null scheme is rejected, so ColorScheme never returns null.
            if (colorScheme == null) throw new ArgumentNullException(nameof(colorScheme));

            _colorScheme = colorScheme;
        }

        bool IPropertyEditorControl.Visible
        {
            get => base.Visible;
            set => base.Visible = value;
        }
        #endregion

        #region Methods
        /// <summary>
        /// The font style is read back by casting the editor's SelectedItem, which RefreshInternal
        /// and the drop-down close handler fill with a FontStyle value.
        /// </summary>
        private void Accept()
        {
            if (_locationsFieldElement == null) return;
            LocationsFieldElement.FontStyle = (FontStyle)locationsFieldFontStyleEditor.SelectedItem;
            LocationsFieldElement.Required = requiredCheckBox.Checked;
            LocationsFieldElement.IncludeElectronicLocations = includeElectronicLocationsCheckBox.Checked;
            LocationsFieldElement.IncludeLibraryLocations = includeLibraryLocationsCheckBox.Checked;
            LocationsFieldElement.IncludePrivateCollectionLocations = includePrivateCollectionCheckBox.Checked;
        }

        /// <summary>
        /// Sets captions from resource strings and re-renders the editor text as the selected
        /// style's name in UICulture, falling back to CitationStyle.DefaultFontStyle when nothing
        /// is selected.
        /// </summary>
        public void Localize()
        {
            var culture = UICulture;
            var defaultFontStyle = CitationStyle.DefaultFontStyle;

            requiredCheckBox.Text = Resources.StyleEditor.CitationStylePropertyEditorControl_requiredCheckBox;
            fontStyleLabel.Text = Resources.StyleEditor.FontStyleEditorControl_Caption;

            locationsFieldFontStyleEditor.Localize(culture);
            var selectedItem = locationsFieldFontStyleEditor.SelectedItem;
            locationsFieldFontStyleEditor.Text =
                selectedItem == null
                    ? ResourceHelper.GetEnumName(defaultFontStyle, culture)
                    : ResourceHelper.GetEnumName((FontStyle)selectedItem, culture);

            includeGroupBox.Text = Resources.StyleEditor.LocationsFieldElementPropertyEditorControl_includeLabel;
            includeElectronicLocationsCheckBox.Text = Resources.StyleEditor.LocationsFieldElementPropertyEditorControl_includeElectronicLocationsCheckBox;
            includeLibraryLocationsCheckBox.Text = Resources.StyleEditor.LocationsFieldElementPropertyEditorControl_includeLibraryLocationsCheckBox;
            includePrivateCollectionCheckBox.Text = Resources.StyleEditor.LocationsFieldElementPropertyEditorControl_includePrivateCollectionLocationsCheckBox;
        }

        /// <summary>
        /// Starts or stops observing the <see cref="mainTableLayoutPanel"/>.
        /// </summary>
        private void ObserveMainTableLayoutPanel(bool start)
        {
            // The guard flags make repeated start or stop calls harmless instead of subscribing
            // the handler twice.
            if (start)
            {
                if (_observeMainTableLayoutPanel) return;
                _observeMainTableLayoutPanel = true;
                mainTableLayoutPanel.CellPaint += mainTableLayoutPanel_CellPaint;
            }
            else
            {
                if (!_observeMainTableLayoutPanel) return;
                _observeMainTableLayoutPanel = false;
                mainTableLayoutPanel.CellPaint -= mainTableLayoutPanel_CellPaint;
            }
        }

        /// <summary>
        /// Reloads the controls from the element before the base class repaints.
        /// </summary>
        public override void Refresh()
        {
            RefreshInternal();
            base.Refresh();
        }

        private void RefreshInternal()
        {
            // With no element the controls are left untouched and keep stale values.
            if (LocationsFieldElement == null) return;

            requiredCheckBox.Checked = LocationsFieldElement.Required;

            locationsFieldFontStyleEditor.SelectedItem = LocationsFieldElement.FontStyle;
            locationsFieldFontStyleEditor.Text = ResourceHelper.GetEnumName(LocationsFieldElement.FontStyle, UICulture);

            includeElectronicLocationsCheckBox.Checked = LocationsFieldElement.IncludeElectronicLocations;
            includeLibraryLocationsCheckBox.Checked = LocationsFieldElement.IncludeLibraryLocations;
            includePrivateCollectionCheckBox.Checked = LocationsFieldElement.IncludePrivateCollectionLocations;

            // Runs last so captions and the editor text are rebuilt after the selected style
            // changed.
            Localize();
        }

        public void UpdateGui()
        {
        }
        #endregion
        #region Control Events

        /// <summary>
        /// Raised then the dropdown style editor open.
        /// </summary>
        private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
        {
            var fontStyleEditor = (TextEditor)sender;
            // The form opens with the editor's current style preselected and the owner's color
            // scheme applied.
            e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)fontStyleEditor.SelectedItem);
            e.DropDownCustomForm.ColorScheme = _componentPartEditorControl.ColorScheme;
        }

        /// <summary>
        /// Raised then the dropdown style editor closes.
        /// </summary>
        private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
        {
            // Only an OK result changes the editor; any other result leaves the selection as it
            // was. The element itself changes only at the next Accept.
            if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
            {
                var fontStyleEditor = (TextEditor)sender;
                var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
                fontStyleEditor.SelectedItem = fontStyle;
                fontStyleEditor.Text = ResourceHelper.GetEnumName(fontStyle, UICulture);
            }
        }
        private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            try
            {
                // Row 0, the required check box, keeps its transparent background; rows 1 and 2
                // are filled with the system Control color.
                if (e.Row >= 1) //first row isn't painted / just lines for separation
                {
                    using (var brush = new SolidBrush(Color.FromName(@"Control")))
                    {
                        e.Graphics.FillRectangle(brush, e.CellBounds);
                    }
                }

                var borderPen = Pens.Gray;

                // Row 1 draws no bottom edge because row 2 draws its own top edge, which becomes
                // the line between the two rows.
                switch (e.Row)
                {
                    case 0:
                        break;

                    case 1:
                        mainTableLayoutPanel.DrawCellBorder(Border.Top | Border.Right | Border.Left, e, borderPen);
                        break;

                    case 2:
                        mainTableLayoutPanel.DrawCellBorder(Border.Top | Border.Right | Border.Left | Border.Bottom, e, borderPen);
                        break;
                    default:
                        break;
                }
            }
            catch (InvalidOperationException ex)
            {
                // An InvalidOperationException while painting is reported as handled error
                // telemetry and painting carries on.
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Handled);
            }
        }

        #endregion
    }
}

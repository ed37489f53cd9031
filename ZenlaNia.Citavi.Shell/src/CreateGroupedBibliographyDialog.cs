/*
 * Lets the user pick and order the reference properties that group a bibliography, then builds
 * that bibliography. OnLoad sets the toolbar shortcuts, hides Reset, and gives the editor the
 * stored grouped composition plus a filtered set of properties. A selection change in the editor
 * sets a flag, and UpdateToolbars uses that flag to refresh the Move Up/Down enabled state.
 * PerformCommand sends those two commands to the editor. On OK, each visible row of the stored
 * composition becomes a group descriptor, and the composer is run through OutputHelper with the
 * output option given to the constructor.
 */
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Shell.Controls.Help;
using Infragistics.Win.UltraWinToolbars;

namespace ZenlaNia.Citavi.Shell
{
    public partial class CreateGroupedBibliographyDialog : ProjectShellForm
    {
        /// <summary>
        /// Starts true so the first UpdateToolbars call sets the Move Up/Down state before any
        /// selection event has fired.
        /// </summary>
        private bool _selectionChanged = true;
        /// <summary>
        /// Set once in the constructor and used only when OK is clicked, as the argument to
        /// OutputHelper.Output.
        /// </summary>
        private OutputOption _outputOption;
        private Panel paddingPanel;
        private BibliographyCompositionEditor compositionEditor;
        private CitaviHelpBox helpBox;
        private ZenlaNia.Controls.Label titleLabel;
        private ToolbarsManager toolbarsManager;
        private Panel layoutEditorPanel;
        private UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _layoutEditorPanel_Toolbars_Dock_Area_Bottom;
        private ZenlaNia.Controls.Button cancelledButton;
        private ZenlaNia.Controls.Button okButton;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Escape is marked handled and closes the form only if Validate() succeeds;
                // base.OnKeyDown still receives the event either way.
                case Keys.Escape:
                    e.Handled = true;
                    if (Validate())
                        Close();
                    break;

                default:
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            // Combining Control and Down as Keys and casting to Shortcut gives MoveDown Ctrl+Down;
            // MoveUp gets Ctrl+U.
            toolbarsManager.Tools["MoveDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
            toolbarsManager.Tools["MoveUp"].SharedProps.Shortcut = Shortcut.CtrlU;
            toolbarsManager.Tools["Reset"].SharedProps.Visible = false;

            // The editor is offered every property descriptor except those in this list; Except
            // also removes duplicates from the result.
            var properties = ReferencePropertyDescriptor
                       .GetPropertyDescriptors()
                       .Except
                       (
                       new[]
                       {
                         ReferencePropertyDescriptor.AuthorsOrEditorsOrOrganizations,
                         ReferencePropertyDescriptor.Categories,
                         ReferencePropertyDescriptor.CreatedBy,
                         ReferencePropertyDescriptor.CustomField1,
                         ReferencePropertyDescriptor.CustomField2,
                         ReferencePropertyDescriptor.CustomField3,
                         ReferencePropertyDescriptor.CustomField4,
                         ReferencePropertyDescriptor.CustomField5,
                         ReferencePropertyDescriptor.CustomField6,
                         ReferencePropertyDescriptor.CustomField7,
                         ReferencePropertyDescriptor.CustomField8,
                         ReferencePropertyDescriptor.CustomField9,
                         ReferencePropertyDescriptor.Groups,
                         ReferencePropertyDescriptor.Keywords,
                         ReferencePropertyDescriptor.ModifiedBy,
                         ReferencePropertyDescriptor.Periodical,
                         ReferencePropertyDescriptor.Publishers,
                         ReferencePropertyDescriptor.ReferenceType,
                         ReferencePropertyDescriptor.SeriesTitle,
                         ReferencePropertyDescriptor.Tasks,
                         ReferencePropertyDescriptor.YearResolved
                       });

            // The editor works on the composition object held in the program settings, the same
            // object okButton_Click later reads rows from.
            compositionEditor.SetBibliographyComposition(Program.Settings.Output.Bibliography.GroupedBibliographyComposition, properties);

            base.OnLoad(e);
            // Runs after base.OnLoad, so Width is the loaded width; minimum and maximum width are
            // both that value, so only the height can change, between scaled 400 and 2000.
            MaximumSize = new System.Drawing.Size(Width, Control2.ScaleY(2000));
            MinimumSize = new System.Drawing.Size(Width, Control2.ScaleY(400));
        }

        public CreateGroupedBibliographyDialog(ProjectShellForm dialogOwner, OutputOption outputOption) : base(dialogOwner)
        {
            _outputOption = outputOption;

            InitializeComponent();
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, cancelledButton, okButton);
            titleLabel.Text = FormTexts.CreateGroupedBibliographyDialog;
            base.Localize();
        }

        protected override void UpdateToolbars()
        {
            try
            {
                // Skips the recalculation when no selection change has happened since the last
                // refresh; the finally block still calls base.UpdateToolbars on this early return.
                if (!_selectionChanged)
                    return;
                _selectionChanged = false;

                toolbarsManager.Tools["MoveDown"].SharedProps.Enabled = compositionEditor.CanMoveSelectedRowsDown;
                toolbarsManager.Tools["MoveUp"].SharedProps.Enabled = compositionEditor.CanMoveSelectedRowsUp;
            }
            finally
            {
                base.UpdateToolbars();
            }
        }

        protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
        {
            try
            {
                switch (key)
                {
                    case "MoveDown":
                        compositionEditor.MoveSelectedRowsDown();
                        break;

                    case "MoveUp":
                        compositionEditor.MoveSelectedRowsUp();
                        break;

                    // Keys other than MoveDown and MoveUp are passed to the handler with a null
                    // exception, and base.PerformCommand then still runs for them.
                    default:
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception e)
            {
                // Exceptions from the editor moves or from base.PerformCommand reach the same
                // handler, with the exception given.
                HandlePerformCommandException(e, key, tool, listToolItem);
            }
        }

        private void compositionEditor_SelectionChanged(object sender, EventArgs e)
        {
            _selectionChanged = true;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // When the owner supports reference selection, its filtered references are used;
            // otherwise every reference in the project is used.
            var supportReferenceSelection = DialogOwner as ISupportReferenceSelection;
            var references = supportReferenceSelection != null ? supportReferenceSelection.GetFilteredReferences() : Project.References.ToList();

            var composer = new GroupedBibliographyComposer(Program.Engine, references);

            // Only visible rows become groups, in row order; this query is run twice, once for
            // Count as the collection's capacity and once in the loop.
            var rows = Program.Settings.Output.Bibliography.GroupedBibliographyComposition.Rows.Where(row => row.Visible);

            var groupDescriptors = new GroupDescriptorCollection<Reference>(rows.Count());

            foreach (var row in rows)
            {
                // Properties not matched below keep the descriptor's default sorting.
                var groupDescriptor = groupDescriptors.Add(row.Property);

                switch (row.Property.PropertyId)
                {
                    case ReferencePropertyId.CustomField1:
                    case ReferencePropertyId.CustomField2:
                    case ReferencePropertyId.CustomField3:
                    case ReferencePropertyId.CustomField4:
                    case ReferencePropertyId.CustomField5:
                    case ReferencePropertyId.CustomField6:
                    case ReferencePropertyId.CustomField7:
                    case ReferencePropertyId.CustomField8:
                    case ReferencePropertyId.CustomField9:
                        // On each comparison, the comparer is looked up in the project's custom
                        // field settings for this row's property.
                        groupDescriptor.SortComparison = (x, y) => Project.ProjectSettings.CustomFields[row.Property].Comparer.Compare(x, y);
                        break;

                    case ReferencePropertyId.AccessDate:
                        // Nulls sort first, and two nulls count as equal. Non-null values are
                        // compared by their string form and the result is negated, so they run in
                        // descending order: "2020" against "2019" gives 1 from CompareTo, negated
                        // to -1, so "2020" comes first.
                        groupDescriptor.SortComparison = (x, y) =>
                        {
                            if (x is null)
                            {
                                if (y == null)
                                    return 0;
                                else
                                    return -1;
                            }
                            else if (y is null)
                                return 1;
                            else
                                return (x.ToString().CompareTo(y.ToString()) * -1); // inverting the sort
                        };
                        break;

                    default: break;
                }
            }

            // The descriptors have to be set on the composer before output, because the composer
            // was created without them.
            composer.GroupDescriptors = groupDescriptors;

            // The helper is disposed once Output returns.
            using (var helper = new OutputHelper(this, composer))
                helper.Output(_outputOption);
        }
    }
}

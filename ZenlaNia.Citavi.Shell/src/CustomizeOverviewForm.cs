/*
 * Lets the user reorder the rows of the smart repeater's bibliography composition in a composition
 * editor. OnLoad binds Ctrl+Up and Ctrl+Down and loads the composition with the hidden rows into
 * the editor. Toolbar commands then arrive through PerformCommand, which forwards the moves to the
 * editor or resets the composition. The _selectionChanged flag is set by the editor's
 * SelectionChanged event and after Reset. It makes UpdateToolbars query the editor for the Move Up
 * and Move Down states only after something has changed.
 */
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Properties;

using ZenlaNia.Controls;

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Help;

namespace ZenlaNia.Citavi.Shell
{
    public partial class CustomizeOverviewForm : ProjectShellForm
    {
        private ReferenceSmartRepeater _smartRepeater;
        private IList<ReferencePropertyDescriptor> _hiddenRows;
        /// <summary>
        /// Starts true so that the first UpdateToolbars call computes the button states.
        /// </summary>
        private bool _selectionChanged = true;

        public CustomizeOverviewForm(ProjectShellForm dialogOwner, ReferenceSmartRepeater smartRepeater, IList<ReferencePropertyDescriptor> hiddenRows) : base(dialogOwner)
        {
            InitializeComponent();
            this._smartRepeater = smartRepeater;
            this._hiddenRows = hiddenRows;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    {
                        e.Handled = true;
                        // Escape is always marked handled. The form closes only when Validate
                        // succeeds; otherwise it stays open.
                        if (Validate())
                            Close();
                        break;
                    }
            }
            base.OnKeyDown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            toolbarsManager.Tools["MoveDown"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Down);
            toolbarsManager.Tools["MoveUp"].SharedProps.Shortcut = (Shortcut)(Keys.Control | Keys.Up);

            // The editor is filled before base.OnLoad raises the Load event.
            compositionEditor.SetBibliographyComposition(_smartRepeater.BibliographyComposition, _hiddenRows);
            base.OnLoad(e);
            // Maximum and minimum share the current Width, so the form can only be resized
            // vertically, between the scaled heights of 400 and 2000.
            this.MaximumSize = new System.Drawing.Size(this.Width, Control2.ScaleY(2000));
            this.MinimumSize = new System.Drawing.Size(this.Width, Control2.ScaleY(400));
        }

        public override void Localize()
        {
            titleLabel.Text = ZenlaNia.Resources.FormTexts.BibliographyCompositionEditorForm;
            base.Localize();
        }

        protected override void UpdateToolbars()
        {
            try
            {
                // An early return still reaches base.UpdateToolbars through the finally block.
                if (!_selectionChanged) return;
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
                    case "Reset":
                        try
                        {
                            this.Cursor = Cursors.WaitCursor;
                            var changed = false;
                            // Reset acts only when the owner is a MainForm. Otherwise changed
                            // stays false and the editor is not reloaded.
                            if (this.DialogOwner is MainForm mainForm)
                            {
                                MainForm.ResetOverviewBibliographyComposition(compositionEditor.BibliographyComposition);
                                changed = true;
                            }
                            if (changed)
                            {
                                // Reloads from the smart repeater's composition, not the editor's
                                // own, using the same hidden rows.
                                compositionEditor.SetBibliographyComposition(_smartRepeater.BibliographyComposition, _hiddenRows);
                            }
                        }
                        finally
                        {
                            // This runs even if the reset throws, so the move buttons are
                            // recomputed for the reloaded rows and the wait cursor is cleared.
                            _selectionChanged = true;
                            this.UpdateToolbars();
                            this.Cursor = Cursors.Default;
                        }
                        break;
                    default:
                        // An unknown key is reported with a null exception, and
                        // base.PerformCommand still runs afterwards.
                        HandlePerformCommandException(null, key, tool, listToolItem);
                        break;
                }
                base.PerformCommand(key, tool, listToolItem, tag);
            }
            catch (Exception ex)
            {
                // Any exception from a command or from base.PerformCommand goes to the handler
                // instead of propagating.
                HandlePerformCommandException(ex, key, tool, listToolItem);
            }
        }

        private void compositionEditor_SelectionChanged(object sender, EventArgs e)
        {
            _selectionChanged = true;
        }
    }
}

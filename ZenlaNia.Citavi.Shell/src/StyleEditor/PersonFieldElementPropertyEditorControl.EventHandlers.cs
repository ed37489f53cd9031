/*
 * Event handlers and interface members for a property editor that edits a PersonFieldElement. Two
 * pairs of controls are kept in step: the first-group length option set with the second-group
 * collapsible box, and the general subsequent-repetition font style with the ten individual font
 * style editors. The shared _eventsEnabled flag breaks loops between linked handlers. Each linked
 * handler returns early while the flag is false, clears it while it changes the partner control,
 * and restores it in a finally block. The IPropertyEditorControl members pass the selected object,
 * accept and colour-scheme calls through to this control.
 */
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Controls;
using ZenlaNia.Controls.Helpers;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;
using FontStyle = ZenlaNia.Drawing.FontStyle;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
  internal partial class PersonFieldElementPropertyEditorControl : UserControl, IPropertyEditorControl
  {
    #region Methods

    /// <summary>
    /// Confirmation is asked for only when outputs for the standard situations already exist, and
    /// answering No leaves every editor untouched. Otherwise all ten repetition text editors are
    /// overwritten with fixed abbreviations, whatever they held before. The matching font style
    /// editors are not changed.
    /// </summary>
    private void fillWithIdemEademAbbreviatedLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      if (IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
      {
        var result = MessageBox.Show(this, Strings.PersonFieldPropertyEditorControl_FillSubsequentRepetitionOutput, ProductName, MessageBoxButtons.YesNo);

        if (result == System.Windows.Forms.DialogResult.No)
          return;
      }

      subsequentRepetitionOutputForSingleMaleTextEditor.Text = "id.";
      subsequentRepetitionOutputForSingleFemaleTextEditor.Text = "ead.";
      subsequentRepetitionOutputForSingleNeuterTextEditor.Text = "id.";

      subsequentRepetitionOutputForTeamOfFemalesOnlyTextEditor.Text = "eaed.";
      subsequentRepetitionOutputForTeamOfMalesOnlyTextEditor.Text = "iid.";
      subsequentRepetitionOutputForTeamOfNeutersOnlyTextEditor.Text = "ead.";

      subsequentRepetitionOutputForTeamOfMalesAndFemalesTextEditor.Text = "eid.";
      subsequentRepetitionOutputForTeamOfMalesAndNeutersTextEditor.Text = "eid.";
      subsequentRepetitionOutputForTeamOfFemalesAndNeutersTextEditor.Text = "eaed.";
      subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersTextEditor.Text = "eid.";
    }

    private void firstGroupLengthOptionSet_ValueChanged(object sender, EventArgs e)
    {
      // Returns while the partner handler is changing the option set, so the group box is not
      // toggled a second time.
      if(!_eventsEnabled)
        return;

      try
      {
        // Cleared so that setting Expanded below does not run
        // secondGroupGroupBoxCheckBox_ExpandedStateChanged, which would write Value back into this
        // option set.
        _eventsEnabled = false;
        
        // A null Value becomes an empty string, which matches neither case, so the box keeps its
        // state. The comparison ignores case, so "range" is handled the same as "Range".
        var selected = firstGroupLengthOptionSet.Value == null ? string.Empty : firstGroupLengthOptionSet.Value.ToString();
        if (selected.Equals("All", StringComparison.OrdinalIgnoreCase))
        {
          secondGroupGroupBoxCheckBox.Expanded = false;
        }
        else if (selected.Equals("Range", StringComparison.OrdinalIgnoreCase))
        {
          secondGroupGroupBoxCheckBox.Expanded = true;
        }
      }
      finally
      {
        // Restored in finally, so linked handlers are not left disabled if setting Expanded
        // throws.
        _eventsEnabled = true;
      }
    }

    private void fontStyleEditor_InitializeCustomDropDownForm(object sender, DropDownCustomFormInitializingEventArgs e)
    {
      // The same handler serves several font style editors, so the editor is taken from sender.
      var fontStyleEditor = (TextEditor)sender;

      // Initialize the form
      e.DropDownCustomForm = new FontStyleDropDownForm((FontStyle)fontStyleEditor.SelectedItem);
      // The form starts from the editor's current SelectedItem, so it opens showing the style
      // already chosen.
      e.DropDownCustomForm.ColorScheme = ColorSchemes.Default;
    }

    private void fontStyleEditor_CloseCustomDropDownForm(object sender, DropDownCustomFormClosingEventArgs e)
    {
      // Only an OK result applies the choice. Cancelling or closing the form any other way leaves
      // the editor as it was.
      if (e.DropDownCustomForm.DialogResult == DialogResult.OK)
      {
        var textEditor = (TextEditor)sender;
        var fontStyle = ((FontStyleDropDownForm)e.DropDownCustomForm).FontStyle;
        // SelectedItem stores the enum value and Text shows its localized name for UICulture. Both
        // are set so the value and its display stay in agreement.
        var fontStyleText = ResourceHelper.GetEnumName(fontStyle, UICulture);

        textEditor.SelectedItem = fontStyle;
        textEditor.Text = fontStyleText;

        // Only the general editor fans out, found by reference comparison with sender. When
        // individual styles are checked, the ten per-situation editors keep their own values.
        if (textEditor == subsequentRepetitionOutputGeneralFontStyleEditor && !subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked)
        {
          foreach (var fse in new TextEditor[]
          {
            subsequentRepetitionOutputForSingleFemaleFontStyleEditor,
            subsequentRepetitionOutputForSingleMaleFontStyleEditor,
            subsequentRepetitionOutputForSingleNeuterFontStyleEditor,
            subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor,
            subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor,
            subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor,
            subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor,
            subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor,
            subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor,
            subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor
          })
          {
            fse.SelectedItem = fontStyle;
            fse.Text = fontStyleText;
          }
        }
      }
    }

    private void mainTableLayoutPanel_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
    {
      try
      {
        // Rows 1 and up are filled with the system Control colour. Row 0 is left unpainted, so it
        // shows the panel background.
        if (e.Row >= 1)
        {
          // Fill the task-specific parts
          using (var fillBrush = new SolidBrush(Color.FromName("Control")))
            e.Graphics.FillRectangle(fillBrush, e.CellBounds);

        }

        // Draw horizontal lines
        var penLine = Pens.Gray;
        // Every row from 1 to 12 gets left and right borders. Rows 1, 2, 7 and 9 also get a top
        // line that starts a section, and rows 10 to 12 get a bottom line. Rows 3 to 6 and row 8
        // get sides only. Row 0, and any row above 12, get no lines.
        switch (e.Row)
        {
          case 0: // Top of table
            break;
          case 1: // Primary Heading row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Top, e, penLine);
            break;
          case 2: // Primary Body row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Top, e, penLine);
            break;
          case 3: // Intermediate Heading row
          case 4:
          case 5:
          case 6: // Intermediate Body row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right, e, penLine);
            break;
          case 7: // Subsequent Heading row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Top, e, penLine);
            break;
          case 8: // Subsequent Body row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right, e, penLine);
            break;
          case 9: // Subsequent Last row
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Top, e, penLine);
            break;
          case 10: // Line to separate from other cells
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Bottom, e, penLine);
            break;
          case 11:
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Bottom, e, penLine);
            break;
          case 12: // Bottom of table
            TableLayoutPanelHelper.DrawCellBorder(mainTableLayoutPanel, ZenlaNia.Controls.Helpers.Border.Left | ZenlaNia.Controls.Helpers.Border.Right | ZenlaNia.Controls.Helpers.Border.Bottom, e, penLine);
            break;
        }
      }
      catch (InvalidOperationException ex)
      {
        // Only InvalidOperationException is caught. It is sent to telemetry and swallowed, so a
        // failed cell does not stop the paint pass. Any other exception propagates.
        ApplicationInsights.Telemetry.TrackException(ex);
      }
    }

    private void organizationNameOrderEditor_AutoCompleted(object sender, EventArgs e)
    {
      // The GUI is updated first, then the organization name order layout is refreshed.
      UpdateGui();
      RefreshLayoutOrganziationNameOrder();
    }

    private void secondGroupGroupBoxCheckBox_ExpandedStateChanged(object sender, EventArgs e)
    {
      if(!_eventsEnabled)
        return;

      try
      {
        // Cleared so that assigning Value below does not run
        // firstGroupLengthOptionSet_ValueChanged, which would set Expanded again.
        _eventsEnabled = false;
        // Reads Checked rather than Expanded. Checked selects "Range" and unchecked selects "All",
        // mirroring the option set handler.
        if (secondGroupGroupBoxCheckBox.Checked)
        {
          firstGroupLengthOptionSet.Value = "Range";
        }
        else
        {
          firstGroupLengthOptionSet.Value = "All";
        }
      }
      finally
      {
        _eventsEnabled = true;
      }
    }

    private void subsequentRepetitionBehaviorGroupBoxCheckBox_ExpandedStateChanged(object sender, EventArgs e)
    {
      if(!_eventsEnabled)
        return;

      try
      {
        _eventsEnabled = false;

        // Only enabling the box acts. Disabling it leaves the font style editors as they are.
        if (subsequentRepetitionBehaviorGroupBoxCheckBox.Checked)
        {
          // Existing outputs are kept. Seeding happens only when nothing is specified yet, so
          // enabling the box again does not overwrite the user's settings.
          if(!IsSubsequentRepetitionOutputSpecifiedForStandardSituations)
          {
            var uiCulture = UICulture;

            // The ten per-situation editors start with the first group's last-name style, so
            // repeated names look like the original name by default.
            var fontStyle = (FontStyle)firstGroupLastNameFontStyleEditor.SelectedItem;
            var fontStyleText = ResourceHelper.GetEnumName(fontStyle, uiCulture);

            foreach (var textEditor in new TextEditor[]
            {
              subsequentRepetitionOutputForSingleFemaleFontStyleEditor,
              subsequentRepetitionOutputForSingleMaleFontStyleEditor,
              subsequentRepetitionOutputForSingleNeuterFontStyleEditor,
              subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor,
              subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor,
              subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor,
              subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor,
              subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor,
              subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor,
              subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor
            })
            {
              textEditor.SelectedItem = fontStyle;
              textEditor.Text = fontStyleText;
            }
          }
        }
      }
      finally
      {
        _eventsEnabled = true;
      }
    }

    private void subsequentRepetitionOutputUseIndividualFontStylesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking copies the general style into all ten editors. Checking keeps their current
      // values, so they start from the general style and can then be edited separately. This
      // handler has no _eventsEnabled guard.
      if (!subsequentRepetitionOutputUseIndividualFontStylesCheckBox.Checked)
      {
        var uiCulture = UICulture;

        var fontStyle = (FontStyle)subsequentRepetitionOutputGeneralFontStyleEditor.SelectedItem;
        var fontStyleText = ResourceHelper.GetEnumName(fontStyle, uiCulture);
        foreach (var textEditor in new TextEditor[]
        {
          subsequentRepetitionOutputForSingleFemaleFontStyleEditor,
          subsequentRepetitionOutputForSingleMaleFontStyleEditor,
          subsequentRepetitionOutputForSingleNeuterFontStyleEditor,
          subsequentRepetitionOutputForTeamOfFemalesOnlyFontStyleEditor,
          subsequentRepetitionOutputForTeamOfMalesOnlyFontStyleEditor,
          subsequentRepetitionOutputForTeamOfNeutersOnlyFontStyleEditor,
          subsequentRepetitionOutputForTeamOfMalesAndFemalesFontStyleEditor,
          subsequentRepetitionOutputForTeamOfMalesAndNeutersFontStyleEditor,
          subsequentRepetitionOutputForTeamOfFemalesAndNeutersFontStyleEditor,
          subsequentRepetitionOutputForTeamOfMalesFemalesAndNeutersFontStyleEditor
        })
        {
          textEditor.SelectedItem = fontStyle;
          textEditor.Text = fontStyleText;
        }
      }
    }

    #endregion //Methods
    #region IPropertyEditorControl Members

    object IPropertyEditorControl.SelectedObject
    {
      get { return PersonFieldElement; }
      // The setter casts directly, so any object that is not a PersonFieldElement throws
      // InvalidCastException. Callers check AcceptsObject first.
      set { PersonFieldElement = (PersonFieldElement)value; }
    }

    void IPropertyEditorControl.Accept()
    {
      Accept();
    }

    bool IPropertyEditorControl.AcceptsObject(object selectedObject)
    {
      // The is test is false for null, so a null selection is never accepted.
      return selectedObject is PersonFieldElement;
    }

    void IPropertyEditorControl.ChangeColorScheme(ColorScheme colorScheme)
    {
      // Validate
      if (colorScheme == null) throw new ArgumentNullException(nameof(colorScheme));

      // The scheme is only stored here, and nothing is repainted. A null argument throws before
      // assignment, so the previous scheme stays in place.
      _colorScheme = colorScheme;
    }

    #endregion
  }
}

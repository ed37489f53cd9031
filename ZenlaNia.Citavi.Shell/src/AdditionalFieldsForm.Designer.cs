using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	partial class AdditionalFieldsForm
	{
		/// <summary>
		/// Builds the form: title and reference at the top, then one row per field (label, editor and the check box
		/// that shows the field on the reference tab) in a scrolling panel beside the help box. The horizontal
		/// places of the rows are set in Localize from the form's width.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			paddingPanel = new Panel { Name = "paddingPanel", Dock = DockStyle.Fill, Padding = new Padding(10) };
			contentPanel = new Panel { Name = "contentPanel", Dock = DockStyle.Fill };
			helpBox = new CitaviHelpBox { Name = "helpBox", Dock = DockStyle.Right, Width = 250 };
			titleLabel = new ZenlaNia.Controls.Label { Name = "titleLabel", Location = new Point(0, 0), Size = new Size(400, 20), Text = "Additional fields" };
			referenceLabel = new ZenlaNia.Controls.Label { Name = "referenceLabel", Location = new Point(0, 22), Size = new Size(400, 18), Style = LabelStyle.Link };
			referenceLabel.LinkClicked += referenceLabel_LinkClicked;
			showOnReferenceTabLabel = new ZenlaNia.Controls.Label { Name = "showOnReferenceTabLabel", Location = new Point(480, 22), Size = new Size(120, 18), Anchor = AnchorStyles.Top | AnchorStyles.Right, Text = "Show on reference tab" };
			showOnReferenceTabPictureBox = new PictureBox { Name = "showOnReferenceTabPictureBox", Location = new Point(584, 4), Size = new Size(16, 16), Anchor = AnchorStyles.Top | AnchorStyles.Right };
			autoShowFieldsWithValuesCheckBox = new ZenlaNia.Controls.CheckBox { Name = "autoShowFieldsWithValuesCheckBox", Location = new Point(0, 44), Size = new Size(400, 20), Text = "Show fields with values automatically" };
			autoShowFieldsWithValuesCheckBox.CheckedChanged += checkBox_CheckedChanged;
			scrollPanel = new Panel { Name = "scrollPanel", Location = new Point(0, 70), Size = new Size(600, 480), Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right, AutoScroll = true };

			var top = 4;
			AddFieldRow(ref notesLabel, ref notesEditor, ref notesCheckBox, "notes", ref top, notesLabel_LinkClicked);
			AddFieldRow(ref affiliationLabel, ref affiliationEditor, ref affiliationCheckBox, "affiliation", ref top, affiliationLabel_LinkClicked);
			AddFieldRow(ref othersInvolvedLabel, ref othersInvolvedEditor, ref othersInvolvedCheckBox, "othersInvolved", ref top, othersInvolvedLabel_LinkClicked, othersInvolvedEditor_BeforeDropDown);
			AddFieldRow(ref translatorLabel, ref translatorEditor, ref translatorCheckBox, "translator", ref top, translatorsLabel_LinkClicked, translatorsEditor_BeforeDropDown);
			AddFieldRow(ref originalPublicationLabel, ref originalPublicationEditor, ref originalPublicationCheckBox, "originalPublication", ref top);
			AddFieldRow(ref languageLabel, ref languageEditor, ref languageCheckBox, "language", ref top);
			AddFieldRow(ref additionsLabel, ref additionsEditor, ref additionsCheckBox, "additions", ref top);
			AddFieldRow(ref priceLabel, ref priceEditor, ref priceCheckBox, "price", ref top);
			AddFieldRow(ref pageCountLabel, ref pageCountEditor, ref pageCountCheckBox, "pageCount", ref top, pageCountLabel_LinkClicked);
			AddFieldRow(ref pubMedIdLabel, ref pubMedIdEditor, ref pubMedIdCheckBox, "pubMedId", ref top, pubMedIdLabel_LinkClicked);
			AddFieldRow(ref pmcIdLabel, ref pmcIdEditor, ref pmcIdCheckBox, "pmcId", ref top, pmcIdLabel_LinkClicked);
			AddFieldRow(ref arxivIdLabel, ref arxivIdEditor, ref arxivIdCheckBox, "arxivId", ref top, arxivIdLabel_LinkClicked);
			pubMedIdEditor.KeyUp += referenceIdentifierEditor_KeyUp;
			pmcIdEditor.KeyUp += referenceIdentifierEditor_KeyUp;
			arxivIdEditor.KeyUp += referenceIdentifierEditor_KeyUp;
			AddFieldRow(ref titleInOtherLanguagesLabel, ref titleInOtherLanguagesEditor, ref titleInOtherLanguagesCheckBox, "titleInOtherLanguages", ref top);
			AddFieldRow(ref parallelTitleLabel, ref parallelTitleEditor, ref parallelTitleCheckBox, "parallelTitle", ref top);
			AddFieldRow(ref uniformTitleLabel, ref uniformTitleEditor, ref uniformTitleCheckBox, "uniformTitle", ref top);
			AddFieldRow(ref translatedTitleLabel, ref translatedTitleEditor, ref translatedTitleCheckBox, "translatedTitle", ref top);
			AddFieldRow(ref sourceOfBibliographicInformationLabel, ref sourceOfBibliographicInformationEditor, ref sourceOfBibliographicInformationCheckBox, "sourceOfBibliographicInformation", ref top, null, sourceOfBibliographicInformationEditor_BeforeDropDown);
			AddFieldRow(ref createdByLabel, ref createdByEditor, ref createdByCheckBox, "createdBy", ref top, createdByModifedByLabel_LinkClicked);
			AddFieldRow(ref modifiedByLabel, ref modifiedByEditor, ref modifiedByCheckBox, "modifiedBy", ref top, createdByModifedByLabel_LinkClicked);
			AddFieldRow(ref originalCheckedByLabel, ref originalCheckedByEditor, ref originalCheckedByCheckBox, "originalCheckedBy", ref top);
			AddFieldRow(ref customField1Label, ref customField1Editor, ref customField1CheckBox, "customField1", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField2Label, ref customField2Editor, ref customField2CheckBox, "customField2", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField3Label, ref customField3Editor, ref customField3CheckBox, "customField3", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField4Label, ref customField4Editor, ref customField4CheckBox, "customField4", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField5Label, ref customField5Editor, ref customField5CheckBox, "customField5", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField6Label, ref customField6Editor, ref customField6CheckBox, "customField6", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField7Label, ref customField7Editor, ref customField7CheckBox, "customField7", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField8Label, ref customField8Editor, ref customField8CheckBox, "customField8", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);
			AddFieldRow(ref customField9Label, ref customField9Editor, ref customField9CheckBox, "customField9", ref top, customFieldLabel_LinkClicked, customFieldEditor_BeforeDropDown);

			// Fields no longer shown elsewhere follow below this explanation (AddLabelAndEditorPair).
			lostFieldsExplanationEditor = new TextEditor { Name = "lostFieldsExplanationEditor", Location = new Point(0, top + 10), Size = new Size(560, 40), Multiline = true, ReadOnly = true, BorderStyle = ZenlaNia.Controls.BorderStyle.None, Visible = false };
			scrollPanel.Controls.Add(lostFieldsExplanationEditor);

			// Only a shortcut: F9 on a field opens the dialog its label links to.
			toolbarsManager = new ZenlaNia.Controls.ToolbarsManager { DockWithinContainer = this };
			var linkLabelShortcutTool = new ButtonTool("LinkLabelShortcut");
			linkLabelShortcutTool.SharedProps.Caption = "LinkLabelShortcut";
			linkLabelShortcutTool.SharedProps.Shortcut = Shortcut.F9;
			toolbarsManager.Tools.Add(linkLabelShortcutTool);

			contentPanel.Controls.AddRange(new Control[] { titleLabel, referenceLabel, showOnReferenceTabPictureBox, showOnReferenceTabLabel, autoShowFieldsWithValuesCheckBox, scrollPanel });
			paddingPanel.Controls.Add(contentPanel);
			paddingPanel.Controls.Add(helpBox);

			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(880, 580);
			Controls.Add(paddingPanel);
			MinimumSize = new Size(700, 400);
			Name = "AdditionalFieldsForm";
		}

		/// <summary>
		/// Adds one field row at <paramref name="top"/> and moves <paramref name="top"/> below it. Every editor
		/// writes back on Validating and every check box updates the reference tab fields.
		/// </summary>
		private void AddFieldRow(ref ZenlaNia.Controls.Label label, ref TextEditor editor, ref ZenlaNia.Controls.CheckBox checkBox, string name, ref int top,
			LinkLabelLinkClickedEventHandler labelLinkClicked = null, EventHandler editorBeforeDropDown = null)
		{
			label = new ZenlaNia.Controls.Label { Name = name + "Label", Location = new Point(0, top + 3), Size = new Size(150, 18) };
			editor = new TextEditor { Name = name + "Editor", Location = new Point(152, top), Size = new Size(400, 22), TabIndex = top };
			checkBox = new ZenlaNia.Controls.CheckBox { Name = name + "CheckBox", Location = new Point(570, top + 3), Size = new Size(16, 16) };

			if (labelLinkClicked != null)
			{
				label.Style = LabelStyle.Link;
				label.LinkClicked += labelLinkClicked;
			}
			if (editorBeforeDropDown != null) editor.BeforeDropDown += editorBeforeDropDown;
			editor.Validating += textEditor_Validating;
			checkBox.CheckedChanged += checkBox_CheckedChanged;

			scrollPanel.Controls.AddRange(new Control[] { label, editor, checkBox });
			top += 25;
		}
	}
}

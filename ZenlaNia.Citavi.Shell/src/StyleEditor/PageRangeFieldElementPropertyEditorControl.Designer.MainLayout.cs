using System;
using System.Collections.Generic;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTabControl;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class PageRangeFieldElementPropertyEditorControl
	{
		#region super.InitializeComponent part 7

		/// <summary>
		/// Tab keys Page, Column, Paragraph, Margin and Other match Accept's five blocks.
		/// </summary>
		private void InitializeComponentPart7()
		{
			UltraTab ultraTab1 = new UltraTab();
			UltraTab ultraTab2 = new UltraTab();
			UltraTab ultraTab3 = new UltraTab();
			UltraTab ultraTab4 = new UltraTab();
			UltraTab ultraTab5 = new UltraTab();
			this.requiredCheckBox.Text = "Dieses Feld darf nicht leer sein";

			// numberingTypeTabControl
			Appearance appearance29 = new Appearance();
			appearance29.BackColor = System.Drawing.SystemColors.Control;
			appearance29.ForeColor = System.Drawing.SystemColors.ControlText;
			this.numberingTypeTabControl.ActiveTabAppearance = appearance29;
			Appearance appearance30 = new Appearance();
			appearance30.BackGradientStyle = GradientStyle.Vertical;
			appearance30.BorderColor = System.Drawing.Color.FromArgb(176, 180, 176);
			appearance30.ForeColor = System.Drawing.Color.FromArgb(75, 75, 75);
			this.numberingTypeTabControl.Appearance = appearance30;
			Appearance appearance31 = new Appearance();
			appearance31.BackColor = System.Drawing.SystemColors.Control;
			this.numberingTypeTabControl.ClientAreaAppearance = appearance31;
			this.numberingTypeTabControl.Controls.Add(this.numberingTypeTabSharedControlspage);
			this.numberingTypeTabControl.Controls.Add(this.pageTabPageControl);
			this.numberingTypeTabControl.Controls.Add(this.columnTabPageControl);
			this.numberingTypeTabControl.Controls.Add(this.paragraphTabPageControl);
			this.numberingTypeTabControl.Controls.Add(this.marginTabPageControl);
			this.numberingTypeTabControl.Controls.Add(this.otherTabPageControl);
			this.numberingTypeTabControl.Location = new System.Drawing.Point(0, 27);
			this.numberingTypeTabControl.Margin = new System.Windows.Forms.Padding(0);
			this.numberingTypeTabControl.Name = "numberingTypeTabControl";
			Appearance appearance32 = new Appearance();
			appearance32.BackColor = System.Drawing.Color.White;
			appearance32.BackGradientStyle = GradientStyle.None;
			appearance32.ForeColor = System.Drawing.Color.Black;
			this.numberingTypeTabControl.SelectedTabAppearance = appearance32;
			this.numberingTypeTabControl.SharedControlsPage = this.numberingTypeTabSharedControlspage;
			this.numberingTypeTabControl.Size = new System.Drawing.Size(690, 586);
			Appearance appearance11 = new Appearance();
			appearance11.BackColor = System.Drawing.Color.White;
			appearance11.BackGradientStyle = GradientStyle.None;
			this.numberingTypeTabControl.TabHeaderAreaAppearance = appearance11;
			this.numberingTypeTabControl.TabIndex = 2;
			ultraTab1.Key = "Page";
			ultraTab1.TabPage = this.pageTabPageControl;
			ultraTab1.Text = "Seitennummern";
			ultraTab2.Key = "Column";
			ultraTab2.TabPage = this.columnTabPageControl;
			ultraTab2.Text = "Spaltennummern";
			ultraTab3.Key = "Paragraph";
			ultraTab3.TabPage = this.paragraphTabPageControl;
			ultraTab3.Text = "Paragraphen";
			ultraTab4.Key = "Margin";
			ultraTab4.TabPage = this.marginTabPageControl;
			ultraTab4.Text = "Randnummern";
			ultraTab5.Key = "Other";
			ultraTab5.TabPage = this.otherTabPageControl;
			ultraTab5.Text = "Andere";
			this.numberingTypeTabControl.Tabs.AddRange(new UltraTab[] {
            ultraTab1,
            ultraTab2,
            ultraTab3,
            ultraTab4,
            ultraTab5});
			this.numberingTypeTabControl.SelectedTabChanged += new SelectedTabChangedEventHandler(numberingTypeTabControl_SelectedTabChanged);

			// numberingTypeTabSharedControlspage
			this.numberingTypeTabSharedControlspage.Location = new System.Drawing.Point(-10000, -10000);
			this.numberingTypeTabSharedControlspage.Name = "numberingTypeTabSharedControlspage";
			this.numberingTypeTabSharedControlspage.Size = new System.Drawing.Size(688, 559);

			// mainTableLayoutPanel
			this.mainTableLayoutPanel.AutoSize = true;
			this.mainTableLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.mainTableLayoutPanel.ColumnCount = 1;
			this.mainTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.mainTableLayoutPanel.Controls.Add(this.requiredCheckBox, 0, 0);
			this.mainTableLayoutPanel.Controls.Add(this.numberingTypeTabControl, 0, 1);
			this.mainTableLayoutPanel.Location = new System.Drawing.Point(10, 10);
			this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
			this.mainTableLayoutPanel.RowCount = 2;
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.mainTableLayoutPanel.Size = new System.Drawing.Size(690, 613);
			this.mainTableLayoutPanel.TabIndex = 7;

			// PageRangeFieldElementPropertyEditorControl
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(655, 504);
			this.CausesValidation = false;
			this.Controls.Add(this.mainTableLayoutPanel);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.Name = "PageRangeFieldElementPropertyEditorControl";
			this.Padding = new System.Windows.Forms.Padding(10);
			this.Size = new System.Drawing.Size(1182, 941);
			this.SizeChanged += new System.EventHandler(PageRangeFieldElementPropertyEditorControl_SizeChanged);
			this.DoubleClick += new System.EventHandler(PageRangeFieldElementPropertyEditorControl_DoubleClick);
			this.Resize += new System.EventHandler(PageRangeFieldElementPropertyEditorControl_Resize);
			this.pageTabPageControl.ResumeLayout(false);
			this.pageTabPageControl.PerformLayout();
			this.pageTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingMultiGroupBox)).EndInit();
			this.pageRangeFormattingMultiGroupBox.ResumeLayout(false);
			this.pageRangeFormattingMultiGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingOneGroupBox)).EndInit();
			this.pageRangeFormattingOneGroupBox.ResumeLayout(false);
			this.pageRangeFormattingOneGroupBoxPanel.ResumeLayout(false);
			this.pageRangeFormattingOneGroupBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pageRangeFormattingTwoGroupBox)).EndInit();
			this.pageRangeFormattingTwoGroupBox.ResumeLayout(false);
			this.pageRangeFormattingTwoGroupBoxPanel.ResumeLayout(false);
			this.pageRangeFormattingTwoGroupBoxPanel.PerformLayout();
			this.pageNumeralSystemPanel.ResumeLayout(false);
			this.columnTabPageControl.ResumeLayout(false);
			this.columnTabPageControl.PerformLayout();
			this.columnTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingTwoGroupBox)).EndInit();
			this.columnRangeFormattingTwoGroupBox.ResumeLayout(false);
			this.columnRangeFormattingTwoGroupBoxPanel.ResumeLayout(false);
			this.columnRangeFormattingTwoGroupBoxPanel.PerformLayout();
			this.columnNumeralSystemPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingOneGroupBox)).EndInit();
			this.columnRangeFormattingOneGroupBox.ResumeLayout(false);
			this.columnRangeFormattingOneGroupBoxPanel.ResumeLayout(false);
			this.columnRangeFormattingOneGroupBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.columnRangeFormattingMultiGroupBox)).EndInit();
			this.columnRangeFormattingMultiGroupBox.ResumeLayout(false);
			this.columnRangeFormattingMultiGroupBox.PerformLayout();
			this.paragraphTabPageControl.ResumeLayout(false);
			this.paragraphTabPageControl.PerformLayout();
			this.paragraphTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingTwoGroupBox)).EndInit();
			this.paragraphRangeFormattingTwoGroupBox.ResumeLayout(false);
			this.paragraphRangeFormattingTwoGroupBoxPanel.ResumeLayout(false);
			this.paragraphRangeFormattingTwoGroupBoxPanel.PerformLayout();
			this.paragraphNumeralSystemPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingOneGroupBox)).EndInit();
			this.paragraphRangeFormattingOneGroupBox.ResumeLayout(false);
			this.paragraphRangeFormattingOneGroupBoxPanel.ResumeLayout(false);
			this.paragraphRangeFormattingOneGroupBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.paragraphRangeFormattingMultiGroupBox)).EndInit();
			this.paragraphRangeFormattingMultiGroupBox.ResumeLayout(false);
			this.paragraphRangeFormattingMultiGroupBox.PerformLayout();
			this.marginTabPageControl.ResumeLayout(false);
			this.marginTabPageControl.PerformLayout();
			this.marginTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingTwoGroupBox)).EndInit();
			this.marginRangeFormattingTwoGroupBox.ResumeLayout(false);
			this.marginRangeFormattingTwoGroupBoxPanel.ResumeLayout(false);
			this.marginRangeFormattingTwoGroupBoxPanel.PerformLayout();
			this.marginNumeralSystemPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingOneGroupBox)).EndInit();
			this.marginRangeFormattingOneGroupBox.ResumeLayout(false);
			this.marginRangeFormattingOneGroupBoxPanel.ResumeLayout(false);
			this.marginRangeFormattingOneGroupBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.marginRangeFormattingMultiGroupBox)).EndInit();
			this.marginRangeFormattingMultiGroupBox.ResumeLayout(false);
			this.marginRangeFormattingMultiGroupBox.PerformLayout();
			this.otherTabPageControl.ResumeLayout(false);
			this.otherTabPageControl.PerformLayout();
			this.otherTableLayoutPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingTwoGroupBox)).EndInit();
			this.otherRangeFormattingTwoGroupBox.ResumeLayout(false);
			this.otherRangeFormattingTwoGroupBoxPanel.ResumeLayout(false);
			this.otherRangeFormattingTwoGroupBoxPanel.PerformLayout();
			this.otherNumeralSystemPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingOneGroupBox)).EndInit();
			this.otherRangeFormattingOneGroupBox.ResumeLayout(false);
			this.otherRangeFormattingOneGroupBoxPanel.ResumeLayout(false);
			this.otherRangeFormattingOneGroupBoxPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.otherRangeFormattingMultiGroupBox)).EndInit();
			this.otherRangeFormattingMultiGroupBox.ResumeLayout(false);
			this.otherRangeFormattingMultiGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numberingTypeTabControl)).EndInit();
			this.numberingTypeTabControl.ResumeLayout(false);
			this.mainTableLayoutPanel.ResumeLayout(false);
			this.mainTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}

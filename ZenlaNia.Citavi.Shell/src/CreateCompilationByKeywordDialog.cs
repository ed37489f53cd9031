using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell
{
	public class CreateCompilationByKeywordDialog : ProjectShellForm
	{
		private OutputOption _outputOption;
		private System.Windows.Forms.Panel redrawPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.RadioButton allRadioButton;
		private ZenlaNia.Controls.Label label1;
		private System.Windows.Forms.ProgressBar mainProgressBar;
		private ZenlaNia.Controls.Label includeItemsTitleLabel;
		private ZenlaNia.Controls.Label compositionTitleLabel;
		private ZenlaNia.Controls.RadioButton currentKeywordRadioButton;
		private ZenlaNia.Controls.RadioButton selectedRadioButton;

		private CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel includeItemsRadioButtonPanel;
		private ZenlaNia.Controls.CheckBox includeCoreStatementCheckBox;
		private ZenlaNia.Controls.CheckBox resampleImagesInRtfCheckBox;
		private ZenlaNia.Controls.RadioButton filteredRadioButton;

		protected override void OnLoad(EventArgs e)
		{
			if (!Environment.DesignTime)
			{
				this.helpBox.ShowHelp(HelpContext.HelpRenderings);
				this.Reset();
			}
			base.OnLoad(e);
		}
		internal CreateCompilationByKeywordDialog(MainForm dialogOwner, OutputOption outputOption) : base(dialogOwner)
		{
			this._outputOption = outputOption;
			this.InitializeComponent();
		}
		private MainForm MainForm { get { return this.DialogOwner as MainForm; } }

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, new System.Windows.Forms.Control[] { this.includeItemsTitleLabel, this.compositionTitleLabel, this.okButton, this.cancelledButton });
			this.allRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_allRadioButton;
			this.includeCoreStatementCheckBox.Text = Resources.ControlTexts.CreateCompilationDialog_includeCoreStatementCheckBox;
			this.resampleImagesInRtfCheckBox.Text = Resources.ControlTexts.CreateCompilationDialog_resampleImagesInRtfCheckBox;
			this.filteredRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_filteredRadioButton;

			base.Localize();
		}
		private void Reset()
		{
			this.currentKeywordRadioButton.Text = Resources.ControlTexts.CreateCompilationByKeywordDialog_currentKeywordRadioButton;

			if (!this.Project.AllKnowledgeItemsFiltered.Any())
			{
				this.allRadioButton.Checked = true;
				this.allRadioButton.Enabled = false;
				this.currentKeywordRadioButton.Enabled = false;
				this.selectedRadioButton.Enabled = false;
				this.filteredRadioButton.Enabled = false;
			}
			else
			{
				List<KnowledgeItem> selectedKIs = this.MainForm.GetSelectedKnowledgeItems();
				List<KnowledgeItem> filteredKIs = this.MainForm.GetFilteredKnowledgeItems();

				if (this.MainForm.ActiveKnowledgeOrganizerFilterTab == KnowledgeOrganizerFilterTab.Groups)
				{
					this.currentKeywordRadioButton.Visible = false;
					this.selectedRadioButton.Location = this.filteredRadioButton.Location;
					this.filteredRadioButton.Location = this.currentKeywordRadioButton.Location;
					this.filteredRadioButton.BringToFront();
				}

				if (!this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && filteredKIs.Any())
				{
					this.filteredRadioButton.Enabled = true;
					this.filteredRadioButton.Checked = true;
				}
				if (!this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword && this.MainForm.KnowledgeOrganizerFilterSet.Filters.Count == 1)
				{
					Keyword activeKeyword = this.MainForm.GetSelectedKnowledgeOrganizerKeyword();
					this.currentKeywordRadioButton.Enabled = activeKeyword.KnowledgeItems.Any();
					if (!this.currentKeywordRadioButton.Enabled || selectedKIs.Count == activeKeyword.KnowledgeItems.Count)
					{
						this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
						this.selectedRadioButton.Enabled = false;

						if (this.currentKeywordRadioButton.Enabled)
							this.currentKeywordRadioButton.Checked = true;
						else
							this.allRadioButton.Checked = true;
					}
					else
					{
						switch (selectedKIs.Count)
						{
							case 0:
								{
									if (this.currentKeywordRadioButton.Enabled)
										this.currentKeywordRadioButton.Checked = true;
									else
										this.allRadioButton.Checked = true;

									this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
									this.selectedRadioButton.Enabled = false;

									break;
								}
							case 1:
								{
									if (this.currentKeywordRadioButton.Enabled)
										this.currentKeywordRadioButton.Checked = true;
									else
										this.allRadioButton.Checked = true;

									if (selectedKIs[0].KnowledgeItemType == KnowledgeItemType.Subheading)
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
									else if (selectedKIs[0].Reference == null)
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
									else
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;

									break;
								}
							default:
								{
									this.selectedRadioButton.Checked = true;
									this.selectedRadioButton.Text = string.Format(Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural, selectedKIs.Count);

									break;
								}
						}
					}
					this.filteredRadioButton.Enabled = false;
				}
				else if (!this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword && this.MainForm.KnowledgeOrganizerFilterSet.Filters.Count == 1)
				{
					this.currentKeywordRadioButton.Text = Resources.ControlTexts.CreateCompilationByKeywordDialog_currentKeywordRadioButton_NoKeywords;

					if (!this.Project.KnowledgeItemsWithNoKeywordFiltered.Any())
						this.currentKeywordRadioButton.Enabled = false;

					if (!this.currentKeywordRadioButton.Enabled || selectedKIs.Count == this.Project.KnowledgeItemsWithNoKeywordFiltered.Count)
					{
						this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
						this.selectedRadioButton.Enabled = false;

						if (this.currentKeywordRadioButton.Enabled)
							this.currentKeywordRadioButton.Checked = true;
						else
							this.allRadioButton.Checked = true;
					}
					else
					{
						switch (selectedKIs.Count)
						{
							case 0:
								{
									if (this.currentKeywordRadioButton.Enabled)
										this.currentKeywordRadioButton.Checked = true;
									else
										this.allRadioButton.Checked = true;

									this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
									this.selectedRadioButton.Enabled = false;

									break;
								}
							case 1:
								{
									if (this.currentKeywordRadioButton.Enabled)
										this.currentKeywordRadioButton.Checked = true;
									else
										this.allRadioButton.Checked = true;

									if (selectedKIs[0].KnowledgeItemType == KnowledgeItemType.Subheading)
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
									else if (selectedKIs[0].Reference == null)
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
									else
										this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;

									break;
								}
							default:
								{
									this.selectedRadioButton.Checked = true;
									this.selectedRadioButton.Text = string.Format(Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural, selectedKIs.Count);

									break;
								}
						}
					}
					this.filteredRadioButton.Enabled = false;
				}
				else
				{
					this.currentKeywordRadioButton.Enabled = false;

					switch (selectedKIs.Count)
					{
						case 0:
							{
								this.allRadioButton.Checked = true;
								this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
								this.selectedRadioButton.Enabled = false;

								break;
							}
						case 1:
							{
								this.allRadioButton.Checked = true;

								if (selectedKIs[0].KnowledgeItemType == KnowledgeItemType.Subheading)
									this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
								else if (selectedKIs[0].Reference == null)
									this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
								else
									this.selectedRadioButton.Text = Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;

								break;
							}
						default:
							{
								this.selectedRadioButton.Checked = true;
								this.selectedRadioButton.Text = string.Format(Resources.ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural, selectedKIs.Count);

								break;
							}
					}
				}
			}
			this.includeCoreStatementCheckBox.Checked = Program.Settings.Output.Compilation.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement);
			this.resampleImagesInRtfCheckBox.Checked = Program.Settings.Output.Compilation.KnowledgeItemComposition.ResampleImage;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			CompilationByKeywordComposer collectionComposer;
			if (this.allRadioButton.Checked)
			{
				if (!this.allRadioButton.Enabled && !this.Project.Keywords.Any())
				{
					this.Close();
					return;
				}

				collectionComposer = new CompilationByKeywordComposer(this.Project);
			}
			else if (this.currentKeywordRadioButton.Checked)
			{
				if (!this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword)
				{
					collectionComposer = new CompilationByKeywordComposer(this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].Keyword);
				}
				else
				{
					collectionComposer = new CompilationByKeywordComposer(this.Project);

					collectionComposer.IncludeKnowledgeItemsWithNoKeywordOnly = true;
				}
			}
			else if (this.selectedRadioButton.Checked)
			{
				if (!this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Keyword)
				{
					collectionComposer = new CompilationByKeywordComposer(this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].Keyword);
				}
				else
				{
					collectionComposer = new CompilationByKeywordComposer(this.Project);

					collectionComposer.IncludeKnowledgeItemsWithNoKeywordOnly = !this.MainForm.KnowledgeOrganizerFilterSet.IsEmpty && this.MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoKeyword;
				}

				collectionComposer.Collection = this.MainForm.GetSelectedKnowledgeItems();
			}
			else if (this.filteredRadioButton.Checked)
			{
				collectionComposer = new CompilationByKeywordComposer(this.Project);
				((CitaviEntityCollectionComposer)collectionComposer).HeaderText = this.MainForm.KnowledgeOrganizerFilterSet.Name;
				collectionComposer.Collection = this.MainForm.GetFilteredKnowledgeItems();
			}
			else
			{
				Telemetry.TrackTrace("Unexpected parameters in CreateCompilationDialog", SeverityLevel.Error, ("Description", "None of the expected RadioButtons is checked."));
				return;
			}

			Program.Settings.Output.Compilation.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible = this.includeCoreStatementCheckBox.Checked;
			collectionComposer.KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone();
			collectionComposer.KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone();
			if (this._outputOption == OutputOption.Printer)
			{
				collectionComposer.KnowledgeItemComposition.EmbedImage = true;
				collectionComposer.KnowledgeItemComposition.ResampleImage = true;
			}
			else if (this._outputOption == OutputOption.File)
			{
				collectionComposer.KnowledgeItemComposition.EmbedImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
				collectionComposer.KnowledgeItemComposition.ResampleImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;
			}

			using var outputHelper = new OutputHelper(this, collectionComposer);
			outputHelper.Output(this._outputOption);
			return;
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.resampleImagesInRtfCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeCoreStatementCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeItemsRadioButtonPanel = new System.Windows.Forms.Panel();
			this.filteredRadioButton = new ZenlaNia.Controls.RadioButton();
			this.allRadioButton = new ZenlaNia.Controls.RadioButton();
			this.selectedRadioButton = new ZenlaNia.Controls.RadioButton();
			this.currentKeywordRadioButton = new ZenlaNia.Controls.RadioButton();
			this.compositionTitleLabel = new ZenlaNia.Controls.Label();
			this.includeItemsTitleLabel = new ZenlaNia.Controls.Label();
			this.label1 = new ZenlaNia.Controls.Label();
			this.okButton = new ZenlaNia.Controls.Button();
			this.cancelledButton = new ZenlaNia.Controls.Button();
			this.mainProgressBar = new System.Windows.Forms.ProgressBar();
			this.helpBox = new ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.redrawPanel.SuspendLayout();
			this.includeItemsRadioButtonPanel.SuspendLayout();
			this.paddingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.resampleImagesInRtfCheckBox);
			this.redrawPanel.Controls.Add(this.includeCoreStatementCheckBox);
			this.redrawPanel.Controls.Add(this.includeItemsRadioButtonPanel);
			this.redrawPanel.Controls.Add(this.compositionTitleLabel);
			this.redrawPanel.Controls.Add(this.includeItemsTitleLabel);
			this.redrawPanel.Controls.Add(this.label1);
			this.redrawPanel.Controls.Add(this.okButton);
			this.redrawPanel.Controls.Add(this.cancelledButton);
			this.redrawPanel.Controls.Add(this.mainProgressBar);
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(20, 20);
			this.redrawPanel.Margin = new System.Windows.Forms.Padding(0);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(503, 364);
			this.redrawPanel.TabIndex = 0;
			// 
			// resampleImagesInRtfCheckBox
			// 
			this.resampleImagesInRtfCheckBox.AutoSize = true;
			this.resampleImagesInRtfCheckBox.Location = new System.Drawing.Point(30, 225);
			this.resampleImagesInRtfCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.resampleImagesInRtfCheckBox.Name = "resampleImagesInRtfCheckBox";
			this.resampleImagesInRtfCheckBox.Size = new System.Drawing.Size(202, 19);
			this.resampleImagesInRtfCheckBox.TabIndex = 8;
			this.resampleImagesInRtfCheckBox.Text = "Auflösung von Bildern reduzieren";
			this.resampleImagesInRtfCheckBox.Visible = false;
			// 
			// includeCoreStatementCheckBox
			// 
			this.includeCoreStatementCheckBox.AutoSize = true;
			this.includeCoreStatementCheckBox.Location = new System.Drawing.Point(30, 206);
			this.includeCoreStatementCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.includeCoreStatementCheckBox.Name = "includeCoreStatementCheckBox";
			this.includeCoreStatementCheckBox.Size = new System.Drawing.Size(344, 19);
			this.includeCoreStatementCheckBox.TabIndex = 4;
			this.includeCoreStatementCheckBox.Text = "Überschrift (Kernaussage) der Wissenselemente einschließen";
			// 
			// includeItemsRadioButtonPanel
			// 
			this.includeItemsRadioButtonPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.includeItemsRadioButtonPanel.Controls.Add(this.filteredRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.allRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.selectedRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.currentKeywordRadioButton);
			this.includeItemsRadioButtonPanel.Location = new System.Drawing.Point(30, 31);
			this.includeItemsRadioButtonPanel.Name = "includeItemsRadioButtonPanel";
			this.includeItemsRadioButtonPanel.Size = new System.Drawing.Size(473, 81);
			this.includeItemsRadioButtonPanel.TabIndex = 1;
			// 
			// filteredRadioButton
			// 
			this.filteredRadioButton.AutoSize = true;
			this.filteredRadioButton.Enabled = false;
			this.filteredRadioButton.Location = new System.Drawing.Point(0, 38);
			this.filteredRadioButton.Name = "filteredRadioButton";
			this.filteredRadioButton.Size = new System.Drawing.Size(255, 19);
			this.filteredRadioButton.TabIndex = 2;
			this.filteredRadioButton.TabStop = true;
			this.filteredRadioButton.Text = "Die Wissenselemente der aktuellen Auswahl";
			// 
			// allRadioButton
			// 
			this.allRadioButton.AutoSize = true;
			this.allRadioButton.Checked = true;
			this.allRadioButton.Location = new System.Drawing.Point(0, 0);
			this.allRadioButton.Name = "allRadioButton";
			this.allRadioButton.Size = new System.Drawing.Size(243, 19);
			this.allRadioButton.TabIndex = 0;
			this.allRadioButton.TabStop = true;
			this.allRadioButton.Text = "Die Wissenselemente des ganzen Projekts";
			// 
			// selectedRadioButton
			// 
			this.selectedRadioButton.AutoSize = true;
			this.selectedRadioButton.Location = new System.Drawing.Point(0, 57);
			this.selectedRadioButton.Name = "selectedRadioButton";
			this.selectedRadioButton.Size = new System.Drawing.Size(227, 19);
			this.selectedRadioButton.TabIndex = 3;
			this.selectedRadioButton.TabStop = true;
			this.selectedRadioButton.Text = "Nur die 4 markierten Wissenselemente";
			// 
			// currentKeywordRadioButton
			// 
			this.currentKeywordRadioButton.AutoSize = true;
			this.currentKeywordRadioButton.Location = new System.Drawing.Point(0, 19);
			this.currentKeywordRadioButton.Name = "currentKeywordRadioButton";
			this.currentKeywordRadioButton.Size = new System.Drawing.Size(275, 19);
			this.currentKeywordRadioButton.TabIndex = 1;
			this.currentKeywordRadioButton.TabStop = true;
			this.currentKeywordRadioButton.Text = "Die Wissenselemente des aktuellen Schlagworts";
			// 
			// compositionTitleLabel
			// 
			this.compositionTitleLabel.Location = new System.Drawing.Point(0, 175);
			this.compositionTitleLabel.Name = "compositionTitleLabel";
			this.compositionTitleLabel.Size = new System.Drawing.Size(228, 21);
			this.compositionTitleLabel.Style = ZenlaNia.Controls.LabelStyle.PageTitle;
			this.compositionTitleLabel.TabIndex = 2;
			this.compositionTitleLabel.Text = "Wie soll die Liste gestaltet sein?";
			// 
			// includeItemsTitleLabel
			// 
			this.includeItemsTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.includeItemsTitleLabel.Name = "includeItemsTitleLabel";
			this.includeItemsTitleLabel.Size = new System.Drawing.Size(204, 21);
			this.includeItemsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.PageTitle;
			this.includeItemsTitleLabel.TabIndex = 0;
			this.includeItemsTitleLabel.Text = "Was soll die Liste enthalten?";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 15);
			this.label1.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(328, 341);
			this.okButton.Margin = new System.Windows.Forms.Padding(0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelledButton
			// 
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(418, 341);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 6;
			this.cancelledButton.Text = "Cancel";
			// 
			// mainProgressBar
			// 
			this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.mainProgressBar.Location = new System.Drawing.Point(0, 344);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(308, 15);
			this.mainProgressBar.TabIndex = 7;
			this.mainProgressBar.Visible = false;
			// 
			// helpBox
			// 
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(543, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 394);
			this.helpBox.TabIndex = 1;
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.redrawPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(543, 394);
			this.paddingPanel.TabIndex = 0;
			// 
			// CreateCompilationByKeywordDialog
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelledButton;
			this.ClientSize = new System.Drawing.Size(743, 394);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateCompilationByKeywordDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Skript";
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel.PerformLayout();
			this.includeItemsRadioButtonPanel.ResumeLayout(false);
			this.includeItemsRadioButtonPanel.PerformLayout();
			this.paddingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}

using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Controls.Help;
using ZenlaNia.Controls;
using System;
using System.Linq;
using System.Windows.Forms;
using ControlTexts = ZenlaNia.Resources.ControlTexts;
// ReSharper disable LocalizableElement
#pragma warning disable IDE1006
#nullable enable

namespace ZenlaNia.Citavi.Shell
{
	public class CreateCompilationDialog : ProjectShellForm
	{
		#region Ctor

		internal CreateCompilationDialog(MainForm dialogOwner, OutputOption outputOption) : base(dialogOwner)
		{
			_outputOption = outputOption;
			InitializeComponent();
		}

		#endregion

		#region Properties

		private MainForm MainForm => DialogOwner as MainForm;

		#endregion

		#region Override
		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, allRadioButton, cancelledButton, compositionTitleLabel, currentCategoryIncludingSubcategoriesRadioButton,
				includeItemsTitleLabel, includeCoreStatementCheckBox, includeEmptyCategoriesCheckBox, resampleImagesInRtfCheckBox, filteredRadioButton, okButton);
			base.Localize();
		}

		private void Reset()
		{
			//Setup current category radio button
			currentCategoryRadioButton.Text = ControlTexts.CreateCompilationDialog_currentCategoryRadioButton;

			if (!Project.AllKnowledgeItemsFiltered.Any())
			{
				allRadioButton.Checked = true;
				allRadioButton.Enabled = false;
				currentCategoryRadioButton.Enabled = false;
				currentCategoryIncludingSubcategoriesRadioButton.Enabled = false;
				selectedRadioButton.Enabled = false;
			}
			else
			{
				var selectedKnowledgeItems = MainForm.GetSelectedKnowledgeItems();
				var filteredKnowledgeItems = MainForm.GetFilteredKnowledgeItems();

				//Apply filter set
				if (!MainForm.KnowledgeOrganizerFilterSet.IsEmpty
				    && filteredKnowledgeItems.Any())
				{
					currentCategoryIncludingSubcategoriesRadioButton.Enabled = false;
					currentCategoryRadioButton.Enabled = false;

					filteredRadioButton.Enabled = true;
					filteredRadioButton.Checked = true;
				}

				if (!MainForm.KnowledgeOrganizerFilterSet.IsEmpty &&
				    MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category &&
				    MainForm.KnowledgeOrganizerFilterSet.Filters.Count == 1)
				{
					var selectedCategory = MainForm.GetSelectedKnowledgeOrganizerCategory();
					var knowledgeItems = selectedCategory.GetKnowledgeItemsDeep();
					currentCategoryIncludingSubcategoriesRadioButton.Enabled = selectedCategory.HasChildren && knowledgeItems.Any();

					currentCategoryRadioButton.Enabled = selectedCategory.KnowledgeItems.Any();
					if (currentCategoryRadioButton.Enabled == false || selectedKnowledgeItems.Count == selectedCategory.KnowledgeItems.Count)
					{
						selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
						selectedRadioButton.Enabled = false;

						if (currentCategoryIncludingSubcategoriesRadioButton.Enabled)
							currentCategoryIncludingSubcategoriesRadioButton.Checked = true;
						else if (currentCategoryRadioButton.Enabled)
							currentCategoryRadioButton.Checked = true;
						else
							allRadioButton.Checked = true;
					}

					else
					{
						switch (selectedKnowledgeItems.Count)
						{
							case 0:
								if (currentCategoryIncludingSubcategoriesRadioButton.Enabled)
									currentCategoryIncludingSubcategoriesRadioButton.Checked = true;
								else if (currentCategoryRadioButton.Enabled)
									currentCategoryRadioButton.Checked = true;
								else
									allRadioButton.Checked = true;
								selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
								selectedRadioButton.Enabled = false;
								break;
							case 1:
								if (currentCategoryIncludingSubcategoriesRadioButton.Enabled)
									currentCategoryIncludingSubcategoriesRadioButton.Checked = true;
								else if (currentCategoryRadioButton.Enabled)
									currentCategoryRadioButton.Checked = true;
								else
									allRadioButton.Checked = true;

								if (selectedKnowledgeItems[0].KnowledgeItemType == KnowledgeItemType.Subheading)
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
								else if (selectedKnowledgeItems[0].Reference == null)
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
								else
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;
								break;
							default:
								selectedRadioButton.Checked = true;
								selectedRadioButton.Text =
									string.Format(ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural, selectedKnowledgeItems.Count);
								break;
						}
					}

					filteredRadioButton.Enabled = false;
				}
				else if (!MainForm.KnowledgeOrganizerFilterSet.IsEmpty &&
				         MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory &&
				         MainForm.KnowledgeOrganizerFilterSet.Filters.Count == 1)
				{
					currentCategoryIncludingSubcategoriesRadioButton.Enabled = false;

					currentCategoryRadioButton.Enabled = true;
					currentCategoryRadioButton.Text = ControlTexts.CreateCompilationDialog_currentCategoryRadioButton_NoCategories;

					if (!Project.KnowledgeItemsWithNoCategoryFiltered.Any())
						currentCategoryRadioButton.Enabled = false;

					if (currentCategoryRadioButton.Enabled == false || selectedKnowledgeItems.Count == Project.KnowledgeItemsWithNoCategoryFiltered.Count)
					{
						selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
						selectedRadioButton.Enabled = false;

						if (currentCategoryRadioButton.Enabled)
							currentCategoryRadioButton.Checked = true;
						else
							allRadioButton.Checked = true;
					}

					else
					{
						switch (selectedKnowledgeItems.Count)
						{
							case 0:
								if (currentCategoryRadioButton.Enabled)
									currentCategoryRadioButton.Checked = true;
								else
									allRadioButton.Checked = true;
								selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
								selectedRadioButton.Enabled = false;
								break;
							case 1:
								if (currentCategoryRadioButton.Enabled)
									currentCategoryRadioButton.Checked = true;
								else
									allRadioButton.Checked = true;

								if (selectedKnowledgeItems[0].KnowledgeItemType == KnowledgeItemType.Subheading)
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
								else if (selectedKnowledgeItems[0].Reference == null)
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
								else
									selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;
								break;
							default:
								selectedRadioButton.Checked = true;
								selectedRadioButton.Text =
									string.Format(ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural, selectedKnowledgeItems.Count);
								break;
						}
					}

					filteredRadioButton.Enabled = false;
				}
				else
				{
					currentCategoryIncludingSubcategoriesRadioButton.Enabled = false;
					currentCategoryRadioButton.Enabled = false;

					switch (selectedKnowledgeItems.Count)
					{
						case 0:
							allRadioButton.Checked = true;
							selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedNone;
							selectedRadioButton.Enabled = false;
							break;
						case 1:
							allRadioButton.Checked = true;

							if (selectedKnowledgeItems[0].KnowledgeItemType == KnowledgeItemType.Subheading)
								selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Subheading;
							else if (selectedKnowledgeItems[0].Reference == null)
								selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Thought;
							else
								selectedRadioButton.Text = ControlTexts.CreateCompilationDialog_SelectedRadioButton_Quotation;
							break;
						default:
							selectedRadioButton.Checked = true;
							selectedRadioButton.Text = string.Format(ControlTexts.CreateCompilationDialog_SelectedRadioButton_SelectedPlural,
								selectedKnowledgeItems.Count);
							break;
					}
				}
			}

			//Includes core statement
			includeCoreStatementCheckBox.Checked =
				Program.Settings.Output.Compilation.KnowledgeItemComposition.IsRowVisible(KnowledgeItemPropertyDescriptor.CoreStatement);

			//Include empty categories
			includeEmptyCategoriesCheckBox.Checked = Program.Settings.Output.Compilation.IncludeEmptyCategories;

			//Resample Images in RTF
			resampleImagesInRtfCheckBox.Checked = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;
		}
		#endregion

		#region Events
		private void okButton_Click(object sender, EventArgs e)
		{
			// Store settings
			Program.Settings.Output.Compilation.IncludeEmptyCategories = includeEmptyCategoriesCheckBox.Checked;

			CompilationComposer compilation;
			if (allRadioButton.Checked)
			{
				if (!allRadioButton.Enabled && (Project.AllCategories.Any() == false || Program.Settings.Output.Compilation.IncludeEmptyCategories == false))
				{
					Close();
					return;
				}

				compilation = new CompilationComposer(Project)
				{
					IncludeSubcategories = true,
					IncludeEmptyCategories = Program.Settings.Output.Compilation.IncludeEmptyCategories
				};
			}
			else if (currentCategoryRadioButton.Checked)
			{
				if (!MainForm.KnowledgeOrganizerFilterSet.IsEmpty &&
				    MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category)
					compilation = new CompilationComposer(MainForm.KnowledgeOrganizerFilterSet.Filters[0].Category);
				else
					compilation = new CompilationComposer(Project)
					{
						IncludeKnowledgeItemsWithNoCategoryOnly = true
					};
				compilation.IncludeSubcategories = false;
			}
			else if (currentCategoryIncludingSubcategoriesRadioButton.Checked)
			{
				compilation = new CompilationComposer(MainForm.KnowledgeOrganizerFilterSet.IsEmpty ? null : MainForm.KnowledgeOrganizerFilterSet.Filters[0].Category)
				{
					IncludeSubcategories = true,
					IncludeEmptyCategories = Program.Settings.Output.Compilation.IncludeEmptyCategories
				};
			}
			else if (selectedRadioButton.Checked)
			{
				if (!MainForm.KnowledgeOrganizerFilterSet.IsEmpty &&
				    MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal == KnowledgeItemFilterTypeInternal.Category)
					compilation = new CompilationComposer(MainForm.KnowledgeOrganizerFilterSet.Filters[0].Category);
				else
					compilation = new CompilationComposer(Project)
					{
						IncludeKnowledgeItemsWithNoCategoryOnly = !MainForm.KnowledgeOrganizerFilterSet.IsEmpty &&
						                                          MainForm.KnowledgeOrganizerFilterSet.Filters[0].FilterTypeInternal ==
						                                          KnowledgeItemFilterTypeInternal.KnowledgeItemsWithNoCategory
					};
				compilation.Collection = MainForm.GetSelectedKnowledgeItems();
				compilation.IncludeSubcategories = false;
			}
			else if(filteredRadioButton.Checked)
			{
				compilation = new CompilationComposer(Project)
				{
					HeaderText = MainForm.KnowledgeOrganizerFilterSet.Name,
					Collection = MainForm.GetFilteredKnowledgeItems(),
					IncludeSubcategories = false
				};
			}
			else
			{
				Telemetry.TrackTrace("Unexpected parameters in CreateCompilationDialog", SeverityLevel.Error,
					("Description", "None of the expected RadioButtons is checked."));
				return;
			}

			// Setup composition
			Program.Settings.Output.Compilation.KnowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.CoreStatement].Visible =
				includeCoreStatementCheckBox.Checked;

			compilation.KnowledgeItemComposition = Program.Settings.Output.Compilation.KnowledgeItemComposition.Clone();

			// Set options for rtf printing
			if (_outputOption == OutputOption.Printer)
			{
				compilation.KnowledgeItemComposition.EmbedImage = true;
				compilation.KnowledgeItemComposition.ResampleImage = true;
			}
			else if (_outputOption == OutputOption.File)
			{
				compilation.KnowledgeItemComposition.EmbedImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.EmbedImage;
				compilation.KnowledgeItemComposition.ResampleImage = Program.Settings.PublicationAssistant.KnowledgeItemComposition.ResampleImage;
			}

			using (OutputHelper outputHelper = new OutputHelper(this, compilation))
				outputHelper.Output(_outputOption);
		}

		/// <summary>
		/// Shows the help and resets the dialog when it is loaded
		/// </summary>
		/// <param name="e">The <see cref="EventArgs"/> for the event</param>
		protected override void OnLoad(EventArgs e)
		{
			helpBox.ShowHelp(HelpContext.CreateCompilationGeneral);
			Reset();
			base.OnLoad(e);
		}
		#endregion

		#region Fields

		private OutputOption _outputOption;

		#endregion

		#region Methods

		#region Designer
		[System.CodeDom.Compiler.GeneratedCode("Windows Forms Designer", "2010")]
		private void InitializeComponent()
		{
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.resampleImagesInRtfCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeEmptyCategoriesCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeCoreStatementCheckBox = new ZenlaNia.Controls.CheckBox();
			this.includeItemsRadioButtonPanel = new System.Windows.Forms.Panel();
			this.filteredRadioButton = new ZenlaNia.Controls.RadioButton();
			this.allRadioButton = new ZenlaNia.Controls.RadioButton();
			this.currentCategoryIncludingSubcategoriesRadioButton = new ZenlaNia.Controls.RadioButton();
			this.selectedRadioButton = new ZenlaNia.Controls.RadioButton();
			this.currentCategoryRadioButton = new ZenlaNia.Controls.RadioButton();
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
			//redrawPanel
			//
			this.redrawPanel.Controls.Add(this.resampleImagesInRtfCheckBox);
			this.redrawPanel.Controls.Add(this.includeEmptyCategoriesCheckBox);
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
			this.redrawPanel.Size = new System.Drawing.Size(554, 364);
			this.redrawPanel.TabIndex = 0;
			//
			//resampleImagesInRtfCheckBox
			//
			this.resampleImagesInRtfCheckBox.AutoSize = true;
			this.resampleImagesInRtfCheckBox.Location = new System.Drawing.Point(30, 244);
			this.resampleImagesInRtfCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.resampleImagesInRtfCheckBox.Name = "resampleImagesInRtfCheckBox";
			this.resampleImagesInRtfCheckBox.Size = new System.Drawing.Size(202, 19);
			this.resampleImagesInRtfCheckBox.TabIndex = 8;
			this.resampleImagesInRtfCheckBox.Text = "Auflösung von Bildern reduzieren";
			this.resampleImagesInRtfCheckBox.Visible = false;
			//
			//includeEmptyCategoriesCheckBox
			//
			this.includeEmptyCategoriesCheckBox.AutoSize = true;
			this.includeEmptyCategoriesCheckBox.Location = new System.Drawing.Point(30, 225);
			this.includeEmptyCategoriesCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.includeEmptyCategoriesCheckBox.Name = "includeEmptyCategoriesCheckBox";
			this.includeEmptyCategoriesCheckBox.Size = new System.Drawing.Size(276, 19);
			this.includeEmptyCategoriesCheckBox.TabIndex = 5;
			this.includeEmptyCategoriesCheckBox.Text = "Kategorien ohne Wissenselemente einschließen";
			//
			//includeCoreStatementCheckBox
			//
			this.includeCoreStatementCheckBox.AutoSize = true;
			this.includeCoreStatementCheckBox.Location = new System.Drawing.Point(30, 206);
			this.includeCoreStatementCheckBox.Margin = new System.Windows.Forms.Padding(0);
			this.includeCoreStatementCheckBox.Name = "includeCoreStatementCheckBox";
			this.includeCoreStatementCheckBox.Size = new System.Drawing.Size(344, 19);
			this.includeCoreStatementCheckBox.TabIndex = 4;
			this.includeCoreStatementCheckBox.Text = "Überschrift (Kernaussage) der Wissenselemente einschließen";
			//
			//includeItemsRadioButtonPanel
			//
			this.includeItemsRadioButtonPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left |
			                                           System.Windows.Forms.AnchorStyles.Right;
			this.includeItemsRadioButtonPanel.Controls.Add(this.filteredRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.allRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.currentCategoryIncludingSubcategoriesRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.selectedRadioButton);
			this.includeItemsRadioButtonPanel.Controls.Add(this.currentCategoryRadioButton);
			this.includeItemsRadioButtonPanel.Location = new System.Drawing.Point(30, 31);
			this.includeItemsRadioButtonPanel.Name = "includeItemsRadioButtonPanel";
			this.includeItemsRadioButtonPanel.Size = new System.Drawing.Size(524, 100);
			this.includeItemsRadioButtonPanel.TabIndex = 1;
			//
			//filteredRadioButton
			//
			this.filteredRadioButton.AutoSize = true;
			this.filteredRadioButton.Enabled = false;
			this.filteredRadioButton.Location = new System.Drawing.Point(0, 57);
			this.filteredRadioButton.Name = "filteredRadioButton";
			this.filteredRadioButton.Size = new System.Drawing.Size(255, 19);
			this.filteredRadioButton.TabIndex = 3;
			this.filteredRadioButton.TabStop = true;
			this.filteredRadioButton.Text = "Die Wissenselemente der aktuellen Auswahl";
			//
			//allRadioButton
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
			//currentCategoryIncludingSubcategoriesRadioButton
			//
			this.currentCategoryIncludingSubcategoriesRadioButton.AutoSize = true;
			this.currentCategoryIncludingSubcategoriesRadioButton.Location = new System.Drawing.Point(0, 19);
			this.currentCategoryIncludingSubcategoriesRadioButton.Name = "currentCategoryIncludingSubcategoriesRadioButton";
			this.currentCategoryIncludingSubcategoriesRadioButton.Size = new System.Drawing.Size(368, 19);
			this.currentCategoryIncludingSubcategoriesRadioButton.TabIndex = 1;
			this.currentCategoryIncludingSubcategoriesRadioButton.TabStop = true;
			this.currentCategoryIncludingSubcategoriesRadioButton.Text = "Die Wissenselemente der aktuellen Kategorie (mit Subkategorien)";
			//
			//selectedRadioButton
			//
			this.selectedRadioButton.AutoSize = true;
			this.selectedRadioButton.Location = new System.Drawing.Point(0, 76);
			this.selectedRadioButton.Name = "selectedRadioButton";
			this.selectedRadioButton.Size = new System.Drawing.Size(227, 19);
			this.selectedRadioButton.TabIndex = 4;
			this.selectedRadioButton.TabStop = true;
			this.selectedRadioButton.Text = "Nur die 4 markierten Wissenselemente";
			//
			//currentCategoryRadioButton
			//
			this.currentCategoryRadioButton.AutoSize = true;
			this.currentCategoryRadioButton.Location = new System.Drawing.Point(0, 38);
			this.currentCategoryRadioButton.Name = "currentCategoryRadioButton";
			this.currentCategoryRadioButton.Size = new System.Drawing.Size(260, 19);
			this.currentCategoryRadioButton.TabIndex = 2;
			this.currentCategoryRadioButton.TabStop = true;
			this.currentCategoryRadioButton.Text = "Die Wissenselemente der aktuellen Kategorie";
			//
			//compositionTitleLabel
			//
			this.compositionTitleLabel.Location = new System.Drawing.Point(0, 175);
			this.compositionTitleLabel.Name = "compositionTitleLabel";
			this.compositionTitleLabel.Size = new System.Drawing.Size(240, 21);
			this.compositionTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.compositionTitleLabel.TabIndex = 2;
			this.compositionTitleLabel.Text = "Wie soll das Skript gestaltet sein?";
			//
			//includeItemsTitleLabel
			//
			this.includeItemsTitleLabel.Location = new System.Drawing.Point(0, 0);
			this.includeItemsTitleLabel.Name = "includeItemsTitleLabel";
			this.includeItemsTitleLabel.Size = new System.Drawing.Size(216, 21);
			this.includeItemsTitleLabel.Style = ZenlaNia.Controls.LabelStyle.Title;
			this.includeItemsTitleLabel.TabIndex = 0;
			this.includeItemsTitleLabel.Text = "Was soll das Skript enthalten?";
			//
			//label1
			//
			this.label1.Location = new System.Drawing.Point(7, 10);
			this.label1.Margin = new System.Windows.Forms.Padding(10, 10, 0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(0, 15);
			this.label1.TabIndex = 1;
			//
			//okButton
			//
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(379, 341);
			this.okButton.Margin = new System.Windows.Forms.Padding(0);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(85, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			//
			//cancelledButton
			//
			this.cancelledButton.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelledButton.Location = new System.Drawing.Point(469, 341);
			this.cancelledButton.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
			this.cancelledButton.Name = "cancelledButton";
			this.cancelledButton.Size = new System.Drawing.Size(85, 23);
			this.cancelledButton.TabIndex = 6;
			this.cancelledButton.Text = "Cancel";
			//
			//mainProgressBar
			//
			this.mainProgressBar.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
			                                                                      | System.Windows.Forms.AnchorStyles.Right)));
			this.mainProgressBar.Location = new System.Drawing.Point(0, 344);
			this.mainProgressBar.Margin = new System.Windows.Forms.Padding(0, 20, 20, 0);
			this.mainProgressBar.Name = "mainProgressBar";
			this.mainProgressBar.Size = new System.Drawing.Size(359, 15);
			this.mainProgressBar.TabIndex = 7;
			this.mainProgressBar.Visible = false;
			//
			//helpBox
			//
			this.helpBox.Dock = System.Windows.Forms.DockStyle.Right;
			this.helpBox.Location = new System.Drawing.Point(594, 0);
			this.helpBox.Name = "helpBox";
			this.helpBox.Size = new System.Drawing.Size(200, 394);
			this.helpBox.TabIndex = 1;
			//
			//paddingPanel
			//
			this.paddingPanel.Controls.Add(this.redrawPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(20, 20, 20, 10);
			this.paddingPanel.Size = new System.Drawing.Size(594, 394);
			this.paddingPanel.TabIndex = 0;
			//
			//CreateCompilationDialog
			//
			this.AcceptButton = okButton;
			this.CancelButton = cancelledButton;
			this.helpBox.SetCitaviHelpProvider_HelpContext(this, ZenlaNia.Citavi.HelpContext.CreateCompilationGeneral);
			this.ClientSize = new System.Drawing.Size(794, 394);
			this.Controls.Add(this.paddingPanel);
			this.Controls.Add(this.helpBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CreateCompilationDialog";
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

		private System.Windows.Forms.Panel redrawPanel;
		private ZenlaNia.Controls.Button okButton;
		private ZenlaNia.Controls.Button cancelledButton;
		private ZenlaNia.Controls.CheckBox resampleImagesInRtfCheckBox;
		private ZenlaNia.Controls.RadioButton allRadioButton;
		private ZenlaNia.Controls.RadioButton currentCategoryIncludingSubcategoriesRadioButton;
		private ZenlaNia.Controls.Label label1;
		private System.Windows.Forms.ProgressBar mainProgressBar;
		private ZenlaNia.Controls.Label includeItemsTitleLabel;
		private ZenlaNia.Controls.Label compositionTitleLabel;
		private ZenlaNia.Controls.RadioButton currentCategoryRadioButton;
		private ZenlaNia.Controls.RadioButton selectedRadioButton;
		private CitaviHelpBox helpBox;
		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel includeItemsRadioButtonPanel;
		private ZenlaNia.Controls.CheckBox includeCoreStatementCheckBox;
		private ZenlaNia.Controls.CheckBox includeEmptyCategoriesCheckBox;
		private ZenlaNia.Controls.RadioButton filteredRadioButton;
		#endregion

		#endregion
	}
}

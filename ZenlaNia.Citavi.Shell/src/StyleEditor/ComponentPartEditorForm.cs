/*
 * Shows a dialog that edits one ComponentPart through an embedded editor control, inside a
 * BeginEdit/EndEdit/CancelEdit bracket on that part. The internal constructor stores the style
 * editor, the part and the starting reference type, and OnLoad opens the edit and passes all three
 * to the editor control. Toolbar commands send cut, copy, paste and delete to the focused text
 * editor, or send delete to the editor's own element-deletion handler; UpdateToolbars enables the
 * tools by the same type tests. Apply commits and then reopens the edit so the style editor's
 * preview refreshes while the dialog stays open, OK commits and closes, and Cancel reverts.
 */
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using ZenlaNia.ApplicationInsights;
using System.Windows.Forms;
using System.Threading;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using ZenlaNia.Citavi.Citations;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	internal partial class ComponentPartEditorForm : FormBase
	{
		#region Fields

		/// <summary>
		/// Set only by the internal constructor; OnLoad calls BeginEdit on it, so the form must be
		/// built with a part before it is shown.
		/// </summary>
		private ComponentPart _componentPart;
		private ReferenceType _initialReferenceType;
		private StyleEditorControl _styleEditor;

		#endregion

		#region Event Overrides

		/// <summary>
		/// Rebuilds the language list each time the ToolsLanguage popup opens, with tool events
		/// switched off so clearing, adding and selecting items raise none.
		/// </summary>
		protected override void OnBeforeToolDropDown(BeforeToolDropdownEventArgs e)
		{
			var tool = e.Tool as PopupMenuTool;
			try
			{
				switch(e.Tool.Key)
				{
					case "ToolsLanguage":
						try
						{
							toolbarsManager.BeginUpdate();
							toolbarsManager.EventManager.AllEventsEnabled = false;
							// The designer gives the ToolsLanguage popup a single child, the
							// UICultures list tool, so index 0 is that list.
							var uiCulturesTool = (ListTool)tool.Tools[0];

							uiCulturesTool.ListToolItems.Clear();
							foreach(var culture in CitaviEngine.InstalledUICultures)
								uiCulturesTool.ListToolItems.Add(culture.Name, culture.NativeName.ToInitialUpper());

							//Select current UI culture
							var current = Program.Engine.Settings.General.UICulture.Name;
							// Matching falls back in steps: for a UI culture named "es-GA" the
							// full name is tried first, then "es", then "en".
							var languageToolItem = uiCulturesTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(current));
							if(languageToolItem is null)
							{
								//Try to find a culture specifc culture (e.g. es (for spain) instead of es-GA (spain galicia)
								current = Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName;
								languageToolItem = uiCulturesTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(current));
								if(languageToolItem is null)
								{
									//use english as default if nothing found
									current = "en";
									languageToolItem = uiCulturesTool.ListToolItems.Cast<ListToolItem>().FirstOrDefault(item => item.Key.Equals(current));
								}
							}
							// If none of the three keys is listed, the existing selection is left
							// as it is.
							if(!(languageToolItem is null))
								uiCulturesTool.SelectedItemIndex = languageToolItem.Index;
						}
						finally
						{
							// Runs even when building the list throws, so events are never left
							// off; the outer catch then logs the exception and the base handler
							// still runs.
							toolbarsManager.EventManager.AllEventsEnabled = true;
							toolbarsManager.EndUpdate();
						}
						break;
				}
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			base.OnBeforeToolDropDown(e);
		}
		protected override void OnLoad(EventArgs e)
		{
			// The XML export tool is shown only when the GarretraInternal command-line flag is
			// set.
			toolbarsManager.Tools["SaveAsXml"].SharedProps.Visible = CommandLineArgs.GarretraInternal;

			NativeMethods.DisableCloseButton(Handle, true);

			Icon = Properties.Resources.CitaviProgramIcon;

			// Opens the edit before the editor control is filled; Cancel closes it with
			// CancelEdit, while OK and Apply close it with EndEdit.
			_componentPart.BeginEdit();

			ApplyScaling();

			mainComponentPartEditor.RefreshInternal(_styleEditor, _componentPart, _initialReferenceType);
			base.OnLoad(e);
		}

		#endregion

		#region Constructors

		public ComponentPartEditorForm()
		{
			InitializeComponent();
		}
		internal ComponentPartEditorForm(StyleEditorControl styleEditor, ComponentPart componentPart, ReferenceType initialReferenceType)
			: this()
		{
			_styleEditor = styleEditor;
			_componentPart = componentPart;
			_initialReferenceType = initialReferenceType;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Returns German only when the engine's UI language has the two-letter code "de", ignoring
		/// case, so "de-AT" gives "de" and "fr-FR" gives "en". It also returns English at design
		/// time or when there is no engine.
		/// </summary>
		private CultureInfo UICulture
		{
			get
			{
				if(!ZenlaNia.Environment.DesignTime)
				{
					//ZenlaNia.Citavi.Shell.Program.Engine can be null, during testing in the editor
					if(Program.Engine is null)
						return CultureInfo.GetCultureInfo("en");
					else if(String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
					{
						return CultureInfo.GetCultureInfo("de");
					}
					else
					{
						return CultureInfo.GetCultureInfo("en");
					}
				}
				else
					return CultureInfo.GetCultureInfo("en");
			}
		}

		#endregion

		#region Protected Methods

		/// <summary>
		/// Ignores the requested scheme and always applies the blue one.
		/// </summary>
		protected override void ChangeColorScheme(ColorScheme colorScheme)
		{
			base.ChangeColorScheme(ColorSchemes.Blue);
		}
		public override void Localize()
		{
			var culture = this.UICulture;
			LocalizationSupport.LocalizeControls(this, culture, okButton, cancelledButton);
			acceptButton.Text = ZenlaNia.Resources.StyleEditor.ComponentPartEditorForm_acceptButton;
			mainComponentPartEditor.Localize();
			base.Localize(culture);
		}
		/// <summary>
		/// Builds a title such as "Sub: Name - Main", or "Sub - Main" when the part has no specific
		/// name for the active reference type. If the form's own title resource is missing, the
		/// title becomes ProductName and a trace is logged; borderless forms are left untouched.
		/// </summary>
		public override void LocalizeFormText()
		{
			if(FormBorderStyle == FormBorderStyle.None)
				return;

			var mainTitle = ResourceHelper.GetFormText("StyleEditorForm");
			if(string.IsNullOrEmpty(mainTitle))
			{
				mainTitle = this.ProductName;
			}

			var subTitle = ResourceHelper.GetFormText(this.Name);
			if(string.IsNullOrEmpty(subTitle))
			{
				Telemetry.TrackTrace("FormText resource missing", SeverityLevel.Information,
					("Description", "No entry found in resources for form. The form's text is set to the ProductName property."),
					("Form", Name)
				);
				this.Text = this.ProductName;
			}
			else
			{
				string specName = string.Empty;
				if(mainComponentPartEditor != null && mainComponentPartEditor.ComponentPart != null)
				{
					specName = mainComponentPartEditor.ComponentPart.GetSpecificName(mainComponentPartEditor.ActiveReferenceType);
				}

				if(string.IsNullOrEmpty(specName))
				{
					this.Text = subTitle + " - " + mainTitle;
				}
				else
				{
					this.Text = subTitle + ": " + specName + " - " + mainTitle;
				}
			}
		}
		/// <summary>
		/// The clipboard cases return right after acting, which skips the base call. When no
		/// matching control is focused they break, and the key goes on to the base handler.
		/// </summary>
		protected override void PerformCommand(string key, ToolBase tool, ListToolItem listToolItem, object tag)
		{
			try
			{
				switch(key)
				{
					case "Copy":
						var copyAdapter = this.GetActiveControlResolved() as ITextEditor;
						if(copyAdapter != null)
						{
							copyAdapter.Copy();
							return;
						}
						break;
					case "Cut":
						var cutAdapter = this.GetActiveControlResolved() as ITextEditor;
						if(cutAdapter != null)
						{
							cutAdapter.Cut();
							return;
						}
						break;
					case "Delete":
						var control = this.GetActiveControlResolved();
						var textAdapter = control as ITextEditor;
						if(textAdapter != null)
						{
							textAdapter.Delete();
							return;
						}
						else
						{
							var elementControl = control as ElementControl;
							// The element passed is the editor's ActiveElementControl, not the
							// resolved control found here.
							if(elementControl != null)
							{
								// Hier wird jetzt nicht mehr versucht, die Löschung einfach an das Control weiterzuleiten, 
								// sondern den eigenen Handler zu benutzen
								this.mainComponentPartEditor.RequestDelete(this.mainComponentPartEditor.ActiveElementControl);
								return;
							}
						}
						break;
					case "Paste":
						Control activeControl = this.GetActiveControlResolved();
						var pasteAdapter = activeControl as ITextEditor;
						if(pasteAdapter != null)
						{
							pasteAdapter.Paste();
							return;
						}
						break;
					case "SaveAsXml":
						// Runs the Apply handler first, so the current edits are committed and the
						// edit is reopened before the part is saved.
						this.acceptButton_Click(null, EventArgs.Empty);
						StyleEditorForm.SaveUpdateableCitationStyleElement(this.mainComponentPartEditor.ComponentPart);
						break;
					case "UICultures":
						// A click without a list item does nothing and skips the base call.
						if(listToolItem is null)
							return;
						try
						{
							Cursor = Cursors.WaitCursor;
							var newCulture = System.Globalization.CultureInfo.GetCultureInfo(listToolItem.Key);
							Program.Engine.Settings.General.UICulture = newCulture;
							Telemetry.TrackTrace("ChangeUILanguage", SeverityLevel.Information,
								("CurrentUI ISO language name", System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
							);
						}
						catch(Exception ex)
						{
							// A failed culture change is logged; the wait cursor is still reset
							// and the base handler still runs.
							Telemetry.TrackException(ex, SeverityLevel.Error);
						}
						finally
						{
							Cursor = Cursors.Default;
						}
						break;
					default:
						// Any other key is passed to HandlePerformCommandException with no
						// exception, and the base handler is still called afterwards.
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}
				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch(Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}
		/// <summary>
		/// OK is enabled only while the part holds at least one element; any exception is logged
		/// and the base update still runs.
		/// </summary>
		protected override void UpdateGui()
		{
			try
			{
				okButton.Enabled = this.mainComponentPartEditor.ComponentPart.Elements.Any();
				mainComponentPartEditor.UpdateGui();
			}
			catch(Exception ex)
			{
				Telemetry.TrackException(ex);
			}
			base.UpdateGui();
		}
		/// <summary>
		/// Delete is also enabled for an element control, which matches the routing in
		/// PerformCommand.
		/// </summary>
		protected override void UpdateToolbars()
		{
			Control activeControl = this.GetActiveControlResolved();
			bool textEditorActive = activeControl is ITextEditor;
			bool elementControlActive = activeControl is ElementControl;
			toolbarsManager.Tools["Cut"].SharedProps.Enabled = textEditorActive;
			toolbarsManager.Tools["Copy"].SharedProps.Enabled = textEditorActive;
			toolbarsManager.Tools["Paste"].SharedProps.Enabled = textEditorActive;
			toolbarsManager.Tools["Delete"].SharedProps.Enabled = textEditorActive | elementControlActive;
			base.UpdateToolbars();
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Reverts every change made since the last BeginEdit, from OnLoad or from the latest
		/// Apply, and then closes with Cancel.
		/// </summary>
		private void cancelledButton_Click(object sender, EventArgs e)
		{
			this.mainComponentPartEditor.ComponentPart.CancelEdit();
			DialogResult = DialogResult.Cancel;
		}
		private void okButton_Click(object sender, EventArgs e)
		{
			// A part with a version gets a new id and loses its version before it is accepted,
			// unless the GarretraInternal flag is set.
			if(this.mainComponentPartEditor.ComponentPart.Version != null && !CommandLineArgs.GarretraInternal)
			{
				this.mainComponentPartEditor.ComponentPart.AssignNewIdAndRemoveVersion();
			}

			this.mainComponentPartEditor.Accept();

			// The check applies only when the part uses a Year field and has no YearResolved
			// field.
			if(Program.Settings.Warnings.YearField)
			{
				DateTimeFieldElement yearElement = null;
				DateTimeFieldElement yearResolvedElement = null;

				// If the part has several Year or YearResolved fields, the last one of each kind
				// is kept.
				foreach(var element in mainComponentPartEditor.ComponentPart.Elements)
				{
					var fieldElement = element as DateTimeFieldElement;
					if(fieldElement != null)
					{
						if(fieldElement.PropertyId == ReferencePropertyId.Year)
						{
							yearElement = fieldElement;
						}
						else if(fieldElement.PropertyId == ReferencePropertyId.YearResolved)
						{
							yearResolvedElement = fieldElement;
						}
					}
				}

				if(yearElement != null && yearResolvedElement == null)
				{
					using(var messageBox = new CitaviMessageBox(this))
					{
						messageBox.ColorScheme = ColorScheme;
						messageBox.Description = Strings.YearFieldWarningDescription;
						messageBox.AddRadioButton(Strings.YearFieldWarning_ReplaceByYearResolved, true);
						messageBox.AddRadioButton(Strings.YearFieldWarning_Ignore);
						messageBox.CancelledButton.Visible = true;
						messageBox.Icon = MessageBoxIcon.Asterisk;

						messageBox.ShowDialog(this);
						// When the message box is cancelled, this returns without setting
						// DialogResult or ending the edit, so the form stays open and Cancel can
						// still revert.
						if(messageBox.DialogResult == DialogResult.OK)
						{
							switch(messageBox.Result)
							{
								// Inserts YearResolved at the Year field's index, copies its
								// formatting and then removes Year, so [A, Year, B] becomes [A,
								// YearResolved, Year, B] and then [A, YearResolved, B].
								case 0:
									int index = mainComponentPartEditor.ComponentPart.Elements.IndexOf(yearElement);
									yearResolvedElement = (DateTimeFieldElement)mainComponentPartEditor.ComponentPart.Elements.InsertFieldElement(index, ReferencePropertyId.YearResolved);
									yearResolvedElement.FontStyle = yearElement.FontStyle;
									yearResolvedElement.Format = yearElement.Format;
									yearResolvedElement.InPrintReplacement.FontStyle = yearElement.InPrintReplacement.FontStyle;
									yearResolvedElement.InPrintReplacement.Text = yearElement.InPrintReplacement.Text;
									yearResolvedElement.ReplaceInPrintPlaceholder = yearElement.ReplaceInPrintPlaceholder;
									yearResolvedElement.Required = yearElement.Required;
									yearResolvedElement.UseFormat = yearElement.UseFormat;
									mainComponentPartEditor.ComponentPart.Elements.Remove(yearElement);
									break;
								// Keeps the Year field unchanged and goes on to close the dialog.
								case 1:
									break;
							}
						}
						else
						{
							return;
						}
					}
				}
			}
			// Reached only when no warning was needed or the message box was confirmed with OK.
			this.mainComponentPartEditor.ComponentPart.EndEdit();
			DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Pushes the editor's state into the part, commits it, and refreshes the style editor's
		/// preview and property panel.
		/// </summary>
		private void acceptButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.mainComponentPartEditor.Accept();
				this.mainComponentPartEditor.ComponentPart.EndEdit();
				this.mainComponentPartEditor.StyleEditor.RefreshPreview(mainComponentPartEditor.ComponentPart);
				this.mainComponentPartEditor.StyleEditor.RefreshPropertyPanel();
			}
			finally
			{
				// Reopens the edit even if a step above throws, so a later OK or Cancel always
				// finds an open edit.
				mainComponentPartEditor.ComponentPart.BeginEdit();
			}
		}

		#endregion
	}
}

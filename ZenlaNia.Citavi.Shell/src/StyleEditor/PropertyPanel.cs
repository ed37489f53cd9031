using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	/// <summary>
	/// The style editor's property grid: it holds one property editor control for each kind of
	/// object the editor that owns it can select, and shows the one that accepts the selected
	/// object.
	/// </summary>
	internal class PropertyPanel : Panel
	{
		#region Fields

		Control _editorParent;
		object _selectedObject;

		#endregion

		#region Properties

		/// <summary>
		/// The StyleEditorControl or ComponentPartEditorControl the panel belongs to. Setting it
		/// the first time creates that editor's property editor controls.
		/// </summary>
		internal Control EditorParent
		{
			get { return _editorParent; }
			set
			{
				if (value == null || value == _editorParent) return;
				_editorParent = value;

				SuspendLayout();
				try
				{
					foreach (var control in Controls.OfType<Control>().ToList())
					{
						Controls.Remove(control);
						control.Dispose();
					}
					foreach (var editor in CreateEditors(value))
					{
						var control = (Control)editor;
						control.Visible = false;
						Controls.Add(control);
					}
				}
				finally
				{
					ResumeLayout();
				}
				_selectedObject = null;
				SelectedEditor = null;
			}
		}

		internal IPropertyEditorControl SelectedEditor { get; private set; }

		/// <summary>
		/// The object whose properties are edited; the first editor that accepts it is shown, all
		/// others are hidden.
		/// </summary>
		internal object SelectedObject
		{
			get { return _selectedObject; }
			set
			{
				_selectedObject = value;
				SelectedEditor = null;

				SuspendLayout();
				try
				{
					foreach (IPropertyEditorControl editor in Controls)
					{
						if (SelectedEditor == null && value != null && editor.AcceptsObject(value))
						{
							SelectedEditor = editor;
							editor.SelectedObject = value;
							editor.Visible = true;
						}
						else
						{
							editor.Visible = false;
						}
					}
				}
				finally
				{
					ResumeLayout();
				}
			}
		}

		#endregion

		#region Methods

		static IEnumerable<IPropertyEditorControl> CreateEditors(Control editorParent)
		{
			if (editorParent is StyleEditorControl styleEditorControl)
			{
				yield return new CitationStylePropertyEditorControl(styleEditorControl);
				yield return new TemplatePropertyEditorControl(styleEditorControl);
				yield return new ComponentPartPropertyEditorControl2(styleEditorControl);
				yield return new PreviewPropertyEditorControl(styleEditorControl);
			}
			else if (editorParent is ComponentPartEditorControl componentPartEditorControl)
			{
				yield return new ComponentPartPropertyEditorControl(componentPartEditorControl);
				yield return new LiteralElementPropertyEditorControl(componentPartEditorControl);
				yield return new DateTimeFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new ElectronicAddressFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new LocationsFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new NumericFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new PageRangeFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new PersonFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new IndexInBibliographyFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new PeriodicalFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new PlaceOfPublicationFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new SeriesTitleFieldElementPropertyEditorControl(componentPartEditorControl);
				yield return new TextFieldElementPropertyEditorControl(componentPartEditorControl);
			}
		}

		internal void ChangeColorScheme(ColorScheme colorScheme)
		{
			BackColor = colorScheme.Middle;
			foreach (IPropertyEditorControl editor in Controls)
			{
				editor.ChangeColorScheme(colorScheme);
			}
		}

		/// <summary>
		/// Shows the current values of the selected object again, e.g. after the template's
		/// conditions or the component part's fields changed.
		/// </summary>
		internal void RefreshDynamicFields()
		{
			SelectedEditor?.UpdateGui();
		}

		#endregion
	}
}

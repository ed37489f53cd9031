/*
 * Lays out one row of a reference navigation list, stacking up to three display fields for a
 * Reference: its BibTeX key, its citation key and the reference text. The properties create
 * panels, labels and read-only editors lazily on first access and place them in ContentPanel.
 * Refresh stores the refresh flags and resets a running vertical offset. It then calls the three
 * per-field helpers in the order the repeater's FieldOrder selects; each helper places its panel
 * at the offset and advances it. The final offset becomes the row's content height.
 */
using System.Drawing;
using System.Windows.Forms;

using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Citations;

using Label = ZenlaNia.Controls.Label;

namespace ZenlaNia.Citavi.Shell.Controls.SmartRepeaters
{
	internal class ReferenceNavigationSmartRepeaterRow : SmartRepeaterRowWithControls<Reference>
	{
		#region Properties

		/// <summary>
		/// Running top offset for the next field panel during Refresh. Each refresh helper places
		/// its panel here and then moves the offset to that panel's bottom.
		/// </summary>
		private int _y;
		/// <summary>
		/// Flags of the current Refresh call, kept so the helpers can tell whether ReloadData was
		/// requested.
		/// </summary>
		private SmartRepeaterRefresh _action;
		private Label _bibTeXKeyLabel;
		private TextEditor _bibTeXKeyEditor;
		private Panel _bibTeXKeyPanel;
		private Label _citationKeyLabel;
		private TextEditor _citationKeyEditor;
		private Panel _citationKeyPanel;
		private TextEditor _referenceEditor;
		private Panel _referencePanel;

		/// <summary>
		/// Created on first access inside BibTeXKeyPanel, which is itself created if needed.
		/// RefreshBibTeXKey reads the backing field to tell whether this has happened yet.
		/// </summary>
		public Label BibTeXKeyLabel
		{
			get
			{
				if (_bibTeXKeyLabel == null)
					_bibTeXKeyLabel = CreateLabel(BibTeXKeyPanel, "bibTeXKeyLabel");

				return _bibTeXKeyLabel;
			}
		}

		public TextEditor BibTeXKeyEditor
		{
			get
			{
				if (_bibTeXKeyEditor == null)
					_bibTeXKeyEditor = CreateTextEditor(BibTeXKeyPanel);

				return _bibTeXKeyEditor;
			}
		}

		public Panel BibTeXKeyPanel
		{
			get
			{
				if (_bibTeXKeyPanel == null)
					_bibTeXKeyPanel = CreatePanel();

				return _bibTeXKeyPanel;
			}
		}

		public Label CitationKeyLabel
		{
			get
			{
				if (_citationKeyLabel == null) _citationKeyLabel = CreateLabel(CitationKeyPanel, "citationKeyLabel"); return _citationKeyLabel;
			}
		}

		public TextEditor CitationKeyEditor
		{
			get
			{
				if (_citationKeyEditor == null)
					_citationKeyEditor = CreateTextEditor(CitationKeyPanel);

				return _citationKeyEditor;
			}
		}

		public Panel CitationKeyPanel
		{
			get
			{
				if (_citationKeyPanel == null) _citationKeyPanel = CreatePanel(); return _citationKeyPanel;
			}
		}

		public TextEditor ReferenceEditor
		{
			get
			{
				if (_referenceEditor == null)
				{
					_referenceEditor = CreateTextEditor(ReferencePanel);
				}

				return _referenceEditor;
			}
		}

		public Panel ReferencePanel
		{
			get
			{
				if (_referencePanel == null)
					_referencePanel = CreatePanel();

				return _referencePanel;
			}
		}

		/// <summary>
		/// Casts the base repeater to the navigation repeater so the row can read its Show flags,
		/// ShowShortTitle and FieldOrder.
		/// </summary>
		public new NavigationReferenceSmartRepeater SmartRepeater => (NavigationReferenceSmartRepeater)base.SmartRepeater;

		#endregion

		#region Used by other methods

		#region CreateLabel

		private Label CreateLabel(Panel parentPanel, string name)
		{
			return CreateLabel(parentPanel, name, true);
		}

		/// <summary>
		/// The label gets a 95 by 21 base size scaled for the display and is localized through
		/// LocalizationSupport when asked. It is added to the given panel, or to ContentPanel when
		/// the panel is null.
		/// </summary>
		private Label CreateLabel(Panel parentPanel, string name, bool localize)
		{
			var label = new Label
			{
				Location = new Point(0, 0),
				Name = name,
				Size = new Size(95.ScaleX(), 21.ScaleY())
			};

			if (localize)
				LocalizationSupport.LocalizeControls(this, label);

			if (parentPanel == null)
				ContentPanel.Controls.Add(label);
			else
				parentPanel.Controls.Add(label);

			ObserveControl(label, true);

			return label;
		}

		#endregion

		#region CreatePanel

		/// <summary>
		/// Every panel is added straight to ContentPanel at the origin; Refresh later moves it to
		/// its place in the stack.
		/// </summary>
		private Panel CreatePanel()
		{
			var panel = new Panel { Location = new Point(0, 0) };
			ContentPanel.Controls.Add(panel);

			ObserveControl(panel, true);

			return panel;
		}

		#endregion

		#region CreateTextEditor

		/// <summary>
		/// The editor is display-only: read-only, with no cut, paste, context menu or tab stop.
		/// Auto height makes its Bottom follow its content, and that value drives the panel height.
		/// </summary>
		private TextEditor CreateTextEditor(Panel parentPanel)
		{
			var textEditor = new TextEditor
			{
				AllowContextMenu = false,
				AllowCut = false,
				AllowPaste = false,
				AmbientBackColor = true,
				AutoHeight = true,
				BorderStyle = ZenlaNia.Controls.BorderStyle.None,
				Location = new Point(0, 0),
				Multiline = true,
				ReadOnly = true,
				SelectionMode = ZenlaNia.Controls.SelectionMode.OnFocus,
				TabStop = false
			};

			ObserveControl(textEditor, true);

			if (parentPanel == null)
				ContentPanel.Controls.Add(textEditor);
			else
				parentPanel.Controls.Add(textEditor);

			return textEditor;
		}

		#endregion

		#endregion

		#region ISmartRepeaterRow Member

		/// <summary>
		/// Uses the backing fields rather than the properties, so asking for a context never
		/// creates controls. The panel, label or editor of a field maps to that field's property
		/// descriptor; any other control goes to the base class.
		/// </summary>
		public override ISmartRepeaterRowControlContext<Reference> GetControlContext(Control control)
		{
			if (control == null) return null;

			if (control == _referenceEditor || control == _referencePanel)
			{
				return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.FullName);
			}
			else if (control == _bibTeXKeyEditor || control == _bibTeXKeyLabel || control == _bibTeXKeyPanel)
			{
				return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.BibTeXKey);
			}
			else if (control == _citationKeyEditor || control == _citationKeyLabel || control == _citationKeyPanel)
			{
				return new ReferenceSmartRepeaterRowControlContext(control, ReferencePropertyDescriptor.CitationKey);
			}

			return base.GetControlContext(control);
		}

		#endregion

		#region Methods

		#region Localize

		/// <summary>
		/// Only labels that already exist are updated; labels not yet created are skipped.
		/// </summary>
		internal override void Localize()
		{
			if (_bibTeXKeyLabel != null)
				LocalizeLabel(_bibTeXKeyLabel, ReferencePropertyDescriptor.BibTeXKey);

			if (_citationKeyLabel != null)
				LocalizeLabel(_citationKeyLabel, ReferencePropertyDescriptor.CitationKey);
		}

		internal override void LocalizeLabel(Label label, PropertyDescriptor<Reference> property)
		{
			label.Text = property.GetNameLocalized() + ":";
		}

		#endregion

		#region Refresh

		internal override void Refresh(SmartRepeaterRefresh action)
		{
			// With no reference bound, nothing is laid out and the content height keeps its
			// previous value.
			if (ListItem == null) return;

			StartLayout();
			_y = 0;
			_action = action;

			// Visibility is set even for fields the switch below skips, so a panel hidden by its
			// flag stops showing at its old place.
			if (_bibTeXKeyPanel != null)
				_bibTeXKeyPanel.Visible = this.SmartRepeater.ShowBibTeXKey;

			if (_citationKeyPanel != null)
				_citationKeyPanel.Visible = this.SmartRepeater.ShowCitationKey;

			// Each case is one ordering of the three fields. The reference field is always
			// refreshed; the key fields are refreshed only when their flag is set. For example, in
			// CitationReferenceBibTeX with only the BibTeX key shown, the reference panel starts
			// at y 0 and the BibTeX panel starts at the reference panel's bottom. An unlisted
			// FieldOrder lays out nothing and leaves the height at 0.
			switch (SmartRepeater.FieldOrder)
			{
				case NavigationReferenceSmartRepeaterFieldOrder.BibTeXCitationReference:
					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();

					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();

					RefreshReference();
					break;
				case NavigationReferenceSmartRepeaterFieldOrder.BibTeXReferenceCitation:
					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();

					RefreshReference();

					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();

					break;
				case NavigationReferenceSmartRepeaterFieldOrder.CitationBibTeXReference:
					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();

					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();

					RefreshReference();
					break;
				case NavigationReferenceSmartRepeaterFieldOrder.CitationReferenceBibTeX:
					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();

					RefreshReference();

					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();
					break;
				case NavigationReferenceSmartRepeaterFieldOrder.ReferenceBibTeXCitation:
					RefreshReference();

					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();

					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();
					break;
				case NavigationReferenceSmartRepeaterFieldOrder.ReferenceCitationBibTeX:
					RefreshReference();

					if (this.SmartRepeater.ShowCitationKey)
						RefreshCitationKey();

					if (this.SmartRepeater.ShowBibTeXKey)
						RefreshBibTeXKey();
					break;
			}

			ContentPanel.Height = _y;

			EndLayout();
		}

		private void RefreshBibTeXKey()
		{
			BibTeXKeyPanel.Location = new Point(0, _y);
			BibTeXKeyPanel.Width = ContentPanel.Width;

			// The caption label is created only when both keys are shown. Creating it also shifts
			// the editor to x 110, right of the 95-wide label. This happens only on the pass that
			// first creates the label.
			if (this.SmartRepeater.ShowCitationKey)
			{
				if (_bibTeXKeyLabel == null)
				{
					BibTeXKeyLabel.Visible = true;
					BibTeXKeyEditor.Location = new Point(110, 0);
				}
			}
			else if (_bibTeXKeyEditor == null)
			{
				// When only this key is shown and the editor is new, it is created at x 0 with no
				// label and made visible.
				BibTeXKeyEditor.Visible = true;
			}

			// The editor fills the panel from its left edge onward: with a 400-pixel panel and the
			// editor at 110, the width is 290.
			BibTeXKeyEditor.Width = BibTeXKeyPanel.Width - BibTeXKeyEditor.Left;

			// Text is replaced only when ReloadData is among the flags; a layout-only refresh
			// keeps the current text.
			if ((_action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
			{
				BibTeXKeyEditor.Text = ListItem.BibTeXKey;
			}

			// Panel height follows the editor's bottom, and the next field starts at this panel's
			// bottom.
			BibTeXKeyPanel.Height = BibTeXKeyEditor.Bottom;
			_y = BibTeXKeyPanel.Bottom;
		}

		private void RefreshCitationKey()
		{
			CitationKeyPanel.Location = new Point(0, _y);
			CitationKeyPanel.Width = ContentPanel.Width;

			// Mirrors RefreshBibTeXKey: the caption label and the 110 offset appear only when the
			// BibTeX key is shown too.
			if (this.SmartRepeater.ShowBibTeXKey)
			{
				if (_citationKeyLabel == null)
				{
					CitationKeyLabel.Visible = true;
					CitationKeyEditor.Location = new Point(110, 0);
				}
			}
			else if (_citationKeyEditor == null)
			{
				CitationKeyEditor.Visible = true;
			}

			CitationKeyEditor.Width = CitationKeyPanel.Width - CitationKeyEditor.Left;

			if ((_action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
			{
				CitationKeyEditor.Text = ListItem.CitationKey;
			}

			CitationKeyPanel.Height = CitationKeyEditor.Bottom;
			_y = CitationKeyPanel.Bottom;
		}

		private void RefreshReference()
		{
			ReferencePanel.Location = new Point(0, _y);
			ReferencePanel.Width = ContentPanel.Width;

			if ((_action & SmartRepeaterRefresh.ReloadData) == SmartRepeaterRefresh.ReloadData)
			{
				// With ShowShortTitle, the editor shows the reference's ToString text. Otherwise a
				// preview document for just this reference is composed with simple preview options
				// and set directly on the editor.
				if (SmartRepeater.ShowShortTitle)
				{
					ReferenceEditor.Text = ListItem.ToString();
				}
				else
				{
					ReferenceEditor.SetDocumentTextDirect(CitationManager.ComposePreviewDocument(new[] { ListItem }, PreviewCompositionOptions.CreateSimplePreviewOptions()));
				}
			}

			// The reference field has no label, so its editor spans the full panel width.
			ReferenceEditor.Width = ReferencePanel.Width;
			ReferencePanel.Height = ReferenceEditor.Bottom;
			_y = ReferencePanel.Bottom;
		}

		#endregion

		#endregion

		internal ReferenceNavigationSmartRepeaterRow(NavigationReferenceSmartRepeater smartRepeater) : base(smartRepeater) { }
	}
}

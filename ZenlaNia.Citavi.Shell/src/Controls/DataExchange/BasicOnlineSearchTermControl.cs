/*
 * A Windows Forms user control that pairs a label with a text editor and collects one
 * online-search term for a given search attribute. Setting SearchAttribute to date of publication
 * turns the editor into a read-only drop-down of year ranges. DateOfPublicationSearchTerms expands
 * that choice into one term per year, joined by OR, while SearchTerm returns the free text entered
 * for the other attributes. When ShowDisableText is set, disabling the control swaps the user's
 * text for a grey italic placeholder and keeps the text in _lastSearchText; enabling, entering the
 * field or pressing a key brings it back. A static history for each attribute fills the drop-down
 * through InitHistory and ApplyHistory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
	public class BasicOnlineSearchTermControl : CitaviUserControl
	{
		/// <summary>
		/// Gets or sets a value that indicates whether the control is enabled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Enabled
		{

			get => searchTermTextEditor.Enabled;
			set
			{
				// Only the year drop-down is really disabled at the editor level. It never shows
				// the placeholder.
				if (SearchAttribute == SearchAttributeType.DateOfPublication)
				{
					searchTermTextEditor.Enabled = value;
					return;
				}
				// For the other attributes, the editor's own Enabled is left untouched. Without
				// ShowDisableText the call changes nothing, not even _enabled.
				if (!ShowDisableText)
				{
					return;
				}
				searchTermTextEditor.ForeColor = value ? System.Drawing.Color.Black : KnownColors.FontGray;
				searchTermTextEditor.Font = value ? Environment.DefaultFont : Environment.DefaultFontItalic;
				// The saved text is restored only while the placeholder is showing, so text the
				// user typed is not overwritten.
				if (value && searchTermTextEditor.Text == ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
				{
					searchTermTextEditor.Text = _lastSearchText;
				}
				else if (!value)
				{
					// The text is not saved when the placeholder is already shown, so disabling
					// twice keeps the user's original text.
					if (searchTermTextEditor.Text != ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText) _lastSearchText = searchTermTextEditor.Text;
					if (ShowDisableText) searchTermTextEditor.Text = ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText;
				}
				// UpdateSearchTermText reads _enabled on Leave to decide whether to put the
				// placeholder back.
				_enabled = value;
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether a multiline control is created (for searching).
		/// </summary>
		[DefaultValue(false)]
		public bool Multiline
		{

			get => searchTermTextEditor.Multiline;
			set => searchTermTextEditor.Multiline = value;
		}

		/// <summary>
		/// Gets or sets the search attribute type.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public SearchAttributeType SearchAttribute
		{
			get => _searchAttributeType;
			set
			{
				_searchAttributeType = value;
				// Other attribute values only store the type and leave the editor configured as it
				// was.
				if (_searchAttributeType == SearchAttributeType.DateOfPublication)
				{
					searchTermTextEditor.DropDownStyle = DropDownStyle.DropDownList;
					searchTermTextEditor.SelectionMode = ZenlaNia.Controls.SelectionMode.Setting;
					searchTermTextEditor.ReadOnly = true;

					// The item order is fixed, and DateOfPublicationSearchTerms maps each index to
					// a year count. For a current year Y, index 3 shows "Y-2 - Y". Reordering
					// items here requires changing that mapping.
					var itemList = new ComboBoxHelperCollection();
					itemList.Add(DateOfPublicationType.All, Enums.DateOfPublicationType_AllYears);
					// Labels use DateTime.Now when the attribute is assigned.
					// OnUserSettingsChanged reassigns the attribute, which rebuilds them.
					itemList.Add(DateOfPublicationType.ThisYear, DateTime.Now.Year.ToString());
					itemList.Add(DateOfPublicationType.LastYear, $"{(DateTime.Now.Year - 1).ToString()} - {DateTime.Now.Year}");
					itemList.Add(DateOfPublicationType.LastTwoYears, $"{(DateTime.Now.Year - 2).ToString()} - {DateTime.Now.Year}");
					itemList.Add(DateOfPublicationType.LastFiveYears, $"{(DateTime.Now.Year - 5).ToString()} - {DateTime.Now.Year}");
					itemList.Add(DateOfPublicationType.LastTenYears, $"{(DateTime.Now.Year - 10).ToString()} - {DateTime.Now.Year}");

					searchTermTextEditor.ListItems = itemList;
					// Index 0 ("all years") is the default, and it produces no year terms.
					searchTermTextEditor.SelectedIndex = 0;
				}
			}
		}

		/// <summary>
		/// Gets the search term.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SearchTerm SearchTerm
		{
			get
			{
				// A new term is built on each read. The text is taken as the editor holds it,
				// without trimming.
				var searchTerm = new SearchTerm();
				searchTerm.Operator = SearchTermOperator.None;
				searchTerm.SearchAttributeType = _searchAttributeType;
				searchTerm.Text = searchTermTextEditor.Text;
				return searchTerm;
			}
		}

		/// <summary>
		/// Gets the date of publication search terms.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<SearchTerm> DateOfPublicationSearchTerms
		{
			get
			{
				var searchTerms = new List<SearchTerm>();

				// A disabled year drop-down yields an empty list, the same result as "all years".
				if (!searchTermTextEditor.Enabled)
				{
					return searchTerms;
				}

				// Year
				if (_searchAttributeType == SearchAttributeType.DateOfPublication)
				{
					// A value of -1 means the loop below never runs, so "all years" returns an
					// empty list.
					int yearsAgo;

					if (searchTermTextEditor.SelectedIndex == 0)
					{
						// All years
						yearsAgo = -1;
					}
					else if (searchTermTextEditor.SelectedIndex == 1)
					{
						// This year
						yearsAgo = 0;
					}
					else if (searchTermTextEditor.SelectedIndex == 2)
					{
						// Last year
						yearsAgo = 1;
					}
					else if (searchTermTextEditor.SelectedIndex == 3)
					{
						// Last two years
						yearsAgo = 2;
					}
					else if (searchTermTextEditor.SelectedIndex == 4)
					{
						// Last five years
						yearsAgo = 5;
					}
					else
					{
						// Last ten years
						yearsAgo = 10;
					}

					bool beginGroup = true;
					bool groupCompleted = false;

					// The loop makes yearsAgo + 1 terms, oldest first. For yearsAgo 2 and current
					// year Y, it yields Y-2 (no operator, BeginGroup), then Y-1 OR, then Y OR, and
					// the last term gets EndGroup.
					for (int i = 0; i <= yearsAgo; i++)
					{
						var searchTerm = new SearchTerm();

						if (i == 0)
						{
							searchTerm.Operator = SearchTermOperator.None;

							// A group is opened only when more than one year is produced, so "this
							// year" stays a single ungrouped term.
							if (beginGroup && yearsAgo > 0)
							{
								searchTerm.BeginGroup = true;
								groupCompleted = true;
							}
						}
						else
						{
							searchTerm.Operator = SearchTermOperator.Or;
						}

						// i counts up from the oldest year. With yearsAgo 5 and i 0, the text is
						// Y-5.
						searchTerm.Text = (DateTime.Now.Year - (yearsAgo - i)).ToString();

						searchTerm.SearchAttributeType = _searchAttributeType;

						searchTerms.Add(searchTerm);
					}

					// EndGroup on the last term closes the group opened by BeginGroup on the first
					// term.
					if (groupCompleted)
					{
						searchTerms[searchTerms.Count - 1].EndGroup = true;
					}
				}

				return searchTerms;
			}
		}

		/// <summary>
		/// Gets or sets the selected index of the date of publication control.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SelectdeDateOfPublicationIndex
		{
			get => searchTermTextEditor.SelectedIndex;

			set
			{
				// Writes are ignored unless the editor is a drop-down list. In this code, only the
				// date-of-publication branch of SearchAttribute sets that mode.
				if (searchTermTextEditor.DropDownStyle == DropDownStyle.DropDownList)
				{
					searchTermTextEditor.SelectedIndex = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the disable text should be shown.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ShowDisableText
		{
			get => _showDisableText;
			set => _showDisableText = value;
		}

		public override string Text
		{
			get => searchTermTextEditor.Text;
			set => searchTermTextEditor.Text = value;
		}

		private string _lastSearchText = string.Empty;
		private bool _enabled = false;
		private bool _showDisableText = false;

		private System.ComponentModel.IContainer components = null;

		#region Ctor

		public BasicOnlineSearchTermControl()
		{
			InitializeComponent();
		}

		#endregion

		/// <summary>
		/// Adds the trimmed text to the shared history for the current attribute, skipping empty
		/// text and exact duplicates. InitHistory must have run for this attribute first, or the
		/// dictionary indexer throws KeyNotFoundException.
		/// </summary>
		internal void ApplyHistory()
		{
			var text = searchTermTextEditor.Text.Trim();
			if (!string.IsNullOrEmpty(text) && !_history[SearchAttribute].Contains(text))
			{
				_history[SearchAttribute].Add(text);
			}
		}

		internal void InitHistory()
		{
			// The list is created on the first call. Later calls sort the entries already
			// collected.
			if (!_history.ContainsKey(SearchAttribute)) _history.Add(SearchAttribute, new List<string>());
			else _history[SearchAttribute].Sort();

			// The editor becomes an editable drop-down, so the SelectdeDateOfPublicationIndex
			// setter then ignores writes.
			searchTermTextEditor.DropDownStyle = DropDownStyle.DropDown;
			// The shared list instance itself is assigned, so later ApplyHistory calls add to the
			// same object the editor holds.
			searchTermTextEditor.ListItems = _history[SearchAttribute];
		}

		/// <summary>
		/// This history is shared by every instance of the control in the process, keyed by
		/// attribute type.
		/// </summary>
		private static Dictionary<SearchAttributeType, List<string>> _history = new Dictionary<SearchAttributeType, List<string>>();

		#region Private Methods

		private void Localize()
		{
			// Attribute types without a case keep the label text they already have.
			switch (_searchAttributeType)
			{
				case SearchAttributeType.AnyField:
					searchFieldLabel.Text = Strings.OnlineSearchAttribute_AnyFieldLabel;
					break;
				case SearchAttributeType.Author:
					searchFieldLabel.Text = Strings.OnlineSearchAttribute_AuthorLabel;
					break;
				case SearchAttributeType.Title:
					searchFieldLabel.Text = Strings.OnlineSearchAttribute_Title1Label;
					break;
				case SearchAttributeType.DateOfPublication:
					searchFieldLabel.Text = Strings.OnlineSearchAttribute_YearLabel;
					break;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Resets the search term (clears the text or selects the first year range)
		/// </summary>
		public void Reset()
		{
			// The year drop-down is reset by selecting "all years". Text attributes are reset by
			// clearing the text.
			if (_searchAttributeType == SearchAttributeType.DateOfPublication)
			{
				searchTermTextEditor.SelectedIndex = 0;
			}
			else
			{
				searchTermTextEditor.Text = string.Empty;
			}
		}


		/// <summary>
		/// With enter true, it replaces the placeholder with the saved text in normal style. With
		/// enter false, it shows the placeholder again, but only while ShowDisableText is on and
		/// the control is disabled.
		/// </summary>
		private void UpdateSearchTermText(bool enter)
		{
			if (enter)
			{
				// Checking the text first keeps a normal entry from replacing the user's text with
				// _lastSearchText.
				if (ShowDisableText && searchTermTextEditor.Text == ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
				{
					searchTermTextEditor.ForeColor = KnownColors.FontBlack;

					searchTermTextEditor.Font = Environment.DefaultFont;

					searchTermTextEditor.Text = _lastSearchText;
				}
			}
			else
			{
				if (ShowDisableText && !_enabled)
				{
					// Leaving while the placeholder is already showing must not store the
					// placeholder as the user's text.
					if (searchTermTextEditor.Text != ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
					{
						_lastSearchText = searchTermTextEditor.Text;
					}

					searchTermTextEditor.ForeColor = KnownColors.FontGray;

					searchTermTextEditor.Font = Environment.DefaultFontItalic;

					searchTermTextEditor.Text = ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText;
				}
			}
		}

		/// <summary>
		/// Returns a boolean value indicating whether the search term is valid.
		/// </summary>
		/// <returns>Returns a boolean value indicating whether the search term is valid.</returns>
		public bool Validate()
		{
			// Any character, including whitespace, makes the term count as valid.
			return searchTermTextEditor.TextLength > 0;
		}

		#endregion

		#region Events

		private void searchTermTextEditor_GotFocus(object sender, EventArgs e)
		{
			// Raises this control in its parent's z-order whenever the editor gains focus.
			BringToFront();
		}

		private void searchTermTextEditor_Enter(object sender, EventArgs e)
		{
			UpdateSearchTermText(true);
		}

		private void searchTermTextEditor_Leave(object sender, EventArgs e)
		{
			UpdateSearchTermText(false);
		}

		private void searchTermTextEditor_KeyDown(object sender, KeyEventArgs e)
		{
			// A key press on the placeholder clears it, the same way entering the field does.
			if (ShowDisableText && searchTermTextEditor.Text == ControlTexts.OnlineSearchDialogEx_DisableSearchFieldText)
			{
				UpdateSearchTermText(true);
			}
		}

		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);

			// Erste Suchtermbox anfokussieren
			searchTermTextEditor.Select();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Localize runs at load, after property values have been assigned, so the label
			// matches the final attribute.
			Localize();

			searchTermTextEditor.GotFocus += searchTermTextEditor_GotFocus;
			searchTermTextEditor.ShowDisabledStateAsGreyText = true;

			base.OnLoad(e);
		}

		protected override void OnUserSettingsChanged(SettingsEventArgs e)
		{
			// Only a change of the UI culture setting triggers relabelling and rebuilding the year
			// items.
			if (e.Name == "UICulture")
			{
				Localize();

				// Force the reloading of the date-of-publication items
				SearchAttribute = _searchAttributeType;
			}

			base.OnUserSettingsChanged(e);
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			// Shows an information notice when the year filter is unavailable and the user clicks
			// the control.
			if (!searchTermTextEditor.Enabled && _searchAttributeType == SearchAttributeType.DateOfPublication)
			{
				var message = Strings.OnlineSearchYearNotSupported;
				System.Windows.Forms.MessageBox.Show(this, message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			base.OnMouseClick(e);
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.searchTermTextEditor = new ZenlaNia.Controls.TextEditor();
			this.searchFieldLabel = new ZenlaNia.Controls.Label();
			this.SuspendLayout();
			// 
			// searchTermTextEditor
			// 
			this.searchTermTextEditor.AllowUndo = false;
			this.searchTermTextEditor.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Left))
			| AnchorStyles.Right)));
			this.searchTermTextEditor.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.searchTermTextEditor.Label = this.searchFieldLabel;
			this.searchTermTextEditor.Location = new System.Drawing.Point(153, 0);
			this.searchTermTextEditor.Margin = new System.Windows.Forms.Padding(6, 3, 3, 3);
			this.searchTermTextEditor.Name = "searchTermTextEditor";
			this.searchTermTextEditor.ShowDisabledStateAsGreyText = true;
			this.searchTermTextEditor.Size = new System.Drawing.Size(304, 21);
			this.searchTermTextEditor.TabIndex = 1;
			this.searchTermTextEditor.Enter += new System.EventHandler(this.searchTermTextEditor_Enter);
			this.searchTermTextEditor.KeyDown += new System.Windows.Forms.KeyEventHandler(this.searchTermTextEditor_KeyDown);
			this.searchTermTextEditor.Leave += new System.EventHandler(this.searchTermTextEditor_Leave);
			// 
			// searchFieldLabel
			// 
			this.searchFieldLabel.Location = new System.Drawing.Point(0, 3);
			this.searchFieldLabel.Name = "searchFieldLabel";
			this.searchFieldLabel.Size = new System.Drawing.Size(59, 15);
			this.searchFieldLabel.TabIndex = 2;
			this.searchFieldLabel.Text = "Feldname";
			// 
			// BasicOnlineSearchTermControl
			// 
			this.Controls.Add(this.searchFieldLabel);
			this.Controls.Add(this.searchTermTextEditor);
			this.Name = "BasicOnlineSearchTermControl";
			this.Size = new System.Drawing.Size(461, 21);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Holds the enum's default value until SearchAttribute is assigned.
		/// </summary>
		private SearchAttributeType _searchAttributeType;
		private ZenlaNia.Controls.TextEditor searchTermTextEditor;
		private ZenlaNia.Controls.Label searchFieldLabel;
	}
}

/*
 * Shows the licensed database transformers as a checkable tree grouped by provider; on OK, each
 * checked transformer is saved as an online favorite and announced through AddTransformer. OnLoad
 * builds one group node per key, filing any transformer whose name contains "(Chadwyck)" under the
 * key "ProQuest". Each group gets a formatted-text editor whose link opens the credentials dialog
 * for the transformer that created the group. UpdateGui enables the add button only while at least
 * one child node is checked.
 */
using ZenlaNia.Citavi.BackOffice;
using ZenlaNia.Citavi.Shell.Controls.Help;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinTree;

namespace ZenlaNia.Citavi.Shell
{
  public partial class FindLicensedDatabasesDialog : FormBase
	{
		#region Fields

	  /// <summary>
	  /// The caller's list, read only in OnLoad to fill the tree.
	  /// </summary>
	  readonly List<Transformer> _licensedDatabaseTransformer;

		#endregion

		#region Constructors

		public FindLicensedDatabasesDialog (List<Transformer> licensedDatabaseTransformer)
		{
			InitializeComponent();

			_licensedDatabaseTransformer = licensedDatabaseTransformer;
		}

		#endregion

		#region Properties

		#endregion

		#region Methods

		protected override void OnLoad (EventArgs e)
		{
			transformerTree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Vertical;

			foreach (Transformer transformer in _licensedDatabaseTransformer)
			{
				UltraTreeNode group = null;

				// Chadwyck-named transformers share the literal key "ProQuest", so they all end up
				// in one group whatever their provider id.
				string key = InformationProvider.GetProviderId(transformer.Provider).ToString();

				if (transformer.Name.IndexOf("(Chadwyck)") != -1)
				{
					key = "ProQuest";
				}

				// An existing group is reused, so icon, editor and text come only from the first
				// transformer seen for that key.
				if (transformerTree.Nodes.Exists(key))
				{
					group = transformerTree.Nodes[key];
				}
				else
				{
					group = transformerTree.Nodes.Add(key);
					group.Expanded = true;
					group.Override.NodeStyle = NodeStyle.Standard;

					// A Chadwyck-provider transformer with "(Chadwyck)" in its name shows the
					// ProQuest icon; every other group shows its own provider's icon.
					if (transformer.Provider == InformationProviderType.Chadwyck)
					{
						if (transformer.Name.IndexOf("(Chadwyck)") != -1)
						{
							group.Override.NodeAppearance.Image = InformationProvider.GetProviderIcon(InformationProviderType.ProQuest);
						}
						else
						{
							group.Override.NodeAppearance.Image = InformationProvider.GetProviderIcon(transformer.Provider);
						}
					}
					else
					{
						group.Override.NodeAppearance.Image = InformationProvider.GetProviderIcon(transformer.Provider);
					}

					UltraFormattedTextEditor editor = new UltraFormattedTextEditor();
					editor.TreatValueAs = TreatValueAs.FormattedText;
					editor.LinkClicked += editor_LinkClicked;
					editor.LinkAppearance.ForeColor = KnownColors.LinkBlue;
					editor.VisitedLinkAppearance.ForeColor = KnownColors.LinkBlue;
					editor.TextSectionBreakMode = TextSectionBreakMode.ClipWithEllipsis;
					// The link handler reads this Tag, so credentials are always asked for the
					// group's first transformer.
					editor.Tag = transformer;

					group.Override.EditorComponent = editor;
					group.Override.UseEditor = Infragistics.Win.DefaultableBoolean.True;

					// The <a> markup becomes a clickable link because the editor treats its value
					// as formatted text; ProQuest-provider groups get no link and thus no
					// credentials entry.
					if (transformer.Name.IndexOf("(Chadwyck)") != -1)
					{
						group.Text = string.Format("{0} [<a>{1}</a>]", InformationProvider.GetProviderDisplayName(InformationProviderType.ProQuest), Resources.Strings.FindLicensedDatabases_AddCredentials);
					}
					else if (transformer.Provider == InformationProviderType.ProQuest)
					{
						group.Text = InformationProvider.GetProviderDisplayName(InformationProviderType.ProQuest);
					}
					else
					{
						group.Text = string.Format("{0} [<a>{1}</a>]", InformationProvider.GetProviderDisplayName(transformer.Provider), Resources.Strings.FindLicensedDatabases_AddCredentials);
					}
				}

				UltraTreeNode node = group.Nodes.Add(transformer.Id.ToString(), transformer.Name);
				node.Tag = transformer;

				// Transformers that are already online favorites are shown disabled and unchecked;
				// all others start checked, so the add button is enabled as soon as any of them
				// exists.
				if (Program.Engine.Settings.DataExchange.IsTransformerFavorite(TransformerFavoriteType.Online, transformer.Id))
					node.Enabled = false;
				else
					node.CheckedState = CheckState.Checked;
			}

			transformerTree.Override.Sort = SortType.Ascending;
			// Owner is dereferenced here, so the dialog must be shown with an owner form.
			Icon = Owner.Icon;
			helpBox.ShowHelp(HelpContext.OnlineSearchDatabaseList);
			base.OnLoad(e);
		}

		protected override void ChangeColorScheme (ColorScheme colorScheme)
		{
			UltraTreeUtility.ChangeColorScheme(transformerTree, colorScheme);
			helpBox.ChangeColorScheme(colorScheme);
			base.ChangeColorScheme(colorScheme);
		}

		public override void Localize ()
		{
			LocalizationSupport.LocalizeControls(this, cancelledButton, addTransformerButton, titleLabel);
			base.Localize();
		}

		protected override void UpdateGui ()
		{
			base.UpdateGui();

			// Only the two tree levels are scanned; the first checked child enables the button and
			// ends the search.
			foreach (UltraTreeNode group in transformerTree.Nodes)
			{
				foreach (UltraTreeNode node in group.Nodes)
				{
					if (node.CheckedState == CheckState.Checked)
					{
						addTransformerButton.Enabled = true;
						return;
					}
				}
			}

			addTransformerButton.Enabled = false;
		}

		private void editor_LinkClicked (object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			Transformer transformer = ((UltraFormattedTextEditor)sender).Tag as Transformer;

			using (OnlineSearchCredentialDialog credentialsDialog = new OnlineSearchCredentialDialog(transformer.Provider, transformer))
			{
				// The credentials dialog takes the color scheme of the top-level form when that
				// form is a FormBase.
				var topform = TopLevelControl as FormBase;
				if (topform != null) credentialsDialog.ColorScheme = topform.ColorScheme;
				credentialsDialog.ShowDialog(this);
			}
		}

		private void okButton_Click (object sender, EventArgs e)
		{
			// The button's DialogResult is OK, so this runs just before the dialog closes.
			foreach (UltraTreeNode group in transformerTree.Nodes)
			{
				foreach (UltraTreeNode node in group.Nodes)
				{
					if (node.CheckedState == CheckState.Checked)
					{
						Program.Engine.Settings.DataExchange.AddTransformerFavorite(TransformerFavoriteType.Online, ((Transformer)node.Tag).Id);
						// Invoke is called without a null check, so a handler must be attached
						// before OK is pressed.
						AddTransformer.Invoke(this, new AddTransformerEventArgs(((Transformer)node.Tag).Id));
					}
				}
			}
		}

		/// <summary>
		/// Raised once for each checked transformer, carrying its Id.
		/// </summary>
		internal event EventHandler<AddTransformerEventArgs> AddTransformer;

		#endregion
	}
}

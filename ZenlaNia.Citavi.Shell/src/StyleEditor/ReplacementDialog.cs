/*
 * Modal dialog for entering a find text and its replacement, opened from a ReplacementListDialog.
 * The constructor fills both editors from an existing proxy when one is given. FindText and
 * ReplacementText expose the editors' current text. OK runs three checks in order and sets
 * DialogResult to OK only when all of them pass.
 */
using System;
using ZenlaNia.Resources;
using System.Globalization;
using ZenlaNia.Drawing;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi;
using ZenlaNia.Controls;

namespace ZenlaNia.Citavi.Shell.StyleEditor
{
	public partial class ReplacementDialog : FormBase
	{
		#region Variables

		/// <summary>
		/// Holds the proxy passed to the constructor, or stays null when none was given.
		/// </summary>
		private ReplacementProxy _proxy;

		#endregion

		/// <summary>
		/// Constructor used by ReplacementListDialog
		/// </summary>
		internal ReplacementDialog(ReplacementListDialog dialogOwner, ReplacementProxy proxy)
			: base(dialogOwner)
		{
			InitializeComponent();

			// At design time the icon, scaling and pre-filling are skipped. With a null proxy both
			// editors stay empty.
			if (!Environment.DesignTime)
			{
				Icon = Properties.Resources.CitaviProgramIcon;
				ApplyScaling();

				if (proxy != null)
				{
					_proxy = proxy;
					findEditor.Text = proxy.FindText;
					replacementEditor.Text = proxy.ReplacementText;
				}
			}
		}

		public string FindText => findEditor.Text;

		public string ReplacementText => replacementEditor.Text;


        /// <summary>
        /// Yields German only when the engine's UI culture has the two-letter name "de", in any
        /// case. Design time, a missing engine or any other language give English.
        /// </summary>
        private CultureInfo UICulture
        {
            get
            {
                if (!Environment.DesignTime)
                {
                    if (Program.Engine == null)
                        return CultureInfo.GetCultureInfo("en");
                    else if (String.Equals(Program.Engine.Settings.General.UICulture.TwoLetterISOLanguageName, "de", StringComparison.OrdinalIgnoreCase))
                    { return CultureInfo.GetCultureInfo("de"); }
                    else { return CultureInfo.GetCultureInfo("en"); }
                }
                else { return CultureInfo.GetCultureInfo("en"); }
            }
        }

		public override void Localize()
		{
			System.Globalization.CultureInfo ci = UICulture;
            LocalizationSupport.LocalizeControls(this, ci, findLabel, replacementLabel, cancelledButton, okButton);
			base.Localize(ci);
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			// The first check that fails shows a warning and leaves the dialog open. The
			// comparison is ordinal, so "a" against "A" counts as different and passes.
			if (findEditor.TextLength == 0)
			{
				MessageBox.Show(this, Strings.CitationStyleReplacements_FindStringMustNotBeEmpty,
					ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else if (string.CompareOrdinal(findEditor.Text, replacementEditor.Text) == 0)
			{
				MessageBox.Show(this, Strings.CitationStyleReplacements_FindAndReplacementTextsMustNotBeIdentical,
					ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			else
			{
				ReplacementProxyCollection proxies = new ReplacementProxyCollection();
				// The cast requires the owner passed to the constructor to be a
				// ReplacementListDialog.
				proxies.AddRange(((ReplacementListDialog)this.DialogOwner).AllProxies);

				ReplacementProxy proxy = new ReplacementProxy(findEditor.Text, replacementEditor.Text, UICulture);

				// A non-null match means an equal replacement already exists, so the dialog stays
				// open. Otherwise setting DialogResult closes it with OK, since okButton has no
				// DialogResult of its own.
				if (proxies.FindEqualProxy(proxy) != null)
					MessageBox.Show(this, Strings.CitationStyleReplacements_IdenticalReplacementAlreadyExists,
						ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				else DialogResult = DialogResult.OK;
			}
		}
	}
}

/*
 * Shows three link options for editing a derived citation style. Clicking one records the chosen
 * action in _dialogResultAction, which callers read through DialogResultAction, and closes the
 * dialog with OK. Cancel leaves the action at None. OnLoad pre-fills the copy-name box from the
 * style's file name. The copy option checks that name against the style's folder before accepting
 * it, and NameOfCopy then returns the final name with its extension. Localize fills the labels
 * from resource texts using the style's name and the name of the style it is based on.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Resources;
using ZenlaNia.Controls;
using System.IO;



namespace ZenlaNia.Citavi.Shell
{
	public partial class EditCitationStyleGARRETRAInternalDialog : ProjectShellForm
	{
		#region Fields

		/// <summary>
		/// Set only by the constructor that takes a style. Localize reads its Name and
		/// BasedOnStyleName unchecked, so it must be non-null there.
		/// </summary>
		private CitationStyle _citationStyle = null;
		/// <summary>
		/// Stays None unless one of the three link handlers sets it before closing.
		/// </summary>
		private EditDerivedCitationStyleAction _dialogResultAction = EditDerivedCitationStyleAction.None;

		#endregion
		#region Constructors

		/// <summary>
		/// Leaves _citationStyle null, so OnLoad returns without suggesting a copy name.
		/// </summary>
		public EditCitationStyleGARRETRAInternalDialog()
		{
			InitializeComponent();
		}

		public EditCitationStyleGARRETRAInternalDialog(ProjectShellForm dialogOwner, CitationStyle citationStyle) : base(dialogOwner)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this._citationStyle = citationStyle;
		}

		#endregion
		#region Properties

		public EditDerivedCitationStyleAction DialogResultAction
		{
			get
			{
				return this._dialogResultAction;
			}
		}

		public string NameOfCopy
		{
			get
			{
				return nameOfCopyTextEditor.Text;
			}
		}
		#endregion
		#region Methods

		public override void Localize()
		{
			this.titleLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_titleLabel_Derived;
			// The format text takes the style's own name as the first argument and its base style
			// name as the second.
			this.introductionLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_introductionLabel_Derived, this._citationStyle.Name, this._citationStyle.BasedOnStyleName);

			this.option1ActionLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option1ActionLabel_Derived;
			this.option1DescriptionLabel.Text = string.Format(ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option1DescriptionLabel_Derived, this._citationStyle.BasedOnStyleName); 

			this.option2ActionLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option2ActionLabel_Derived;
			this.option2DescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option2DescriptionLabel_Derived;

			this.option3ActionLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option3ActionLabel_Derived;
			this.option3DescriptionLabel.Text = ZenlaNia.Resources.ControlTexts.EditCitationStyleGARRETRAInternalDialog_option3DescriptionLabel_Derived;

			base.Localize();
		}

		#endregion
		#region Event Handlers

		private void option3ActionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this._dialogResultAction = EditDerivedCitationStyleAction.DirectEditDerived;
			this.DialogResult = DialogResult.OK;      
		}

		private void option1ActionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			this._dialogResultAction = EditDerivedCitationStyleAction.LoadAndEditMaster;
			this.DialogResult = DialogResult.OK;      
		}

    /// <summary>
    /// Returns silently, without closing, if the style has no file path or its file or folder does
    /// not exist.
    /// </summary>
    private void option2ActionLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var filePath = this._citationStyle.FileName;
      if (String.IsNullOrWhiteSpace(filePath)) return;

      var file = new FileInfo(filePath);
      if (!file.Exists) return;

      var folder = file.Directory;
      if (!folder.Exists) return;

      var copyFileName = this.nameOfCopyTextEditor.Text;
      
      if (string.IsNullOrWhiteSpace(copyFileName))
      {	
		MessageBox.Show("Please enter a valid file name for the copy.");
        this.nameOfCopyTextEditor.Focus();
        return;
      }

      var copyFilePath = System.IO.Path.Combine(folder.FullName, copyFileName);
      // The extension check is case-sensitive, so "Harvard" becomes "Harvard.ccs", "Harvard.txt"
      // becomes "Harvard.txt.ccs", and "Harvard.CCS" becomes "Harvard.CCS.ccs".
      if (string.IsNullOrEmpty(System.IO.Path.GetExtension(copyFilePath)) || System.IO.Path.GetExtension(copyFilePath) != ".ccs") copyFilePath += ".ccs";

      // Rejects input such as ".ccs", which keeps its extension but leaves an empty file name.
      if (string.IsNullOrWhiteSpace(System.IO.Path.GetFileNameWithoutExtension(copyFilePath)))
      {	
        MessageBox.Show("Please enter a valid file name for the copy.");
        this.nameOfCopyTextEditor.Focus();
        return;
      }
			
     
      if (System.IO.File.Exists(copyFilePath))
      {	
        MessageBox.Show("A citation style file with this name exists already. Please enter a unique name.");
        this.nameOfCopyTextEditor.Focus();
        return;
      }


      var copyFile = new FileInfo(copyFilePath);


      // Path.Combine keeps subfolders such as "sub\Name" and returns a rooted input as it stands,
      // so either can put the copy in another directory. That is refused here, and the dialog
      // stays open.
      if (copyFile.DirectoryName != file.DirectoryName)
      {	
        MessageBox.Show("You cannot place the copied citation style into a different folder.");
        this.nameOfCopyTextEditor.Focus();
      }
      else
      {
        // Writes the name with its ".ccs" extension back into the box, so NameOfCopy returns the
        // actual file name.
        this.nameOfCopyTextEditor.Text = copyFile.Name;
        this._dialogResultAction = EditDerivedCitationStyleAction.CopyDetachAndEditDerived;
        this.DialogResult = DialogResult.OK;
      }
    }
    #endregion

    #region EditCitationStyleGARRETRAInternalDialog overrides
    protected override void OnLoad(EventArgs e)
    {
      // In the designer, base.OnLoad is skipped as well.
      if (DesignMode) return;
      base.OnLoad(e);

      if(_citationStyle == null || String.IsNullOrWhiteSpace(_citationStyle.FileName))
      {
        return;
      }
      var name = _citationStyle.FileName;
      var file = new FileInfo(name);
      var fileName = file.Name;
      var dir = file.Directory;
      // Only the file name part of the returned path is shown, because the copy handler combines
      // the entered name with the original style's folder.
      var uniqueFilePath =    System.IO.Path2.GetUniqueFilePath(dir,fileName,(FileInfo)null);
      var file2 = new FileInfo(uniqueFilePath);
      var uniqueFileName = file2.Name;

      this.nameOfCopyTextEditor.Text = uniqueFileName;

    }
    #endregion
  }
}

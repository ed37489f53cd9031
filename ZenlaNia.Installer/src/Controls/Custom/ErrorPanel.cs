/*
 * Shows error text in a read-only rich text box and lets the user send that text with a resource
 * subject and a fixed recipient via SimpleMapi.Send. Setting ExceptionText also makes the parent
 * form's cancel button visible.
 */
using System;
using System.Windows.Forms;
using ZenlaNia.Installer.Management;
using ZenlaNia.Installer.Properties;

namespace ZenlaNia.Installer.Controls.Custom
{
  internal partial class ErrorPanel : PanelBase
  {
    #region Internal Properties

    internal string ExceptionText
    {
      get { return exceptionRichTextBox.Text; }
      set
      {
        exceptionRichTextBox.Text = value;
        Parent.CancelButton.Visible = true;
      }
    }
    #endregion //Internal Properties

    #region Constructors

    internal ErrorPanel()
    {
      InitializeComponent();
    }
    #endregion //Constructors

    #region Private Methods

    private void sendMailButton_Click(object sender, EventArgs e)
    {
      // Any exception while building or sending the message is swallowed, so a failed send shows
      // the user nothing.
      try
      {
        MailMessage mail = new MailMessage();
        mail.Subject = Resources.ExceptionSubject;
        mail.To.Add("Citavi Support", "support@vendor.example");
        mail.Body = this.exceptionRichTextBox.Text;
        SimpleMapi.Send(mail);
      }
      catch { }
    }
    #endregion //Private Methods
  }
}

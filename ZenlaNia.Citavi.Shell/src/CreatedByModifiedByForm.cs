/*
 * Shows who created and who last modified a Citavi entity and lets the user pick one of those
 * contacts to assign a task or open a chat. The constructor stores the entity before building the
 * controls; Localize and OnLoad both read its Created and Modified contacts to set link texts,
 * enablement and layout. Each link handler records the request and the contact, then sets
 * DialogResult to OK, so the caller reads AddTask, ShowChatWindow and TargetContact after the
 * dialog returns.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZenlaNia.Azure;
using ZenlaNia.Controls;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public partial class CreatedByModifiedByForm : FormBase
	{
		#region Properties

		/// <summary>
		/// Set only by the add-task link handlers; the caller reads it together with TargetContact.
		/// </summary>
		public bool AddTask { get; set; }

		public CreatedByModifiedByForm(CitaviEntity citaviEntity)
		{
			Entity = citaviEntity;
			InitializeComponent();
		}

		private CitaviEntity Entity { get; set; }

		public bool ShowChatWindow { get; set; }

		public ContactInfo TargetContact { get; set; }

		#endregion

		#region Methods

		public override void Localize()
		{
			LocalizationSupport.LocalizeControls(this, createdByLabel, modifiedByLabel, closeButton);

			createdByAddTaskLabel.Text = ControlTexts.CreatedByModifiedByForm_addTaskLabel;
			modifiedByAddTaskLabel.Text = ControlTexts.CreatedByModifiedByForm_addTaskLabel;

			// The same link shows a send-email text instead of the chat text when the contact is a
			// SQL Server AD contact.
			createdByOpenChatWindowLabel.Text = Entity.Created.IsSQLServerADContact ? ControlTexts.CreatedByModifiedByForm_sendEmailLabel : ControlTexts.CreatedByModifiedByForm_openChatWindowLabel;
			modifiedByOpenChatWindowLabel.Text = Entity.Modified.IsSQLServerADContact ? ControlTexts.CreatedByModifiedByForm_sendEmailLabel : ControlTexts.CreatedByModifiedByForm_openChatWindowLabel;

			base.Localize();
		}

		protected override void OnLoad(EventArgs e)
		{
			// Load information
			titleLabel.Text        = Entity.ToString();
			titleLabel.AutoEllipsis = true;
			createdByTextEditor.Text    = Entity.GetCreationText();
			createdByTextEditor.BackColor = Entity.Project.ProjectSettings.ColorScheme.ReadOnly;
			modifiedByTextEditor.Text   = Entity.GetModificationText();
			modifiedByTextEditor.BackColor = Entity.Project.ProjectSettings.ColorScheme.ReadOnly;

			// Adjust controls
			// Show the open chat window label only if  the target contact is a cloud contact, has been modified by someone different then the current user and if the contact info is in the user info list
			if (Entity.Project.ProjectType == ProjectType.DesktopCloud)
			{
				createdByOpenChatWindowLabel.Enabled = Entity.Created.IsCloudContact && Entity.Created.Key != Entity.Project.CurrentUserContactKey && Entity.Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Any(i => ((CloudUserInfo)i).ContactKey == Entity.Created.Key);
				modifiedByOpenChatWindowLabel.Enabled = Entity.Modified.IsCloudContact && Entity.Modified.Key != Entity.Project.CurrentUserContactKey && Entity.Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Any(i => ((CloudUserInfo)i).ContactKey == Entity.Modified.Key);
			}
			else
			{
				// Outside desktop cloud projects both chat links are hidden, not just disabled.
				createdByOpenChatWindowLabel.Hide();
				modifiedByOpenChatWindowLabel.Hide();
			}
			
			createdByAddTaskLabel.Enabled = !Entity.Created.IsUnknown;
			modifiedByAddTaskLabel.Enabled = !Entity.Modified.IsUnknown;
			
			base.OnLoad(e);

			// Any changes must take place AFTER base.OnLoad has finished
			if (Entity.Modified == Entity.Created) 
			{
				// If modified equals created we move the modified panel upwards to fill the gap which now emerged and make the window smaller
				int heightAdjustment = createdByPanel.Height - createdByTextEditor.Height;
				
				// At designer sizes the created panel shrinks from 85 to 21, and the form later
				// loses the 64 pixel difference.
				createdByPanel.Height = createdByTextEditor.Height;

				// The modified panel sits directly under the shortened one, overlapping it by one
				// scaled pixel.
				modifiedByPanel.Location = new Point(createdByPanel.Location.X, createdByPanel.Location.Y + createdByPanel.Height - Control2.ScaleY(1));
				// Its chat link follows the created one, since both rows now name the same
				// contact.
				modifiedByOpenChatWindowLabel.Enabled = createdByOpenChatWindowLabel.Enabled;

				Height -= heightAdjustment;
			}
		}

		#endregion

		private void createdByAddTaskLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			AddTask = true;
			TargetContact = Entity.Created;
			// Setting DialogResult closes a modally shown form with OK.
			DialogResult = DialogResult.OK;
		}

		private void modifiedByAddTaskLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			AddTask = true;
			TargetContact = Entity.Modified;
			DialogResult = DialogResult.OK;
		}

		private void createdByOpenChatWindowLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Chat links set ShowChatWindow rather than AddTask, so callers tell the two requests
			// apart by which flag is true.
			ShowChatWindow = true;
			TargetContact = Entity.Created;
			DialogResult = DialogResult.OK;
		}

		private void modifiedByOpenChatWindowLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ShowChatWindow = true;
			TargetContact = Entity.Modified;
			DialogResult = DialogResult.OK;
		}
	}
}

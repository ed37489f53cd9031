using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data.Common;
using System.Text.Json;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinTabbedMdi;
using Infragistics.Win.UltraWinToolbars;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using ZenlaNia.Collections;
using ZenlaNia.Resources;
using ZenlaNia.WordProcessing;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
#if !NoWord
using ZenlaNia.Citavi.WordAddIn;
#endif
using System.Windows.Interop;
using ZenlaNia.Citavi.Shell.Dialogs;
using Microsoft.CodeAnalysis;

namespace ZenlaNia.Citavi.Shell
{
    public partial class MainForm : ProjectShellForm, ISupportReferenceSelection
    {
        private enum AiPaperSearchPreviewMode
        {
            Abstract = 0,
            Location = 1
        }

        private delegate void PreviewFullScreenFormHiddenEventHandler(object sender, PreviewFullScreenFormHiddenEventArgs e);
    }

    public class CloudUsersInfoForm : ProjectShellForm
    {
        private bool _dontClose;
        private ZenlaNia.Controls.Label usersLabel;
        private PictureBox closePictureBox;
        private ListView listViewCloudUsers;
        private ZenlaNia.Controls.Label linkLabelChat;
        private System.ComponentModel.IContainer components = null;

        internal CloudUsersInfoForm(MainForm mainForm) : base(mainForm)
        {
            InitializeComponent();

            listViewCloudUsers.SmallImageList = new ImageList();
            listViewCloudUsers.SmallImageList.ImageSize = new Size(32, 32);
            usersLabel.Text = StringUtility.FormatSmart(Strings.UsersOnline, this.Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Count());
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);

            if(!_dontClose)
                this.Close();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {

                base.OnPaintBackground(e);

                e.Graphics.DrawRectangle(ZenlaNia.Drawing.KnownPens.TitleBlue, 0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
            }
            catch (InvalidOperationException ex)
            {
                Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            closePictureBox.Image = Properties.Resources.Close;
            closePictureBox.SizeMode = PictureBoxSizeMode.Zoom;

            InitUsers();
            ObserveCloudUsers(true);

            if (listViewCloudUsers.Items.Count > 1)
            {
                linkLabelChat.Visible = true;
            }

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                ObserveCloudUsers(false);
            }

            base.Dispose(disposing);
        }

        public override void Localize()
        {
            LocalizationSupport.LocalizeControls(this, linkLabelChat);
        }

        private void ObserveCloudUsers(bool start)
        {
            if (Project == null || Project.ProjectType != ProjectType.DesktopCloud)
                return;

            if (start)
                Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged += UserInfos_CollectionChanged;
            else
                Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged -= UserInfos_CollectionChanged;
        }

        private void InitUsers()
        {
            foreach (var info in Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos)
            {
                AddUser(info);
            }
        }

        private void AddUser(DesktopCloudUserInfo user)
        {
            if (listViewCloudUsers.Items.ContainsKey(user.ContactKey))
                return;

            listViewCloudUsers.SmallImageList.Images.Add(user.ContactKey, user.GetUserOrPlaceholderImage());

            var item = new ListViewItem(user.FullName);
            item.Name = user.ContactKey;
            item.ImageKey = user.ContactKey;

            if (Project.DesktopProjectConfiguration.CloudProjectInfo.IsSaveDisabledByAnotherUser && user.ContactKey == Project.DesktopProjectConfiguration.CloudProjectInfo.SaveDisabledBy?.ContactKey)
            {
                item.Text += Strings.ProjectLock;
            }

            listViewCloudUsers.Items.Add(item);
        }

        private void RemoveUser(ZenlaNia.Azure.CloudUserInfo user)
        {
            if (!listViewCloudUsers.Items.ContainsKey(user.ContactKey))
                return;

            listViewCloudUsers.Items.RemoveByKey(user.ContactKey);
            listViewCloudUsers.SmallImageList.Images.RemoveByKey(user.ContactKey);
        }

        private void UserInfos_CollectionChanged(object sender, CollectionChangedEventArgs<DesktopCloudUserInfo> e)
        {
            switch (e.ChangeType)
            {
                case CollectionChangeType.Add:
                    foreach (DesktopCloudUserInfo info in e.Items)
                    {
                        AddUser(info);
                    }
                    break;
                case CollectionChangeType.Remove:
                    foreach (DesktopCloudUserInfo info in e.Items)
                    {
                        RemoveUser(info);
                    }
                    break;
            }

            usersLabel.Text = StringUtility.FormatSmart(Strings.UsersOnline, this.Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Count());

            if (listViewCloudUsers.Items.Count > 1)
            {
                linkLabelChat.Visible = true;
            }
            else
            {
                linkLabelChat.Visible = false;
            }
        }

        private void closePictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            closePictureBox.Image = Properties.Resources.CloseDark;
        }

        private void closePictureBox_MouseEnter(object sender, EventArgs e)
        {
            closePictureBox.Image = Properties.Resources.CloseBright;
        }

        private void closePictureBox_MouseLeave(object sender, EventArgs e)
        {
            closePictureBox.Image = Properties.Resources.Close;
        }

        private void closePictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            closePictureBox.Image = Properties.Resources.CloseBright;
            this.Close();
        }

        private void linkLabelChat_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _dontClose = true;
            base.ProjectShell.ShowChatWindow(this.DialogOwner);
            this.Close();
        }

        private void InitializeComponent()
        {
            this.usersLabel = new ZenlaNia.Controls.Label();
            this.closePictureBox = new System.Windows.Forms.PictureBox();
            this.listViewCloudUsers = new System.Windows.Forms.ListView();
            this.linkLabelChat = new ZenlaNia.Controls.Label();
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // usersLabel
            // 
            this.usersLabel.Location = new System.Drawing.Point(20, 22);
            this.usersLabel.Margin = new System.Windows.Forms.Padding(0, 30, 5, 5);
            this.usersLabel.Name = "usersLabel";
            this.usersLabel.Size = new System.Drawing.Size(124, 21);
            this.usersLabel.Style = ZenlaNia.Controls.LabelStyle.ToolWindowSubTitle;
            this.usersLabel.TabIndex = 0;
            this.usersLabel.Text = "Benutzer Online:";
            // 
            // closePictureBox
            // 
            this.closePictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.closePictureBox.Location = new System.Drawing.Point(222, 2);
            this.closePictureBox.Name = "closePictureBox";
            this.closePictureBox.Size = new System.Drawing.Size(16, 16);
            this.closePictureBox.TabIndex = 5;
            this.closePictureBox.TabStop = false;
            this.closePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.closePictureBox_MouseDown);
            this.closePictureBox.MouseEnter += new System.EventHandler(this.closePictureBox_MouseEnter);
            this.closePictureBox.MouseLeave += new System.EventHandler(this.closePictureBox_MouseLeave);
            this.closePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.closePictureBox_MouseUp);
            // 
            // listViewCloudUsers
            // 
            this.listViewCloudUsers.Dock = DockStyle.Fill;
            this.listViewCloudUsers.HeaderStyle = ColumnHeaderStyle.None;
            this.listViewCloudUsers.Location = new System.Drawing.Point(20, 81);
            this.listViewCloudUsers.Name = "listViewCloudUsers";
            this.listViewCloudUsers.Size = new System.Drawing.Size(200, 209);
            this.listViewCloudUsers.TabIndex = 6;
            this.listViewCloudUsers.UseCompatibleStateImageBehavior = false;
            this.listViewCloudUsers.View = View.List;
            // 
            // linkLabelChat
            // 
            this.linkLabelChat.Location = new System.Drawing.Point(21, 304);
            this.linkLabelChat.Name = "linkLabelChat";
            this.linkLabelChat.Size = new System.Drawing.Size(70, 15);
            this.linkLabelChat.Style = LabelStyle.Link;
            this.linkLabelChat.TabIndex = 7;
            this.linkLabelChat.TabStop = true;
            this.linkLabelChat.Text = "Chat öffnen";
            this.linkLabelChat.Visible = false;
            this.linkLabelChat.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChat_LinkClicked);
            // 
            // CloudUsersInfoForm
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(240, 330);
            this.Controls.Add(this.linkLabelChat);
            this.Controls.Add(listViewCloudUsers);
            this.Controls.Add(this.closePictureBox);
            this.Controls.Add(this.usersLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "CloudUsersInfoForm";
            this.Opacity = 0D;
            this.Padding = new System.Windows.Forms.Padding(20, 81, 20, 40);
            this.ShowInTaskbar = false;
            this.Text = "f";
            ((System.ComponentModel.ISupportInitialize)(this.closePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

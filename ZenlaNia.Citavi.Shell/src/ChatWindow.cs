/*
 * Shows a project's cloud chat inside a browser control. The constructor loads the HTML template,
 * and its DocumentCompleted handler writes the stored messages into the element whose id is
 * BaseChatDivId and then sets _isDocumentReady. LoadAsync waits on that flag before it subscribes
 * to message, presence, connectivity and keyword events, so no handler touches the document before
 * it exists. Outgoing text goes through SendMessage, and the message it gets back is rendered by
 * AddMessage, the same path that received messages take. Dispose removes the four subscriptions
 * that ObserveChat(true) added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZenlaNia.Citavi.Cloud.Chatting.HtmlChatTemplates;
using System.IO;
using ZenlaNia.Citavi.Licensing;
using ZenlaNia.Collections;
using ZenlaNia.Resources;

namespace ZenlaNia.Citavi.Shell
{
	public class ChatWindow : ProjectShellForm
	{
		#region Constants

		/// <summary>
		/// Id of the template element that holds all chat HTML; every full replace, append and
		/// scroll goes through this element.
		/// </summary>
		private const string BaseChatDivId = "citaviChat";
		#endregion

		#region Variables

		/// <summary>
		/// Set only after the stored history has been rendered; InitializeAsync polls it.
		/// </summary>
		private bool _isDocumentReady = false;
		#endregion

		#region Overrides

		protected override bool IsLoadedAsynchronously
		{
			get { return true; }
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);

			// Activating the window counts as reading: every stored message is marked read, and
			// then each main form redraws its chat state image so its unread indicator matches.
			Project.DesktopProjectConfiguration.CloudProjectInfo.ChatMessages.ForEach(i => i.DidRead = true);
			ProjectShell.MainForms.ForEach(i => i.UpdateChatStateImage());
		}

		protected override async Task LoadAsync()
		{
			// InitializeAsync runs under the progress dialog and only returns once the browser
			// document is ready, so base loading continues with events already wired.
			await GenericProgressDialog.RunTask(this, InitializeAsync, Strings.ChatWindow_Loading);

			await base.LoadAsync();
		}
		#endregion

		#region Constructors

		internal ChatWindow(ProjectShell projectShell) : base(projectShell)
		{
			InitializeComponent();
			chatBrowser.IsWebBrowserContextMenuEnabled = false;

			// The handler is attached before DocumentText is assigned so that the completion of
			// this load reaches it.
			chatBrowser.DocumentCompleted += ChatBrowser_DocumentCompleted;
			chatBrowser.DocumentText = new HtmlChatTemplate().TransformText();
		}

		private void ChatBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// The history is written before the flag is set, so live messages cannot be appended
			// ahead of it. AddChatMessages replaces the container content, so a repeated
			// DocumentCompleted does not duplicate messages.
			AddChatMessages();
			_isDocumentReady = true;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Builds the whole history as one string and replaces the container with it. System
		/// messages are skipped, and messages whose ContactKey equals the current account's are set
		/// to render on the right.
		/// </summary>
		private void AddChatMessages()
		{
			string chat = null;
			foreach (var message in Project.DesktopProjectConfiguration.CloudProjectInfo.ChatMessages)
			{
				if(message.Type == ChatMessage.ChatMessageType.SystemMessage)
					continue;

				message.Project = Project;
				if (message.ContactKey == CitaviAccount.ContactKey)
                    message.RenderingPosition = ChatMessage.ChatMessageRenderingPosition.Right;

				chat += message.ToHtmlString();
			}

			chatBrowser.Document.GetElementById(BaseChatDivId).InnerHtml = chat;
			chatBrowser.Document.Window.ScrollTo(0, chatBrowser.Document.Window.Size.Height);
		}

		/// <summary>
		/// Renders one incoming or sent message. With init false, a message from this account that
		/// is Scheduled or SentFailed already has an element, so only its status image is
		/// refreshed. Everything else is appended at the end.
		/// </summary>
		private void AddMessage(ChatMessage message, bool init = false)
		{
			if (message.Type == ChatMessage.ChatMessageType.SystemMessage)
				return;

			message.Project = Project;
			if (message.ContactKey == CitaviAccount.ContactKey)
                message.RenderingPosition = ChatMessage.ChatMessageRenderingPosition.Right;

			if (!init)
			{
				// Example: the server echoes back a message this account scheduled, so it is
				// flipped to Received and only its image is swapped, with nothing new appended.
				if (message.ContactKey == CitaviAccount.ContactKey && message.Origin == ChatMessage.ChatMessageOrigin.Scheduled)
				{
					message.Origin = ChatMessage.ChatMessageOrigin.Received;
					UpdateImage(message);
					return;
				}

				if (message.ContactKey == CitaviAccount.ContactKey && message.Origin == ChatMessage.ChatMessageOrigin.SentFailed)
				{
					// User send the message when was not connected and could establish the connection
					// Update gui
					UpdateImage(message);
					return;
				}
			}

			// The += re-parses the container's full HTML and adds the new message after the
			// existing ones.
			chatBrowser.Document.GetElementById(BaseChatDivId).InnerHtml += message.ToHtmlString();
			chatBrowser.Document.Window.ScrollTo(0, chatBrowser.Document.Window.Size.Height);
		}

		private void AddInfoText(string infoText)
		{
			chatBrowser.Document.GetElementById(BaseChatDivId).InnerHtml += new HtmlInfoTextTemplate(infoText).TransformText();
			chatBrowser.Document.Window.ScrollTo(0, chatBrowser.Document.Window.Size.Height);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing here stops the event sources from calling into the disposed form.
				ObserveChat(false);
			}

			base.Dispose(disposing);
		}
		private async Task InitializeAsync()
		{
			// Polls every 10 ms; the loop only ends after DocumentCompleted has run.
			while(!_isDocumentReady)
				await Task.Delay(10);
			ObserveChat(true);
			UpdateUserList();
		}

		public override void Localize()
		{
			base.Localize();
			ZenlaNia.Controls.LocalizationSupport.LocalizeControls(this, sendButton);
		}

		/// <summary>
		/// Start and stop must be paired, because a second start would attach every handler twice.
		/// If Project is null, nothing is attached or detached.
		/// </summary>
		private void ObserveChat(bool start)
		{
			if(Project == null)
				return;

			if (start)
			{
				Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged += UserInfos_CollectionChanged;
				Project.DesktopProjectConfiguration.CloudProjectInfo.ReceivedChatMessage += CloudProjectInfo_ReceivedChatMessage;
				AblyConnectivity.ConnectivityChanged += CloudConnectivity_ConnectivityChanged;
				ChatKeywordManager.KeywordFound += ChatKeywordManager_KeywordFound;
			}
			else
			{
				Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.CollectionChanged -= UserInfos_CollectionChanged;
				Project.DesktopProjectConfiguration.CloudProjectInfo.ReceivedChatMessage -= CloudProjectInfo_ReceivedChatMessage;
				AblyConnectivity.ConnectivityChanged -= CloudConnectivity_ConnectivityChanged;
				ChatKeywordManager.KeywordFound -= ChatKeywordManager_KeywordFound;
			}
		}

		private void ChatKeywordManager_KeywordFound(object sender, ChatKeywordEventArgs e)
		{
			// Only the "ref" keyword is handled. It is replaced in the text by the ShortTitle of
			// the primary main form's active reference, and the caret is placed at the position
			// that Replace returns.
			switch(e.Keyword.Keyword)
			{
				case "ref":
					var text = e.Keyword.Replace(messageTextBox.Text, ProjectShell.PrimaryMainForm.ActiveReference.ShortTitle, out var position);
					messageTextBox.Text = text;
					messageTextBox.SelectionStart = position;
					messageTextBox.SelectionLength = 0;
					break;
			}
		}

		private void CloudConnectivity_ConnectivityChanged(object sender, CloudConnectivityChangedEventArgs e)
		{
			// Sending is disabled while offline. Going offline turns every message still in Sent
			// state into SentFailed, and for this account's messages AddMessage then refreshes
			// only their status images.
			sendButton.Enabled = e.NewState != CloudConnectivityState.Offline;
		
			if (e.NewState == CloudConnectivityState.Offline)
			{
				foreach (var sendMessage in Project.DesktopProjectConfiguration.CloudProjectInfo.ChatMessages.Where(i => i.Origin == ChatMessage.ChatMessageOrigin.Sent))
				{
					sendMessage.Origin = ChatMessage.ChatMessageOrigin.SentFailed;
					AddMessage(sendMessage);
				}
			}

			UpdateUserList();
		}

		private void UserInfos_CollectionChanged(object sender, CollectionChangedEventArgs<DesktopCloudUserInfo> e)
		{
			// Only Add and Remove are handled. Each refreshes the user list and writes one online
			// or offline info line per user other than the current account.
			switch (e.ChangeType)
			{
				case CollectionChangeType.Add:
					UpdateUserList();

					foreach (DesktopCloudUserInfo item in e.Items)
					{
						if(item.ContactKey == CitaviAccount.ContactKey)
							continue;

						AddInfoText(StringUtility.FormatString(Strings.ChatUserOnline, item.FullName));
					}

					break;

				case CollectionChangeType.Remove:
					UpdateUserList();

					foreach (DesktopCloudUserInfo item in e.Items)
					{
						if(item.ContactKey == CitaviAccount.ContactKey)
							continue;

						AddInfoText(StringUtility.FormatString(Strings.ChatUserOffline, item.FullName));
					}

					// Example: after a removal, if UserInfos holds only this account, the count is
					// 0 and the last-user note is added.
					if (Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Where(i => i.ContactKey != CitaviAccount.ContactKey).Count() == 0)
					{
						AddInfoText(Strings.ChatUserLastUser);
					}
					break;
			}
		}

		protected override void PerformCommand(string key, Infragistics.Win.UltraWinToolbars.ToolBase tool, Infragistics.Win.UltraWinToolbars.ListToolItem listToolItem, object tag)
		{
			try
			{
				// The case key is the toolbar tool key created in InitializeComponent.
				switch(key)
				{
					case "toolbarButtonSaveChatHistory":
						var dialog = new SaveFileDialog();
						dialog.Filter = FileDialogFilters.SaveChatHistoryFilter;
						
						// The timestamp uses hyphens instead of colons, since colons are not
						// allowed in Windows file names.
						dialog.FileName = $"ChatHistory_{DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss")}.txt";
						if (dialog.ShowDialog() == DialogResult.OK)
						{
							try
							{
								// An existing file is deleted first because FileMode.CreateNew
								// throws if the file already exists.
								if (File.Exists(dialog.FileName))
									File.Delete(dialog.FileName);

								using (var fileStream = new FileStream(dialog.FileName, FileMode.CreateNew))
								{
									using (var writer = new StreamWriter(fileStream))
									{
										// Text
										if (dialog.FilterIndex == 1)
										{
											foreach (var message in Project.DesktopProjectConfiguration.CloudProjectInfo.ChatMessages)
											{
												writer.Write(message.ToString());
											}
										}
										// Html
										else
										{
											// The HTML export writes the browser's whole root
											// element as currently rendered.
											var elements = chatBrowser.Document.GetElementsByTagName("HTML");
											writer.Write(elements[0].OuterHtml);
										}
									}
								}
							}
							catch (Exception ex)
							{
								// Write failures are reported here, so they never reach
								// HandlePerformCommandException.
								MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
							}
						}
						break;
					default:
						HandlePerformCommandException(null, key, tool, listToolItem);
						break;
				}

				base.PerformCommand(key, tool, listToolItem, tag);
			}
			catch (Exception ex)
			{
				HandlePerformCommandException(ex, key, tool, listToolItem);
			}
		}

		private async Task SendMessage()
		{
			// Blank input or an offline state returns silently and leaves the typed text in place.
			if (string.IsNullOrWhiteSpace(messageTextBox.Text))
				return;
			if (AblyConnectivity.CurrentConnectivityState == CloudConnectivityState.Offline)
				return;

			var text = messageTextBox.Text;
			// The box is cleared before the await, so the user can type the next message while
			// this one is being sent.
			messageTextBox.Text = string.Empty;

			var message = await Project.DesktopProjectConfiguration.CloudProjectInfo.SendChatMessageAsync(text);
			AddMessage(message);
		}

		protected override void UpdateGui()
		{
			// Sending is allowed only when online and the box holds non-blank text.
			sendButton.Enabled = AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Offline && !string.IsNullOrWhiteSpace(messageTextBox.Text);
			base.UpdateGui();
		}

		private void UpdateImage(ChatMessage message)
		{
			// Message elements carry the message Id as their HTML id; if no element matches,
			// nothing changes.
			var element = chatBrowser.Document.GetElementById(message.Id.ToString());
			if (element != null)
			{
				element.InnerHtml = message.GetImage();
			}
		}

		private void UpdateUserList()
		{
			// When called off the UI thread, it re-runs itself synchronously on the UI thread
			// before touching usersEditor.
			if (InvokeRequired)
				Invoke(new MethodInvoker(() => { UpdateUserList(); }));
			else if (AblyConnectivity.CurrentConnectivityState != CloudConnectivityState.Offline)
				usersEditor.Text = StringUtility.FormatString(Strings.ChatUserOverview, string.Join(", ", Project.DesktopProjectConfiguration.CloudProjectInfo.UserInfos.Select(i => i.FullName)));
			else
				usersEditor.Text = Strings.Offline;
		}

		#endregion

		#region EventHandlers

		private void CloudProjectInfo_ReceivedChatMessage(object sender, ReceivedChatMessageEventArgs e)
		{
			// A message counts as read if the window contains focus or the message came from this
			// account.
			e.ChatMessage.DidRead = ContainsFocus || e.ChatMessage.ContactKey == CitaviAccount.ContactKey;
			AddMessage(e.ChatMessage);
		}

		private async void messageTextBox_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a plain Return sends. SuppressKeyPress keeps the
			// newline out of the multiline box, while Shift+Return still inserts one.
			if (e.KeyData == Keys.Return)
			{
				e.SuppressKeyPress = true;
				await SendMessage();
			}
		}

		private void messageTextBox_TextChanged(object sender, EventArgs e)
		{
			// The full text is passed to the keyword manager on each change; a match comes back
			// through ChatKeywordManager_KeywordFound.
			ChatKeywordManager.HandleInput(messageTextBox.Text);
		}

		private async void sendButton_Click(object sender, EventArgs e)
		{
			await SendMessage();
		}
		#endregion

		#region Designer

		private System.Windows.Forms.Panel paddingPanel;
		private System.Windows.Forms.Panel redrawPanel;
		private System.Windows.Forms.Panel redrawPanel_Fill_Panel;
		private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
		private System.ComponentModel.IContainer components;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _KeywordForm_Toolbars_Dock_Area_Bottom;
		private System.Windows.Forms.Panel contentPanel;
		private ZenlaNia.Controls.WebBrowserEx chatBrowser;
		private ZenlaNia.Controls.TextEditor usersEditor;
		private System.Windows.Forms.Panel inputPanel;
		private ZenlaNia.Controls.Button sendButton;
		private ZenlaNia.Controls.TextEditor messageTextBox;

		/// <summary>
		/// chatBrowser fills the space between usersEditor, docked at the top, and inputPanel,
		/// docked at the bottom. The save tool's key matches the case handled in PerformCommand.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("Language");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Standard");
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("chatToolbar");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolbarButtonSaveChatHistory");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("toolbarButtonSaveChatHistory");
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			this.paddingPanel = new System.Windows.Forms.Panel();
			this.contentPanel = new System.Windows.Forms.Panel();
			this.chatBrowser = new ZenlaNia.Controls.WebBrowserEx();
			this.usersEditor = new ZenlaNia.Controls.TextEditor();
			this.inputPanel = new System.Windows.Forms.Panel();
			this.sendButton = new ZenlaNia.Controls.Button();
			this.messageTextBox = new ZenlaNia.Controls.TextEditor();
			this.redrawPanel = new System.Windows.Forms.Panel();
			this.redrawPanel_Fill_Panel = new System.Windows.Forms.Panel();
			this.toolbarsManager = new ZenlaNia.Controls.ToolbarsManager(this.components);
			this._KeywordForm_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KeywordForm_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KeywordForm_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._KeywordForm_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.paddingPanel.SuspendLayout();
			this.contentPanel.SuspendLayout();
			this.inputPanel.SuspendLayout();
			this.redrawPanel.SuspendLayout();
			this.redrawPanel_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).BeginInit();
			this.SuspendLayout();
			// 
			// paddingPanel
			// 
			this.paddingPanel.Controls.Add(this.contentPanel);
			this.paddingPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.paddingPanel.Location = new System.Drawing.Point(0, 0);
			this.paddingPanel.Margin = new System.Windows.Forms.Padding(0);
			this.paddingPanel.Name = "paddingPanel";
			this.paddingPanel.Padding = new System.Windows.Forms.Padding(10);
			this.paddingPanel.Size = new System.Drawing.Size(420, 481);
			this.paddingPanel.TabIndex = 0;
			// 
			// contentPanel
			// 
			this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.contentPanel.Controls.Add(this.chatBrowser);
			this.contentPanel.Controls.Add(this.usersEditor);
			this.contentPanel.Controls.Add(this.inputPanel);
			this.contentPanel.Location = new System.Drawing.Point(9, 10);
			this.contentPanel.Margin = new System.Windows.Forms.Padding(0);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = new System.Drawing.Size(402, 461);
			this.contentPanel.TabIndex = 0;
			// 
			// chatBrowser
			// 
			this.chatBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chatBrowser.Location = new System.Drawing.Point(0, 40);
			this.chatBrowser.MinimumSize = new System.Drawing.Size(20, 20);
			this.chatBrowser.Name = "chatBrowser";
			this.chatBrowser.Size = new System.Drawing.Size(402, 361);
			this.chatBrowser.TabIndex = 0;
			// 
			// usersEditor
			// 
			this.usersEditor.AllowCut = false;
			this.usersEditor.AllowPaste = false;
			this.usersEditor.BorderStyle = ZenlaNia.Controls.BorderStyle.None;
			this.usersEditor.Dock = System.Windows.Forms.DockStyle.Top;
			this.usersEditor.Location = new System.Drawing.Point(0, 0);
			this.usersEditor.Multiline = true;
			this.usersEditor.Name = "usersEditor";
			this.usersEditor.ReadOnly = true;
			this.usersEditor.Size = new System.Drawing.Size(402, 40);
			this.usersEditor.TabIndex = 3;
			// 
			// inputPanel
			// 
			this.inputPanel.Controls.Add(this.sendButton);
			this.inputPanel.Controls.Add(this.messageTextBox);
			this.inputPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.inputPanel.Location = new System.Drawing.Point(0, 401);
			this.inputPanel.Name = "inputPanel";
			this.inputPanel.Size = new System.Drawing.Size(402, 60);
			this.inputPanel.TabIndex = 2;
			// 
			// sendButton
			// 
			this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.sendButton.Location = new System.Drawing.Point(326, 37);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(75, 23);
			this.sendButton.TabIndex = 2;
			this.sendButton.Text = "Senden";
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// messageTextBox
			// 
			this.messageTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.messageTextBox.Location = new System.Drawing.Point(1, 0);
			this.messageTextBox.Multiline = true;
			this.messageTextBox.Name = "messageTextBox";
			this.messageTextBox.Size = new System.Drawing.Size(302, 60);
			this.messageTextBox.TabIndex = 1;
			this.messageTextBox.TextChanged += new System.EventHandler(this.messageTextBox_TextChanged);
			this.messageTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.messageTextBox_KeyDown);
			// 
			// redrawPanel
			// 
			this.redrawPanel.Controls.Add(this.redrawPanel_Fill_Panel);
			this.redrawPanel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel.Location = new System.Drawing.Point(0, 27);
			this.redrawPanel.Name = "redrawPanel";
			this.redrawPanel.Size = new System.Drawing.Size(420, 481);
			this.redrawPanel.TabIndex = 0;
			// 
			// redrawPanel_Fill_Panel
			// 
			this.redrawPanel_Fill_Panel.Controls.Add(this.paddingPanel);
			this.redrawPanel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.redrawPanel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.redrawPanel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.redrawPanel_Fill_Panel.Name = "redrawPanel_Fill_Panel";
			this.redrawPanel_Fill_Panel.Size = new System.Drawing.Size(420, 481);
			this.redrawPanel_Fill_Panel.TabIndex = 0;
			// 
			// toolbarsManager
			// 
			this.toolbarsManager.DesignerFlags = 1;
			this.toolbarsManager.DockWithinContainer = this;
			this.toolbarsManager.DockWithinContainerBaseType = typeof(ProjectShellForm);
			optionSet1.AllowAllUp = false;
			this.toolbarsManager.OptionSets.Add(optionSet1);
			this.toolbarsManager.ShowFullMenusDelay = 500;
			this.toolbarsManager.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.VisualStudio2005;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.Text = "Standard";
			ultraToolbar1.Visible = false;
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 0;
			ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool1});
			ultraToolbar2.Text = "chatToolbar";
			this.toolbarsManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
			ultraToolbar1,
			ultraToolbar2});
			appearance1.Image = global::ZenlaNia.Citavi.Shell.Properties.Resources.Save;
			buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
			buttonTool2.SharedPropsInternal.Caption = "toolbarButtonSaveChatHistory";
			this.toolbarsManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
			buttonTool2});
			// 
			// _KeywordForm_Toolbars_Dock_Area_Left
			// 
			this._KeywordForm_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KeywordForm_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.White;
			this._KeywordForm_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._KeywordForm_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeywordForm_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
			this._KeywordForm_Toolbars_Dock_Area_Left.Name = "_KeywordForm_Toolbars_Dock_Area_Left";
			this._KeywordForm_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 481);
			this._KeywordForm_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeywordForm_Toolbars_Dock_Area_Right
			// 
			this._KeywordForm_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KeywordForm_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.White;
			this._KeywordForm_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._KeywordForm_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeywordForm_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(420, 27);
			this._KeywordForm_Toolbars_Dock_Area_Right.Name = "_KeywordForm_Toolbars_Dock_Area_Right";
			this._KeywordForm_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 481);
			this._KeywordForm_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeywordForm_Toolbars_Dock_Area_Top
			// 
			this._KeywordForm_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KeywordForm_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.White;
			this._KeywordForm_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._KeywordForm_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeywordForm_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
			this._KeywordForm_Toolbars_Dock_Area_Top.Name = "_KeywordForm_Toolbars_Dock_Area_Top";
			this._KeywordForm_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(420, 27);
			this._KeywordForm_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolbarsManager;
			// 
			// _KeywordForm_Toolbars_Dock_Area_Bottom
			// 
			this._KeywordForm_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._KeywordForm_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.White;
			this._KeywordForm_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._KeywordForm_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._KeywordForm_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 508);
			this._KeywordForm_Toolbars_Dock_Area_Bottom.Name = "_KeywordForm_Toolbars_Dock_Area_Bottom";
			this._KeywordForm_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(420, 0);
			this._KeywordForm_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolbarsManager;
			// 
			// ChatWindow
			// 
			this.ClientSize = new System.Drawing.Size(420, 508);
			this.Controls.Add(this.redrawPanel);
			this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Bottom);
			this.Controls.Add(this._KeywordForm_Toolbars_Dock_Area_Top);
			this.HasDynamicHelpContext = true;
			this.MaximizeBox = false;
			this.Name = "ChatWindow";
			this.Text = "Chat";
			this.paddingPanel.ResumeLayout(false);
			this.contentPanel.ResumeLayout(false);
			this.inputPanel.ResumeLayout(false);
			this.redrawPanel.ResumeLayout(false);
			this.redrawPanel_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.toolbarsManager)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion
	}
}

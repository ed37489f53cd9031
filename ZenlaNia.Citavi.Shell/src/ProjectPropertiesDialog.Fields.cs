/*
 * Declares the fields for part of the ProjectPropertiesDialog class: its controls and three
 * private state values. The class's other parts use these fields, so renaming a field or changing
 * its type must be matched there. The controls mix ZenlaNia.Controls types, such as buttons,
 * labels, text editors, check boxes, radio buttons and a tree view, with Infragistics tab pages,
 * shared control pages and toolbar dock areas. Plain Windows Forms panels, a table layout panel, a
 * picture box and a timer make up the rest.
 */
using ZenlaNia.Citavi;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
        public partial class ProjectPropertiesDialog : ProjectShellForm
        {
                #region Fields

                private ZenlaNia.Controls.Button okButton;

                private System.Windows.Forms.Panel contentPanel;

                private ZenlaNia.Controls.TextEditor descriptionEditor;

                private ZenlaNia.Controls.TextEditor fileSizeEditor;

                private ZenlaNia.Controls.Label fileSizeLabel;

                private ZenlaNia.Controls.TextEditor fileNameEditor;

                private ZenlaNia.Controls.Label fileNameLabel;

                private ZenlaNia.Controls.CheckBoxTreeView statisticsTree;

                private ZenlaNia.Controls.Button deleteUnusedItemsButton;

                private ZenlaNia.Controls.TextEditor lastChangeTimeEditor;

                private ZenlaNia.Controls.TabControl mainTabControl;

                private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage1;

                private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage mainTabControlSharedControl;

                private Infragistics.Win.UltraWinTabControl.UltraTabPageControl projectTabPageControl;

                private Infragistics.Win.UltraWinTabControl.UltraTabPageControl statisticsTabPageControl;

                private Infragistics.Win.UltraWinTabControl.UltraTabPageControl databaseTabPageControl;

                private ZenlaNia.Controls.Label lastChangeTimeLabel;

                private ZenlaNia.Controls.Label showInExplorerLabel;

                private ZenlaNia.Controls.Button cancelledButton;

                private ZenlaNia.Citavi.Shell.Controls.Help.CitaviHelpBox helpBox;

                /// <summary>
                /// This is a Windows Forms timer, so its Tick event runs on the UI thread, and a
                /// Tick handler can change these controls without marshalling.
                /// </summary>
                private System.Windows.Forms.Timer focusTimer;

                /// <summary>
                /// Required designer variable.
                /// </summary>
                private System.ComponentModel.IContainer components;

                /// <summary>
                /// Paired with the four Infragistics dock area fields that follow.
                /// </summary>
                private ZenlaNia.Controls.ToolbarsManager toolbarsManager;
                private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Left;
                private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Right;
                private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Top;
                private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _CreateProjectDialog_Toolbars_Dock_Area_Bottom;

                private ZenlaNia.Controls.TextEditor projectIdEditor;
                private ZenlaNia.Controls.Label projectIdLabel;

                private ZenlaNia.Controls.CheckBox useRelativePathsCheckBox;

                private ZenlaNia.Controls.Button convertPathsButton;
                private ZenlaNia.Controls.Button correctPathsButton;


                private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
                private ZenlaNia.Controls.TextEditor attachmentsFolderPathEditor;
                private ZenlaNia.Controls.Label attachmentsFolderPathLabel;
                private ZenlaNia.Controls.Button resetAttachmentsFolderPathButton;
                private ZenlaNia.Controls.Button browseAttachmentsFolderPathButton;
                private System.Windows.Forms.PictureBox attachmentsFolderPathWarningPictureBox;
                private ZenlaNia.Controls.TextEditor attachmentsFolderPathSafeEditor;
                private ZenlaNia.Controls.Label attachmentsFolderPathSafeLabel;
                private System.Windows.Forms.Panel linePanel;
                private ZenlaNia.Controls.Label attachmentsFolderPathSafeShowInExplorerLabel;
                private ZenlaNia.Controls.Label attachmentsFolderPathShowInExplorerLabel;
                private ZenlaNia.Controls.Button refreshPathsButton;

                private ZenlaNia.Controls.Button applyButton;
                private ZenlaNia.Controls.CheckBox autoExportPdfAnnotationsCheckBox;
                private System.Windows.Forms.Panel pathsOtherOptionsPanel;
                private ZenlaNia.Controls.Label attachmentsFolderPathDBServerInfoLabel;

                private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
                private ZenlaNia.Controls.GroupBox autoRenameGroupBox;
                private ZenlaNia.Controls.TextEditor autoRenameSeparatorEditor;
                private System.Windows.Forms.TableLayoutPanel autoRenameLayoutPanel;
                private ZenlaNia.Controls.TextEditor autoRenamePropertyId1Editor;
                private ZenlaNia.Controls.TextEditor autoRenamePropertyId2Editor;
                private ZenlaNia.Controls.TextEditor autoRenamePropertyId3Editor;
                private ZenlaNia.Controls.TextEditor autoRenamePropertyId4Editor;
                private ZenlaNia.Controls.CheckBox autoRenameCheckBox;
                private ZenlaNia.Controls.Label autoRenameSeparatorLabel;
		private System.Windows.Forms.Panel variablesPanel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _variablesPanel_Toolbars_Dock_Area_Left;
		/// <summary>
		/// A second toolbars manager, separate from toolbarsManager, with its own four dock area
		/// fields around it.
		/// </summary>
		private ZenlaNia.Controls.ToolbarsManager variablesToolbarsManager;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _variablesPanel_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _variablesPanel_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _variablesPanel_Toolbars_Dock_Area_Top;
		private ZenlaNia.Controls.Label showProjectCacheFolderInExplorerLabel;
		private ZenlaNia.Controls.TextEditor projectCacheEditor;
                private ZenlaNia.Controls.Label projectCacheLabel;

		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl createdByModifiedByTabPageControl;
                private System.Windows.Forms.Panel createdByModifiedByPanel;
                private ZenlaNia.Controls.Button executeReplaceContactButton;
                private ZenlaNia.Controls.TextEditor createdByModifiedByReplaceByContactTextTextEditor;
                private ZenlaNia.Controls.RadioButton createdByModifiedByReplaceByContactTextRadioButton;
                private ZenlaNia.Controls.TextEditor createdByModifiedByReplaceByContactKeyTextEditor;
                private ZenlaNia.Controls.RadioButton createdByModifiedByReplaceByContactKeyRadioButton;
                private ZenlaNia.Controls.Label createdByModifiedByReplaceByContactLabel;
                private ZenlaNia.Controls.TextEditor createdByModifiedByExstingTextEditor;
                private ZenlaNia.Controls.Label createdByModifiedByExstingContactLabel;
                private ZenlaNia.Controls.Label createdByModifiedByTitleLabel;
                private ZenlaNia.Controls.Button cacheCloudAttachmentsButton;
                private ZenlaNia.Controls.TextEditor projectKeyEditor;
                private ZenlaNia.Controls.Label projectKeyLabel;
                private ZenlaNia.Controls.FormattedLinkLabel projectSizeLabel;
                private ZenlaNia.Controls.Button convertToUtcButton;
                private ZenlaNia.Controls.Label descriptionLabel;
                private ZenlaNia.Controls.FormattedLinkLabel projectSizeLabel2;
                private ZenlaNia.Controls.Label cloudDbLabel;
                private ZenlaNia.Controls.TextEditor cloudDbTextBox;
                private ZenlaNia.Controls.Label dataCenterLabel;
                private ZenlaNia.Controls.TextEditor dataCenterTextEditor;

                #endregion

                #region Variables

                /// <summary>
                /// Starts as false because C# sets bool fields to false, and stays false until code
                /// assigns it.
                /// </summary>
                private bool _hasPathsTabBeenOpened;

                /// <summary>
                /// Holds its type's default value until assigned.
                /// </summary>
                private ProjectPropertiesDialogTabPage _initialTabPage;

                /// <summary>
                /// Null until assigned, so code that reads it must handle null. As an IEnumerable
                /// it may be a deferred query, so enumerating it more than once can repeat that
                /// work.
                /// </summary>
                private IEnumerable<ContactInfo> _members;

                #endregion
        }
}

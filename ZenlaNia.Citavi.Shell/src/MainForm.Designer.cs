namespace ZenlaNia.Citavi.Shell
{
    #region Using

    using ShellResources = Properties.Resources;
    using System;
    using System.Collections.Generic;
    using ZenlaNia.Citavi.Metadata;
    using System.Windows.Forms;
    using Infragistics.Documents.Excel;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinEditors;
    using Infragistics.Win.UltraWinExplorerBar;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinGrid.ExcelExport;
    using Infragistics.Win.UltraWinPrintPreviewDialog;
    using Infragistics.Win.UltraWinSchedule;
    using Infragistics.Win.UltraWinStatusBar;
    using Infragistics.Win.UltraWinTabControl;
    using Infragistics.Win.UltraWinToolbars;
    using ZenlaNia.Citavi;
    using ZenlaNia.Citavi.Shell;
    using ZenlaNia.Citavi.Shell.Controls;
    using ZenlaNia.Citavi.Shell.Controls.Preview;
    using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
    using ZenlaNia.Citavi.Shell.Preview.Overview;
    using ZenlaNia.Citavi.Shell.Properties;
    using ZenlaNia.Collections;
    using ZenlaNia.Controls;
    using ZenlaNia.Pdf;
    #endregion Using
    partial class MainForm
    {
        #region Fields

        private System.ComponentModel.IContainer components;
        internal ZenlaNia.Controls.ToolbarsManager MainTBM;
        private ZenlaNia.Controls.Label headingLabel;
        internal ZenlaNia.Controls.StatusBar statusBar;
        private LocationSmartRepeater locationsSmartRepeater;
        private LocationSmartRepeater uriLocationsSmartRepeater;
        private ZenlaNia.Controls.UltraGrid referenceEditorNavigationGrid;
        private System.Windows.Forms.Timer busyAnimationDelayTimer;
        private System.Windows.Forms.Timer _updateBackgroundTaskStatusIconsCollectionChangedTimer;
        private System.Windows.Forms.Timer _updateBackgroundTaskStatusIconsCleanupTimer;
        private const int CONNECTIVITY_DELAY_SECONDS = 30; // Configurable delay in seconds
        private System.Threading.Timer _disconnectionTimer;
        private Reference _activeReference;
        internal ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl _previewControl;
        private object _collectionChangedTimerLockObj;
        internal List<(ZenlaNia.Citavi.Shell.Controls.Preview.PreviewControl previewControl, Location pdfAttachment)> _pdfExportPreviewTuples;
        private object _cleanupTimerLockObj;
        private DateTime _disconnectionStartTime;
        #endregion
    }
}

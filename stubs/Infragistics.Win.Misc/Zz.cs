// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Win.Misc { public class ZzProbeMarker {} }
namespace Infragistics.Win.FormattedLinkLabel { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinProgressBar { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinMaskedEdit { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinDataSource { public class ZzProbeMarker {} }
namespace Infragistics.Win.SpellChecker { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinPrintPreviewDialog { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinDock { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinDockManager { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinTabbedMdi { public class ZzProbeMarker {} }

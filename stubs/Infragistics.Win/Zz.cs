// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics { public class ZzProbeMarker {} }
namespace Infragistics.Shared { public class ZzProbeMarker {} }
namespace Infragistics.Shared.Serialization { public class ZzProbeMarker {} }
namespace Infragistics.Win { public class ZzProbeMarker {} }
namespace Infragistics.Win.Layout { public class ZzProbeMarker {} }
namespace Infragistics.Win.Printing { public class ZzProbeMarker {} }
namespace Infragistics.Win.AppStyling { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinScrollBar { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraMessageBox { public class ZzProbeMarker {} }
namespace Infragistics.Design.Shared.Styles { public class ZzProbeMarker {} }
namespace Infragistics.Design.Shared.Palette { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinToolTip { public class ZzProbeMarker {} }

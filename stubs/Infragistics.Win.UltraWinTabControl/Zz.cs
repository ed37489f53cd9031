// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Win.UltraWinTabControl { public class ZzProbeMarker {} }
namespace Infragistics.Win.UltraWinTabs { public class ZzProbeMarker {} }

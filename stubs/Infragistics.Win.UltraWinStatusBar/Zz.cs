// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Win.UltraWinStatusBar { public class ZzProbeMarker {} }

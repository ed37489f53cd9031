// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Win.UltraWinSchedule { public class ZzProbeMarker {} }

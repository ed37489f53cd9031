// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Win.UltraWinGrid.DocumentExport { public class ZzProbeMarker {} }

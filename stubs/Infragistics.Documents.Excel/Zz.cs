// Stand-in for the Infragistics WinForms suite (namespace markers, temporary).
namespace Infragistics.Documents.Excel { public class ZzProbeMarker {} }

// Stands in for AxWMPLib.AxWindowsMediaPlayer, the WinForms wrapper of the Windows Media Player
// ActiveX control. The player is a host these machines lack: creating the control fails as it does
// where the ActiveX class is not registered, and the program shows its "not supported" page.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AxWMPLib
{
	public class _WMPOCXEvents_MediaErrorEvent
	{
		public _WMPOCXEvents_MediaErrorEvent(object pMediaObject) { this.pMediaObject = pMediaObject; }
		public object pMediaObject;
	}

	public delegate void _WMPOCXEvents_MediaErrorEventHandler(object sender, _WMPOCXEvents_MediaErrorEvent e);

	/// <summary>Playback commands of the player.</summary>
	public interface IWMPControls
	{
		void play();
		void pause();
		void stop();
	}

	public class AxWindowsMediaPlayer : Control
	{
		const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

		public AxWindowsMediaPlayer()
		{
			throw new COMException("Class not registered: the Windows Media Player control is not installed on this machine.", REGDB_E_CLASSNOTREG);
		}

		public event EventHandler ErrorEvent;
		public event _WMPOCXEvents_MediaErrorEventHandler MediaError;

		public string URL { get; set; }
		public string uiMode { get; set; }
		public IWMPControls Ctlcontrols { get; }
	}
}

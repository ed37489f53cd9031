using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZenlaNia.Citavi.Shell
{
	/// <summary>Virtual key codes of the keys the program presses itself.</summary>
	public enum VirtualKeyCode : ushort
	{
		CONTROL = 0x11,
		VK_C = 0x43,
		VK_E = 0x45,
		F2 = 0x71
	}

	/// <summary>Mouse buttons the program presses itself.</summary>
	[Flags]
	public enum MouseFlag : uint
	{
		RightDown = 0x0008,
		RightUp = 0x0010
	}

	/// <summary>
	/// Presses keys and mouse buttons as if the user did, for the window that has the focus: on Windows through
	/// the system's input queue, elsewhere through the WinForms key sending (a mouse click there opens no
	/// context menu).
	/// </summary>
	public static class InputSimulator
	{
		const uint INPUT_MOUSE = 0, INPUT_KEYBOARD = 1, KEYEVENTF_KEYUP = 0x0002;

		[StructLayout(LayoutKind.Sequential)]
		struct MOUSEINPUT { public int dx, dy; public uint mouseData, dwFlags, time; public IntPtr dwExtraInfo; }

		[StructLayout(LayoutKind.Sequential)]
		struct KEYBDINPUT { public ushort wVk, wScan; public uint dwFlags, time; public IntPtr dwExtraInfo; }

		[StructLayout(LayoutKind.Explicit)]
		struct InputUnion
		{
			[FieldOffset(0)] public MOUSEINPUT mi;
			[FieldOffset(0)] public KEYBDINPUT ki;
		}

		[StructLayout(LayoutKind.Sequential)]
		struct INPUT
		{
			public uint type;
			public InputUnion u;
		}

		[DllImport("user32.dll", SetLastError = true)]
		static extern uint SendInput(uint numberOfInputs, INPUT[] inputs, int sizeOfInputStructure);

		[DllImport("user32.dll")]
		static extern bool SetCursorPos(int x, int y);

		static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

		static INPUT Key(VirtualKeyCode key, bool up) => new INPUT { type = INPUT_KEYBOARD, u = new InputUnion { ki = new KEYBDINPUT { wVk = (ushort)key, dwFlags = up ? KEYEVENTF_KEYUP : 0 } } };

		static void Send(params INPUT[] inputs) => SendInput((uint)inputs.Length, inputs, Marshal.SizeOf(typeof(INPUT)));

		static string SendKeysText(VirtualKeyCode key)
		{
			switch (key)
			{
				case VirtualKeyCode.F2: return "{F2}";
				case VirtualKeyCode.VK_C: return "c";
				case VirtualKeyCode.VK_E: return "e";
				default: return string.Empty;
			}
		}

		public static void SimulateKeyPress(VirtualKeyCode key)
		{
			if (IsWindows) Send(Key(key, false), Key(key, true));
			else SendKeys.SendWait(SendKeysText(key));
		}

		/// <summary>Presses the key while the modifier (Control) is held down.</summary>
		public static void SimulateModifiedKeyStroke(VirtualKeyCode modifier, VirtualKeyCode key)
		{
			if (IsWindows) Send(Key(modifier, false), Key(key, false), Key(key, true), Key(modifier, true));
			else SendKeys.SendWait((modifier == VirtualKeyCode.CONTROL ? "^" : string.Empty) + SendKeysText(key));
		}

		/// <summary>Presses and releases the mouse button at the screen position.</summary>
		public static void SimulateMouseClick(MouseFlag button, int x, int y)
		{
			if (!IsWindows) return;
			SetCursorPos(x, y);
			var up = button == MouseFlag.RightDown ? MouseFlag.RightUp : button;
			Send(new INPUT { type = INPUT_MOUSE, u = new InputUnion { mi = new MOUSEINPUT { dwFlags = (uint)button } } }, new INPUT { type = INPUT_MOUSE, u = new InputUnion { mi = new MOUSEINPUT { dwFlags = (uint)up } } });
		}
	}
}

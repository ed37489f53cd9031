/*
 * Writes a .lnk file: the constructor creates the shell's ShellLink COM object as IShellLinkW, the
 * write-only properties pass each value straight to it, and Save writes it through IPersistFile to
 * the path given at construction. Nothing reaches the disk until Save, so every property must be
 * set before it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;

namespace ZenlaNia.Installer.Library.COM
{
	/// <summary>
	/// A shell shortcut (.lnk) file, written through the Windows shell's ShellLink object. Where the
	/// shell is missing, creating the object throws.
	/// </summary>
	class ShellShortcut
	{
		#region Constructors

		internal ShellShortcut(string linkPath)
		{
			_linkPath = linkPath;
			_link = (IShellLinkW)new ShellLink();
		}

		#endregion

		#region Properties

		internal string Description
		{
			set { _link.SetDescription(value); }
		}

		internal int IconIndex
		{
			// The shell takes icon path and index in one call, so each setter stores its own part
			// and sends both again; whichever is set first is sent with the other's default.
			set { _iconIndex = value; _link.SetIconLocation(_iconPath, _iconIndex); }
		}

		internal string IconPath
		{
			set { _iconPath = value; _link.SetIconLocation(_iconPath, _iconIndex); }
		}

		/// <summary>
		/// The target the shortcut starts.
		/// </summary>
		internal string Path
		{
			set { _link.SetPath(value); }
		}

		internal string WorkingDirectory
		{
			set { _link.SetWorkingDirectory(value); }
		}

		#endregion

		#region Methods

		/// <summary>
		/// The true argument makes the saved file the link object's current file.
		/// </summary>
		internal void Save()
		{
			((IPersistFile)_link).Save(_linkPath, true);
		}

		#endregion

		#region Fields

		private int _iconIndex;
		private string _iconPath = string.Empty;
		private readonly IShellLinkW _link;
		private readonly string _linkPath;

		#endregion

		#region COM

		/// <summary>
		/// Only the CLSID matters here: creating this class with new makes the runtime create the
		/// shell's COM object, which has no managed members.
		/// </summary>
		[ComImport, Guid("00021401-0000-0000-C000-000000000046")]
		private class ShellLink
		{
		}

		/// <summary>
		/// The vtable order of IShellLinkW; only the setters are called.
		/// </summary>
		[ComImport, Guid("000214F9-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		private interface IShellLinkW
		{
			/// <summary>
			/// Calls go through the native vtable by slot, so these methods, getters included, must
			/// keep exactly this order; dropping or moving one would make every later call reach
			/// the wrong native method.
			/// </summary>
			void GetPath([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszFile, int cchMaxPath, IntPtr pfd, int fFlags);
			void GetIDList(out IntPtr ppidl);
			void SetIDList(IntPtr pidl);
			void GetDescription([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszName, int cchMaxName);
			void SetDescription([MarshalAs(UnmanagedType.LPWStr)] string pszName);
			void GetWorkingDirectory([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszDir, int cchMaxPath);
			void SetWorkingDirectory([MarshalAs(UnmanagedType.LPWStr)] string pszDir);
			void GetArguments([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszArgs, int cchMaxPath);
			void SetArguments([MarshalAs(UnmanagedType.LPWStr)] string pszArgs);
			void GetHotkey(out short pwHotkey);
			void SetHotkey(short wHotkey);
			void GetShowCmd(out int piShowCmd);
			void SetShowCmd(int iShowCmd);
			void GetIconLocation([Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder pszIconPath, int cchIconPath, out int piIcon);
			void SetIconLocation([MarshalAs(UnmanagedType.LPWStr)] string pszIconPath, int iIcon);
			void SetRelativePath([MarshalAs(UnmanagedType.LPWStr)] string pszPathRel, int dwReserved);
			void Resolve(IntPtr hwnd, int fFlags);
			void SetPath([MarshalAs(UnmanagedType.LPWStr)] string pszFile);
		}

		#endregion
	}
}

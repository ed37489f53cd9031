// Stands in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog, CommonFileDialogFilter and
// CommonFileDialogResult of the Windows API Code Pack: the Vista-style dialog is shown here as a plain
// WinForms OpenFileDialog, or a FolderBrowserDialog when IsFolderPicker is set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
	public enum CommonFileDialogResult
	{
		None = 0,
		Ok = 1,
		Cancel = 2
	}

	public class CommonFileDialogFilter
	{
		public CommonFileDialogFilter() { }

		public CommonFileDialogFilter(string displayName, string extensionList)
		{
			DisplayName = displayName;
			foreach (var extension in (extensionList ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
				Extensions.Add(extension.Trim().TrimStart('*', '.'));
		}

		public string DisplayName { get; set; }
		public Collection<string> Extensions { get; } = new Collection<string>();

		/// <summary>The filter in the form of a WinForms Filter entry ("Name|*.a;*.b").</summary>
		internal string ToWinFormsFilter()
		{
			var patterns = Extensions.Count == 0 ? "*.*" : string.Join(";", Extensions.Select(e => "*." + e));
			return (DisplayName ?? patterns) + "|" + patterns;
		}
	}

	public class CommonOpenFileDialog : IDisposable
	{
		List<string> _fileNames = new List<string>();

		public string Title { get; set; }
		public bool IsFolderPicker { get; set; }
		public bool Multiselect { get; set; }
		public string InitialDirectory { get; set; }
		public string DefaultDirectory { get; set; }
		public bool EnsureFileExists { get; set; }
		public bool EnsurePathExists { get; set; }
		public bool EnsureReadOnly { get; set; }
		public bool EnsureValidNames { get; set; }
		/// <summary>
		/// AllowNonFileSystemItems, AddToMostRecentlyUsedList and ShowPlacesList are stored but
		/// never read, unlike the real dialog, which hands them to the shell dialog.
		/// </summary>
		public bool AllowNonFileSystemItems { get; set; }
		public bool AddToMostRecentlyUsedList { get; set; } = true;
		public bool ShowPlacesList { get; set; } = true;
		public Collection<CommonFileDialogFilter> Filters { get; } = new Collection<CommonFileDialogFilter>();

		public string FileName
		{
			get
			{
				if (_fileNames.Count == 0)
					throw new InvalidOperationException("No file was chosen.");
				return _fileNames[0];
			}
		}

		public IEnumerable<string> FileNames => _fileNames;

		public CommonFileDialogResult ShowDialog() => Show(null);

		public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle) => Show(ownerWindowHandle == IntPtr.Zero ? null : new HandleOwner(ownerWindowHandle));

		public CommonFileDialogResult ShowDialog(IWin32Window owner) => Show(owner);

		public CommonFileDialogResult ShowDialog(System.Windows.DependencyObject owner)
		{
			var window = owner as System.Windows.Window ?? (owner == null ? null : System.Windows.Window.GetWindow(owner));
			return window == null ? Show(null) : ShowDialog(new System.Windows.Interop.WindowInteropHelper(window).Handle);
		}

		CommonFileDialogResult Show(IWin32Window owner)
		{
			_fileNames.Clear();
			string startDirectory = string.IsNullOrEmpty(InitialDirectory) ? DefaultDirectory : InitialDirectory;
			DialogResult result;
			if (IsFolderPicker)
			{
				// The folder picker here yields one folder even when Multiselect is set, and it
				// ignores Filters and EnsurePathExists. The real picker can return several
				// folders.
				using (var dialog = new FolderBrowserDialog { Description = Title ?? string.Empty, SelectedPath = startDirectory ?? string.Empty, ShowNewFolderButton = !EnsureReadOnly })
				{
					result = dialog.ShowDialog(owner);
					if (result == DialogResult.OK)
						_fileNames.Add(dialog.SelectedPath);
				}
			}
			else
			{
				using (var dialog = new OpenFileDialog())
				{
					dialog.Title = Title ?? string.Empty;
					dialog.InitialDirectory = startDirectory ?? string.Empty;
					dialog.Multiselect = Multiselect;
					dialog.CheckFileExists = EnsureFileExists;
					dialog.CheckPathExists = EnsurePathExists;
					dialog.ValidateNames = EnsureValidNames;
					dialog.ReadOnlyChecked = EnsureReadOnly;
					dialog.Filter = string.Join("|", Filters.Select(f => f.ToWinFormsFilter()));
					result = dialog.ShowDialog(owner);
					if (result == DialogResult.OK)
						_fileNames.AddRange(dialog.FileNames);
				}
			}
			return result == DialogResult.OK ? CommonFileDialogResult.Ok : CommonFileDialogResult.Cancel;
		}

		/// <summary>
		/// Dispose does nothing here, whereas the real dialog releases its native shell dialog.
		/// </summary>
		public void Dispose() { }

		/// <summary>Wraps a native window handle as the owner of a WinForms dialog.</summary>
		sealed class HandleOwner : IWin32Window
		{
			public HandleOwner(IntPtr handle) { Handle = handle; }
			public IntPtr Handle { get; }
		}
	}
}

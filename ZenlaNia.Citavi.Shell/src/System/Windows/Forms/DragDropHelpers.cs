using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using DragDropLib;
using ComIDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace System.Windows.Forms
{
	using Color = System.Drawing.Color;
	using Point = System.Drawing.Point;

	/// <summary>
	/// The shell's drag images over the program's drop targets: a drop target passes its drag events on, and the
	/// shell draws the image and text of the dragged data. Where the shell has no drag image helper (not on
	/// Windows), the drag goes on without an image.
	/// </summary>
	public static class DropTargetHelper
	{
		static readonly Guid DragDropHelperClassId = new Guid("4657278A-411B-11D2-839A-00C04FD918D0");
		static IDropTargetHelper _instance;
		static bool _created;

		internal static object CreateDragDropHelper()
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT) return null;
			try
			{
				var type = Type.GetTypeFromCLSID(DragDropHelperClassId, false);
				return type == null ? null : Activator.CreateInstance(type);
			}
			catch (COMException)
			{
				return null;
			}
		}

		static IDropTargetHelper Instance
		{
			get
			{
				if (!_created)
				{
					_created = true;
					_instance = CreateDragDropHelper() as IDropTargetHelper;
				}
				return _instance;
			}
		}

		public static void DragEnter(Control control, IDataObject data, Point cursorOffset, DragDropEffects effect)
		{
			if (Instance != null && data is ComIDataObject) SwfDropTargetHelperExtensions.DragEnter(Instance, control, data, cursorOffset, effect);
		}

		public static void DragLeave(Control control) => Instance?.DragLeave();

		public static void DragOver(Point cursorOffset, DragDropEffects effect)
		{
			if (Instance != null) SwfDropTargetHelperExtensions.DragOver(Instance, cursorOffset, effect);
		}

		public static void Drop(IDataObject data, Point cursorOffset, DragDropEffects effect)
		{
			if (Instance != null && data is ComIDataObject) SwfDropTargetHelperExtensions.Drop(Instance, data, cursorOffset, effect);
		}
	}

	/// <summary>
	/// Starts a drag of the program's entities with a drag image: the data goes into a data object under the
	/// given names, the image is handed to the shell (where there is one) and the drag runs.
	/// </summary>
	public static class DragSourceHelper
	{
		public static DragDropEffects DoDragDrop(Control control, Bitmap dragImage, Point cursorOffset, DragDropEffects allowedEffects, params KeyValuePair<string, object>[] data)
		{
			var dataObject = new DataObject();
			foreach (var item in data) dataObject.SetData(item.Key, item.Value);

			if (dragImage != null && DropTargetHelper.CreateDragDropHelper() is IDragSourceHelper sourceHelper)
			{
				var image = new ShDragImage
				{
					sizeDragImage = new Win32Size { cx = dragImage.Width, cy = dragImage.Height },
					ptOffset = SwfDragDropLibExtensions.ToWin32Point(cursorOffset),
					hbmpDragImage = dragImage.GetHbitmap(),
					crColorKey = Color.Magenta.ToArgb() & 0xFFFFFF
				};
				try
				{
					sourceHelper.InitializeFromBitmap(ref image, dataObject);
				}
				catch (COMException)
				{
				}
			}

			return control.DoDragDrop(dataObject, allowedEffects);
		}
	}

	public static class SwfDataObjectExtensions
	{
		/// <summary>
		/// Sets the text the shell shows under the drag image: <paramref name="format"/> with "%1" standing for
		/// <paramref name="insert"/>.
		/// </summary>
		public static void SetDropDescription(this IDataObject data, DropImageType type, string format = null, string insert = null)
		{
			if (data == null) return;

			var description = new DropDescription { type = (int)type, szMessage = format ?? string.Empty, szInsert = insert ?? string.Empty };
			var size = Marshal.SizeOf(typeof(DropDescription));
			var bytes = new byte[size];
			var pointer = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.StructureToPtr(description, pointer, false);
				Marshal.Copy(pointer, bytes, 0, size);
			}
			finally
			{
				Marshal.FreeHGlobal(pointer);
			}

			try
			{
				data.SetData("DropDescription", new MemoryStream(bytes));
			}
			catch (Exception exception) when (exception is ExternalException || exception is InvalidOperationException)
			{
				// A data object of another program may refuse new formats; the drag goes on without the text.
			}
		}
	}
}

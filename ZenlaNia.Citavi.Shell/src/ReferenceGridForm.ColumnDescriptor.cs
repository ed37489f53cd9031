/*
 * Read-only record of one grid column in ReferenceGridForm: its key, visible position and width,
 * set once through the constructor and then only read back.
 */
using Microsoft.Data.SqlClient;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Controls;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using System.Collections.Concurrent;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid.ExcelExport;

namespace ZenlaNia.Citavi.Shell
{
	public sealed partial class ReferenceGridForm : ProjectShellForm, ISupportReferenceSelection
	{
		internal struct ColumnDescriptor
		{
			#region Fields

			private string _key;
			private int _visiblePosition;
			private int _width;

			#endregion

			#region Constructors

			/// <summary>
			/// Stores the values as given, without checks; a default instance has a null key and
			/// zero position and width.
			/// </summary>
			public ColumnDescriptor(string key, int visiblePosition, int width)
			{
				_key = key;
				_visiblePosition = visiblePosition;
				_width = width;
			}

			#endregion

			#region Properties

			public string Key
			{
				get { return _key; }
			}

			public int VisiblePostion
			{
				get { return _visiblePosition; }
			}

			public int Width
			{
				get { return _width; }
			}

			#endregion
		}
	}
}

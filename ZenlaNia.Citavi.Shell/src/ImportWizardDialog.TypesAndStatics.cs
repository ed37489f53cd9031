/*
 * Holds the nested types and static state of the import wizard. DoWorkArgument bundles a root
 * folder, a search depth and a file list for a file search. The static fields are shared by every
 * wizard instance in the process, so the values stored in them outlive a single dialog.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Collections;
using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Management;
using Strings = ZenlaNia.Resources.Strings;
using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ZenlaNia.Citavi.Shell.Controls;
using ZenlaNia.Citavi.Shell.Controls.SmartRepeaters;
using ZenlaNia.Citavi.Shell.Dialogs;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Citavi.WordAddIn;
using ZenlaNia.Pdf;
using Label = ZenlaNia.Controls.Label;
using MessageBox = System.Windows.Forms.MessageBox;
using UltraTreeNode = Infragistics.Win.UltraWinTree.UltraTreeNode;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZenlaNia.Citavi.Shell;

public partial class ImportWizardDialog : ProjectShellForm
{
	private class DoWorkArgument
	{
		public string RootFolderPath { get; set; }
		public SearchOption SearchOption { get; set; }
		public List<string> FilePaths { get; set; }
	}

	/// <summary>
	/// The numeric values do not follow declaration order: TabularTextFile is 3 while Online is 2,
	/// and PdfDocuments is 5 while Bibliograhy is 4.
	/// </summary>
	private enum ImportSourceSelection
	{
		Application = 0,
		TaggedTextFile = 1,
		TabularTextFile = 3,
		Online = 2,
		PdfDocuments = 5,
		Bibliograhy = 4,
		NVivo = 6,
		LocatorPiped = 7
	}

	/// <summary>
	/// Kept sorted by its string key, so enumeration yields entries in key order.
	/// </summary>
	private static SortedDictionary<string, EncodingInfo> _encodingDic = new SortedDictionary<string, EncodingInfo>();

	/// <summary>
	/// Starts at NVivo until a wizard stores another value.
	/// </summary>
	private static ImportSourceSelection _lastImportSourceSelection = ImportSourceSelection.NVivo;

	private static bool _personParsingCheckboxChecked = true;

	private static bool _encodingCheckBoxChecked = true;

	private static bool _pdfImportRenameFileCheckboxChecked = false;

	private static AttachmentAction _pdfImportAttachmentAction = AttachmentAction.None;
}

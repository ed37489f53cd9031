using System;
using System.IO;
using System.Windows.Forms;
using ZenlaNia.Citavi.DataExchange;
using ZenlaNia.Drawing;

namespace ZenlaNia.Citavi.Shell.Controls.DataExchange
{
	/// <summary>
	/// The step of the import wizard that imports a reference list (bibliography): the entries found in
	/// the pasted text or the chosen file are listed, and the user checks those to import.
	/// </summary>
	public class BibliographyImportControl : CitaviUserControl
	{
		#region Fields

		BibliographyDocument _bibliographyDocument;
		string _bibliographyText = string.Empty;
		string _fileName = string.Empty;
		CheckedListBox entriesListBox;
		bool _eventsSuspended;

		#endregion

		#region Constructors

		public BibliographyImportControl()
		{
			entriesListBox = new CheckedListBox();
			entriesListBox.CheckOnClick = true;
			entriesListBox.Dock = DockStyle.Fill;
			entriesListBox.IntegralHeight = false;
			entriesListBox.HorizontalScrollbar = true;
			entriesListBox.ItemCheck += entriesListBox_ItemCheck;
			Controls.Add(entriesListBox);
		}

		#endregion

		#region Properties

		/// <summary>
		/// The entries found in the file (when one is set) or in the text; they are looked for again
		/// after the text or the file changed.
		/// </summary>
		public BibliographyDocument BibliographyDocument
		{
			get
			{
				if (_bibliographyDocument == null) LoadDocument();
				return _bibliographyDocument;
			}
		}

		public string BibliographyText
		{
			get { return _bibliographyText; }
			set
			{
				value = value ?? string.Empty;
				if (value == _bibliographyText) return;
				_bibliographyText = value;
				_bibliographyDocument = null;
				if (string.IsNullOrEmpty(_fileName)) LoadDocument();
			}
		}

		public string FileName
		{
			get { return _fileName; }
			set
			{
				value = value ?? string.Empty;
				if (value == _fileName) return;
				_fileName = value;
				_bibliographyDocument = null;
				LoadDocument();
			}
		}

		#endregion

		#region Methods

		public new void ChangeColorScheme(ColorScheme colorScheme)
		{
			ColorScheme = colorScheme;
		}

		void LoadDocument()
		{
			_bibliographyDocument = !string.IsNullOrEmpty(_fileName) && File.Exists(_fileName)
				? new BibliographyDocument(new FileInfo(_fileName), Program.Engine)
				: new BibliographyDocument(_bibliographyText, Program.Engine);
			_bibliographyDocument.FindBibliograhyEntries();

			_eventsSuspended = true;
			try
			{
				entriesListBox.BeginUpdate();
				entriesListBox.Items.Clear();
				foreach (var entry in _bibliographyDocument) entriesListBox.Items.Add(entry, entry.Checked);
			}
			finally
			{
				entriesListBox.EndUpdate();
				_eventsSuspended = false;
			}
		}

		/// <summary>
		/// True when at least one entry is checked, so there is something to import.
		/// </summary>
		public new bool Validate()
		{
			return BibliographyDocument.Validate();
		}

		void entriesListBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (_eventsSuspended) return;
			((BibliographyEntry)entriesListBox.Items[e.Index]).Checked = e.NewValue == CheckState.Checked;
		}

		#endregion
	}
}

/*
 * Loads text from a string or a file and splits it into lines, turning each line longer than 30
 * characters into a BibliographyEntry. Entries that come after a bibliography heading line are
 * checked, and if no heading is found every entry is checked. CreateDataExchangeProperties then
 * converts only the checked entries through the engine. The list serves data binding through
 * IBindingList and ITypedList: Add, Clear and item changes raise ListChanged, while sorting,
 * searching and AddNew are not supported.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi;
using System.IO;
using ZenlaNia.Citavi.Metadata;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
	public sealed class BibliographyDocument : List<BibliographyEntry>, IBindingList, IList, ICollection, IEnumerable, ITypedList
	{
		private string _fileName;
		private string _text;

		//
		// Public constructors
		//
		public BibliographyDocument(string content, CitaviEngine engine)
		{
			_text = content;
			// Each "\r\n" first becomes "\n\n" and is then reduced to one break. A single Replace
			// pass turns three breaks into two, so blank lines can remain; the line regex in
			// FindBibliograhyEntries skips empty lines anyway.
			_text = _text.Replace("\r", "\n");
			_text = _text.Replace("\n\n", "\n");
			Engine = engine;
		}

		public BibliographyDocument(FileInfo fileName, CitaviEngine engine)
		{
			_fileName = fileName.FullName;
			Initialize();
			Engine = engine;
		}

		//
		// Public properties
		//
		public string Content { get; set; }

		CitaviEngine Engine { get; set; }

		public string Pattern { get; set; }

		public int Index { get; set; }

		public int Length { get; set; }

		public string Text { get { return _text; } }

		//
		// Public methods
		//
		public new void Add(BibliographyEntry bibliographyEntry)
		{
			base.Add(bibliographyEntry);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1));
		}

		/// <summary>
		/// Reset is raised after the items are removed.
		/// </summary>
		public new void Clear()
		{
			base.Clear();
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, 0));
		}

		public List<DataExchangeProperty> CreateDataExchangeProperties()
		{
			List<DataExchangeProperty> dataExchangeProperties = new List<DataExchangeProperty>();

			foreach(var entry in this)
			{
				if(entry.Checked)
				{
					// The cast assumes the entry returns a DataExchangeProperty.
					dataExchangeProperties.Add((DataExchangeProperty)entry.CreateDataExchangeProperty(Engine));
				}
			}

			return dataExchangeProperties;
		}


		private void Initialize()
		{
			_text = new FileImportSupport().ReadFile(_fileName, -1);

			// Unlike the string constructor, text without "\r" is left as read, so its "\n\n"
			// pairs stay.
			if(_text.IndexOf("\r") != -1)
			{
				_text = _text.Replace("\r", "\n");
				_text = _text.Replace("\n\n", "\n");
			}
		}

		/// <summary>
		/// Matches a whole line that holds only one heading word, with optional leading non-word
		/// characters and trailing whitespace, in any letter case. Because of "n*",
		/// "Literaturangabe" also matches.
		/// </summary>
		private static Regex _defaultRegex = new Regex(@"^\W*(?<HEADER>Literatur|Literaturliste|Literaturangaben*|Literaturverzeichnis|References|Bibliography)\s*$",RegexOptions.IgnoreCase | RegexOptions.Multiline);

		public void FindBibliograhyEntries()
		{
			// Clear raises Reset, so bound views drop the entries from an earlier run.
			Clear();

			bool selected = false;
			bool found = false;

			
			// With Multiline, "." never crosses "\n" and "^.+?$" needs at least one character, so
			// each match is one non-empty line.
			var matchCollection = Regex.Matches(_text,@"^.+?$",RegexOptions.IgnoreCase | RegexOptions.Multiline);		
			
			foreach(Match match in matchCollection)
			{
				var entry = new BibliographyEntry();
				
				// Headings are only tested on lines of 30 characters or fewer, so a longer heading
				// line becomes an entry.
				if(match.Value.Length > 30)
				{
					if(Regex.IsMatch(match.Value, @"^\s*\d+\W",RegexOptions.Multiline))
					{
						// For "12. Smith, J., A long title here", the prefix "12. " has length 4,
						// so Index becomes match.Index + 4 and Length becomes match.Length - 4.
						// Content is trimmed and can be shorter than Length.
						var index = Regex.Match(match.Value, @"^\s*\d+\W\s*",RegexOptions.Multiline).Value;

						entry.Content = match.Value.Substring(index.Length).Trim();
						entry.Index = match.Index + index.Length;
						entry.Length = match.Length - index.Length;
					}
					else
					{
						entry.Content = match.Value.Trim();
						entry.Index = match.Index;
						entry.Length = match.Length;
					}
					
					// Lines before the first heading stay unchecked, and every later line is
					// checked.
					entry.Checked = selected;
					
					Add(entry);

				}
				else if (_defaultRegex.IsMatch(match.Value))
				{
					selected = true;
					found = true;
				}
			}

			// With no heading anywhere, every line is treated as part of the bibliography.
			if(!found)
			{
				this.ForEach(item =>
					{
						item.Checked = true;
					} );
			}
		}

		/// <summary>
		/// Clears only the document-level values; the entries stay in the list.
		/// </summary>
		public void Reset()
		{
			Content = string.Empty;
			Pattern = string.Empty;
			
			Success = false;

			Index = 0;
			Length = 0;
		}

		public bool Validate()
		{
			// True when at least one entry is checked.
			return this.Find(item => item.Checked) != null;
		}

		
		public bool Success;


		#region IBindingList

		void Item_Changed(object sender, EventArgs e)
		{
			// IndexOf gives -1 when the sender is not an entry of this list.
			int index = IndexOf(sender as BibliographyEntry);
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, -1));
		}

		private void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
				onListChanged(this, ev);
		}

		#endregion

		#region IBindingList implementierung
		ListChangedEventHandler onListChanged;
		event ListChangedEventHandler IBindingList.ListChanged
		{
			add
			{
				onListChanged += value;
			}
			remove
			{
				onListChanged -= value;
			}
		}

		bool IBindingList.AllowEdit
		{
			get
			{
				return true;
			}
		}

		bool IBindingList.AllowNew
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.AllowRemove
		{
			get
			{
				return true;
			}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.SupportsSearching
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.SupportsSorting
		{
			get
			{
				return false;
			}
		}

		object IBindingList.AddNew()
		{
			throw new NotSupportedException();
		}

		bool isSorted;
		bool IBindingList.IsSorted
		{
			get
			{
				return isSorted;
			}
		}

		ListSortDirection listSortDirection;
		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				return listSortDirection;
			}
		}

		PropertyDescriptor sortProperty;
		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				return sortProperty;
			}
		}

		/// <summary>
		/// Records the property and reports IsSorted, but the entries themselves are not reordered.
		/// </summary>
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			isSorted = true;
			sortProperty = property;
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			return -1;
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			sortProperty = null;
		}

		void IBindingList.RemoveSort()
		{
			isSorted = false;
			sortProperty = null;
		}
		#endregion

		#region ITypedList Member

		/// <summary>
		/// The listAccessors argument is ignored, so every level gets the same entry columns.
		/// </summary>
		PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			ArrayList props = new ArrayList(TypeDescriptor.GetProperties(typeof(BibliographyEntry)));
			return (GetPropertyDescriptorCollection(props));
		}

		/// <summary>
		/// Accessors whose property types are A and B give "A_B"; with no accessors, the class name
		/// is returned.
		/// </summary>
		string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
		{
			string name = "";

			if (listAccessors != null)
			{
				foreach (PropertyDescriptor pd in listAccessors)
				{
					name = name + pd.PropertyType.Name + "_";
				}
				name = name.TrimEnd('_');
			}
			else
				name = this.GetType().Name;

			return name;
		}

		private PropertyDescriptorCollection GetPropertyDescriptorCollection(ArrayList properties)
		{
			// Has two fixed slots: Checked goes to column 0 and Content to column 1. Other
			// properties are dropped, and a slot stays null if no property passes the filter under
			// that name.
			PropertyDescriptor[] propDesArr = new PropertyDescriptor[2];

			foreach (PropertyDescriptor propDes in properties)
			{
				if (!propDes.Attributes.Matches(new Attribute[] { new BindableAttribute(false) }))
				{
					if (propDes.DisplayName == "Checked")
						propDesArr.SetValue(propDes, 0);
					else if (propDes.DisplayName == "Content")
						propDesArr.SetValue(propDes, 1);
				}
			}
			return new PropertyDescriptorCollection(propDesArr);
		}
		#endregion
	}
}

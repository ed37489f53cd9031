/*
 * Holds the rows of a search-and-replace field list for data binding. Each row pairs a project
 * with a virtual search field, carries a checked state that notifies binding only on a real
 * change, and shows a display name. The collection is sortable through its base class and fills
 * itself from a given list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell
{
	internal class SearchReplaceDisplayCollection : Collections.SortableBindingList<SearchReplaceDisplayItem>
	{
		public SearchReplaceDisplayCollection(List<SearchReplaceDisplayItem> searchReplaceItems)
		{
			((List<SearchReplaceDisplayItem>)Items).AddRange(searchReplaceItems);
		}

		/// <summary>
		/// Exposes the protected ApplySortCore so callers can sort by a property and direction
		/// directly.
		/// </summary>
		public void Sort(PropertyDescriptor property, ListSortDirection direction)
		{
			this.ApplySortCore(property, direction);
		}

		protected override Comparison<SearchReplaceDisplayItem> GetComparer(PropertyDescriptor property)
		{
			return null;
		}
	}

	internal class SearchReplaceDisplayItem : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		private void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		public SearchReplaceDisplayItem(Project project, Search.VirtualSearchField virtualSearchField)
		{
			Project = project;
			VirtualSearchField = virtualSearchField;
		}

		private bool _isChecked;
		public bool IsChecked
		{
			get => _isChecked;
			set
			{
				// Setting an equal value returns early, so no PropertyChanged is raised when
				// nothing changes.
				if (value == _isChecked) return;
				_isChecked = value;
				OnPropertyChanged(nameof(IsChecked));
			}
		}

		public string Name
		{
			get
			{
				// Custom fields 1 to 9 show the project's localized label for that field. Any
				// other field type falls back to the field's ToString.
				switch (VirtualSearchField.VirtualSearchFieldType)
				{
					case Search.VirtualSearchFieldType.CustomField1:
						return Metadata.ReferencePropertyDescriptor.CustomField1.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField2:
						return Metadata.ReferencePropertyDescriptor.CustomField2.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField3:
						return Metadata.ReferencePropertyDescriptor.CustomField3.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField4:
						return Metadata.ReferencePropertyDescriptor.CustomField4.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField5:
						return Metadata.ReferencePropertyDescriptor.CustomField5.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField6:
						return Metadata.ReferencePropertyDescriptor.CustomField6.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField7:
						return Metadata.ReferencePropertyDescriptor.CustomField7.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField8:
						return Metadata.ReferencePropertyDescriptor.CustomField8.GetNameLocalized(Project);
					case Search.VirtualSearchFieldType.CustomField9:
						return Metadata.ReferencePropertyDescriptor.CustomField9.GetNameLocalized(Project);
					default:
						return VirtualSearchField.ToString();
				}
			}
		}

		internal Project Project { get; private set; }
		internal Search.VirtualSearchField VirtualSearchField { get; private set; }
	}
}

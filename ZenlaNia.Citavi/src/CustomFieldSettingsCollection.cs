/*
 * Keeps a project's custom field settings in a list that outside code can read and enumerate but
 * not change: every mutating IList or ICollection member throws. Internal code fills the list
 * through Add, the two loaders or the property indexer, which creates a setting the first time a
 * custom field is asked for. The ProjectSettings setter pushes its value into every contained
 * setting, so it must be assigned again after the list is replaced, for example by JSON through
 * Items. SaveXml writes one CustomFieldSettings element per item, which LoadC4Settings reads back,
 * while LoadC2Settings reads an older fixed layout.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenlaNia.Controls;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi
{
	[JsonObject] [Serializable]
	public sealed class CustomFieldSettingsCollection : IList<CustomFieldSettings>
	{
		private ProjectSettings _projectSettings;
		/// <summary>
		/// Json.NET reads and writes the list through this private property, and its setter
		/// replaces the list without setting ProjectSettings on the new items.
		/// </summary>
		[JsonProperty]
		private List<CustomFieldSettings> Items { get => _innerList; set => _innerList = value; }

		/// <summary>
		/// The chained constructor runs first and assigns ProjectSettings while the list is still
		/// empty, and each clone then receives projectSettings itself.
		/// </summary>
		internal CustomFieldSettingsCollection(ProjectSettings projectSettings, CustomFieldSettingsCollection settings) : this(projectSettings)
		{
			foreach (var item in settings._innerList)
				_innerList.Add(item.Clone(projectSettings));
		}

		List<CustomFieldSettings> _innerList = new List<CustomFieldSettings>();

		internal CustomFieldSettingsCollection(ProjectSettings projectSettings)
		{
			ProjectSettings = projectSettings;
		}

		[JsonConstructor]
		private CustomFieldSettingsCollection()
		{

		}

		[JsonIgnore]
		public int Count => _innerList.Count;
		[JsonIgnore]
		internal ProjectSettings ProjectSettings
		{
			get
			{
				return _projectSettings;
			}
			set
			{
				_projectSettings = value;

				foreach (var setting in _innerList)
					setting.ProjectSettings = _projectSettings;
			}
		}

		public CustomFieldSettings this[int index] { get => _innerList[index]; set => throw new InvalidOperationException("This collection is read-only."); }

		/// <summary>
		/// Returns the first item whose Property == property. If there is none and property is a
		/// custom field, a new setting is created, appended and returned, so reading this indexer
		/// can grow Count. For any other property it throws ArgumentOutOfRangeException.
		/// </summary>
		public CustomFieldSettings this[Metadata.ReferencePropertyDescriptor property]
		{
			get
			{
				var setting = _innerList.Find(item => item.Property == property);

				if (setting != null)
					return setting;

				if (!property.IsCustomField)
					throw new ArgumentOutOfRangeException("property", "This is not a custom field property.");

				setting = new CustomFieldSettings(ProjectSettings, property);
				_innerList.Add(setting);

				return setting;
			}

		}
		internal void Add(CustomFieldSettings customFieldSetting)
		{
			_innerList.Add(customFieldSetting);
		}
		internal void LoadC2Settings(XmlReader r, Version version)
		{
			var supportsCompareType = version > new Version(2, 4, 7, 3);
			var supportsDefaultValue = version > new Version(2, 4, 9, 6);

			// It is guaranteed, that there are 4 entries

			// Custom field 1

			var customFiledSetting = new CustomFieldSettings(ProjectSettings, Metadata.ReferencePropertyDescriptor.CustomField1);

			// Field 1's compare type is read where the reader already stands, without seeking, so
			// the caller must leave the reader there.
			if (supportsCompareType)
				customFiledSetting.CompareType = r.ReadEnum<CompareType>();

			if (supportsDefaultValue)
			{
				r.ReadToFollowing("FreeText1DefaultValue");
				customFiledSetting.DefaultValue = r.ReadElementContentAsString().Clean();
			}

			if (version > new Version(2, 3, 5, 23))
				// New in 2.3.5.24
				r.ReadToFollowing("FreeText1LabelName"); 

			customFiledSetting.LabelText = r.ReadElementContentAsString().Clean();

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText1ShowAsDropDown");
				// true maps to DropDownStyle.Left, false to DropDownStyle.DropDown.
				customFiledSetting.DropDownStyle = r.ReadElementContentAsBoolean() ? DropDownStyle.Left : DropDownStyle.DropDown;
			}

			_innerList.Add(customFiledSetting);

			// Custom field 2

			customFiledSetting = new CustomFieldSettings(ProjectSettings, Metadata.ReferencePropertyDescriptor.CustomField2);

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText2CompareType");
				customFiledSetting.CompareType = r.ReadEnum<CompareType>();
			}

			if (supportsDefaultValue)
			{
				r.ReadToFollowing("FreeText2DefaultValue");
				customFiledSetting.DefaultValue = r.ReadElementContentAsString().Clean();
			}

			r.ReadToFollowing("FreeText2LabelName");
			customFiledSetting.LabelText = r.ReadElementContentAsString().Clean();

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText2ShowAsDropDown");
				customFiledSetting.DropDownStyle = r.ReadElementContentAsBoolean() ? DropDownStyle.Left : DropDownStyle.DropDown;
			}
			_innerList.Add(customFiledSetting);

			// Custom field 3

			customFiledSetting = new CustomFieldSettings(ProjectSettings, Metadata.ReferencePropertyDescriptor.CustomField3);

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText3CompareType");
				customFiledSetting.CompareType = r.ReadEnum<CompareType>();
			}

			if (supportsDefaultValue)
			{
				r.ReadToFollowing("FreeText3DefaultValue");
				customFiledSetting.DefaultValue = r.ReadElementContentAsString().Clean();
			}

			r.ReadToFollowing("FreeText3LabelName");
			customFiledSetting.LabelText = r.ReadElementContentAsString().Clean();

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText3ShowAsDropDown");
				customFiledSetting.DropDownStyle = r.ReadElementContentAsBoolean() ? DropDownStyle.Left : DropDownStyle.DropDown;
			}
			_innerList.Add(customFiledSetting);

			// Custom field 4

			customFiledSetting = new CustomFieldSettings(ProjectSettings, Metadata.ReferencePropertyDescriptor.CustomField4);

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText4CompareType");
				customFiledSetting.CompareType = r.ReadEnum<CompareType>();
			}

			if (supportsDefaultValue)
			{
				r.ReadToFollowing("FreeText4DefaultValue");
				customFiledSetting.DefaultValue = r.ReadElementContentAsString().Clean();
			}

			r.ReadToFollowing("FreeText4LabelName");
			customFiledSetting.LabelText = r.ReadElementContentAsString().Clean();

			if (supportsCompareType)
			{
				r.ReadToFollowing("FreeText4ShowAsDropDown");
				customFiledSetting.DropDownStyle = r.ReadElementContentAsBoolean() ? DropDownStyle.Left : DropDownStyle.DropDown;
			}
			_innerList.Add(customFiledSetting);
		}

        /// <summary>
        /// ReadSubtree keeps LoadXml's loop within one CustomFieldSettings element. Disposing the
        /// subtree reader leaves the outer reader on that element's end tag, ready for the next
        /// sibling. Other element names are skipped, and LoadXml attaches ProjectSettings without
        /// raising events.
        /// </summary>
        internal void LoadC4Settings(XmlReader r)
        {
            while (r.ReadToElement())
            {
                if (r.Name == "CustomFieldSettings")
                {
                    using (var s = r.ReadSubtree())
                    {
                        var customFieldSettings = new CustomFieldSettings();
                        customFieldSettings.LoadXml(ProjectSettings, s);
                        _innerList.Add(customFieldSettings);
                    }
                }
            }
        }
		public bool Contains(CustomFieldSettings item)
		{
			return _innerList.Contains(item);
		}
		public IEnumerator<CustomFieldSettings> GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		public int IndexOf(CustomFieldSettings item)
		{
			return _innerList.IndexOf(item);
		}
		/// <summary>
		/// Items are written in list order under the element name that LoadC4Settings looks for.
		/// </summary>
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);

			foreach (var setting in this)
				setting.SaveXml(w, "CustomFieldSettings");

			w.WriteEndElement();
		}
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _innerList.GetEnumerator();
		}

		void IList<CustomFieldSettings>.Insert(int index, CustomFieldSettings item)
		{
			throw new InvalidOperationException("This collection is read-only.");
		}
		void IList<CustomFieldSettings>.RemoveAt(int index)
		{
			throw new InvalidOperationException("This collection is read-only.");
		}
		void ICollection<CustomFieldSettings>.Add(CustomFieldSettings item)
		{
			throw new InvalidOperationException("This collection is read-only.");
		}
		void ICollection<CustomFieldSettings>.Clear()
		{
			throw new InvalidOperationException("This collection is read-only.");
		}
		/// <summary>
		/// Copying out is allowed because it leaves the list unchanged.
		/// </summary>
		void ICollection<CustomFieldSettings>.CopyTo(CustomFieldSettings[] array, int arrayIndex)
		{
			_innerList.CopyTo(array, arrayIndex);
		}
		bool ICollection<CustomFieldSettings>.IsReadOnly
		{
			get
			{
				return true;
			}
		}
		bool ICollection<CustomFieldSettings>.Remove(CustomFieldSettings item)
		{
			throw new InvalidOperationException("This collection is read-only.");
		}
	}
}

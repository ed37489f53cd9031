/*
 * Holds the editable settings of one reference custom field: how its values are compared, its
 * default value, its drop-down style and its label. Each public setter ignores an unchanged value.
 * Otherwise it calls RaiseProjectSettingsChanged, which turns the field's property id into a
 * settings-changed event on the owning project when one is attached. State is saved as JSON
 * through the private fields and the ReferencePropertyId property, and as XML through SaveXml and
 * LoadXml. The loaders write the backing fields directly, so loading raises no events, while Clone
 * goes through the setters.
 */
using System;
using System.Collections;
using ZenlaNia.Controls;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi
{
	[Serializable]
	public class CustomFieldSettings
	{
		[JsonProperty(PropertyName = "CompareType")]
		private CompareType _compareType;
		
		/// <summary>
		/// Json.NET rebuilds Property from the stored id alone. ProjectSettings stays null until an
		/// owner assigns it, so setters called before then raise no events.
		/// </summary>
		[JsonConstructor]
		private CustomFieldSettings(CompareType compareType, string defaultValue, DropDownStyle dropDownStyle, string labelText, ReferencePropertyId referencePropertyId)
		{
			_compareType = compareType;
			_defaultValue = defaultValue;
			_dropDownStyle = dropDownStyle;
			_labelText = labelText;
			Property = ReferencePropertyDescriptor.GetPropertyDescriptor(referencePropertyId);
		}

		/// <summary>
		/// _labelText has no initializer, so a fresh instance has a null label and LabelText falls
		/// back to the localized name.
		/// </summary>
		[JsonProperty(PropertyName = "DefaultValue")]
		private string _defaultValue = string.Empty;
		[JsonProperty(PropertyName = "DropDownStyle")]
		private DropDownStyle _dropDownStyle;
		[JsonProperty(PropertyName = "LabelText")]
		private string _labelText;

		/// <summary>
		/// LabelText and RaiseProjectSettingsChanged read Property.PropertyId, so Property must be
		/// filled before they are used, normally by the PropertyName element in LoadXml.
		/// </summary>
		internal CustomFieldSettings()
		{

		}
		internal CustomFieldSettings(ProjectSettings projectSettings, ReferencePropertyDescriptor property)
		{
			ProjectSettings = projectSettings;
			Property = property;
		}
		
		[JsonIgnore]
		public IComparer Comparer
		{
			get
			{
				switch (CompareType)
				{
					case CompareType.DateTime:
						return DateTimeStringComparer.Default;
					case CompareType.Number:
						return _customFieldNumberStringComparer;
					default:
						return StringComparer.CurrentCulture;
				}
			}
		}
		[JsonIgnore]
		public CompareType CompareType
		{
			get
			{
				return _compareType;
			}
			set
			{
				// A same-value assignment returns early, so setting a value again raises no event;
				// DefaultValue and LabelText use ordinal comparison for the same check.
				if (value == _compareType)
					return;

				_compareType = value;

				RaiseProjectSettingsChanged();
			}
		}
		[JsonIgnore]
		public string DefaultValue
		{
			get
			{
				return _defaultValue;
			}
			set
			{
				if (string.CompareOrdinal(value, _defaultValue) == 0)
					return;

				_defaultValue = value;

				RaiseProjectSettingsChanged();
			}
		}
		[JsonIgnore]
		public DropDownStyle DropDownStyle
		{
			get
			{
				return _dropDownStyle;
			}
			set
			{
				if (value == _dropDownStyle)
					return;

				_dropDownStyle = value;

				RaiseProjectSettingsChanged();
			}
		}
		[JsonIgnore]
		public string LabelText
		{
			get
			{
				// An empty or null stored label means the localized name is used; for example, an
				// empty label on CustomField3 returns Resources.Entities.Reference_CustomField3.
				// Any property other than CustomField1 to CustomField9 falls through and returns
				// the stored value as it is.
				if (string.IsNullOrEmpty(_labelText))
				{

					switch (Property.PropertyId)
					{

						case ReferencePropertyId.CustomField1:
							return Resources.Entities.Reference_CustomField1;
						case ReferencePropertyId.CustomField2:
							return Resources.Entities.Reference_CustomField2;
						case ReferencePropertyId.CustomField3:
							return Resources.Entities.Reference_CustomField3;
						case ReferencePropertyId.CustomField4:
							return Resources.Entities.Reference_CustomField4;
						case ReferencePropertyId.CustomField5:
							return Resources.Entities.Reference_CustomField5;
						case ReferencePropertyId.CustomField6:
							return Resources.Entities.Reference_CustomField6;
						case ReferencePropertyId.CustomField7:
							return Resources.Entities.Reference_CustomField7;
						case ReferencePropertyId.CustomField8:
							return Resources.Entities.Reference_CustomField8;
						case ReferencePropertyId.CustomField9:
							return Resources.Entities.Reference_CustomField9;
					}
				}

				return _labelText;
			}
			set
			{
				if (string.CompareOrdinal(value, _labelText) == 0)
					return;

				// The new text is compared, ignoring case, with this field's resource in each
				// installed UI culture. A match is stored as empty, so the getter keeps following
				// the language setting.
				switch (Property.PropertyId)
				{
					case ReferencePropertyId.CustomField1:
					case ReferencePropertyId.CustomField2:
					case ReferencePropertyId.CustomField3:
					case ReferencePropertyId.CustomField4:
					case ReferencePropertyId.CustomField5:
					case ReferencePropertyId.CustomField6:
					case ReferencePropertyId.CustomField7:
					case ReferencePropertyId.CustomField8:
					case ReferencePropertyId.CustomField9:
						// The enum name makes the key, for example Reference_CustomField3, which
						// is the same resource the getter returns.
						var resourceKey = "Reference_" + Property.PropertyId;
						foreach (var culture in CitaviEngine.InstalledUICultures)
							if (value.Equals(Resources.Entities.ResourceManager.GetString(resourceKey, culture), StringComparison.OrdinalIgnoreCase))
							{
								// Do not store known field labels since they will be modified
								// through language settings anyway
								value = string.Empty;
								break;
							}
						break;
				}

				_labelText = value;

				RaiseProjectSettingsChanged();
			}
		}
		[JsonIgnore]
		public ReferencePropertyDescriptor Property { get; private set; }

		[JsonProperty]
		private ReferencePropertyId ReferencePropertyId { get => Property.PropertyId; set => Property = ReferencePropertyDescriptor.GetPropertyDescriptor(value); }
		[JsonIgnore]
        internal ProjectSettings ProjectSettings { get; set; }

		/// <summary>
		/// The clone has projectSettings before the initializer runs, so each copied value that
		/// differs from the defaults can raise a change event on that project. An empty label is
		/// copied as its localized name, which the LabelText setter turns back to empty when it
		/// matches an installed culture's resource.
		/// </summary>
		internal CustomFieldSettings Clone(ProjectSettings projectSettings)
		{
			return new CustomFieldSettings(projectSettings, Property)
				{
					CompareType = CompareType,
					DefaultValue = DefaultValue,
					DropDownStyle = DropDownStyle,
					LabelText = LabelText
				};

		}

		/// <summary>
		/// Child elements are matched by name; unknown names are ignored, and absent elements keep
		/// their current values. PropertyName is resolved from the enum name that SaveXml writes.
		/// </summary>
		internal void LoadXml(ProjectSettings projectSettings, XmlReader r)
		{
			ProjectSettings = projectSettings;

			while (r.ReadToElement())
			{
				switch (r.Name)
				{

					case "CompareType":
						_compareType = r.ReadEnum<CompareType>();
						break;

					case "DefaultValue":
						_defaultValue = r.ReadElementContentAsString();
						break;

					case "DropDownStyle":
						_dropDownStyle = r.ReadEnum<DropDownStyle>();
						break;

					case "LabelText":
						_labelText = r.ReadElementContentAsString();
				   break;

					  case "PropertyName":
						   Property = ReferencePropertyDescriptor.GetPropertyDescriptor(r.ReadElementContentAsString());
						break;
				}
			}
		}
		private void RaiseProjectSettingsChanged()
		{
			// With no owner or no project there is nothing to notify, as is the case after
			// deserialization until an owner is assigned.
			if (ProjectSettings == null || ProjectSettings.Project == null)
				return;

			// Each CustomFieldN raises ProjectSettingsType.CustomFieldN; any other property id
			// raises nothing.
			switch (Property.PropertyId)
			{
				case ReferencePropertyId.CustomField1:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField1));
					break;
				case ReferencePropertyId.CustomField2:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField2));
					break;
				case ReferencePropertyId.CustomField3:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField3));
					break;
				case ReferencePropertyId.CustomField4:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField4));
					break;
				case ReferencePropertyId.CustomField5:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField5));
					break;
				case ReferencePropertyId.CustomField6:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField6));
					break;
				case ReferencePropertyId.CustomField7:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField7));
					break;
				case ReferencePropertyId.CustomField8:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField8));
					break;
				case ReferencePropertyId.CustomField9:
					ProjectSettings.Project.OnSettingsChanged(new ProjectSettingsEventArgs(ProjectSettingsType.CustomField9));
					break;
			}
		}
		internal void SaveXml(XmlWriterSafe w, string localName)
		{
			w.WriteStartElement(localName);

			w.WriteElementString("CompareType", _compareType.ToString());
			w.WriteElementString("DefaultValue", _defaultValue);
			w.WriteElementString("DropDownStyle", _dropDownStyle.ToString());

			// An empty label is left out, so after loading the label stays unset and the localized
			// name applies.
			if (!string.IsNullOrEmpty(_labelText))
				w.WriteElementString("LabelText", _labelText);

			w.WriteElementString("PropertyName", Property.PropertyId.ToString());

			w.WriteEndElement();
		}

		/// <summary>
		/// Created once and shared by every instance whose CompareType is Number.
		/// </summary>
		private static NumberStringComparer _customFieldNumberStringComparer = new NumberStringComparer()
		{
			CompareMode = NumberStringCompareMode.ByNumbersExtractedFromString
		};
	 }
}

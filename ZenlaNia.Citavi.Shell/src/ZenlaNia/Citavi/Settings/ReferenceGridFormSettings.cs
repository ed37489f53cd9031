/*
 * Stores the reference grid form options: whether table updates are allowed, the column layout and
 * whether the group-by box is visible. Both flags raise an AllowTableUpdate change notification
 * only when SetValue reports an actual change. LoadXml reads elements by name and ignores unknown
 * ones.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class ReferenceGridFormSettings : CitaviSettingsBase
	{
		public ReferenceGridFormSettings(CitaviSettingsProvider provider) : base(provider) { }

		[DataMember]
		public bool AllowUpdate
		{
			get => GetValue<bool>();
			set
			{
				if (!SetValue(value)) return;
				ZenlaNia.Citavi.Shell.Program.OnSettingsChanged(this, "AllowTableUpdate");
			}
		}

		[DataMember]
		public ColumnDescriptorCollection ColumnDescriptors
		{
			get => GetValueOrCreateInstance<ColumnDescriptorCollection>();
			private set => SetValue(value);
		}

		[DataMember]
		public bool GroupByBoxVisible
		{
			get => GetValue<bool>();
			set
			{
				if (!SetValue(value)) return;
				ZenlaNia.Citavi.Shell.Program.OnSettingsChanged(this, "AllowTableUpdate");
			}
		}

		internal void LoadXml(XmlReader r, Version version)
		{
			while(r.ReadToElement())
			{
				switch (r.Name)
				{
					case "AllowUpdate":
						AllowUpdate = r.ReadElementContentAsBoolean();
						break;
					case "ColumnDescriptors":
						using (var subr = r.ReadSubtree())
						{
							// A new collection replaces the old one before loading, so stored
							// columns are not merged into existing descriptors.
							ColumnDescriptors = new ColumnDescriptorCollection();
							ColumnDescriptors.LoadXml(subr);
						}
						break;
                    case "GroupByBoxVisible":
						GroupByBoxVisible = r.ReadElementContentAsBoolean();
						break;
                    default:
						break;
                }
            }
        }
	}
}

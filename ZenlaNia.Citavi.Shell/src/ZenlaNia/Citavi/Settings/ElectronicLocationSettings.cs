/*
 * Keeps how attachments are handled for local projects and for cloud projects: an action, stored
 * as a string, and a naming mode. Each action is exposed twice, as the stored string and as an
 * enum view that parses it. The enum setters and the naming setters report changes through
 * Program.OnSettingsChanged, each with its own key. Older action names are mapped to current enum
 * names both in the string setters and in LoadXml, which reads the older XML form.
 */
using System;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Citavi.Shell.Properties;
using ZenlaNia.Controls;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class ElectronicLocationSettings : CitaviSettingsBase
	{
		public ElectronicLocationSettings(CitaviSettingsProvider provider) : base(provider)
		{
		}

		[IgnoreDataMember]
		public ZenlaNia.Citavi.AttachmentAction AttachmentActionType
		{
			get
			{
				return AttachmentAction.ParseEnum<ZenlaNia.Citavi.AttachmentAction>();
			}
			set
			{
				AttachmentAction = value.ToString();

				// Raised on every set, even when the value is unchanged, unlike the naming
				// setters, which notify only when SetValue reports a change.
				Program.OnSettingsChanged(this, "ElectronicLocationsAttachmentAction");
			}
		}

		[DataMember, DefaultValue("Copy")]
		public string AttachmentAction
		{
			get
			{
				var value = GetValue<string>();
				// Empty stored text and text that is not an enum name both fall back to Copy,
				// matching the declared default.
				if (string.IsNullOrEmpty(value)) return "Copy";

				if (!Enum.TryParse(value, out ZenlaNia.Citavi.AttachmentAction attachmentAction)) return "Copy";

				return value;
			}
			set
			{
				// Example: Link is stored as None and MoveAndRename as Move; any other text is
				// stored unchanged and is checked only when read.
				switch (value)
				{
					case "CopyAndRename": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.Copy.ToString();
						break;
					case "Link": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.None.ToString();
						break;
					case "MoveAndRename": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.Move.ToString();
						break;
				}

				SetValue(value);
			}
		}

		[IgnoreDataMember]
		public ZenlaNia.Citavi.AttachmentAction AttachmentActionCloudType
		{
			get
			{
				return AttachmentActionCloud.ParseEnum<ZenlaNia.Citavi.AttachmentAction>();
			}
			set
			{
				AttachmentActionCloud = value.ToString();

				Program.OnSettingsChanged(this, "ElectronicLocationsAttachmentActionCloud");
			}
		}

		[DataMember, DefaultValue("Copy")]
		public string AttachmentActionCloud
		{
			get
			{
				var value = GetValue<string>();
				// Same fallback to Copy as the local AttachmentAction getter.
				if (string.IsNullOrEmpty(value)) return "Copy";

				if (!Enum.TryParse(value, out ZenlaNia.Citavi.AttachmentAction attachmentAction)) return "Copy";

				return value;
			}
			set
			{
				// Same mapping of older names as the local AttachmentAction setter.
				switch (value)
				{
					case "CopyAndRename": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.Copy.ToString();
						break;
					case "Link": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.None.ToString();
						break;
					case "MoveAndRename": // Legacy
						value = ZenlaNia.Citavi.AttachmentAction.Move.ToString();
						break;
				}

				SetValue(value);
			}
		}

		[DataMember, DefaultValue(AttachmentNaming.Rename)]
		public AttachmentNaming AttachmentNaming
		{
			get => GetValue<AttachmentNaming>();
			set
			{
				// The notification depends on SetValue's result, so assigning the current value
				// again raises nothing.
				if (SetValue(value))
				{
					Program.OnSettingsChanged(this, "ElectronicLocationsAttachmentNaming");
				}
			}
		}

		[DataMember, DefaultValue(AttachmentNaming.Rename)]
		public AttachmentNaming AttachmentNamingCloud
		{
			get => GetValue<AttachmentNaming>();
			set
			{
				if (SetValue(value))
				{
					Program.OnSettingsChanged(this, "ElectronicLocationsAttachmentNamingCloud");
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			// Action values are mapped from older names before parsing and then go through the
			// enum setters, so loading also raises their change notifications.
			while (r.ReadToElement())
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					switch (r.Name)
					{
						case "AttachmentAction":
						var attachmentAction = r.ReadElementContentAsString();
						switch (attachmentAction)
						{
							case "CopyAndRename": // Legacy
								attachmentAction = ZenlaNia.Citavi.AttachmentAction.Copy.ToString();
								break;
							case "Link": // Legacy
								attachmentAction = ZenlaNia.Citavi.AttachmentAction.None.ToString();
								break;
							case "MoveAndRename": // Legacy
								attachmentAction = ZenlaNia.Citavi.AttachmentAction.Move.ToString();
								break;
						}
						AttachmentActionType = attachmentAction.ParseEnum<ZenlaNia.Citavi.AttachmentAction>();
						break;
								
						case "AttachmentNaming":
						AttachmentNaming = r.ReadEnum<AttachmentNaming>();
						break;

						case "AttachmentNamingCloud":
						AttachmentNamingCloud = r.ReadEnum<AttachmentNaming>();
						break;

						// Cloud action values get the same mapping as the local ones.
						case "AttachmentActionCloud":
						var attachmentActionCloud = r.ReadElementContentAsString();
						switch (attachmentActionCloud)
						{
							case "CopyAndRename": // Legacy
								attachmentActionCloud = ZenlaNia.Citavi.AttachmentAction.Copy.ToString();
								break;
							case "Link": // Legacy
								attachmentActionCloud = ZenlaNia.Citavi.AttachmentAction.None.ToString();
								break;
							case "MoveAndRename": // Legacy
								attachmentActionCloud = ZenlaNia.Citavi.AttachmentAction.Move.ToString();
								break;
						}
						AttachmentActionCloudType = attachmentActionCloud.ParseEnum<ZenlaNia.Citavi.AttachmentAction>();
						break;
					}
				}
			}
		}
	}
}

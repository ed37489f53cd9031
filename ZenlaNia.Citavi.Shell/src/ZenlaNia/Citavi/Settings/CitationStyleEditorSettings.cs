/*
 * Stores two citation style editor settings, the dialog tab last active and a default font style,
 * each through the base class's GetValue/SetValue with a DefaultValue attribute, and can fill them
 * from an XML settings block.
 */
using ZenlaNia.Citavi.Shell;
using ZenlaNia.Drawing;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings
{
	public class CitationStyleEditorSettings : CitaviSettingsBase
	{
		#region Constructors

		public CitationStyleEditorSettings(CitaviSettingsProvider provider) : base(provider) { }

		#endregion

		#region Properties

		[DataMember, DefaultValue(CitationStyleSettingsDialogTab.HelpText)]
		public CitationStyleSettingsDialogTab CitationStyleSettingsDialogActiveTab { get { return GetValue<CitationStyleSettingsDialogTab>(); } set { SetValue(value); } }
		[DataMember, DefaultValue(FontStyle.None)]
		public FontStyle DefaultFontStyle { get { return GetValue<FontStyle>(); } set { SetValue(value); } }

		#endregion

		#region Methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal void LoadXml(XmlReader r, Version version)
		{
			// Each element reached is matched by name, and unknown names change no setting; the
			// loop ends when ReadToElement returns false.
			while (XmlReaderUtility.ReadToElement(r))
				switch (r.Name)
				{
					case "DefaultFontStyle":
						DefaultFontStyle = XmlReaderUtility.ReadEnum<FontStyle>(r);
						break;
					case "CitationStyleSettingsDialogActiveTab":
						CitationStyleSettingsDialogActiveTab = XmlReaderUtility.ReadEnum<CitationStyleSettingsDialogTab>(r);
						break;
				}
		}

		#endregion
	}
}

/*
 * Holds four word processor view toggles in the base class store; each setter calls
 * Program.OnSettingsChanged with a key prefixed by WordProcessor, but only when SetValue returns
 * true. LoadXml assigns the toggles from XML through those same setters.
 */
using ZenlaNia.Citavi.Shell;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings;

public class WordProcessorSettings : CitaviSettingsBase
{
	#region Properties

	[DataMember]
	[DefaultValue(true)]
	public bool ShowGridLines
	{
		get => GetValue<bool>();
		set
		{
			// When SetValue returns false the setter returns early and no change notification is
			// sent.
			if (!SetValue(value)) return;
			Program.OnSettingsChanged(this, "WordProcessorShowGridLines");
		}
	}

	[DataMember]
	public bool ShowHiddenText
	{
		get => GetValue<bool>();
		set
		{
			if (!SetValue(value)) return;
			Program.OnSettingsChanged(this, "WordProcessorShowHiddenText");
		}
	}

	[DataMember]
	public bool ShowParagraphMarker
	{
		get => GetValue<bool>();
		set
		{
			if (!SetValue(value)) return;
			Program.OnSettingsChanged(this, "WordProcessorShowParagraphMarker");
		}
	}

	[DataMember]
	public bool ShowRuler
	{
		get => GetValue<bool>();
		set
		{
			if (!SetValue(value)) return;
			Program.OnSettingsChanged(this, "WordProcessorShowRuler");
		}
	}

	#endregion

	#region Constructors

	public WordProcessorSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion

	#region Methods

	internal void LoadXml(XmlReader r, Version version)
	{
		while (r.ReadToElement())
		{
			switch (r.Name)
			{
				case "ShowGridLines":
					// Because loaded values go through the setters, loading can itself raise
					// OnSettingsChanged.
					ShowGridLines = r.ReadElementContentAsBoolean();
					break;
				case "ShowHiddenText":
					ShowHiddenText = r.ReadElementContentAsBoolean();
					break;
				// The element name matched here is spelled ShowParagaphMarker, which differs from
				// the property name ShowParagraphMarker.
				case "ShowParagaphMarker":
					ShowParagraphMarker = r.ReadElementContentAsBoolean();
					break;
				case "ShowRuler":
					ShowRuler = r.ReadElementContentAsBoolean();
					break;
			}
		}
	}

	#endregion
}

/*
 * Holds the options for copying or moving data into another project: a flag to activate the target
 * project, nineteen Include flags that choose what to carry over, and the target project's name.
 * Every property keeps its value in the base class store through GetValue and SetValue, tied to
 * the provider passed to the constructor. LoadXml reads a flat run of elements named like the
 * properties and assigns each through its setter, so loaded values land in the same store as
 * values set in code.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings;

public class CopyOrMoveToProjectSettings : CitaviSettingsBase
{
	#region Properties

	/// <summary>
	/// Each Include flag, like this one, declares true as its default value through DefaultValue.
	/// </summary>
	[DataMember]
	[DefaultValue(true)]
	public bool ActivateTargetProject { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeAbstract { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCategories { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField1 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField2 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField3 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField4 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField5 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField6 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField7 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField8 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeCustomField9 { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeEvaluation { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeGroups { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeKeywords { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeLocations { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeNotes { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeQuotations { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeTableOfContents { get => GetValue<bool>(); set => SetValue(value); }
	[DataMember]
	[DefaultValue(true)]
	public bool IncludeTasks { get => GetValue<bool>(); set => SetValue(value); }

	/// <summary>
	/// Unlike the flags above, this string property declares no default value.
	/// </summary>
	[DataMember]
	public string TargetProjectName { get => GetValue<string>(); set => SetValue(value); }

	#endregion

	#region Constructors

	public CopyOrMoveToProjectSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion

	#region Methods

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void LoadXml(XmlReader r, Version version)
	{
		// Reads element after element until ReadToElement returns false; an element whose name
		// matches no case assigns nothing.
		while (r.ReadToElement())
		{
			switch (r.Name)
			{
				// r.Name is the qualified name, so an element written with a namespace prefix
				// would not match these labels.
				case "ActivateTargetProject":
					{
						// ReadElementContentAsBoolean accepts the XML Schema forms true, false, 1
						// and 0, throws on other text, and moves the reader past the element's end
						// tag.
						ActivateTargetProject = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeAbstract":
					{
						IncludeAbstract = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCategories":
					{
						IncludeCategories = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField1":
					{
						IncludeCustomField1 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField2":
					{
						IncludeCustomField2 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField3":
					{
						IncludeCustomField3 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField4":
					{
						IncludeCustomField4 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField5":
					{
						IncludeCustomField5 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField6":
					{
						IncludeCustomField6 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField7":
					{
						IncludeCustomField7 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField8":
					{
						IncludeCustomField8 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeCustomField9":
					{
						IncludeCustomField9 = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeEvaluation":
					{
						IncludeEvaluation = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeGroups":
					{
						IncludeGroups = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeKeywords":
					{
						IncludeKeywords = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeLocations":
					{
						IncludeLocations = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeNotes":
					{
						IncludeNotes = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeQuotations":
					{
						IncludeQuotations = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeTableOfContents":
					{
						IncludeTableOfContents = r.ReadElementContentAsBoolean();
						break;
					}
				case "IncludeTasks":
					{
						IncludeTasks = r.ReadElementContentAsBoolean();
						break;
					}
				case "TargetProjectName":
					{
						// For an empty element ReadElementContentAsString returns an empty string,
						// which is then stored as the project name.
						TargetProjectName = r.ReadElementContentAsString();
						break;
					}
			}
		}
	}

	#endregion
}

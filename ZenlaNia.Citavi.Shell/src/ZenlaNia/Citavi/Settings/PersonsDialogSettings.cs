/*
 * Holds the persons dialog's column layout as a ColumnDescriptorCollection kept in the base class
 * store and created on first read. LoadXml replaces that collection with a fresh one for each
 * ColumnDescriptors element and lets it read that element's subtree, passing no version.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings;

public class PersonsDialogSettings : CitaviSettingsBase
{
	#region Properties

	[DataMember]
	public ColumnDescriptorCollection ColumnDescriptors
	{
		get => GetValueOrCreateInstance<ColumnDescriptorCollection>();
		private set => SetValue(value);
	}

	#endregion

	#region Constructors

	public PersonsDialogSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion

	#region Methods

	internal void LoadXml(XmlReader r, Version version)
	{
		while (r.ReadToElement())
		{
			switch (r.Name)
			{
				case "ColumnDescriptors":
					using (XmlReader subReader = r.ReadSubtree())
					{
						ColumnDescriptors = new ColumnDescriptorCollection();
						ColumnDescriptors.LoadXml(subReader);
					}
					break;
			}
		}
	}
	#endregion
}

/*
 * Groups the output settings: bibliography settings, compilation settings and seven entity
 * compositions, each kept in the base class store and created on first read through
 * GetValueOrCreateInstance. The Bibliography getter also resets the bibliography composition when
 * any of its rows lacks a Property, then stores the instance again. LoadXml walks the child
 * elements, and for each known name assigns a new object through the setter and then lets that
 * object read its own subtree.
 */
using ZenlaNia.Citavi.Composition;
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace ZenlaNia.Citavi.Settings;

public class OutputSettings : CitaviSettingsBase
{
	#region Properties

	[DataMember]
	public BibliographySettings Bibliography
	{
		get
		{
			// Reading BibliographyComposition below creates that composition on the spot if the
			// settings hold none yet.
			var _bibliography = GetValueOrCreateInstance<BibliographySettings>();
			if (_bibliography.BibliographyComposition.Rows.Any(row => row.Property is null))
			{
				_bibliography.BibliographyComposition.Reset();
				// SetValue is called with the same instance after Reset, so the store is updated
				// after the reset.
				SetValue(_bibliography);
			}
			return _bibliography;
		}
		private set => SetValue(value);
	}
	[DataMember]
	public CompilationSettings Compilation
	{
		get => GetValueOrCreateInstance<CompilationSettings>();
		private set => SetValue(value);
	}
	[DataMember]
	public GroupComposition GroupComposition
	{
		get => GetValueOrCreateInstance<GroupComposition>();
		private set => SetValue(value);
	}
	[DataMember]
	public KeywordComposition KeywordComposition
	{
		get => GetValueOrCreateInstance<KeywordComposition>();
		private set => SetValue(value);
	}
	[DataMember]
	public LibraryComposition LibraryComposition
	{
		get => GetValueOrCreateInstance<LibraryComposition>();
		private set => SetValue(value);
	}
	[DataMember]
	public PeriodicalComposition PeriodicalComposition
	{
		get => GetValueOrCreateInstance<PeriodicalComposition>();
		// This setter is public, unlike the other composition setters in this class.
		set => SetValue(value);
	}
	[DataMember]
	public PersonComposition PersonComposition
	{
		get => GetValueOrCreateInstance<PersonComposition>();
		private set => SetValue(value);
	}
	[DataMember]
	public PublisherComposition PublisherComposition
	{
		get => GetValueOrCreateInstance<PublisherComposition>();
		private set => SetValue(value);
	}
	[DataMember]
	public SeriesTitleComposition SeriesTitleComposition
	{
		get => GetValueOrCreateInstance<SeriesTitleComposition>();
		private set => SetValue(value);
	}

	#endregion

	#region Constructors

	public OutputSettings(CitaviSettingsProvider provider) : base(provider) { }

	#endregion

	#region Methods

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void LoadXml(XmlReader r, Version version)
	{
		while (r.ReadToElement())
		{
			switch (r.Name)
			{
				case "Bibliography":
					// ReadSubtree confines the child's LoadXml to the current element; disposing
					// the subreader at the end of the using block leaves r on that element's end
					// tag, so the next ReadToElement moves on to the following sibling.
					using (XmlReader subReader = r.ReadSubtree())
					{
						// The new object is assigned first and then read back through the getter
						// for loading, so the getter's null-Property check runs before this
						// element's XML is read, not after.
						Bibliography = new BibliographySettings();
						Bibliography.LoadXml(subReader, version);
					}
					break;
				case "Compilation":
					using (XmlReader subReader = r.ReadSubtree())
					{
						Compilation = new CompilationSettings();
						Compilation.LoadXml(subReader, version);
					}
					break;
				case "GroupComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						GroupComposition = new GroupComposition();
						GroupComposition.LoadXml(subReader, version);
					}
					break;
				case "KeywordComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						KeywordComposition = new KeywordComposition();
						KeywordComposition.LoadXml(subReader, version);
					}
					break;
				case "LibraryComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						LibraryComposition = new LibraryComposition();
						LibraryComposition.LoadXml(subReader, version);
					}
					break;
				case "PeriodicalComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						PeriodicalComposition = new PeriodicalComposition();
						PeriodicalComposition.LoadXml(subReader, version);
					}
					break;
				case "PersonComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						PersonComposition = new PersonComposition();
						PersonComposition.LoadXml(subReader, version);
					}
					break;
				case "PublisherComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						PublisherComposition = new PublisherComposition();
						PublisherComposition.LoadXml(subReader, version);
					}
					break;
				case "SeriesTitleComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						SeriesTitleComposition = new SeriesTitleComposition();
						SeriesTitleComposition.LoadXml(subReader, version);
					}
					break;
			}
		}
	}

	#endregion
}

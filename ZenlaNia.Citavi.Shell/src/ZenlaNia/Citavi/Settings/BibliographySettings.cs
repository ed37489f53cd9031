/*
 * Holds two bibliography compositions, a plain one and a grouped one, that go to JSON through
 * their private backing fields and to XML through LoadXml and SaveXml. Both public properties
 * create a composition on first read when none is stored. When a composition is assigned or read
 * from XML, a row count other than 52 makes the code call CheckCompleteness and then hide the
 * Groups row; the grouped getter also does this on later reads.
 */
using Newtonsoft.Json;
using ZenlaNia.Citavi.Composition;
using ZenlaNia.Citavi.Metadata;
using System;
using System.ComponentModel;
using System.Xml;

namespace ZenlaNia.Citavi.Settings;

public class BibliographySettings
{
	#region Properties

	[JsonIgnore]
	public BibliographyComposition BibliographyComposition
	{
		get
		{
			// A composition created here lazily skips the completeness step that the setter and
			// LoadXml apply.
			_bibliographyComposition ??= new BibliographyComposition();
			return _bibliographyComposition;
		}

		private set
		{
			_bibliographyComposition = value;

			// handle completeness
			if (_bibliographyComposition.Rows.Count != 52)
			{
				_bibliographyComposition.CheckCompleteness();
				_bibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible = false;
			}
		}
	}

	[JsonIgnore]
	public BibliographyComposition GroupedBibliographyComposition
	{
		get
		{
			if (_groupedBibliographyComposition == null)
			{
				// On first read the grouped composition starts with every row hidden except
				// ReferenceType; an instance that was loaded or assigned keeps its own row
				// visibility.
				_groupedBibliographyComposition = new BibliographyComposition();

				// hide all BibliographyCompositionRows
				foreach (BibliographyCompositionRow row in _groupedBibliographyComposition.Rows) row.Visible = false;

				// show only ReferenceType BibliographyCompositionRow
				_groupedBibliographyComposition.Rows[ReferencePropertyDescriptor.ReferenceType].Visible = true;
			}
			else if (_groupedBibliographyComposition.Rows.Count != 52)
			{
				// handle completeness
				_groupedBibliographyComposition.CheckCompleteness();
				_groupedBibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible = false;
			}

			return _groupedBibliographyComposition;
		}
		private set
		{
			_groupedBibliographyComposition = value;

			// handle completeness
			if (_groupedBibliographyComposition.Rows.Count != 52)
			{
				_groupedBibliographyComposition.CheckCompleteness();
				_groupedBibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible = false;
			}
		}
	}

	#endregion

	#region Properties (JSON)

	/// <summary>
	/// The JSON names sit on the fields, and the properties are JsonIgnore, so Newtonsoft fills the
	/// fields directly and the setters' completeness step does not run during JSON deserialization.
	/// </summary>
	[JsonProperty(PropertyName = "BibliographyComposition")]
	private BibliographyComposition _bibliographyComposition;
	[JsonProperty(PropertyName = "GroupedBibliographyComposition")]
	private BibliographyComposition _groupedBibliographyComposition;

	#endregion

	#region Methods

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void LoadXml(XmlReader r, Version version)
	{
		while (r.ReadToElement())
		{
			switch (r.Name)
			{
				case "BibliographyComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						_bibliographyComposition = new BibliographyComposition();
						// The completeness step runs after LoadXml so it works on the rows the XML
						// supplied.
						_bibliographyComposition.LoadXml(subReader, version);
						// handle completeness
						if (_bibliographyComposition.Rows.Count != 52)
						{
							_bibliographyComposition.CheckCompleteness();
							_bibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible = false;
						}
					}
					break;
				case "GroupedBibliographyComposition":
					using (XmlReader subReader = r.ReadSubtree())
					{
						_groupedBibliographyComposition = new BibliographyComposition();
						_groupedBibliographyComposition.LoadXml(subReader, version);
						// handle completeness
						if (_groupedBibliographyComposition.Rows.Count != 52)
						{
							_groupedBibliographyComposition.CheckCompleteness();
							_groupedBibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible = false;
						}
					}
					break;
			}
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	internal void SaveXml(XmlWriterSafe w, string localName)
	{
		// Only non-null fields are written, and they are read directly rather than through the
		// properties, so saving never creates a composition and one never created is left out;
		// each child element takes the property's name, matching the cases in LoadXml.
		w.WriteStartElement(localName);
		_bibliographyComposition?.SaveXml(w, nameof(BibliographyComposition));
		_groupedBibliographyComposition?.SaveXml(w, nameof(GroupedBibliographyComposition));
		w.WriteEndElement();
	}

	#endregion
}

using System;
using System.Xml;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	/// <summary>
	/// Settings for lists of persons: show at most MaxPersonCount (3 by default), and abbreviate
	/// with AbbreviateText after index 2.
	/// </summary>
	public class PersonListElement
	{
		#region Variables

		int _maxPersonCount = 3;
		string _abbreviateText = "";
		int _abbreviateAfterPersonIndex = 2;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PersonListElement"/> class.
		/// </summary>
		public PersonListElement()
		{
		}

		#endregion Constructors

		#region Properties

		#region PersonListElement Member

		/// <summary>
		/// Gets or sets the abbreviate after person index.
		/// </summary>
		/// <value>The abbreviate after person index.</value>
		public int AbbreviateAfterPersonIndex
		{
			get { return _abbreviateAfterPersonIndex; }
			set { _abbreviateAfterPersonIndex = value; }
		}

		/// <summary>
		/// Gets or sets the abbreviate text.
		/// </summary>
		/// <value>The abbreviate text.</value>
		public string AbbreviateText
		{
			get { return _abbreviateText; }
			set { _abbreviateText = value; }
		}

		/// <summary>
		/// Gets or sets the max person count.
		/// </summary>
		/// <value>The max person count.</value>
		public int MaxPersonCount
		{
			get { return _maxPersonCount; }
			set { _maxPersonCount = value; }
		}

		#endregion PersonListElement Member

		#endregion Properties

		#region Methods

		#region PersonListElement Member

		/// <summary>
		/// Returns a clone of this object
		/// </summary>
		/// <returns></returns>
		public PersonListElement Clone()
		{
			return new PersonListElement
			{
				_abbreviateAfterPersonIndex = _abbreviateAfterPersonIndex,
				_abbreviateText = _abbreviateText,
				_maxPersonCount = _maxPersonCount
			};
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="personListElement"></param>
		/// <returns></returns>
		public bool Equals(PersonListElement personListElement)
		{
			// Unlike PersonElement, it does not implement IEquatable, and a null argument throws.
			if (personListElement._abbreviateAfterPersonIndex != _abbreviateAfterPersonIndex) return false;
			if (personListElement._abbreviateText != _abbreviateText) return false;
			if (personListElement._maxPersonCount != _maxPersonCount) return false;
			return true;
		}

		/// <summary>
		/// Loads the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		internal void Load(XmlReader reader)
		{
			// Load reads elements until ReadToElement stops; unknown names are ignored and missing
			// ones keep their defaults.
			while (XmlReaderUtility.ReadToElement(reader))
			{
				switch (reader.Name)
				{
					case "AbbreviateAfterPersonIndex":
						_abbreviateAfterPersonIndex = Convert.ToInt32(reader.ReadElementContentAsString());
						break;

					case "AbbreviateText":
						_abbreviateText = reader.ReadElementContentAsString();
						break;

					case "MaxPersonCount":
						_maxPersonCount = Convert.ToInt32(reader.ReadElementContentAsString());
						break;
				}
			}
		}

		/// <summary>
		/// Saves the specified writer.
		/// </summary>
		/// <param name="writer">The writer.</param>
		public void Save(XmlWriterSafe writer)
		{
			writer.WriteStartElement("PersonListElement");

			writer.WriteElementString("AbbreviateAfterPersonIndex", _abbreviateAfterPersonIndex.ToString());
			writer.WriteElementString("AbbreviateText", _abbreviateText);
			writer.WriteElementString("MaxPersonCount", _maxPersonCount.ToString());

			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes from XML.
		/// </summary>
		/// <param name="element">The element.</param>
		internal void SerializeFromXml(XmlElement element)
		{
			// Int16 parsing limits both counts to -32768..32767; a missing element throws a
			// NullReferenceException.
			_abbreviateAfterPersonIndex = Convert.ToInt16(element["AbbreviateAfterPersonIndex"].InnerText);
			_abbreviateText = element["AbbreviateText"].InnerText;
			_maxPersonCount = Convert.ToInt16(element["MaxPersonCount"].InnerText);
		}

		#endregion PersonListElement Member

		#endregion Methods
	}
}

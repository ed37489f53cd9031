using System;
using System.Xml;
using ZenlaNia.Citavi;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	/// <summary>
	/// Formatting options for rendering one person's name inside a key; they are cloned, compared
	/// field by field, and saved to XML.
	/// </summary>
	public class PersonElement : IEquatable<PersonElement>
	{
		#region Variables

		/// <summary>
		/// Defaults: no first-name characters, up to 100 last-name characters, format range 1 to 3,
		/// ". " between names, and " &amp; " between persons.
		/// </summary>
		int _firstNameCharCount;
		int _formatEndIndex = 3;
		int _formatStartIndex = 1;
		int _lastNameCharCount = 100;
		PersonNameFormatType _personNameFormatType;
		string _textBetweenFirstNameLastName = ". ";
		string _textBetweenPersons = " & ";

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="PersonElement"/> class.
		/// </summary>
		public PersonElement()
		{
		}

		#endregion Constructors

		#region Properties

		#region PersonElement Member

		/// <summary>
		/// Gets or sets the first name character count.
		/// </summary>
		/// <value>The first name character count.</value>
		public int FirstNameCharCount
		{
			get
			{
				return _firstNameCharCount;
			}
			set
			{
				_firstNameCharCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the end index of the format.
		/// </summary>
		/// <value>The end index of the format.</value>
		public int FormatEndIndex
		{
			get
			{
				return _formatEndIndex;
			}
			set
			{
				_formatEndIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the start index of the format.
		/// </summary>
		/// <value>The start index of the format.</value>
		public int FormatStartIndex
		{
			get
			{
				return _formatStartIndex;
			}
			set
			{
				_formatStartIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the last name char count.
		/// </summary>
		/// <value>The last name char count.</value>
		public int LastNameCharCount
		{
			get
			{
				return _lastNameCharCount;
			}
			set
			{
				_lastNameCharCount = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of the person name format.
		/// </summary>
		/// <value>The type of the person name format.</value>
		public PersonNameFormatType PersonNameFormatType
		{
			get
			{
				return _personNameFormatType;
			}
			set
			{
				_personNameFormatType = value;
			}
		}

		/// <summary>
		/// Gets or sets the text between FirstName LastName.
		/// </summary>
		/// <value>The text between first name last name.</value>
		public string TextBetweenFirstNameLastName
		{
			get
			{
				return _textBetweenFirstNameLastName;
			}
			set
			{
				_textBetweenFirstNameLastName = value;
			}
		}

		/// <summary>
		/// Gets or sets the text between persons.
		/// </summary>
		/// <value>The text between persons.</value>
		public string TextBetweenPersons
		{
			get
			{
				return _textBetweenPersons;
			}
			set
			{
				_textBetweenPersons = value;
			}
		}

		#endregion PersonElement Member

		#endregion Properties

		#region Methods

		#region PersonElement Member

		/// <summary>
		/// Returns a clone of this object
		/// </summary>
		/// <returns></returns>
		public PersonElement Clone()
		{
			return new PersonElement
			{
				_firstNameCharCount = _firstNameCharCount,
				_formatEndIndex = _formatEndIndex,
				_formatStartIndex = _formatStartIndex,
				_lastNameCharCount = _lastNameCharCount,
				_personNameFormatType = _personNameFormatType,
				_textBetweenFirstNameLastName = _textBetweenFirstNameLastName,
				_textBetweenPersons = _textBetweenPersons
			};
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="personElement"></param>
		/// <returns></returns>
		public bool Equals(PersonElement personElement)
		{
			// A null argument throws instead of returning false.
			if (personElement._personNameFormatType != _personNameFormatType) return false;
			if (personElement._firstNameCharCount != _firstNameCharCount) return false;
			if (personElement._formatEndIndex != _formatEndIndex) return false;
			if (personElement._formatStartIndex != _formatStartIndex) return false;
			if (personElement._lastNameCharCount != _lastNameCharCount) return false;
			if (personElement._textBetweenFirstNameLastName != _textBetweenFirstNameLastName) return false;
			if (personElement._textBetweenPersons != _textBetweenPersons) return false;
			return true;
		}

		/// <summary>
		/// Loads the specified XmlReader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		internal void Load(XmlReader reader)
		{
			// Unknown elements are skipped. Missing elements keep their current values, and
			// malformed numbers or enum names throw.
			while (XmlReaderUtility.ReadToElement(reader))
			{
				switch (reader.Name)
				{
					case "FirstNameCharCount":
						_firstNameCharCount = Convert.ToInt32(reader.ReadElementContentAsString());
						break;

					case "FormatEndIndex":
						_formatEndIndex = Convert.ToInt32(reader.ReadElementContentAsString());
						break;

					case "FormatStartIndex":
						_formatStartIndex = Convert.ToInt32(reader.ReadElementContentAsString());
						break;

					case "LastNameCharCount":
						_lastNameCharCount = Convert.ToInt32(reader.ReadElementContentAsString());
						break;

					case "PersonNameFormatType":
						_personNameFormatType = (PersonNameFormatType)Enum.Parse(typeof(PersonNameFormatType), reader.ReadElementContentAsString());
						break;

					// Accepts the misspelled "TextBetweeFirstNameLastName" as well, so settings
					// that were saved under that name still load.
					case "TextBetweeFirstNameLastName":
					case "TextBetweenFirstNameLastName":
						_textBetweenFirstNameLastName = reader.ReadElementContentAsString();
						break;

					case "TextBetweenPersons":
						_textBetweenPersons = reader.ReadElementContentAsString();
						break;
				}
			}
		}

		/// <summary>
		/// Saves the specified XmlWriterSafe.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <param name="name">The element name.</param>
		internal void Save(XmlWriterSafe writer, string name)
		{
			writer.WriteStartElement(name);

			writer.WriteElementString("FirstNameCharCount", _firstNameCharCount.ToString());
			writer.WriteElementString("FormatEndIndex", _formatEndIndex.ToString());
			writer.WriteElementString("FormatStartIndex", _formatStartIndex.ToString());
			writer.WriteElementString("LastNameCharCount", _lastNameCharCount.ToString());
			writer.WriteElementString("PersonNameFormatType", _personNameFormatType.ToString());
			// Save always writes the correctly spelled name, but SerializeFromXml reads only the
			// misspelled one.
			writer.WriteElementString("TextBetweenFirstNameLastName", _textBetweenFirstNameLastName);
			writer.WriteElementString("TextBetweenPersons", _textBetweenPersons);

			writer.WriteEndElement();
		}

		/// <summary>
		/// Serializes from XML.
		/// </summary>
		/// <param name="element">The element.</param>
		internal void SerializeFromXml(XmlElement element)
		{
			// Values are parsed as Int16, so anything outside -32768..32767 throws even though the
			// fields are int.
			_firstNameCharCount = Convert.ToInt16(element["FirstNameCharCount"].InnerText);
			_formatEndIndex = Convert.ToInt16(element["FormatEndIndex"].InnerText);
			_formatStartIndex = Convert.ToInt16(element["FormatStartIndex"].InnerText);
			_lastNameCharCount = Convert.ToInt16(element["LastNameCharCount"].InnerText);
			// Each element must be present; a missing child makes the indexer return null and
			// throws.
			_personNameFormatType = (PersonNameFormatType)Enum.Parse(typeof(PersonNameFormatType), element["PersonNameFormatType"].InnerText);
			_textBetweenFirstNameLastName = element["TextBetweeFirstNameLastName"].InnerText;
			_textBetweenPersons = element["TextBetweenPersons"].InnerText;
		}

		#endregion PersonElement Member

		#endregion Methods
	}
}

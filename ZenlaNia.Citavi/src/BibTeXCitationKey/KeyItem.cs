using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.ComponentModel;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Settings;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	/// <summary>
	/// Base class for one template component. It holds the source property, case conversion and
	/// affix text, and gives each subtype its XML layout.
	/// </summary>
	public abstract class KeyItem
	{
		#region Variables

		private bool _lowercase;
		private bool _uppercase;

		#endregion Variables

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="KeyItem"/> class.
		/// </summary>
		[Newtonsoft.Json.JsonConstructorAttribute]
		protected KeyItem(ReferencePropertyId referencePropertyId)
		{
			ReferencePropertyId = referencePropertyId;
			TextAfter = string.Empty;
			TextBefore = string.Empty;
		}

		#endregion Constructors

		/// <summary>
		/// Creates a new KeyItem from ReferencePropertyId
		/// </summary>
		public static KeyItem CreateNew(ReferencePropertyId referencePropertyId)
		{
			// Chooses the subtype by property: persons, periodicals and series, dates, and
			// anything else as plain text.
			switch (referencePropertyId)
			{
				case ReferencePropertyId.Authors:
				case ReferencePropertyId.AuthorsOrEditorsOrOrganizations:
				case ReferencePropertyId.Collaborators:
				case ReferencePropertyId.Editors:
				case ReferencePropertyId.Organizations:
					return new PersonKeyItem(referencePropertyId);

				case ReferencePropertyId.Periodical:
				case ReferencePropertyId.SeriesTitle:
					return new PeriodicalKeyItem(referencePropertyId);

				case ReferencePropertyId.AccessDate:
				case ReferencePropertyId.Date:
				case ReferencePropertyId.Date2:
				case ReferencePropertyId.OriginalPublication:
				case ReferencePropertyId.Year:
				case ReferencePropertyId.YearResolved:
					return new DateKeyItem(referencePropertyId);

				default:
					return new TextKeyItem(referencePropertyId);
			}
		}

		#region Properties

		#region KeyItem Member

		/// <summary>
		/// Gets or sets a value indicating whether [lowercase].
		/// </summary>
		/// <value>
		///   <c>true</c> if [lowercase]; otherwise, <c>false</c>.
		/// </value>
		public bool Lowercase
		{
			get
			{
				return _lowercase;
			}
			set
			{
				_lowercase = value;
				// Lowercase and Uppercase exclude each other, so setting one clears the other.
				// Load writes the fields directly and can set both, in which case lowercase wins
				// in FinalizeContent.
				if (_lowercase && _uppercase)
					_uppercase = false;
			}
		}

		/// <summary>
		/// Gets or sets the type of the reference property.
		/// </summary>
		/// <value>The type of the reference property.</value>
		[DefaultValue(ReferencePropertyId.None)]
		public ReferencePropertyId ReferencePropertyId
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets or sets the text after.
		/// </summary>
		/// <value>The text after.</value>
		public string TextAfter
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the text before.
		/// </summary>
		/// <value>The text before.</value>
		public string TextBefore
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [uppercase].
		/// </summary>
		/// <value>
		///   <c>true</c> if [uppercase]; otherwise, <c>false</c>.
		/// </value>
		public bool Uppercase
		{
			get
			{
				return _uppercase;
			}
			set
			{
				_uppercase = value;
				if (_uppercase && _lowercase)
					_lowercase = false;
			}
		}

		#endregion KeyItem Member

		#endregion Properties
		
		#region Methods

		#region KeyItem Member

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
		/// <returns></returns>
		public abstract KeyItem Clone();

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public virtual bool Equals(KeyItem item)
		{
			// Comparing ReferencePropertyId
			if (item.ReferencePropertyId != ReferencePropertyId) return false;
			// Comparing Lowercase
			if (!item._lowercase.Equals(_lowercase)) return false;
			// Comparing TextAfter
			if (!item.TextAfter.Equals(TextAfter)) return false;
			// Comparing TextBefore
			if (!item.TextBefore.Equals(TextBefore)) return false;
			// Comparing Uppercase
			if (!item._uppercase.Equals(_uppercase)) return false;

			return true;
		}

		/// <summary>
		/// Generates required content for reference
		/// </summary>
		/// <param name="reference">Reference</param>
		/// <returns>Content</returns>
		public abstract string GenerateKey(Reference reference);

		/// <summary>
		/// Applies case conversion first and then the affixes, so affix text keeps its case.
		/// Example: content "smith", before "¬(", after ")", uppercase true gives "(SMITH)"; with
		/// content "" it gives ")".
		/// </summary>
		internal static string FinalizeContent(string content, bool lowercase, bool uppercase, string textBefore, string textAfter)
		{
			StringBuilder returnValue = new StringBuilder();

			// Case sensitive
			if (lowercase)
				returnValue.Append(content.ToLower());
			else if (uppercase)
				returnValue.Append(content.ToUpper());
			else
				returnValue.Append(content);

			// Text before: a prefix starting with "¬" is only added if content is not empty
			if (textBefore.StartsWith("¬"))
			{
				// The emptiness check uses the raw content, so whitespace-only content still
				// receives the affix.
				if (!string.IsNullOrEmpty(content))
					returnValue.Insert(0, textBefore.Substring(1));
			}
			else
				returnValue.Insert(0, textBefore);

			// Text after: a suffix starting with "¬" is only added if content is not empty
			if (textAfter.StartsWith("¬"))
			{
				if (!string.IsNullOrEmpty(content))
					returnValue.Append(textAfter.Substring(1));
			}
			else
				returnValue.Append(textAfter);

			return returnValue.ToString();
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <param name="fieldMarker">The field marker.</param>
		/// <returns></returns>
		internal virtual string GetContent(string fieldMarker, Reference r)
		{
			return string.Empty;
		}

		/// <summary>
		/// Loads the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		internal virtual void Load(XmlReader reader)
		{
			// Handles one element per call; subclasses call this for names they don't know.
			// Unknown names are left unread, and ReferencePropertyId is written but never read
			// back here.
			switch (reader.Name)
			{
				// "ToLower" is an older name for Lowercase.
				case "ToLower":
					_lowercase = Convert.ToBoolean(reader.ReadString());
					break;

				case "Lowercase":
					_lowercase = reader.ReadElementContentAsBoolean();
					break;

				case "TextAfter":
					TextAfter = reader.ReadElementContentAsString();
					break;

				case "TextBefore":
					TextBefore = reader.ReadElementContentAsString();
					break;

				case "Uppercase":
					_uppercase = reader.ReadElementContentAsBoolean();
					break;
			}
		}

		/// <summary>
		/// Saves the specified writer.
		/// </summary>
		/// <param name="writer">The writer.</param>
		internal virtual void Save(XmlWriterSafe writer)
		{
			// Booleans are written in lowercase to match the XML boolean form that
			// ReadElementContentAsBoolean expects on load.
			writer.WriteElementString("ReferencePropertyId", ReferencePropertyId.ToString());
			writer.WriteElementString("Lowercase", _lowercase.ToString().ToLowerInvariant());
			writer.WriteElementString("TextAfter", TextAfter);
			writer.WriteElementString("TextBefore", TextBefore);
			writer.WriteElementString("Uppercase", _uppercase.ToString().ToLowerInvariant());
		}

		#endregion KeyItem Member

		#endregion Methods
	}
}

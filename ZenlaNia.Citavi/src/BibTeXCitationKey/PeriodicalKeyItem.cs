/*
 * Turns a reference's periodical or series title into one fragment of a citation key. GenerateKey
 * picks a name variant by PeriodicalFormatType and, if that is empty and UseFallbackName is set,
 * falls back through the other abbreviations to the full name. The periodical path then applies
 * case and prefix/suffix through KeyItem.FinalizeContent, while the series-title path joins the
 * prefix and suffix itself. Load and Save persist the settings as XML, handing shared fields to
 * the base class.
 */
using System;
using System.ComponentModel;
using System.Xml;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	public class PeriodicalKeyItem : KeyItem, IEquatable<PeriodicalKeyItem>
	{
		#region Constructors
		[Newtonsoft.Json.JsonConstructor]
		public PeriodicalKeyItem(ReferencePropertyId referencePropertyId) : base(referencePropertyId) { }
		#endregion Constructors

		#region Properties
		/// <summary>
		/// Gets or sets the type of the journal format.
		/// </summary>
		/// <value>The type of the journal format.</value>
		[DefaultValue(PeriodicalFormatType.None)]
		public PeriodicalFormatType PeriodicalFormatType
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [use fallback name].
		/// </summary>
		/// <value><c>true</c> if [use fallback name]; otherwise, <c>false</c>.</value>
		public bool UseFallbackName
		{
			get;
			set;
		}
		#endregion Properties

		#region Methods

		#region KeyItem Members

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
		/// <returns></returns>
		public override KeyItem Clone()
		{
			return new PeriodicalKeyItem(ReferencePropertyId)
			{
				PeriodicalFormatType = PeriodicalFormatType,
				UseFallbackName = UseFallbackName,
				Lowercase = Lowercase,
				TextAfter = TextAfter,
				TextBefore = TextBefore,
				Uppercase = Uppercase
			};
		}

		/// <summary>
		/// Determines whether the specified object is equal to the current object.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(PeriodicalKeyItem other)
		{
			// Own fields are compared first; the shared case and text settings are left to
			// KeyItem.Equals.
			if (other == null) return false;
			if (other.PeriodicalFormatType != PeriodicalFormatType) return false;
			if (other.UseFallbackName != UseFallbackName) return false;
			return base.Equals(other);
		}

		public override string GenerateKey(Reference reference)
		{
			// Series-title items read reference.SeriesTitle instead of reference.Periodical.
			if (ReferencePropertyId == ReferencePropertyId.SeriesTitle)
				return GenerateKeySeriesTitle(reference);

			var periodical = reference.Periodical;

			string content;

			// Empty content still goes through FinalizeContent, so a plain TextBefore/TextAfter is
			// kept, but one starting with "¬" is dropped.
			if (periodical == null)
			{
				content = string.Empty;
			}
			else
			{
				#region Name

				// The mapping is shifted: Abbreviation1 reads StandardAbbreviation, Abbreviation2
				// reads UserAbbreviation1 and Abbreviation3 reads UserAbbreviation2. Any other
				// value yields empty content.
				if (PeriodicalFormatType == PeriodicalFormatType.None)
					content = periodical.Name;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation1)
					content = periodical.StandardAbbreviation;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation2)
					content = periodical.UserAbbreviation1;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation3)
					content = periodical.UserAbbreviation2;
				else
					content = string.Empty;

				#endregion Name

				#region UseFallbackName

				// The fallback order is fixed and independent of the chosen format. For example,
				// with Abbreviation1 selected, an empty StandardAbbreviation, an empty
				// UserAbbreviation2 and UserAbbreviation1 "JAC", the result is "JAC". Reading
				// Length requires these abbreviation strings to be non-null.
				if (string.IsNullOrEmpty(content) && UseFallbackName)
				{
					if (periodical.UserAbbreviation2.Length > 0)
						content = periodical.UserAbbreviation2;
					else if (periodical.UserAbbreviation1.Length > 0)
						content = periodical.UserAbbreviation1;
					else if (periodical.StandardAbbreviation.Length > 0)
						content = periodical.StandardAbbreviation;
					else
						content = periodical.Name;
				}

				#endregion UseFallbackName
			}

			return FinalizeContent(content, Lowercase, Uppercase, TextBefore, TextAfter);
		}

		private string GenerateKeySeriesTitle(Reference reference)
		{
			var seriesTitle = reference.SeriesTitle;

			string content;
			if (seriesTitle == null)
				content = string.Empty;
			else
			{
				#region Name

				if (PeriodicalFormatType == PeriodicalFormatType.None)
					content = seriesTitle.Name;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation1)
					content = seriesTitle.StandardAbbreviation;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation2)
					content = seriesTitle.UserAbbreviation1;
				else if (PeriodicalFormatType == PeriodicalFormatType.Abbreviation3)
					content = seriesTitle.UserAbbreviation2;
				else
					content = string.Empty;

				#endregion Name

				#region UseFallbackName

				if (string.IsNullOrEmpty(content) && UseFallbackName)
				{
					if (seriesTitle.UserAbbreviation2.Length > 0)
						content = seriesTitle.UserAbbreviation2;
					else if (seriesTitle.UserAbbreviation1.Length > 0)
						content = seriesTitle.UserAbbreviation1;
					else if (seriesTitle.StandardAbbreviation.Length > 0)
						content = seriesTitle.StandardAbbreviation;
					else
						content = seriesTitle.Name;
				}

				#endregion UseFallbackName
			}

			// Prefix and suffix are joined as they stand, so a leading "¬" stays literal and
			// Lowercase/Uppercase are not applied on this path.
			content = TextBefore + content + TextAfter;
			return content;
		}

		/// <summary>
		/// Loads the specified reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		internal override void Load(XmlReader reader)
		{
			while (XmlReaderUtility.ReadToElement(reader))
			{
				switch (reader.Name)
				{
					case "PeriodicalFormatType":
					// Both element names set the same property, so XML that uses JournalFormatType
					// still loads.
					case "JournalFormatType":
						PeriodicalFormatType = XmlReaderUtility.ReadEnum<PeriodicalFormatType>(reader);
						break;

					case "UseFallbackName":
						// If the boolean content cannot be read, the exception is swallowed and
						// UseFallbackName keeps its current value.
						try
						{
							UseFallbackName = reader.ReadElementContentAsBoolean();
						}
						catch (Exception) { }
						break;

					default:
						// Elements not matched here go to KeyItem.Load, which reads the case and
						// text fields.
						base.Load(reader);
						break;
				}
			}
		}

		/// <summary>
		/// Saves the specified writer.
		/// </summary>
		/// <param name="writer">The writer.</param>
		internal override void Save(XmlWriterSafe writer)
		{
			writer.WriteStartElement("KeyItem");

			// The shared fields are written inside this item's own KeyItem element. Load matches
			// elements by name, so their order within it does not matter.
			base.Save(writer);

			writer.WriteElementString("PeriodicalFormatType", PeriodicalFormatType.ToString());
			// The boolean is lowercased so the written value is the XML form "true" or "false"
			// that ReadElementContentAsBoolean accepts when loading.
			writer.WriteElementString("UseFallbackName", UseFallbackName.ToString().ToLowerInvariant());

			writer.WriteEndElement();
		}

		#endregion KeyItem Members

		#endregion Methods
	}
}

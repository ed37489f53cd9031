using System;
using System.Xml;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.BibTeXCitationKey
{
	/// <summary>
	/// Renders a date or year property; when FormatDate is set, it reformats the value with
	/// DateTimePattern.
	/// </summary>
	public class DateKeyItem : KeyItem, IEquatable<DateKeyItem>
	{
		#region Constructors
		[Newtonsoft.Json.JsonConstructor]
		public DateKeyItem(ReferencePropertyId referencePropertyId) : base(referencePropertyId)
		{
			// An empty pattern passed to DateTime.ToString gives the general format, so the
			// default output is not blank.
			DateTimePattern = string.Empty;
		}
		#endregion Constructors

		#region Properties

		#region DateKeyItem Member

		/// <summary>
		/// Gets or sets the date time pattern.
		/// </summary>
		/// <value>The date time pattern.</value>
		public string DateTimePattern
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether [format date].
		/// </summary>
		/// <value><c>true</c> if [format date]; otherwise, <c>false</c>.</value>
		public bool FormatDate
		{
			get;
			set;
		}

		#endregion DateKeyItem Member

		#endregion Properties

		#region Methods

		#region KeyItem Members

		/// <summary>
		/// Returns a clone of this object.
		/// </summary>
		/// <returns></returns>
		public override KeyItem Clone()
		{
			return new DateKeyItem(ReferencePropertyId)
			{
				DateTimePattern = DateTimePattern,
				FormatDate = FormatDate,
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
		public bool Equals(DateKeyItem other)
		{
			if (other == null) return false;
			if (other.DateTimePattern != DateTimePattern) return false;
			if (other.FormatDate != FormatDate) return false;
			return base.Equals(other);
		}

		public override string GenerateKey(Reference reference)
		{
			var contentObj = reference.GetValue(ReferencePropertyId);
			// Uses the resolved year instead when Year is not a core field of the reference type.
			if (ReferencePropertyId == ReferencePropertyId.Year && !reference.HasCoreField(ReferenceTypeCoreFieldId.Year))
			{
				contentObj = reference.GetValue(ReferencePropertyId.YearResolved);
			}
			// Substitutes an empty string for a null value, so the affix rules in FinalizeContent
			// still apply.
			if (contentObj == null)
			{
				contentObj = string.Empty;
			}
			var content = contentObj.ToString();

			if (content.Length > 0)
				if (FormatDate && DateTimeInformation.TryParse(content, out var datetime))
				{
					try
					{
						// An invalid custom pattern throws FormatException; it is logged and
						// replaced with the default culture formatting.
						content = datetime.ToString(DateTimePattern);
					}
					catch (System.Exception ex)
					{
						Telemetry.TrackException(ex);
						content = datetime.ToString();
					}
				}

			return FinalizeContent(content, Lowercase, Uppercase, TextBefore, TextAfter);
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
					case "DateTimePattern":
						DateTimePattern = reader.ReadElementContentAsString();
						break;

					case "FormatDate":
						// Parsed with Convert.ToBoolean, so only "true" or "false" in any casing
						// is accepted, and anything else throws.
						FormatDate = Convert.ToBoolean(reader.ReadString());
						break;

					default:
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

			base.Save(writer);

			writer.WriteElementString("DateTimePattern", DateTimePattern);
			writer.WriteElementString("FormatDate", FormatDate.ToString().ToLowerInvariant());

			writer.WriteEndElement();
		}

		#endregion KeyItem Members

		#endregion Methods
	}
}

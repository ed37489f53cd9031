/*
 * Describes one core field of a reference type: its id, its display height and the type that owns
 * it. Index and the localized name are worked out on every read. Index comes from the field's
 * place in the owner's CoreFields, and the name from a resource key built as ReferenceTypeId, an
 * underscore, then CoreFieldId. DataMember attributes expose these computed values, plus the id as
 * a string, for data-contract serialization.
 */
using System.Globalization;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi
{
	[DataContract]
	public class ReferenceTypeCoreField
	{
		/// <summary>
		/// When no height is given, the field's height is 1.
		/// </summary>
		internal ReferenceTypeCoreField(ReferenceType referenceType, ReferenceTypeCoreFieldId identifier)
            : this(referenceType, identifier, 1)
        {
		}

        internal ReferenceTypeCoreField(ReferenceType referenceType, ReferenceTypeCoreFieldId coreFieldId, int height)
        {
			ReferenceType = referenceType;
			CoreFieldId = coreFieldId;
			this.Height = height;
		}

		public ReferenceTypeCoreFieldId CoreFieldId { get; private set; }
		[DataMember]
		public int Height { get; private set; }
		/// <summary>
		/// A linear search on each read. It returns -1 when the field is not in its owner's
		/// CoreFields.
		/// </summary>
		[DataMember]
		public int Index { get { return ReferenceType.CoreFields.IndexOf(this); } }
		[DataMember]
		public string NameLocalized
		{
			get
			{
				string idString = ReferenceType.ReferenceTypeId.ToString() + "_" + CoreFieldId.ToString();
				string localizedString =
					Resources.ReferenceTypeLabels.ResourceManager
						 .GetString(idString);
				return localizedString;
			}
		}
		[XmlIgnore]
		public ReferenceType ReferenceType { get; private set; }

		public string GetNameLocalized(CultureInfo culture)
		{
			// A null culture falls back to NameLocalized, which looks up the resource manager's
			// current UI culture. Either path returns null if the key is missing.
			if (culture == null) return NameLocalized;

			string idString = ReferenceType.ReferenceTypeId.ToString() + "_" + CoreFieldId.ToString();
			return Resources.ReferenceTypeLabels.ResourceManager.GetString(idString, culture);
		}
		
		public override string ToString() => CoreFieldId.ToString();

		[DataMember]
		public string DataContractCoreFieldId => CoreFieldId.ToString();
	}
}

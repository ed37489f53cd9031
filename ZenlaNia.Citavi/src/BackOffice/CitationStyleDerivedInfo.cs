/*
 * Holds the metadata of a citation style derived from a master style, identified by Id and
 * MasterId, and moves it between a small XML format and the data contract. The XmlReader
 * constructor, also reached through Load, reads the id and masterid attributes and the known child
 * elements. Save writes the same element names back and leaves out empty optional values. Equals,
 * == and GetHashCode compare the descriptive fields but not CloudState.
 */
using System;
using System.Runtime.Serialization;
using System.Xml;
using ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.BackOffice
{
    [DataContract]
    public class CitationStyleDerivedInfo : CitationStyleInfo, IEquatable<CitationStyleDerivedInfo>
	{
		public CitationStyleDerivedInfo()
        {
            
        }
        
        /// <summary>
        /// Copies the listed properties from template one by one; a null template throws a
        /// NullReferenceException.
        /// </summary>
        public CitationStyleDerivedInfo(CitationStyleDerivedInfo template)
		{
			this.Name = template.Name;
			this.Id = template.Id;
			this.Version = template.Version;
			this.FileName = template.FileName;
			this.Abbreviations = template.Abbreviations;
			this.BasedOnStyleName = template.BasedOnStyleName;
			this.ConcentrationAreasInt = template.ConcentrationAreasInt;
			this.CloudState = template.CloudState;
			this.HelpContext = template.HelpContext;
			this.Keywords = template.Keywords;
			this.MasterId = template.MasterId;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CitationStyleDerivedInfo"/> class.
		/// </summary>
		/// <param name="r">The source <see cref="XmlReader"/>.</param>
		public CitationStyleDerivedInfo(XmlReader r)
		{
			// Any exception while reading is sent to telemetry and swallowed, so the object keeps
			// whatever properties were read before the failure.
			try
			{
				r.MoveToContent(); //Skip XML-Declaration
				// Attributes are taken by position, not by name: the first is read as Id and the
				// second as MasterId, which is the order Save writes them in.
				r.MoveToFirstAttribute();
				Id = r.ReadContentAsString();
				r.MoveToNextAttribute();
				MasterId = r.ReadContentAsString();
				r.MoveToElement();

				// Moves past the root start tag, then visits every following node until the end of
				// the input.
				r.Read();
				while (!r.EOF)
				{
					//Start Element
					if (r.NodeType == XmlNodeType.Element)
					{
						// Element names match case-sensitively. The ReadElementContentAs calls
						// already move past the end tag, so only the default branch and
						// non-element nodes need an explicit Read.
						switch (r.Name)
						{
							case "Abbreviations":
								Abbreviations = r.ReadElementContentAsString();
								break;
							case "FileName":
								FileName = r.ReadElementContentAsString();
								break;
							case "Name":
								Name = r.ReadElementContentAsString();
								break;
							case "BasedOnStyleName":
								BasedOnStyleName = r.ReadElementContentAsString();
								break;
							case "ConcentrationAreasInt":
								// Throws if the content is not an integer, which ends the whole
								// read through the catch below.
								ConcentrationAreasInt = r.ReadElementContentAsInt();
								break;
							case "CloudState":
								CloudState = r.ReadElementContentAsString();
								break;
							case "HelpContext":
								// Trims leading and trailing newlines, tabs and spaces; carriage
								// returns are not in the trim set.
								HelpContext = r.ReadElementContentAsString().Trim(new[] { '\n', '\t', ' ' });
								break;
							case "Keywords":
								Keywords = r.ReadElementContentAsString();
								break;
							default:
								r.Read();
								break;
						}
					}
					else
					{
						r.Read();
					}
				}

				//Always overwrite 'CloudState.None' because it won't be save in this stage.
				CloudState = BackOffice.CloudState.None.ToString();
			}
			catch (Exception ex)
			{
				Telemetry.TrackException(ex);
			}
		}

		/// <summary>
		/// Left out of the data contract when null; the same holds for the optional members below,
		/// and for ConcentrationAreasInt when it is 0.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public string Abbreviations { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string BasedOnStyleName { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public int ConcentrationAreasInt { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string CloudState { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string HelpContext { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public string Keywords { get; set; }

		/// <summary>
		/// Always emitted in the data contract, even when null.
		/// </summary>
		[DataMember]
		public string MasterId { get; set; }

		public override bool Equals(object obj) => Equals(obj as CitationStyleDerivedInfo);

		public bool Equals(CitationStyleDerivedInfo other)
		{
			if (other is null)
				return false;

			// Optimization for a common success case.
			if (ReferenceEquals(this, other))
				return true;

			// If run-time types are not exactly the same, return false.
			if (GetType() != other.GetType())
				return false;

			// Strings are compared with ordinal equality. CloudState is not compared, so two infos
			// that differ only there are equal.
			if (Id != other.Id)
				return false;
			if (Version != other.Version)
				return false;
			if (Name != other.Name)
				return false;
			if (FileName != other.FileName)
				return false;
			if (Abbreviations != other.Abbreviations)
				return false;
			if (BasedOnStyleName != other.BasedOnStyleName)
				return false;
			if (ConcentrationAreasInt != other.ConcentrationAreasInt)
				return false;
			if (HelpContext != other.HelpContext)
				return false;
			if (Keywords != other.Keywords)
				return false;
			if (MasterId != other.MasterId)
				return false;
			return true;
		}

		/// <summary>
		/// XORs the hashes of compared fields, using 0 for null strings. Version is left out, yet
		/// equal objects still get equal hashes because every hashed field is also compared.
		/// </summary>
		public override int GetHashCode() => (Id?.GetHashCode() ?? 0) ^ (Name?.GetHashCode() ?? 0) ^ (FileName?.GetHashCode() ?? 0) ^ (Abbreviations?.GetHashCode() ?? 0) ^ (BasedOnStyleName?.GetHashCode() ?? 0) ^ ConcentrationAreasInt.GetHashCode() ^ (HelpContext?.GetHashCode() ?? 0) ^ (Keywords?.GetHashCode() ?? 0) ^ (MasterId?.GetHashCode() ?? 0);

		/// <summary>
		/// Loads a file that contains metadata about a citation style.
		/// This file is qualified as CitationStyleDerivedInfo.xml
		/// </summary>
		/// <param name="xmlReader"></param>
		/// <returns></returns>
		public static CitationStyleDerivedInfo Load(XmlReader xmlReader)
		{
			return new CitationStyleDerivedInfo(xmlReader);
		}

		/// <summary>
		/// Saves a CitationStyleDerivedInfo instance to a XmlWriter.
		/// </summary>
		/// <param name="w"></param>
		/// <exception cref="Exception"></exception>
		public void Save(XmlWriterSafe w)
		{
			w.WriteStartElement("CitationStyleDerivedInfo");
			w.WriteAttributeString("id", Id.ToString());
			w.WriteAttributeString("masterid", MasterId.ToString());

			// Optional values are skipped when empty and ConcentrationAreasInt when 0, so the
			// reader leaves them at their defaults. Version and CloudState are not written at all.
			if (!string.IsNullOrEmpty(Abbreviations))
            {
                w.WriteElementString("Abbreviations", Abbreviations);
            }
				
			w.WriteElementString("FileName", FileName);
			w.WriteElementString("Name", Name);

			if (!string.IsNullOrEmpty(BasedOnStyleName))
            {
                w.WriteElementString("BasedOnStyleName", BasedOnStyleName);
            }
				
			if (ConcentrationAreasInt != 0)
            {
                w.WriteElementString("ConcentrationAreasInt", ConcentrationAreasInt.ToString());
            }

			if (!string.IsNullOrEmpty(HelpContext))
            {
                w.WriteStartElement("HelpContext");
                // Written as a CDATA section, so markup characters in the help text need no
                // escaping.
                w.WriteCData(HelpContext);
                w.WriteEndElement();
            }
				
			if (!string.IsNullOrEmpty(Keywords))
            {
                w.WriteElementString("Keywords", Keywords);
            }
				
			w.WriteEndElement();
		}

		public static bool operator ==(CitationStyleDerivedInfo info1, CitationStyleDerivedInfo info2)
		{
			// Two nulls are equal and one null is not. The field checks match Equals, but there is
			// no runtime type check, so a subclass instance can be == to a base instance while
			// Equals returns false.
			if (info1 is null)
				return info2 is null;
			if (info2 is null)
				return false;
			if (info1.Id != info2.Id)
				return false;
			if (info1.Version != info2.Version)
				return false;
			if (info1.Name != info2.Name)
				return false;
			if (info1.FileName != info2.FileName)
				return false;
			if (info1.Abbreviations != info2.Abbreviations)
				return false;
			if (info1.BasedOnStyleName != info2.BasedOnStyleName)
				return false;
			if (info1.ConcentrationAreasInt != info2.ConcentrationAreasInt)
				return false;
			if (info1.HelpContext != info2.HelpContext)
				return false;
			if (info1.Keywords != info2.Keywords)
				return false;
			if (info1.MasterId != info2.MasterId)
				return false;
			return true;
		}

		/// <summary>
		/// Defined through ==, so the two operators always give opposite results.
		/// </summary>
		public static bool operator !=(CitationStyleDerivedInfo info1, CitationStyleDerivedInfo info2) => !(info1 == info2);
	}
}

/*
 * Converts a Reference and its related records to and from a Reference XML element. Reading walks
 * every node with one flat switch on element names. Plain text goes straight into the reference's
 * backing data. Nested structures (person lists, keywords, groups, locations, publishers,
 * periodical, series title, parent reference) are handed to helper readers through ReadSubtree, so
 * their inner elements never reach the flat switch. Writing emits an element only for a non-empty
 * value, using the names the reader switches on, and nests a parent reference as a raw fragment.
 * Two flags fixed by the constructor decide whether abstract, evaluation and table-of-contents
 * text and Library or PrivateCollection locations are written; reading ignores both.
 */
using System;
using System.Xml;
using System.ComponentModel;
using ZenlaNia.Citavi.Metadata;

namespace ZenlaNia.Citavi.DataExchange
{
	/// <summary>
	/// Apart from the two write flags fixed at construction there is no per-call state, so one
	/// instance can read or write any number of references; the attribute hides the type from
	/// editor member lists.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
    public class ReferenceXmlSupport
	{
		#region Constructors

		/// <summary>
		/// Passing false turns both SaveRTFFields and SaveLocationLibraryFields on, so the default
		/// instance writes every field it knows.
		/// </summary>
		public ReferenceXmlSupport() : this(false)
		{
		}

		/// <summary>
		/// With isWAISaveRun true, Write leaves out the Abstract, Evaluation and TableOfContents
		/// text and every location typed Library or PrivateCollection; the Read methods behave the
		/// same either way.
		/// </summary>
		public ReferenceXmlSupport(bool isWAISaveRun)
		{
			IsWAISaveRun = isWAISaveRun;
			SaveRTFFields = !isWAISaveRun;
			SaveLocationLibraryFields = !isWAISaveRun;
		}
		#endregion

		#region Properties

        private bool IsWAISaveRun { get; set; }
	    /// <summary>
	    /// Gates the plain text of Abstract, Evaluation and TableOfContents in Write.
	    /// </summary>
	    private bool SaveRTFFields { get; set; }
	    /// <summary>
	    /// Gates locations typed Library or PrivateCollection in WriteLocations; other location
	    /// types are written regardless.
	    /// </summary>
	    private bool SaveLocationLibraryFields { get; set; }
		#endregion

		#region Methods

		/// <summary>
		/// Creates an empty Reference for the given project and id and fills it through the
		/// overload below, which reads until the reader is exhausted.
		/// </summary>
		public Reference Read( System.Xml.XmlReader reader, Project project, Guid referenceId )
		{
			var reference = new Reference( project, referenceId, false );
			Read( reference, reader );
			return reference;
		}

		/// <summary>
		/// Consumes nodes until reader.Read() returns false, so a reader over a whole document is
		/// read to its end; pass a subtree reader to bound it. Every element below is matched by
		/// name in one flat switch, which is why nested structures go through ReadSubtree: a
		/// Person's Title or a Periodical's Notes would otherwise overwrite the reference's own
		/// Title or Notes. Unmatched element names fall through, but their child elements are still
		/// visited.
		/// </summary>
		public void Read( Reference reference, System.Xml.XmlReader reader )
		{
			var project = reference.Project;
			// StartPage and EndPage are only buffered, because a PageRange element may come before
			// or after them; they are applied after the loop, and only when no PageRange was set.
			string tempStartPage = string.Empty, tempEndPage = string.Empty;

			while( reader.Read() )
				if( reader.NodeType == System.Xml.XmlNodeType.Element )
				{
					switch( reader.Name )
					{
						case "Abstract":
							// ReadString returns the element's text content, or an empty string
							// for an empty element, and stops at the end tag, so the next Read
							// moves past it.
							reference._abstract._valueData.TextText = reader.ReadString();
							break;

						case "AbstractRtf":
							// This case advances one node before reading, so the text taken is
							// that of the node following the AbstractRtf start tag rather than
							// read from the start tag itself.
							reader.Read();
							reference._abstract._valueData.TextRtf = reader.ReadString();
							break;

						case "AccessDate":
							// Most plain fields are stored directly in _valueData, bypassing the
							// Reference property setters that Write later reads from.
							reference._valueData.AccessDate = reader.ReadString();
							break;

						case "Additions":
							reference._valueData.Additions = reader.ReadString();
							break;

						case "Affiliation":
							reference._valueData.Affiliation = reader.ReadString();
							break;

						case "ArxivId":
							reference._valueData.ArxivId = reader.ReadString();
							break;

						case "Authors":
                            // This person list is created only when missing, so repeated Authors
                            // elements append to one collection; Organizations below is instead
                            // recreated on every occurrence.
                            if (reference._authors is null)
                            {
                                reference._authors = new( reference, ReferencePropertyDescriptor.Authors );
                            }
                            // Disposing the subtree reader leaves the outer reader on the Authors
                            // end tag, so the loop resumes after it without revisiting the Person
                            // children.
                            using( var subReader = reader.ReadSubtree() )
								ReadPersons( subReader, reference._authors );
							break;

						case "BibTeXKey":
							reference._valueData.BibTeXKey = reader.ReadString();
							break;

						case "CitationKey":
							reference._valueData.CitationKey = reader.ReadString();
							break;

						case "Collaborators":
                            if (reference._collaborators is null)
                            {
                                reference._collaborators = new( reference, ReferencePropertyDescriptor.Collaborators );
                            }
                            using (var subReader = reader.ReadSubtree() )
								ReadPersons(subReader, reference._collaborators);
							break;

						case "CustomField1":
							reference._valueData.CustomField1 = reader.ReadString();
							break;

						case "CustomField2":
							reference._valueData.CustomField2 = reader.ReadString();
							break;

						case "CustomField3":
							reference._valueData.CustomField3 = reader.ReadString();
							break;

						case "CustomField4":
							reference._valueData.CustomField4 = reader.ReadString();
							break;

						case "CustomField5":
							reference._valueData.CustomField5 = reader.ReadString();
							break;

						case "CustomField6":
							reference._valueData.CustomField6 = reader.ReadString();
							break;

						case "CustomField7":
							reference._valueData.CustomField7 = reader.ReadString();
							break;

						case "CustomField8":
							reference._valueData.CustomField8 = reader.ReadString();
							break;

						case "CustomField9":
							reference._valueData.CustomField9 = reader.ReadString();
							break;

						case "Date":
							reference._valueData.Date = reader.ReadString();
							break;

						case "Date2":
							reference._valueData.Date2 = reader.ReadString();
							break;

						case "Doi":
							// Doi, OnlineAddress, PubMedId and PmcId are assigned through the
							// Reference properties instead of _valueData, so whatever their
							// setters do runs during reading.
							reference.Doi = reader.ReadString();
							break;

						case "Edition":
							reference._valueData.Edition = reader.ReadString();
							break;

						case "Editors":
                            if (reference._editors is null)
                            {
                                reference._editors = new(reference, ReferencePropertyDescriptor.Editors);
                            }
                            using ( var subReader = reader.ReadSubtree() )
								ReadPersons(subReader, reference._editors);
							break;

						case "EvaluationRtf":
							reference._evaluation._valueData.TextRtf = reader.ReadString();
							break;

						case "Evaluation":
						// Both element names fill the same plain text; Write emits the name
						// Evaluation.
						case "EvaluationText":
							reference._evaluation._valueData.TextText = reader.ReadString();
							break;

						case "EndPage":
							// Buffered only; see the fallback after the loop.
							tempEndPage = reader.ReadString();
							break;

						case "Groups":
							// Groups, Keywords, Locations and Publishers each get a fresh
							// collection per element, so a second element of the same name
							// replaces the entries read from the first.
							reference._groups = new ReferenceGroupCollection(reference);
							using( var subReader = reader.ReadSubtree() )
								ReadGroups(subReader, reference._groups );
							break;

						case "Isbn":
							reference._valueData.Isbn = reader.ReadString();
							break;

						case "Keywords":
							reference._keywords = new ReferenceKeywordCollection(reference);
                            using( var subReader = reader.ReadSubtree() )
								ReadKeywords(subReader, reference._keywords);
							break;

						case "Language":
							reference._valueData.Language = reader.ReadString();
							break;

						case "LanguageCode":
							reference._valueData.LanguageCode = reader.ReadString();
							break;

						case "Locations":
							reference._locations = new ReferenceLocationCollection(reference);
							using( var subReader = reader.ReadSubtree() )
								ReadLocations(subReader, reference._locations);
							break;

						case "Notes":
							reference._valueData.Notes = reader.ReadString();
							break;

						case "Number":
							reference._valueData.Number = reader.ReadString();
							break;

						case "NumberOfVolumes":
							reference._valueData.NumberOfVolumes = reader.ReadString();
							break;

						case "OnlineAddress":
							reference.OnlineAddress = reader.ReadString();
							break;

						case "OriginalCheckedBy":
							reference._valueData.OriginalCheckedBy = reader.ReadString();
							break;

						case "OriginalPublication":
							reference._valueData.OriginalPublication = reader.ReadString();
							break;

						case "Organizations":
							// Unlike the other person lists, this collection is replaced, not
							// reused, if the element occurs again.
							reference._organizations = new( reference, ReferencePropertyDescriptor.Organizations );
                            using( var subReader = reader.ReadSubtree() )
								ReadPersons(subReader, reference._organizations);
							break;

						case "OthersInvolved":
                            if (reference._othersInvolved is null)
                            {
                                reference._othersInvolved = new(reference, ReferencePropertyDescriptor.OthersInvolved);
                            }
                            using (var subReader = reader.ReadSubtree() )
								ReadPersons(subReader, reference._othersInvolved);
							break;

						case "ParentReference":
							// The parent is a new Reference in the same project. ReadToFollowing
							// steps from the ParentReference start tag to the nested Reference
							// element that Write places inside it, and the recursive Read ends
							// when the subtree reader is exhausted, so the child's loop carries on
							// after ParentReference.
							reference._parentReference = new Reference(project);
							using (var subReader = reader.ReadSubtree() )
							{
								subReader.ReadToFollowing("Reference");
								Read(reference._parentReference, subReader);
							}
							break;

						case "Periodical":
							// Periodical and SeriesTitle are created fresh per element and filled
							// from their own subtrees, so their Name and Notes stay off the
							// reference.
							reference._periodical = new Periodical(project);
							using( var subReader = reader.ReadSubtree() )
								ReadPeriodical( subReader, reference._periodical );
							break;

						case "PageCount":
                            // PageCount and PageCountC5 both set the same field, so whichever
                            // comes later in the input wins; Write emits PageCountC5 first, so
                            // when reading its output the plain PageCount value remains.
                            reference._valueData.PageCount = reader.ReadString();
							break;

						case "PageCountC5":
							// ReadElementContentAsString returns the element content, including
							// the CDATA that Write uses here, and, unlike ReadString, moves the
							// reader past the end tag.
							reference._valueData.PageCount = PageCount.FromXml(reader.ReadElementContentAsString());
							break;

						case "PageRange":
							// A PageRange that parses to anything other than PageRange.Empty
							// suppresses the StartPage and EndPage fallback below.
							reference._valueData.PageRange = PageRange.FromXml(reader.ReadElementContentAsString());
							break;

						case "ParallelTitle":
							reference._valueData.ParallelTitle = reader.ReadString();
							break;

						case "PlaceOfPublication":
							reference._valueData.PlaceOfPublication = reader.ReadString();
							break;

						case "Price":
							reference._valueData.Price = reader.ReadString();
							break;

						case "PubMedId":
							reference.PubMedId = reader.ReadString();
							break;

                        case "PmcId":
                            reference.PmcId = reader.ReadString();
                            break;

						case "Publishers":
							reference._publishers = new ReferencePublisherCollection(reference);
							using( var subReader = reader.ReadSubtree() )
								ReadPublishers(subReader, reference._publishers);
							break;

						case "ReferenceTypeId":
							// The text is parsed with ParseEnum into a ReferenceTypeId and
							// resolved to its ReferenceType via GetReferenceType; Write emits the
							// enum name via ToString, which this parse reads back.
							reference._referenceType = ReferenceType.GetReferenceType(reader.ReadString().ParseEnum<ReferenceTypeId>());
							break;

						case "TextLinks":
							reference._valueData.TextLinks = reader.ReadString();
							break;

						case "SeriesTitle":
							reference._seriesTitle = new SeriesTitle(project);
							using( var subReader = reader.ReadSubtree() )
								ReadSeriesTitle( subReader, reference._seriesTitle );
							break;

						case "ShortTitle":
							reference._valueData.ShortTitle = reader.ReadString();
							break;

						case "SourceOfBibliographicInformation":
							reference._valueData.SourceOfBibliographicInformation = reader.ReadString();
							break;

						case "SpecificField1":
							reference._valueData.SpecificField1 = reader.ReadString();
							break;

						case "SpecificField2":
							reference._valueData.SpecificField2 = reader.ReadString();
							break;

						case "SpecificField3":
							reference._valueData.SpecificField3 = reader.ReadString();
							break;

						case "SpecificField4":
							reference._valueData.SpecificField4 = reader.ReadString();
							break;

						case "SpecificField5":
							reference._valueData.SpecificField5 = reader.ReadString();
							break;

						case "SpecificField6":
							reference._valueData.SpecificField6 = reader.ReadString();
							break;

						case "SpecificField7":
							reference._valueData.SpecificField7 = reader.ReadString();
							break;

						case "StorageMedium":
							reference._valueData.StorageMedium = reader.ReadString();
							break;

						case "Subtitle":
							reference._valueData.Subtitle = reader.ReadString();
							break;

						case "StartPage":
							tempStartPage = reader.ReadString();
							break;

						case "TableOfContents":
							// TableOfContents and TableOfContentsText both fill the plain text;
							// Write emits the first name.
							reference._tableOfContents._valueData.TextText = reader.ReadString();
							break;

                        case "TableOfContentsText":
							reference._tableOfContents._valueData.TextText = reader.ReadString();
							break;

						case "Title":
							reference._valueData.Title = reader.ReadString();
							break;

						case "TitleInOtherLanguages":
							reference._valueData.TitleInOtherLanguages = reader.ReadString();
							break;

						case "TitleSupplement":
							reference._valueData.TitleSupplement = reader.ReadString();
							break;

						case "Translators":
                            if (reference._translators is null)
                            {
                                reference._translators = new(reference, ReferencePropertyDescriptor.Translators);
                            }
                            using(var subReader = reader.ReadSubtree() )
								ReadPersons(subReader, reference._translators);
							break;

						case "TranslatedTitle":
							reference._valueData.TranslatedTitle = reader.ReadString();
							break;

						case "UniformTitle":
							reference._valueData.UniformTitle = reader.ReadString();
							break;

						case "Volume":
							reference._valueData.Volume = reader.ReadString();
							break;

						case "Year":
							reference._valueData.Year = reader.ReadString();
							break;
					}
				}

            // Runs only after every node is consumed, so element order does not matter. Example:
            // StartPage 12 with EndPage 19 gives Update("12-19"); StartPage 12 alone gives
            // Update("12"); otherwise EndPage is passed as it is, which is the empty string when
            // neither element appeared.
            if( reference.PageRange == PageRange.Empty )
            {
                if( !string.IsNullOrEmpty( tempStartPage ) && !string.IsNullOrEmpty( tempEndPage ) )
                    reference.PageRange = reference.PageRange.Update( string.Format( "{0}-{1}", tempStartPage, tempEndPage ) );
                else if (!string.IsNullOrEmpty(tempStartPage))
                    reference.PageRange = reference.PageRange.Update( tempStartPage );
                else
                    reference.PageRange = reference.PageRange.Update( tempEndPage );
            }
		}

		/// <summary>
		/// Visits each Keyword element in document order inside the Keywords subtree; closing the
		/// inner subtree reader leaves the reader on that Keyword's end tag, so ReadToFollowing
		/// continues with the next one.
		/// </summary>
		private void ReadKeywords(System.Xml.XmlReader reader, ReferenceKeywordCollection keywords)
		{
			while( reader.ReadToFollowing( "Keyword" ) )
			{
				var keyword = new Keyword( keywords.Project );
				using ( var subReader = reader.ReadSubtree() )
					ReadKeyword( subReader, keyword );
				keywords.Add( keyword );
			}
		}
		/// <summary>
		/// The Name element sets the keyword's key before its stored name; with no Name element the
		/// key stays as the constructor left it.
		/// </summary>
		private void ReadKeyword(System.Xml.XmlReader reader, Keyword keyword)
		{
			while (reader.ReadToElement())
			{
				switch (reader.Name)
				{
					case "Name":
						var keywordName = reader.ReadString();
						keyword.ChangeKey(keywordName);
						keyword._valueData.Name = keywordName;
						break;

					case "Notes":
						keyword._valueData.Notes = reader.ReadString();
						break;
				}
			}
		}

		/// <summary>
		/// Same pattern as ReadKeywords, for Group elements added to the reference's group
		/// collection.
		/// </summary>
		private void ReadGroups(System.Xml.XmlReader reader, ReferenceGroupCollection groups)
		{
			while (reader.ReadToFollowing("Group"))
			{
				var group = new Group(groups.Project);
				using ( var subReader = reader.ReadSubtree() )
					ReadGroup(subReader, group);
				groups.Add(group);
			}
		}
		/// <summary>
		/// Mirrors ReadKeyword: both the key and the stored name come from the Name element.
		/// </summary>
		private void ReadGroup(System.Xml.XmlReader reader, Group group)
		{
			while (reader.ReadToElement())
			{
				switch (reader.Name)
				{
					case "Name":
						var groupName = reader.ReadString();
						group.ChangeKey(groupName);
						group._valueData.Name = groupName;
						break;

					case "Notes":
						group._valueData.Notes = reader.ReadString();
						break;
				}
			}
		}

		/// <summary>
		/// Abbreviation and name are buffered because the key is formatted from both with
		/// Library.FormatFullName, whatever order they arrive in. The key is set even when neither
		/// element appears, using empty strings; then _updateFullName is set to true and both parts
		/// are stored.
		/// </summary>
		private void ReadLibrary( System.Xml.XmlReader reader, Library library )
		{
            string abbreviation = string.Empty;
            string name = string.Empty;
            while( reader.ReadToElement() )
			{
				switch( reader.Name )
				{
					case "Abbreviation":
						abbreviation = reader.ReadString();
						break;

					case "Name":
						name = reader.ReadString();
						break;

					case "Notes":
						library._valueData.Notes = reader.ReadString();
						break;
				}
            }
            library.ChangeKey(Library.FormatFullName(abbreviation, name));
            library._updateFullName = true;
            library._valueData.Abbreviation = abbreviation;
            library._valueData.Name = name;
        }
        /// <summary>
        /// Matches Location elements by name within the subtree, so the Locations element itself
        /// does not pass the check and is skipped.
        /// </summary>
        private void ReadLocations(System.Xml.XmlReader reader, ReferenceLocationCollection locations)
		{
			while (reader.ReadToElement())
			{
				if (reader.Name == "Location")
				{
                    // Each location starts as an ElectronicAddress with a null address; a
                    // LocationType element overrides the type, and a non-empty Address element
                    // supplies the linked resource.
                    var location = new Location(locations.Parent, LocationType.ElectronicAddress, (string)null, "");
					using ( var subReader = reader.ReadSubtree() )
						ReadLocation(subReader, location);
					locations.Add(location);
				}
			}
		}
		private void ReadLocation( System.Xml.XmlReader reader, Location location )
		{
			while( reader.ReadToElement() )
			{
				switch( reader.Name )
				{
					case "Address":
                        var address = reader.ReadString();

                        // An empty Address leaves _address as the constructor set it instead of
                        // building a LinkedResource over an empty string.
                        if (string.IsNullOrEmpty(address))
                            break;

                        location._address = new LinkedResource(address, location);
						break;

					case "CallNumber":
						location._valueData.CallNumber = reader.ReadString();
						break;

					case "Library":
						// The library is read from its own subtree so that its Notes do not land
						// in the location's Notes case.
						location._library = new Library(location.Project);
						using( var subReader = reader.ReadSubtree() )
							ReadLibrary(subReader, location._library);
						break;

					case "LocationType":
						// WriteLocation always writes the enum name, and it is parsed back here.
						location._valueData.LocationType = reader.ReadString().ParseEnum<LocationType>();
						break;

					case "Notes":
						location._valueData.Notes = reader.ReadString();
						break;
				}
			}
		}

		/// <summary>
		/// As in ReadLibrary, the standard abbreviation and name are held until the subtree ends,
		/// then combined by Periodical.FormatFullName (with an empty third part) into the key;
		/// Issn, Eissn, notes and user abbreviations go straight into _valueData.
		/// </summary>
		private void ReadPeriodical(System.Xml.XmlReader reader, Periodical periodical)
		{
            string abbreviation = string.Empty;
            string name = string.Empty;
            while( reader.ReadToElement() )
			{
				switch (reader.Name)
				{
					case "Issn":
						periodical._valueData.Issn = reader.ReadString();
						break;

					case "Eissn":
						periodical._valueData.Eissn = reader.ReadString();
						break;

					case "Name":
						name = reader.ReadString();
						break;

					case "Notes":
						periodical._valueData.Notes = reader.ReadString();
						break;

					case "StandardAbbreviation":
						abbreviation = reader.ReadString();
						break;

					case "UserAbbreviation1":
						periodical._valueData.UserAbbreviation1 = reader.ReadString();
						break;

					case "UserAbbreviation2":
						periodical._valueData.UserAbbreviation2 = reader.ReadString();
						break;
				}
			}
            periodical.ChangeKey(Periodical.FormatFullName(abbreviation, name, string.Empty));
            periodical._updateFullName = true;
            periodical._valueData.StandardAbbreviation = abbreviation;
            periodical._valueData.Name = name;
        }
        /// <summary>
        /// Each Person element is passed to Person.ReadXml through its own subtree, so a person's
        /// Title or Notes stay with the person; the caller fixed which role the collection stands
        /// for.
        /// </summary>
        private void ReadPersons(System.Xml.XmlReader reader, ReferencePersonCollection persons)
		{
			while (reader.ReadToElement())
			{
				if (reader.Name == "Person")
				{
					var person = new Person(persons.Project);
					using ( var subReader = reader.ReadSubtree() )
						person.ReadXml(subReader);
					persons.Add(person);
				}
			}
		}

		/// <summary>
		/// Same ReadToFollowing pattern as ReadKeywords, for Publisher elements.
		/// </summary>
		private void ReadPublishers(System.Xml.XmlReader reader, ReferencePublisherCollection publishers)
		{
			while (reader.ReadToFollowing("Publisher"))
			{
				var publisher = new Publisher(publishers.Project);
				using ( var subReader = reader.ReadSubtree() )
					ReadPublisher( subReader, publisher );
				publishers.Add(publisher);
			}
		}
		/// <summary>
		/// Mirrors ReadKeyword: the Name element sets both the publisher's key and its stored name.
		/// </summary>
		private void ReadPublisher(System.Xml.XmlReader reader, Publisher publisher)
		{
			while (reader.ReadToElement())
			{
				switch (reader.Name)
				{
					case "Name":
						var publisherName = reader.ReadString();
						publisher.ChangeKey(publisherName);
						publisher._valueData.Name = publisherName;
						break;

					case "Notes":
						publisher._valueData.Notes = reader.ReadString();
						break;
				}
			}
		}

		/// <summary>
		/// Same as ReadPersons, but fills the series title's editor collection.
		/// </summary>
		private void ReadSeriesTitleEditors(System.Xml.XmlReader reader, SeriesTitleEditorCollection editors)
		{
			while (reader.ReadToElement())
			{
				if (reader.Name == "Person")
				{
					var person = new Person(editors.Project);
					using ( var subReader = reader.ReadSubtree() )
						person.ReadXml(subReader);
					editors.Add(person);
				}
			}
		}
		/// <summary>
		/// Name and standard abbreviation are buffered so the series key is built from both once
		/// the subtree is done. Series editors are read from an element named Editors or SeriesTitleEditors, and an
		/// existing editor collection is appended to.
		/// </summary>
		private void ReadSeriesTitle(System.Xml.XmlReader reader, SeriesTitle seriesTitle)
		{
			var name = string.Empty;
			var standardAbbreviation = string.Empty;
			while (reader.ReadToElement())
			{
				switch (reader.Name)
				{
					case "SeriesTitleEditors":
					case "Editors":
						if (seriesTitle._editors == null)
							seriesTitle._editors = new SeriesTitleEditorCollection(seriesTitle);
						using (var subReader = reader.ReadSubtree())
							ReadSeriesTitleEditors(subReader, seriesTitle._editors);
						break;

					case "Name":
						name = reader.ReadString();
						break;

					case "Notes":
						seriesTitle._valueData.Notes = reader.ReadString();
						break;

					case "StandardAbbreviation":
						standardAbbreviation = reader.ReadString();
						break;

					case "UserAbbreviation1":
						seriesTitle._valueData.UserAbbreviation1 = reader.ReadString();
						break;

					case "UserAbbreviation2":
						seriesTitle._valueData.UserAbbreviation2 = reader.ReadString();
						break;
				}
			}
			// Abbreviation and name default to empty strings when their elements are absent, so a
			// key is still formatted.
			seriesTitle.ChangeKey(SeriesTitle.FormatFullName(standardAbbreviation, name));
			seriesTitle._updateFullName = true;
			seriesTitle._valueData.Name = name;
			seriesTitle._valueData.StandardAbbreviation = standardAbbreviation;
		}

		/// <summary>
		/// Writes one Reference element as an XML fragment without a declaration and returns it as
		/// text; the Write overload that emits elements also calls it to nest a parent reference.
		/// </summary>
		public string Write(Reference reference)
		{
			var builder = new System.Text.StringBuilder();
			// The builder is read only after the using block has closed the writer.
			using (var writer = System.Xml.XmlWriterSafe.Create(builder, new System.Xml.XmlWriterSettings() { OmitXmlDeclaration = true, ConformanceLevel = System.Xml.ConformanceLevel.Fragment }))
			{
				Write(writer, reference);
			}
			return builder.ToString();
		}
		/// <summary>
		/// Element names match the cases in Read, so the output reads back into the same fields.
		/// ReferenceTypeId is always written; most other values only when non-empty or when the
		/// collection has entries.
		/// </summary>
		public void Write(System.Xml.XmlWriterSafe writer, Reference reference)
		{
			writer.WriteStartElement("Reference");
			writer.WriteElementString("ReferenceTypeId", reference.ReferenceType.ReferenceTypeId.ToString());
            // Abstract, Evaluation and TableOfContents text are written only while SaveRTFFields
            // is on.
            if (SaveRTFFields && !string.IsNullOrEmpty(reference.Abstract.Text))
                writer.WriteElementString("Abstract", reference.Abstract.Text);
			if( reference.Authors != null && reference.Authors.Count > 0 )
				WritePersons( writer, reference.Authors );

			if( !string.IsNullOrEmpty(reference.AccessDate) )
				writer.WriteElementString("AccessDate", reference.AccessDate);

			if( !string.IsNullOrEmpty(reference.Additions) )
				writer.WriteElementString("Additions", reference.Additions);

			if( !string.IsNullOrEmpty(reference.Affiliation) )
				writer.WriteElementString("Affiliation", reference.Affiliation);

			if( !string.IsNullOrEmpty(reference.ArxivId) )
				writer.WriteElementString("ArxivId", reference.ArxivId);

			if( !string.IsNullOrEmpty(reference.BibTeXKey) )
				writer.WriteElementString("BibTeXKey", reference.BibTeXKey);

			if( !string.IsNullOrEmpty(reference.CitationKey))
				writer.WriteElementString("CitationKey", reference.CitationKey);

			if( reference.Collaborators != null && reference.Collaborators.Count > 0 )
				WritePersons( writer, reference.Collaborators );

			if( !string.IsNullOrEmpty(reference.CustomField1) )
				writer.WriteElementString("CustomField1", reference.CustomField1);

			if( !string.IsNullOrEmpty(reference.CustomField2) )
				writer.WriteElementString("CustomField2", reference.CustomField2);

			if( !string.IsNullOrEmpty(reference.CustomField3) )
				writer.WriteElementString("CustomField3", reference.CustomField3);

			if( !string.IsNullOrEmpty(reference.CustomField4) )
				writer.WriteElementString("CustomField4", reference.CustomField4);

			if( !string.IsNullOrEmpty(reference.CustomField5) )
				writer.WriteElementString("CustomField5", reference.CustomField5);

			if( !string.IsNullOrEmpty(reference.CustomField6) )
				writer.WriteElementString("CustomField6", reference.CustomField6);

			if( !string.IsNullOrEmpty(reference.CustomField7))
				writer.WriteElementString("CustomField7", reference.CustomField7);

			if( !string.IsNullOrEmpty(reference.CustomField8) )
				writer.WriteElementString("CustomField8", reference.CustomField8);

			if( !string.IsNullOrEmpty(reference.CustomField9) )
				writer.WriteElementString("CustomField9", reference.CustomField9);

			if( !string.IsNullOrEmpty(reference.Date))
				writer.WriteElementString("Date", reference.Date);

			if( !string.IsNullOrEmpty(reference.Date2) )
				writer.WriteElementString("Date2", reference.Date2);

			if( !string.IsNullOrEmpty(reference.Doi) )
				writer.WriteElementString("Doi", reference.Doi);

			if( !string.IsNullOrEmpty(reference.Edition) )
				writer.WriteElementString("Edition", reference.Edition);
			
			if( reference.Editors != null && reference.Editors.Count > 0 )
				WritePersons( writer, reference.Editors );
	
			if( SaveRTFFields && !string.IsNullOrEmpty(reference.Evaluation.Text) )
				writer.WriteElementString("Evaluation", reference.Evaluation.Text);

			if (reference.Id != Guid.Empty)
				writer.WriteElementString("Id", reference.Id.ToString());

			if( !string.IsNullOrEmpty(reference.Isbn))
				writer.WriteElementString("Isbn", reference.Isbn);

            if( reference.Keywords != null && reference.Keywords.Count > 0 )
                WriteKeywords( writer, reference.Keywords );

			if( reference.Groups != null && reference.Groups.Count > 0 )
				WriteGroups( writer, reference.Groups );

			if( !string.IsNullOrEmpty(reference.Language))
				writer.WriteElementString("Language", reference.Language);

			if( !string.IsNullOrEmpty(reference.LanguageCode) )
				writer.WriteElementString("LanguageCode", reference.LanguageCode);

			if( reference.Locations != null && reference.Locations.Count > 0 )
				WriteLocations( writer, reference.Locations );

			if( !string.IsNullOrEmpty(reference.Notes) )
				writer.WriteElementString("Notes", reference.Notes);

			if( !string.IsNullOrEmpty(reference.Number) )
				writer.WriteElementString("Number", reference.Number);

			if( !string.IsNullOrEmpty(reference.NumberOfVolumes) )
				writer.WriteElementString("NumberOfVolumes", reference.NumberOfVolumes);

			if( !string.IsNullOrEmpty(reference.OnlineAddress) )
				writer.WriteElementString("OnlineAddress", reference.OnlineAddress);

			if( reference.OthersInvolved != null && reference.OthersInvolved.Count > 0 )
				WritePersons( writer, reference.OthersInvolved );

			if( reference.Organizations != null && reference.Organizations.Count > 0 )
				WritePersons( writer, reference.Organizations );

			if( !string.IsNullOrEmpty(reference.OriginalCheckedBy))
				writer.WriteElementString("OriginalCheckedBy", reference.OriginalCheckedBy);

			if( !string.IsNullOrEmpty(reference.OriginalPublication ) )
				writer.WriteElementString("OriginalPublication", reference.OriginalPublication);

            // The range is written twice: as CDATA holding PageRange.ToXml, which Read parses with
            // PageRange.FromXml, and as separate EndPage and StartPage elements, each only when
            // its string form is non-empty. On reading, the PageRange element takes precedence
            // over the pair.
            if( reference.PageRange != PageRange.Empty )
            {
                writer.WriteStartElement( "PageRange" );
                writer.WriteCData( reference.PageRange.ToXml() );
                writer.WriteEndElement();

                if( !string.IsNullOrEmpty( reference.PageRange.EndPage.ToString() ) )
                    writer.WriteElementString( "EndPage", reference.PageRange.EndPage.ToString() );
                if( !string.IsNullOrEmpty( reference.PageRange.StartPage.ToString() ) )
                    writer.WriteElementString( "StartPage", reference.PageRange.StartPage.ToString() );
            }

            // PageCount is likewise written twice: as CDATA under PageCountC5 and as its string
            // cast under PageCount.
            if (reference.PageCount != PageCount.Empty)
            {
                writer.WriteStartElement( "PageCountC5" );
                writer.WriteCData( reference.PageCount.ToXml() );
                writer.WriteEndElement();

                writer.WriteElementString("PageCount", (string)reference.PageCount);
            }

            if (!string.IsNullOrEmpty(reference.ParallelTitle) )
				writer.WriteElementString("ParallelTitle", reference.ParallelTitle);

            // The parent is serialized by the string overload and inserted raw, so it appears as a
            // complete nested Reference element, which the ParentReference case in Read finds with
            // ReadToFollowing. The same flags apply to it, and a parent that has its own parent
            // nests once more.
            if (reference.ParentReference != null)
            {
                writer.WriteStartElement( "ParentReference" );
                writer.WriteRaw( Write( reference.ParentReference ) );
                writer.WriteEndElement();
            }

            if( reference.Periodical != null )
                WritePeriodical( writer, reference.Periodical );

			if( !string.IsNullOrEmpty(reference.PlaceOfPublication))
				writer.WriteElementString("PlaceOfPublication", reference.PlaceOfPublication);

			if( reference.Publishers != null && reference.Publishers.Count > 0 )
				WritePublishers( writer, reference.Publishers );

			if( !string.IsNullOrEmpty(reference.Price) )
				writer.WriteElementString("Price", reference.Price);

			if( !string.IsNullOrEmpty(reference.PubMedId) )
				writer.WriteElementString("PubMedId", reference.PubMedId);

            if (!string.IsNullOrEmpty( reference.PmcId ) )
                writer.WriteElementString( "PmcId", reference.PmcId );

			if( !string.IsNullOrEmpty(reference.TextLinks) )
				writer.WriteElementString("TextLinks", reference.TextLinks);

			if( reference.SeriesTitle != null )
				WriteSeriesTitle( writer, reference.SeriesTitle );

			if( reference.Translators != null && reference.Translators.Count > 0 )
				WritePersons( writer, reference.Translators );

			if( !string.IsNullOrEmpty(reference.ShortTitle) )
				writer.WriteElementString("ShortTitle", reference.ShortTitle);

			if( !string.IsNullOrEmpty(reference.SourceOfBibliographicInformation) )
				writer.WriteElementString("SourceOfBibliographicInformation", reference.SourceOfBibliographicInformation);

			if( !string.IsNullOrEmpty(reference.SpecificField1) )
				writer.WriteElementString("SpecificField1", reference.SpecificField1);

			if( !string.IsNullOrEmpty(reference.SpecificField2) )
				writer.WriteElementString("SpecificField2", reference.SpecificField2);

			if( !string.IsNullOrEmpty(reference.SpecificField3) )
				writer.WriteElementString("SpecificField3", reference.SpecificField3);

			if( !string.IsNullOrEmpty(reference.SpecificField4) )
				writer.WriteElementString("SpecificField4", reference.SpecificField4);

			if( !string.IsNullOrEmpty(reference.SpecificField5) )
				writer.WriteElementString("SpecificField5", reference.SpecificField5);

			if( !string.IsNullOrEmpty(reference.SpecificField6) )
				writer.WriteElementString("SpecificField6", reference.SpecificField6);

			if( !string.IsNullOrEmpty(reference.SpecificField7) )
				writer.WriteElementString("SpecificField7", reference.SpecificField7);

			if( !string.IsNullOrEmpty(reference.StorageMedium) )
				writer.WriteElementString("StorageMedium", reference.StorageMedium);

			if( !string.IsNullOrEmpty(reference.Subtitle) )
				writer.WriteElementString("Subtitle", reference.Subtitle);

			if( !string.IsNullOrEmpty(reference.TableOfContents.Text) && SaveRTFFields )
				writer.WriteElementString("TableOfContents", reference.TableOfContents.Text);

			if( !string.IsNullOrEmpty(reference.Title) )
				writer.WriteElementString("Title", reference.Title);

			if( !string.IsNullOrEmpty(reference.TitleInOtherLanguages) )
				writer.WriteElementString("TitleInOtherLanguages", reference.TitleInOtherLanguages);

			if( !string.IsNullOrEmpty(reference.TitleSupplement) )
				writer.WriteElementString("TitleSupplement", reference.TitleSupplement);

			if( !string.IsNullOrEmpty(reference.TranslatedTitle) )
				writer.WriteElementString("TranslatedTitle", reference.TranslatedTitle);

			if( !string.IsNullOrEmpty(reference.UniformTitle) )
				writer.WriteElementString("UniformTitle", reference.UniformTitle);

			if( !string.IsNullOrEmpty(reference.Volume) )
				writer.WriteElementString("Volume", reference.Volume);

			if( !string.IsNullOrEmpty(reference.Year) )
				writer.WriteElementString("Year", reference.Year);

			writer.WriteEndElement();
		}

		/// <summary>
		/// A group's Name is written even when empty, unlike keyword and publisher names; its Notes
		/// only when present.
		/// </summary>
		private void WriteGroups( System.Xml.XmlWriterSafe writer, ReferenceGroupCollection groups )
		{
			writer.WriteStartElement("Groups");
			foreach (Group group in groups)
			{
				writer.WriteStartElement("Group");
				writer.WriteElementString("Name", group.Name);
				if (!String.IsNullOrEmpty(group.Notes))
					writer.WriteElementString("Notes", group.Notes);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
        /// <summary>
        /// Writes a Keywords wrapper with one Keyword element per entry, which ReadKeywords finds
        /// with ReadToFollowing.
        /// </summary>
        private void WriteKeywords(System.Xml.XmlWriterSafe writer, ReferenceKeywordCollection keywords)
		{
			writer.WriteStartElement("Keywords");
			foreach (Keyword keyword in keywords)
				WriteKeyword(writer, keyword);
			writer.WriteEndElement();
		}
		private void WriteKeyword( System.Xml.XmlWriterSafe writer, Keyword keyword )
		{
			writer.WriteStartElement("Keyword");
			if( !string.IsNullOrEmpty( keyword.Name ) )
				writer.WriteElementString("Name", keyword.Name);
			if( !string.IsNullOrEmpty( keyword.Notes ) )
				writer.WriteElementString("Notes", keyword.Notes);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Abbreviation and Name are written separately; ReadLibrary recombines them into the
		/// library key.
		/// </summary>
		private void WriteLibrary(System.Xml.XmlWriterSafe writer, Library library)
		{
			writer.WriteStartElement("Library");
			if( !String.IsNullOrEmpty( library.Abbreviation ) )
				writer.WriteElementString("Abbreviation", library.Abbreviation);
			if( !String.IsNullOrEmpty( library.Name ) )
				writer.WriteElementString("Name", library.Name);
			if( !String.IsNullOrEmpty( library.Notes ) )
				writer.WriteElementString("Notes", library.Notes);
			writer.WriteEndElement();
		}
		/// <summary>
		/// When SaveLocationLibraryFields is off, Library and PrivateCollection locations are
		/// skipped, and the continue keeps them from reaching the unconditional write below.
		/// Example: with isWAISaveRun true, a reference with one ElectronicAddress and one Library
		/// location writes only the first. The Locations wrapper is written even if every entry is
		/// skipped.
		/// </summary>
		private void WriteLocations( System.Xml.XmlWriterSafe writer, ReferenceLocationCollection locations )
		{
			writer.WriteStartElement( "Locations" );
			foreach( Location location in locations )
			{
				if (location.LocationType == LocationType.PrivateCollection || location.LocationType == LocationType.Library)
				{
					if (SaveLocationLibraryFields)
						WriteLocation(writer, location);
					continue;
				}
				WriteLocation( writer, location );
			}
			writer.WriteEndElement();
		}
		/// <summary>
		/// The library is taken from the _library field. LocationType is always written, so the
		/// reader can replace its ElectronicAddress default.
		/// </summary>
		private void WriteLocation( System.Xml.XmlWriterSafe writer, Location location )
		{
			writer.WriteStartElement( "Location" );
			if( location._library != null )
				WriteLibrary( writer, location._library );
			if( !String.IsNullOrEmpty( location.Address ) )
				writer.WriteElementString("Address", location.Address);
			if( !String.IsNullOrEmpty( location.CallNumber ) )
				writer.WriteElementString("CallNumber", location.CallNumber);
			writer.WriteElementString( "LocationType", location.LocationType.ToString() );
			if( !String.IsNullOrEmpty( location.Notes ) )
				writer.WriteElementString("Notes", location.Notes);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes each present field under the name ReadPeriodical switches on; the key is not
		/// written and is rebuilt on reading from StandardAbbreviation and Name.
		/// </summary>
		private void WritePeriodical(System.Xml.XmlWriterSafe writer, Periodical periodical)
		{
			writer.WriteStartElement("Periodical");
			if( !String.IsNullOrEmpty( periodical.Issn ) )
				writer.WriteElementString("Issn", periodical.Issn);
			if( !String.IsNullOrEmpty( periodical.Eissn ) )
				writer.WriteElementString("Eissn", periodical.Eissn);
			if( !String.IsNullOrEmpty( periodical.Name ) )
				writer.WriteElementString("Name", periodical.Name);
			if( !String.IsNullOrEmpty( periodical.Notes ) )
				writer.WriteElementString("Notes", periodical.Notes);
			if( !String.IsNullOrEmpty( periodical.StandardAbbreviation ) )
				writer.WriteElementString("StandardAbbreviation", periodical.StandardAbbreviation);
			if( !String.IsNullOrEmpty( periodical.UserAbbreviation1 ) )
				writer.WriteElementString("UserAbbreviation1", periodical.UserAbbreviation1);
			if( !String.IsNullOrEmpty( periodical.UserAbbreviation2 ) )
				writer.WriteElementString("UserAbbreviation2", periodical.UserAbbreviation2);
			writer.WriteEndElement();
		}
		private void WritePublishers(System.Xml.XmlWriterSafe writer, ReferencePublisherCollection publishers)
		{
			writer.WriteStartElement("Publishers");
			foreach (Publisher publisher in publishers)
				WritePublisher(writer, publisher);
			writer.WriteEndElement();
		}
		private void WritePublisher(System.Xml.XmlWriterSafe writer, Publisher publisher)
		{
			writer.WriteStartElement("Publisher");
			if( !string.IsNullOrEmpty( publisher.Name ) )
				writer.WriteElementString("Name", publisher.Name);
			if( !string.IsNullOrEmpty( publisher.Notes ) )
				writer.WriteElementString("Notes", publisher.Notes);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Series editors go under SeriesTitleEditors, one of the two names ReadSeriesTitle
		/// accepts.
		/// </summary>
		private void WriteSeriesTitleEditors( System.Xml.XmlWriterSafe writer, SeriesTitleEditorCollection editors )
		{
			writer.WriteStartElement( "SeriesTitleEditors" );
			foreach( Person editor in editors )
				WritePerson( writer, editor );
			writer.WriteEndElement();
		}
		/// <summary>
		/// Editors come first inside SeriesTitle; as with Periodical, the key is rebuilt on reading
		/// from Name and StandardAbbreviation.
		/// </summary>
		private void WriteSeriesTitle(System.Xml.XmlWriterSafe writer, SeriesTitle seriesTitle)
		{
			writer.WriteStartElement("SeriesTitle");
			if( seriesTitle.Editors != null && seriesTitle.Editors.Count > 0 )
				WriteSeriesTitleEditors( writer, seriesTitle.Editors );
			if (!string.IsNullOrEmpty(seriesTitle.Name))
				writer.WriteElementString("Name", seriesTitle.Name);
			if (!string.IsNullOrEmpty(seriesTitle.Notes))
				writer.WriteElementString("Notes", seriesTitle.Notes);
			if (!string.IsNullOrEmpty(seriesTitle.StandardAbbreviation))
				writer.WriteElementString("StandardAbbreviation", seriesTitle.StandardAbbreviation);
			if (!string.IsNullOrEmpty(seriesTitle.UserAbbreviation1))
				writer.WriteElementString("UserAbbreviation1", seriesTitle.UserAbbreviation1);
			if (!string.IsNullOrEmpty(seriesTitle.UserAbbreviation2))
				writer.WriteElementString("UserAbbreviation2", seriesTitle.UserAbbreviation2);
			writer.WriteEndElement();
		}

		/// <summary>
		/// The wrapper name comes from the collection's PropertyDescriptor and matches the Read
		/// case that fills the same collection. A collection with any other descriptor writes
		/// nothing, not even an empty wrapper.
		/// </summary>
		private void WritePersons(System.Xml.XmlWriterSafe writer, ReferencePersonCollection persons)
		{
			if( persons.PropertyDescriptor == ReferencePropertyDescriptor.Authors )
				writer.WriteStartElement("Authors");
			else if( persons.PropertyDescriptor == ReferencePropertyDescriptor.Collaborators )
				writer.WriteStartElement("Collaborators");
			else if( persons.PropertyDescriptor == ReferencePropertyDescriptor.Editors )
				writer.WriteStartElement("Editors");
			else if( persons.PropertyDescriptor == ReferencePropertyDescriptor.Organizations )
				writer.WriteStartElement("Organizations");
			else if( persons.PropertyDescriptor == ReferencePropertyDescriptor.OthersInvolved )
				writer.WriteStartElement("OthersInvolved");
			else if( persons.PropertyDescriptor == ReferencePropertyDescriptor.Translators )
				writer.WriteStartElement("Translators");
			else
				return;

			foreach( Person person in persons )
				WritePerson( writer, person );

			writer.WriteEndElement();
		}
		/// <summary>
		/// These elements are read back by Person.ReadXml rather than by this class. Sex is left
		/// out when Undefined, and every other field is left out when empty.
		/// </summary>
		private void WritePerson(System.Xml.XmlWriterSafe writer, Person person)
		{
			writer.WriteStartElement("Person");
			if( !string.IsNullOrEmpty( person.FirstName ) )
				writer.WriteElementString("FirstName", person.FirstName);
			if( !string.IsNullOrEmpty( person.LastName ) )
				writer.WriteElementString("LastName", person.LastName);
			if( !string.IsNullOrEmpty( person.MiddleName ) )
				writer.WriteElementString("MiddleName", person.MiddleName);
			if( !string.IsNullOrEmpty( person.Notes ) )
				writer.WriteElementString("Notes", person.Notes);
			if( !string.IsNullOrEmpty( person.Suffix ) )
				writer.WriteElementString("Suffix", person.Suffix);
			if( !string.IsNullOrEmpty( person.Prefix ) )
				writer.WriteElementString("Prefix", person.Prefix);
			if( person.Sex != Sex.Undefined )
				writer.WriteElementString("Sex", person.Sex.ToString());
			if( !String.IsNullOrEmpty( person.Title ) )
				writer.WriteElementString("Title", person.Title);
			writer.WriteEndElement();
		}
		#endregion
	}
}

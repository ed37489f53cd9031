/*
 * Serializes a set of references into a line-based text export, such as RIS, driven entirely by
 * the active transformer's field mapping and file-export settings. ExportAsync walks each
 * reference, writes its start delimiter, then runs through the mapped fields for that reference's
 * type and turns each field into one or more tag-prefixed lines. It then writes the end delimiter.
 * Person names go through FormatPersonName, and delimiters come from GetRecordDelimiter, which
 * reads the reference list stored by ExportAsync. All text is collected in memory and written to
 * the stream as UTF-8 only after every reference is done. Cancellation and failures return false,
 * and failures are reported to telemetry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.ApplicationInsights;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.DataExchange
{
	public class ExportFilter : ExportFilterBase
	{
		/// <summary>
		/// The references being exported, captured at the start of ExportAsync. GetRecordDelimiter
		/// reads this list for its Count and Position elements, so delimiters are only correct
		/// while an export is running.
		/// </summary>
		private IEnumerable<Reference> _references;

		/// <summary>
		/// Overwritten from DataExchangeProperty at the start of every export, so a value set
		/// beforehand by a caller does not survive into ExportAsync.
		/// </summary>
		public Transformer Transformer { get; set; }

		/// <summary>
		/// Returns true only when every reference was formatted and the text was written. It
		/// returns false on cancellation or on any exception, and the exception is caught, tracked
		/// and swallowed.
		/// </summary>
		public override async Task<bool> ExportAsync(Stream stream, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
		{
			var sb                = new StringBuilder();
			var fieldValue        = string.Empty;
			// Declared once for the whole export, so it keeps whatever settings the most recently
			// processed person field assigned, across fields and references.
			PersonTextParserSettings personParserSettings = null;
			_references = DataExchangeProperty.ExportReferences;
			Transformer = DataExchangeProperty.Transformer;

			try
			{
				ImportFieldMapping fieldTagCollection;
				string citaviTag = null;
				// Only the RIS transformer gets the extra marker line that is appended to each
				// record just before its end delimiter.
				if (Transformer.Id == Transformer.RISTransformerId)
				{
					citaviTag = "M4  - Citavi";
				}

				// Starts at 1 so the first progress report already counts the finished reference.
				// For example, with 4 references the reports are 25, 50, 75 and 100.
				var exportCount    = 1;
				// With zero references the loop body never runs, so the progress division by count
				// is never reached.
				var count          = _references.Count();
				// Both casts throw if the exchange property is not a
				// FileExportDataExchangeProperty. The outer catch then turns that into a false
				// result.
				var fileFolderName = ((FileExportDataExchangeProperty)DataExchangeProperty).ExportAttachmentsFolderName;
				var exportAttachments = ((FileExportDataExchangeProperty)DataExchangeProperty).IncludeAttachments;
				// Field types in this set are skipped for every reference, whatever the mapping
				// says.
				var omit           = ((DataExchangeProperty)DataExchangeProperty).Omit;

				foreach (Reference reference in _references)
				{
					// Reset per reference so nothing from the previous record leaks into its first
					// field.
					fieldValue = string.Empty;
					sb.Append(GetRecordDelimiter(reference, true));
					// Maps the reference type to the import enum by name, so both enums must share
					// the member name. A missing name throws, and the outer catch aborts the whole
					// export.
					var importReferenceTypeId   = (ImportReferenceType)Enum.Parse(typeof(ImportReferenceType), reference.ReferenceType.ReferenceTypeId.ToString());
					// The mapping for this reference type decides which fields are written and in
					// which order. The order of FieldList is the order of lines in the output.
					fieldTagCollection          = Transformer.Mapping.FieldMappingCollection[importReferenceTypeId];

					var usedFieldTypes          = new List<ImportFieldType>();
					// The library and call-number field types share one case. This flag makes the
					// first of the two that is met emit both kinds of line for all library
					// locations, and the second one emit nothing.
					var exportLocations         = true;
					// Same one-shot guard for the pair of private-collection field types.
					var exportPrivateCollectionItems = true;
					// When the mapping has no separate Subtitle field, the Title case merges title
					// and subtitle into one value, as in "Title: Subtitle".
					var mergeTitleFields        = !fieldTagCollection.FieldList.Any(item=>item.FieldType == ImportFieldType.Subtitle);

					foreach (var field in fieldTagCollection.FieldList)
					{
						// Each field type is handled at most once per reference, so if the mapping
						// lists a type twice, only its first entry and tag are used.
						if (omit.Contains(field.FieldType) || usedFieldTypes.IndexOf(field.FieldType) > -1)
						{
							continue;
						}
						usedFieldTypes.Add(field.FieldType);
						// Each case builds fieldValue from scratch. Multi-valued cases append
						// "\n"-terminated lines, which are split into separate output lines after
						// the switch.
						fieldValue = string.Empty;

						switch (field.FieldType)
						{
							case ImportFieldType.PrivateCollectionItemCallNumber:
							case ImportFieldType.PrivateCollectionItemLocation:
								{
									// Emits both private-collection field kinds together, using
									// the first mapped tag of each kind. A kind is skipped when
									// the mapping has no entry for it, which the null checks on
									// the indexer guard against.
									if (exportPrivateCollectionItems)
									{
										foreach (var location in reference.Locations)
										{
											if (location.LocationType == LocationType.PrivateCollection)
											{
												// A private-collection location with an empty
												// address gets no location line, but its call number
												// can still be written.
												if (fieldTagCollection[ImportFieldType.PrivateCollectionItemLocation] != null && !string.IsNullOrEmpty((string)location.Address))
												{
													fieldValue += string.Format("{0}{1}\n",
																		fieldTagCollection[ImportFieldType.PrivateCollectionItemLocation][0].Tag,
																		location.Address);
												}
												if (fieldTagCollection[ImportFieldType.PrivateCollectionItemCallNumber] != null && !string.IsNullOrEmpty(location.CallNumber))
												{
													fieldValue += string.Format("{0}{1}\n",
																		fieldTagCollection[ImportFieldType.PrivateCollectionItemCallNumber][0].Tag,
																		location.CallNumber);
												}
											}
										}
										exportPrivateCollectionItems = false;
									}
									break;
								}
							case ImportFieldType.Categories:
								{
									foreach (var category in reference.Categories)
									{
										// One line per category, each with the category's FullName
										// under the same tag.
										fieldValue += string.Format("{0}{1}\n", field.Tag, category.FullName);
									}
									break;
								}
							case ImportFieldType.CreatedBy:
								// The creation text is only fetched when a creator is recorded,
								// which avoids an await for references without one.
								if (!string.IsNullOrEmpty(reference.CreatedBy))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, await reference.GetCreationTextAsync());
								}
								break;
							case ImportFieldType.ModifiedBy:
								if (!string.IsNullOrEmpty(reference.ModifiedBy))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, await reference.GetModificationTextAsync());
								}
								break;
							case ImportFieldType.PeriodicalIssn:
								// The `as string` cast means a non-string value counts as empty
								// and is not written. The same pattern holds for each periodical
								// case below.
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Issn) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Issn));
								}
								break;
							case ImportFieldType.PeriodicalEIssn:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Eissn) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Eissn));
								}
								break;
							case ImportFieldType.PeriodicalName:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Name) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Name));
								}
								break;
							case ImportFieldType.PeriodicalNotes:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Notes) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.Notes));
								}
								break;
							case ImportFieldType.PeriodicalStandardAbbreviation:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.StandardAbbreviation) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.StandardAbbreviation));
								}
								break;
							case ImportFieldType.PeriodicalUserAbbreviation1:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.UserAbbreviation1) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.UserAbbreviation1));
								}
								break;
							case ImportFieldType.PeriodicalUserAbbreviation2:
								if (reference.Periodical != null && !string.IsNullOrEmpty(reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.UserAbbreviation2) as string))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, reference.Periodical.GetValue(ZenlaNia.Citavi.Metadata.PeriodicalPropertyId.UserAbbreviation2));
								}
								break;
							case ImportFieldType.Keywords:
                                {
	                                // One line per keyword when there is no splitter, when
	                                // one-row-per-field output is set, or when the transformer's
	                                // id equals this fixed string. Otherwise the keywords are
	                                // joined on a single line.
	                                if (String.IsNullOrEmpty(Transformer.FieldEditing.KeywordSplitter) || Transformer.Id.ToString() == "1bdc9da0-328c-4cdf-96de-b9fe2eaef9da" || Transformer.FileExportSettings.OneRowPerField)
	                                {
		                                foreach (var keyword in reference.Keywords)
		                                {
			                                fieldValue += string.Format("{0}{1}\n", field.Tag, keyword.Name);
		                                }
		                                break;
	                                }

	                                var keywords = String.Empty;
	                                foreach (var keyword in reference.Keywords)
	                                {
		                                // Only the part of the splitter before the first '|' is
		                                // used as the separator. For example, a splitter of "; |,"
		                                // joins keywords a and b as "a; b; ".
		                                keywords += String.Format("{0}{1}", keyword.Name, Transformer.FieldEditing.KeywordSplitter.Split('|')[0]);
	                                }

	                                if (keywords.Length > 0)
	                                {
		                                if (Transformer.FieldEditing.KeywordSplitter.Length > 0)
		                                {
			                                // Removes the one trailing separator. In the example
			                                // above, 2 characters are removed from "a; b; " to
			                                // give "a; b".
			                                keywords = keywords.Remove(keywords.Length - Transformer.FieldEditing.KeywordSplitter.Split('|')[0].Length);
		                                }

		                                // No line is written when the reference has no keywords,
		                                // because keywords stays empty.
		                                fieldValue += string.Format("{0}{1}\n", field.Tag, keywords);
	                                }
                                    break;
                                }
							case ImportFieldType.LocationCallNumber:
							case ImportFieldType.LocationLibrary:
								{
									// Writes library and call-number lines for every library-type
									// location, each with the first tag mapped for its kind. A
									// call-number line is written even if the call number is
									// empty; the trim after the switch only drops it when it is
									// the last line and the tag is pure whitespace.
									if (exportLocations)
									{
										if (reference.Locations.Count > 0)
										{
											foreach (Location location in reference.Locations)
											{
												if (location.LocationType == LocationType.Library)
												{
													if (fieldTagCollection[ImportFieldType.LocationLibrary] != null && location.Library != null)
													{
														fieldValue += string.Format("{0}{1}\n",
																			fieldTagCollection[ImportFieldType.LocationLibrary][0].Tag,
																			location.Library.FullName);
													}
													if (fieldTagCollection[ImportFieldType.LocationCallNumber] != null)
													{
														fieldValue += string.Format("{0}{1}\n",
																			fieldTagCollection[ImportFieldType.LocationCallNumber][0].Tag,
																			location.CallNumber);
													}
												}
											}
										}
										exportLocations = false;
									}
									break;
								}
							case ImportFieldType.Publishers:
								{
									// One line per publisher under the field's tag. An empty list
									// leaves fieldValue empty, so nothing is written.
									if (reference.Publishers.Count > 0)
									{
										foreach (Publisher publisher in reference.Publishers)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, publisher.Name);
										}
									}
									break;
								}
							case ImportFieldType.Organizations:
								{
									if (reference.Organizations.Count > 0)
									{
										// Organizations are Person objects but are written with
										// FullName rather than through FormatPersonName.
										foreach (Person person in reference.Organizations)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, person.FullName);
										}
									}
									break;
								}
							case ImportFieldType.ParentReferenceAuthorsFullName:
								{
									// The same person pattern is repeated for each role below,
									// with the role-specific parser settings fetched per person.
									// With no splitter, or with one-row-per-field output, each
									// person gets their own tagged line. Otherwise all names share
									// one line that starts with the tag.
									if (reference.ParentReference != null)
									{
										foreach (Person person in reference.ParentReference.Authors)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												// The first joined name replaces the empty value
												// with the tag. Later names see that fieldValue
												// already starts with the tag and just append to it.
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);
											}
										}
										if (personParserSettings != null)
										{
											// Trim removes any of the splitter's characters from
											// both ends, not the splitter as a whole string. For
											// example, with splitter "; ", the value "AU  - Smith,
											// J; Doe, A; " becomes "AU  - Smith, J; Doe, A".
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.AuthorsFullName:
								{
									// Same scheme as the parent-reference authors, applied to the
									// reference's own authors. There is no parent check, and an
									// empty list leaves fieldValue empty.
									foreach (Person person in reference.Authors)
									{
										personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author);
										if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
										}
										else
										{
											if (!fieldValue.StartsWith(field.Tag))
											{
												fieldValue = field.Tag;
											}
											fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
										}
									}
									if (personParserSettings != null)
									{
										// If no person was processed for this field,
										// personParserSettings may still hold the settings of an
										// earlier person field, and those are the settings used
										// for this trim.
										fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
									}
									break;
								}
							case ImportFieldType.ParentReferenceCollaboratorsFullName:
								{
									if (reference.ParentReference != null)
									{
										foreach (Person person in reference.ParentReference.Collaborators)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Collaborator);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
											}
										}
										if (personParserSettings != null)
										{
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.CollaboratorsFullName:
								{
									foreach (Person person in reference.Collaborators)
									{
										personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Collaborator);
										if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
										}
										else
										{
											if (!fieldValue.StartsWith(field.Tag))
											{
												fieldValue = field.Tag;
											}
											fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
										}
									}
									if (personParserSettings != null)
									{
										fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
									}
									break;
								}
							case ImportFieldType.ParentReferenceEditorsFullName:
								{
									if (reference.ParentReference != null)
									{
										foreach (Person person in reference.ParentReference.Editors)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Editor);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
											}
										}
										if (personParserSettings != null)
										{
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.EditorsFullName:
								{
									foreach (Person person in reference.Editors)
									{
										personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Editor);
										if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
										}
										else
										{
											if (!fieldValue.StartsWith(field.Tag))
											{
												fieldValue = field.Tag;
											}
											fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
										}
									}
									if (personParserSettings != null)
									{
										fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
									}
									break;
								}
							case ImportFieldType.ParentReferenceOthersInvolvedFullName:
								{
									if (reference.ParentReference != null)
									{
										foreach (Person person in reference.ParentReference.OthersInvolved)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.OthersInvolved);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
											}
										}
										if (personParserSettings != null)
										{
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.OthersInvolvedFullName:
								{
									foreach (Person person in reference.OthersInvolved)
									{
										personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.OthersInvolved);
										if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
										}
										else
										{
											if (!fieldValue.StartsWith(field.Tag))
											{
												fieldValue = field.Tag;
											}
											fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
										}
									}
									if (personParserSettings != null)
									{
										fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
									}
									break;
								}
							case ImportFieldType.SeriesTitleEditorsFullName:
								{
									// Series title editors are formatted with the Editor role's
									// parser settings.
									if (reference.SeriesTitleEditors != null)
									{
										foreach (Person person in reference.SeriesTitleEditors)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Editor);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
											}
										}
										if (personParserSettings != null)
										{
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.ParentReferenceTranslatorsFullName:
								{
									if (reference.ParentReference != null)
									{
										foreach (Person person in reference.ParentReference.Translators)
										{
											personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Translator);
											if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
											{
												fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
											}
											else
											{
												if (!fieldValue.StartsWith(field.Tag))
												{
													fieldValue = field.Tag;
												}
												fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
											}
										}
										if (personParserSettings != null)
										{
											fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
										}
									}
									break;
								}
							case ImportFieldType.TranslatorsFullName:
								{
									foreach (Person person in reference.Translators)
									{
										personParserSettings = Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Translator);
										if (string.IsNullOrEmpty(personParserSettings.Splitter) || this.Transformer.FileExportSettings.OneRowPerField)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, FormatPersonName(person, personParserSettings));
										}
										else
										{
											if (!fieldValue.StartsWith(field.Tag))
											{
												fieldValue = field.Tag;
											}
											fieldValue += string.Format("{0}{1}", FormatPersonName(person, personParserSettings), personParserSettings.Splitter);;
										}
									}
									if (personParserSettings != null)
									{
										fieldValue = fieldValue.Trim(personParserSettings.Splitter.ToCharArray());
									}
									break;
								}
							case ImportFieldType.QuotationText:
								{
									// Uses QuotationsFiltered, not all quotations, and writes one
									// tagged line per quotation text.
									foreach (var quotation in reference.QuotationsFiltered)
									{
										fieldValue += string.Format("{0}{1}\n", field.Tag, quotation.Text);
									}
									break;
								}
							case ImportFieldType.ReferenceType:
								{
									var recordType = string.Empty;
									// Contributions are narrowed by their parent's type so a
									// transformer can map, for example, a contribution in an
									// edited book to its own record type. Changing
									// importReferenceTypeId here only affects the record-type
									// lookup, because the field mapping was already chosen.
									if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Contribution)
									{
										if (reference.ParentReference != null)
										{
											switch (reference.ParentReference.ReferenceType.ReferenceTypeId)
											{
												case ReferenceTypeId.BookEdited:
													importReferenceTypeId = ImportReferenceType.ContributionInBookEdited;
													break;
												case ReferenceTypeId.CollectedWorks:
													importReferenceTypeId = ImportReferenceType.ContributionInCollectedWorks;
													break;
												case ReferenceTypeId.ConferenceProceedings:
													importReferenceTypeId = ImportReferenceType.ContributionInConferenceProceedings;
													break;
												case ReferenceTypeId.SpecialIssue:
													importReferenceTypeId = ImportReferenceType.ContributionInSpecialIssue;
													break;
											}

											recordType = Transformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(importReferenceTypeId);
											// If the transformer has no pattern for the narrowed
											// contribution type, the lookup falls back to plain
											// Contribution at the next step.
											if (string.IsNullOrEmpty(recordType))
											{
												importReferenceTypeId = ImportReferenceType.Contribution;
											}
										}
										else
										{
											// A contribution without a parent is treated as a
											// contribution in an edited book.
											importReferenceTypeId = ImportReferenceType.ContributionInBookEdited;
										}
									}
									// This also catches a narrowed lookup that returned nothing,
									// after the id has been reset to Contribution above.
									if (string.IsNullOrEmpty(recordType))
									{
										recordType = Transformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(importReferenceTypeId);
									}
									if (string.IsNullOrEmpty(recordType))
									{
										// The last fallback is the transformer's default reference
										// type, so a record type is written whenever any pattern
										// exists.
										recordType = Transformer.Mapping.ReferenceTypeMapping.GetReferenceTypePattern(Transformer.Mapping.ReferenceTypeMapping.DefaultReferenceType);
									}

									if (recordType.Length > 0)
									{
										// A pattern can list several alternatives separated by
										// ';', and only the first is written. For example,
										// "CHAP;BOOK" yields "CHAP".
										if (recordType.IndexOf(";") != -1)
										{
											recordType = recordType.Split(';')[0];
										}
										fieldValue = string.Format("{0}{1}", field.Tag, recordType);
									}
									break;
								}
							case ImportFieldType.SeriesTitle:
								{
									if (reference.SeriesTitle != null)
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.SeriesTitle.Name);
									}
									break;
								}
							case ImportFieldType.StartPage:
								{
									// The page is converted with ToString and written only when
									// that text is non-empty.
									if (!string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()))
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.PageRange.StartPage.ToString());
									}
									break;
								}
							case ImportFieldType.EndPage:
								{
									if (!string.IsNullOrEmpty(reference.PageRange.EndPage.ToString()))
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.PageRange.EndPage.ToString());
									}
									break;
								}
							case ImportFieldType.FileLink:
								{
									// Only electronic addresses that resolve to an existing file
									// produce file-link lines. They use the first mapped FileLink
									// tag and the Magic URI format.
									foreach (var location in reference.Locations)
									{
										if (location.LocationType != LocationType.ElectronicAddress)
											continue;

										if (location.Address.Resolve() is { } uri && uri.IsExistingFile())
										{
											fieldValue += string.Format("{0}{1}\n",
													fieldTagCollection[ImportFieldType.FileLink][0].Tag,
													uri.ToString(UriFormatStyle.Magic));
										}
									}
									break;
								}
							case ImportFieldType.LocationElectronic:
								{
									foreach (var location in reference.Locations)
									{
										if (location.LocationType != LocationType.ElectronicAddress)
											continue;

										// Locations that do not resolve, or that resolve to a
										// file, are left to the FileLink case.
										if (!(location.Address.Resolve() is { } uri) || uri.IsFile)
											continue;

										// Locations that mirror the reference's DOI or PubMed id
										// are skipped, since those values have their own field
										// types.
										if(location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.Doi || location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.PubMedId)
											continue;

										// A location mirroring the online address is skipped only
										// when the mapping also exports OnlineAddress, so the same
										// URL is not written twice.
										if (location.MirrorsReferenceOnlineAddress == ReferencePropertyDescriptor.OnlineAddress)
										{
											var isOnlineAdressExported = fieldTagCollection
												.FieldList.Any(i => i.FieldType == ImportFieldType.OnlineAddress);

											if (isOnlineAdressExported)
											{
												continue;
											}
										}

										// Remote attachments are left out. Every other remote
										// address gets a line with the first mapped
										// LocationElectronic tag.
										if (location.Address.LinkedResourceType != LinkedResourceType.AttachmentRemote)
										{
											fieldValue += string.Format("{0}{1}\n",
													fieldTagCollection[ImportFieldType.LocationElectronic][0].Tag,
													uri.ToString(UriFormatStyle.Magic));
										}
									}
									break;
								}
							case ImportFieldType.Title:
								{
									// The subtitle is merged only when the mapping has no Subtitle
									// field of its own. For example, Title "Data" and Subtitle "An
									// Intro" give "Data: An Intro".
									if (!string.IsNullOrEmpty(reference.Subtitle) & mergeTitleFields)
									{
										fieldValue = string.Format("{0}{1}: {2}", field.Tag, reference.Title, reference.Subtitle);
									}
									else
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.Title);
									}
									break;
								}
							case ImportFieldType.Abstract:
							case ImportFieldType.AbstractRtf:
							case ImportFieldType.AccessDate:
							case ImportFieldType.Additions:
							case ImportFieldType.CustomField1:
							case ImportFieldType.CustomField2:
							case ImportFieldType.CustomField3:
							case ImportFieldType.CustomField4:
							case ImportFieldType.Date:
							case ImportFieldType.Date2:
							case ImportFieldType.Edition:
							case ImportFieldType.Isbn:
							case ImportFieldType.Language:
							case ImportFieldType.Notes:
							case ImportFieldType.Number:
							case ImportFieldType.NumberOfVolumes:
							case ImportFieldType.OnlineAddress:
							case ImportFieldType.OriginalPublication:
							case ImportFieldType.PageCount:
							case ImportFieldType.PageRange:
							case ImportFieldType.ParallelTitle:
							case ImportFieldType.PlaceOfPublication:
							case ImportFieldType.Price:
							case ImportFieldType.Evaluation:
							case ImportFieldType.TextLinks:
							case ImportFieldType.ShortTitle:
							case ImportFieldType.SourceOfBibliographicInformation:
							case ImportFieldType.SpecificField1:
							case ImportFieldType.SpecificField2:
							case ImportFieldType.SpecificField3:
							case ImportFieldType.SpecificField4:
							case ImportFieldType.SpecificField5:
							case ImportFieldType.SpecificField6:
							case ImportFieldType.SpecificField7:
							case ImportFieldType.StorageMedium:
							case ImportFieldType.Subtitle:
							case ImportFieldType.TableOfContents:
							case ImportFieldType.TableOfContentsRtf:
							case ImportFieldType.TitleInOtherLanguages:
							case ImportFieldType.TitleSupplement:
							case ImportFieldType.TranslatedTitle:
							case ImportFieldType.UniformTitle:
							case ImportFieldType.Volume:
							case ImportFieldType.Year:
							case ImportFieldType.Doi:
							case ImportFieldType.PubMedId:
							case ImportFieldType.CustomField5:
							case ImportFieldType.CustomField6:
							case ImportFieldType.CustomField7:
							case ImportFieldType.CustomField8:
							case ImportFieldType.CustomField9:
							case ImportFieldType.Affiliation:
								{
									// All field types in this group map one-to-one to a reference
									// property. The field type's name is passed to
									// StringUtility.ParseEnum to get the matching
									// ReferencePropertyId.
									var propertyId	= StringUtility.ParseEnum<ReferencePropertyId>(field.FieldType.ToString());
									var propValue	= reference.GetValue(propertyId);
									// Skips to the next field. This also skips the append step
									// after the switch, but fieldValue is empty at this point, so
									// no output is lost.
									if (propValue == null)
										continue;

									if (!string.IsNullOrEmpty(propValue.ToString()))
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.GetValue(propertyId).ToString());
									}
									break;
								}
							case ImportFieldType.ParentReferenceTitle:
								{
									// Guaranteeing a non-empty title here is what makes the
									// last-character check below safe.
									if (reference.ParentReference == null || string.IsNullOrEmpty(reference.ParentReference.Title))
									{
										continue;
									}

									var title = reference.ParentReference.Title;
									// When the mapping has no separate parent subtitle field, the
									// subtitle is folded into this title. For example, "Handbook:"
									// with subtitle "A Guide" becomes "Handbook. A Guide", because
									// one trailing punctuation character is dropped first.
									if (!fieldTagCollection.Contains(ImportFieldType.ParentReferenceSubtitle))
									{
										if (!String.IsNullOrEmpty(reference.ParentReference.Subtitle))
										{
											if (char.IsPunctuation(title[title.Length - 1]))
											{
												title = title.Remove(title.Length - 1);
											}
											title += ". " + reference.ParentReference.Subtitle;

										}
									}

									fieldValue = string.Format("{0}{1}", field.Tag, title);

									break;
								}
							case ImportFieldType.ParentReferenceSeriesTitle:
								{
									if (reference.ParentReference != null && reference.ParentReference.SeriesTitle != null)
									{
										fieldValue = string.Format("{0}{1}", field.Tag, reference.ParentReference.SeriesTitle.Name);
									}
									break;
								}
							case ImportFieldType.ParentReferencePublishers:
								{
									if (reference.ParentReference != null && reference.ParentReference.Publishers.Count > 0)
									{
										foreach (Publisher publisher in reference.ParentReference.Publishers)
										{
											fieldValue += string.Format("{0}{1}\n", field.Tag, publisher.Name);
										}
									}
									break;
								}
							case ImportFieldType.ParentReferenceCreatedBy:
								if (reference.ParentReference != null && !string.IsNullOrEmpty(reference.ParentReference.CreatedBy))
								{
									// As with the reference's own creator line, the parent's
									// creation text is only awaited when the parent exists and has
									// a creator.
									fieldValue = string.Format("{0}{1}", field.Tag, await reference.ParentReference.GetCreationTextAsync());
								}
								break;
							case ImportFieldType.ParentReferenceModifiedBy:
								if (reference.ParentReference != null && !string.IsNullOrEmpty(reference.ParentReference.ModifiedBy))
								{
									fieldValue = string.Format("{0}{1}", field.Tag, await reference.ParentReference.GetModificationTextAsync());
								}
								break;
							case ImportFieldType.ParentReferenceAbstract:
							case ImportFieldType.ParentReferenceAbstractRtf:
							case ImportFieldType.ParentReferenceAccessDate:
							case ImportFieldType.ParentReferenceAdditions:
							case ImportFieldType.ParentReferenceCustomField1:
							case ImportFieldType.ParentReferenceCustomField2:
							case ImportFieldType.ParentReferenceCustomField3:
							case ImportFieldType.ParentReferenceCustomField4:
							case ImportFieldType.ParentReferenceDate:
							case ImportFieldType.ParentReferenceDate2:
							case ImportFieldType.ParentReferenceEdition:
							case ImportFieldType.ParentReferenceEndPage:
							case ImportFieldType.ParentReferenceFileLink:
							case ImportFieldType.ParentReferenceIsbn:
							case ImportFieldType.ParentReferenceLanguage:
							case ImportFieldType.ParentReferenceNotes:
							case ImportFieldType.ParentReferenceNumber:
							case ImportFieldType.ParentReferenceNumberOfVolumes:
							case ImportFieldType.ParentReferenceOnlineAddress:
							case ImportFieldType.ParentReferenceOriginalPublication:
							case ImportFieldType.ParentReferencePageCount:
							case ImportFieldType.ParentReferencePageRange:
							case ImportFieldType.ParentReferenceParallelTitle:
							case ImportFieldType.ParentReferencePlaceOfPublication:
							case ImportFieldType.ParentReferencePrice:
							case ImportFieldType.ParentReferenceEvaluation:
							case ImportFieldType.ParentReferenceTextLinks:
							case ImportFieldType.ParentReferenceShortTitle:
							case ImportFieldType.ParentReferenceSourceOfBibliographicInformation:
							case ImportFieldType.ParentReferenceSpecificField1:
							case ImportFieldType.ParentReferenceSpecificField2:
							case ImportFieldType.ParentReferenceSpecificField3:
							case ImportFieldType.ParentReferenceSpecificField4:
							case ImportFieldType.ParentReferenceSpecificField5:
							case ImportFieldType.ParentReferenceSpecificField6:
							case ImportFieldType.ParentReferenceSpecificField7:
							case ImportFieldType.ParentReferenceStartPage:
							case ImportFieldType.ParentReferenceStorageMedium:
							case ImportFieldType.ParentReferenceSubtitle:
							case ImportFieldType.ParentReferenceTitleInOtherLanguages:
							case ImportFieldType.ParentReferenceTitleSupplement:
							case ImportFieldType.ParentReferenceTranslatedTitle:
							case ImportFieldType.ParentReferenceUniformTitle:
							case ImportFieldType.ParentReferenceVolume:
							case ImportFieldType.ParentReferenceYear:
							case ImportFieldType.ParentReferenceCustomField5:
							case ImportFieldType.ParentReferenceCustomField6:
							case ImportFieldType.ParentReferenceCustomField7:
							case ImportFieldType.ParentReferenceCustomField8:
							case ImportFieldType.ParentReferenceCustomField9:
							case ImportFieldType.ParentReferenceAffiliation:
								{
									if (reference.ParentReference != null)
									{
										// Strips the prefix to reach the matching reference
										// property, so "ParentReferenceYear" reads Year from the
										// parent. A null value gives null through ?. and is
										// skipped.
										string value = reference.ParentReference.GetValue(StringUtility.ParseEnum<ReferencePropertyId>(field.FieldType.ToString().Replace("ParentReference", string.Empty)))?.ToString();
										if (!string.IsNullOrEmpty(value))
										{
											fieldValue = string.Format("{0}{1}", field.Tag, value);
										}
									}
									break;
								}
							default:
								// Field types not handled above produce no output.
								break;
						}

						// Trimming drops the trailing "\n" of multi-line values, so the split
						// below produces no empty final line. Each remaining line is then written
						// with a CRLF ending.
						fieldValue = fieldValue.Trim();
						if (fieldValue.Length > 0)
						{
							var linesToInsert = fieldValue.Split('\n');
							foreach (string value in linesToInsert)
							{
								sb.Append(value + "\r\n");
							}
						}
					}

					// Cancellation is checked once per reference, after its fields are built.
					// Because nothing has been written to the stream yet, a cancelled export
					// leaves the stream untouched.
					if (token.IsCancellationRequested)
					{
						return false;
					}
					// Integer division gives whole percentages. For example, with 3 references the
					// reports are 33, 66 and 100.
					progress.ReportSafe(100 * exportCount++ / count);

					//encode a CitaviId for later assignment of export file back to reference
					if (!string.IsNullOrEmpty(citaviTag))
					{
						sb.Append(citaviTag + "\r\n");
					}
					// The end delimiter comes after the marker line, so the marker stays inside
					// the record.
					sb.Append(GetRecordDelimiter(reference, false));
				}

				// The whole export is written in one call only after every reference is formatted.
				// Disposing the StreamWriter also disposes the stream it wraps.
				using (var writer = new StreamWriter(stream, Encoding.UTF8))
				{
					await writer.WriteAsync(sb.ToString());
				}
			}
			catch (Exception ex)
			{
				// Any exception, whether from parsing, casting, lookups or writing, ends the
				// export with false instead of propagating.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns the name in the order the parser settings ask for, and an empty string for any
		/// sequence not handled here.
		/// </summary>
		private string FormatPersonName(Person person, PersonTextParserSettings parserSettings)
		{
			switch (parserSettings.Sequence)
			{
				case PersonNameSequence.FirstnameLastname:
					if (string.IsNullOrEmpty(person.MiddleName))
					{
						return $"{person.FirstName} {person.LastName}";
					}
					else
					{
						return $"{person.FirstName} {person.MiddleName} {person.LastName}";
					}
				// None is formatted the same way as last name, comma, first name.
				case PersonNameSequence.None:
				case PersonNameSequence.LastnameFirstnameWithComma:
					if (string.IsNullOrEmpty(person.MiddleName))
					{
						// With an empty first name the raw text ends in ", ", and it is passed
						// through TrimEndWithChecks with space and comma before it is returned.
						return $"{person.LastName}, {person.FirstName}".TrimEndWithChecks(' ', ',');
					}
					else
					{
						return $"{person.LastName}, {person.FirstName} {person.MiddleName}".TrimEndWithChecks(' ', ',');
					}
				case PersonNameSequence.LastnameFirstnameWithoutComma:
					if (string.IsNullOrEmpty(person.MiddleName))
					{
						// Without a comma, an empty first name leaves a trailing space in the
						// result.
						return $"{person.LastName} {person.FirstName}";
					}
					else
					{
						return $"{person.LastName} {person.FirstName} {person.MiddleName}";
					}
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Builds the start delimiter when start is true and the end delimiter otherwise, from the
		/// ordered tag list in the transformer's export settings. It returns an empty string if
		/// anything in that list fails.
		/// </summary>
		private string GetRecordDelimiter(Reference proxy, bool start)
		{
			List<ExportRecordDelimiterTag> delimiters = null;
			try
			{
				if (start)
				{
					delimiters = Transformer.FileExportSettings.RecordDelimiter.StartDelimiter;
				}
				else
				{
					delimiters = Transformer.FileExportSettings.RecordDelimiter.EndDelimiter;
				}
				StringBuilder sb = new StringBuilder();

				foreach (ExportRecordDelimiterTag delimiter in delimiters)
				{
					if (delimiter.DelimiterType == RecordDelimiterType.Element)
					{
						// An element delimiter's Value must name a RecordDelimiterElementType. An
						// unknown name throws, and the catch below then drops the whole delimiter,
						// not just this tag.
						RecordDelimiterElementType elementType = (RecordDelimiterElementType)Enum.Parse(typeof(RecordDelimiterElementType), delimiter.Value);
						switch (elementType)
						{
							case RecordDelimiterElementType.AppendLine:
								sb.AppendLine();
								break;
							case RecordDelimiterElementType.Count:
								// Count is the total number of references in the current export.
								sb.Append(_references.Count().ToString());
								break;
							case RecordDelimiterElementType.Position:
								// Position is 1-based. For example, the third reference gets "3".
								sb.Append((_references.IndexOf(proxy) + 1).ToString());
								break;
						}
					}
					else if (delimiter.DelimiterType == RecordDelimiterType.FieldTyp)
					{
						// A field-type delimiter writes the reference's property value, parsed
						// from the tag's Value, followed by a line break. A null value appends
						// nothing but still adds the break.
						sb.Append(proxy.GetValue(StringUtility.ParseEnum<ReferencePropertyId>(delimiter.Value)));
						sb.AppendLine();
					}
					else
					{
						// Any other delimiter type is written literally and followed by a line
						// break.
						sb.Append(delimiter.Value);
						sb.AppendLine();
					}
				}
				return sb.ToString();
			}
			catch (Exception ex)
			{
				// The failure is tracked and swallowed, so the reference is still exported, just
				// without this delimiter.
				Telemetry.TrackException(ex, SeverityLevel.Warning, ExceptionFlow.Eat);
				return string.Empty;
			}
		}
	}
}

/*
 * Builds a word-processing document that lists a collection of references as an annotated
 * bibliography, with one block of paragraphs per reference, driven by the rows and visibility
 * flags of a BibliographyComposition. ComposeDocument sorts the collection, creates the output
 * document and registers named paragraph styles, then hands off to ComposeReferences. That method
 * picks one of two renderers from the row order. The standard layout writes cover, reference type,
 * short title and formatted reference in a fixed order before the other rows; the free layout
 * writes every visible row in collection order. Both renderers share one DocumentBuilder and
 * select styles by the names registered first, so those names must stay in step.
 */
using Aspose.Words;
using Aspose.Words.Drawing;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Citations;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Resources;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace ZenlaNia.Citavi.Composition
{
	/// <summary>
	/// Serializable through data contracts; the composition settings are the only member marked for
	/// serialization here.
	/// </summary>
	[DataContract]
	public class AnnotatedBibliographyComposer : ReferenceCollectionComposer
	{
		#region Constructors

		/// <summary>
		/// Lets the JSON deserializer build an instance through this internal parameterless
		/// constructor; engine and collection are then left to the base class defaults.
		/// </summary>
		[JsonConstructor]
		internal AnnotatedBibliographyComposer() : base()
		{
		}

		public AnnotatedBibliographyComposer(CitaviEngine engine) : base(engine)
		{
		}

		public AnnotatedBibliographyComposer(CitaviEngine engine, IList<Reference> collection) : base(engine, collection)
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Backing field for the composition; it may be null until first read.
		/// </summary>
		BibliographyComposition _bibliographyComposition;

		[DataMember]
		public BibliographyComposition BibliographyComposition
		{
			// EnsureInitialized creates a default composition when the field is null, so the
			// getter never returns null, and a null assigned through the setter is replaced on the
			// next read.
			get { return LazyInitializer.EnsureInitialized(ref _bibliographyComposition); }
			set { _bibliographyComposition = value; }
		}

		#endregion

		#region Composition methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		public override Document ComposeDocument()
		{
			// The property getter never yields null, so on this path the fallback in the static
			// overload is not taken.
			return ComposeDocument(this, BibliographyComposition);
		}

		/// <summary>
		/// Static so that other composers can render their collection with an explicit composition.
		/// A null composition falls back to the plain bibliography composer, and an empty or null
		/// collection yields an empty document before any styles are created.
		/// </summary>
		internal static Document ComposeDocument(ReferenceCollectionComposer composer, BibliographyComposition composition)
		{
			if (composition == null)
				return BibliographyComposer.ComposeDocument(composer);

			if (composer.Collection == null || !composer.Collection.Any())
				return RtfUtility.CreateDocument(false);
			// Sorting happens once, before any styles or paragraphs are created, and both layouts
			// iterate this sorted sequence.
			var references = Sort(composer);

			var document = RtfUtility.CreateOutputDocument(false);
			DocumentBuilder builder = new DocumentBuilder(document); // Word may crash if not initialized with a document
			#region Styles

			// Every style is registered under a fixed name, and later code selects styles by these
			// strings, including lookups through Styles[...], so renaming one here means renaming
			// it everywhere below.
			var style = document.Styles.Add(StyleType.Paragraph, "Citavi reference");
			style.BaseStyleName = "Normal";
			style.Font.NoProofing = true;
			style.ParagraphFormat.KeepTogether = true;

			style = document.Styles.Add(StyleType.Paragraph, "Citavi subtitle");
			style.BaseStyleName = "Normal";
			style.Font.Italic = true;
			style.ParagraphFormat.SpaceBefore = 6;
			style.ParagraphFormat.KeepWithNext = true;

			// Handed to the quotation renderer as its core statement style in ComposeReferences,
			// so it must exist before that method runs.
			style = document.Styles.Add(StyleType.Paragraph, "Citavi core statement");
			style.BaseStyleName = "Normal";
			style.Font.Italic = true;
			style.ParagraphFormat.SpaceBefore = 6;
			style.ParagraphFormat.KeepWithNext = true;

			// Its SpaceBefore is read back in the free layout as the gap above a formatted
			// reference, and ComposeReferences may lower it to the subtitle spacing.
			style = document.Styles.Add(StyleType.Paragraph, "Citavi reference above title");
			style.BaseStyleName = "Citavi reference";
			style.ParagraphFormat.KeepWithNext = true;
			// If CoverPath and ReferenceType are invisible, a slightly larger top
			// margin is applied (needed if the title is displayed at top).
			if (!composition.IsRowVisible(ReferencePropertyDescriptor.CoverPath) && !composition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
				style.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page

			// The title style is based on the reference style, so it inherits NoProofing and
			// KeepTogether from it.
			style = document.Styles.Add(StyleType.Paragraph, "Citavi reference title");
			style.BaseStyleName = "Citavi reference";
			style.Font.Size = 13;
			style.ParagraphFormat.KeepWithNext = true;
			style.ParagraphFormat.SpaceBefore = 6;
			style.ParagraphFormat.SpaceAfter = 6;

			// Registered only when cover or type is visible. Both layouts assign this style name
			// only under that same condition, so they never select a style that was not added.
			if (composition.IsRowVisible(ReferencePropertyDescriptor.CoverPath) || composition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
			{
				style = document.Styles.Add(StyleType.Paragraph, "Citavi cover and reference type");
				style.BaseStyleName = "Normal";
				style.Font.Color = Color.Gray;
				style.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
				style.ParagraphFormat.SpaceAfter = 6;
				style.ParagraphFormat.KeepWithNext = true;
			}

			// Added under the same visibility condition that guards every use of the short title
			// style in both layouts.
			if (composition.IsRowVisible(ReferencePropertyDescriptor.ShortTitle))
			{
				style = document.Styles.Add(StyleType.Paragraph, "Citavi short title");
				style.BaseStyleName = "Normal";
				style.Font.Bold = true;
				style.ParagraphFormat.KeepWithNext = true;
				style.ParagraphFormat.SpaceAfter = 6;
			}

			#endregion

			ComposeReferences(builder, composer, references, composition);

			return document;
		}

		/// <summary>
		/// Reads the four rows that decide the layout, prepares the quotation settings if
		/// quotations are shown, and dispatches to one renderer. It expects the styles from
		/// ComposeDocument to be present in builder.Document.
		/// </summary>
		internal static void ComposeReferences(DocumentBuilder builder, ReferenceCollectionComposer composer, IEnumerable<Reference> references, BibliographyComposition bibliographyComposition)
		{
			var coverRow = bibliographyComposition.Rows[ReferencePropertyDescriptor.CoverPath];
			var referenceTypeRow = bibliographyComposition.Rows[ReferencePropertyDescriptor.ReferenceType];
			var shortTitleRow = bibliographyComposition.Rows[ReferencePropertyDescriptor.ShortTitle];
			var formattedReferenceRow = bibliographyComposition.Rows[ReferencePropertyDescriptor.FormattedReference];
			// Stays null unless quotations are visible; both layouts reach the quotation branch
			// only for a visible row, so the null is never passed on from there.
			KnowledgeItemComposition knowledgeItemComposition = null;

			if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.Quotations))
			{
				knowledgeItemComposition = new KnowledgeItemComposition();

				knowledgeItemComposition.CoreStatementStyle = builder.Document.Styles["Citavi core statement"];
				knowledgeItemComposition.ReferenceHandling = KnowledgeItemCompositionReferenceHandling.InsertPageRange;
				// The quotation renderer mirrors the bibliography's visibility of categories,
				// keywords and groups, and reuses its image embedding and resampling choices.
				knowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.Categories].Visible = bibliographyComposition.Rows[ReferencePropertyDescriptor.Categories].Visible;
				knowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.Keywords].Visible = bibliographyComposition.Rows[ReferencePropertyDescriptor.Keywords].Visible;
				knowledgeItemComposition.Rows[KnowledgeItemPropertyDescriptor.Groups].Visible = bibliographyComposition.Rows[ReferencePropertyDescriptor.Groups].Visible;
				knowledgeItemComposition.EmbedImage = bibliographyComposition.EmbedImage;
				knowledgeItemComposition.ResampleImage = bibliographyComposition.ResampleImage;
			}

			// Standard layout is chosen when cover and type hold positions 0 and 1 and short title
			// and formatted reference hold 2 and 3, in either order, or when the formatted
			// reference sits at index 4. For example, Type, Cover, FormattedReference, ShortTitle
			// qualifies, while ShortTitle, Cover, Type, FormattedReference does not unless
			// FormattedReference is at index 4.
			if ((
					(bibliographyComposition.Rows.IndexOf(coverRow) == 0 || bibliographyComposition.Rows.IndexOf(coverRow) == 1) &&
					(bibliographyComposition.Rows.IndexOf(referenceTypeRow) == 0 || bibliographyComposition.Rows.IndexOf(referenceTypeRow) == 1) &&
					(bibliographyComposition.Rows.IndexOf(shortTitleRow) == 2 || bibliographyComposition.Rows.IndexOf(shortTitleRow) == 3) &&
					(bibliographyComposition.Rows.IndexOf(formattedReferenceRow) == 2 || bibliographyComposition.Rows.IndexOf(formattedReferenceRow) == 3)
				) ||
				bibliographyComposition.Rows.IndexOf(formattedReferenceRow) == 4)
			{
				ComposeReferencesStandardLayout(builder, composer, references, bibliographyComposition, knowledgeItemComposition);
			}
			else
			{
				// Only visible rows count here, so hidden rows placed before the formatted
				// reference do not affect the check.
				var visibleRows = bibliographyComposition.Rows.Where(row => row.Visible).ToList();
				// When something visible precedes the formatted reference, the gap above it
				// shrinks from the style value to the subtitle value of 6 points. The free layout
				// later reads this value at the FormattedReference case.
				if (formattedReferenceRow.Visible && visibleRows.IndexOf(formattedReferenceRow) != 0)
				{
					// Needed for free layout with somewhat smaller top margin
					builder.Document.Styles["Citavi reference above title"].ParagraphFormat.SpaceBefore = builder.Document.Styles["Citavi subtitle"].ParagraphFormat.SpaceBefore;
				}
				// Runs the async renderer on a thread-pool thread and blocks until it finishes, so
				// callers get a completed document synchronously; GetAwaiter().GetResult()
				// rethrows the original exception rather than an AggregateException.
				Task.Run(() => ComposeReferencesFreeLayoutAsync(builder, composer, references, bibliographyComposition, knowledgeItemComposition)).GetAwaiter().GetResult();
			}
		}

		/// <summary>
		/// Writes the leading block of each reference in a fixed order: cover or type, short title,
		/// formatted reference. All other visible rows follow in collection order, each with a
		/// label paragraph and a body.
		/// </summary>
		static void ComposeReferencesStandardLayout(DocumentBuilder builder, ReferenceCollectionComposer composer, IEnumerable<Reference> references, BibliographyComposition bibliographyComposition, KnowledgeItemComposition knowledgeItemComposition)
		{
			foreach (var reference in references)
			{
				// True once a paragraph carrying the large top gap has been written for this
				// reference; later leading blocks check it so the 42-point gap appears only once.
				bool showSpacing = false;
				if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.CoverPath))
				{
					// A reference without its own cover falls back to its parent reference's
					// cover.
					if (!string.IsNullOrEmpty(reference.CoverPath) || reference.ParentReference != null && !string.IsNullOrEmpty(reference.ParentReference.CoverPath))
					{
						builder.Font.ClearFormatting();
						builder.ParagraphFormat.ClearFormatting();
						builder.ParagraphFormat.StyleName = "Citavi cover and reference type";
						showSpacing = true;
						// Prefers the reference's own cover, using the parent's only when the own
						// one is empty, which matches the condition just tested.
						var coverPath = !LinkedResource.IsNullOrEmpty(reference.CoverPath) ? reference.CoverPath : reference.ParentReference.CoverPath;
						// Empty, remote and non-URI covers produce no picture; only the reference
						// type is written, when visible.
						switch (coverPath.LinkedResourceType)
						{
							case LinkedResourceType.Empty:
							case LinkedResourceType.RemoteUri:
							case LinkedResourceType.NotAnUri:
								// Don't render empty cover
								if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
									builder.Writeln(reference.ReferenceType.NameLocalized);
								break;
							default:
								// Process the image
								var file = coverPath.Resolve().GetFileInfo();
								// A missing file yields a not-found message that names the file,
								// or the original path string when it cannot be resolved to a
								// file.
								if (file == null || !file.Exists)
								{
									builder.Writeln(string.Format(ControlTexts.PreviewControl_fileNotFoundInfoEditor, file?.Name ?? coverPath.OriginalString));
									if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
									{
										builder.ParagraphFormat.SpaceBefore = 6;
										builder.Writeln(reference.ReferenceType.NameLocalized);
									}
								}
								else
								{
									// The extension is compared case-insensitively, so ".PNG" and
									// ".png" both count as images.
									switch (file.Extension.ToLowerInvariant())
									{
										case ".bmp":
										case ".gif":
										case ".jpg":
										case ".jpeg":
										case ".png":
											// Without embedding, a linked INCLUDEPICTURE field
											// points at the file; the \d switch keeps the graphic
											// data out of the document.
											if (bibliographyComposition.EmbedImage == false)
											{
												try
												{
													// Something like INCLUDEPICTURE "C:\\Data Users\\ADMIN\\AppData\\Local\\Temp\\06c85c4a-1b39-41ed-b9c3-c6c00199ddb4.bmp" \* MERGEFORMAT \d
													var code = string.Format("INCLUDEPICTURE \"{0}\" \\* MERGEFORMAT \\d", file.FullName.Replace("\\", "\\\\"));
													builder.InsertField(code);
													Telemetry.TrackTrace(nameof(ComposeReferencesStandardLayout) + " > Image > Link", SeverityLevel.Verbose,
														("Reference", reference.ShortTitle),
														("Image", file.FullName),
														("Field Code", code)
													);
												}
												catch (System.Exception ex)
												{
													// Failures are only reported to telemetry, so one
													// bad image does not stop the document; the
													// reference type is still written below.
													Telemetry.TrackException(ex);
												}
											}
											else
											{
												// When resampling, a thumbnail is inserted whose
												// pixel size comes from 300 points; at the
												// converter's default 96 dpi that is 300 × 96 / 72 =
												// 400 pixels.
												if (bibliographyComposition.EmbedImage && bibliographyComposition.ResampleImage)
												{
													Shape shape = null;
													try
													{
														var px = (int)ConvertUtil.PointToPixel(300); // hardcoded value; similar to CoverPath processing in Word 2010
														shape = RtfUtility.InsertThumbnail(builder, file.FullName, px);
														if (shape != null)
														{
															shape.ImageData.Borders.Color = Color.Gray;
															shape.ImageData.Borders.LineStyle = LineStyle.Single;
															shape.ImageData.Borders.LineWidth = 0.5;
														}
													}
													catch (System.Exception ex)
													{
														Telemetry.TrackException(ex);
														// A failed insert leaves no shape, and the method
														// carries on with the paragraphs that follow.
														shape = null;
													}
												}

												// Without resampling, the full image is inserted at
												// a size that CalculateImageSize fits within 300 ×
												// 300 pixels and returns in points.
												if (bibliographyComposition.EmbedImage && bibliographyComposition.ResampleImage == false)
												{
													Shape pic = null;
													try
													{
														const int maximumHeightInPixels = 300; // hardcoded value; similar to CoverPath processing in Word 2010
														const int maximumWidthInPixels = 300; // hardcoded value; similar to CoverPath processing in Word 2010

														double imageHeightPoints, imageWidthPoints;
														ZenlaNia.Citavi.Composition.CompositionUtility.CalculateImageSize(file.FullName, maximumWidthInPixels, maximumHeightInPixels, out imageHeightPoints, out imageWidthPoints);

														// insert the image and set its new size ...
														pic = builder.InsertImage(file.FullName, imageWidthPoints, imageHeightPoints);
														if (pic != null)
														{
															pic.ImageData.Borders.Color = Color.Gray;
															pic.ImageData.Borders.LineStyle = LineStyle.Single;
															pic.ImageData.Borders.LineWidth = 0.5;
														}

														Telemetry.TrackTrace(new GarretraTraceTelemetry()
														{
															Message = "ComposeReferenceStandardLayout > Image > Embed",
															SeverityLevel = SeverityLevel.Verbose,
															Properties = {
																{ "Reference", reference?.ShortTitle.ToStringSafe() },
																{ "Image", file.FullName },
																{ "Inserted Width", imageWidthPoints.ToString() },
																{ "Inserted Height", imageHeightPoints.ToString() },
															}
														});
													}
													catch (System.Exception ex)
													{
														Telemetry.TrackException(ex);
														pic = null;
													}
												}
											}
											// After a picture, an empty paragraph ends the image
											// line, and the reference type follows with 14 points
											// of space before it.
											if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
											{
												builder.ParagraphFormat.SpaceBefore = 14;
												builder.Writeln();
												builder.Writeln(reference.ReferenceType.NameLocalized);
											}
											else
											{
												builder.Writeln();
											}

											break;
										// Other file types get no picture; only an empty paragraph
										// and, if visible, the reference type are written.
										default:
											builder.Font.StyleIdentifier = StyleIdentifier.Hyperlink;
											builder.Font.StyleIdentifier = StyleIdentifier.DefaultParagraphFont;
											builder.Writeln();
											if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
											{
												builder.ParagraphFormat.SpaceBefore = 6;
												builder.Writeln(reference.ReferenceType.NameLocalized);
											}

											break;
									}
								}
								break;
						}
					}
				}

				// Covers the case where no cover was written, either because the cover row is
				// hidden or because the reference has no cover at all.
				if (!showSpacing && bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ReferenceType))
				{
					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();
					builder.ParagraphFormat.StyleName = "Citavi cover and reference type";
					showSpacing = true;
					builder.Writeln(reference.ReferenceType.NameLocalized);
				}

				if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.ShortTitle))
				{
					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();
					builder.ParagraphFormat.StyleName = "Citavi short title";
					if (!showSpacing)
					{
						// Takes the large top gap only when neither cover nor type was written
						// above it for this reference.
						builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
						showSpacing = true;
					}
					builder.Writeln(reference.ToString());
				}

				if (bibliographyComposition.IsRowVisible(ReferencePropertyDescriptor.FormattedReference))
				{
					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();

					// The formatter renders the reference with the project's current citation
					// style and bibliography rules.
					var formatter = new LargeTitlePreviewCitation(reference, reference.Project.ProjectUserSettings.CitationStyle, RuleSetType.Bibliography, 13);

					if (!showSpacing)
					{
						// Same rule as for the short title: the gap is added only if nothing above
						// has already provided it.
						formatter.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
					}
					formatter.Emit(builder, true);
					builder.Writeln();
				}

				// Iterates all rows in collection order, skipping the four leading rows already
				// handled above and any hidden row.
				foreach (var row in bibliographyComposition.Rows)
				{
					if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.CoverPath) || ReferenceEquals(row.Property, ReferencePropertyDescriptor.ReferenceType) || ReferenceEquals(row.Property, ReferencePropertyDescriptor.ShortTitle) || ReferenceEquals(row.Property, ReferencePropertyDescriptor.FormattedReference))
						continue;
					if (!row.Visible)
						continue;

					// Stays empty for the Locations row, whose body is built from the location
					// list further down rather than from this text.
					var text = string.Empty;

					if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.Locations))
					{
						// A reference without its own locations still shows the row when its
						// parent has a library or private-collection location; otherwise the row,
						// label included, is skipped.
						if (reference.Locations.Any() == false)
						{
							if (reference.ParentReference == null)
								continue;
							// list works cited and collected works in Yellow Library Catalog:
							if (!reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).Any()
							   && !reference.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection).Any())
								continue;
						}
					}
					else if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.ModifiedBy))
					{
						// Shows the modifying user's full name; an empty name skips the row.
						text = reference.GetModified().FullName;

						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
					}
					else if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.CreatedBy))
					{
						text = reference.GetCreated().FullName;
						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
					}
					else
					{
						// Any other property uses its plain string value, and an empty value drops
						// the row entirely, so no orphan label is written.
						text = row.Property.GetValueAsString(reference);
						if (string.IsNullOrEmpty(text))
							continue;
					}

					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();
					builder.ParagraphFormat.StyleName = "Citavi subtitle";
					// Each row gets a localized label paragraph ending in a colon, with the body
					// below it in Normal style.
					builder.Writeln(row.Property.GetNameLocalized(reference) + ":");
					// Body
					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();
					builder.ParagraphFormat.StyleName = "Normal";

					switch (row.Property.PropertyId)
					{
						case ReferencePropertyId.Abstract:
						case ReferencePropertyId.Evaluation:
						case ReferencePropertyId.TableOfContents:
							{
								// These properties are read again as RTF and inserted as RTF, so
								// their formatting survives instead of the plain text computed
								// above.
								RtfUtility.InsertRtf(builder, row.Property.GetValueAsString(reference, TextFormat.Rtf));
								builder.Writeln();
								break;
							}
						case ReferencePropertyId.Locations:
							{
								// Merges the reference's own locations with the parent's library
								// and private-collection locations, then sorts the combined list.
								var locations = reference.Locations.ToList();
								if (reference.ParentReference != null)
									locations.AddRange(reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).Concat(reference.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection)));
								locations.Sort();
								foreach (var location in locations)
								{
									if (location.LocationType == LocationType.ElectronicAddress)
									{
										// Addresses that resolve to a URI become hyperlinks;
										// unresolved ones are written as plain text. Either way,
										// notes follow in parentheses.
										var uri = location.Address.Resolve();
										if (uri == null)
										{
											var address = location.Address;
											if (!string.IsNullOrEmpty(location.Notes))
												address += StringUtility.FormatString(" ({0})", location.Notes);
											builder.Writeln(address);
										}
										else
										{
											builder.InsertHyperlink(location.Address, uri.ToString(UriFormatStyle.Zotero), false);
											if (!string.IsNullOrEmpty(location.Notes))
												builder.Write(StringUtility.FormatString(" ({0})", location.Notes));
											builder.Writeln();
										}
									}
									else
									{
										// Locations inherited from the parent are bracketed; for
										// example, a parent library entry "Main" is written as
										// "[Main]".
										var locationText = reference.Locations.Contains(location) ? location.ToString() : StringUtility.FormatString("[{0}]", location.ToString());
										if (!string.IsNullOrEmpty(location.Notes))
											locationText += StringUtility.FormatString(" ({0})", location.Notes);
										builder.Writeln(locationText);
									}
								}

								break;
							}
						case ReferencePropertyId.Quotations:
							{
								// Uses the quotation settings prepared in ComposeReferences, which
								// exist whenever this row is visible.
								CompositionUtility.InsertKnowledgeItems(builder, reference.QuotationsFiltered, knowledgeItemComposition);
								builder.Writeln();
								break;
							}
						case ReferencePropertyId.Tasks:
							{
								// One line per task, with its notes in parentheses when present.
								foreach (var task in reference.Tasks)
								{
									var taskText = task.ToString();
									if (!string.IsNullOrEmpty(task.Notes))
										taskText += StringUtility.FormatString(" ({0})", task.Notes);
									builder.Writeln(taskText);
								}

								break;
							}
						default:
							// Writes the text already fetched and checked for emptiness above.
							builder.Writeln(text);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Writes every visible row in collection order, so cover, type, short title and formatted
		/// reference can appear anywhere. It is async only because the creator and modifier lookups
		/// are awaited.
		/// </summary>
		static async Task ComposeReferencesFreeLayoutAsync(DocumentBuilder builder, ReferenceCollectionComposer composer,
			IEnumerable<Reference> references, BibliographyComposition composition, KnowledgeItemComposition knowledgeItemComposition = null)
		{
			var referenceIndex = 0;
			foreach (var reference in references)
			{
				// True for the first reference only (index 0 post-incremented), so the first
				// reference never gets the 42-point top gap. Each later reference gets it on its
				// first written block, after which the flag is set.
				var referenceTypeWritten = referenceIndex++ == 0;

				foreach (var row in composition.Rows)
				{
					if(!row.Visible)
						continue;

					var text = string.Empty;

					if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.Locations))
					{
						// Same parent fallback as in the standard layout: without own locations,
						// the row is kept only when the parent has library or private-collection
						// locations.
						if (reference.Locations.Count == 0)
						{
							if (reference.ParentReference == null)
								continue;
							// list works cited and collected works in Yellow Library Catalog:
							if (!reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).Any()
								&& !reference.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection).Any())
								continue;
						}
					}
					else if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.ModifiedBy))
					{
						text = (await reference.GetModifiedAsync()).FullName;

						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
					}
					else if (ReferenceEquals(row.Property, ReferencePropertyDescriptor.CreatedBy))
					{
						text = (await reference.GetCreatedAsync()).FullName;

						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
					}
					else
					{
						// The cover path, short title and formatted reference also pass through
						// this check, so an empty value skips those rows too.
						text = row.Property.GetValueAsString(reference);

						if (string.IsNullOrEmpty(text))
						{
							continue;
						}
					}

					// Short title, formatted reference and cover write no generic label here; the
					// cover writes its own label only in the missing-file and non-image cases.
					if(!ReferenceEquals(row.Property, ReferencePropertyDescriptor.ShortTitle)
						&& !ReferenceEquals(row.Property, ReferencePropertyDescriptor.FormattedReference)
						&& !ReferenceEquals(row.Property, ReferencePropertyDescriptor.CoverPath))
					{
						builder.Font.ClearFormatting();
						builder.ParagraphFormat.ClearFormatting();

						builder.ParagraphFormat.StyleName = "Citavi subtitle";

						// The first label of a reference after the first one carries the 42-point
						// gap.
						if (!referenceTypeWritten)
						{
							referenceTypeWritten = true;
							builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
						}

						builder.Writeln(row.Property.GetNameLocalized(reference) + ":");
					}
					// Body
					builder.Font.ClearFormatting();
					builder.ParagraphFormat.ClearFormatting();
					builder.ParagraphFormat.StyleName = "Normal";

					switch (row.Property.PropertyId)
					{
						case ReferencePropertyId.Evaluation:
						case ReferencePropertyId.Abstract:
						case ReferencePropertyId.TableOfContents:
							{
								RtfUtility.InsertRtf(builder, row.Property.GetValueAsString(reference, TextFormat.Rtf));
								builder.Writeln();
								break;
							}
						case ReferencePropertyId.CoverPath:
							{
								if (string.IsNullOrEmpty(reference.CoverPath))
									continue;

								switch (reference.CoverPath.LinkedResourceType)
								{
									case LinkedResourceType.Empty:
									case LinkedResourceType.RemoteUri:
									case LinkedResourceType.NotAnUri:
										break;
									default:
										// Process the image
										var file = reference.CoverPath.Resolve().GetFileInfo();
										// A file that does not exist produces a labelled not-found
										// message instead of a picture.
										if (!file.Exists)
										{
											builder.ParagraphFormat.StyleName = "Citavi subtitle";

											if (!referenceTypeWritten)
											{
												referenceTypeWritten = true;
												builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
											}

											builder.Writeln(row.Property.GetNameLocalized(reference) + ":");
											builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
											builder.Writeln(string.Format(ControlTexts.PreviewControl_fileNotFoundInfoEditor, file.FullName));
										}
										else
										{
											switch (file.Extension.ToLowerInvariant())
											{
												case ".bmp":
												case ".gif":
												case ".jpg":
												case ".jpeg":
												case ".png":
													// The picture's gap is the subtitle spacing when the
													// reference already has its top gap, or 42 points
													// when this picture opens the reference.
													if (referenceTypeWritten)
													{
														builder.ParagraphFormat.SpaceBefore = builder.Document.Styles["Citavi subtitle"].ParagraphFormat.SpaceBefore;
													}
													else
													{
														referenceTypeWritten = true;
														builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
													}
													#region Insert Picture
													// Same three insert variants as the standard layout:
													// a linked field, a resampled thumbnail, or a full
													// image scaled to fit 300 × 300 pixels.
													if (composition.EmbedImage == false)
													{
														try
														{
															// Something like INCLUDEPICTURE "C:\\Data Users\\ADMIN\\AppData\\Local\\Temp\\06c85c4a-1b39-41ed-b9c3-c6c00199ddb4.bmp" \* MERGEFORMAT \d
															var code = string.Format("INCLUDEPICTURE \"{0}\" \\* MERGEFORMAT \\d", file.FullName.Replace("\\", "\\\\"));
															builder.InsertField(code);
															Telemetry.TrackTrace("ComposeReferencesFreeLayout > Image > Link", SeverityLevel.Verbose,
																("Reference", reference.ShortTitle),
																("Image", file.FullName),
																("Field Code", code)
															);
														}
														catch (System.Exception ex)
														{
															// As in the standard layout, errors go to telemetry
															// and composing continues with the next paragraph.
															Telemetry.TrackException(ex);
														}
													}
													else
													{
														if (composition.EmbedImage && composition.ResampleImage)
														{
															Shape picture = null;
															try
															{
																// 300 points converts to 400 pixels at the default
																// 96 dpi.
																var px = (int)ConvertUtil.PointToPixel(300); // hardcoded value; similar to CoverPath processing in Word 2010
																picture = RtfUtility.InsertThumbnail(builder, file.FullName, px);
																if (picture != null)
																{
																	picture.ImageData.Borders.Color = Color.Gray;
																	picture.ImageData.Borders.LineStyle = LineStyle.Single;
																	picture.ImageData.Borders.LineWidth = 0.5;
																}
															}
															catch (System.Exception ex)
															{
																Telemetry.TrackException(ex);
																picture = null;
															}
														}

														if (composition.EmbedImage && composition.ResampleImage == false)
														{
															Shape pic = null;
															try
															{
																const int maximumHeightInPixels = 300; // hardcoded value; similar to CoverPath processing in Word 2010
																const int maximumWidthInPixels = 300; // hardcoded value; similar to CoverPath processing in Word 2010

																double imageHeightPoints, imageWidthPoints;
																ZenlaNia.Citavi.Composition.CompositionUtility.CalculateImageSize(file.FullName, maximumWidthInPixels, maximumHeightInPixels, out imageHeightPoints, out imageWidthPoints);

																// insert the image and set its new size ...
																pic = builder.InsertImage(file.FullName, imageWidthPoints, imageHeightPoints);
																if (pic != null)
																{
																	pic.ImageData.Borders.Color = Color.Gray;
																	pic.ImageData.Borders.LineStyle = LineStyle.Single;
																	pic.ImageData.Borders.LineWidth = 0.5;
																}

																Telemetry.TrackTrace(new GarretraTraceTelemetry()
																{
																	Message = "ComposeReferencesFreeLayout > Image > Embed",
																	SeverityLevel = SeverityLevel.Verbose,
																	Properties = {
																		{ "Reference", reference?.ShortTitle.ToStringSafe() },
																		{ "Image", file.FullName },
																		{ "Inserted Width", imageWidthPoints.ToString() },
																		{ "Inserted Height", imageHeightPoints.ToString() },
																}
																});
															}
															catch (System.Exception ex)
															{
																Telemetry.TrackException(ex);
																pic = null;
															}
														}
													}
													#endregion Insert Picture

													// Ends the paragraph holding the picture, or the
													// field when it is linked.
													builder.Writeln();

													break;
												// Non-image files show only the localized label and
												// an empty paragraph, with no picture or path.
												default:
													builder.ParagraphFormat.StyleName = "Citavi subtitle";

													if (!referenceTypeWritten)
													{
														referenceTypeWritten = true;
														builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
													}

													builder.Writeln(row.Property.GetNameLocalized(reference) + ":");
													builder.ParagraphFormat.StyleIdentifier = StyleIdentifier.Normal;
													builder.Font.StyleIdentifier = StyleIdentifier.Hyperlink;
													builder.Font.StyleIdentifier = StyleIdentifier.DefaultParagraphFont;
													builder.Writeln();

													break;
											}
										}
										break;
								}

								break;
							}
						case ReferencePropertyId.FormattedReference:
							{
								// Only the paragraph format is reset; the formatter supplies its
								// own layout for the citation.
								builder.ParagraphFormat.ClearFormatting();

								var formatter = new LargeTitlePreviewCitation(reference, reference.Project.ProjectUserSettings.CitationStyle, RuleSetType.Bibliography, 13);

								if (referenceTypeWritten)
								{
									// Uses the above-title style's gap, which ComposeReferences
									// may have reduced to the subtitle's 6 points when other
									// visible rows come before this one.
									formatter.SpaceBefore = (float)builder.Document.Styles["Citavi reference above title"].ParagraphFormat.SpaceBefore;
								}
								else
								{
									referenceTypeWritten = true;
									formatter.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
								}

								formatter.Emit(builder, true);
								builder.Writeln();
								break;
							}
						case ReferencePropertyId.Locations:
							{
								// Same merge, sort and bracketing of parent locations as in the
								// standard layout.
								var locations = reference.Locations.ToList();
								if (reference.ParentReference != null)
									locations.AddRange(reference.ParentReference.Locations.GetLocationsOfType(LocationType.Library).Concat(reference.ParentReference.Locations.GetLocationsOfType(LocationType.PrivateCollection)));
								locations.Sort();
								foreach (var location in locations)
								{
									if (location.LocationType == LocationType.ElectronicAddress)
									{
										var uri = location.Address.Resolve();
										if (uri == null)
										{
											var address = location.Address;
											if (!string.IsNullOrEmpty(location.Notes))
												address += StringUtility.FormatString(" ({0})", location.Notes);
											builder.Writeln(address);
										}
										else
										{
											builder.InsertHyperlink(location.Address, uri.ToString(UriFormatStyle.Zotero), false);
											if (!string.IsNullOrEmpty(location.Notes))
												builder.Write(StringUtility.FormatString(" ({0})", location.Notes));
											builder.Writeln();
										}
									}
									else
									{
										var locationText = reference.Locations.Contains(location) ? location.ToString() : StringUtility.FormatString("[{0}]", location.ToString());
										if (!string.IsNullOrEmpty(location.Notes))
											locationText += StringUtility.FormatString(" ({0})", location.Notes);
										builder.Writeln(locationText);
									}
								}

								break;
							}
						case ReferencePropertyId.Quotations:
							{
								// The quotation settings are non-null here because this case runs
								// only for a visible quotations row.
								CompositionUtility.InsertKnowledgeItems(builder, reference.QuotationsFiltered, knowledgeItemComposition);
								builder.Writeln();
								break;
							}
						case ReferencePropertyId.ShortTitle:
							{
								// A short title that opens a later reference takes the 42-point
								// gap; it then uses its bold style with no label.
								if (!referenceTypeWritten)
								{
									referenceTypeWritten = true;
									builder.ParagraphFormat.SpaceBefore = 42; // 2 * 6 * 3.5, unit is points (1/72 inch) to match 2mm cm on a DIN A4 page
								}

								builder.ParagraphFormat.StyleName = "Citavi short title";
								builder.Writeln(reference.ToString());
								break;
							}
						case ReferencePropertyId.Tasks:
							{
								// Writes one line per task, appending its notes in parentheses.
								foreach (var task in reference.Tasks)
								{
									var taskText = task.ToString();
									if (!string.IsNullOrEmpty(task.Notes))
										taskText += StringUtility.FormatString(" ({0})", task.Notes);
									builder.Writeln(taskText);
								}

								break;
							}
						default:
							// Writes the plain text value fetched earlier; the label was already
							// written above.
							builder.Writeln(text);
							break;
					}
				}
			}
		}

		#endregion
	}
}

/*
 * Works out which import format a file uses and brings its references into a project. It also
 * reads plain text out of PDF, word-processor and text files. DetectTaggedFileFormatAsync picks a
 * format by extension, or reads the text and passes it to DetectTaggedFileFormatFromSourceAsync,
 * which tests transformer record layouts in a fixed order; it then fills in an encoding through
 * DetectEncoding and a name order through DetectPersonNameSequence. ImportFilesAsync runs that
 * detection for each file and sends the file to the PDF import, the EndNote import or a
 * fetcher-based Importer, or attaches the bare file when nothing fits. ReferenceIdentifier holds a
 * typed identifier value and classifies raw strings by prefix and pattern.
 */
using pdftron.PDF;

using ZenlaNia.ApplicationInsights;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using File = System.IO.File;
using Path = System.IO.Path;

namespace ZenlaNia.Citavi.DataExchange
{
	public class FileImportSupport
	{
		#region Fields

		/// <summary>
		/// Holds the whole text of the file from the moment it is read until the person-name step
		/// in DetectTaggedFileFormatAsync finishes. It is static, so every instance shares it, and
		/// the finally block sets it back to null after each call.
		/// </summary>
		private static string _defaultEncodedString;

		/// <summary>
		/// The WorldCat transformer, the ISBN lookup used when no favourite finds a title.
		/// </summary>
		public static readonly Guid WorldCatTransformerId = Transformer.WorldCatTransformerId;

		#endregion Fields

		#region Methods

		/// <summary>
		/// The returned result always carries the file name; an exception is logged and the result
		/// is returned as it stood at that point. With detectPersonNameSequence false the
		/// name-order step is skipped.
		/// </summary>
		public async Task<ImportFileFormatResult> DetectTaggedFileFormatAsync(ITransformerRepository transformers, string fileName, bool detectPersonNameSequence = true)
		{
			var result = new ImportFileFormatResult { FileName = fileName };
			try
			{
				// ProCite, EndNote library and PDF files are recognised by extension alone, with a
				// count of 100, and are not opened here.
				switch (Path.GetExtension(fileName).ToLowerInvariant())
				{
					case ".pdt":
						result.FieldMatchesCount = 100;
						result.FormatId = Transformer.ProCiteTransformerId;
						return result;

					case ".enl":
						result.FieldMatchesCount = 100;
						result.FormatId = EndNoteImport.Id;
						return result;

					case ".pdf":
						result.FieldMatchesCount = 100;
						result.FormatId = AdobeAcrobatFileImport.Id;
						return result;

					// Potential file formats of other imports
					case ".png":
					case ".exe":
					case ".doc":
					case ".odt":
					case ".xsl":
					case ".bmp":
					case ".jpg":
					case ".gif":
					case ".epub":
					case ".docx":
					case ".xslx":
					case ".jepg":
					case ".html":
						// if there is no special handling required for these formats, don't even read them
						return result;

					// Any other extension, or none, is read as text with the default encoding of
					// File.ReadAllText and matched by content.
					default:
						_defaultEncodedString = File.ReadAllText(fileName);
						result = await this.DetectTaggedFileFormatFromSourceAsync(transformers, _defaultEncodedString, fileName);
						// When the layout encoding is "?" and the content check set none,
						// DetectEncoding opens the file a second time to analyse its bytes. With
						// any other layout encoding, the resolved layout encoding replaces
						// whatever the content check set.
						if (result.Transformer is not null && result.Transformer.RecordLayout.Encoding == "?" && result.Encoding is null)
						{
							result.Encoding = this.DetectEncoding(fileName);
							// Track error rate, the Encoding detection failes somethimes.
							Telemetry.TrackTrace(nameof(this.DetectEncoding), SeverityLevel.Verbose, (nameof(result.Encoding.EncodingName), result.Encoding?.EncodingName.ToStringSafe()));
						}
						else if (result.Transformer is not null)
							result.Encoding = result.Transformer.RecordLayout.EncodingResolved;
						// Name order is guessed from the text only when neither the result nor the
						// transformer's author parser already has a sequence; a None from the
						// guess leaves it unset.
						if (detectPersonNameSequence && result.Transformer is not null && result.PersonNameSequence == PersonNameSequence.None && result.Transformer.FieldEditing.GetPersonTextParserSettings(PersonRole.Author).Sequence == PersonNameSequence.None)
						{
							result.PersonNameSequence = this.DetectPersonNameSequence(result.Transformer, _defaultEncodedString);
							Telemetry.TrackTrace("Detect PersonNameSequence", SeverityLevel.Verbose, ("PersonNameSequence", result.PersonNameSequence));
						}
						break;
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
			}
			finally
			{
				// Clearing here releases the file text even when detection threw.
				_defaultEncodedString = null;
			}
			return result;


		}
		/// <summary>
		/// Tests the content against the transformers in a fixed order, and the first match wins
		/// with a count of 100; if none matches, only the file name is set. Exceptions are logged
		/// and the partial result is returned, and the finally block logs whichever format was
		/// found.
		/// </summary>
		public async Task<ImportFileFormatResult> DetectTaggedFileFormatFromSourceAsync(ITransformerRepository transformers, string content, string fileName)
		{
			var result = new ImportFileFormatResult();
			try
			{
				result.FileName = fileName;

				var risTransformer = await transformers.GetByIdAsync(Transformer.RISTransformerId);
				var endNoteTaggedTransformer = await transformers.GetByIdAsync(Transformer.EndNoteTaggedTransformerId);
				var bibTeXTransformer = await transformers.GetByIdAsync(Transformer.BibTeXImportTransformerId);
				var ovidTransformer = await transformers.GetByIdAsync(Transformer.OvidTransformerId);
				var fisTransformer = await transformers.GetByIdAsync(Transformer.FISTransformerId);
				var pubMedTransformer = await transformers.GetByIdAsync(Transformer.PubMedFileImportTransformerId);
				// Only the Web of Science and FIS transformers are null-checked before use.
				var wosTransformer = await transformers.GetByIdAsync(Transformer.WoSTransformerId);

				// if the file conatins pubmed id's then it's a PubMed File and should be treated as such
				if (!Regex.IsMatch(content, "^PMID-", RegexOptions.Multiline) && risTransformer.RecordLayout.IsMatch(content) && !Regex.IsMatch(content, "VN  - Ovid Technologies"))
				{
					// Reached only when no line starts with "PMID-" and the Ovid marker is absent,
					// so PubMed and Ovid files that also fit the RIS layout fall through to their
					// own checks further down.
					result.FormatId = risTransformer.Id;
					result.Transformer = risTransformer;
					result.FieldMatchesCount = 100;
					// A "M4  - Citavi" line gives UTF-8 and "Last, First" order with comma, which
					// spares the name-order guess later; with an empty fileName this step is
					// skipped and plain RIS is returned.
					if (!string.IsNullOrEmpty(fileName) && Regex.IsMatch(content, "^M4  - Citavi", RegexOptions.Multiline))
					{
						result.Encoding = Encoding.UTF8;
						result.FieldMatchesCount = 100;
						result.PersonNameSequence = PersonNameSequence.LastnameFirstnameWithComma;
						return result;
					}

					return result;
				}


				// Text carrying the Citavi header line is left for the later checks even if it
				// fits the EndNote tagged layout.
				if (endNoteTaggedTransformer.RecordLayout.IsMatch(content) && !content.Contains("% This file was created with Citavi"))
				{
					// A FIS header line turns an EndNote tagged match into FIS, whose transformer
					// is fetched again here; without a FIS transformer the match stays EndNote.
					if (Regex.IsMatch(content, "^%~ FIS Bildung Literaturdatenbank", RegexOptions.Multiline))
					{
						// Specific validation for FIS
						fisTransformer = await transformers.GetByIdAsync(Transformer.FISTransformerId);
						if (fisTransformer is not null)
						{
							result.FieldMatchesCount = 100;
							result.FormatId = fisTransformer.Id;
							result.Transformer = fisTransformer;
							return result;
						}

					}
					result.FieldMatchesCount = 100;
					result.FormatId = endNoteTaggedTransformer.Id;
					result.Transformer = endNoteTaggedTransformer;
					return result;
				}

				if (bibTeXTransformer.RecordLayout.IsMatch(content))
				{
					result.FieldMatchesCount = 100;
					result.FormatId = bibTeXTransformer.Id;
					result.Transformer = bibTeXTransformer;
					return result;
				}

				if (ovidTransformer.RecordLayout.IsMatch(content))
				{
					result.FieldMatchesCount = 100;
					result.FormatId = ovidTransformer.Id;
					result.Transformer = ovidTransformer;
					return result;
				}

				// if the file conatins pubmed id's then it's a PubMed File and should be treated as such
				if (content.IndexOf("PMID-") != -1)
				{
					// Unlike the RIS exclusion, which needs "PMID-" at the start of a line, the
					// gate above accepts the marker anywhere in the text; the PubMed layout must
					// match as well.
					if (pubMedTransformer.RecordLayout.IsMatch(content))
					{
						result.FieldMatchesCount = 100;
						result.FormatId = pubMedTransformer.Id;
						result.Transformer = pubMedTransformer;
						return result;
					}
				}

				// Web of Science needs both a layout match and one of the two "FN" header strings.
				if (wosTransformer is not null)
				{
					if (wosTransformer.RecordLayout.IsMatch(content))
					{
						if (Regex.IsMatch(content, @"FN ISI Export Format") || Regex.IsMatch(content, @"FN Thomson Reuters Web of Science"))
						{
							result.FieldMatchesCount = 100;
							result.FormatId = wosTransformer.Id;
							result.Transformer = wosTransformer;
							return result;
						}
					}
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
			}
			finally
			{
				Telemetry.TrackTrace("Detected Format", SeverityLevel.Verbose, ("FormatId", result.FormatId));
			}
			return result;
		}

		/// <summary>
		/// Guesses the encoding from the file's bytes through the MLang COM component, returning
		/// null when unsure or on any error so that callers fall back to their default. The file is
		/// read into memory, capped at int.MaxValue bytes.
		/// </summary>
		public Encoding DetectEncoding(string fileName)
		{
			try
			{
				using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
				using (var binaryReader = new BinaryReader(fileStream))
				{
					var dataLength = 0;
					if (int.MaxValue < fileStream.Length)
						dataLength = int.MaxValue;
					else
						dataLength = (int)fileStream.Length;

					var fileData = binaryReader.ReadBytes(dataLength);

					// detect can not handle very small files, so resize array here if it is smaller than 2 KiB
					if (fileData.Length < 2048)
					{
						// Short data is tiled to fill exactly 2048 bytes. For a 500-byte file,
						// poolCount is 2048 / 500 = 4, so copies land at 0, 500, 1000 and 1500,
						// and the remainder of 48 fills bytes 2000 to 2047 with the first 48
						// bytes. An empty file makes the division throw, which the outer catch
						// logs before null is returned.
						var buf = new byte[2048];
						var poolCount = 2048 / fileData.Length;
						for (var i = 0; i < poolCount; i++)
							Array.Copy(fileData, 0, buf, fileData.Length * i, fileData.Length);
						int remainder = 2048 % fileData.Length;
						if (remainder > 0)
							Array.Copy(fileData, 0, buf, poolCount * fileData.Length, remainder);
						fileData = buf;
					}

					// The COM object is released in the finally below, whatever the outcome of
					// detection.
					var unknown = new MLang.CMultiLanguageClass();
					if (unknown == null)
						return null;

					try
					{
						// detection results
						var encodingInfos = new MLang.DetectEncodingInfo[3];
						// arguments are input and output so we need to set both at this point
						var encodingInfosLength = encodingInfos.Length;
						var fileDataLength = fileData.Length;
						// this is the default detection mode (no flags)
						var detectionFlags = MLang.MLDETECTCP.MLDETECTCP_NONE;
						try
						{
							// The two lengths go in as the byte count and the number of result
							// slots and come back as output; a failure is logged and treated as no
							// result.
							unknown.DetectInputCodepage(detectionFlags, 0, ref fileData[0], ref fileDataLength, ref encodingInfos[0], ref encodingInfosLength);
						}
						catch (Exception exception)
						{
							Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
							encodingInfosLength = 0;
						}
						if (encodingInfosLength > 0)
						{
							// Any slot reporting code page 65001 is returned at once as UTF-8.
							foreach (var encodingInfo in encodingInfos)
							{
								// if we found UTF-8 there is no need to carry on
								if (encodingInfo.nCodePage == 65001)
									return Encoding.UTF8;
							}
							// Otherwise the first candidate left after dropping code page 52936 is
							// used only if its confidence exceeds 80 and it covers more than half
							// the document; anything weaker returns null.
							var encodingsExceptUTF7 = encodingInfos.Where(i => i.nCodePage != 52936).ToList();
							if (encodingsExceptUTF7.Count > 0 && encodingsExceptUTF7[0].nConfidence > 80 && encodingsExceptUTF7[0].nDocPercent > 50)
								return Encoding.GetEncoding((int)encodingsExceptUTF7[0].nCodePage);
						}
					}
					finally
					{
						Marshal.FinalReleaseComObject(unknown);
					}
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
			}
			return null;
		}

		/// <summary>
		/// Guesses the name order from the author strings that the transformer's mapping pulls out
		/// of the text. Returns None when the evidence is even or anything throws.
		/// </summary>
		public PersonNameSequence DetectPersonNameSequence(Transformer transformer, string input)
		{
			var result = PersonNameSequence.None;
			try
			{
				var personStrings = transformer.Mapping.GetPersonNames(input);
				// try to find out the sequence by count comma positions
				var majorCount = personStrings.Count / 2;
				var firstNameLength = 0;
				var lastNameLength = 0;
				char[] separator = [' '];

				foreach (var personString in personStrings)
				{
					if (personString.IndexOf(',') != -1)
					{
						if (majorCount == 0)
							return PersonNameSequence.LastnameFirstnameWithComma;
						majorCount--;
					}
					// For names containing a space, the longer of the first and last words adds
					// its length to one side. "John Smithson" adds 8 to lastNameLength, pointing
					// to FirstnameLastname; equal lengths add nothing.
					if (personString.IndexOf(' ') != -1)
					{
						var subStringParts = personString.Split(separator, StringSplitOptions.RemoveEmptyEntries);
						var firstSubString = subStringParts[0];
						var secondSubString = subStringParts[subStringParts.Length - 1];

						// if the firstsubstring is longer, it is more likely first name, otherwise its propable last name
						if (firstSubString.Length > secondSubString.Length) firstNameLength += firstSubString.Length;
						else if (secondSubString.Length > firstSubString.Length) lastNameLength += secondSubString.Length;
					}
				}

				// A longer leading word is taken as a surname written first without a comma.
				if (firstNameLength > lastNameLength)
					return PersonNameSequence.LastnameFirstnameWithoutComma;
				else if (lastNameLength > firstNameLength)
					return PersonNameSequence.FirstnameLastname;
			}
			catch
			{
			}
			return result;
		}

		/// <summary>
		/// Imports each existing file in turn and returns all references created, in file order.
		/// Invalid or missing paths are skipped, and a file that fails is logged without stopping
		/// the rest.
		/// </summary>
		public async Task<IEnumerable<Reference>> ImportFilesAsync(Project project, ITransformerRepository transformerManager, List<string> filePaths, AttachmentAction attachmentAction = AttachmentAction.Copy, AttachmentNaming attachmentNaming = AttachmentNaming.Auto)
		{
			var references = new List<Reference>();
			try
			{
				var attachmentFolderPath = project.Addresses.GetFolderPath(CitaviFolder.Attachments);

				foreach (var filePath in filePaths)
				{
					FileInfo fileInfo;
					try
					{
						fileInfo = new FileInfo(filePath);
					}
					catch (Exception exception)
					{
						Telemetry.TrackException(exception, SeverityLevel.Critical, ExceptionFlow.Informative);
						continue;
					}
					if (fileInfo.Exists)
					{
						try
						{
							var detectionResult = await this.DetectTaggedFileFormatAsync(transformerManager, filePath, detectPersonNameSequence: true);

							// If we can't detect the format, create a reference with the file attached and let the user edit the reference
							if (detectionResult.FormatId == Guid.Empty || detectionResult.FieldMatchesCount < 10)
							{
								// A file with no format, or fewer than 10 matched fields, becomes
								// one reference with the file as its location, and its title data
								// is then completed.
								var reference = new Reference(project);
								reference.Locations.Add(filePath, attachmentAction, attachmentNaming);
								await reference.CompleteTitleDataAsync();
								references.Add(reference);
							}
							else
							{
								// Adobe Acrobat pdf file
								if (detectionResult.FormatId == AdobeAcrobatFileImport.Id)
								{
									// PDFs get their own import, which builds a single reference
									// and receives the attachment settings both on the property
									// and on the call.
									var property = (FileImportDataExchangeProperty)detectionResult.CreateDataExchangeProperty(project);
									property.AttachmentAction = attachmentAction;
									property.AttachmentNaming = attachmentNaming;
									using (var import = new AdobeAcrobatFileImport(property, project.Engine.TransformerManager, project))
									{
										var reference = await import.ImportReferenceAsync(filePath, attachmentAction, attachmentNaming);
										references.Add(reference);
									}
								}
								// Other type
								else
								{
									// Declared outside the try so that the finally can dispose
									// whichever importer was created, even when ImportAsync
									// throws.
									ImportSession importer = null;
									try
									{
										var property = detectionResult.CreateDataExchangeProperty(project);

										IEnumerable<Reference> importedReferences;
										// EndNote libraries use their own import; every other
										// format looks up the detected transformer and imports
										// through a fetcher built for it.
										if (detectionResult.FormatId == EndNoteImport.Id)
										{
											importer = new EndNoteImport(property);
										}
										else
										{
											var transformer = await transformerManager.GetByIdAsync(detectionResult.FormatId);
											var fetcher = new FetcherFactory().Create(transformer, property);
											importer = new Importer(fetcher, project);
										}

										importedReferences = await importer.ImportAsync();
										references.AddRange(importedReferences);
									}
									finally
									{
										importer?.Dispose();
									}
								}
							}
						}
						catch (Exception exception)
						{
							// A file that fails to import is logged and skipped, so the files after it are still
							// imported.
							Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
						}
					}
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
			}
			return references;
		}

		/// <summary>
		/// Shared by ReadFile calls on this instance, so that one instance reads only one file at a
		/// time.
		/// </summary>
		private object _readFileLockObj = new object();

		/// <summary>
		/// Returns the text of a file, or an empty string when the PDF security handler refuses or
		/// any step throws.
		/// </summary>
		public string ReadFile(string path, int pdfPageCount)
		{
			var result = string.Empty;
			try
			{
				lock (this._readFileLockObj)
				{
					var extension = Path.GetExtension(path).ToLowerInvariant();
					switch (extension)
					{
						case ".pdf":
							var buffer = new StringBuilder();
							using (var pdfDocument = new PDFDoc(path))
							{
								if (!pdfDocument.InitSecurityHandler())
									return string.Empty;

								// A pdfPageCount of -1 reads all pages; any other value is clamped
								// to the page count, so 3 on a 10-page PDF reads pages 1 to 3, and
								// 0 reads none.
								var countPages = pdfPageCount;
								if (countPages == -1)
									countPages = pdfDocument.GetPageCount();

								else
									countPages = Math.Min(countPages, pdfDocument.GetPageCount());

								for (int i = 1; i <= countPages; i++)
								{
									var textExtract = new TextExtractor();
									textExtract.Begin(pdfDocument.GetPage(i));
									// We need the raw text here with all characters
									buffer.Append(textExtract.GetAsText());
								}

								// After the page texts, which are joined without separators, the
								// document subject and title are added on lines of their own.
								var documentInfo = pdfDocument.GetDocInfo();
								if (documentInfo != null)
								{
									buffer.AppendLine(documentInfo.GetSubject());
									buffer.AppendLine(documentInfo.GetTitle());
								}
							}
							result = buffer.ToString();
							break;

						case ".odt":
						case ".doc":
						case ".docx":
							// Sometimes, we have MS Office files standing in these files.
							var document = new Aspose.Words.Document(path);
							// Word and OpenDocument extensions are loaded with Aspose.Words and
							// converted to plain text.
							result = document.DocumentToPlainText();
							break;

						default:
							// Other files use the detected encoding when DetectEncoding settles on
							// one, and otherwise the default of ReadAllText.
							var encoding = DetectEncoding(path);
							if (encoding != null)
								result = File.ReadAllText(path, encoding);
							else
								result = File.ReadAllText(path);
							break;
					}
				}
			}
			catch (Exception exception)
			{
				Telemetry.TrackException(exception, SeverityLevel.Error, ExceptionFlow.Informative);
				return string.Empty;
			}
			return result;
		}

		#endregion Methods
	}

	/// <summary>
	/// Pairs an identifier string with its type; equality compares ISBNs through Isbn and every
	/// other type by exact string.
	/// </summary>
	public class ReferenceIdentifier : IEquatable<ReferenceIdentifier>
	{
		#region Constructors

		public ReferenceIdentifier()
		{
		}

		public ReferenceIdentifier(string value, ReferenceIdentifierType type)
		{
			this.Value = value;
			this.Type = type;
		}

		#endregion Constructors

		#region Properties

		public ReferenceIdentifierType Type
		{
			get; set;
		}

		public string Value
		{
			get; set;
		}

		public bool ISBNCheckFailed
		{
			get; set;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Throws NotSupportedException unless the type is ISBN. The parsed Isbn is created from
		/// Value when the stored one has no input string, and is reused after that.
		/// </summary>
		public Isbn Isbn
		{
			get
			{
				if (this.Type != ReferenceIdentifierType.Isbn)
					throw new NotSupportedException();

				if (string.IsNullOrEmpty(this._isbn.InputString))
					this._isbn = new Isbn(this.Value);
				return this._isbn;
			}
		}
		private Isbn _isbn;

		/// <summary>
		/// For ISBNs the parsed Isbn is compared with the other identifier's raw Value through
		/// Isbn.Equals, and the other's Type is not consulted; other types need exactly equal Value
		/// strings.
		/// </summary>
		public bool Equals(ReferenceIdentifier referenceIdentifier)
		{
			if (this.Type == ReferenceIdentifierType.Isbn)
				return this.Isbn.Equals(referenceIdentifier.Value);

			return this.Value == referenceIdentifier.Value;
		}

		public override string ToString() => this.Value;

		/// <summary>
		/// The first matching test decides the type, so order matters. Anything IsNumeric accepts
		/// becomes a PubMedId before the ISBN test is reached, and the arXiv pattern is tried only
		/// after all other rules.
		/// </summary>
		public static ReferenceIdentifierType GetType(string identifier)
		{
			if (identifier.StartsWith("arxiv:"))
				return ReferenceIdentifierType.Arxiv;
			else if (identifier.StartsWith("10."))
				return ReferenceIdentifierType.Doi;
			else if (identifier.IsNumeric())
				return ReferenceIdentifierType.PubMedId;
			else if (identifier.StartsWith("PMC", StringComparison.OrdinalIgnoreCase))
				return ReferenceIdentifierType.PmcId;
			else if (Isbn.IsValidIsbn(identifier))
				return ReferenceIdentifierType.Isbn;
			else if (ReferenceIdentifierSupport.ArxivRegex.IsMatch(identifier))
				return ReferenceIdentifierType.Arxiv;
			else
				return ReferenceIdentifierType.Unknown;
		}

		#endregion Methods
	}
}

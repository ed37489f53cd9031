/*
 * Turns reference-manager library files into Reference objects, choosing in ImportAsync among four
 * paths: XML exports (plain or zipped), a SQLite database beside the library, a newer binary
 * record format read from disk or a zip archive, and an older binary format scanned in 512-byte
 * blocks. ReadVersionInfoBytes must run first on the binary paths, as it sets _databaseName,
 * _endNoteVersion and _zipFile for ReadBytes and FileExists. Every path shares one mutable record:
 * CreateReference or GetReferences starts _reference, AddFieldValue or AddNewSpecificField fill it
 * by source type, and AddReference or SearchReferences commit it to References, merging duplicate
 * parents on the way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Aspose.Words;
using Aspose.Words.Saving;
using ICSharpCode.SharpZipLib.Zip;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.WordProcessing;
namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// The EndNote import class.
    /// </summary>
    public class EndNoteImport : ImportSession
    {
        #region Fields

        /// <summary>
        /// Gets the unique identifier of the <see cref="Transformer"/>.
        /// </summary>
        public static Guid Id = new Guid("B8B24CF4-A551-4fba-8A8F-D71C333892BB");

        /// <summary>
        /// Matches one '.', ';', ':', ',' or '/' at the start or end of each line, since Multiline
        /// makes ^ and $ work per line. AddFieldValue strips these from author text that carries an
        /// editor marker; Replace makes a single pass, so "Smith, J.;" loses only the final ';' and
        /// becomes "Smith, J.".
        /// </summary>
        private static Regex _importFieldAllFieldsCleanupRegex = new Regex(@"^(\.|;|:|,|/)|(\.|;|:|,|/)$", RegexOptions.Multiline);
        /// <summary>
        /// Case-sensitive test for an editor marker after whitespace, such as " ed." or " editor":
        /// "Smith, J. ed." matches but "Smith, J. Ed." does not. On a match AddFieldValue sends the
        /// names to editors when the record has a parent and to authors otherwise.
        /// </summary>
        private static Regex _importFieldEditorRegex = new Regex(@"\s(ed\.|hrsg\.|herausgeber|editor|hg\.|hg\.|ed\.)");

        /// <summary>
        /// Gets the <see cref="Transformer"/>.
        /// </summary>
        public static Transformer Transformer
        {
            // Lazy builds the shared Transformer on first access and returns that same instance
            // afterwards.
            get { return _transformer.Value; }
        }

        /// <summary>
        /// The file name which should be used to query the sql lite database.
        /// </summary>
        public const string SQLLiteFileName = "sdb.eni";

        /// <summary>
        /// Factory run once by the Lazy: it sets the static Id and display name, an application
        /// record layout, the file-dialog filter and the import-wizard help context.
        /// </summary>
        private static Lazy<Transformer> _transformer = new Lazy<Transformer>(() =>
        {
            var transformer = new Transformer { Id = Id, Name = "EndNote" };
            transformer.RecordLayout = new RecordLayout(transformer);
            transformer.RecordLayout.Format = ImportRecordFormat.Application;
            transformer.FileImportSettings = new TransformerFileImportSettings();
            // The filter is registered for the UI language of the thread that first touches
            // Transformer; a later culture change does not rebuild it.
            transformer.FileImportSettings.AddSupportedFileTypeString(global::ZenlaNia.Resources.FileDialogFilters.EndNote, System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
            transformer.FileImportSettings.HelpContext = new TransformerHelpContext();
            transformer.FileImportSettings.HelpContext.HelpContextEx = HelpContext.ImportWizardEndNote;
            return transformer;
        });

        /// <summary>
        /// Holds one group or group set read from the library: its ID, a display Name on the SQLite
        /// path, the project Group created for it, ids of child groups in Members and the record
        /// numbers that belong to it.
        /// </summary>
        private class EndNoteGroup
        {
            /// <summary>
            /// Ids taken from &lt;member&gt; elements; PrepareGroupStream and ImportEndNote93 look
            /// a group's own id up here to prefix its name with the set's name.
            /// </summary>
            internal List<string> Members = new List<string>();

            internal string Name { get; set; }
            internal string ID { get; set; }
            internal Group Group { get; set; }
            /// <summary>
            /// Record numbers read from a GroupRecList block; AddReference puts a record into Group
            /// when its number is listed here.
            /// </summary>
            internal List<int> ReferenceNumbers = new List<int>();

            /// <summary>
            /// Empties only ReferenceNumbers; Members, ID, Name and Group keep their values.
            /// </summary>
            internal void Clear()
            {
                ReferenceNumbers.Clear();
            }
        }

        /// <summary>
        /// Formatting runs for one field, in document order; AddFieldValue("Format") fills it and
        /// ApplyFieldsFormat replays it onto the Title or Abstract text.
        /// </summary>
        private class FieldFormatInfo
        {
            private List<FormatInfo> _formattings = new List<FormatInfo>();
            internal List<FormatInfo> Formattings
            {
                // Never null; runs are appended while the format XML is read.
                get { return _formattings; }
            }
            internal ImportFieldType Field { get; set; }
        }

        /// <summary>
        /// One formatting run: text from StartIndex up to EndIndex (exclusive), drawn with Style
        /// and the sub/superscript flags. EndIndex stays 0 for the last run, which
        /// ApplyFieldsFormat reads as reaching to the end of the text.
        /// </summary>
        private class FormatInfo
        {
            internal string Type { get; set; }
            internal int StartIndex { get; set; }
            internal int EndIndex { get; set; }
            /// <summary>
            /// Bold, Italic and Underline bits combined from the run's face attribute; Regular when
            /// the run had no face.
            /// </summary>
            internal System.Drawing.FontStyle Style { get; set; }
            internal bool Superscript { get; set; }
            internal bool Subscript { get; set; }
        }

        /// <summary>
        /// Decoder for raw text bytes; ImportAsync sets it before each binary path (UTF-8 for the
        /// newer layouts, the single-byte "macintosh" encoding for the oldest), and EncodeBytes,
        /// AddReferenceSpecificFields and PrepareGroupStream read it.
        /// </summary>
        private Encoding _encoding;
        /// <summary>
        /// Detected library flavour, set by ReadVersionInfoBytes, ImportAsync or the XML path. It
        /// decides group handling in AddReference, how LinkToPdf resolves paths and where
        /// GetReferenceType takes the type from; it stays Unknown for a newer binary library
        /// without refs_ext.myd.
        /// </summary>
        private EndNoteVersion _endNoteVersion = EndNoteVersion.Unknown;
        /// <summary>
        /// Record being filled. CreateReference and GetReferences replace it and AddFieldValue and
        /// AddNewSpecificField write into it, so every field call must come after the record was
        /// started; ImportEndNote93 points it back at earlier records to attach files.
        /// </summary>
        private Reference _reference;
        /// <summary>
        /// Blank comparison reference, created on first use by ValidateParentReference and reused
        /// with its type reset on each call.
        /// </summary>
        private Reference _empty;
        /// <summary>
        /// Opened by ReadVersionInfoBytes only for archive input; while it is set, ReadBytes and
        /// FileExists read entries from it instead of the disk.
        /// </summary>
        private ZipFile _zipFile;
        /// <summary>
        /// Library name without its extension, used as the prefix of companion paths such as
        /// "&lt;name&gt;.data/rdb/refs.myd". For archives it is the .enl entry name with ".enl"
        /// removed, so it keeps any folder part of that entry.
        /// </summary>
        private string _databaseName = string.Empty;
        /// <summary>
        /// Byte buffer read by the oldest-layout scanner; ImportAsync points it at the same array
        /// as _workArray.
        /// </summary>
        private byte[] _stream;
        /// <summary>
        /// Offsets inside _workArray marked by RemoveDeadReferences; PrepareLibraryStream ignores
        /// any tag byte found at one of them.
        /// </summary>
        private ArrayList _deathReferencePositions = new ArrayList();
        /// <summary>
        /// Maps a record number to the type byte read from refs_ext.myd; GetReferenceType prefers
        /// it over the type byte stored in the record.
        /// </summary>
        private Hashtable _extendedReferenceTypes = new Hashtable();
        /// <summary>
        /// Compacted record stream built by PrepareLibraryStream, each record followed by its
        /// linked continuation bytes. It is read through _position by GoToStartPosition,
        /// GetReferenceType, AddFields and EncodeBytes.
        /// </summary>
        private byte[] _fileArray = new byte[0];
        /// <summary>
        /// Last byte examined by GoToStartPosition, used to choose how far to skip past the record
        /// tag.
        /// </summary>
        private byte _helperByte;
        /// <summary>
        /// Set by GetReferenceType when the type byte is zero; GetFieldTypes then adds 2 to the
        /// first field mask.
        /// </summary>
        private bool _isJournalArticle;
        /// <summary>
        /// Read cursor into _fileArray, moved by every step of the per-record parse in
        /// ImportEndNote8; those steps must run in their fixed order for the offsets to line up.
        /// </summary>
        private int _position;
        /// <summary>
        /// The seven field-presence mask bytes of the current record, one for each of
        /// EndNotePart1Fields to EndNotePart7Fields.
        /// </summary>
        private byte[] _fieldInfos = new byte[7];
        /// <summary>
        /// Collects the bytes copied by PrepareLibraryStream before they become _fileArray; emptied
        /// afterwards.
        /// </summary>
        private ArrayList _workStream = new ArrayList();
        /// <summary>
        /// Raw bytes under examination: first the 180 header bytes, then the whole main file.
        /// ImportAsync drops the reference in its finally block.
        /// </summary>
        private byte[] _workArray = new byte[0];
        /// <summary>
        /// Number of record tags copied by PrepareLibraryStream; ImportEndNote8 reports it as the
        /// progress total.
        /// </summary>
        private int _totalReferences;
        /// <summary>
        /// Running count of references started by GetReferences; a rejected chunk subtracts its
        /// references again.
        /// </summary>
        private int _bibNumber;
        /// <summary>
        /// Highest record number, read from bytes 14 and 15 of an oldest-layout file.
        /// </summary>
        private int _lastReferenceNumber;
        /// <summary>
        /// Set once a chunk's remaining length goes negative; GetReferences then starts no new
        /// reference until SearchReferences clears it for the next chunk.
        /// </summary>
        private bool _isLastReference;
        /// <summary>
        /// Record numbers not located yet, boxed as ints. SearchReferences removes each number it
        /// finds in a chunk header; with an empty list the header test never fires again.
        /// </summary>
        private ArrayList _bibliographyNumbers = new ArrayList();
        /// <summary>
        /// Record numbers already seen in any chunk header; a repeat is queued as "Fake" so its
        /// data is read but not kept.
        /// </summary>
        private ArrayList _checkList = new ArrayList();
        /// <summary>
        /// Entries for the current chunk, either a record number or the string "Fake";
        /// GetReferences indexes it by _referenceCounter - 1.
        /// </summary>
        private ArrayList _referenceNumbers = new ArrayList();
        private List<EndNoteGroup> _endNoteGroups = new List<EndNoteGroup>();
        /// <summary>
        /// References still expected in the current chunk, taken from the block header and
        /// decremented by each GetReferences call.
        /// </summary>
        private int _referenceCounter;
        /// <summary>
        /// Bytes still expected for the chunk's references; starts as the sum of the header lengths
        /// and shrinks by every field slot read.
        /// </summary>
        private int _referencesLength;
        /// <summary>
        /// Same object as DataExchangeProperty, typed for file access through FileName, Stream,
        /// IsArchiveStream and Args.
        /// </summary>
        private FileImportDataExchangeProperty _fileImportProperty;
        /// <summary>
        /// Cleared when a field's text contains a zero byte; SearchReferences then discards the
        /// whole chunk and sets it back to true.
        /// </summary>
        private bool _referenceOK = true;
        /// <summary>
        /// References built for the current chunk, committed to References only when the chunk
        /// parsed cleanly.
        /// </summary>
        private ArrayList _tempReferences = new ArrayList();
        /// <summary>
        /// Created on first need by AddPersons for names with fewer than three whitespace
        /// characters, which it parses as first name then last name.
        /// </summary>
        private PersonTextParserSettings _firstnameLastnameParseSettings;
        /// <summary>
        /// User mapping from a source field name such as "Custom2" or "RecordNumber" to an import
        /// target. Starts empty and is replaced from Args in the constructor.
        /// </summary>
        private SortedDictionary<string, ImportFieldType> _customFieldMapping = new SortedDictionary<string, ImportFieldType>();
        /// <summary>
        /// Source-side type of the current record. AddFieldValue branches on it more than on the
        /// target type, so it must be set before a record's fields are added.
        /// </summary>
        internal EndNoteReferenceType _endNoteReferenceType;
        /// <summary>
        /// Formatting runs parsed from the current record's "Format" field; ImportEndNote8 and
        /// ImportEndNote93 clear it per record so runs do not carry over to the next title or
        /// abstract.
        /// </summary>
        List<FieldFormatInfo> _formatInfoList = new List<FieldFormatInfo>();
        /// <summary>
        /// How linked files are attached: Copy when reading from disk, Move when the input is an
        /// archive, as set by ReadVersionInfoBytes and ImportEndNoteXml.
        /// </summary>
        private AttachmentAction _attachmentAction = AttachmentAction.Copy;
        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="property">The <see cref="DataExchangeProperty"/>.</param>
        public EndNoteImport(DataExchangeProperty property)
        {
            // The property is expected to be a FileImportDataExchangeProperty; with any other type
            // the 'as' cast below gives null and reading Args throws.
            DataExchangeProperty = property;
            Name = global::ZenlaNia.Resources.Strings.ImportExportWizard_Option_ImportEndNote;
            _fileImportProperty = property as FileImportDataExchangeProperty;
            
            if (_fileImportProperty.Args != null)
            {
                // Args[0] is expected to hold the field mapping; the 'as' cast yields null for any
                // other type, and that null then replaces the empty default.
                _customFieldMapping = _fileImportProperty.Args[0] as SortedDictionary<string, ImportFieldType>;    
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns all imported <see cref="Reference"/>s.
        /// </summary>
        public async override Task<IEnumerable<Reference>> ImportAsync(CancellationToken cancellationToken = default, IProgress<PercentageAndTextProgressInfo> progress = null)
        {
            // Picks the import path and returns References as it filled them. XML transformer ids
            // go straight to ImportEndNoteXml; everything else first reads the library header to
            // tell the SQLite layout, the newer binary layout in either of its storage forms, or
            // the oldest layout. Any exception is tracked and reported as Error progress, and
            // references added before it are still returned.
            try
            {
                // Both transformer ids compared here read XML, so neither touches the binary
                // header logic.
                if (DataExchangeProperty.TransformerId == DataExchange.Transformer.EndNoteXmlTransformerId  || DataExchangeProperty.TransformerId == DataExchange.Transformer.Bookends)
                {
                    // The returned sequence is not needed, since the XML path adds every record to
                    // References through AddReference.
                    await ImportEndNoteXml();
                }
                else
                {
                    // Explicit cast: a property of another type throws here and lands in the catch
                    // below.
                    _fileImportProperty = (FileImportDataExchangeProperty)DataExchangeProperty;

                    // Returns the first 180 bytes of the .enl file, or null once the SQLite
                    // database was found; it also sets _databaseName and, for archives, _zipFile.
                    _workArray = await ReadVersionInfoBytes();
                    _position = 0;

                    // Must be tested before IsEndNote8Database, which would index the null array
                    // returned for this version.
                    if (_endNoteVersion == EndNoteVersion.EndNoteX93)
                    {
                        await ImportEndNote93();
                    }
                    else if (IsEndNote8Database())
                    {
                        // Newer layout whose records live in "<name>.data/rdb/refs.myd"; otherwise
                        // the records are in the .enl file itself.
                        if (IsEndNoteXDatabase())
                        {
                            // The extended-types file lifts the version to EndNoteX2OrHigher,
                            // which enables PrepareExtendedLibraryStream, group import and the
                            // LinkToPdf path logic; without it the version stays Unknown.
                            if (FileExists(_databaseName + @".data/rdb/refs_ext.myd"))
                            {
                                _endNoteVersion = EndNoteVersion.EndNoteX2OrHigher;
                            }

                            // Replaces the header bytes with the whole record file.
                            _workArray = await ReadBytes(_databaseName + @".data/rdb/refs.myd");
                            _encoding = Encoding.GetEncoding("UTF-8");
                        }
                        else
                        {
                            // Records are read from the .enl file itself.
                            _workArray = await ReadBytes(_databaseName + @".enl");
                            _endNoteVersion = EndNoteVersion.EndNote8;
                            Telemetry.TrackTrace("Importing EndNote 8 library");
                            _encoding = Encoding.GetEncoding("UTF-8");
                        }
                        // Both variants share one record parser; only the source bytes and the
                        // version differ.
                        await ImportEndNote8();

                    }
                    else
                    {
                        // Oldest layout: the whole .enl is scanned for 512-byte blocks that list
                        // record numbers.
                        _workArray = await ReadBytes(_databaseName + @".enl");
                        _endNoteVersion = EndNoteVersion.EndNote7;
                        Telemetry.TrackTrace("Importing EndNote 7 library");

                        // The scanner reads _stream, so it must point at the loaded bytes before
                        // ImportEN37 runs.
                        _stream = _workArray;
                        // Scanner state is reset here because SearchReferences and GetReferences
                        // only update it step by step.
                        _bibNumber = 0;
                        _bibliographyNumbers = new ArrayList();
                        _checkList = new ArrayList();

                        _lastReferenceNumber = 0;
                        _isLastReference = false;
                        _referenceNumbers = new ArrayList();
                        _referenceCounter = 0;
                        _referencesLength = 0;
                        _referenceOK = true;
                        _tempReferences.Clear();
                        // AddReferenceSpecificFields decodes each byte on its own, which only
                        // works with a single-byte encoding like this one.
                        _encoding = Encoding.GetEncoding("macintosh");

                        // Runs synchronously; CancelRequested is polled inside SearchReferences.
                        ImportEN37();
                    }
                }
                // Runs after whichever path finished without throwing.
                EndImport();
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
                // Resets progress to zero before signalling the error status.
                OnProgress(0);
                OnProgress(new ProgressEventArgs(this, ProgressStatus.Error));
            }
            finally
            {
                // Releases the large byte array; the next binary import sets the field again.
                _workArray = null;
            }

            // Holds whatever was added before completion or failure.
            return References.AsEnumerable();
        }

        /// <summary>
        /// Copies header bytes 166, 167, 169 and 170 into slots 0, 1, 3 and 4 of refsmyd, skipping
        /// byte 168, so slot 2 stays zero and is not tested. Trace: i = 1 reads byte 166 into slot
        /// 0, i = 3 is skipped, i = 5 reads byte 170 into slot 4. A match on E, N, D, B returns
        /// false, which ImportAsync reads as the oldest layout.
        /// </summary>
        private bool IsEndNote8Database()
        {
            byte[] refsmyd = new byte[5];
            // A header shorter than 170 bytes counts as the newer layout.
            if (_workArray.Length < 170)
                return true;
            for (int i = 1; i < 6; i++)
            {
                if (i + 165 != 168)
                {
                    refsmyd.SetValue(_workArray[i + 165], i - 1);

                }
            }
            if (refsmyd[0] == 'E' && refsmyd[1] == 'N' && refsmyd[3] == 'D' && refsmyd[4] == 'B')
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Compares the first five header bytes with fixed values; a match means the records are
        /// stored in a separate refs.myd file. A non-empty array shorter than five bytes throws
        /// inside the try and yields false.
        /// </summary>
        private bool IsEndNoteXDatabase()
        {
            try
            {
                if (_workArray.Length > 0)
                    if (_workArray[0] == 0x50 && _workArray[1] == 0x4B && _workArray[2] == 0x03 && _workArray[3] == 0x04 && _workArray[4] == 0x14)
                        return true;
            }
            catch (Exception e)
            {
                Telemetry.TrackException(e);
            }

            return false;
        }

        /// <summary>
        /// Decides by extension alone, case-insensitively: "cover.JPG" gives ".jpg" and true, while
        /// "scan.jpeg" is not in the list and gives false. A null or unusable path makes the lookup
        /// throw, and the catch returns false.
        /// </summary>
        private bool IsImage(string path)
        {
            try
            {
                var extention = System.IO.Path.GetExtension(path).ToLowerInvariant();
                if (extention == ".jpg" || extention == ".jpe" || extention == ".bmp" || extention == ".gif" || extention == ".png")
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Oldest-layout scanner. It walks the file from byte 14000 looking for a two-byte record
        /// number that is still outstanding, treats the 512-byte block holding that match as a
        /// chunk header, reads the chunk's table of record numbers and lengths, skips to the first
        /// plausible field and hands over to GetReferences, which together with
        /// AddReferenceSpecificFields parses every reference in the chunk. A clean chunk is
        /// committed to References; a faulty one is rolled back and scanning resumes at the next
        /// block.
        /// </summary>
        private void SearchReferences()
        {
            int referencesLength = 0;
            int previousByte = 1;
            int actualByte = 1;
            int bibNumberForReference = 0;
            int referenceRecordNumber = 0;
            int readBytesCount = 0;
            int referencesCount = 0;

            // Progress total is the number of record numbers expected.
            OnProgress(_bibliographyNumbers.Count);

            for (int i = 14000; i < _stream.Length; i++)
            {
                if (CancelRequested)
                {
                    OnProgress(ProgressStatus.Cancel);
                    return;
                }

                // The four-byte window ending at i becomes valid only after four bytes were read;
                // before that the seeded values of 1 keep the match test false.
                readBytesCount++;
                if (readBytesCount > 4)
                {
                    // Bytes i-3 and i-2 must be zero, and bytes i-1 and i give the record number
                    // big-endian, high byte first.
                    previousByte = _stream[i - 3];
                    actualByte = _stream[i - 2];
                    referencesCount = _stream[i - 1] * 256;
                    referenceRecordNumber = _stream[i];
                }

                // Stops once the look-ahead bytes used below would run past the end.
                if (i + 3 > _stream.Length)
                    break;

                // Candidate: two zero bytes, a record number whose low byte is non-zero, and zero
                // bytes at i+3 and i+4.
                if (previousByte == 0 && actualByte == 0 && referenceRecordNumber != 0 && _stream[i + 3] == 0 && _stream[i + 4] == 0)
                {

                    // Completes the big-endian number: bytes 0x01 and 0x2C give 256 + 44 = 300.
                    referencesCount = referencesCount + referenceRecordNumber;
                    // Only numbers not found yet count; the loop variable is later set to Count to
                    // leave the loop once a chunk was handled.
                    for (int n = 0; n < _bibliographyNumbers.Count; n++)
                    {
                        if (referencesCount == (int)_bibliographyNumbers[n])
                        {
                            int numberOfSpecificFields = 0;
                            // The number is consumed even if the chunk turns out invalid below.
                            _bibliographyNumbers.Remove(referencesCount);
                            if (numberOfSpecificFields == _stream[i + 3])
                            {
                                bool isReference = true;
                                int referenceCounter = 0;

                                // Rounds i down to its 512-byte block: i = 15000 gives 15000 % 512
                                // = 152 and a block start of 14848.
                                int chunkBeginning = i % 0x200;
                                chunkBeginning = i - chunkBeginning;

                                // A valid header has zeros at block offsets 2, 3, 8 and 9;
                                // otherwise the match is abandoned and scanning continues.
                                if (_stream[chunkBeginning + 2] != 0 || _stream[chunkBeginning + 3] != 0 || _stream[chunkBeginning + 8] != 0 || _stream[chunkBeginning + 9] != 0)
                                {
                                    break;
                                }

                                // Block offsets 0 and 1 hold the number of references in the
                                // chunk, big-endian.
                                int tempValue1 = _stream[chunkBeginning] * 256;
                                int tempValue2 = _stream[chunkBeginning + 1];
                                _referenceCounter = tempValue1 + tempValue2;
                                _referencesLength = 0;

                                // The table has six bytes per entry: entry j has its record number
                                // at offsets 6j-2 and 6j-1 and its length at 6j and 6j+1. For j =
                                // 1 that is bytes 4-5 and 6-7, for j = 2 bytes 10-11 and 12-13.
                                for (int j = 1; j <= _referenceCounter; j++)
                                {
                                    int tempValue11 = _stream[chunkBeginning + j * 6 - 2] * 256;
                                    int tempValue22 = _stream[chunkBeginning + j * 6 - 1];
                                    int referenceRecordNumberAtPosition = tempValue11 + tempValue22;
                                    // A zero record number means this block is not a chunk header.
                                    if (referenceRecordNumberAtPosition == 0)
                                    {
                                        isReference = false;
                                        break;
                                    }

                                    // Every number listed in the table stops being outstanding, so
                                    // later matches on it are ignored.
                                    _bibliographyNumbers.Remove(referenceRecordNumberAtPosition);
                                    referenceCounter++;
                                    int tempValue = _stream[chunkBeginning + j * 6] * 256;
                                    int tempValue2Temp = _stream[chunkBeginning + j * 6 + 1];
                                    // Two zero bytes must follow every length except the last
                                    // entry's; any other value rejects the block.
                                    if (j == _referenceCounter || (_stream[chunkBeginning + j * 6 + 2] == 0 && _stream[chunkBeginning + j * 6 + 3] == 0))
                                    {
                                        // Sums the byte lengths of all references in the chunk.
                                        _referencesLength = _referencesLength + (tempValue + tempValue2Temp);
                                        // A number seen in an earlier chunk is queued as "Fake" so
                                        // GetReferences reads but does not keep its data.
                                        if (_checkList.IndexOf(referenceRecordNumberAtPosition) == -1)
                                        {
                                            _checkList.Add(referenceRecordNumberAtPosition);
                                            _referenceNumbers.Add(referenceRecordNumberAtPosition);
                                        }
                                        else
                                        {
                                            _referenceNumbers.Add("Fake");
                                        }
                                    }
                                    else
                                    {
                                        isReference = false;
                                        break;
                                    }
                                }

                                // Moves the scan past the table: 2 count bytes plus 6 per entry,
                                // so 3 entries end at block offset 20.
                                if (((chunkBeginning + 2 + (_referenceCounter * 6)) > i) && isReference)
                                {
                                    i = chunkBeginning + 2 + (_referenceCounter * 6);
                                }

                                // Ends the outer loop over outstanding numbers after this
                                // iteration.
                                if (!isReference)
                                    n = _bibliographyNumbers.Count;

                                // Only a fully read table with a non-zero total length leads to
                                // parsing references.
                                if ((referenceCounter == _referenceCounter) && _referencesLength != 0)
                                {
                                    // Advances byte by byte until a position looks like the first
                                    // field: zeros at i and i+2, non-zero bytes at i+3, i+5 and
                                    // i+7, a field number known to GetSpecificFieldName, and that
                                    // many non-zero text bytes after the header.
                                    bool removeBytes = true;

                                    while (removeBytes)
                                    {
                                        i = i + 1;
                                        if ((_stream[i] == 0) && (_stream[i + 2] == 0) && (_stream[i + 3] != 0) && (_stream[i + 5] != 0) && (_stream[i + 7] != 0))
                                        {
                                            int lenght = 7;
                                            bool correctSpecificField = false;
                                            String specificField;

                                            // If the 16-bit value at i+6..i+7 is smaller than the
                                            // one at i+4..i+5, the field number is at i+3 with a
                                            // 7-byte header; otherwise the same test one pair
                                            // earlier puts the field number at i+1 with a 5-byte
                                            // header.
                                            if (_stream[i + 7] + _stream[i + 6] * 256 - (_stream[i + 5] + _stream[i + 4] * 256) < 0)
                                            {
                                                specificField = GetSpecificFieldName(_stream[i + 3].ToString());
                                                if (specificField != string.Empty)
                                                {
                                                    correctSpecificField = true;
                                                }

                                            }
                                            else
                                            {
                                                if (_stream[i + 5] + _stream[i + 4] * 256 - (_stream[i + 3] + _stream[i + 2] * 256) < 0)
                                                {
                                                    lenght = 5;
                                                    specificField = GetSpecificFieldName(_stream[i + 1].ToString());
                                                    if (specificField != string.Empty)
                                                    {
                                                        correctSpecificField = true;
                                                    }

                                                }
                                            }
                                            if (correctSpecificField)
                                            {
                                                // Byte i+7 gives the text length checked here, for
                                                // both header sizes.
                                                int lenghtField = _stream[i + 7];
                                                int j = 0;

                                                for (int k = 1; k <= lenghtField; k++)
                                                {
                                                    if (_stream[i + lenght + k] != 0)
                                                    {
                                                        j++;
                                                    }
                                                }

                                                // The candidate is accepted only when every one of
                                                // its text bytes is non-zero and there is at least
                                                // one.
                                                if ((j == lenghtField) && j != 0)
                                                {
                                                    removeBytes = false;
                                                }
                                            }
                                        }
                                    }

                                    // Runs at most once per chunk: zero padding before the first
                                    // reference is skipped, then the chunk is parsed and
                                    // isReference is cleared.
                                    while (isReference)
                                    {
                                        if (_stream[i] == 0)
                                        {
                                            i++;
                                            continue;
                                        }

                                        _isLastReference = false;
                                        isReference = false;
                                        referencesCount = referencesCount + _referenceCounter;
                                        int copyReferenceCounter = _referenceCounter;
                                        // Where scanning resumes if the chunk is accepted: the
                                        // first reference byte plus the total length from the
                                        // table.
                                        int positionBack = i + _referencesLength;
                                        bibNumberForReference++;

                                        // Parses the whole chunk: GetReferences and
                                        // AddReferenceSpecificFields call each other once per
                                        // reference, filling _tempReferences.
                                        GetReferences(i);
                                        if (_referenceOK)
                                        {
                                            i = positionBack;
                                            // Accepted references go through parent merging before
                                            // they are added, and progress advances once per
                                            // reference.
                                            foreach (Reference reference in _tempReferences)
                                            {
                                                CheckChildParentRelationship(reference);
                                                References.Add(reference);

                                                // A child's locations, such as call numbers, move to
                                                // its parent reference.
                                                if (reference.ParentReference != null)
                                                {
                                                    reference.ParentReference.Locations.AddRange(reference.Locations);
                                                    reference.Locations.Clear();
                                                }

                                                OnProgress();
                                            }
                                        }
                                        else
                                        {
                                            // Rollback: the chunk's references leave the counters
                                            // and the flag is reset for the next chunk.
                                            _bibNumber -= _tempReferences.Count;
                                            referencesCount = referencesCount - copyReferenceCounter;
                                            _referenceOK = true;

                                            // _checkList is shortened according to the two list
                                            // sizes so numbers from this chunk can be matched
                                            // again.
                                            if (_checkList.Count != _referenceNumbers.Count)
                                                _checkList.RemoveRange(_checkList.Count - _referenceNumbers.Count - 1, _referenceNumbers.Count);
                                            else
                                                _checkList.RemoveRange(0, _checkList.Count - 1);

                                            // Jumps to the next 512-byte block: i = 15000 becomes
                                            // 15000 + 512 - 152 = 15360.
                                            int differenceFileBegin = i % 0x200;
                                            i = i + 0x200 - differenceFileBegin;
                                        }

                                        // At the level of referenceCounter the search is done
                                        n = _bibliographyNumbers.Count;
                                        // Per-chunk state is cleared so the next chunk starts
                                        // fresh.
                                        _tempReferences.Clear();
                                        _referenceCounter = 0;
                                        _referenceNumbers.RemoveRange(0, _referenceNumbers.Count);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads the highest record number big-endian from bytes 14 and 15 and queues every number
        /// from 1 up to it: bytes 0x01 and 0xF4 queue 1 to 500. A value of zero queues nothing, so
        /// SearchReferences finds no chunk.
        /// </summary>
        private void AddReferenceNumbers()
        {
            _lastReferenceNumber = _stream[14] * 256 + _stream[15];

            for (int i = 1; i <= _lastReferenceNumber; i++)
            {
                _bibliographyNumbers.Add(i);
            }
        }

        /// <summary>
        /// Reads fields of the current reference from position onward. Each field is a field-number
        /// byte, a 16-bit slot length counted from that byte, a 16-bit text length and the text.
        /// Text bytes are decoded one by one, CR turning into ';' or ' ', and passed to
        /// AddNewSpecificField. When CheckNewReference reports a new reference after at least one
        /// field, it calls GetReferences and returns, so a whole chunk is parsed by mutual
        /// recursion, one level per reference.
        /// </summary>
        private void AddReferenceSpecificFields(int position)
        {
            bool addingNecessary = true;
            int specificFieldNumber = 0;
            bool dummyLetterAtLenght = false;
            String specificFieldText = string.Empty;

            // Ends when the chunk has no references or bytes left, or when a zero slot length is
            // read.
            while (_referenceCounter >= 0 && _referencesLength > 1)
            {
                // Near the end of the stream nothing is read; the counter falls on each pass until
                // the loop ends.
                if (position >= _stream.Length - 3)
                {
                    _referenceCounter--;
                }

                if (position < _stream.Length - 3)
                {
                    dummyLetterAtLenght = false;
                    specificFieldNumber = _stream[position];
                    position++;
                    byte tempvalue = _stream[position];
                    int tempvalue2 = _stream[position + 1];
                    // Slot length, big-endian: bytes 0x00 and 0x1A give 26.
                    int specificFieldLength = tempvalue * 256 + tempvalue2;
                    byte tempvalue33 = _stream[position + 2];
                    tempvalue2 = _stream[position + 3];
                    // Read nextSpecificFieldLength 
                    int nextSpecificFieldLength = tempvalue33 * 256 + tempvalue2;

                    if (specificFieldLength < 1)
                        break;


                    _referencesLength = _referencesLength - specificFieldLength;


                    // An odd text length sets the padding flag, which changes both the
                    // CheckNewReference offsets and how CR is translated.
                    if (nextSpecificFieldLength % 2 != 0)
                    {
                        dummyLetterAtLenght = true;
                    }


                    //Check where next reference starts
                    if (CheckNewReference(position + 3, nextSpecificFieldLength, specificFieldLength, dummyLetterAtLenght))
                    {
                        // The first field after GetReferences always belongs to the new reference,
                        // even when the check fires.
                        if (!addingNecessary)
                        {
                            GetReferences(position);
                            return;
                        }
                    }
                    addingNecessary = false;

                    // Any zero byte inside the text marks the reference as bad and shrinks both
                    // counters by 2 per zero, which also ends this loop sooner.
                    byte[] chars = new byte[nextSpecificFieldLength];
                    for (int i = 0; i < nextSpecificFieldLength; i++)
                    {
                        chars[i] = _stream[position + i + 4];
                        if (chars[i].ToString() == "0")
                        {
                            _referenceOK = false;
                            _referenceCounter = _referenceCounter - 2;
                            _referencesLength = _referencesLength - 2;
                        }
                    }

                    //Add specific field to reference object
                    if (_referenceOK)
                    {

                        // With odd-length text, CR becomes ';' for fields 2, 12, 15 and 23, which
                        // AddNewSpecificField splits on ';', and a space for every other field.
                        if (dummyLetterAtLenght)
                        {
                            for (int i = 0; i <= nextSpecificFieldLength - 1; i++)
                            {
                                if (Convert.ToInt16(chars[i]) == 13)
                                {
                                    switch (specificFieldNumber)
                                    {
                                        case 15:
                                            specificFieldText = specificFieldText + ";";
                                            break;
                                        case 23:
                                            specificFieldText = specificFieldText + ";";
                                            break;
                                        default:
                                            if (specificFieldNumber == 12 || specificFieldNumber == 2)
                                                specificFieldText = specificFieldText + ";";
                                            else
                                                specificFieldText = specificFieldText + " ";
                                            break;
                                    }
                                }
                                else
                                {
                                    // Decodes one byte at a time with _encoding.
                                    specificFieldText = specificFieldText + _encoding.GetString(chars, i, 1);
                                }
                            }
                        }
                        else
                        {
                            // Even-length text: every CR becomes ';'.
                            for (int i = 0; i < nextSpecificFieldLength; i++)
                            {
                                if (Convert.ToInt16(chars[i]) == 13)
                                {
                                    specificFieldText = specificFieldText + ";";
                                }
                                else
                                {
                                    specificFieldText = specificFieldText + _encoding.GetString(chars, i, 1);
                                }
                            }
                        }

                        // Moves to the next field number: a field starting at 1000 with slot
                        // length 26 puts the next one at 1026. When the text had a zero byte the
                        // position stays put and the loop ends once the counters run out.
                        position = position + specificFieldLength - 1;
                        AddNewSpecificField(specificFieldNumber, specificFieldText);
                        specificFieldText = "";
                    }
                }
            }
        }

        /// <summary>
        /// Writes one field of the oldest layout into _reference, keyed by the numeric field id
        /// listed in GetSpecificFieldName. Blank text is ignored; ids 1, 30 and any unknown id are
        /// dropped, and several others are kept as labelled blocks in Notes.
        /// </summary>
        private void AddNewSpecificField(int specificFieldNumber, string text)
        {
            if (String.IsNullOrEmpty(text.Trim()))
                return;

            switch (specificFieldNumber)
            {
                case 1: // Text SpecificField
                    break;

                case 2: //Authors
                    // Names are ';'-joined; edited books take them as editors, every other type as
                    // authors.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited)
                        _reference.Editors.AddRange(PersonTextParser.ParseJoinedPersonNames(text, ";", Project));
                    else
                        _reference.Authors.AddRange(PersonTextParser.ParseJoinedPersonNames(text, ";", Project));

                    break;

                case 3: //Years
                    _reference.Year = text;
                    break;

                case 4: //Title
                    _reference.Title = text;
                    break;

                case 5: //Pages
                    // Types with a page-range core field update the range; others store the text
                    // as a page count.
                    if (_reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                        _reference.PageRange = _reference.PageRange.Update(text);
                    else
                        _reference.PageCount = (PageCount)text;
                    break;

                case 6: //Periodical
                    // The periodical is reused when the project already holds one under this key,
                    // otherwise when an earlier reference of this import has one with the same
                    // name; only then is a new one made, so records of one journal share one
                    // periodical.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle || _reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
                    {
                        if (Project.Periodicals.ContainsKey(text))
                        {
                            _reference.Periodical = Project.Periodicals[text];
                        }
                        else
                        {
                            foreach (var importedReference in References)
                            {
                                if (importedReference.Periodical == null)
                                    continue;

                                if (importedReference.Periodical.Name == text)
                                {
                                    _reference.Periodical = importedReference.Periodical;
                                    break;
                                }
                            }
                            if (_reference.Periodical == null)
                                _reference.Periodical = new Periodical(Project, text);
                        }
                    }
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis)
                        _reference.SpecificField1 = text;
                    else
                        _reference.Subtitle = text;

                    break;

                case 7: //Volume
                    _reference.Volume = text;
                    break;

                case 8: // Issue
                    _reference.Number = text;
                    break;

                case 9: // Number of volumes
                    _reference.NumberOfVolumes = text;
                    break;

                case 10: // Secondary Author
                    _reference.Editors.AddRange(PersonTextParser.ParseJoinedPersonNames(text, ";", Project));
                    break;

                case 11: //PlaceOfPublication
                    // Comma-separated places become ';'-separated.
                    _reference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(text);
                    break;

                case 12: //Publisher
                    _reference.Publishers.AddRange(PublisherTextParser.Parse(text, ";", Project));
                    break;

                case 13: // Subsidiary Author
                    _reference.OthersInvolved.AddRange(PersonTextParser.ParseJoinedPersonNames(text, ";", Project));
                    break;

                case 14: //Edition
                    _reference.Edition = text;
                    break;

                case 15: //Keywords
                    _reference.Keywords.AddRange(KeywordTextParser.Parse(text, ";", Project));
                    break;

                case 16: // TypeOfWork
                    // Appended to Notes under a heading, starting a new block when Notes already
                    // has text.
                    if (string.IsNullOrEmpty(_reference.Notes))
                        _reference.Notes = $"Type of Work :\r\n{text}\r\n";
                    else
                        _reference.Notes = _reference.Notes + $"\r\nType of Work :\r\n{text}\r\n";
                    break;

                case 17: //Date
                    // Tried in the order Date, Year, Date2; a type with none of these core fields
                    // loses the value.
                    if (_reference.HasCoreField(ReferenceTypeCoreFieldId.Date))
                        _reference.Date = text;
                    else if (_reference.HasCoreField(ReferenceTypeCoreFieldId.Year))
                        _reference.Year = text;
                    else if (_reference.HasCoreField(ReferenceTypeCoreFieldId.Date2))
                        _reference.Date2 = text;
                    break;

                case 18: //Abstract
                    _reference.Abstract.Text = text;
                    break;

                case 19: // Label
                    if (string.IsNullOrEmpty(_reference.Notes))
                        _reference.Notes = $"Label :\r\n{text}\r\n";
                    else
                        _reference.Notes = _reference.Notes + $"\r\nLabel :\r\n{text}\r\n";
                    break;

                case 20: //URL
                    _reference.OnlineAddress = text;
                    break;

                case 21: // Tertiary Title
                    // Leading and trailing '.', ';' and ',' are removed; if nothing remains no
                    // series title is created.
                    text = text.Trim('.', ';', ',');
                    if (string.IsNullOrEmpty(text))
                        return;
                    _reference.SeriesTitle = new SeriesTitle(Project, text);
                    break;

                case 22: // Tertiary Author
                    _reference.Collaborators.AddRange(PersonTextParser.ParseJoinedPersonNames(text, ";", Project));
                    break;

                case 23: //Notes
                    // Splits the notes on the separator "&%&" and appends each part followed by
                    // "\n\r". Trace: "a&%&b" finds the separator at index 1, caches "a", keeps
                    // "b", and Notes gains "a\n\rb\n\r". The loop only runs while i < length - 3,
                    // so a separator in the last three characters stays in the text.
                    var stringCache = new ArrayList();

                    string tempText = string.Empty;

                    for (int i = 0; i < text.Length - 3; i++)
                    {
                        if (text[i].ToString() == "&")
                        {
                            if (text[i + 1].ToString() == "%")
                            {
                                if (text[i + 2].ToString() == "&")
                                {
                                    tempText = text.Substring(0, text.IndexOf("&%&"));
                                    // Resets the index to 0 before the loop's increment, since the
                                    // text now starts after the removed separator.
                                    i = i - text.IndexOf("&%&");
                                    text = text.Remove(0, text.IndexOf("&%&") + 3);
                                    stringCache.Add(tempText);
                                }
                            }
                        }
                    }
                    stringCache.Add(text);
                    for (int i = 0; i < stringCache.Count; i++)
                    {
                        _reference.Notes = _reference.Notes + stringCache[i] + "\n\r";
                    }

                    break;

                case 24: //ISBN
                    // Explicit conversion to the Isbn type.
                    _reference.Isbn = (Isbn)text;
                    break;

                case 25: //Custom1
                    _reference.SpecificField1 = text;
                    break;

                case 26: //Custom2
                    _reference.SpecificField2 = text;
                    break;

                case 27: //Custom3
                    _reference.SpecificField3 = text;
                    break;

                case 28: //Custom4
                    _reference.SpecificField4 = text;
                    break;
                case 33: // Custom5
                    _reference.SpecificField5 = text;
                    break;

                case 34: //Custom6
                    _reference.SpecificField6 = text;
                    break;

                case 29: // AlternativeTitle
                    _reference.UniformTitle = text;
                    break;

                case 30: // AccessionNumber
                    break;

                case 31: // CallNumber
                    // A call number becomes a library location without a named library.
                    var location = new Location(_reference, LocationType.Library);
                    location.CallNumber = text;
                    _reference.Locations.Add(location);
                    break;

                case 32: // ShortTitle
                    _reference.ShortTitle = text;
                    // Marked as set by hand through UpdateType.Manual.
                    _reference.ShortTitleUpdateType = UpdateType.Manual;
                    break;

                case 35: //Section
                    if (string.IsNullOrEmpty(_reference.Notes))
                        _reference.Notes = $"Section :\r\n{text}\r\n";
                    else
                        _reference.Notes = _reference.Notes + $"\r\nSection :\r\n{text}\r\n";
                    break;

                case 36: //Original Publication
                    _reference.OriginalPublication = text;
                    break;

                case 37: //Reprint Edition
                    if (string.IsNullOrEmpty(_reference.Notes))
                        _reference.Notes = $"ReprintEdition :\r\n{text}\r\n";
                    else
                        _reference.Notes = _reference.Notes + $"\r\nReprintEdition :\r\n{text}\r\n";
                    break;

                case 38: // ReviewedItem
                    _reference.TextLinks = text;
                    break;

                case 39:    // Custom7
                    // Field 39 is stored in CustomField1.
                    _reference.CustomField1 = text;
                    break;

                case 40: // URL
                    // Field 40 becomes the cover when its extension is an image type, otherwise an
                    // electronic-address location.
                    if (IsImage(text))
                    {
                        _reference.CoverPath = new LinkedResource(text, _attachmentAction);
                    }
                    else
                    {
                        _reference.Locations.Add(LocationType.ElectronicAddress, text);
                    }
                    break;
                case 41: // Caption / File Descriptions
                    if (string.IsNullOrEmpty(_reference.Notes))
                        _reference.Notes = "Caption :\r\n" + text + "\r\n";
                    else
                        _reference.Notes = _reference.Notes + "\r\nCaption :\r\n" + text + "\r\n";
                    break;
                default: // Not needed
                    break;
            }
        }

        /// <summary>
        /// Decides whether the bytes after a field start a new reference. i points just before the
        /// text, the first length is the text length and the second the slot length. If five bytes
        /// beyond the text read non-zero, 0, non-zero, 0, 1, the answer is no. Otherwise the slot
        /// minus text difference decides: 6 for even text or 7 for padded odd text means the same
        /// reference continues. Text 20 with slot 26 gives false; text 21 with slot 28 gives false;
        /// text 20 with slot 30 gives true.
        /// </summary>
        private bool CheckNewReference(int i, int specificFieldLength, int nextSpecificFieldLength, bool dummyLetter)
        {
            // The pattern test runs only when those five bytes lie inside the stream.
            if ((i + specificFieldLength + 12) < _stream.Length)
            {
                int tempint = specificFieldLength;

                // An odd text length has a padding byte, which shifts the pattern one byte
                // further.
                if (dummyLetter)
                    tempint = tempint + 1;
                
                string test1 = _stream[i + tempint + 8].ToString();
                string test2 = _stream[i + tempint + 9].ToString();
                string test3 = _stream[i + tempint + 10].ToString();
                string test4 = _stream[i + tempint + 11].ToString();
                string test5 = _stream[i + tempint + 12].ToString();

                if ((test1 != "0") && (test2 == "0") && (test3 != "0") && (test4 == "0") && (test5 == "1"))
                {
                    return false;
                }
            }

            if (dummyLetter)
            {
                if (nextSpecificFieldLength - specificFieldLength == 7)
                {
                    return false;
                }
                return true;
            }

            if (nextSpecificFieldLength - specificFieldLength == 6)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns a name for a numeric field id given as a decimal string, or "" when the id is
        /// unknown. SearchReferences only tests whether the result is empty; callers pass the
        /// string of a single byte, so from them only ids 0 to 41 can match.
        /// </summary>
        private string GetSpecificFieldName(string x)
        {
            switch (x)
            {
                case "0":
                    return "TextSpecificField";
                case "1":
                    return "ReferenceType";
                case "2":
                    return "Author";
                case "3":
                    return "Year";
                case "4":
                    return "Title";
                case "5":
                    return "Pages";
                case "6":
                    return "SecondaryTitle";
                case "7":
                    return "Volume";
                case "8":
                    return "Issue";
                case "9":
                    return "NumberOfVolumes";
                case "10":
                    return "SecondaryAuthor";
                case "11":
                    return "PlacePublished";
                case "12":
                    return "Publisher";
                case "13":
                    return "SubsidairyAuthor";
                case "14":
                    return "Edition";
                case "15":
                    return "Keywords";
                case "16":
                    return "TypeOfWork";
                case "17":
                    return "Date";
                case "18":
                    return "Abstract";
                case "19":
                    return "Label";
                case "20":
                    return "URL";
                case "21":
                    return "TertiaryTitle";
                case "22":
                    return "TertiaryAuthor";
                case "23":
                    return "Notes";
                case "24":
                    return "ISBN";
                case "25":
                    return "Custom1";
                case "26":
                    return "Custom2";
                case "27":
                    return "Custom3";
                case "28":
                    return "Custom4";
                case "29":
                    return "AlternativeTitle";
                case "30":
                    return "AccessionNumber";
                case "31":
                    return "CallNumber";
                case "32":
                    return "ShortTitle";
                case "33":
                    return "Custom5";
                case "34":
                    return "Custom6";
                case "35":
                    return "Section";
                case "36":
                    return "OriginalPublication";
                case "37":
                    return "ReprintedEdition";
                case "38":
                    return "ReviewedItem";
                case "39":
                    return "AuthorAdress";
                case "40":
                    return "Image";
                case "41":
                    return "Caption";
                case "16384":
                    return "Citation";
                case "16385":
                    return "BibliographyNumber";
                case "16386":
                    return "RecordNumber";
                case "20481":
                    return "FirstAuthor";
                case "20482":
                    return "NumberOfAuthors";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Starts a new reference at i, the byte before its length pair: decides its type from
        /// nearby bytes, creates it, queues it in _tempReferences unless its table entry is "Fake"
        /// or the chunk is already bad, and reads its fields through AddReferenceSpecificFields,
        /// which calls back here for the next reference.
        /// </summary>
        private void GetReferences(int i)
        {
            ReferenceType type = null;
            bool isDummyLetter = false;
            bool referenceToAdd = true;

            // Counts down through _referenceNumbers, so the first reference parsed in a chunk is
            // checked against the last table entry.
            if (_referenceCounter != 0 && (_referenceNumbers[_referenceCounter - 1].ToString() == "Fake"))
            {
                referenceToAdd = false;
            }

            _referenceCounter--;
            i++;
            // Two big-endian lengths follow: the slot length at i and i+1, the text length at i+2
            // and i+3.
            byte tempvalue = _stream[i];
            int tempvalue2 = _stream[i + 1];
            int specificFeldLength = tempvalue * 256 + tempvalue2;
            byte tempvalue33 = _stream[i + 2];
            tempvalue2 = _stream[i + 3];
            int nextSpecificFeldLength = tempvalue33 * 256 + tempvalue2;

            bool findNewReferenceType = false;

            // An odd text length implies a padding byte, as in AddReferenceSpecificFields.
            if (nextSpecificFeldLength % 2 != 0)
            {
                isDummyLetter = true;
            }

            // A zero byte right after the lengths: if no new reference begins here the record is a
            // journal article and i moves back one; otherwise the type byte is the one before i
            // and i moves forward one.
            if (Convert.ToInt16(_stream[i + 4]) == 0)
            {
                if (!CheckNewReference(i + 3, nextSpecificFeldLength, specificFeldLength, isDummyLetter))
                {
                    type = ReferenceType.JournalArticle;
                    i--;
                    findNewReferenceType = true;
                }
                else
                {
                    type = GetReferenceTypeEN37(_stream[i - 1].ToString());
                    i++;
                    findNewReferenceType = true;
                }
            }

            // Otherwise a new reference reads its type from two bytes before i.
            if ((CheckNewReference(i + 3, nextSpecificFeldLength, specificFeldLength, isDummyLetter)) && !findNewReferenceType)
            {
                type = GetReferenceTypeEN37(_stream[i - 2].ToString());
                findNewReferenceType = true;

            }

            // No new reference detected: the same type byte is used, but i moves back one before
            // the fields are read.
            if (!findNewReferenceType)
            {
                type = GetReferenceTypeEN37(_stream[i - 2].ToString());
                i--;
            }

            if (!_isLastReference)
            {
                // After the decrement a counter of 0 still creates a reference, so a chunk of 3
                // creates references at counts 2, 1 and 0 and none at -1.
                if (_referenceCounter >= 0)
                {
                    _bibNumber++;

                    _reference = new Reference(Project, type);

                    // A reference is kept only while the chunk is clean and its entry is not a
                    // duplicate; its fields are read either way so the cursor stays aligned.
                    if (_referenceOK && referenceToAdd) //for referenceCopy and problems with specificFields
                    {
                        _tempReferences.Add(_reference);
                    }

                    AddReferenceSpecificFields(i);
                }
            }

            // A negative remaining length marks the end of the chunk.
            if (_referencesLength < 0)
            {
                _isLastReference = true;
            }
        }

        /// <summary>
        /// Maps the type byte, given as a decimal string, to a target type; several listed values
        /// and every unlisted one, such as "14" or "23", give Unknown.
        /// </summary>
        private ReferenceType GetReferenceTypeEN37(string x)
        {
            switch (x)
            {
                case "0":
                    return ReferenceType.JournalArticle;
                case "1":
                    return ReferenceType.Book;
                case "2":
                    return ReferenceType.Thesis;
                case "3":
                    return ReferenceType.ConferenceProceedings;
                case "4":
                    return ReferenceType.PersonalCommunication;
                case "5":
                    return ReferenceType.NewspaperArticle;
                case "6":
                    return ReferenceType.ComputerProgram;
                case "7":
                    return ReferenceType.Contribution;
                case "8":
                    return ReferenceType.NewspaperArticle;
                case "9":
                    return ReferenceType.BookEdited;
                case "10":
                    return ReferenceType.Unknown;
                case "11":
                    return ReferenceType.Map;
                case "12":
                    return ReferenceType.AudioOrVideoDocument;
                case "13":
                    return ReferenceType.Unknown;
                case "15":
                    return ReferenceType.Patent;
                case "16":
                    return ReferenceType.InternetDocument;
                case "17":
                    return ReferenceType.Unknown;
                case "18":
                    return ReferenceType.Unknown;
                case "19":
                    return ReferenceType.Unknown;
                case "20":
                    return ReferenceType.Manuscript;
                case "21":
                    return ReferenceType.Movie;
                case "22":
                    return ReferenceType.StatuteOrRegulation;
                case "25":
                    return ReferenceType.Unknown;
                case "26":
                    return ReferenceType.Unknown;
                case "27":
                    return ReferenceType.Unknown;
                default: return ReferenceType.Unknown;
            }
        }

        /// <summary>
        /// AddReferenceNumbers must fill the outstanding list before SearchReferences can match
        /// anything.
        /// </summary>
        private void ImportEN37()
        {
            AddReferenceNumbers();
            SearchReferences();
        }

        /// <summary>
        /// Final step for every record outside the oldest layout: tidies the parent, merges
        /// duplicates, adjusts type-specific fields, assigns groups and adds the record and its
        /// parent to References.
        /// </summary>
        private void AddReference(Reference reference, int referenceNumber)
        {
            // A parent created on demand by AddFieldValue but never filled is dropped;
            // ValidateParentReference returns false when only creation data differs from a blank
            // reference.
            if (reference.ParentReference != null && !ValidateParentReference(reference.ParentReference))
                reference.ParentReference = null;

            // Runs before the record is added so a duplicate parent can be swapped for one already
            // registered.
            CheckChildParentRelationship(reference);

            // If BookEdited in EndNote, only editors but no authors
            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited)
            {
                // Authors are copied to editors and then cleared, so each name appears only once.
                reference.Editors.AddRange(reference.Authors);
                reference.Authors.Clear();
            }

            // We combine manuscript and unpublished

            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Manuscript && !string.IsNullOrEmpty(reference.OnlineAddress))
            {
                // A manuscript's online address turns into an electronic-address location and is
                // cleared.
                string url = reference.OnlineAddress;
                reference.OnlineAddress = string.Empty;
                reference.Locations.Add(LocationType.ElectronicAddress, url);
            }

            // && binds tighter than ||, so EndNoteX1 always enters and EndNoteX2OrHigher only when
            // groups were read. Every caller passes _reference as reference, so adding to
            // _reference.Groups updates the record being added.
            if ((_endNoteVersion == EndNoteVersion.EndNoteX1) || _endNoteVersion == EndNoteVersion.EndNoteX2OrHigher && _endNoteGroups.Count > 0)
            {
                foreach (var set in _endNoteGroups)
                {
                    // A record joins each group whose list holds its number; the groups come from
                    // PrepareGroupStream.
                    if (set.ReferenceNumbers.Contains(referenceNumber))
                    {
                        _reference.Groups.Add(set.Group);
                    }
                }
            }

            // A year on a type without a Year core field moves into an empty Date, or else an
            // empty Date2: Year "1999" with an empty Date gives Date "1999" and an empty Year. If
            // the target is already filled, Year stays.
            if (!string.IsNullOrEmpty(reference.Year) && !reference.HasCoreField(ReferenceTypeCoreFieldId.Year))
            {
                if (reference.HasCoreField(ReferenceTypeCoreFieldId.Date) && reference.Date.Length == 0)
                {
                    reference.Date = reference.Year;
                    reference.Year = string.Empty;
                }

                else if (reference.HasCoreField(ReferenceTypeCoreFieldId.Date2) && reference.Date2.Length == 0)
                {
                    reference.Date2 = reference.Year;
                    reference.Year = string.Empty;
                }
            }

            // The parent is marked too, since it may be added below.
            reference.SourceOfBibliographicInformation = "EndNote";

            if (reference.ParentReference != null)
                reference.ParentReference.SourceOfBibliographicInformation = "EndNote";

            References.Add(reference);

            // Contains stops a parent shared by several children from being added twice.
            if (reference.ParentReference != null && !References.Contains(reference.ParentReference))
            {
                References.Add(reference.ParentReference);
            }
        }

        /// <summary>
        /// Replaces text with formatted output when the record's "Format" data holds runs for
        /// fieldType. Runs are written in order into a new Aspose.Words document with their bold,
        /// italic, underline and sub/superscript settings, then the document becomes tagged text
        /// for titles or RTF for other fields. Example: "H2O" with runs starting at 0, 1 and 2, the
        /// middle one subscript, yields "H", a subscript "2" and "O". Returns true once any run was
        /// written.
        /// </summary>
        private bool ApplyFieldsFormat(ref string text, ImportFieldType fieldType)
        {
            bool hasFormatting = false;
            foreach (FieldFormatInfo fieldFormatInfo in _formatInfoList)
            {
                // Only entries for this field that hold at least one run apply.
                if (fieldFormatInfo.Formattings.Count > 0 && fieldFormatInfo.Field == fieldType)
                {
                    // If we are in here the fieldType is totally or partly formatted
                    // We can assume that the content of the field starts either at 0 or at the first formatted part
                    if (fieldFormatInfo.Formattings[0].StartIndex != 0)
                        return false;
                    
                    Aspose.Words.Document outputDocument = new Aspose.Words.Document();
                    DocumentBuilder outputBuilder = new DocumentBuilder(outputDocument);

                    // Reset default font name and size for all fields since they are not set by EndNote
                    outputBuilder.Font.Name = Environment.DefaultFont.Name;
                    outputBuilder.Font.Size = Environment.DefaultFont.Size;
                    
                    foreach (FormatInfo formatinfo in fieldFormatInfo.Formattings)
                    {
                        int startIndex = formatinfo.StartIndex;
                        int endIndex = formatinfo.EndIndex;
                        // The last run has EndIndex 0 and reaches to the end of the text.
                        if (endIndex == 0)
                            endIndex = text.Length;
                        
                        // A run ending past the text stops the loop; the text is still replaced by
                        // the document built from the runs written before it.
                        if (endIndex > text.Length)
                            break;
                        string formattedPart = text.Substring(startIndex, endIndex - startIndex);
                        outputBuilder.Bold = (formatinfo.Style & FontStyle.Bold) == FontStyle.Bold;
                        outputBuilder.Italic = (formatinfo.Style & FontStyle.Italic) == FontStyle.Italic;
                        outputBuilder.Underline = (formatinfo.Style & FontStyle.Underline) == FontStyle.Underline ? Underline.Single : Underline.None;
                        outputBuilder.Font.Subscript = formatinfo.Subscript;
                        outputBuilder.Font.Superscript = formatinfo.Superscript;
                        outputBuilder.Write(formattedPart);
                        hasFormatting = true;
                    }

                    // Titles become tagged text for TitleTagged; abstracts become RTF for TextRtf.
                    if (fieldType == ImportFieldType.Title)
                        text = TaggedTextUtility.ToTaggedText(outputDocument, new TaggedTextConversionSettings());
                    else
                        text = RtfUtility.DocumentToRtf(outputDocument, null);
                }
            }
            return hasFormatting;
        }

        /// <summary>
        /// Reads the values for the current record's field names, in list order, from _fileArray.
        /// Each value has a three-byte little-endian length followed by its bytes: 0x0C 0x00 0x00
        /// means 12 bytes after the header. Names starting with "None" are skipped but their bytes
        /// are still passed over. An exception is tracked and the record keeps the fields read so
        /// far.
        /// </summary>
        private void AddFields(ArrayList fieldTypes)
        {
            int specificFieldLenght = 0;
            int replaceCount = fieldTypes.Count;
            string readText = string.Empty;

            try
            {

                for (int i = 0; i < replaceCount; i++)
                {
                    specificFieldLenght = _fileArray[_position] + _fileArray[_position + 1] * 256 + _fileArray[_position + 2] * 256 * 256;
                    if (_fileArray.Length > (_position + 4))
                    {
                        // When byte _position+4 is zero and the length is above 1, the length is
                        // taken as byte _position+3 times 256, two more bytes are skipped and the
                        // first pending name is discarded, lowering the count by one.
                        if (_fileArray[_position + 4] == 0)
                        {
                            if (specificFieldLenght > 1)
                            {
                                specificFieldLenght = _fileArray[_position + 3] * 256;
                                _position = _position + 2;
                                fieldTypes.RemoveAt(0);
                                replaceCount--;
                            }
                        }
                    }
                    _position = _position + 3;
                    if (!fieldTypes[0].ToString().StartsWith("None"))
                    {
                        // The text is decoded with _encoding and routed by name through
                        // AddFieldValue.
                        readText = EncodeBytes(_position, specificFieldLenght);
                        AddFieldValue(fieldTypes[0].ToString(), readText);
                    }
                    _position = _position + specificFieldLenght;
                    fieldTypes.RemoveAt(0);
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Continue, properties: new (string, object)[]
                {
                    ("Description", "Error when calling AddFields with the following exception."),
                    ("ReferenceTitle", _reference.Title)
                });
            }
        }

        /// <summary>
        /// Routes one named source field into _reference. Names come from the EndNotePart enums
        /// (through GetFieldTypes or the XML and SQLite mappings) and from special names such as
        /// "Format", "Image", "LinkToPdf" and "RecordNumber". Most cases branch on
        /// _endNoteReferenceType; several create ParentReference on demand, an edited book for book
        /// sections or proceedings for conference papers, which AddReference later keeps or drops.
        /// </summary>
        private void AddFieldValue(string specificFieldName, string text)
        {
            // Blank or whitespace-only values change nothing.
            if (String.IsNullOrEmpty(text.Trim()))
                return;
            if (specificFieldName == "None")
                return;

            switch (specificFieldName)
            {
                case "Abstract":
                    // Formatting applies only if the record's "Format" field was handled before
                    // its abstract.
                    if (ApplyFieldsFormat(ref text, ImportFieldType.Abstract))
                    {
                        _reference.Abstract.TextRtf = text;
                    }
                    else
                    {
                        _reference.Abstract.Text = text;
                    }
                    break;

                case "AccessDate":
                    _reference.AccessDate = text;
                    break;

                case "Authors":
                    // Names with an editor marker lose edge punctuation and go to editors when the
                    // record has a parent, otherwise to authors.
                    if (_importFieldEditorRegex.IsMatch(text))
                    {
                        text = _importFieldAllFieldsCleanupRegex.Replace(text, string.Empty);
                        if (_reference.ParentReference != null)
                            AddPersons(_reference.Editors, text);
                        else
                            AddPersons(_reference.Authors, text);
                    }
                    else
                    {
                        // Standard-type records list organizations here; every other type,
                        // proceedings included, takes them as authors.
                        if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                            AddPersons(_reference.Authors, text);
                        else if (_endNoteReferenceType == EndNoteReferenceType.Standard)
                            AddPersons(_reference.Organizations, text);
                        else
                            AddPersons(_reference.Authors, text);
                    }

                    break;

                case "AlternateTitle":
                    // For a journal article that already has a periodical, the alternate title is
                    // its standard abbreviation; otherwise it is the parallel title.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle && _reference.Periodical != null)
                        _reference.Periodical.StandardAbbreviation = text;
                    else
                        _reference.ParallelTitle = text;
                    break;

                case "AuthorAddress":
                    _reference.Affiliation = text.Trim();
                    break;

                case "CallNumber":
                    var location = new Location(_reference, LocationType.Library);
                    location.CallNumber = text;
                    _reference.Locations.Add(location);
                    break;

                case "Collaborators":
                    // Collaborators go to others involved for datasets, organizations for
                    // proceedings, the parent's collaborators for book sections and the record's
                    // own collaborators otherwise.
                    if (_endNoteReferenceType == EndNoteReferenceType.Dataset)
                        AddPersons(_reference.OthersInvolved, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        AddPersons(_reference.Organizations, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        AddPersons(_reference.ParentReference.Collaborators, text);
                    }
                    else
                        AddPersons(_reference.Collaborators, text);

                    break;

                case "Date":
                    // A journal article keeps a year already set; the date only fills an empty
                    // one.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle)
                    {
                        if (string.IsNullOrEmpty(_reference.Year))
                            _reference.Year = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.NewspaperArticle)
                        _reference.Year = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.SpecificField4 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        _reference.ParentReference.SpecificField4 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast)
                        _reference.Date2 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.OnlineMultimedia || _endNoteReferenceType == EndNoteReferenceType.OnlineDatabase)
                        _reference.AccessDate = text;
                    else
                        _reference.Date = text;
                    break;

                case "Edition":
                    if (_endNoteReferenceType == EndNoteReferenceType.PersonalCommunication)
                    {
                        // A personal communication's edition becomes a summary quotation with an
                        // automatic core statement.
                        var quotation = _reference.Quotations.Add(new KnowledgeItem(_reference, KnowledgeItemType.Text));
                        quotation.QuotationType = QuotationType.Summary;
                        quotation.Text = text;
                        quotation.CoreStatement = quotation.BuildAutoCoreStatement();
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                    {
                        _reference.Volume = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ComputerProgram)
                    {
                        _reference.SpecificField4 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                    {
                        _reference.Edition = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.JournalArticle)
                    {
                        _reference.Date2 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Manuscript)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.OnlineDatabase)
                    {
                        _reference.Date = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                    {
                        _reference.Notes = _reference.Notes + $"\r\nRequirements:\r\n{text}";
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Hearing)
                    {
                        _reference.Notes = _reference.Notes + $"\r\nSession:\r\n{text}";
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.Edition = text;
                    }
                    else
                    {
                        _reference.Edition = text;
                    }
                break;

                case "Editors":
                    // Report, book and audiovisual editors are series editors; an empty
                    // SeriesTitle is created first when missing.
                    if (_endNoteReferenceType == EndNoteReferenceType.Report || _endNoteReferenceType == EndNoteReferenceType.Book || _endNoteReferenceType == EndNoteReferenceType.AudiovisualMaterial)
                    {
                        if (_reference.SeriesTitle == null)
                            _reference.SeriesTitle = new SeriesTitle(Project);
                        AddPersons(_reference.SeriesTitle.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                    {
                        AddPersons(_reference.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.PersonalCommunication)
                    {
                        AddPersons(_reference.Collaborators, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                    {
                        // Information already in Title
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ComputerProgram)
                    {
                        AddPersons(_reference.OthersInvolved, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        AddPersons(_reference.ParentReference.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.EditedBook || _endNoteReferenceType == EndNoteReferenceType.OnlineMultimedia || _endNoteReferenceType == EndNoteReferenceType.ClassicalWork)
                    {
                        // For these types a missing series is created with the editor text as its
                        // title, then the same text is parsed into its editors.
                        if (_reference.SeriesTitle == null)
                            _reference.SeriesTitle = new SeriesTitle(Project, text);
                        AddPersons(_reference.SeriesTitle.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Equation)
                    {
                        _reference.Subtitle = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.GovernmentDocument)
                    {
                        AddPersons(_reference.Organizations, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Pamphlet)
                    {
                        AddPersons(_reference.Organizations, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Figure)
                    {
                        _reference.Subtitle = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Generic)
                    {
                        AddPersons(_reference.OthersInvolved, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        AddPersons(_reference.ParentReference.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ChartOrTable)
                    {
                        _reference.Subtitle = text;
                    }
                    else
                    {
                        AddPersons(_reference.Editors, text);
                    }
                    break;

                case "ElectronicResourceNumber":
                    // Drops every lazily matched run of text up to and including "[pii]" plus a
                    // CR: "X1 [pii]\r10.1000/182" becomes "10.1000/182", which is stored as the
                    // DOI.
                    text = Regex.Replace(text, ".+?\\[pii\\]\r", string.Empty);
                    _reference.Doi = text;
                    break;

                case "Image":
                    try
                    {
                        // Images are looked up under "<name>.data/", placed in the import file's
                        // folder when a file name is known; image extensions become the cover,
                        // other files an attached location.
                        var dataFolder = _databaseName + @".data";
                        if (!string.IsNullOrEmpty(_fileImportProperty.FileName))
                            dataFolder = System.IO.Path.Combine(new FileInfo(_fileImportProperty.FileName).Directory.FullName, dataFolder);
                        var imagePath = dataFolder + @"/" + text;
                        
                        if (IsImage(imagePath))
                            _reference.CoverPath = new LinkedResource(imagePath, _attachmentAction, AttachmentNaming.Auto);
                        else
                            _reference.Locations.Add(imagePath, _attachmentAction, AttachmentNaming.Auto);
                    }
                    catch (Exception ex)
                    {
                        Telemetry.TrackException(ex);
                    }
                    break;

                case "Format":
                    // Indexes for formatting: 4 = _title; 18 = _abstract
                    try
                    {
                        // Parses the formatting XML: each <field> of a supported id gives a
                        // FieldFormatInfo, each <run> a FormatInfo whose start also closes the
                        // previous run. Example: runs at start 0 without face and at start 5 with
                        // face "italic" give a regular run 0-5 and an italic run from 5 to the
                        // end.
                        using (var reader = new System.IO.StringReader(text))
                        {
                            using (var xml = XmlReader.Create(reader))
                            {
                                while (xml.ReadToFollowing("field"))
                                {
                                    string attribute = xml.GetAttribute("id");
                                    FieldFormatInfo fieldFormatInfo = new FieldFormatInfo();
                                    
                                    if (attribute == "4")
                                        fieldFormatInfo.Field = ImportFieldType.Title;
                                    else if (attribute == "18")
                                        fieldFormatInfo.Field = ImportFieldType.Abstract;
                                    else
                                        continue;

                                    using (XmlReader subReader = xml.ReadSubtree())
                                    {
                                        while (subReader.ReadToFollowing("run"))
                                        {
                                            FormatInfo formatInfo = new FormatInfo();
                                            System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;

                                            // The face is read only when the run has exactly two
                                            // attributes; a run with only a start attribute, or
                                            // with more than two, stays regular.
                                            if (subReader.AttributeCount == 2)
                                            {
                                                string face = subReader.GetAttribute("face");
                                                // A two-attribute run without a face is skipped
                                                // entirely, so the previous run's EndIndex is not
                                                // closed at it.
                                                if (string.IsNullOrEmpty(face))
                                                    continue;
                                                
                                                string[] facesplit = face.Split(new char[] { ' ' });

                                                foreach (var facePart in facesplit)
                                                {
                                                    // Other face words are parsed case-insensitively as
                                                    // FontStyle names, so "bold italic" sets both bits;
                                                    // an unknown word throws and the catch below ends
                                                    // this record's formatting parse.
                                                    if (facePart == "superscript")
                                                        formatInfo.Superscript = true;
                                                    else if (facePart == "subscript")
                                                        formatInfo.Subscript = true;
                                                    else
                                                        style |= (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), facePart, true);
                                                }
                                            }
                                            formatInfo.StartIndex = Convert.ToInt32(subReader.GetAttribute("start"));
                                            formatInfo.Style = style;

                                            if (fieldFormatInfo.Formattings.Count > 0)
                                            {
                                                fieldFormatInfo.Formattings[fieldFormatInfo.Formattings.Count - 1].EndIndex = formatInfo.StartIndex;
                                            }

                                            fieldFormatInfo.Formattings.Add(formatInfo);
                                        }
                                    }
                                    // Added even without runs; ApplyFieldsFormat ignores empty
                                    // entries.
                                    _formatInfoList.Add(fieldFormatInfo);
                                }
                            }
                        }
                    }
                    catch { }
                    break;

                case "ISBN":
                    // A record with a periodical stores this as the periodical's ISSN; otherwise
                    // the type decides between number, volume, ISBN and the parent's ISBN.
                    if (_reference.Periodical != null)
                        _reference.Periodical.Issn = text;
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork || _endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.Number = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.GovernmentDocument)
                        _reference.Volume = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.Isbn = (Isbn)text;
                    else
                    {
                        if (_reference.ParentReference != null)
                            _reference.ParentReference.Isbn = (Isbn)text;
                        else
                            _reference.Isbn = (Isbn)text;
                    }
                    break;

                case "Keywords":
                    // Keywords are split on CR or LF when the text has any, otherwise on ';':
                    // "a\rb" and "a; b" both give two keywords.
                    var separator = "\r|\n";
                    if (!Regex.IsMatch(text, separator))
                        separator = ";";
                    _reference.Keywords.AddRange(KeywordTextParser.Parse(text, separator, Project));
                    break;

                case "Language":
                    _reference.Language = text;
                    break;

                case "LastModificationDate" :
                    // Parsed with the current culture; unparsable dates are ignored.
                    if (DateTime.TryParse(text, out var modifiedOn))
                        _reference.ModifiedOn = modifiedOn.TrimToSecond();
                    break;

                case "LinkToPdf":
                    // Versions at or after EndNoteX2OrHigher in the enum's order resolve each
                    // CR-separated entry to a file; earlier ones store a single path through
                    // ParsePath.
                    if (_endNoteVersion >= EndNoteVersion.EndNoteX2OrHigher)
                    {
                        var fileName = _databaseName + @".data";
                        if (!string.IsNullOrEmpty(_fileImportProperty.FileName))
                            fileName = System.IO.Path.Combine(new FileInfo(_fileImportProperty.FileName).Directory.FullName, fileName);

                        foreach (var item in text.Split(new[] { '\r' }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            try
                            {
                                string filePath;
                                if (item.IndexOf("file://") != -1)
                                {
                                    filePath = new Uri(item).GetLocalPathSafe();
                                }
                                else if (item.IndexOf("internal-pdf:") != -1)
                                {
                                    filePath = System.IO.Path.Combine(fileName, "PDF/" + item.Replace("internal-pdf://", ""));
                                    // Separators become backslashes for a real import file and
                                    // forward slashes for archive entries.
                                    if (!string.IsNullOrEmpty(_fileImportProperty.FileName))
                                        filePath = filePath.Replace("/", "\\");
                                    else
                                        filePath = filePath.Replace("\\", "/");
                                }
                                else
                                {
                                    filePath = item;
                                }
                                
                                // An entry without a file-name part is kept as an electronic
                                // address.
                                if (System.IO.Path.GetFileName(filePath) == string.Empty)
                                {
                                    _reference.Locations.Add(LocationType.ElectronicAddress, filePath);
                                    continue;
                                }
                                
                                // For a file on disk, an existing path becomes an attached
                                // location and a missing one an electronic address.
                                if (!string.IsNullOrEmpty(_fileImportProperty.FileName))
                                {
                                    var uri = new Uri(filePath);
                                    if (uri.IsExistingFile())
                                        _reference.Locations.Add(uri.GetLocalPathSafe(), _attachmentAction, AttachmentNaming.Auto);
                                    else
                                        _reference.Locations.Add(LocationType.ElectronicAddress, filePath);
                                    continue;
                                }
                            
                                // Archive input: the path is attached as it stands.
                                _reference.Locations.Add(filePath, _attachmentAction, AttachmentNaming.Auto);
                            }
                            catch (Exception ex)
                            {
                                ApplicationInsights.Telemetry.TrackException(ex);
                            }
                        }
                        break;
                    }

                    // Earlier versions: ParsePath turns a file URI into a local path or quotes the
                    // text.
                    var path = ParsePath(text);

                    if (string.IsNullOrEmpty(path))
                        break;

                    _reference.Locations.Add(LocationType.ElectronicAddress, path);
                break;

                case "NameOfDatabase":
                    // For journal articles the database name goes to SpecificField1; other types
                    // keep it in Notes.
                    if (_endNoteReferenceType == EndNoteReferenceType.JournalArticle)
                        _reference.SpecificField1 = text.Trim();
                    else
                    {
                        if (string.IsNullOrEmpty(_reference.Notes))
                            _reference.Notes = $"Name of Database: {text}\r\n";
                        else
                            _reference.Notes = _reference.Notes + $"\r\nName of Database: {text}\r\n";
                    }
                    break;

                case "Number":
                    // Number maps by type: the parent's volume for book sections, the parent's
                    // edition for conference papers, Volume for books, classical works, edited
                    // books and serials, and Number for everything not listed.
                    if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if(_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.Volume = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        _reference.ParentReference.Edition = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Book || _endNoteReferenceType == EndNoteReferenceType.ClassicalWork)
                        _reference.Volume = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.EditedBook)
                    {
                        // A missing series is created with the number text as its title before the
                        // number is stored as volume.
                        if (_reference.SeriesTitle == null)
                            _reference.SeriesTitle = new SeriesTitle(Project, text);
                        _reference.Volume = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.SpecificField5 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Serial)
                        _reference.Volume = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.OnlineMultimedia)
                        _reference.PageCount = (PageCount)text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Standard)
                    {
                        // Information already in Custom 2
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                    {
                        _reference.Notes = _reference.Notes + $"\r\nStatus:\r\n{text}";
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Artwork)
                    {
                        _reference.Additions = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Blog)
                    {
                        _reference.AccessDate = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.WebPage)
                    {
                        // When an access date exists, this text is put in front of it with no
                        // separator.
                        if (string.IsNullOrEmpty(_reference.AccessDate))
                            _reference.AccessDate = text;
                        else
                            _reference.AccessDate = text + _reference.AccessDate;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                    {
                        _reference.Number = text;
                    }
                    else
                        _reference.Number = text;

                    break;

                case "NumberOfVolumes":
                    // Grant and magazine values go to Notes, book sections pass the count to their
                    // parent, and all others set NumberOfVolumes.
                    if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                        _reference.Notes = _reference.Notes + $"\r\nAmount Received:\r\n{text}";
                    else if(_endNoteReferenceType == EndNoteReferenceType.MagazineArticle)
                        _reference.Notes = _reference.Notes + $"\r\nFrequency:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.NumberOfVolumes = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.NumberOfVolumes = text;
                    else
                        _reference.NumberOfVolumes = text;
                    break;

                case "OriginalPublication":
                    // Original publication goes to SpecificField6 for patents, to the parent for
                    // book sections, to Additions for audiovisual material and to
                    // OriginalPublication otherwise.
                    if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.SpecificField6 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.OriginalPublication = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.AudiovisualMaterial)
                        _reference.Additions = text;
                    else
                        _reference.OriginalPublication = text;
                    break;

                case "OthersInvolved":
                    // Others involved map to collaborators, series editors, editors or
                    // organizations by type; book sections get a parent with a series created on
                    // demand.
                    if (_endNoteReferenceType == EndNoteReferenceType.Thesis)
                        AddPersons(_reference.Collaborators, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                    {
                        if (_reference.SeriesTitle == null)
                            _reference.SeriesTitle = new SeriesTitle(Project);
                        AddPersons(_reference.SeriesTitle.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast)
                        AddPersons(_reference.Editors, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.Serial)
                    {
                        if (_reference.SeriesTitle == null)
                            _reference.SeriesTitle = new SeriesTitle(Project);
                        AddPersons(_reference.SeriesTitle.Editors, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Blog)
                        AddPersons(_reference.Collaborators, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        if (_reference.ParentReference.SeriesTitle == null)
                            _reference.ParentReference.SeriesTitle = new SeriesTitle(Project);
                        AddPersons(_reference.ParentReference.SeriesTitle.Editors, text);
                    }
                    else
                        AddPersons(_reference.OthersInvolved, text);
                    break;

                case "Pages":
                    // Pages go to a page range when no type-specific branch matched and the type
                    // has that core field, otherwise to a page count.
                    if (_endNoteReferenceType == EndNoteReferenceType.ComputerProgram || _endNoteReferenceType == EndNoteReferenceType.Equation)
                        _reference.Additions = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast)
                        _reference.SpecificField2 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                        _reference.PageCount = (PageCount)text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Figure)
                        _reference.Notes = _reference.Notes + $"\r\nDescription:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.Artwork || _endNoteReferenceType == EndNoteReferenceType.Blog)
                        _reference.TitleSupplement = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ChartOrTable)
                        _reference.Additions = text;
                    else if (_reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange))
                        _reference.PageRange = _reference.PageRange.Update(text);
                    else
                        _reference.PageCount = (PageCount)text;
                    break;

                case "PlaceOfPublication":
                    // Place of publication goes to conference fields, patent or film fields, grant
                    // notes, the parent for book sections, and otherwise to PlaceOfPublication
                    // with commas turned into ';'.
                    if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        _reference.ParentReference.SpecificField1 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.SpecificField1 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.SpecificField4 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast)
                        _reference.SpecificField1 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                        _reference.Notes = _reference.Notes + $"\r\nActivity Location:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(text);
                    }
                    else
                        _reference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(text);
                    break;

                case "Publisher":
                    // Publishers map to fields, persons or organizations by type; book sections
                    // and conference papers pass them to the parent.
                    if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.SpecificField2 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        _reference.ParentReference.Publishers.AddRange(PublisherTextParser.Parse(text, Project));
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.Publishers.AddRange(PublisherTextParser.Parse(text, Project));
                    else if (_endNoteReferenceType == EndNoteReferenceType.Pamphlet)
                        AddPersons(_reference.Editors, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.Statute)
                        _reference.SpecificField1 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                        AddPersons(_reference.Organizations, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.Publishers.AddRange(PublisherTextParser.Parse(text, Project));
                    }
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork)
                        AddPersons( _reference.Organizations, text);
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis)
                    {
                        AddPersons(_reference.Organizations, text);
                    }
                    else
                    {
                        _reference.Publishers.AddRange(PublisherTextParser.Parse(text, Project));
                    }
                    break;

                case "ReviewedItem":
                    _reference.TextLinks = text;
                    break;
                
                case "Rating":
                    // Non-numeric ratings are ignored; the value is divided by 20 with integer
                    // division, so 60 gives 3 and 59 gives 2.
                    if (!int.TryParse(text, out var rating))
                        break;

                    try
                    {
                        _reference.Rating = (short)(rating / 20);
                    }
                    catch
                    {
                        // ignored
                    }
                    break;

                case "SeriesTitle":
                    // Edge '.', ';' and ',' are trimmed first; books and patents ignore the series
                    // title.
                    text = text.Trim('.', ';', ',');
                    if(_endNoteReferenceType == EndNoteReferenceType.Book || _endNoteReferenceType == EndNoteReferenceType.Patent)
                        break;

                    if (_endNoteReferenceType == EndNoteReferenceType.Generic)
                        _reference.TitleSupplement = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Hearing)
                        _reference.Notes = _reference.Notes + $"\r\nLegislative Body:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.Blog)
                        AddPersons(_reference.Organizations, text);
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.SeriesTitle = new SeriesTitle(Project, text);
                    else if(_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.SeriesTitle = new SeriesTitle(Project, text);
                    }
                    else if (!String.IsNullOrEmpty(text))
                    {
                        _reference.SeriesTitle = new SeriesTitle(Project, text);
                    }
                    break;

                case "Subtitle":
                    // Journal and newspaper articles reuse a periodical of the same name from this
                    // import's earlier records, otherwise create one; unlike AddNewSpecificField,
                    // the project's own periodicals are not consulted.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle || _reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
                    {
                        if (text.Length > 0)
                        {
                            foreach (var importedReference in References)
                            {
                                if (importedReference.Periodical == null)
                                    continue;
                                if (importedReference.Periodical.Name == text)
                                {
                                    _reference.Periodical = importedReference.Periodical;
                                    break;
                                }
                            }
                            if (_reference.Periodical == null)
                                _reference.Periodical = new Periodical(Project, text);
                        }
                    }
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis)
                    {
                        // A thesis appends further values to SpecificField1 with a space.
                        if (string.IsNullOrEmpty(_reference.SpecificField1))
                            _reference.SpecificField1 = text;
                        else
                        {
                            _reference.SpecificField1 = _reference.SpecificField1 + " " + text;
                        }
                    }
                    else if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited || _reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Book ||
                        _reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork || _endNoteReferenceType == EndNoteReferenceType.Blog || _endNoteReferenceType == EndNoteReferenceType.ClassicalWork)
                    {
                        _reference.SeriesTitle = new SeriesTitle(Project, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                    {
                        _reference.SpecificField7 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project);
                        _reference.ParentReference.SpecificField7 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Book || _endNoteReferenceType == EndNoteReferenceType.OnlineMultimedia || _endNoteReferenceType == EndNoteReferenceType.AudiovisualMaterial)
                    {
                        _reference.SeriesTitle = new SeriesTitle(Project, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Equation)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast || _endNoteReferenceType == EndNoteReferenceType.Figure)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Hearing)
                    {
                        AddPersons(_reference.Organizations, text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        _reference.ParentReference.Title = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ChartOrTable)
                    {
                        _reference.StorageMedium = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.WebPage)
                    {
                        _reference.SeriesTitle = new SeriesTitle(Project, text);
                    }
                    else
                    {
                        _reference.Subtitle = text;
                    }
                    break;

                case "TranslatedAuthor":
                    AddPersons(_reference.Translators, text);
                    break;

                case "TranslatedTitle":
                    _reference.TranslatedTitle = text;
                    break;

                case "ShortTitle":
                    // The short title becomes a cleaned citation key marked as set by hand.
                    text = ZenlaNia.Citavi.Metadata.ReferencePropertyDescriptor.CitationKey.Clean(text);
                    _reference.CitationKeyUpdateType = UpdateType.Manual;
                    _reference.SetCitationKey(text);
                    break;

                case "Title":
                    // Colons are swapped for control character 0x0E during formatting and restored
                    // afterwards; the swap is one character for one, so run indexes from the
                    // format data still line up.
                    const char colonSubstitute = '\x000E';
                    text = text.Replace(":", colonSubstitute.ToString());
                    var hasFormatting = ApplyFieldsFormat(ref text, ImportFieldType.Title);
                    string title = text.Replace(colonSubstitute.ToString(), ":");
                    // Formatted titles are stored as tagged text, plain ones as Title.
                    if (hasFormatting)
                        _reference.TitleTagged = title;

                    else
                        _reference.Title = title;

                    break;

                case "TypeOfWork":
                    // Work type mostly becomes the title supplement; film, standard, grant and
                    // artwork have their own targets, and any other type notes it under the field
                    // name.
                    if (_reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Thesis || _endNoteReferenceType == EndNoteReferenceType.PersonalCommunication || _endNoteReferenceType == EndNoteReferenceType.EditedBook
                        || _endNoteReferenceType == EndNoteReferenceType.UnpublishedWork)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ComputerProgram)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.FilmOrBroadcast)
                    {
                        _reference.StorageMedium = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Standard)
                    {
                        _reference.SpecificField2 = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                    {
                        _reference.Notes = _reference.Notes + $"\r\nFunding Type:\r\n{text}";
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Artwork)
                    {
                        _reference.Subtitle = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ChartOrTable || _endNoteReferenceType == EndNoteReferenceType.ClassicalWork)
                    {
                        _reference.TitleSupplement = text;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(_reference.Notes))
                            _reference.Notes = $"{specificFieldName}:\r\n{text}\r\n";
                        else
                            _reference.Notes = _reference.Notes + $"\r\n{specificFieldName}:\r\n{text}\r\n";
                    }
                    break;

                case "URL":
                    // Each CR-separated URL loses "[pii]", and a "<Go to ISI>://" prefix is
                    // swapped for a fixed gateway address with the rest as key. PubMed URLs set
                    // PubMedId; other URLs become electronic locations.
                    foreach (var url in text.Split(new[] { '\r' }))
                    {
                        var tempUrl = url.Replace("[pii]", string.Empty);
                        if (tempUrl.StartsWith("<Go to ISI>"))
                        {
                            tempUrl = tempUrl.Replace("<Go to ISI>://", "http://gateway.isiknowledge.com/gateway/Gateway.cgi?GWVersion=2&SrcAuth=ResearchSoft&SrcApp=EndNote&DestLinkType=FullRecord&DestApp=WOS&KeyUT=");
                        }
                        // IsValidUri also accepts relative strings, so most text passes.
                        if (IsValidUri(tempUrl))
                        {
                            if (ReferenceIdentifierSupport.PubMedUrlIdRegex.IsMatch(tempUrl))
                                _reference.PubMedId = ReferenceIdentifierSupport.PubMedUrlIdRegex.Match(tempUrl).Groups["PMID"].Value;
                            else
                                _reference.Locations.Add(LocationType.ElectronicAddress, tempUrl);
                        }
                    }
                    break;

                case "Volume":
                    // Book volumes are ignored; other types send the value to notes, page count,
                    // storage medium, number, access date or Volume.
                    if (_endNoteReferenceType == EndNoteReferenceType.Book)
                        break;

                    if (_endNoteReferenceType == EndNoteReferenceType.Thesis)
                        _reference.Notes = (_reference.Notes + "\r\nDegree:" + text).Trim();
                    else if (_endNoteReferenceType == EndNoteReferenceType.Equation)
                        _reference.PageCount = (PageCount)text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Manuscript)
                        _reference.StorageMedium = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Standard)
                        _reference.Number = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant)
                        _reference.Notes = _reference.Notes + $"\r\nAmount Requested:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.Figure)
                        _reference.PageCount = (PageCount)text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Generic || _endNoteReferenceType == EndNoteReferenceType.Dictionary)
                        _reference.Notes = _reference.Notes + $"\r\nVolume:\r\n{text}";
                    else if (_endNoteReferenceType == EndNoteReferenceType.ChartOrTable)
                        _reference.PageCount = (PageCount)text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.WebPage)
                    {
                        if (string.IsNullOrEmpty(_reference.AccessDate))
                            _reference.AccessDate = text;
                        else
                            _reference.AccessDate = _reference.AccessDate + " " + text;
                    }
                    else 
                        _reference.Volume = text;
                    break;

                case "Year":
                    // Year maps by type: theses, pamphlets, standards and unpublished works use it
                    // as Date only while Date is empty, and conference papers and book sections
                    // give it to a parent.
                    if (_endNoteReferenceType == EndNoteReferenceType.NewspaperArticle)
                        _reference.Year = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.Thesis)
                    {
                        if (string.IsNullOrEmpty(_reference.Date))
                            _reference.Date = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent)
                        _reference.SpecificField3 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings)
                        _reference.SpecificField4 = text;
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project);
                        _reference.ParentReference.Year = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Pamphlet && string.IsNullOrEmpty(_reference.Date))
                    {
                        _reference.Date = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.Standard && string.IsNullOrEmpty(_reference.Date))
                    {
                        _reference.Date = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project);
                        _reference.ParentReference.Year = text;
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.UnpublishedWork && string.IsNullOrEmpty(_reference.Date))
                    {
                        _reference.Date = text;
                    }
                    else
                        _reference.Year = text;
                    break;

                default:

                    // Remaining names, mostly CustomN and Section, first go to fixed targets for
                    // specific type and name pairs.
                    if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper && specificFieldName == "Custom1")
                    {
                        if (_reference.ParentReference == null)
                            _reference.ParentReference = new Reference(Project);
                        _reference.ParentReference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(text);
                    }
                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings && specificFieldName == "Custom1")
                        _reference.PlaceOfPublication = PlaceOfPublicationTextParser.ConvertCommasToSemicolons(text);

                    else if (_endNoteReferenceType == EndNoteReferenceType.ComputerProgram && specificFieldName == "Custom1")
                        _reference.SpecificField3 = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Map && specificFieldName == "Custom1")
                        _reference.TitleSupplement = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Map && specificFieldName == "Custom5")
                        _reference.StorageMedium = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent && specificFieldName == "Custom2")
                        _reference.Date2 = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings && specificFieldName == "Custom2")
                        _reference.Year = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.ConferenceProceedings && specificFieldName == "Custom3")
                        _reference.Title = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Patent && specificFieldName == "Section")
                        _reference.Number = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Pamphlet && specificFieldName == "Section")
                        _reference.PageCount = (PageCount)text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.OnlineMultimedia && String.IsNullOrEmpty(_reference.AccessDate) && specificFieldName == "Custom2")
                        _reference.AccessDate = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Grant && specificFieldName == "Section")
                        _reference.Date2 = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Dataset && specificFieldName == "Section")
                        _reference.Date2 = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.AudiovisualMaterial && specificFieldName == "Custom5")
                        _reference.StorageMedium = text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Artwork && specificFieldName == "Custom3")
                        _reference.PageCount = (PageCount)text;

                    else if (_endNoteReferenceType == EndNoteReferenceType.Blog && specificFieldName == "Section")
                        _reference.Number = text;

                    else if ((_endNoteReferenceType == EndNoteReferenceType.BookSection || _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection) && specificFieldName == "Custom5")
                        _reference.Additions = text;

                    else
                    {
                        // A journal Custom2 of digits only becomes PubMedId and returns, unless
                        // the user mapped Custom2 to Notes. A value starting "PMC" sets PmcId and
                        // still continues to the mapping below.
                        if (_endNoteReferenceType == EndNoteReferenceType.JournalArticle && specificFieldName == "Custom2")
                        {
                            //Custom2 was a PubMedID but I think now it's PMCID
                            if (Regex.IsMatch(text.Trim(), @"^\d+$") && (!_customFieldMapping.TryGetValue(specificFieldName, out var mappedFieldType) || mappedFieldType != ImportFieldType.Notes))
                            {
                                _reference.PubMedId = text;
                                return;
                            }
                            else if (text.StartsWith("PMC"))
                            {
                                _reference.PmcId = text;
                            }
                        }
                        // User-mapped fields go to their chosen target; unmapped ones end as
                        // "Name: value" lines in Notes.
                        if (_customFieldMapping.ContainsKey(specificFieldName))
                        {
                            switch (_customFieldMapping[specificFieldName])
                            {

                                case ImportFieldType.None:
                                    break;

                                case ImportFieldType.PrivateCollectionItemCallNumber:
                                    _reference.Locations.Add(LocationType.PrivateCollection, String.Empty, text);
                                    break;

                                case ImportFieldType.PrivateCollectionItemLocation:
                                    // An absolute URI becomes an electronic address, anything else
                                    // a private-collection location.
                                    if (UriUtility.CreateUri(text).IsAbsoluteUri)
                                    {
                                        _reference.Locations.Add(LocationType.ElectronicAddress, text);
                                    }
                                    else
                                    {
                                        _reference.Locations.Add(LocationType.PrivateCollection, text);
                                    }
                                    break;

                                case ImportFieldType.LocationCallNumber:
                                    // A call number without a library.
                                    _reference.Locations.Add((Library)null, text);
                                    break;

                                case ImportFieldType.LocationLibrary:
                                    _reference.Locations.Add(new Library(Project, text), String.Empty);
                                    break;

                                case ImportFieldType.QuotationText:
                                    // The text becomes a quotation with an automatic core
                                    // statement.
                                    KnowledgeItem ki = new KnowledgeItem(_reference);
                                    ki.Text = text;
                                    ki.CoreStatement = ki.BuildAutoCoreStatement();
                                    _reference.Quotations.Add(ki);
                                    break;

                                default:
                                    // The ImportFieldType name is parsed as a ReferencePropertyId,
                                    // so both enums must share the member name, or Enum.Parse
                                    // throws. A Notes mapping appends under a heading when Notes
                                    // already has text, which for records from CreateReference
                                    // already includes the record id line.
                                    ReferencePropertyId refPropId = (ReferencePropertyId)Enum.Parse(typeof(ReferencePropertyId), _customFieldMapping[specificFieldName].ToString());
                                    if (refPropId == ReferencePropertyId.Notes)
                                    {
                                        string notes = _reference.GetValue(refPropId).ToString();
                                        if (!string.IsNullOrEmpty(notes))
                                            text = notes + "\r\n" +  specificFieldName + ":\r\n" + text + "\r\n";
                                    }
                                    _reference.SetValue(refPropId, text);
                                    break;
                            }
                        }
                        else
                        {
                            // Unlike the mapped Notes case, the value sits on one line as "Name:
                            // value".
                            if (string.IsNullOrEmpty(_reference.Notes))
                                _reference.Notes = $"{specificFieldName}: {text}\r\n";
                            else
                                _reference.Notes = _reference.Notes + $"\r\n{specificFieldName}: {text}\r\n";
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// True for any string Uri.TryCreate accepts as absolute or relative, which covers most
        /// plain text.
        /// </summary>
        private bool IsValidUri(string uriString)
        {
            if (Uri.TryCreate(uriString, UriKind.RelativeOrAbsolute, out Uri _))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Collects continuation data for the record at position. A three-byte big-endian pointer
        /// at position+10..12 gives a start; the scan moves forward from there to the first tag
        /// byte 0x07, 0x09 or 0x0B and copies that block's data. A 0x0B block chains to further
        /// 0x0B blocks through pointers at their offsets 8 to 10 and ends with a 0x07 or 0x09
        /// block. Any index error ends the walk and the bytes gathered so far are returned.
        /// </summary>
        private byte[] AddLinkedReference(byte[] workArray, int position)
        {
            int overNextStart = workArray[position + 10] * 256 * 256 + workArray[position + 11] * 256 + workArray[position + 12];
            int tempLenght;
            var helparray = new ArrayList();
            try
            {
                while (true)
                {
                    if (workArray[overNextStart] == 0x09)
                    {
                        // Length of a 0x09 block: the 16-bit value at +1..2 plus the byte at +3,
                        // so 0x01, 0x10, 0x05 give 256 + 16 + 5 = 277; data starts at +4.
                        tempLenght = workArray[overNextStart + 1] * 256 + workArray[overNextStart + 2] + workArray[overNextStart + 3];
                        for (int i = 0; i < tempLenght; i++)
                        {
                            helparray.Add(workArray[overNextStart + 4 + i]);
                        }
                        break;
                    }

                    if (workArray[overNextStart] == 0x0B)
                    {
                        tempLenght = workArray[overNextStart + 1] * 256 + workArray[overNextStart + 2] + workArray[overNextStart + 3];
                        // A 0x0B block's data starts 11 bytes after its tag.
                        overNextStart = overNextStart + 11;
                        for (int i = 0; i < tempLenght; i++)
                        {
                            helparray.Add(workArray[overNextStart + i]);
                        }
                        // The three bytes just before that data, offsets 8 to 10 of the block,
                        // point to the next block.
                        int tempnextNext= workArray[overNextStart - 3] * 256 * 256 + workArray[overNextStart - 2] * 256 + workArray[overNextStart - 1];
                        if(workArray[tempnextNext]==0x0B)
                        {
                        do
                        {
                            // Each chained 0x0B block adds its data and yields the next pointer;
                            // the walk stops at the first block that is not 0x0B.
                            overNextStart = workArray[tempnextNext + 8] * 256 * 256 + workArray[tempnextNext + 9] * 256 + workArray[tempnextNext + 10];

                            tempLenght = workArray[tempnextNext + 1] * 256 + workArray[tempnextNext + 2] + workArray[tempnextNext + 3];
                            for (int i = 0; i < tempLenght; i++)
                            {
                                helparray.Add(workArray[tempnextNext + 11 + i]);
                            }
                            tempnextNext = overNextStart;
                        } while (workArray[overNextStart] == 0x0B);

                        }

                        if (workArray[tempnextNext] == 0x07)
                        {
                            // A 0x07 block has a plain 16-bit length and data from +3.
                            tempLenght = workArray[tempnextNext + 1] * 256 + workArray[tempnextNext + 2];
                            for (int i = 0; i < tempLenght; i++)
                            {
                                helparray.Add(workArray[tempnextNext + 3 + i]);
                            }
                        }
                        else if (workArray[tempnextNext] == 0x09)
                        {
                            tempLenght = workArray[tempnextNext + 1] * 256 + workArray[tempnextNext + 2] + workArray[tempnextNext + 3];
                            for (int i = 0; i < tempLenght; i++)
                            {
                                helparray.Add(workArray[tempnextNext + 4 + i]);
                            }
                        }

                        break;
                    }

                    if (workArray[overNextStart] == 0x07)
                    {
                        tempLenght = workArray[overNextStart + 1] * 256 + workArray[overNextStart + 2];
                        for (int i = 0; i < tempLenght; i++)
                        {
                            helparray.Add(workArray[overNextStart + 3 + i]);
                        }
                        break;
                    }
                    // Bytes that are not one of the three tags are stepped over.
                    overNextStart++;
                }
            }

            catch { }
            // The ArrayList of boxed bytes is copied into a plain byte array for the caller.
            var helparray2 = new byte[helparray.Count];
            helparray.CopyTo(helparray2);

            return helparray2;
        }

        /// <summary>
        /// Parses CR- or ';'-separated names into persons, skipping blank pieces and a lone ",". A
        /// piece with a comma uses the default parse; one with fewer than three whitespace
        /// characters is read first name then last name, as in "John Smith"; longer ones use the
        /// default parse. A failure on one name is tracked and the rest continue.
        /// </summary>
        private void AddPersons(ReferencePersonCollection persons, string personNameString)
        {

            foreach (var personName in personNameString.Split(new[] { '\r', ';', }))
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(personName)) continue;
                    if (personName == ",") continue;

                    if (personName.IndexOf(",") != -1)
                    {
                        persons.Add(Person.Parse(personName, Project));
                        continue;
                    }

                    if (Regex.Matches(personName, @"\s").Count < 3)
                    {
                        if (_firstnameLastnameParseSettings == null)
                        {
                            _firstnameLastnameParseSettings = new PersonTextParserSettings();
                            _firstnameLastnameParseSettings.Sequence = PersonNameSequence.FirstnameLastname;
                        }

                        var person = Person.Parse(personName, _firstnameLastnameParseSettings, Project);
                        if (person == null) continue;
                        persons.Add(person);
                    }
                    else
                    {
                        var person = Person.Parse(personName, Project);
                        if (person == null) continue;
                        persons.Add(person);
                    }
                }
                catch(Exception ex)
                {
                    Telemetry.TrackException(ex);
                }
            }
        }

        /// <summary>
        /// Same parsing for organization-style collections, with two differences: a lone "," is not
        /// skipped, and one try covers the whole loop, so a failure stops the remaining names.
        /// </summary>
        private void AddPersons(CitaviEntityCollection<Person> persons, string personNameString)
        {
            try
            {
                foreach (var personName in personNameString.Split(new[] { '\r', ';' }))
                {
                    if (!string.IsNullOrWhiteSpace(personName))
                    {
                        if (personName.IndexOf(",") != -1)
                        {
                            persons.Add(Person.Parse(personName, Project));
                            continue;
                        }

                        if (Regex.Matches(personName, @"\s").Count < 3)
                        {
                            if (_firstnameLastnameParseSettings == null)
                            {
                                _firstnameLastnameParseSettings = new PersonTextParserSettings();
                                _firstnameLastnameParseSettings.Sequence = PersonNameSequence.FirstnameLastname;
                            }

                            var person = Person.Parse(personName, _firstnameLastnameParseSettings, Project);
                            if (person != null)
                                persons.Add(person);
                        }
                        else
                        {
                            var person = Person.Parse(personName, Project);
                            if (person != null)
                                persons.Add(person);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Merges duplicate parents through _parentReferenceTable and the keys from
        /// BuildReferenceKeys, ignoring empty keys. A reference whose type allows children is
        /// registered under its keys; when a key already belongs to another reference, that older
        /// one's children move to the new one and the older one leaves References and every key.
        /// For a child, its parent is looked up instead: an already registered parent replaces it,
        /// and other children of the replaced parent follow.
        /// </summary>
        protected void CheckChildParentRelationship(Reference reference)
        {
            if (reference.ReferenceType.AllowedChildren.Count > 0)
            {
                foreach (var key in BuildReferenceKeys(reference))
                {
                    if (String.IsNullOrEmpty(key))
                    {
                        continue;
                    }
                    
                    if (!_parentReferenceTable.ContainsKey(key))
                    {
                        // The first reference with this key becomes its owner.
                        _parentReferenceTable.Add(key, reference);
                    }
                    else
                    {
                        foreach (var importedReference in References)
                        {
                            if (importedReference.ParentReference == (Reference)_parentReferenceTable[key])
                            {
                                importedReference.ParentReference = reference;
                            }
                        }

                        // The older reference leaves References and every key pointing at it, so
                        // the table holds only the newer one.
                        var refToRemove = (Reference)_parentReferenceTable[key];
                        References.Remove(refToRemove);

                        var keysInTable = new List<string>();
                        foreach (string keyInTable in _parentReferenceTable.Keys)
                        {
                            if (_parentReferenceTable[keyInTable] == refToRemove)
                            {
                                keysInTable.Add(keyInTable);
                            }
                        }

                        foreach (var keyInTable in keysInTable)
                        {
                            _parentReferenceTable.Remove(keyInTable);
                        }

                        // Re-added because the loop above also removed this key.
                        _parentReferenceTable.Add(key, reference);
                    }
                }
            }
            else if (reference.ReferenceType.GetAllowedParents().Any() && reference.ParentReference != null)
            {
                foreach (var key in BuildReferenceKeys(reference.ParentReference))
                {
                    if (String.IsNullOrEmpty(key))
                    {
                        continue;
                    }

                    if (_parentReferenceTable.ContainsKey(key))
                    {
                        var refSave = reference.ParentReference;
                        // A different object registered under the key wins; the child and its
                        // siblings switch to it and the duplicate leaves References.
                        if (refSave != _parentReferenceTable[key] as Reference)
                        {
                            reference.ParentReference = _parentReferenceTable[key] as Reference;

                            foreach (var importedReference in References)
                            {
                                if (importedReference.ParentReference == refSave)
                                {
                                    importedReference.ParentReference = reference.ParentReference;
                                }
                            }

                            References.Remove(refSave);
                        }
                    }
                    else
                    {
                        // An unknown parent is registered under this key for later records.
                        _parentReferenceTable.Add(key, reference.ParentReference);
                    }
                }
            }
        }

        /// <summary>
        /// Starts a new _reference for referenceNumber. GetReferenceType sets _endNoteReferenceType
        /// and, on the binary paths, moves _position, so it must run with the cursor at the
        /// record's type data. Conference papers and book sections become contributions with a
        /// fresh parent, proceedings or an edited book. The record id is appended to Notes in every
        /// case, e.g. "EndNoteID 42".
        /// </summary>
        private void CreateReference(int referenceNumber)
        {
            _reference = new Reference(Project, GetReferenceType(referenceNumber));

            if (_endNoteReferenceType == EndNoteReferenceType.ConferencePaper ||
                _endNoteReferenceType == EndNoteReferenceType.BookSection || 
                _endNoteReferenceType == EndNoteReferenceType.ElectronicBookSection)
            {
                switch (_endNoteReferenceType)
                {
                    case EndNoteReferenceType.ConferencePaper:
                        _reference.ReferenceType = ReferenceType.Contribution;
                        _reference.ParentReference = new Reference(Project, ReferenceType.ConferenceProceedings);
                        break;
                    case EndNoteReferenceType.BookSection:
                    case EndNoteReferenceType.ElectronicBookSection:
                        _reference.ReferenceType = ReferenceType.Contribution;
                        _reference.ParentReference = new Reference(Project, ReferenceType.BookEdited);
                        break;
                }
            }
            
            // A mapped RecordNumber is routed now, before the id line; a mapping to Notes is
            // skipped here, and the id line below goes to Notes in every case.
            if (_customFieldMapping.ContainsKey("RecordNumber") && _customFieldMapping["RecordNumber"] != ImportFieldType.Notes)
            {
                AddFieldValue("RecordNumber", referenceNumber.ToString());
            }

            _reference.Notes = _reference.Notes + "EndNoteID " + referenceNumber.ToString();
        }

        /// <summary>
        /// Copies lenght bytes from startPosition in _fileArray and decodes them with _encoding.
        /// Reading past the array end is tracked and rethrown, so the catch in AddFields ends the
        /// record's field reading.
        /// </summary>
        private string EncodeBytes(int startPosition, int lenght)
        {
            try
            {
                var chars = new byte[lenght];
                for (int i = 0; i < lenght; i++)
                {
                    chars.SetValue(_fileArray[startPosition + i], i);
                }
                return _encoding.GetString(chars);
            }
            catch(Exception ex)
            {
                Telemetry.TrackException(ex);
                throw;
            }
        }

        /// <summary>
        /// Turns one field-mask byte into the ordered list of field names it marks. The byte is
        /// subtracted from the enum's Base member, journal articles add 2 in the first part, and
        /// the result is split into bits 128 down to 1, each name inserted at the front, so the
        /// list ends in ascending bit order. Example: a difference of 13 gives bits 8, 4 and 1 and
        /// the list [name1, name4, name8]. A negative difference gives an empty list.
        /// </summary>
        private ArrayList GetFieldTypes(int value, Type specificFieldPart, bool isJournalArticle)
        {
            var list = new ArrayList();

            if (specificFieldPart == typeof(EndNotePart1Fields))
            {
                value = Convert.ToInt16(EndNotePart1Fields.Base) - value;
            }

            else if (specificFieldPart == typeof(EndNotePart2Fields))
            {
                value = Convert.ToInt16(EndNotePart2Fields.Base) - value;
            }

            else if (specificFieldPart == typeof(EndNotePart3Fields))
            {
                value = Convert.ToInt16(EndNotePart3Fields.Base) - value;
            }

            else if (specificFieldPart == typeof(EndNotePart4Fields))
            {
                value = Convert.ToInt16(EndNotePart4Fields.Base) - value;
            }

            else if (specificFieldPart == typeof(EndNotePart5Fields))
            {
                value = Convert.ToInt16(EndNotePart5Fields.Base) - value;
            }

            else if (specificFieldPart == typeof(EndNotePart6Fields))
            {
                value = Convert.ToInt16(EndNotePart6Fields.Base) - value;
            }

            else
            {
                value = Convert.ToInt16(EndNotePart7Fields.Base) - value;
            }


            // Journal articles raise the first part's value by 2 before the bits are read, so 13
            // becomes 15.
            if (isJournalArticle && (specificFieldPart == typeof(EndNotePart1Fields)))
            {
                //Add default fields for Journal Article
                value = value + 2;
            }

            // Enum.GetName gives null when the enum has no member for that bit value.
            if (value >= 128)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 128));
                value = value - 128;
            }

            if (value >= 64)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 64));
                value = value - 64;
            }

            if (value >= 32)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 32));
                value = value - 32;
            }

            if (value >= 16)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 16));
                value = value - 16;
            }

            if (value >= 8)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 8));
                value = value - 8;
            }

            if (value >= 4)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 4));
                value = value - 4;
            }

            if (value >= 2)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 2));
                value = value - 2;
            }

            if (value >= 1)
            {
                list.Insert(0, Enum.GetName(specificFieldPart, 1));
                value = value - 1;
            }
            return list;
        }

        /// <summary>
        /// Moves _position to the next record: scans for the first byte from 0x01 to 0x06, steps
        /// past it and then past a tag-specific header of 2, 3, 3, 4, 12 or 14 bytes. Example: tag
        /// 0x05 at 1000 leaves _position at 1013. Returns false when the end of the array comes
        /// first.
        /// </summary>
        private bool GoToStartPosition()
        {
            _helperByte = 0;

            while (true)
            {
                _helperByte = _fileArray[_position];
                // The byte is read before this check, so _position must still be inside the array
                // on entry.
                if (_position >= _fileArray.Length - 1)
                    return false;

                if (_helperByte == 0x01 || _helperByte == 0x02 || _helperByte == 0x03 || _helperByte == 0x04 || _helperByte == 0x05 || _helperByte == 0x06)
                {
                    _position++;
                    break;
                }
                _position++;
            }

            if (_helperByte == 0x01) { _position = _position + 2; }
            else if (_helperByte == 0x02) { _position = _position + 3; }
            else if (_helperByte == 0x03) { _position = _position + 3; }
            else if (_helperByte == 0x04) { _position = _position + 4; }
            else if (_helperByte == 0x05) { _position = _position + 12; }
            else if (_helperByte == 0x06) { _position = _position + 14; }
            else
            {
                throw new ApplicationException("Start Position falsch!");
            }
            return true;
        }

        /// <summary>
        /// Picks the target type of the current record and sets _endNoteReferenceType. Binary paths
        /// move _position 3 bytes forward and read the type byte; if the byte two further is zero,
        /// the cursor steps back 2 and the type is taken as 0, a journal article. An entry from
        /// refs_ext.myd overrides the source type, while the switch below still uses the byte read.
        /// XML and SQLite paths use the _endNoteReferenceType already set.
        /// </summary>
        private ReferenceType GetReferenceType(int referenceNumber)
        {
            _isJournalArticle = false;
            byte typeValue = 0x01;

            if (_endNoteVersion != EndNoteVersion.EndNoteX93 && _endNoteVersion != EndNoteVersion.EndNoteXML)
            {
                _position += 3;

                typeValue = _fileArray[_position];

                if (_fileArray[_position + 2] == 0x00)
                {
                    _position -= 2;
                    typeValue = 0x00;
                }

                try
                {
                    if (_extendedReferenceTypes.ContainsKey(referenceNumber))
                        _endNoteReferenceType = (EndNoteReferenceType)_extendedReferenceTypes[referenceNumber];
                    else
                        _endNoteReferenceType = (EndNoteReferenceType)typeValue;
                }
                catch
                {
                    _endNoteReferenceType = EndNoteReferenceType.JournalArticle;
                }
            }
            else
                typeValue = (byte)_endNoteReferenceType;

            // Byte values map to target types; several values share a target and unlisted ones
            // fall to Unknown.
            switch (typeValue)
            {
                // Zero also resets the source type and sets _isJournalArticle for GetFieldTypes.
                case 0x00:  //JOURNAL ARTICLE
                    _isJournalArticle = true;
                    _endNoteReferenceType = EndNoteReferenceType.JournalArticle;
                    return ReferenceType.JournalArticle;

                case 0x01: //BOOK
                    return ReferenceType.Book;

                case 0x02: //THESIS
                    return ReferenceType.Thesis;

                case 0x03: //CONFERENCE
                    return ReferenceType.ConferenceProceedings;

                case 0x04: //PERSONAL COMMUNICATION
                    return ReferenceType.PersonalCommunication;

                case 0x05: //NEWSPAPER ARTICLE
                    return ReferenceType.NewspaperArticle;

                case 0x06: //COMPUTER PROGRAM
                    return ReferenceType.ComputerProgram;

                case 0x07: //CONTRIBUTION TO A BOOK
                    return ReferenceType.Contribution;

                case 0x08: //MAGAZINE ARTICLE
                    return ReferenceType.JournalArticle;

                case 0x09: //EDITED BOOK
                    return ReferenceType.BookEdited;

                case 0x0A: //UNPUBLISHED WORK
                    return ReferenceType.UnpublishedWork;

                case 0x0B: //MAP /CHART
                    return ReferenceType.Map;

                case 0x0C: //AUDIO OR VISUAL
                    return ReferenceType.AudioOrVideoDocument;

                case 0x0E: //ARTWORK
                    return ReferenceType.Unknown;

                case 0x0F: //PATENT
                    return ReferenceType.Patent;

                case 0x10: // // WEB PAGE
                    return ReferenceType.InternetDocument;

                case 0x14: //MANUSCRIPT
                    return ReferenceType.Manuscript;

                case 0x15: //FILM OR BROADCAST
                    return ReferenceType.Movie;

                case 0x16: //STATUTE
                    return ReferenceType.StatuteOrRegulation;

                case 0x17: //HEARING
                    return ReferenceType.Unknown;

                case 0x18: //NEWSPAPER ARTICLE
                    return ReferenceType.Unknown;

                case 0x1c: //MAGAZINE ARTICLE
                    return ReferenceType.JournalArticle;

                case 0x1d: //BOOK
                    return ReferenceType.Book;

                case 0x1e: //WEB PAGE
                    return ReferenceType.InternetDocument;

                case 0x21: //CONTRIBUTION TO A BOOK
                    return ReferenceType.Contribution;

                case 0x22: //WEB PAGE
                    return ReferenceType.InternetDocument;

                case 0x23:
                    return ReferenceType.CollectedWorks;

                case 0x25: // UNPUBLISHED WORK
                    return ReferenceType.UnpublishedWork;

                // Value 0x1F defers to the extended type from refs_ext.myd, only for
                // EndNoteX2OrHigher; without an entry it leaves the switch and ends as Unknown.
                case 0x1F: //EndNoteX7 Types
                    if (_endNoteVersion == EndNoteVersion.EndNoteX2OrHigher)
                    {
                        if (_extendedReferenceTypes.ContainsKey(referenceNumber))
                        {
                            switch ((int)_extendedReferenceTypes[referenceNumber])
                            {
                                case 0x28: // Artwork
                                    return ReferenceType.Contribution;
                                case 0x2A: // Case
                                    return ReferenceType.Unknown;
                                case 0x2B: // Web page
                                    return ReferenceType.InternetDocument;
                                case 0x2C: // edited book
                                    return ReferenceType.BookEdited;
                                case 0x2D: // unpuplished work
                                    return ReferenceType.UnpublishedWork;
                                case 0x2E: // hearing
                                    return ReferenceType.Unknown;
                                case 0x2F: // statute
                                    return ReferenceType.Standard;
                                case 0x31: // chart / table
                                    return ReferenceType.Contribution;
                                case 0x32: // audio recording
                                    return ReferenceType.MusicAlbum;
                                case 0x33: // video recording
                                    return ReferenceType.AudioOrVideoDocument;
                                case 0x35: // personal communication
                                    return ReferenceType.InterviewMaterial;
                                case 0x36: // blog
                                    return ReferenceType.InternetDocument;
                                case 0x39: // computer program
                                    return ReferenceType.ComputerProgram;
                                default:
                                    return ReferenceType.Unknown;
                            }
                        }
                    }
                    break;

                case 0x0D: //PRESS RELEASE
                case 0x11: //MUSIC SCORE
                case 0x12: //BILL
                case 0x13: //GOVERNMENT DOCUMENT
                case 0x19: //FIGURE
                case 0x1a: //GRAPHIC
                case 0x1b: //ONLINE DATABASE
                case 0x20: //NEWSPAPER ARTICLE
                case 0x24: //STATUTE
                case 0x26: //ONLINE MULTIMEDIA
                case 0x27: // Dictionary
                case 0x29:
                    return ReferenceType.Unknown;

                case 0x28: // Artwork
                    return ReferenceType.Contribution;

                case 0x2A: // Case
                    return ReferenceType.Unknown;

                case 0x2B: // Web page
                    return ReferenceType.InternetDocument;

                case 0x2C: // edited book
                    return ReferenceType.BookEdited;

                case 0x2D: // unpuplished work
                    return ReferenceType.UnpublishedWork;

                case 0x2E: // hearing
                    return ReferenceType.Unknown;

                case 0x2F: // statute
                    return ReferenceType.Standard;

                case 0x31: // chart / table
                    return ReferenceType.Contribution;

                case 0x32: // audio recording
                    return ReferenceType.MusicAlbum;

                case 0x33: // video recording
                    return ReferenceType.AudioOrVideoDocument;

                case 0x34: //EndNote X9
                    return ReferenceType.PressRelease;

                case 0x35: // personal communication
                    return ReferenceType.InterviewMaterial;

                case 0x36: // blog
                    return ReferenceType.InternetDocument;

                case 0x37: // ONLINE DATABASE
                    return ReferenceType.InternetDocument;

                case 0x38: // Science map
                    return ReferenceType.AudioOrVideoDocument;

                case 0x39: // computer program
                    return ReferenceType.ComputerProgram;
            }
            return ReferenceType.Unknown;
        }

        /// <summary>
        /// Reports whether reference holds any data: compares it with a blank reference of the same
        /// type and returns true on the first difference other than CreatedBy or CreatedOn.
        /// AddReference drops a parent for which this returns false.
        /// </summary>
        private bool ValidateParentReference(Reference reference)
        {
            if (_empty == null)
                _empty = new Reference(Project);

            _empty.ReferenceType = reference.ReferenceType;
            var differences = ReferencePropertyDescriptor.GetDifferences(reference, _empty);

            foreach (var difference in differences)
            {
                switch (difference.PropertyId)
                {
                    case ReferencePropertyId.CreatedBy:
                        continue;

                    case ReferencePropertyId.CreatedOn:
                        continue;                    
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Imports the newer binary layout. PrepareLibraryStream compacts records into _fileArray,
        /// PrepareExtendedLibraryStream and PrepareGroupStream load extended types and groups, then
        /// each record is read in a fixed order: GoToStartPosition, seven mask bytes, the record
        /// number, CreateReference, the field-name list from the masks, AddFields and AddReference.
        /// Any exception ends the import with Error progress, keeping the records added so far.
        /// </summary>
        private async Task ImportEndNote8()
        {
            var baseFile = new System.Text.StringBuilder();

            try
            {
                ArrayList fieldTypes = new ArrayList();

                PrepareLibraryStream();
                await PrepareExtendedLibraryStream();
                // Groups must be read before the record loop, since AddReference assigns them per
                // record.
                await PrepareGroupStream();

                if (CancelRequested)
                {
                    OnProgress(ProgressStatus.Cancel);
                    return;
                }

                // Progress total is the count of record tags found in the compacted stream.
                OnProgress(_totalReferences);

                // Ends when GoToStartPosition finds no further record.
                while (_position < _fileArray.Length)
                {

                    if (!GoToStartPosition()) break;

                    // Seven mask bytes follow the record header, one per EndNotePart enum, in the
                    // order the calls below read them.
                    for (int i = 0; i < 7; i++)
                    {
                        _fieldInfos.SetValue(_fileArray[_position], i);
                        _position++;
                    }

                    // Record number, little-endian: 0x2A and 0x01 give 42 + 256 = 298. Only one
                    // byte is stepped over here; GetReferenceType continues from this point.
                    int referenceNumber = _fileArray[_position] + _fileArray[_position + 1] * 256;
                    baseFile.AppendLine(referenceNumber.ToString());
                    _position++;

                    CreateReference(referenceNumber);

                    // The seven masks give the names of present fields in storage order; AddFields
                    // reads the values in that same order.
                    fieldTypes = GetFieldTypes((byte)_fieldInfos.GetValue(0), typeof(EndNotePart1Fields), _isJournalArticle);

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(1), typeof(EndNotePart2Fields), _isJournalArticle));

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(2), typeof(EndNotePart3Fields), _isJournalArticle));

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(3), typeof(EndNotePart4Fields), _isJournalArticle));

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(4), typeof(EndNotePart5Fields), _isJournalArticle));

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(5), typeof(EndNotePart6Fields), _isJournalArticle));

                    fieldTypes.AddRange(GetFieldTypes((byte)_fieldInfos.GetValue(6), typeof(EndNotePart7Fields), _isJournalArticle));

                    // Two bytes between the type data and the first value are skipped.
                    _position = _position + 2;

                    AddFields(fieldTypes);

                    if (CancelRequested)
                    {
                        OnProgress(ProgressStatus.Cancel);
                        return;
                    }

                    // AddReference also assigns groups by this record number.
                    AddReference(_reference, referenceNumber);

                    // Clears this record's formatting runs so they cannot apply to the next
                    // record.
                    _formatInfoList.Clear();

                    OnProgress();
                }
                EndImport();
            }
            catch (Exception ex)
            {
                OnProgress(new ProgressEventArgs(this, ProgressStatus.Error));
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Critical);
            }
        }

        private string ParsePath(string path)
        {
            if (path.StartsWith("file:///"))
            {
                path = path.Replace("file:///", string.Empty);
                path = path.Replace("/", System.IO.Path.DirectorySeparatorChar.ToString());
                path = path.Replace("http:\\", "http://");
                return path;
            }

            if (!path.StartsWith("\""))
                path = '\u0022' + path + '\u0022';

            return path;
        }

        /// <summary>
        /// Builds _fileArray from _workArray: marks deleted regions with RemoveDeadReferences, then
        /// walks the bytes and copies each record tagged 0x01 to 0x06, appending linked
        /// continuation data for tags 0x05 and 0x06. Blocks tagged 0x07, 0x09 or 0x0B are skipped,
        /// their data being reached through the links. Each copied record adds one to
        /// _totalReferences. On an exception the bytes gathered so far still become _fileArray.
        /// </summary>
        private void PrepareLibraryStream()
        {
            RemoveDeadReferences();
            int recordLenght = 0;
            int refPos = 0;

            try
            {
                for (int i = 0; i < _workArray.Length - 2; i++)
                {
                    if (!_deathReferencePositions.Contains(i))
                    {
                        if (_workArray[i] == 0x06)
                        {
                            // refPos is kept only for the telemetry below.
                            refPos = _workArray[i + 12] * 256 * 256 + _workArray[i + 13] * 256 + _workArray[i + 14];
                            // Tag 0x06: the three-byte big-endian value minus one is the record
                            // length; that many bytes are copied, and the two steps below plus the
                            // loop increment move i on by the same length, so a value of 41 copies
                            // and skips 40 bytes.
                            recordLenght = _workArray[i + 1] * 256 * 256 + _workArray[i + 2] * 256 + _workArray[i + 3] - 1;
                            for (int j = i; j < i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }
                            i = i + 2;

                            // i was moved by 2, so AddLinkedReference reads its pointer at the
                            // original offsets 12 to 14.
                            _workStream.AddRange(AddLinkedReference(_workArray, i));

                            i = i + recordLenght - 3;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x05)
                        {
                            refPos = _workArray[i + 10] * 256 * 256 + _workArray[i + 11] * 256 + _workArray[i + 12];

                            // Tag 0x05: the 16-bit value at +3..4 plus 12, copied inclusively, so
                            // a value of 20 copies 33 bytes and the loop continues after them; its
                            // continuation pointer sits at +10..12.
                            recordLenght = _workArray[i + 3] * 256 + _workArray[i + 4] + 12;
                            for (int j = i; j <= i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }

                            _workStream.AddRange(AddLinkedReference(_workArray, i));

                            i = i + recordLenght;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x04)
                        {
                            // Tag 0x04: five plus a three-byte length, copied and skipped as a
                            // whole.
                            recordLenght = 5 + _workArray[i + 1] * 256 * 256 + _workArray[i + 2] * 256 + _workArray[i + 3];

                            for (int j = i; j < i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }

                            i = i + recordLenght - 1;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x03)
                        {
                            // Tag 0x03: four plus the 16-bit value at +1..2 plus the byte at +3.
                            recordLenght = 4 + _workArray[i + 1] * 256 + _workArray[i + 2] + _workArray[i + 3];

                            for (int j = i; j < i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }

                            i = i + recordLenght - 1;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x02)
                        {
                            // Tag 0x02: four plus a three-byte length.
                            recordLenght = 4 + _workArray[i + 1] * 256 * 256 + _workArray[i + 2] * 256 + _workArray[i + 3];

                            for (int j = i; j < i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }

                            i = i + recordLenght - 1;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x01)
                        {
                            // Tag 0x01: three plus a 16-bit length, so 0x00 0x20 gives 35 bytes.
                            recordLenght = 3 + _workArray[i + 1] * 256 + _workArray[i + 2];

                            for (int j = i; j < i + recordLenght; j++)
                            {
                                _workStream.Add(_workArray[j]);
                            }

                            i = i + recordLenght - 1;
                            _totalReferences++;
                        }
                        else if (_workArray[i] == 0x07 || _workArray[i] == 0x09 || _workArray[i] == 0x0B)
                        {
                            // Continuation blocks are skipped whole, since AddLinkedReference
                            // already gathered their data.
                            if (_workArray[i] == 0x09)
                            {
                                recordLenght = _workArray[i + 1] * 256 + _workArray[i + 2] + _workArray[i + 3] + 2;
                            }
                            else if (_workArray[i] == 0x0B)
                            {
                                recordLenght = _workArray[i + 1] * 256 + _workArray[i + 2] + _workArray[i + 3] + 11;
                            }
                            else
                            {
                                recordLenght = _workArray[i + 1] * 256 + _workArray[i + 2];
                            }

                            // With a zero length, the step back and forward below plus the loop
                            // increment still move on by one byte.
                            i = i + recordLenght - 1;
                            if (recordLenght == 0)
                                i = i + 1;

                        }

                        else if (_workArray[i] == 0x00 && _workArray[i + 1] == 0x00 && _workArray[i + 2] != 0x05 && _workArray[i + 4] == 0x00)
                        {
                            int tempRecordLenght = (_workArray[i + 2] * 256 + _workArray[i + 3]) - 1;
                            if (tempRecordLenght > 0)
                                i = i + tempRecordLenght;
                        }
                    }
                    // On cancel, _fileArray is left unbuilt and ImportEndNote8 stops at its own
                    // check.
                    if (CancelRequested)
                    {
                        OnProgress(ProgressStatus.Cancel);
                        return;
                    }
                }

                _fileArray = new byte[_workStream.Count];

                _workStream.CopyTo(_fileArray);
                _workStream.Clear();
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Error, exceptionFlow: ExceptionFlow.Continue, properties: new (string, object)[]
                {
                    ("refPos", refPos),
                    ("lenght", recordLenght)
                });

                _fileArray = new byte[_workStream.Count];
                _workStream.CopyTo(_fileArray);
                _workStream.Clear();
            }
        }

        /// <summary>
        /// For EndNoteX2OrHigher only, reads refs_ext.myd and records the type byte found after
        /// each record number. A hit is 8 bytes where bytes 0-2 repeat as 4-6 and bytes 3 and 7 are
        /// zero; the number is little-endian from bytes 0-1 and the type is byte 8. Example: 2A 01
        /// 00 00 2A 01 00 00 1F maps record 298 to 31. Types of 50 or more and repeated numbers are
        /// ignored.
        /// </summary>
        private async Task PrepareExtendedLibraryStream()
        {
            try
            {
                if (_endNoteVersion != EndNoteVersion.EndNoteX2OrHigher)
                    return;

                _extendedReferenceTypes.Clear();

                var path = _databaseName + @".data/rdb/refs_ext.myd";
                if (FileExists(path))
                {
                    byte[] work = await ReadBytes(path);

                    for (int i = 0; i < work.Length - 8; i++)
                    {
                        if (work[i] == work[i + 4] && work[i + 1] == work[i + 5] && work[i + 2] == work[i + 6] && work[i + 3] == 0x00 && work[i + 7] == 0x00)
                        {
                            int refNumber = work[i] + work[i + 1] * 256;
                            int eRfType = work[i + 8];
                            if (eRfType < 50 && !_extendedReferenceTypes.ContainsKey(refNumber))
                                _extendedReferenceTypes.Add(refNumber, eRfType);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// For EndNoteX1 and EndNoteX2OrHigher, reads groups from misc.myd in two passes over the
        /// raw bytes. The first finds "GroupsetSpec" blocks and creates a Group per set with its
        /// member ids; the second finds "GroupSpec" blocks, creates each kept group, prefixed with
        /// the set name when a set lists it, and reads its record numbers from the next
        /// "GroupRecList". Text split across blocks is rebuilt by following pointer chains;
        /// failures are logged as traces and keep the groups read so far.
        /// </summary>
        private async Task PrepareGroupStream()
        {
            try
            {
                if (_endNoteVersion != EndNoteVersion.EndNoteX2OrHigher && _endNoteVersion != EndNoteVersion.EndNoteX1)
                    return;

                _endNoteGroups.Clear();

                var path = _databaseName + @".data/rdb/misc.myd";
                if (FileExists(path))
                {
                    var endNoteParentCategoryName = string.Format(global::ZenlaNia.Resources.Strings.EndNoteImportParentCategoryName, _databaseName, DateTime.Now.ToString(Project.Engine.Settings.General.DateTimeFormat));
                    var endNoteGroup = new EndNoteGroup();
                    byte[] work = await ReadBytes(path);

                    for (int i = 0; i < work.Length - 13; i++)
                    {
                        // Matches the ASCII text "GroupsetSpec" byte by byte.
                        if (work[i] == 'G' && work[i + 1] == 'r' && work[i + 2] == 'o' && work[i + 3] == 'u' && work[i + 4] == 'p' && work[i + 5] == 's' && work[i + 6] == 'e' && work[i + 7] == 't' && work[i + 8] == 'S' && work[i + 9] == 'p' && work[i + 10] == 'e' && work[i + 11] == 'c')
                        {
                            // The byte 23 before the marker decides whether the text is stored in
                            // chained blocks; the chain start is a three-byte big-endian pointer
                            // 13 to 11 bytes before the marker.
                            var isCompressed = work[i - 23] == 0x05;
                            var compressCounter = 0;
                            if (isCompressed)
                            {
                                compressCounter = work[i - 13] * 256 * 256 + work[i - 12] * 256 + work[i - 11];
                            }

                            i = i + 12;
                            // Text length, little-endian, right after the marker; three more bytes
                            // are then skipped to reach the text.
                            var groupLength = work[i] + work[i + 1] * 256;
                            i = i + 3;

                            var fullPathByte = new byte[groupLength];
                            int byteCount = 0;
                            for (int j = i; j < i + groupLength; j++)
                            {
                                // In chained storage a byte below 0x10 stands for data held in the
                                // chain: each block's tag decides where its data starts. 0x0B
                                // blocks skip their zero padding and chain on; 0x03, 0x07 and 0x09
                                // start one byte later and end the chain; any other tag starts 20
                                // bytes later and ends it. Data beyond the buffer's size is
                                // counted but not stored.
                                if (work[j] < 0x10 & isCompressed)
                                {
                                    int referenceOffset;
                                    int oneBackLength;
                                    int oneBack;

                                    while (true)
                                    {
                                        referenceOffset = compressCounter;
                                        oneBackLength = work[compressCounter + 2] + work[compressCounter + 3];
                                        oneBack = compressCounter + 3;

                                        compressCounter = work[compressCounter + 8] * 256 * 256 + work[compressCounter + 9] * 256 + work[compressCounter + 10];
                                        if (work[referenceOffset] != 0x0B)
                                        {
                                            if (work[referenceOffset] == 0x03)
                                            {
                                                oneBack++;
                                            }
                                            else if (work[referenceOffset] == 0x09)
                                            {
                                                oneBack++;
                                            }
                                            else if (work[referenceOffset] == 0x07)
                                            {
                                                oneBack++;
                                            }
                                            else
                                            {
                                                oneBack = oneBack + 20;
                                            }
                                            break;
                                        }

                                        for (; work[oneBack] == 0x00; oneBack++)
                                        {
                                        }
                                        oneBack = oneBack + 2;

                                        if (work[referenceOffset + 8] != 0)
                                            oneBack++;

                                        j = j + 3;

                                        for (int k = oneBack; k < oneBack + oneBackLength; k++)
                                        {
                                            if (fullPathByte.Length > byteCount)
                                            {
                                                fullPathByte.SetValue(work[k], byteCount);
                                            }
                                            j++;
                                            byteCount++;
                                        }
                                        // A zero pointer ends the chain.
                                        if (compressCounter == 0)
                                        {
                                            break;
                                        }
                                    }
                                    j = j + 3;

                                    for (int k = oneBack; k < oneBack + oneBackLength; k++)
                                    {
                                        // Bytes of the final block at or below 0x10 are not
                                        // stored, though they still count.
                                        if (fullPathByte.Length > byteCount && work[k] > 0x10)
                                        {
                                            fullPathByte.SetValue(work[k], byteCount);
                                        }
                                        j++;
                                        byteCount++;
                                    }
                                }
                                else
                                {
                                    // Plain bytes are copied up to the announced length.
                                    if (byteCount < fullPathByte.Length)
                                    {
                                        fullPathByte.SetValue(work[j], byteCount);
                                        byteCount++;
                                    }
                                }
                            }

                            // The rebuilt text is read as XML.
                            using (var reader = new System.IO.StringReader(_encoding.GetString(fullPathByte)))
                            {
                                using (var xml = System.Xml.XmlReader.Create(reader))
                                {

                                    while (xml.Read())
                                    {
                                        if (xml.NodeType == XmlNodeType.Element)
                                        {
                                            var name = xml.Name;

                                            switch (name)
                                            {
                                                // Each <id> starts a new group and its <name>
                                                // creates and registers the project Group, so id
                                                // must come before name; member ids attach to the
                                                // latest group.
                                                case "id":
                                                    endNoteGroup = new EndNoteGroup();
                                                    endNoteGroup.ID = xml.ReadString();
                                                    break;

                                                case "name":
                                                    endNoteGroup.Group = new Group(Project, xml.ReadString());
                                                    _endNoteGroups.Add(endNoteGroup);
                                                    break;

                                                case "member":
                                                    var memberId = xml.ReadString();
                                                    endNoteGroup.Members.Add(memberId);
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Second pass: "GroupSpec" blocks define the groups themselves.
                    for (int i = 0; i < work.Length - 8; i++)
                    {
                        if (work[i] == 'G' && work[i + 1] == 'r' && work[i + 2] == 'o' && work[i + 3] == 'u' && work[i + 4] == 'p' && work[i + 5] == 'S' && work[i + 6] == 'p' && work[i + 7] == 'e' && work[i + 8] == 'c')
                        {
                            var isCompressed = work[i - 23] == 0x05;
                            var compressCounter = 0;
                            if (isCompressed)
                            {
                                // Here the chain start is a 16-bit pointer 12 and 11 bytes before
                                // the marker, and the next-block pointer is read from offsets 9
                                // and 10; a pointer past the buffer skips the block.
                                compressCounter = work[i - 12] * 256 + work[i - 11];
                                if (compressCounter > work.Length)
                                {
                                    //Probably a corrupt mydb file
                                    continue;
                                }
                            }

                            // The text length sits right after the 9-byte marker, little-endian.
                            i = i + 9;
                            var groupLength = work[i] + work[i + 1] * 256;
                            i = i + 3;

                            var fullPathByte = new byte[groupLength];
                            int byteCount = 0;
                            for (int j = i; j < i + groupLength; j++)
                            {
                                if (work[j] < 0x10 & isCompressed)
                                {
                                    var referenceOffset = compressCounter;
                                    if (compressCounter <= work.Length)
                                    {
                                        var oneBackLength = work[compressCounter + 2] + work[compressCounter + 3];
                                        var oneBack = compressCounter + 3;
                                        compressCounter = work[compressCounter + 9] * 256 + work[compressCounter + 10];
                                        if (compressCounter <= work.Length)
                                        {
                                            if (work[referenceOffset] == 0x0B)
                                            {
                                                for (; work[oneBack] == 0x00; oneBack++)
                                                {
                                                }
                                                oneBack = oneBack + 2;
                                            }
                                            else if (work[referenceOffset] == 0x03)
                                            {
                                                oneBack++;
                                            }
                                            else if (work[referenceOffset] == 0x09)
                                            {
                                                oneBack++;
                                            }
                                            else if (work[referenceOffset] == 0x07)
                                            {
                                                oneBack++;
                                            }
                                            else
                                            {
                                                oneBack = oneBack + 20;
                                            }

                                            j = j + 3;

                                            for (int k = oneBack; k < oneBack + oneBackLength; k++)
                                            {
                                                if (fullPathByte.Length > byteCount)
                                                {
                                                    fullPathByte.SetValue(work[k], byteCount);
                                                }
                                                j++;
                                                byteCount++;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (byteCount < fullPathByte.Length)
                                    {
                                        fullPathByte.SetValue(work[j], byteCount);
                                        byteCount++;
                                    }
                                }
                            }

                            var subsetDefinition = _encoding.GetString(fullPathByte).Trim();

                            // Only definitions with the rule text "TYPE;3" or "TYPE3", or with no
                            // <rule> at all, are imported.
                            if (subsetDefinition.IndexOf("TYPE;3") != -1 || subsetDefinition.IndexOf("TYPE3") != -1 || subsetDefinition.IndexOf("<rule>") == -1)
                            {
                                try
                                {
                                    using (var reader = new System.IO.StringReader(subsetDefinition))
                                    {
                                        using (var xml = System.Xml.XmlReader.Create(reader))
                                        {
                                            while (xml.Read())
                                            {
                                                if (xml.NodeType == XmlNodeType.Element)
                                                {
                                                    var name = xml.Name;
                                                    switch (name)
                                                    {
                                                        case "id":
                                                            endNoteGroup = new EndNoteGroup();
                                                            endNoteGroup.ID = xml.ReadString();
                                                            break;

                                                        case "name":
                                                            Group parentGroup = null;
                                                            // A group listed as a member of a set is named
                                                            // "<set>: <group>"; ReadString runs once, in
                                                            // whichever branch applies.
                                                            foreach (var group in _endNoteGroups)
                                                            {
                                                                if (group.Members.Contains(endNoteGroup.ID))
                                                                {
                                                                    parentGroup = new Group(Project, group.Group.Name + ": " + xml.ReadString());
                                                                    break;
                                                                }
                                                            }

                                                            if (parentGroup == null)
                                                            {
                                                                parentGroup = new Group(Project, xml.ReadString());
                                                            }

                                                            endNoteGroup.Group = parentGroup;
                                                            _endNoteGroups.Add(endNoteGroup);
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Telemetry.TrackTrace(ex.Message);
                                }

                                // Searches forward from the current i for "GroupRecList"; because
                                // this moves the outer loop's i, the next "GroupSpec" search
                                // resumes after that list.
                                while (work.Length - 12 != i)
                                {
                                    if (work[i] == 'G' && work[i + 1] == 'r' && work[i + 2] == 'o' && work[i + 3] == 'u' && work[i + 4] == 'p' && work[i + 5] == 'R' && work[i + 6] == 'e' && work[i + 7] == 'c' && work[i + 8] == 'L' && work[i + 9] == 'i' && work[i + 10] == 's' && work[i + 11] == 't')
                                    {
                                        isCompressed = work[i - 23] == 0x05;
                                        compressCounter = 0;
                                        if (isCompressed)
                                        {
                                            // A chained list starts one past a 16-bit pointer, a
                                            // plain list right after the marker; three more bytes
                                            // are skipped either way.
                                            compressCounter = work[i - 12] * 256 + work[i - 11];
                                            compressCounter = compressCounter + 1;
                                        }
                                        else
                                        {
                                            i = i + 12;
                                            compressCounter = i;
                                        }

                                        compressCounter = compressCounter + 3;

                                        for (; work.Length > compressCounter; compressCounter++)
                                        {
                                            // The first 0x02 byte begins the list: a little-endian
                                            // 16-bit count, then 4-byte entries whose first two
                                            // bytes hold a record number little-endian, at +5..6,
                                            // +9..10 and so on.
                                            if (work[compressCounter] == 0x02)
                                            {
                                                var count = work[compressCounter + 1] + work[compressCounter + 2] * 256;
                                                for (int l = 0; l < count; l++)
                                                {
                                                    var refNumber = work[compressCounter + 1 + (l + 1) * 4] + work[compressCounter + 1 + ((l + 1) * 4) + 1] * 256;
                                                    // Numbers go to the group created by the latest
                                                    // <id>.
                                                    endNoteGroup.ReferenceNumbers.Add(refNumber);
                                                }
                                                break;
                                            }
                                        }

                                        break;
                                    }
                                    i++;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Telemetry.TrackTrace(ex.Message);
            }
        }
        
        /// <summary>
        /// Marks deleted regions of _workArray in _deathReferencePositions. A region is found by a
        /// run of 0xFF bytes at offsets 0, 1 and 3 to 7; its length is a 16-bit big-endian value
        /// before the run, minus 4, read at a position that depends on the bytes around the run.
        /// Offsets from one before the adjusted i onward are marked, then the scan skips the
        /// region.
        /// </summary>
        private void RemoveDeadReferences()
        {
            int countInt = 0;

            for (int i = 0; i < _workArray.Length - 11; i++)
            {
                if (_workArray[i] == 0xff && _workArray[i + 1] == 0xff && _workArray[i + 3] == 0xff && _workArray[i + 4] == 0xff && _workArray[i + 5] == 0xff && _workArray[i + 6] == 0xff && _workArray[i + 7] == 0xff)
                {
                    if (_workArray[i + 8] == 0x00 && _workArray[i + 9] == 0x00 && _workArray[i + 10] == 0x00 && _workArray[i + 11] == 0x00 && _workArray[i + 12] == 0x00)
                    {
                        // Example: bytes 0x00 0x30 before the run give 48 - 4 = 44; i moves back
                        // one, 45 offsets from two before the run are marked, and scanning resumes
                        // 44 bytes after the run start.
                        countInt = _workArray[i - 1] + _workArray[i - 2] * 256 - 4;
                        i--;
                    }

                    else if (_workArray[i + 8] == 0xff && _workArray[i + 9] == 0xff && _workArray[i + 10] == 0xff && _workArray[i + 11] == 0xff && _workArray[i + 12] == 0xff)
                    {
                        countInt = _workArray[i - 1] + _workArray[i - 2] * 256 - 4;
                        i--;
                    }

                    else if (!(_workArray[i - 1] == 0x00) && !(_workArray[i - 2] == 0x00) && _workArray[i - 3] == 0x00)
                    {
                        i--;
                        countInt = _workArray[i - 1] + _workArray[i - 2] * 256 - 4;
                        i--;
                    }
                    else
                    {
                        // Otherwise the scan walks back until five zero bytes have been passed and
                        // reads the length at that point.
                        int countZ = 5;

                        while (true)
                        {
                            if (countZ == 0)
                            {
                                countInt = _workArray[i] + _workArray[i - 1] * 256 - 4;
                                break;
                            }
                            if (_workArray[i] == 0x00)
                            {
                                countZ--;
                            }
                            i--;
                        }
                    }

                    for (int j = 0; j < countInt + 1; j++)
                    {
                        _deathReferencePositions.Add(i + j - 1);
                    }
                    i = i + countInt;
                }
            }
        }

        /// <summary>
        /// Maps column names of the SQLite refs table to EndNotePart members whose names
        /// AddFieldValue understands; "None" entries are read and ignored. A new dictionary per
        /// call lets ImportEndNote93 add unknown columns to it.
        /// </summary>
        private Dictionary<string, Enum> GetEndNote93Mapping()
        {
            return new Dictionary<string, Enum>()
            {
                { "author", EndNotePart1Fields.Authors },
                { "year", EndNotePart1Fields.Year },
                { "title", EndNotePart1Fields.Title },
                { "pages", EndNotePart1Fields.Pages },
                { "secondary_title", EndNotePart1Fields.Subtitle },
                { "volume", EndNotePart2Fields.Volume },
                { "number", EndNotePart2Fields.Number },
                { "number_of_volumes", EndNotePart2Fields.NumberOfVolumes },
                { "secondary_author", EndNotePart2Fields.Editors },
                { "place_published", EndNotePart2Fields.PlaceOfPublication },
                { "publisher", EndNotePart2Fields.Publisher },
                { "subsidiary_author", EndNotePart2Fields.Collaborators },
                { "edition", EndNotePart2Fields.Edition },
                { "keywords", EndNotePart3Fields.Keywords },
                { "type_of_work", EndNotePart3Fields.TypeOfWork },
                { "date", EndNotePart3Fields.Date },
                { "abstract", EndNotePart3Fields.Abstract },
                { "label", EndNotePart3Fields.Label },
                { "url", EndNotePart3Fields.URL },
                { "tertiary_title", EndNotePart3Fields.SeriesTitle },
                { "tertiary_author", EndNotePart3Fields.OthersInvolved },
                { "notes", EndNotePart4Fields.Notes },
                { "isbn", EndNotePart4Fields.ISBN },
                { "custom_1", EndNotePart4Fields.Custom1 },
                { "custom_2", EndNotePart4Fields.Custom2 },
                { "custom_3", EndNotePart4Fields.Custom3 },
                { "custom_4", EndNotePart4Fields.Custom4 },
                { "alternate_title", EndNotePart4Fields.AlternateTitle },
                { "accession_number", EndNotePart4Fields.AccessionNumber },
                { "call_number", EndNotePart5Fields.CallNumber },
                { "short_title", EndNotePart5Fields.ShortTitle },
                { "custom_5", EndNotePart5Fields.Custom5 },
                { "custom_6", EndNotePart5Fields.Custom6 },
                { "section", EndNotePart5Fields.Section },
                { "original_publication", EndNotePart5Fields.OriginalPublication },
                { "reprint_edition", EndNotePart5Fields.ReprintEdition },
                { "reviewed_item", EndNotePart5Fields.ReviewedItem },
                { "author_address", EndNotePart6Fields.AuthorAddress },
                { "caption", EndNotePart6Fields.Caption },
                { "custom_7", EndNotePart6Fields.Custom7 },
                { "electronic_resource_number", EndNotePart6Fields.ElectronicResourceNumber },
                { "translated_author", EndNotePart6Fields.TranslatedAuthor },
                { "translated_title", EndNotePart6Fields.TranslatedTitle },
                { "name_of_database", EndNotePart7Fields.NameOfDatabase },
                { "database_provider", EndNotePart7Fields.DatabaseProvider },
                { "research_notes", EndNotePart7Fields.ResearchNotes },
                { "language", EndNotePart7Fields.Language },
                { "access_date", EndNotePart7Fields.AccessDate },
                { "last_modified_date", EndNotePart7Fields.LastModificationDate },
                { "rating", EndNotePart93SepecialFields.Rating },
                { "record_properties", EndNotePart1Fields.None },
                { "added_to_library", EndNotePart1Fields.None },
                { "record_last_updated", EndNotePart1Fields.None },
                { "reserved3", EndNotePart1Fields.None },
                { "fulltext_downloads", EndNotePart1Fields.None },
                { "read_status", EndNotePart1Fields.None },
                { "reserved7", EndNotePart1Fields.None },
                { "reserved8", EndNotePart1Fields.None },
                { "reserved9", EndNotePart1Fields.None },
                { "reserved10", EndNotePart1Fields.None }
            };
        }

        /// <summary>
        /// Imports the SQLite-based layout. The database file is found beside the library, or
        /// copied out of the archive into a temporary file removed at the end. Four tables are then
        /// read in order: refs (one record per row, child rows skipped), file_res (attachments for
        /// records already read), misc (group sets) and groups (groups and their record ids).
        /// Cancelling returns at once without adding the current row.
        /// </summary>
        private async Task ImportEndNote93()
        {
            var tempFileName = string.Empty;
            var mapping = GetEndNote93Mapping();

            try
            {
                string databaseFilePath = string.Empty;

                if (_fileImportProperty.IsArchiveStream)
                {
                    // ReadBytes returns null for a missing archive entry, so the second, shorter
                    // path is tried.
                    _workArray = await ReadBytes(_databaseName + @".data/sdb/sdb.eni");
                    if (_workArray == null)
                    {
                        _workArray = await ReadBytes("sdb/sdb.eni");
                    }
                    tempFileName = System.IO.Path.GetTempFileName();
                    // Flags the temporary file as temporary.
                    System.IO.File.SetAttributes(tempFileName, System.IO.File.GetAttributes(tempFileName) | System.IO.FileAttributes.Temporary);

                    using (FileStream fs = new FileStream(tempFileName, FileMode.Open))
                    {
                        await fs.WriteAsync(_workArray, 0, _workArray.Length);
                    }
                    databaseFilePath = tempFileName;
                }
                else
                {
                    // Disk layout: "<name>.data/sdb/sdb.eni" next to the library file.
                    databaseFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_fileImportProperty.FileName), System.IO.Path.GetFileNameWithoutExtension(_fileImportProperty.FileName) + ".data", "sdb\\" + SQLLiteFileName);
                }

                // Dictionary to connect the database references with the citavi references
                var importedReferences = new Dictionary<int, Reference>();
                var fieldNames = new Dictionary<int, string>();
                var endNoteGroupSets = new List<EndNoteGroup>();

                var connectionStringBuilder = new SQLiteConnectionStringBuilder { DataSource = databaseFilePath, Version = 3 };
                    
                //Read the basic informations like references, authors and years.
                using (var db = new SQLiteConnection(connectionStringBuilder.ToString()))
                {
                    db.Open();
                    using (var command = db.CreateCommand())
                    {
                        command.CommandText = "Select COUNT(*) FROM refs";
                        // Progress total is the number of rows in refs.
                        OnProgress(int.Parse((await command.ExecuteScalarAsync()).ToString()));
                        command.CommandText = "Select * FROM refs";
                        using (SQLiteDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                if (CancelRequested)
                                    return;

                                int referenceId = 0;
                                // Per row, the formatting runs and the child flag start empty.
                                _formatInfoList.Clear();
                                bool hasParent = false;

                                for (int i = 0; i < dataReader.FieldCount; i++)
                                {
                                    switch (i)
                                    {
                                        // The first four columns are handled by position, the rest
                                        // by name.
                                        case 0: // id
                                            referenceId = dataReader.GetInt32(i);
                                            break;

                                        case 1: // is_child
                                            // A child row stops the column loop and is not added;
                                            // _reference still holds the previous record here, and
                                            // hasParent keeps it from being added again.
                                            if (dataReader.GetInt32(i) == 1)
                                            {
                                                //Ignore children reference

                                                //Access to the id can be done by queliere with parent_id on key in refs.key_to_parent_ref_list
                                                //https://stackoverflow.com/questions/49039385/how-to-get-an-array-in-xml-format-from-a-sql-query
                                                //select * from refs where id = (select lv.refs_id from refs_key k inner join refs_key_to_parent_ref_list lv on k.id = lv.parent_id where lv.refs_id = 588)
                                                i = dataReader.FieldCount;
                                                hasParent = true;
                                                continue;
                                            }
                                            break;

                                        case 2: // info
                                            // The info column holds formatting XML and is handled
                                            // first, so later Title and Abstract columns can use
                                            // it.
                                            AddFieldValue("Format", dataReader.GetString(i));
                                            break;

                                        case 3: // ref_type
                                            var endNoteReferenceType = dataReader.GetInt32(i);
                                            // An undefined value leaves _endNoteReferenceType as
                                            // the previous row set it. CreateReference uses that
                                            // value, since this version takes no type from
                                            // _position.
                                            if (Enum.IsDefined(typeof(EndNoteReferenceType), endNoteReferenceType))
                                                _endNoteReferenceType = (EndNoteReferenceType)endNoteReferenceType;
                                            CreateReference(referenceId);
                                            break;

                                        default:
                                            string dataBaseField;
                                            // Column names are cached by ordinal.
                                            if (!fieldNames.TryGetValue(i, out dataBaseField))
                                            {
                                                dataBaseField = dataReader.GetName(i);
                                                fieldNames.Add(i, dataBaseField);
                                            }

                                            Enum mapField;
                                            if (!mapping.TryGetValue(dataBaseField, out mapField))
                                            {
                                                // An unmapped column is logged once, then added as
                                                // None so later rows skip it quietly.
                                                Telemetry.TrackTrace("Unsupported FieldName: " + dataBaseField);

                                                // if the field is not implemented do not bother the map again.
                                                mapping.Add(dataBaseField, EndNotePart1Fields.None);
                                            }
                                            else
                                            {
                                                var fieldName = mapField.ToString();
                                                if (fieldName == "None")
                                                    continue;

                                                AddFieldValue(fieldName, dataReader.GetString(i));
                                            }
                                            break;
                                    }
                                }

                                // Only top-level rows are committed, keyed by id for the
                                // attachment and group passes.
                                if (!hasParent)
                                {
                                    // Row ids must be unique; Dictionary.Add throws on a repeat,
                                    // which ends the import.
                                    importedReferences.Add(referenceId, _reference);
                                    AddReference(_reference, referenceId);
                                    OnProgress();
                                }
                            }
                        }

                        // Attachments
                        command.CommandText = "Select * FROM file_res";
                        using (SQLiteDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                if (CancelRequested)
                                    return;

                                // file_res columns hold the record id, the path and a flag; rows
                                // for records not imported are skipped.
                                var referenceId = dataReader.GetInt32(0);

                                Reference importedReference;
                                if (importedReferences.TryGetValue(referenceId, out importedReference))
                                {
                                    // AddFieldValue writes to _reference, so it is pointed back at
                                    // the record that owns the file.
                                    _reference = importedReference;

                                    var path = dataReader.GetString(1);

                                    if (dataReader.GetInt32(2) == 1)
                                    {
                                        if (path.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            path = "internal-pdf://" + path;
                                        }
                                        else
                                        {
                                            path = "PDF/" + path;
                                        }
                                    }

                                    // PDFs become links; everything else goes through the Image
                                    // case, which picks cover or attachment by extension.
                                    if (path.EndsWith(".pdf", StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        AddFieldValue("LinkToPdf", path);
                                    }
                                    else
                                    {
                                        AddFieldValue("Image", path);
                                    }
                                }
                            }                                
                        }

                        // Misc data
                        command.CommandText = "Select * FROM misc";
                        using (SQLiteDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                if (CancelRequested)
                                    return;

                                // misc rows with 0x11 in column 0 hold a group-set definition as
                                // XML in column 2.
                                if (dataReader.GetInt32(0) == 0x11)
                                {
                                    var xml = XDocument.Parse(dataReader.GetString(2));
                                    var name = xml.Descendants("name").FirstOrDefault().Value;
                                    var setId = xml.Descendants("id").FirstOrDefault().Value;
                                    var endNoteSet = new EndNoteGroup();
                                    endNoteSet.ID = setId;
                                    endNoteSet.Name = name;

                                    foreach (var member in xml.Descendants("member"))
                                    {
                                        endNoteSet.Members.Add(member.Value);
                                    }

                                    endNoteGroupSets.Add(endNoteSet);
                                }
                            }
                        }

                        // Groups
                        command.CommandText = "Select * FROM groups";
                        using (SQLiteDataReader dataReader = command.ExecuteReader())
                        {
                            while (dataReader.Read())
                            {
                                if (CancelRequested)
                                    return;

                                // groups columns: definition XML at 2, record-id blob at 3.
                                var xmlContent = dataReader.GetString(2);
                                var referenceIds = dataReader.GetFieldValue<byte[]>(3);
                                var xml = XDocument.Parse(xmlContent);
                                var groupName = xml.Descendants("name").FirstOrDefault().Value;
                                var rule = xml.Descendants("rule").FirstOrDefault().Value;
                                var group_id = xml.Descendants("id").FirstOrDefault().Value;

                                // Only rules TYPE;3 and TYPE;4 become project groups, and only
                                // when named.
                                if (rule == "TYPE;3" || rule == "TYPE;4")
                                {
                                    // TYPE;4 is the mycollection
                                    if (!string.IsNullOrEmpty(groupName))
                                    {
                                        // A set listing this group's id gives the name prefix, as
                                        // in "Set: Group".
                                        var parentGroup = endNoteGroupSets.FirstOrDefault(g => g.Members.Contains(group_id));
                                        if (parentGroup != null)
                                        {
                                            groupName = parentGroup.Name + ": " + groupName;
                                        }

                                        // The group is added to the project and remembered in
                                        // ProjectGroups.
                                        var group = Project.Groups.Add(groupName);
                                        ProjectGroups.Add(group);

                                        // The blob is read as 4-byte integers in machine byte
                                        // order from offset 4, so a 12-byte blob yields ids at
                                        // offsets 4 and 8 and the first four bytes are skipped.
                                        for (int i = 4; i < referenceIds.Length; i = i + 4)
                                        {
                                            // Ids that are not among this import's records are
                                            // ignored.
                                            var referenceId = BitConverter.ToInt32(referenceIds, i);
                                            if (importedReferences.TryGetValue(referenceId, out Reference reference))
                                            {
                                                reference.Groups.Add(group);
                                            }
                                        }
                                    }
                                }

                                // OutputList are the separate exported lists
                            }
                        }
                    }
                }
            }
            finally
            {
                // The temporary copy is removed even when the import fails or is cancelled;
                // exceptions still reach ImportAsync.
                if (!string.IsNullOrEmpty(tempFileName))
                    File.Delete(tempFileName);
            }
        }

        /// <summary>
        /// Maps element names of the XML export to EndNotePart members for AddFieldValue;
        /// "database", "source-app" and "foreign-keys" are ignored.
        /// </summary>
        private Dictionary<string, Enum> GetEndNoteXMLMapping()
        {
            return new Dictionary<string, Enum>()
            {
                { "authors", EndNotePart1Fields.Authors },
                { "year", EndNotePart1Fields.Year },
                { "title", EndNotePart1Fields.Title },
                { "pages", EndNotePart1Fields.Pages },
                { "secondary-title", EndNotePart1Fields.Subtitle },
                { "volume", EndNotePart2Fields.Volume },
                { "number", EndNotePart2Fields.Number },
                { "num-vols", EndNotePart2Fields.NumberOfVolumes },
                { "secondary-authors", EndNotePart2Fields.Editors },
                { "pub-location", EndNotePart2Fields.PlaceOfPublication },
                { "publisher", EndNotePart2Fields.Publisher },
                { "subsidiary-authors", EndNotePart2Fields.Collaborators },
                { "edition", EndNotePart2Fields.Edition },
                { "keywords", EndNotePart3Fields.Keywords },
                { "work-type", EndNotePart3Fields.TypeOfWork },
                { "date", EndNotePart3Fields.Date },
                { "abstract", EndNotePart3Fields.Abstract },
                { "label", EndNotePart3Fields.Label },
                { "url", EndNotePart3Fields.URL },
                { "tertiary-title", EndNotePart3Fields.SeriesTitle },
                { "tertiary-authors", EndNotePart3Fields.OthersInvolved },
                { "notes", EndNotePart4Fields.Notes },
                { "isbn", EndNotePart4Fields.ISBN },
                { "custom1", EndNotePart4Fields.Custom1 },
                { "custom2", EndNotePart4Fields.Custom2 },
                { "custom3", EndNotePart4Fields.Custom3 },
                { "custom4", EndNotePart4Fields.Custom4 },
                { "alt-title", EndNotePart4Fields.AlternateTitle },
                { "accession-num", EndNotePart4Fields.AccessionNumber },
                { "call-num", EndNotePart5Fields.CallNumber },
                { "short-title", EndNotePart5Fields.ShortTitle },
                { "custom5", EndNotePart5Fields.Custom5 },
                { "custom6", EndNotePart5Fields.Custom6 },
                { "section", EndNotePart5Fields.Section },
                { "orig-pub", EndNotePart5Fields.OriginalPublication },
                { "reprint-edition", EndNotePart5Fields.ReprintEdition },
                { "reviewed-item", EndNotePart5Fields.ReviewedItem },
                { "auth-address", EndNotePart6Fields.AuthorAddress },
                { "caption", EndNotePart6Fields.Caption },
                { "custom7", EndNotePart6Fields.Custom7 },
                { "electronic-resource-num", EndNotePart6Fields.ElectronicResourceNumber },
                { "translated-authors", EndNotePart6Fields.TranslatedAuthor },
                { "translated-title", EndNotePart6Fields.TranslatedTitle },
                { "remote-database-name", EndNotePart7Fields.NameOfDatabase },
                { "remote-database-provider", EndNotePart7Fields.DatabaseProvider },
                { "research-notes", EndNotePart7Fields.ResearchNotes },
                { "language", EndNotePart7Fields.Language },
                { "access-date", EndNotePart7Fields.AccessDate },
                { "modified-date", EndNotePart7Fields.LastModificationDate },
                { "rating", EndNotePart93SepecialFields.Rating },
                { "database", EndNotePart1Fields.None },
                { "source-app", EndNotePart1Fields.None },
                { "foreign-keys", EndNotePart1Fields.None }
            };
        }

        /// <summary>
        /// Imports the application database file and returns a list of <see cref="Reference"/>s.
        /// </summary>
        public async Task<IEnumerable<Reference>> ImportEndNoteXml()
        {
            // Reads the XML export into a string and passes it to ImportEndNoteXml(string). A .zip
            // file or an archive stream is first extracted to a temporary folder, attachments are
            // then moved rather than copied, and FileName switches to the first XML file in that
            // folder's top level, which also makes pdf-url paths resolve there.
            string fileEntry = ((FileImportDataExchangeProperty)DataExchangeProperty).FileName ?? string.Empty;
            if (_fileImportProperty.IsArchiveStream || fileEntry.EndsWith(".zip", StringComparison.InvariantCultureIgnoreCase))
            {
                _attachmentAction = AttachmentAction.Move;
                var directoryTmp = Path2.GetTemporaryDirectory();
                if (_fileImportProperty.IsArchiveStream && string.IsNullOrEmpty(_fileImportProperty.FileName))
                {
                    // leaveOpen is true, so the caller's stream survives the archive's disposal.
                    using (var archive = new System.IO.Compression.ZipArchive(_fileImportProperty.Stream, System.IO.Compression.ZipArchiveMode.Read, true, Encoding.UTF8))
                        System.IO.Compression.ZipFileExtensions.ExtractToDirectory(archive, directoryTmp);
                }
                else
                    System.IO.Compression.ZipFile.ExtractToDirectory(_fileImportProperty.FileName, directoryTmp, Encoding.UTF8);

                // Normalize filenames to make them comparable on every platform.
                foreach (var filePath in Directory.GetFiles(directoryTmp))
                {
                    // Normalizes names to Unicode form C so they match the normalized paths built
                    // for pdf-urls.
                    string normalized = filePath.Normalize();
                    if (filePath != normalized)
                    {
                        File.Move(filePath, normalized);
                    }
                }
                
                ((FileImportDataExchangeProperty)DataExchangeProperty).FileName = Directory.GetFiles(directoryTmp, "*.xml").First();
                // Reads the extracted XML file chosen above.
                using (var reader = new StreamReader(File.OpenRead(_fileImportProperty.FileName)))
                    return ImportEndNoteXml(await reader.ReadToEndAsync());
            }

            // Without a stream the file itself is read.
            if (_fileImportProperty.Stream == null)
                using (var reader = new StreamReader(File.OpenRead(_fileImportProperty.FileName)))
                    return ImportEndNoteXml(await reader.ReadToEndAsync());

            // Disposing this StreamReader also closes the import stream.
            using (var reader = new StreamReader(_fileImportProperty.Stream))
                return ImportEndNoteXml(await reader.ReadToEndAsync());
        }

        /// <summary>
        /// Imports XML data and returns a list of <see cref="Reference"/>s.
        /// </summary>
        /// <param name="xml">The XML representation of the data to import.</param>
        public IEnumerable<Reference> ImportEndNoteXml(string xml)
        {
            // ImportEndNoteXmlWithRecNumberInfo runs in full when this query is built; only the
            // projection to references is deferred.
            return from d in ImportEndNoteXmlWithRecNumberInfo(xml) select d.Item2;
        }

        /// <summary>
        /// Parses the XML export and returns each record with its rec-number. For each
        /// &lt;record&gt;, the ref-type name attribute with spaces removed is parsed
        /// case-insensitively, so "Book Section" gives BookSection, with Generic as fallback;
        /// CreateReference starts the record, each child element goes through the mapping to
        /// AddFieldValue, and AddReference commits it. An error stops the import and returns the
        /// records done so far.
        /// </summary>
        public IEnumerable<(string, Reference)> ImportEndNoteXmlWithRecNumberInfo(string xml)
        {
            var result = new List<(string, Reference)>();
            var mapping = GetEndNoteXMLMapping();
            // Tells GetReferenceType to use the parsed source type instead of reading bytes.
            _endNoteVersion = EndNoteVersion.EndNoteXML;

            try
            {
                var importDocument = new XmlDocument();
                importDocument.LoadXmlSafe(xml);
                var nodes = importDocument.GetElementsByTagName("record");
                OnProgress(nodes.Count);
                var recordEnum = nodes.GetEnumerator();
                while (recordEnum.MoveNext())
                {
                    var node = (XmlElement)recordEnum.Current;
                    // rec-number must be an integer; a missing or non-numeric value throws and
                    // ends the import.
                    var referenceId = int.Parse(node["rec-number"].InnerXml);
                    if (!Enum.TryParse(node["ref-type"].Attributes["name"].Value.Replace(" ", ""), true, out _endNoteReferenceType))
                        _endNoteReferenceType = EndNoteReferenceType.Generic;
                    CreateReference(referenceId);
                    var fieldEnum = node.ChildNodes.GetEnumerator();
                    while (fieldEnum.MoveNext())
                    {
                        var currentNode = (XmlElement)fieldEnum.Current;
                        switch (currentNode.Name)
                        {
                            case "rec-number":
                            case "ref-type":
                                break;

                            case "periodical":
                                // Abbreviations apply only when an earlier element already set a
                                // periodical.
                                if (_reference.Periodical != null)
                                {
                                    if (currentNode["abbr-1"] != null)
                                        _reference.Periodical.StandardAbbreviation = currentNode["abbr-1"].InnerText;
                                    if (currentNode["abbr-2"] != null)
                                        _reference.Periodical.UserAbbreviation1 = currentNode["abbr-2"].InnerText;
                                    if (currentNode["abbr-3"] != null)
                                        _reference.Periodical.UserAbbreviation2 = currentNode["abbr-3"].InnerText;
                                }
                                break;

                            case "keywords":
                                Enum refPropId;

                                if (!mapping.TryGetValue(currentNode.Name, out refPropId))
                                    continue;

                                // Each keyword child is added on its own.
                                var keywordNodes = currentNode.ChildNodes.GetEnumerator();
                                while (keywordNodes.MoveNext())
                                {
                                    var keyword = (XmlElement)keywordNodes.Current;
                                    AddFieldValue(refPropId.ToString(), keyword.InnerText);
                                }
                                break;

                            case "contributors":
                                // Each contributor group, such as authors or secondary-authors,
                                // maps to one field, and every person inside it is added on its
                                // own.
                                var contributorsNodes = currentNode.ChildNodes.GetEnumerator();
                                while (contributorsNodes.MoveNext())
                                {
                                    var contributorsNode = (XmlElement)contributorsNodes.Current;
                                    if (mapping.TryGetValue(contributorsNode.Name, out refPropId))
                                    {
                                        var personNodes = contributorsNode.ChildNodes.GetEnumerator();
                                        while (personNodes.MoveNext())
                                        {
                                            var personNode = (XmlElement)personNodes.Current;
                                            AddFieldValue(refPropId.ToString(), personNode.InnerText);
                                        }
                                    }
                                }
                                break;

                            case "urls":
                            case "titles":
                            case "dates":
                                // A mapped child such as title or year is added directly; an
                                // unmapped one such as pdf-urls is searched for mapped
                                // grandchildren such as url or date.
                                var titleNodes = currentNode.ChildNodes.GetEnumerator();
                                while (titleNodes.MoveNext())
                                {
                                    var titleNode = (XmlElement)titleNodes.Current;
                                    if (!mapping.TryGetValue(titleNode.Name, out var field))
                                    {
                                        var fileNodes = titleNode.ChildNodes.GetEnumerator();
                                        while (fileNodes.MoveNext())
                                        {
                                            var fileNode = (XmlElement)fileNodes.Current;
                                            if (mapping.TryGetValue(fileNode.Name, out var titleType))
                                            {
                                                // PDF links keep only the decoded file name, so
                                                // "./PDF/My%20Paper.pdf" becomes "My Paper.pdf",
                                                // joined with the XML file's folder when a file name
                                                // is known.
                                                if (titleNode.Name.Equals("pdf-urls", StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    // Plain stream input without a file name gives no
                                                    // folder to look in, so its PDF links are dropped.
                                                    if (!string.IsNullOrEmpty(_fileImportProperty.FileName) || _fileImportProperty.IsArchiveStream)
                                                    {
                                                        // pdf file stored like './PDF/filename.pdf'. Therefore we need to remove all directory changes.
                                                        string path = System.IO.Path.GetFileName(WebUtility.UrlDecode(fileNode.InnerText));
                                                        path = path.Normalize();
                                                        if (!string.IsNullOrEmpty(_fileImportProperty.FileName))
                                                        {
                                                            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_fileImportProperty.FileName), path);
                                                        }
                                                        AddFieldValue("LinkToPdf", path);
                                                    }
                                                }
                                                else
                                                {
                                                    AddFieldValue(titleType.ToString(), fileNode.InnerText);
                                                }
                                            }
                                        }
                                        continue;
                                    }

                                    // InnerText joins all text inside the element, nested style
                                    // elements included.
                                    AddFieldValue(field.ToString(), titleNode.InnerText);
                                }
                                break;

                            default:
                                // Other direct children are mapped by name or ignored.
                                if (mapping.TryGetValue(currentNode.Name, out refPropId))
                                    AddFieldValue(refPropId.ToString(), currentNode.InnerText);
                                break;
                        }
                    }        
                    AddReference(_reference, referenceId);
                    result.Add((referenceId.ToString(), _reference));
                }
            }
            catch (Exception ex)
            {
                // Critical failure: the records committed so far are returned.
                Telemetry.TrackException(ex, severityLevel: SeverityLevel.Critical);
            }

            return result;
        }

        /// <summary>
        /// Returns the bytes of a companion file, either from the archive entry (null when missing)
        /// or from pathSegement relative to the import file's folder, where a missing file throws.
        /// </summary>
        private async Task<byte[]> ReadBytes(string pathSegement)
        {
            using (var ms = new MemoryStream())
            {
                if (_fileImportProperty.IsArchiveStream)
                {
                    var entry = _zipFile.GetEntry(pathSegement);
                    if (entry == null)
                        return null;

                    using (var fs = _zipFile.GetInputStream(entry))
                    {
                        await fs.CopyToAsync(ms);
                    }
                }
                else
                {
                    var fileInfo = new FileInfo(_fileImportProperty.FileName);
                    using (FileStream file = File.OpenRead(System.IO.Path.Combine(fileInfo.Directory.FullName, pathSegement)))
                    {
                        byte[] buffer = new byte[1024];
                        int length;
                        // Copies in 1 KB chunks until a read returns zero.
                        while ((length = await file.ReadAsync(buffer, 0, buffer.Length)) != 0)
                        {
                            await ms.WriteAsync(buffer, 0, length);
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Detects the storage form and returns the first 180 bytes of the .enl library. For an
        /// archive it rewinds the stream, opens _zipFile, takes the last entry ending in ".enl" for
        /// _databaseName and switches to the SQLite version if any entry ends in sdb.eni. On disk
        /// it derives _databaseName from the file name and looks for
        /// "&lt;name&gt;.data/sdb/sdb.eni". The SQLite case returns null.
        /// </summary>
        private async Task<byte[]> ReadVersionInfoBytes()
        {
            var bytes = new List<byte>();
            if (_fileImportProperty.IsArchiveStream)
            {
                _fileImportProperty.Stream.Seek(0, SeekOrigin.Begin);
                _attachmentAction = AttachmentAction.Move;
                _zipFile = new ZipFile(_fileImportProperty.Stream);
                ZipEntry entry = null;
                foreach (ZipEntry zipEntry in _zipFile)
                {
                    // A later .enl entry overrides an earlier one.
                    if (zipEntry.Name.EndsWith(".enl"))
                    {
                        entry = zipEntry;
                        _databaseName = entry.Name.Replace(".enl", "");
                    }

                    if (zipEntry.Name.EndsWith(SQLLiteFileName, StringComparison.InvariantCultureIgnoreCase))
                    {
                        _endNoteVersion = EndNoteVersion.EndNoteX93;
                    }
                }

                if (_endNoteVersion == EndNoteVersion.EndNoteX93)
                    return null;

                using (var fs = _zipFile.GetInputStream(entry))
                {
                    // The buffer is always 180 bytes; a shorter read leaves the rest zero.
                    var buffer = new byte[180];
                    await fs.ReadAsync(buffer, 0, buffer.Length);
                    bytes.AddRange(buffer);
                }
            }
            else
            {
                _attachmentAction = AttachmentAction.Copy;
                _databaseName = System.IO.Path.GetFileNameWithoutExtension(_fileImportProperty.FileName);

                if (File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(_fileImportProperty.FileName), System.IO.Path.GetFileNameWithoutExtension(_fileImportProperty.FileName) + ".data", "sdb\\" + SQLLiteFileName)))
                {
                    _endNoteVersion = EndNoteVersion.EndNoteX93;
                    return null;
                }
                    
                using (FileStream file = File.OpenRead(_fileImportProperty.FileName))
                {
                    var buffer = new byte[180];
                    await file.ReadAsync(buffer, 0, buffer.Length);
                    bytes.AddRange(buffer);
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Archive entries count only when present with a non-zero size; on disk, existence beside
        /// the import file is enough.
        /// </summary>
        private bool FileExists(string pathSegement)
        {
            if (_zipFile != null)
            {
                var entry = _zipFile.GetEntry(pathSegement);
                return entry != null && entry.Size != 0;
            }
            var fileInfo = new FileInfo(_fileImportProperty.FileName);
            return File.Exists(System.IO.Path.Combine(fileInfo.Directory.FullName, pathSegement));
        }
        #endregion
    }
}

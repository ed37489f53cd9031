/*
 * Encodes the exported references into one binary file in memory and then writes it out.
 * ExportAsync walks the references in order and, for each one, calls three methods in sequence:
 * ParseReferenceType sets the type code and journal flag, ReadReferenceInfosAsync fills _fields
 * with the text values and the seven _fieldInfosPart lists with markers for the values present,
 * and AddReference turns that shared state into bytes appended to _stream. The calls must keep
 * that order, because each method reads what the previous one left in the instance fields. Only
 * after the last reference does WriteStream copy the collected bytes to the output stream, so a
 * cancelled run writes nothing. Covers and attached files are copied into a data folder derived
 * from the target file name.
 */
using Aspose.Words.Tables;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi;
using ZenlaNia.Citavi.Metadata;
using ZenlaNia.Drawing;
using ZenlaNia.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// An instance keeps its encoding state in fields that ExportAsync, the reading method and the
    /// byte helpers all share, rather than passing it between calls.
    /// </summary>
    public class EndNoteExport : ExportFilterBase
    {
        /// <summary>
        /// Fixed identifier of this exporter; the Transformer getter copies it into the
        /// descriptor's Id.
        /// </summary>
        public static readonly Guid Id = new Guid("F644B669-92E4-4371-BF12-172E88649EBC");

        #region Variables

        /// <summary>
        /// Starts true and is set to false only by the catch blocks in ExportAsync and WriteStream;
        /// ExportAsync returns it.
        /// </summary>
        private bool _exportSuccessful = true;
        /// <summary>
        /// Text values of the current reference, in the exact order they are written after the
        /// record header; ReadReferenceInfosAsync clears and refills it for each reference.
        /// </summary>
        private List<string> _fields = new();
        /// <summary>
        /// True for journal articles, which get a part 1 header base two higher and no type bytes
        /// in the record.
        /// </summary>
        private bool _isJournalArticle;
        /// <summary>
        /// Numeric type code from ParseReferenceType: 0 for journal articles and 31 for any type
        /// without its own mapping. For other types it is written as one byte, and
        /// ReadReferenceInfosAsync tests it to choose field sources.
        /// </summary>
        private int _referenceType;
        /// <summary>
        /// Index in _stream of the first byte of the two-byte record length, so AddField can
        /// replace that length in place.
        /// </summary>
        private int _lenghtPosition;
        /// <summary>
        /// Current record length value; it starts at GetReferenceLength's result and grows by the
        /// extra UTF-8 bytes of each field.
        /// </summary>
        private int _lenghtReference;
        /// <summary>
        /// One marker list per header part, 1 to 7. Each is seeded with that part's None value, so
        /// AddFieldsInfos can read the element type even when the part has no fields.
        /// </summary>
        private ArrayList _fieldInfosPart1 = new ArrayList();
        private ArrayList _fieldInfosPart2 = new ArrayList();
        private ArrayList _fieldInfosPart3 = new ArrayList();
        private ArrayList _fieldInfosPart4 = new ArrayList();
        private ArrayList _fieldInfosPart5 = new ArrayList();
        private ArrayList _fieldInfosPart6 = new ArrayList();
        private ArrayList _fieldInfosPart7 = new ArrayList();
        /// <summary>
        /// Every output byte, boxed, in file order across all references. AddField may insert into
        /// it at _lenghtPosition, and WriteStream copies it to the output only at the end.
        /// </summary>
        private ArrayList _stream = new ArrayList();
        /// <summary>
        /// Record number written into each header, set from ExportAsync's 1-based loop counter.
        /// </summary>
        private int _referenceNumber = 1;
        /// <summary>
        /// References taken from the export settings; enumerated for the cloud download, counted
        /// for progress and then encoded one by one.
        /// </summary>
        private IEnumerable<Reference> _references;
        /// <summary>
        /// Target path. The data folder for covers and PDFs is derived from it by cutting at the
        /// last backslash and dropping the last four characters of the name.
        /// </summary>
        private string _fileName;
        #endregion
        #region ctors

        public EndNoteExport()
        {

        }
        #endregion
        #region Properties
        /// <summary>
        /// Backing field for Transformer, filled on first access.
        /// </summary>
        private static Transformer _transformer;
        public static Transformer Transformer
        {
            get
            {
                // Builds the descriptor once and returns the same object on every later access.
                if (_transformer == null)
                {
                    _transformer = new Transformer();
                    _transformer.Id = Id;
                    _transformer.Name = "EndNote";

                    _transformer.FileExportSettings = new TransformerFileExportSettings();
                    // The supported file type string is registered with the thread's UI language
                    // at that first access, so a later language change does not alter it.
                    _transformer.FileExportSettings.AddSupportedFileTypeString(FileDialogFilters.EndNote, System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName);
                    _transformer.FileExportSettings.HelpContext = new TransformerHelpContext();
                    _transformer.FileExportSettings.HelpContext.HelpContextEx = HelpContext.ExportWizardEndNote;

                    // The record layout is given its owning transformer and uses the application
                    // record format.
                    _transformer.RecordLayout = new RecordLayout(_transformer);
                    _transformer.RecordLayout.Format = ImportRecordFormat.Application;
                }

                return _transformer;
            }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Encodes the current reference from the state left by ParseReferenceType and
        /// ReadReferenceInfosAsync. The order is: start byte and two-byte length, a zero, one
        /// header value per part, the record number with padding, type bytes for non-journal types,
        /// then every field. For a book numbered 5, the part after the headers reads 05 00 00 00 01
        /// 00.
        /// </summary>
        private void AddReference()
        {
            // The length is computed from character counts before any field is written; AddField
            // later corrects it for multi-byte characters.
            AddStartPoint(GetReferenceLength(_fields));
            AddByte(0);
            AddFieldsInfos(_fieldInfosPart1);
            AddFieldsInfos(_fieldInfosPart2);

            AddFieldsInfos(_fieldInfosPart3);
            AddFieldsInfos(_fieldInfosPart4);
            AddFieldsInfos(_fieldInfosPart5);
            AddFieldsInfos(_fieldInfosPart6);
            AddFieldsInfos(_fieldInfosPart7);

            // AddBytes drops high zero bytes, so number 5 gives 05 and number 300 gives 2C 01.
            AddBytes(BitConverter.GetBytes(_referenceNumber));

            // Pads one-byte numbers to two bytes; numbers from 256 up already take two or more
            // bytes.
            if (_referenceNumber <= 255)
                AddByte(0);

            AddByte(0);
            AddByte(0);

            // Journal articles carry no type bytes, which is why GetReferenceLength counts 2
            // instead of 4 for them.
            if (_isJournalArticle == false)
            {             
                AddByte(Convert.ToByte(_referenceType));
                AddByte(0);
            }

            // Fields are written in the order ReadReferenceInfosAsync added them, which visits
            // parts 1 to 7 in sequence, so text order follows marker order.
            foreach (string field in _fields)
                AddField(field);
        }
        /// <summary>
        /// Writes the record start byte 3 and the two-byte length, and remembers where the length
        /// sits and its value so AddField can patch it.
        /// </summary>
        private void AddStartPoint(int lenght)
        {
            AddByte(3);
            // Count is read after the start byte is added, so this position is the first length
            // byte.
            _lenghtPosition = _stream.Count;
            _lenghtReference = lenght;
            AddReferenceLength(BitConverter.GetBytes(lenght));
        }
        /// <summary>
        /// Writes one field as a two-byte length, a zero and the UTF-8 text. If the text has
        /// multi-byte characters, the record length from AddStartPoint is raised by the extra
        /// bytes. For example, a 6-character name with one umlaut encodes to 7 bytes, so the record
        /// length grows by 1 and the field length is 7.
        /// </summary>
        private void AddField(string text)
        {
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
            if (bytes.Length > text.Length)
            {
                // Removes the two stored length bytes. Both new bytes are inserted at the same
                // index, which leaves the second (high) byte before the first, the same order
                // AddReferenceLength writes. Only the low two bytes of the new value are kept.
                _stream.RemoveRange(_lenghtPosition, 2);
                int index = 0;
                foreach (byte b in BitConverter.GetBytes(bytes.Length - text.Length+_lenghtReference))
                {
                    index++;
                    if (index == 1)
                        _stream.Insert(_lenghtPosition, b);

                    if (index == 2)
                        _stream.Insert(_lenghtPosition, b);
                }
                // Stores the new total so later fields of the same record add onto it, not onto
                // the original value.
                _lenghtReference = bytes.Length - text.Length+_lenghtReference;
            }
            // The field length is the UTF-8 byte count, not the character count.
            AddFieldLength(BitConverter.GetBytes(bytes.Length));
            AddByte(0);
            AddBytesText(bytes);
        }
        /// <summary>
        /// Writes one header value for a part. It starts from a base of 255, or 252 for part 1 (254
        /// for journal articles), or 63 for part 7, and subtracts the numeric value of every marker
        /// in the list, None included. The type of the first element picks the case.
        /// </summary>
        private void AddFieldsInfos(ArrayList fields)
        {
            int i = 0;
            bool first = true;
            // Relies on the seeded None entry; on an empty list this index access throws.
            string t = fields[0].GetType().Name;

            switch (t)
            {
                case "EndNotePart1Fields":
                    foreach (EndNotePart1Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 252;
                            if (_isJournalArticle == true)
                                i = i + 2;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart2Fields":
                    foreach (EndNotePart2Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 255;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart3Fields":
                    foreach (EndNotePart3Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 255;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart4Fields":
                    foreach (EndNotePart4Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 255;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart5Fields":
                    foreach (EndNotePart5Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 255;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart6Fields":
                    foreach (EndNotePart6Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 255;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;

                case "EndNotePart7Fields":
                    foreach (EndNotePart7Fields item in fields)
                    {
                        if (first == true)
                        {
                            i = i + 63;
                            first = false;
                        }
                        i = i - (int)item;
                    }
                    break;
            }
            // AddBytes writes only up to the highest non-zero byte, so a result from 0 to 255
            // takes one byte.
            AddBytes(BitConverter.GetBytes(i));
        }
        private void AddByte(byte b) { _stream.Add(b); }
        /// <summary>
        /// Appends the low bytes of a little-endian four-byte array up to the highest non-zero byte
        /// among indexes 1 to 3, and always at least one byte. For 300, {2C,01,00,00} gives start 2
        /// and writes 2C 01; for 0, a single 00 is written. The array must have at least four
        /// elements.
        /// </summary>
        private void AddBytes(byte[] bytes)
        {
            int start = 1;
            if (bytes[1] != 0)
                start = 2;
            if (bytes[2] != 0)
                start = 3;
            if (bytes[3] != 0)
                start = 4;

            // start counts down how many leading bytes are still to be written.
            foreach (byte b in bytes)
            {
                if (start > 0)
                    _stream.Add(b);
                start--;
            }
        }
        /// <summary>
        /// Keeps only the first two bytes of a BitConverter array in array order, which on
        /// little-endian machines is low byte first.
        /// </summary>
        private void AddFieldLength(byte[] bytes)
        {
            int index = 0;
            foreach (byte b in bytes)
            {
                index++;
                if (index == 1)
                    _stream.Add(b);
                if (index == 2)
                    _stream.Add(b);
            }
        }
        /// <summary>
        /// Writes the first two bytes in reverse: the first byte is appended, then the second is
        /// inserted before it, so a length of 300 becomes 01 2C.
        /// </summary>
        private void AddReferenceLength(byte[] bytes)
        {
            int index = 0;
            foreach (byte b in bytes)
            {
                index++;
                if (index == 1)
                    _stream.Add(b);
                if (index == 2)
                    _stream.Insert(_stream.Count - 1, b);
            }
        }
        /// <summary>
        /// Copies the UTF-8 text bytes unchanged onto the end of the byte list.
        /// </summary>
        private void AddBytesText(byte[] bytes)
        {
            int index = 0;
            foreach (byte b in bytes)
            {
                index++;
                _stream.Add(b);
            }
        }
        /// <summary>
        /// Encodes every reference into _stream and writes the file only after the last one, so a
        /// cancelled run returns false before anything reaches the output stream. Any exception,
        /// including the one First() raises on an empty reference list, is tracked and turns the
        /// result to false.
        /// </summary>
        public override async Task<bool> ExportAsync(Stream stream, CancellationToken token, IProgress<PercentageAndTextProgressInfo> progress)
        {
            try
            {
                _references = ((FileExportDataExchangeProperty)DataExchangeProperty).ExportReferences;

                // Cloud projects need their remote attachments cached before
                // ReadReferenceInfosAsync copies files. Only the first reference's project type is
                // checked.
                if (_references.First().Project.ProjectType == ProjectType.DesktopCloud)
                    await DownloadAllAttachment(_references, token);

                _fileName = ((FileExportDataExchangeProperty)DataExchangeProperty).FileName;
                int exportCount = 1;
                int count = _references.Count();

                _referenceNumber = 1;
                foreach (Reference reference in _references)
                {
                    // The 1-based counter becomes the record number, so the third reference is
                    // record 3.
                    _referenceNumber = exportCount;
                    // ParseReferenceType must run first: it sets the type code and journal flag
                    // that ReadReferenceInfosAsync and AddReference both read.
                    ParseReferenceType(reference.ReferenceType);
                    await ReadReferenceInfosAsync(reference);
                    AddReference();

                    // Cancellation is checked only after a whole reference has been encoded.
                    if (token.IsCancellationRequested)
                        return false;

                    // Integer percentage: reference 3 of 4 reports 75, and the last reference
                    // always reports 100.
                    progress.ReportSafe(100 * exportCount / count);

                    exportCount++;
                }

                WriteStream(stream);
            }
            catch (Exception ex)
            {
                ex.TrackException();
                _exportSuccessful = false;
            }
            return _exportSuccessful;
        }
        /// <summary>
        /// This is the base record length before AddField adjusts it for UTF-8. Each field counts
        /// its character length plus 3 (two length bytes and a zero). Then 2 or 4 is added for the
        /// type bytes, plus 2, 7 and 4, minus 4. For example, a journal article with fields of 5
        /// and 10 characters gives 8 + 13 + 2 + 2 + 7 + 4 − 4 = 32.
        /// </summary>
        /// <summary>
        /// Cloud projects keep their attachments on the server: every remote attachment of the
        /// exported references is cached locally first, so its PDF can be copied into the export's
        /// data folder. An attachment that cannot be cached is left out of the export (it is
        /// skipped later as a missing file), it never stops the export.
        /// </summary>
        private static async Task DownloadAllAttachment(IEnumerable<Reference> references, CancellationToken token)
        {
            // Collects the remote attachment addresses of all references into a list before any
            // download starts.
            var addresses = references
                .SelectMany(reference => reference.Locations)
                .Where(location => location.LocationType == LocationType.ElectronicAddress && location.Address != null && location.Address.LinkedResourceType == LinkedResourceType.AttachmentRemote)
                .Select(location => location.Address)
                .ToList();

            foreach (var address in addresses)
            {
                // Cancellation is checked before each download. The catch filter lets cancellation
                // exceptions reach ExportAsync, while other failures are only tracked.
                token.ThrowIfCancellationRequested();
                try
                {
                    await address.CacheAsync();
                }
                catch (Exception ex) when (ex is not OperationCanceledException)
                {
                    ex.TrackException();
                }
            }
        }

        /// <summary>
        /// Counts characters, not bytes, which is why AddField has to raise the stored length for
        /// multi-byte text.
        /// </summary>
        private int GetReferenceLength(List<string> fields)
        {
            int length = 0;
            foreach (string field in fields)
                length = length + field.Length + 3;
            if (_isJournalArticle == true)
                length = length + 2;
            else
                length = length + 4;
            length = length + 2;
            length = length + 7;
            length = length + 4;
            return length - 4;
        }
        /// <summary>
        /// Maps the reference type to the code written into the record and tested throughout
        /// ReadReferenceInfosAsync. Journal articles return early with code 0 and the journal flag
        /// set; every other type clears the flag first.
        /// </summary>
        private void ParseReferenceType(ReferenceType referenceType)
        {
            if (referenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle)
            {
                _isJournalArticle = true;
                _referenceType = 0;
                return;
            }
            _isJournalArticle = false;

            switch (referenceType.ReferenceTypeId)
            {
                case ReferenceTypeId.Book:
                    _referenceType = 1;
                    break;
                case ReferenceTypeId.Thesis:
                    _referenceType = 2;
                    break;
                case ReferenceTypeId.ConferenceProceedings:
                    _referenceType = 3;
                    break;
                case ReferenceTypeId.PersonalCommunication:
                    _referenceType = 4;
                    break;
                case ReferenceTypeId.NewspaperArticle:
                    _referenceType = 5;
                    break;
                case ReferenceTypeId.ComputerProgram:
                    _referenceType = 6;
                    break;
                case ReferenceTypeId.BookEdited:
                    _referenceType = 9;
                    break;
                case ReferenceTypeId.Map:
                    _referenceType = 11;
                    break;
                case ReferenceTypeId.AudioOrVideoDocument:
                    _referenceType = 12;
                    break;
                case ReferenceTypeId.Patent:
                    _referenceType = 15;
                    break;
                case ReferenceTypeId.InternetDocument:
                    _referenceType = 16;
                    break;
                case ReferenceTypeId.Manuscript:
                    _referenceType = 20;
                    break;
                case ReferenceTypeId.Movie:
                    _referenceType = 21;
                    break;
                case ReferenceTypeId.StatuteOrRegulation:
                    _referenceType = 22;
                    break;
                case ReferenceTypeId.Contribution:
                    _referenceType = 7;
                    break;
                case ReferenceTypeId.CollectedWorks:
                    _referenceType = 35;
                    break;
                case ReferenceTypeId.UnpublishedWork:
                    _referenceType = 10;
                    break;
                // Types without their own code share 31, which ReadReferenceInfosAsync treats as
                // the generic case for title and subtitle handling.
                default:
                    _referenceType = 31;
                    break;
            }
        }
        /// <summary>
        /// Formats people as "Last, First Middle", leaving out empty first or middle names, and
        /// joins several people with a carriage return. Two people, Smith John and Doe, give
        /// "Smith, John\rDoe"; an empty list gives an empty string.
        /// </summary>
        private string ParsePerson(IList<Person> persons)
        {
            string s = string.Empty;
            if (persons.Count == 1)
            {
                s = persons[0].LastName;
                if (string.IsNullOrEmpty(persons[0].FirstName) == false)
                    s = s + ", " + persons[0].FirstName;
                if (string.IsNullOrEmpty(persons[0].MiddleName) == false)
                    s = s + " " + persons[0].MiddleName;
            }
            else
            {
                foreach (Person person in persons)
                {
                    s = s + person.LastName;
                    if (string.IsNullOrEmpty(person.FirstName) == false)
                        s = s + ", " + person.FirstName;
                    if (string.IsNullOrEmpty(person.MiddleName) == false)
                        s = s + " " + person.MiddleName;

                    // Compares object references, so the separator is left out only after the
                    // list's last Person object.
                    if (person != persons[persons.Count - 1])
                        s = s + "\r";
                }
            }
            return s;
        }
        /// <summary>
        /// Fills _fields and the seven part lists for one reference. Each present value adds its
        /// marker and its text in the same step, and the blocks run from part 1 to part 7, so field
        /// order matches part order. Many blocks fall back to the parent reference when the
        /// reference's own value is empty. The type code from ParseReferenceType decides which
        /// source fills a slot.
        /// </summary>
        private async Task ReadReferenceInfosAsync(Reference reference)
        {
            // The lists are reused for every reference, so the previous reference's values must go
            // first.
            _fields.Clear();
            _fieldInfosPart1.Clear();
            _fieldInfosPart2.Clear();
            _fieldInfosPart3.Clear();
            _fieldInfosPart4.Clear();
            _fieldInfosPart5.Clear();
            _fieldInfosPart6.Clear();
            _fieldInfosPart7.Clear();

            // Seeds each list with its None marker so AddFieldsInfos can identify the part by
            // element type.
            _fieldInfosPart1.Add(EndNotePart1Fields.None);
            _fieldInfosPart2.Add(EndNotePart2Fields.None);
            _fieldInfosPart3.Add(EndNotePart3Fields.None);
            _fieldInfosPart4.Add(EndNotePart4Fields.None);
            _fieldInfosPart5.Add(EndNotePart5Fields.None);
            _fieldInfosPart6.Add(EndNotePart6Fields.None);
            _fieldInfosPart7.Add(EndNotePart7Fields.None);

            if (reference.Authors.Any() && string.IsNullOrEmpty(reference.Authors.ToString()) == false)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Authors);
                _fields.Add(ParsePerson(reference.Authors));

            }
            // Theses (code 2) put their full date in the year slot; other types use their own
            // year, then the parent's year.
            if (_referenceType == 2 && string.IsNullOrEmpty(reference.Date) == false)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Year);
                _fields.Add(reference.Date);
            }
            else if (reference.Year.Length > 0)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Year);
                _fields.Add(reference.Year);
            }
            else if ((reference.ParentReference != null) && (string.IsNullOrEmpty(reference.ParentReference.Year) == false))

            {

                _fieldInfosPart1.Add(EndNotePart1Fields.Year);
                _fields.Add(reference.ParentReference.Year);
            }
            if (reference.Title.Length > 0)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Title);

                string value = reference.Title;
                // The subtitle and, except for theses, the title supplement are joined onto the
                // title with ": ", as in "Title: Sub: Supplement". Generic types (31) and statutes
                // keep the bare title and send the subtitle to the subtitle slot below.
                if (_referenceType != 31 && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.StatuteOrRegulation)
                {
                    if (string.IsNullOrEmpty(reference.Subtitle) == false)
                        value = value + ": " + reference.Subtitle;
                    if (string.IsNullOrEmpty(reference.TitleSupplement) == false && _referenceType != 2)
                        value = value + ": " + reference.TitleSupplement;
                }
                _fields.Add(value);
            }

            // Prefers the page range when the type has that core field and a start page. Otherwise
            // it uses a page count, still writing the range if it has a start page.
            if (reference.HasCoreField(ReferenceTypeCoreFieldId.PageRange) && (string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()) == false))
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Pages);
                _fields.Add(reference.PageRange.ToString());
            }
            else if (string.IsNullOrEmpty(reference.PageCount.ToString()) == false)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Pages);
                if (string.IsNullOrEmpty(reference.PageRange.StartPage.ToString()) == false)
                    _fields.Add(reference.PageRange.ToString());
                else
                    _fields.Add((string)reference.PageCount);
            }
            // The Subtitle marker carries a different value depending on type: SpecificField1 for
            // theses, the periodical name for journal and newspaper articles, or the subtitle for
            // generic types and statutes.
            if (_referenceType == 2 && string.IsNullOrEmpty(reference.SpecificField1) == false)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                _fields.Add(reference.SpecificField1);
            }
            else if (reference.Subtitle.Length > 0 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
            {
                if ((reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.JournalArticle || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle) && reference.Periodical != null)
                {
                    _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                    _fields.Add(reference.Periodical.Name);
                }
                else if (_referenceType == 31 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.StatuteOrRegulation)
                {
                    if (string.IsNullOrEmpty(reference.Subtitle) == false)
                    {
                        _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                        _fields.Add(reference.Subtitle);
                    }
                }
            }
            // Book-like types (codes 1, 9 and 35) and audio/video, internet and unpublished
            // documents put their series title in the Subtitle slot. Other types put it in part 3
            // further down.
            if (_referenceType == 1 || _referenceType == 9 || _referenceType == 35 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.AudioOrVideoDocument
                            || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork)
            {
                if (reference.SeriesTitle != null)
                {
                    _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                    _fields.Add(reference.SeriesTitle.ToString());
                }
            }
            // Conference proceedings add SpecificField7 under the same Subtitle marker.
            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings && string.IsNullOrEmpty(reference.SpecificField7) == false)
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                _fields.Add(reference.SpecificField7);
            }
            // Contributions (code 7) take the parent's title only if no Subtitle value was added
            // yet.
            if ((reference.ParentReference != null) && (_referenceType == 7 && (string.IsNullOrEmpty(reference.ParentReference.Title) == false) && _fieldInfosPart1.Contains(EndNotePart1Fields.Subtitle) == false))
            {
                _fieldInfosPart1.Add(EndNotePart1Fields.Subtitle);
                _fields.Add(reference.ParentReference.Title);
            }
            // Book-like types and unpublished works store their volume under the Number marker;
            // all others use Volume.
            if (reference.Volume.Length > 0)
            {
                if (_referenceType == 9 || _referenceType == 1 || _referenceType == 35 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork)
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Number);
                    _fields.Add(reference.Volume);
                }
                else
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Volume);
                    _fields.Add(reference.Volume);
                }
            }
            // A parent volume is added as a Number entry whether or not the reference has its own
            // volume.
            if ((reference.ParentReference != null) && (string.IsNullOrEmpty(reference.ParentReference.Volume) == false))

            {

                _fieldInfosPart2.Add(EndNotePart2Fields.Number);
                _fields.Add(reference.ParentReference.Volume);
            }
            // Newspaper issue numbers go to Edition. Internet documents never export Number; they
            // put their access date in that slot instead.
            if (reference.Number.Length > 0 && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.InternetDocument)
            {
                if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.NewspaperArticle)
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Edition);
                    _fields.Add(reference.Number);
                }
                else
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Number);
                    _fields.Add(reference.Number);
                }
            }
            else if (!string.IsNullOrEmpty(reference.AccessDate) && reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Number);
                _fields.Add(reference.AccessDate);
            }
            if (reference.NumberOfVolumes.Length > 0)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.NumberOfVolumes);
                _fields.Add(reference.NumberOfVolumes);
            }
            else if ((reference.ParentReference != null) && (string.IsNullOrEmpty(reference.ParentReference.NumberOfVolumes) == false))

            {

                _fieldInfosPart2.Add(EndNotePart2Fields.NumberOfVolumes);
                _fields.Add(reference.ParentReference.NumberOfVolumes);
            }
            // Audio/video, internet, movie and unpublished types skip this branch. The first two
            // may export series title editors instead, and movie editors are handled in part 3.
            if (reference.Editors.Any() && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.AudioOrVideoDocument && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.InternetDocument
                            && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.Movie && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.UnpublishedWork)
            {
                // Editors of edited books and collected works are treated as authors in part 1,
                // not as editors in part 2.
                if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.BookEdited || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.CollectedWorks)
                {
                    // If authors were present they were added first, so _fields[0] holds the
                    // author text, and the editors are appended to it after a carriage return.
                    if (_fieldInfosPart1.Contains(EndNotePart1Fields.Authors) == false)
                    {
                        // Without authors, the editors go first: the marker right after None and
                        // the text at index 0, keeping marker and field order aligned.
                        _fieldInfosPart1.Insert(1, EndNotePart1Fields.Authors);
                        _fields.Insert(0, ParsePerson(reference.Editors));
                    }
                    else
                        _fields[0] = _fields[0] + "\r" + ParsePerson(reference.Editors);
                }
                else
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Editors);
                    _fields.Add(ParsePerson(reference.Editors));
                }
            }
            else if ((reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.AudioOrVideoDocument || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.InternetDocument) && (reference.SeriesTitleEditors != null) && reference.SeriesTitleEditors.Any())
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Editors);
                _fields.Add(ParsePerson(reference.SeriesTitleEditors));
            }
            else if (reference.ParentReference != null)
            {
                if (string.IsNullOrEmpty(reference.ParentReference.Editors.ToString()) == false)
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Editors);
                    _fields.Add(ParsePerson(reference.ParentReference.Editors));
                }
            }
            else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.PersonalCommunication && reference.Collaborators.Any())
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Editors);
                _fields.Add(ParsePerson(reference.Collaborators));
            }
            if (_referenceType == 1 || _referenceType == 9 || _referenceType == 35 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.UnpublishedWork)
            {
                if ((reference.SeriesTitleEditors != null) && reference.SeriesTitleEditors.Any())
                {
                    // Every branch above that sets the Editors flag adds its field last, so the
                    // series title editors are joined onto that field instead of a second flag.
                    if (_fieldInfosPart2.Contains(EndNotePart2Fields.Editors))
                        _fields[_fields.Count - 1] = _fields[_fields.Count - 1] + "\r" + ParsePerson(reference.SeriesTitleEditors);
                    else
                    {
                        _fieldInfosPart2.Add(EndNotePart2Fields.Editors);
                        _fields.Add(ParsePerson(reference.SeriesTitleEditors));
                    }
                }
            }
            // Conference proceedings keep their place of publication out of this slot. They export
            // SpecificField1 here and the place under Custom1 in part 4.
            if (reference.PlaceOfPublication.Length > 0 && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ConferenceProceedings)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.PlaceOfPublication);
                _fields.Add(reference.PlaceOfPublication);
            }
            else if ((reference.ParentReference != null) && (string.IsNullOrEmpty(reference.ParentReference.PlaceOfPublication) == false))
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.PlaceOfPublication);
                _fields.Add(reference.ParentReference.PlaceOfPublication);
            }
            if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings && string.IsNullOrEmpty(reference.SpecificField1) == false)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.PlaceOfPublication);
                _fields.Add(reference.SpecificField1);
            }
            // Theses list their organisations as publisher; other types use their own publishers,
            // else the parent's.
            if (_referenceType == 2 && reference.Organizations.Any())
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Publisher);
                _fields.Add(reference.Organizations.ToString());
            }
            else if (reference.Publishers.Any())
            {
                string value = reference.Publishers.ToString();
                if (string.IsNullOrEmpty(value) == false)
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Publisher);
                    _fields.Add(value);
                }
            }
            else if (reference.ParentReference != null)
            {
                string value = reference.ParentReference.Publishers.ToString();
                if (string.IsNullOrEmpty(value) == false)
                {
                    _fieldInfosPart2.Add(EndNotePart2Fields.Publisher);
                    _fields.Add(value);
                }
            }
            // Collaborators are exported only for personal communications and movies.
            if (reference.Collaborators.Any() && reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.PersonalCommunication)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Collaborators);
                _fields.Add(ParsePerson(reference.Collaborators));
            }
            else if (reference.Collaborators.Any() && reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Movie)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Collaborators);
                _fields.Add(ParsePerson(reference.Collaborators));
            }
            // Edition falls back to the parent's edition and then, for computer programs, to
            // SpecificField4.
            if (string.IsNullOrEmpty(reference.Edition) == false)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Edition);
                _fields.Add(reference.Edition);
            }
            else if ((reference.ParentReference != null) && (string.IsNullOrEmpty(reference.ParentReference.Edition) == false))

            {

                _fieldInfosPart2.Add(EndNotePart2Fields.Edition);
                _fields.Add(reference.ParentReference.Edition);
            }
            else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ComputerProgram && string.IsNullOrEmpty(reference.SpecificField4) == false)
            {
                _fieldInfosPart2.Add(EndNotePart2Fields.Edition);
                _fields.Add(reference.SpecificField4);
            }
            if (reference.Keywords.Any())
            {
                string value = reference.Keywords.ToString();
                if (string.IsNullOrEmpty(value) == false)
                {
                    _fieldInfosPart3.Add(EndNotePart3Fields.Keywords);
                    // Each "; " separator becomes a carriage return, the same separator
                    // ParsePerson uses between people, so "a; b" becomes "a\rb".
                    _fields.Add(value.Replace("; ", "\r").Trim());
                }
            }
            // For theses the title supplement becomes the type of work instead of part of the
            // title.
            if (_referenceType == 2 && string.IsNullOrEmpty(reference.TitleSupplement) == false)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.TypeOfWork);
                _fields.Add(reference.TitleSupplement);
            }
            // Theses already used the date in the year slot, so they get no separate Date.
            // Conference proceedings without a date fall back to SpecificField4.
            if (reference.Date.Length > 0 && _referenceType != 2)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.Date);
                _fields.Add(reference.Date);
            }
            else if (string.IsNullOrEmpty(reference.SpecificField4) == false && reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.Date);
                _fields.Add(reference.SpecificField4);
            }
            if (string.IsNullOrEmpty(reference.Abstract.Text) == false)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.Abstract);
                _fields.Add(reference.Abstract.Text);
            }
            if (string.IsNullOrEmpty(reference.OnlineAddress) == false)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.URL);
                _fields.Add(reference.OnlineAddress);
            }
            // The series title is added here only for types that did not put it in the Subtitle
            // slot above.
            if ((reference.SeriesTitle != null) && _referenceType != 1 && _referenceType != 9 && _referenceType != 35 && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.AudioOrVideoDocument
                            && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.InternetDocument && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.UnpublishedWork)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.SeriesTitle);
                _fields.Add(reference.SeriesTitle.ToString());
            }
            // Editors of theses and movies are exported as others involved.
            if ((_referenceType == 2 || reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.Movie) && reference.Editors.Any())
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.OthersInvolved);
                _fields.Add(ParsePerson(reference.Editors));
            }
            else if (reference.OthersInvolved.Any() && string.IsNullOrEmpty(reference.OthersInvolved.ToString()) == false)
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.OthersInvolved);
                _fields.Add(ParsePerson(reference.OthersInvolved));
            }
            // Contributions add the parent's series title and its editors; conference proceedings
            // add their own series title editors.
            if (_referenceType == 7 && (reference.ParentReference != null))
            {
                if (reference.ParentReference.SeriesTitle != null)
                {
                    _fieldInfosPart3.Add(EndNotePart3Fields.SeriesTitle);
                    _fields.Add(reference.ParentReference.SeriesTitle.ToString());
                }
                if ((reference.ParentReference.SeriesTitleEditors != null) && reference.ParentReference.SeriesTitleEditors.Any())
                {
                    _fieldInfosPart3.Add(EndNotePart3Fields.OthersInvolved);
                    _fields.Add(ParsePerson(reference.ParentReference.SeriesTitleEditors));
                }
            }
            else if (_referenceType == 3 && (reference.SeriesTitleEditors != null) && reference.SeriesTitleEditors.Any())
            {
                _fieldInfosPart3.Add(EndNotePart3Fields.OthersInvolved);
                _fields.Add(ParsePerson(reference.SeriesTitleEditors));
            }

            // Collects several free-text fields into one notes value, each on its own line.
            StringBuilder notesValueSB = new StringBuilder();

            // Every part is prefixed with a newline; the Trim below removes the one before the
            // first part and trailing whitespace.
            if (string.IsNullOrEmpty(reference.Notes) == false)
                notesValueSB.Append("\n" + reference.Notes);

            if (string.IsNullOrEmpty(reference.CustomField1) == false)
                notesValueSB.Append("\n" + reference.CustomField1);

            if (string.IsNullOrEmpty(reference.CustomField2) == false)
                notesValueSB.Append("\n" + reference.CustomField2);

            if (string.IsNullOrEmpty(reference.CustomField3) == false)
                notesValueSB.Append("\n" + reference.CustomField3);

            if (string.IsNullOrEmpty(reference.CustomField4) == false)
                notesValueSB.Append("\n" + reference.CustomField4);

            if (string.IsNullOrEmpty(reference.CustomField5) == false)
                notesValueSB.Append("\n" + reference.CustomField5);

            if (string.IsNullOrEmpty(reference.CustomField6) == false)
                notesValueSB.Append("\n" + reference.CustomField6);

            if (string.IsNullOrEmpty(reference.CustomField7) == false)
                notesValueSB.Append("\n" + reference.CustomField7);

            if (string.IsNullOrEmpty(reference.CustomField8) == false)
                notesValueSB.Append("\n" + reference.CustomField8);

            if (string.IsNullOrEmpty(reference.CustomField9) == false)
                notesValueSB.Append("\n" + reference.CustomField9);

            if (string.IsNullOrEmpty(reference.Evaluation.Text) == false)
                notesValueSB.Append("\n" + reference.Evaluation.Text);

            if (string.IsNullOrEmpty(reference.Price) == false)
                notesValueSB.Append("\n" + reference.Price);

            if (string.IsNullOrEmpty(reference.UniformTitle) == false)
                notesValueSB.Append("\n" + reference.UniformTitle);

            if (string.IsNullOrEmpty(reference.TitleInOtherLanguages) == false)
                notesValueSB.Append("\n" + reference.TitleInOtherLanguages);

            if (string.IsNullOrEmpty(reference.SourceOfBibliographicInformation) == false)
                notesValueSB.Append("\n" + reference.SourceOfBibliographicInformation);

            if (string.IsNullOrEmpty(reference.StorageMedium) == false)
                notesValueSB.Append("\n" + reference.StorageMedium);

            // Non-thesis title supplements also go into the notes; theses export theirs as type of
            // work.
            if (_referenceType != 2 && string.IsNullOrEmpty(reference.TitleSupplement) == false)
                notesValueSB.Append("\n" + reference.TitleSupplement);

            // Remote URI locations are listed in the notes as well.
            foreach (Location location in reference.Locations)
            {
                if (location.Address.LinkedResourceType == LinkedResourceType.RemoteUri)
                    notesValueSB.Append("\n" + (string)location.Address);
            }
            string notesValue = notesValueSB.ToString().Trim();

            if (string.IsNullOrEmpty(notesValue) == false)
            {
                _fieldInfosPart4.Add(EndNotePart4Fields.Notes);
                _fields.Add(notesValue);
            }
            // ISBN falls back to the parent's ISBN; a whitespace-only ISBN on the reference itself
            // counts as empty.
            if (string.IsNullOrWhiteSpace((string)reference.Isbn) == false)
            {
                _fieldInfosPart4.Add(EndNotePart4Fields.ISBN);
                _fields.Add((string)reference.Isbn);
            }
            else if ((reference.ParentReference != null) && (string.IsNullOrEmpty((string)reference.ParentReference.Isbn) == false))

            {

                _fieldInfosPart4.Add(EndNotePart4Fields.ISBN);
                _fields.Add((string)reference.ParentReference.Isbn);
            }
            // Custom1 holds SpecificField1 for types other than theses and conference proceedings,
            // and the place of publication for conference proceedings.
            if (_referenceType != 2 && reference.SpecificField1.Length > 0 && reference.ReferenceType.ReferenceTypeId != ReferenceTypeId.ConferenceProceedings)
            {
                _fieldInfosPart4.Add(EndNotePart4Fields.Custom1);
                _fields.Add(reference.SpecificField1);
            }
            else if (reference.ReferenceType.ReferenceTypeId == ReferenceTypeId.ConferenceProceedings && string.IsNullOrEmpty(reference.PlaceOfPublication) == false)
            {
                _fieldInfosPart4.Add(EndNotePart4Fields.Custom1);
                _fields.Add(reference.PlaceOfPublication);
            }
            if (string.IsNullOrEmpty(reference.ParallelTitle) == false)
            {
                _fieldInfosPart4.Add(EndNotePart4Fields.AlternateTitle);
                _fields.Add(reference.ParallelTitle);
            }
            if (reference.Locations.Any())
            {
                string valueTemp = string.Empty;
                // Each library location becomes a "Library CallNumber" line, with just the call
                // number if the library is missing. The result is trimmed, so nothing is added
                // when all entries are blank.
                foreach (Location location in reference.Locations.Where(item => item.LocationType == LocationType.Library))
                    valueTemp = valueTemp + string.Format("{0} {1} \n", location.Library == null ? string.Empty : location.Library.Name, location.CallNumber);
                valueTemp = valueTemp.Trim();
                if (string.IsNullOrEmpty(valueTemp) == false)
                {
                    _fieldInfosPart5.Add(EndNotePart5Fields.CallNumber);
                    _fields.Add(valueTemp);
                }
            }
            if (reference.ShortTitle.Length > 0)
            {
                _fieldInfosPart5.Add(EndNotePart5Fields.ShortTitle);
                _fields.Add(reference.ShortTitle);
            }
            if (string.IsNullOrEmpty(reference.OriginalPublication) == false)
            {
                _fieldInfosPart5.Add(EndNotePart5Fields.OriginalPublication);
                _fields.Add(reference.OriginalPublication);
            }
            if (string.IsNullOrEmpty(reference.TextLinks) == false)
            {
                _fieldInfosPart5.Add(EndNotePart5Fields.ReviewedItem);
                _fields.Add(reference.TextLinks);
            }

            // A cover stored as a local file is converted to JPG in the data folder; only its file
            // name goes into the field.
            Uri coverUri = reference.CoverPath.Resolve();
            if (coverUri != null && coverUri.IsFile)
            {
                _fieldInfosPart6.Add(EndNotePart6Fields.Image);
                // Takes the text between the last backslash and the name's last four characters.
                // For C:\out\refs.enl this gives refs, so the folder is C:\out\refs.data\. The
                // path is expected to contain a backslash and a four-character extension.
                string folderName = "\\" + _fileName.Substring((_fileName.LastIndexOf("\\") + 1), _fileName.Length - _fileName.LastIndexOf("\\") - 5) + ".data\\";
                string fileNamePath = _fileName.Substring(0, _fileName.LastIndexOf("\\")) + folderName;

                string coverName = new FileInfo(coverUri.LocalPath).Name;
                // If a file of that name already exists, a tick-count name is used instead, so the
                // save targets a different path.
                if (File.Exists(fileNamePath + coverName) == true)
                    coverName = "Cover_" + Environment.TickCount.ToString() + ".jpg";

                if (Directory.Exists(fileNamePath) == false)
                    Directory.CreateDirectory(fileNamePath);

                fileNamePath = fileNamePath + coverName;

                ImageUtility.SaveAs(coverUri.GetLocalPathSafe(), fileNamePath, ImageFormat.JPG);

                _fields.Add(coverName);
            }
            if (string.IsNullOrEmpty(reference.Doi) == false)
            {
                _fieldInfosPart6.Add(EndNotePart6Fields.ElectronicResourceNumber);
                _fields.Add(reference.Doi);
            }
            // All electronic locations are gathered into one LinkToPdf field, one entry per line.
            // The PDF subfolder of the data folder is created even if no entry ends up in it.
            if (reference.Locations.Any(item => item.LocationType == LocationType.ElectronicAddress))
            {
                StringBuilder value = new StringBuilder();
                string folderName = _fileName.Substring((_fileName.LastIndexOf("\\") + 1), _fileName.Length - _fileName.LastIndexOf("\\") - 5) + ".data\\PDF";
                DirectoryInfo directory = new DirectoryInfo(Path.Combine(_fileName.Substring(0, _fileName.LastIndexOf("\\")), folderName));
                if (directory.Exists == false) { directory.Create(); }
                // Locations whose address does not resolve to a URI are skipped.
                foreach (var item in reference.Locations.Where(item => item.LocationType == LocationType.ElectronicAddress).Select(item => new { item, uri = item.Address.Resolve() }).Where(a => a.uri != null).Select(a => new { Location = a.item, Uri = a.uri }))
                {
                    switch (item.Location.Address.LinkedResourceType)
                    {
                        case LinkedResourceType.AbsoluteFileUri:
                        case LinkedResourceType.AttachmentFile:
                            try
                            {
                                if (item.Uri.IsExistingFile() is false)
                                    continue;
                                string newFilePath = Path2.GetUniqueFilePath(directory.FullName, Path.GetFileName((string)item.Location.Address), null);
                                File.Copy(item.Uri.LocalPath, newFilePath);
                                if (value.Length > 0)
                                    value.Append("\r\n");
                                value.Append($"internal-pdf://{Path.GetFileName(newFilePath)}");
                                continue;
                            }
                            catch
                                (Exception ex)
                            {
                                ex.TrackException();
                                continue;
                            }
                        // Relative file URIs are written as their unescaped path, so %20 becomes a
                        // space.
                        case LinkedResourceType.RelativeFileUri:
                            if (value.Length > 0)
                                value.Append("\r\n");
                            string filePath = Uri.UnescapeDataString(item.Uri.AbsolutePath);
                            value.Append(filePath);
                            continue;
                    }
                    // Any other address type falls out of the switch and is written as its address
                    // string; the continue statements above skip this step for the file cases.
                    if (value.Length > 0)
                        value.Append("\r\n");
                    value.Append((string)item.Location.Address);
                }

                if (value.Length != 0)

                {
                    _fieldInfosPart6.Add(EndNotePart6Fields.LinkToPdf);
                    _fields.Add(value.ToString());
                }
            }
            // Translated title and translators fill part 6 after the image, DOI and links.
            if (reference.TranslatedTitle.Length > 0)
            {
                _fieldInfosPart6.Add(EndNotePart6Fields.TranslatedTitle);
                _fields.Add(reference.TranslatedTitle);
            }
            if (reference.Translators.Any())
            {
                _fieldInfosPart6.Add(EndNotePart6Fields.TranslatedAuthor);
                _fields.Add(ParsePerson(reference.Translators));
            }
            // Part 7 holds language, access date and the modification text; fetching that text is
            // the only awaited step in this method.
            if (reference.Language.Length > 0)
            {
                _fieldInfosPart7.Add(EndNotePart7Fields.Language);
                _fields.Add(reference.Language);
            }
            if (reference.AccessDate.Length > 0)
            {
                _fieldInfosPart7.Add(EndNotePart7Fields.AccessDate);
                _fields.Add(reference.AccessDate);
            }
            string modificationText = await reference.GetModificationTextAsync();
            if (string.IsNullOrEmpty(modificationText) == false)
            {
                _fieldInfosPart7.Add(EndNotePart7Fields.LastModificationDate);
                _fields.Add(modificationText);
            }
        }
        /// <summary>
        /// Copies the collected bytes to the output one at a time through a one-byte buffer.
        /// Disposing the BinaryWriter also closes the given stream. A write failure is tracked and
        /// makes ExportAsync return false.
        /// </summary>
        private void WriteStream(Stream fs)
        {
            using (BinaryWriter writer = new BinaryWriter(fs, System.Text.Encoding.UTF8))
            {
                try
                {
                    byte[] b = new byte[1];
                    for (int i = 0; i < _stream.Count; i++)
                    {
                        // Each list element is a boxed byte; SetValue unboxes it into the buffer
                        // before the write.
                        b.SetValue(_stream[i], 0);
                        writer.Write(b);
                    }
                }
                catch (Exception ex)
                {
                    ex.TrackException();
                    _exportSuccessful = false;
                }
            }
        }


        #endregion
    }
}

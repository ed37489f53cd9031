/*
 * Turns a native record handle into text. ToString copies the raw or OPAC bytes out through the
 * native call, rewrites control bytes to readable delimiters, and for directory-based syntaxes
 * replaces the directory with tag prefixes in ParseContent. It then decodes the text with the
 * chosen format, expands escapes in ConvertHexString and applies Unicode normalization. OPAC
 * records, which are XML, are finally rewritten as one line per tag with a 999 line per holding. A
 * syntax passed to ToString replaces the stored one for later calls too.
 */
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Citavi.Settings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    internal class Z3950Record
    {
        /// <summary>
        /// On .NET Framework this attribute lets the catch receive access violations from reading
        /// the native pointer, turning them into a plain Exception. The native call is chosen by
        /// process bitness and sets length by reference; that many bytes are then copied one by one
        /// from the returned pointer.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        static unsafe byte[] GetBytes(IntPtr record, string type, ref int length)
        {
            try
            {
                IntPtr recordPointer = Environment.Is64BitProcess ? NativeMethods.GetRecordX64(record, type, ref length) : NativeMethods.GetRecordX86(record, type, ref length);
                byte* pb = (byte*)recordPointer.ToPointer();
                byte[] result = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    result[i] = *pb;
                    pb++;
                }
                return result;
            }
            catch
            {
                throw new Exception("Z3950Record: Failed getBytes");
            }
        }

        #region Variables
        IntPtr _record;
        /// <summary>
        /// Latin1 maps every byte to exactly one char and back, so strings made with it keep byte
        /// offsets, which ParseContent depends on.
        /// </summary>
        Encoding _sourceEncoding = Encoding.GetEncoding("Latin1");
        ImportRecordFormat _importRecordSyntax = ImportRecordFormat.Usmarc;
        CharSetConverter _charSetConverter = new CharSetConverter();
        #endregion

        #region Constructor
        internal Z3950Record(IntPtr record, ImportRecordFormat importRecordSyntax)
        {
            _record = record;
            _importRecordSyntax = importRecordSyntax;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Keeps only characters XML 1.0 allows: tab, LF, CR and the ranges 0x20–0xD7FF and
        /// 0xE000–0xFFFD. Surrogate halves fall outside both ranges, so characters beyond the Basic
        /// Multilingual Plane are dropped as well. Null in gives null out.
        /// </summary>
        private string RemoveTroublesomeCharacters(string in_string)
        {
            if (in_string == null)
                return null;
            StringBuilder builder = new StringBuilder();
            foreach (char c in in_string)
            {
                if ((c >= 0x0020 && c <= 0xD7FF) ||
                    (c >= 0xE000 && c <= 0xFFFD) ||
                    c == 0x0009 ||
                    c == 0x000A ||
                    c == 0x000D)
                    builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Converts the OPAC XML of a record to USMARC-like text.
        /// </summary>
        /// <param name="opacRecord">The OPAC record as XML.</param>
        private string ConvertOpacToUsMarc(string opacRecord)
        {
            XmlDocument doc = new XmlDocument();
            // Cleaning first keeps characters that XML forbids from reaching the parser.
            opacRecord = this.RemoveTroublesomeCharacters(opacRecord);
            doc.LoadXmlSafe(opacRecord);

        
            StringBuilder stringBuilder = new StringBuilder();

            // Leader.
            if (doc.GetElementsByTagName("controlfield").Count>0)
            {
                // Control fields from anywhere in the document become lines of the form "tag
                // text", e.g. tag 001 with text 123 gives "001 123".
                foreach (XmlElement controlField in doc.GetElementsByTagName("controlfield"))
                {
                            string leaderNumber = controlField.Attributes["tag"].Value;
                            stringBuilder.AppendLine($"{leaderNumber} {controlField.InnerText}");

                }
            }


            if (doc.GetElementsByTagName("record").Count>0  )
            {
                // Only data fields of the first record element are written; each becomes one line
                // with the tag and then every child as $code plus its text, e.g. tag 245 with
                // subfields a and b gives "245 $aTitle$bSub".
                if ((doc.GetElementsByTagName("record")[0] as XmlElement) is XmlElement record)
                {
                    foreach (XmlElement dataField in record.GetElementsByTagName("datafield"))
                    {
                        string dataFieldNumber = dataField.Attributes["tag"].Value;
                        stringBuilder.Append($"{dataFieldNumber} ");

                        foreach (XmlElement subField in dataField.ChildNodes)
                        {
                            string code = subField.Attributes["code"] == null ? string.Empty : subField.Attributes["code"].Value;
                            string innerText = subField.InnerText;
                            stringBuilder.Append($"${code}{innerText}");

                        }
                        stringBuilder.Append("\r\n");
                    }
                }
            }

            if (doc.GetElementsByTagName("holdings").Count>0 && (doc.GetElementsByTagName("holdings")[0] as XmlElement) is XmlElement holdings)
            {
       
                foreach (XmlElement holding in holdings.GetElementsByTagName("holding"))
                {
                    
                    string nodeName = "callNumber";
                    string callNumber = string.Empty; 
                    // The call number comes from callNumber, or from the first midspine element
                    // when callNumber is missing or empty; if neither is found it stays empty.
                    if (holding[nodeName] == null || holding[nodeName].InnerText == String.Empty)
                    {
                        nodeName = "midspine";
                    }

                    if (holding.GetElementsByTagName(nodeName).Count > 0 )
                    {
                        callNumber = holding.GetElementsByTagName(nodeName)[0].InnerText;

                    }

                    string publicNote = holding["publicNote"] == null ? String.Empty : holding["publicNote"].InnerText;
                    string localLocation = holding["localLocation"] == null
                        ? String.Empty
                        : holding["localLocation"].InnerText;
                    // A holding whose call number, location and public note are all empty writes
                    // nothing; otherwise the three go into subfields a, b and c of a 999 line.
                    if (!string.IsNullOrEmpty(localLocation) || !string.IsNullOrEmpty(publicNote) ||
                        !string.IsNullOrEmpty(callNumber))
                        stringBuilder.AppendLine($"999  $a{callNumber} $b{localLocation} $c{publicNote}");
                }


            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Syntaxes outside this list, such as the default Usmarc, go through ParseContent; the
        /// listed ones are converted as they are.
        /// </summary>
        private bool NeedParsing()
        {
            switch (_importRecordSyntax)
            {
                case ImportRecordFormat.Sutrs:
                case ImportRecordFormat.MAB2:
                case ImportRecordFormat.MAB:
                case ImportRecordFormat.Opac:
                case ImportRecordFormat.Picamarc:
                case ImportRecordFormat.Xml:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// After the 24-character leader, reads 12-character directory entries up to the first
        /// 0x1E, cuts the directory out, and inserts "\n", the entry's three-character tag and a
        /// space at each field's start offset. Input shorter than 40 characters, or any failure,
        /// gives an empty string.
        /// </summary>
        private string ParseContent(string content)
        {
            int pos = 0;
            try
            {
                // definierte Tags finden
                if (content.Length < 40) // kein Datensatz
                    return string.Empty;
                content = content.Remove(0, 24);

                ArrayList coordinations = new ArrayList();
                // Relies on the first 0x1E surviving the delimiter pass in ToString; without it
                // the loop runs past the end and the outer catch returns empty.
                do
                {
                    coordinations.Add(content.Substring(pos, 12));
                    pos += 12; 
                } while (Convert.ToByte(content[pos]) != 0x1E);

                // Only the directory is removed; the 0x1E that ended it stays at index 0.
                content = content.Remove(0, pos); // Fields entfernen
                pos = 0;
                int c = 0;
                string backup = content;
                try
                {
                    foreach (string s in coordinations)
                    {
                        // The offset is the last five digits of the entry plus 5 for each earlier
                        // insertion, since every inserted "\n" + tag + " " is five characters
                        // long. Example: the third entry (c = 2) with digits 00120 inserts at 10 +
                        // 120 = 130.
                        pos = (5 * c) + Convert.ToInt16(s.Substring(7, 1)) * 10000 + Convert.ToInt16(s.Substring(8, 1)) * 1000 + Convert.ToInt16(s.Substring(9, 1)) * 100 + Convert.ToInt16(s.Substring(10, 1)) * 10 + Convert.ToInt16(s.Substring(11, 1));
                        content = content.Insert(pos, "\n" + s.Substring(0, 3) + " ");
                        c++;
                    }
                }
                catch (Exception _e)
                {
                    // When an offset is not numeric or lies past the end, the insertions restart
                    // from the unchanged copy and read only the last four digits as the offset.
                    Telemetry.TrackException(_e, SeverityLevel.Warning, ExceptionFlow.HandledException);
                    content = backup;
                    c = 0;
                    pos = 0;
                    foreach (string s in coordinations)
                    {
                        pos = (5 * c) + Convert.ToInt16(s.Substring(8, 1)) * 1000 + Convert.ToInt16(s.Substring(9, 1)) * 100 + Convert.ToInt16(s.Substring(10, 1)) * 10 + Convert.ToInt16(s.Substring(11, 1));
                        content = content.Insert(pos, "\n" + s.Substring(0, 3) + " ");
                        c++;
                    }
                }
            }
            catch (Exception _e)
            {
                Telemetry.TrackException(_e, SeverityLevel.Error, ExceptionFlow.HandledException);
                return string.Empty;
            }
            return content;
        }

        /// <summary>
        /// Expands HTML numeric references and backslash escapes of four hex digits. Example:
        /// "M\00FCller" splits into "M" and "00FCller", 00FC parses as 252, and every "\00FC"
        /// becomes ü while the text after the digits stays. Pieces without four leading hex digits
        /// are left alone; any exception is swallowed and the text converted so far is returned.
        /// </summary>
        private string ConvertHexString(string record)
        {
            try
            {
                if (record.IndexOf("&#") != -1)
                    record = HttpUtility.HtmlDecode(record);

                if (record.IndexOf("\\") == -1)
                    return record;

                string[] matches = Regex.Split(record, @"\\", RegexOptions.Singleline);

                int number = 0;
                
                foreach (string match in matches)
                {
                    if ((match.Length >= 4) && (int.TryParse(match.Substring(0, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out number)))
                    {
                        char newChar = (char)number;
                        record = record.Replace("\\" + match.Substring(0, 4), newChar.ToString());
                    }

                }
            }
            catch
            {
            }
            return record;
        }

        #endregion

        /// <summary>
        /// textFormat 0 decodes through ConvertFromAnselString, 1 through ConvertFromMab2String,
        /// and any other value is taken as a code page for Encoding.GetEncoding. An empty raw
        /// record returns null; other failures are logged and rethrown.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        internal string ToString(int textFormat, SubEncoding subEncoding, ImportRecordFormat syntax = ImportRecordFormat.None)
        {
            try
            {
                // Only a starting value; the native call receives it by reference and the value it
                // leaves is used as the byte count.
                int length = 99;
                List<byte> bytes = new List<byte>();
                if (syntax != ImportRecordFormat.None)
                    _importRecordSyntax = syntax;

                if (_importRecordSyntax == ImportRecordFormat.Opac)
                {
                    byte[] opacRecord = GetBytes(_record, "opac", ref length);
                    // An empty OPAC record is retried as Usmarc; because that argument is stored,
                    // the record stays Usmarc for later calls as well.
                    if (length == 0)
                    {
                        Telemetry.TrackTrace("Opac-Format not supported for this record! Change Recordformat to \"USMARC\"", SeverityLevel.Verbose);
                        return ToString(textFormat, subEncoding, ImportRecordFormat.Usmarc);
                    }

                    bytes.AddRange(opacRecord);
                }
                else
                {
                    byte[] raw = GetBytes(_record, "raw", ref length);
                    bytes.AddRange(raw);
                    if (raw.Length == 0)
                    {
                        return null;
                    }
                }
               

                bool firstReferenceField = true;
                // MAB and MAB2 skip ParseContent, so their 24-byte leader is dropped here instead.
                if (_importRecordSyntax == ImportRecordFormat.MAB || _importRecordSyntax == ImportRecordFormat.MAB2)
                    bytes.RemoveRange(0, 24);

                // Field-Delimiter
                for (int pos = 0; pos < bytes.Count; pos++)
                {
                    // Each control byte is swapped for exactly one byte so positions still match
                    // directory offsets: 31 (ASCII unit separator) becomes '$', 29 a space, and 30
                    // (record separator) a space except its first occurrence, kept so ParseContent
                    // finds the end of the directory. For MAB and Picamarc every 30, the first
                    // included, becomes a newline. 0x9F becomes '$' only for textFormat 1 or
                    // Picamarc.
                    if (bytes[pos] == 31)
                        bytes[pos] = 36;
                    else if (bytes[pos] == 30)
                    {
                        if (!firstReferenceField)
                            bytes[pos] = 32;
                        else firstReferenceField = false;
                        if (_importRecordSyntax == ImportRecordFormat.MAB || _importRecordSyntax == ImportRecordFormat.Picamarc)
                            bytes[pos] = Convert.ToByte('\n');
                    }
                    else if (bytes[pos] == 29)
                        bytes[pos] = 32;
                    else if (textFormat == 1 && bytes[pos] == 0x9F)
                        bytes[pos] = 36;
                    else if (_importRecordSyntax == ImportRecordFormat.Picamarc && bytes[pos] == 0x9F)
                        bytes[pos] = 36;
                }

                // Parse content (find Tags etc.)
                string s = string.Empty;
                

                if (NeedParsing())
                {
                    if (textFormat != 0 && textFormat != 1)
                    {
                        // For a code page other than 0 or 1, the parsed text is turned back into
                        // Latin1 bytes, decoded with that code page, optionally passed through
                        // EACCEncoding, expanded and returned at once, skipping the steps below.
                        var content = Encoding.GetEncoding(textFormat).GetString(_sourceEncoding.GetBytes(ParseContent(_sourceEncoding.GetString(bytes.ToArray()))));
                        if(subEncoding != null && subEncoding.SubEncodingType == SubEncodingType.EACC)
                        {
                            content = EACCEncoding.GetString(Encoding.GetEncoding(textFormat).GetBytes(content), subEncoding);
                        }
                        return ConvertHexString(content).Normalize();
                    }
                    s = ParseContent(_sourceEncoding.GetString(bytes.ToArray()));
                }

                // Convert
                string result = string.Empty;
                if (textFormat == 0/*UTF-8*/)
                {
                    // An empty s means either no parsing or a failed parse; both fall back to the
                    // unparsed bytes read as Latin1.
                    if (s.Length > 0)
                    {
                        result = _charSetConverter.ConvertFromAnselString(s);
                        result = ConvertHexString(result).Normalize();
                    }
                    else
                    {
                        result = _charSetConverter.ConvertFromAnselString(System.Text.Encoding.GetEncoding("Latin1").GetString(bytes.ToArray()));
                        result = ConvertHexString(result).Normalize();
                    }
                }
                else if (textFormat == 1/*MAB2*/)
                {
                    if (s.Length > 0)
                    {
                        result = _charSetConverter.ConvertFromMab2String(s);
                        result = ConvertHexString(result).Normalize();
                    }
                    else
                    {
                        result = _charSetConverter.ConvertFromMab2String(System.Text.Encoding.GetEncoding("Latin1").GetString(bytes.ToArray()));
                        result = ConvertHexString(result).Normalize();
                    }
                }
                else
                {
                    // Without parsing, the bytes are decoded with the code page directly; an EACC
                    // sub-encoding then gets a second pass over the re-encoded text.
                    var content = Encoding.GetEncoding(textFormat).GetString(bytes.ToArray());
                    if (subEncoding != null && subEncoding.SubEncodingType == SubEncodingType.EACC)
                    {
                        content = EACCEncoding.GetString(Encoding.GetEncoding(textFormat).GetBytes(content), subEncoding);
                    }
                    result = ConvertHexString(content).Normalize();
                }

                // OPAC text is still XML here and is rewritten as tag lines only after decoding.
                if (this._importRecordSyntax == ImportRecordFormat.Opac)
                {
                    return ConvertOpacToUsMarc(result);
                }

                return result;
            }
            catch (Exception _e)
            {
                // Wrapping keeps the original as inner exception, so callers see one exception
                // type whatever step failed.
                Telemetry.TrackException(_e, SeverityLevel.Error, ExceptionFlow.HandledException);
                throw new Exception(_e.Message, _e);
            }
        }
    }
}

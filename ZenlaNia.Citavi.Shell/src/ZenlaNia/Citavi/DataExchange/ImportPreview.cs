/*
 * Builds a preview DataTable of an import file and a list of mapping items that pair a tag with a
 * field name. Create fills the table from an Excel sheet, a SQLite table, a delimited text file or
 * a tagged text file, chosen by the import format. Excel, SQLite and delimited text leave the
 * mapping empty, so Create then fills it with positional tags. Reading SimpleFieldMappingList
 * rebuilds the list from the current table on every access, so Create must have run first. With
 * FirstLineIsHeader set, that rebuild takes the first row's values as field names.
 */
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZenlaNia.Citavi.DataExchange
{
    public class ImportPreview : IDisposable
    {
        DataTable _dataTable;
        bool _firstLineIsHeader;
        /// <summary>
        /// Row cap for the preview. It is passed to the Excel fetcher and applied to delimited
        /// text, but not to the SQLite or tagged-text paths.
        /// </summary>
        const int MAXROWS = 20;
        List<SimpleFieldMappingItem> _simpleFieldMappingList = new List<SimpleFieldMappingItem>();

        public ImportPreview() { }

        public DataTable DataTable { get { return _dataTable; } }
        public bool FirstLineIsHeader { get { return _firstLineIsHeader; } set { _firstLineIsHeader = value; } }

        /// <summary>
        /// The rebuild replaces whatever Create stored. For a tagged file the recorded tag names
        /// are replaced by positional tags such as "£0:", while the field names remain the column
        /// names.
        /// </summary>
        public ReadOnlyCollection<SimpleFieldMappingItem> SimpleFieldMappingList
        {
            get
            {
                RefreshPreviewFieldMappings();
                return _simpleFieldMappingList.AsReadOnly();
            }
        }

        /// <summary>
        /// The property must be a FileImportDataExchangeProperty, otherwise the cast yields null
        /// and reading Format throws. For Excel and SQLite, Args must be an object array whose
        /// first element is the sheet or table name.
        /// </summary>
        public DataTable Create(DataExchangeProperty dataExchangeProperty, Transformer transformer)
        {
            _simpleFieldMappingList.Clear();
            var fileImportDataExchangeProperty = dataExchangeProperty as FileImportDataExchangeProperty;

            switch (fileImportDataExchangeProperty.Format)
            {
                case ImportRecordFormat.Excel:
                    _dataTable = ExcelFetcher.Sheet2DataTable(fileImportDataExchangeProperty.FileName, (fileImportDataExchangeProperty.Args as object[])[0] as string, MAXROWS);
                    break;
                case ImportRecordFormat.SQLite:
                    _dataTable = SQLiteFetcher.SQLiteTable2DataTable(fileImportDataExchangeProperty.FileName, (fileImportDataExchangeProperty.Args as object[])[0] as string);
                    break;
                case ImportRecordFormat.TextTabular:
                    // The layout's encoding value is converted to an integer and used as a code
                    // page.
                    CreatePreviewTextTabularFile(fileImportDataExchangeProperty.FileName, transformer.RecordLayout.TagDelimiter, Convert.ToInt32(transformer.RecordLayout.Encoding));
                    break;
                default:
                    CreatePreviewTextTaggedFile(dataExchangeProperty, transformer);
                    break;
            }

            // The fallback maps each column to a positional tag. For example, columns A, B and C
            // become (£0:, A), (£1:, B) and (£2:, C). The tagged-text path has already filled the
            // list unless it found no tag.
            if (_simpleFieldMappingList == null || !_simpleFieldMappingList.Any())
            {
                var columns = new List<string>();
                var tags = new List<string>();

                _simpleFieldMappingList.Clear();

                foreach (DataColumn col in _dataTable.Columns)
                {
                    columns.Add(col.ColumnName);
                }

                for (int i = 0; i < columns.Count; i++)
                {
                    tags.Add("£" + i.ToString() + ":");
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    var item = new SimpleFieldMappingItem();
                    item.TagName = tags[i];
                    item.FieldName = columns[i];
                    _simpleFieldMappingList.Add(item);
                }
            }

            return _dataTable;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposing flag is not consulted; the table is disposed whenever one exists.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_dataTable != null)
                _dataTable.Dispose();
        }

        void RefreshPreviewFieldMappings()
        {
            _simpleFieldMappingList = new List<SimpleFieldMappingItem>();
            var columns = new List<string>();
            var tags = new List<string>();

            // Needs at least one row: Rows[0] throws on an empty table. For a delimited file the
            // first data row is the header line itself, so this yields the header titles.
            if (_firstLineIsHeader)
            {
                var firstRow = _dataTable.Rows[0];
                foreach (DataColumn col in _dataTable.Columns)
                {
                    columns.Add(firstRow[col].ToString());
                }
            }
            else
            {
                foreach (DataColumn col in _dataTable.Columns)
                {
                    columns.Add(col.ColumnName);
                }
            }

            for (int i = 0; i < columns.Count; i++)
            {
                tags.Add("£" + i.ToString() + ":");
            }
            for (int i = 0; i < columns.Count; i++)
            {
                var item = new SimpleFieldMappingItem();
                item.TagName = tags[i];
                item.FieldName = columns[i];
                _simpleFieldMappingList.Add(item);
            }
        }

        /// <summary>
        /// Parses a tagged file line by line with two regexes from the record layout: one
        /// recognises a tag at the line, the other a record delimiter. A tag line stores the text
        /// after the tag in the current row and creates the column the first time that tag appears.
        /// A delimiter line starts a new row. A non-empty line that is neither is appended to the
        /// last tag's value.
        /// </summary>
        void CreatePreviewTextTaggedFile(DataExchangeProperty dataExchangeProperty, Transformer transformer)
        {
            _dataTable = new DataTable();
            _simpleFieldMappingList.Clear();

            string recordTagLayout = transformer.RecordLayout.RecordTagLayout;
            string recordDelimiter = transformer.RecordLayout.RecordDelimiter;
            DataRow row = null;
            string currentTagName = null;

            using (var sr = new StreamReader((dataExchangeProperty as FileImportDataExchangeProperty).FileName, Encoding.GetEncoding((dataExchangeProperty as FileImportDataExchangeProperty).CodePage)))
            {
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();

                    // Blank lines are replaced with a line break so that a record delimiter
                    // pattern matching an empty line can see them; the Multiline option is used
                    // for that match.
                    if (line.Trim() == string.Empty)
                    {
                        line = "\r\n";
                    }

                    string tagName = Regex.Match(line, recordTagLayout).Value;

                    // If we found a new tag, add it to our field mapping, create a new column if needed...
                    if (tagName.Length > 0)
                    {
                        // If tag doesn't exist yet, create it as a field in the simple field mapping list
                        if (!_simpleFieldMappingList.Exists(simpleFieldMappingItem => simpleFieldMappingItem.TagName == tagName))
                        {
                            var item = new SimpleFieldMappingItem();
                            item.TagName = tagName;
                            item.FieldName = tagName;
                            _simpleFieldMappingList.Add(item);
                            _dataTable.Columns.Add(tagName);
                        }

                        currentTagName = tagName;

                        // If there isn't a current DataRow already there, create a new one
                        if (row == null)
                        {
                            // The first tag of the file opens a row lazily. Later rows are opened
                            // only by delimiter lines, so consecutive delimiters produce empty
                            // rows.
                            row = _dataTable.NewRow();   // Create a new row
                            _dataTable.Rows.Add(row);   // And add it to the datatable
                        }

                        // When a tag repeats within one record, the later value overwrites the
                        // earlier one.
                        row[tagName] = line.Substring(tagName.Length).Trim();
                    }
                    else if (Regex.IsMatch(line, recordDelimiter, RegexOptions.Multiline))
                    {
                        // Found a record delimiter, so now we need to start a NEW ROW
                        row = _dataTable.NewRow();   // Create a new row to the datatable
                        _dataTable.Rows.Add(row);   // And add it to the datatable
                    }
                    // Otherwise, we just append this line to the last one we made (might be a multi-line tag)
                    else if (row != null && currentTagName != null && line.Trim().Length > 0)
                    {
                        // No matter what, add it to the data set row when we are between newrecord tags
                        row[currentTagName] += line.Trim();
                    }
                }
            }
        }

        void CreatePreviewTextTabularFile(string fileName, string delimiter, int codePage)
        {
            _dataTable = new DataTable();
            var lines = new List<string>();
            var resultLines = new List<string>();
            int row = 1;
            string inputText = string.Empty;
            using (StreamReader sr = new StreamReader(fileName, Encoding.GetEncoding(codePage)))
            {
                // The whole file is read into memory; the MAXROWS cap is applied after splitting
                // into lines.
                inputText = sr.ReadToEnd();
                while (!sr.EndOfStream)
                {
                    if (row == MAXROWS)
                    {
                        break;
                    }
                    inputText = inputText + sr.ReadLine() + "\n";
                    row++;
                }
            }
            // Splitting on "^" in multiline mode cuts at each line start. The pieces keep their
            // line breaks until they are trimmed below.
            lines.AddRange(Regex.Split(inputText, "^", RegexOptions.Multiline));
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i] = lines[i].Trim();
                if (string.IsNullOrEmpty(lines[i]))
                {
                    // The index is stepped back after a removal so the element that moved into
                    // this slot is not skipped.
                    lines.RemoveAt(i);
                    i--;
                }
            }
            // Keeps the first min(line count, 20) non-empty lines. An empty file leaves no line,
            // and resultLines[0] below then throws.
            if (lines.Count > MAXROWS)
                row = MAXROWS;
            else
                row = lines.Count;
            for (int i = 0; i < row; i++)
            {
                resultLines.Add(lines[i]);
            }

            // The delimiter is used as a regex pattern, so characters with regex meaning must be
            // escaped in the layout. Duplicate titles get numeric suffixes: Name, Name, Name
            // becomes Name, Name_1, Name_2, because the third probe finds Name_1 taken and then
            // adds Name_2.
            foreach (string columnTitel in Regex.Split(resultLines[0], delimiter))
            {
                if (!_dataTable.Columns.Contains(columnTitel))
                    _dataTable.Columns.Add(columnTitel);
                else
                {
                    row = 1;
                    while (true)
                    {
                        if (!_dataTable.Columns.Contains(string.Format("{0}_{1}", columnTitel, row.ToString())))
                        {
                            _dataTable.Columns.Add(string.Format("{0}_{1}", columnTitel, row.ToString()));
                            break;
                        }
                        row++;
                    }
                }
            }

            DataRow tableRow = null;

            // Starts at index 0, so the header line also becomes the first data row; the
            // FirstLineIsHeader mapping relies on this. The variable row is reused here as the
            // cell index.
            for (int i = 0; i < resultLines.Count; i++)
            {
                row = 0;
                tableRow = _dataTable.NewRow();
                foreach (string cellText in Regex.Split(resultLines[i], delimiter))
                {
                    // A line with more cells than there are columns adds extra columns named by
                    // position. For example, with three header cells, a fourth cell creates
                    // Column_3. Lines with fewer cells leave the remaining cells empty.
                    if (!(row < _dataTable.Columns.Count))
                    {
                        _dataTable.Columns.Add(string.Format("Column_{0}", row.ToString()));
                    }
                    tableRow[row] = cellText;
                    row++;
                }
                _dataTable.Rows.Add(tableRow);
            }
        }
    }
}

/*
 * Reads one worksheet of an .xlsx file into a DataTable of strings, and keeps a very hidden
 * "SheetBK" copy of "Sheet1" inside the same workbook. Fetch runs Load, which calls
 * Sheet2DataTable. That method first reads the sheet through the Open XML SDK; if that throws, it
 * unzips the package into a temporary folder and streams the XML parts instead. GetWorkSheetCopy
 * and UpdateBKSheet edit the file in place: the first creates or refills SheetBK with every cell
 * of the source sheet, and the second rebuilds it with only selected columns, falling back to the
 * first when SheetBK is absent. All cell addressing goes through shared letter/index helpers in
 * which column A is index 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using System.Threading;
using System.Threading.Tasks;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SpaceProcessingModeValues = DocumentFormat.OpenXml.SpaceProcessingModeValues;

namespace ZenlaNia.Citavi.DataExchange
{
    public sealed class ExcelFetcher : MarshalByRefObject, IFetcher
    {
        #region Public Properties
        /// <summary>
        /// Nothing in this class reads or disposes Context.
        /// </summary>
        public IDisposable Context { get; set; }
        /// <summary>
        /// Load casts this to FileImportDataExchangeProperty, so any other type makes Fetch throw
        /// InvalidCastException. Its FileName is the workbook path and Args[0] is taken as the
        /// sheet name.
        /// </summary>
        public DataExchangeProperty DataExchangeProperty { get; set; }
        public string Query { get; set; }
        public string SheetName { get; set; }
        /// <summary>
        /// Only FileImportSettings.FirstLineIsHeader is read from it, to decide whether Load drops
        /// the first row.
        /// </summary>
        public Transformer Transformer { get; set; }
        #endregion

        #region Private Fields
        /// <summary>
        /// Holds the result set from the most recent Fetch; Dispose only clears this reference.
        /// </summary>
        private ExcelFetchResultSet _resultSet;
        #endregion

        #region IDisposable
        public void Dispose()
            => Dispose(true);

        /// <summary>
        /// The disposing flag has no effect, and Context is left untouched.
        /// </summary>
        private void Dispose(bool disposing)
        {
            #region Free local resources
            _resultSet = null;
            #endregion //Free local resources
        }
        #endregion //IDisposable

        #region Constructors

        public ExcelFetcher(Transformer transformer)
        {
            Transformer = transformer;
        }

        #endregion //Constructors

        #region Public Methods
        /// <summary>
        /// Each call reads the file from disk again and replaces the stored result set.
        /// </summary>
        public IFetchResultSet Fetch()
        {
            _resultSet = new ExcelFetchResultSet(Load());
            return _resultSet;
        }

        /// <summary>
        /// Fetch runs synchronously on the caller's thread and the token is never checked, so an
        /// error is thrown directly from this call rather than returned as a faulted task.
        /// </summary>
        public Task<IFetchResultSet> FetchAsync(CancellationToken token)
            => Task.FromResult(Fetch());
        #endregion

        #region Private Methods

        /// <summary>
        /// Passes -1 as maxRowCount, so every row is read. When FirstLineIsHeader is set, the first
        /// row is discarded rather than used for column names, so columns keep the generic names
        /// the reader gave them. Any exception is logged as a warning and rethrown unchanged.
        /// </summary>
        private DataTable Load()
        {
            DataTable table = new DataTable();
            try
            {
                var dataExchangeProperty = (FileImportDataExchangeProperty)DataExchangeProperty;
                table = Sheet2DataTable(dataExchangeProperty.FileName, dataExchangeProperty.Args[0] as string, -1);
                if (Transformer.FileImportSettings.FirstLineIsHeader && table.Rows.Count > 0)
                    table.Rows.RemoveAt(0);
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Warning, ZenlaNia.ApplicationInsights.ExceptionFlow.Rethrow);
                throw;
            }
            return table;
        }

        #endregion

        #region Helpers

        #region Original
        /// <summary>
        /// Maps a single column letter to a 0-based index from its character code: 'A' gives 0 and
        /// 'C' gives 2, while a digit gives 0. Only uppercase A–Z fall into 0–25; 'a' gives 97 - 65
        /// = 32.
        /// </summary>
        private static int ConvertExcelColumnName(char c)
        {
            var i = 0;
            if (int.TryParse(c.ToString(), out i)) return 0;
            i = Convert.ToInt16(c);
            i -= 65;
            return i;
        }

        /// <summary>
        /// Reads the package by hand: it unzips into a per-call temporary folder, resolves the
        /// sheet name through workbook.xml and its relationships, loads the shared strings, then
        /// streams the sheet XML into a DataTable. A maxRowCount of -1 never equals Rows.Count, so
        /// there is then no limit.
        /// </summary>
        internal static DataTable Sheet2DataTable2007(string fileName, string sheetName, int maxRowCount)
        {
            var tmpPath = Path.Combine(Path.GetTempPath(), string.Format("CitaviExcelImport_{0:N}", Guid.NewGuid())) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(tmpPath);

            var sheetFileName = Path.Combine(tmpPath, "xl" + Path.DirectorySeparatorChar + "worksheets" + Path.DirectorySeparatorChar + "sheet1.xml");
            var workbookFileName = Path.Combine(tmpPath, "xl" + Path.DirectorySeparatorChar + "workbook.xml");
            var relationshipsFileName = Path.Combine(tmpPath, "xl" + Path.DirectorySeparatorChar + "_rels" + Path.DirectorySeparatorChar + "workbook.xml.rels");

            var table = new DataTable();

            try
            {
                //unpack the excel-file
                var fastZip = new FastZip();
                fastZip.ExtractZip(fileName, tmpPath, string.Empty);

                // If no sheet element carries the requested name, this default relationship id is
                // used. If no relationship matches either, the preset sheet1.xml path stays in
                // effect.
                var sheetRelationID = "rId1";

                //get sheet-relationship
                using (var fs = new FileStream(workbookFileName, FileMode.Open, FileAccess.Read))
                {
                    using (var reader = XmlReader.Create(fs))
                    {
                        while (reader.ReadToElement())
                        {
                            if (reader.Name == "sheet" &&
                                reader.GetAttribute("name") == sheetName)
                            {
                                sheetRelationID = reader.GetAttribute("r:id");
                                break;
                            }
                        }
                    }
                }
                //get filename from relationship
                using (var fs = new FileStream(relationshipsFileName, FileMode.Open, FileAccess.Read))
                    using (var reader = XmlReader.Create(fs))
                        while (reader.ReadToElement())
                            if (reader.Name == "Relationship" && reader.GetAttribute("Id") == sheetRelationID)
                            {
                                // The target is relative to the xl folder: "worksheets/sheet2.xml"
                                // becomes <tmp>/xl/worksheets/sheet2.xml. The check rejects
                                // targets such as "../../x.xml" that would resolve outside the
                                // extracted folder.
                                var targetFileName = Path.Combine(tmpPath, "xl" + Path.DirectorySeparatorChar + reader.GetAttribute("Target").Replace("/", Path.DirectorySeparatorChar.ToString()));
                                if (!IsInsideFolder(targetFileName, tmpPath))
                                    throw new InvalidDataException("Worksheet target lies outside the workbook package.");
                                sheetFileName = targetFileName;
                                break;
                            }

                // Shared strings are collected in document order, so a cell of type "s" can look
                // up its text by index. FileMode.Open throws if sharedStrings.xml is not in the
                // package.
                var shardStringList = new List<string>();
                using (var fileStream = new FileStream(tmpPath + Path.DirectorySeparatorChar + "xl" + Path.DirectorySeparatorChar + "sharedStrings.xml", FileMode.Open, FileAccess.Read))
                {
                    // With XmlResolver set to null, the reader resolves no external resources
                    // referenced by the XML.
                    var settings = new XmlReaderSettings
                    {
                        XmlResolver = null
                    };
                    using (var reader = XmlReader.Create(fileStream, settings))
                    {
                        while (reader.ReadToElement())
                            if (reader.NodeType == XmlNodeType.Element && reader.Name == "t")
                                shardStringList.Add(reader.ReadElementString());
                    }
                }

                //read the relevant worksheet
                using (var fs = new FileStream(sheetFileName, FileMode.Open, FileAccess.Read))
                {
                    using (var reader = XmlReader.Create(fs))
                    {
                        DataRow row = null;
                        var currentRowIndex = 0;
                        while (reader.ReadToElement())
                        {
                            // Checked before each element, so reading stops as soon as maxRowCount
                            // rows exist; with -1 it never stops early.
                            if (table.Rows.Count == maxRowCount)
                                break;

                            switch (reader.Name)
                            {
                                case "row":
                                    // Every row element adds a DataRow, even if it has no cells,
                                    // and the cells that follow are written into this most recent
                                    // row.
                                    row = table.NewRow();
                                    table.Rows.Add(row);
                                    break;
                                case "c":
                                    // The "r" attribute is the cell reference, such as "B3".
                                    var rowName = reader.GetAttribute("r");
                                    currentRowIndex = 0;
                                    // The column letters give the 0-based index, so "B3" gives 1,
                                    // "C7" gives 2 and "AA1" gives 26.
                                    currentRowIndex = ColNameToIndex(GetColLetters(rowName));
                                    // Missing columns before this cell get default names; the
                                    // cell's own column is named after the first cell reference
                                    // that needed it.
                                    while (table.Columns.Count < currentRowIndex)
                                        table.Columns.Add();
                                    if (table.Columns.Count <= currentRowIndex)
                                        table.Columns.Add(rowName);

                                    if (table.Columns.Count > currentRowIndex)
                                    {
                                        //if this cell isnt empty
                                        var s = reader.GetAttribute("t");
                                        // A cell is read when it has a type attribute or any
                                        // content; a self-closing cell without "t" stays DBNull.
                                        if (s != null || !reader.IsEmptyElement)
                                        {
                                            reader.Read();
                                            // An EndElement right after the first Read means the
                                            // cell element was empty.
                                            if (reader.NodeType != XmlNodeType.EndElement)
                                            {
                                                var value = reader.ReadElementString();
                                                try
                                                {
                                                    // For type "s" the value is an index into
                                                    // shardStringList. A non-numeric value leaves the
                                                    // cell empty, and an index out of range throws
                                                    // inside this try, which also leaves it empty.
                                                    if (s == "s")
                                                    {
                                                        if (int.TryParse(value, out var val))
                                                            row[currentRowIndex] = shardStringList[val];
                                                    }
                                                    else if (s == "str")
                                                    {
                                                        // A "str" value starting with HYPERLINK keeps only
                                                        // the first quoted argument:
                                                        // HYPERLINK("target","label") becomes target. If the
                                                        // pattern doesn't match, the value becomes an empty
                                                        // string.
                                                        if (value.StartsWith("HYPERLINK"))
                                                            value = Regex.Match(value, "\"(?<LINK>.+?)\",").Groups["LINK"].Value;
                                                        row[currentRowIndex] = value;
                                                    }
                                                    else
                                                        row[currentRowIndex] = value;
                                                }
                                                catch
                                                {
                                                    //ignored
                                                }
                                                currentRowIndex++;
                                            }
                                        }
                                    }
                                    break;
                            }

                        }
                    }
                }
            }
            finally
            {
                // Deletes the extracted folder recursively. Unlike TryDeleteDirectory, a failure
                // here is not caught.
                Directory.Delete(tmpPath, true);
            }

            return table;
        }
        
        /// <summary>
        /// Copies every cell of "Sheet1", or of the first listed sheet if no sheet has that exact
        /// name, into a very hidden sheet named SheetBK. It creates SheetBK when no sheet matches
        /// that name ignoring case. All values are stored as inline strings, so numbers and
        /// booleans become text. Every error is logged and swallowed, including a file that cannot
        /// be opened, so the caller gets no failure signal.
        /// </summary>
        public static void GetWorkSheetCopy(string fileName)
        {
            try
            {
                SpreadsheetDocument doc = null;
                try
                {
                    doc = SpreadsheetDocument.Open(fileName, isEditable: true);
                }
                catch (Exception ex)
                {
                    ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                    return;
                }

                using (doc)
                {
                    var wb = doc.WorkbookPart;
                    if (wb == null || wb.Workbook == null || wb.Workbook.Sheets == null)
                        throw new Exception("Workbook/Sheets missing.");

                    var sheets = wb.Workbook.Sheets;
                    var sst = wb.SharedStringTablePart;

                    var sourceWsPart = GetWorksheetPartByName(doc, "Sheet1");
                    if (sourceWsPart == null)
                    {
                        var fallbackSheet = sheets.Elements<Sheet>().FirstOrDefault();
                        if (fallbackSheet == null || fallbackSheet.Id == null)
                            throw new Exception("No worksheets found.");
                        // Falls back to the first sheet in workbook order.
                        sourceWsPart = (WorksheetPart)wb.GetPartById(fallbackSheet.Id!);
                    }
                    var targetSheet = sheets.Elements<Sheet>()
                        .FirstOrDefault(s => s.Name != null && string.Equals(s.Name.Value, "SheetBK", StringComparison.OrdinalIgnoreCase));

                    WorksheetPart targetWsPart;

                    if (targetSheet == null)
                    {
                        targetWsPart = wb.AddNewPart<WorksheetPart>();
                        targetWsPart.Worksheet = new Worksheet(new SheetData());

                        // The new SheetId is one above the highest existing id: ids 1, 2 and 4
                        // give 5, so it cannot clash.
                        uint maxId = 0;
                        foreach (var s in sheets.Elements<Sheet>())
                            if (s.SheetId != null && s.SheetId.Value > maxId)
                                maxId = s.SheetId.Value;

                        uint newId = maxId + 1;
                        // This relationship id, created by AddNewPart, is what links the new Sheet
                        // entry to its worksheet part.
                        var relId = wb.GetIdOfPart(targetWsPart);

                        // VeryHidden keeps the sheet out of Excel's Unhide list.
                        targetSheet = new Sheet
                        {
                            Id = relId,
                            SheetId = newId,
                            Name = "SheetBK",
                            State = SheetStateValues.VeryHidden
                        };
                        sheets.AppendChild(targetSheet);
                    }
                    else
                    {
                        if (targetSheet.Id == null)
                            throw new Exception("SheetBK relationship id missing.");
                        targetWsPart = (WorksheetPart)wb.GetPartById(targetSheet.Id!);
                        // Normalises the name to this exact casing, because UpdateBKSheet looks
                        // SheetBK up case-sensitively.
                        targetSheet.Name = "SheetBK";
                        targetSheet.State = SheetStateValues.VeryHidden;
                        // The old rows are removed so the fresh copy does not merge with earlier
                        // data.
                        targetWsPart.Worksheet.RemoveAllChildren<SheetData>();
                        targetWsPart.Worksheet.AppendChild(new SheetData());
                    }

                    var srcData = sourceWsPart.Worksheet.GetFirstChild<SheetData>();
                    var tgtData = targetWsPart.Worksheet.GetFirstChild<SheetData>();
                    if (srcData == null || tgtData == null)
                        return;

                    foreach (var r in srcData.Elements<Row>())
                    {
                        // Keeping the source RowIndex preserves gaps in row numbering.
                        var newRow = new Row { RowIndex = r.RowIndex };

                        foreach (var c in r.Elements<Cell>())
                        {
                            // Cells without a reference are skipped, because their position could
                            // not be kept.
                            if (c.CellReference == null || string.IsNullOrEmpty(c.CellReference.Value))
                                continue;

                            // Shared strings are resolved here so the copy does not depend on the
                            // shared string table. CleanXmlText strips characters that XML cannot
                            // store.
                            var textValue = GetCellStringValue(c, sst) ?? string.Empty;
                            textValue = CleanXmlText(textValue);

                            var newCell = new Cell
                            {
                                CellReference = c.CellReference.Value,
                                DataType = CellValues.InlineString,
                                InlineString = new InlineString(new Text(textValue ?? string.Empty)
                                {
                                    Space = SpaceProcessingModeValues.Preserve
                                })
                            };

                            newRow.AppendChild(newCell);
                        }

                        tgtData.AppendChild(newRow);
                    }

                    // Both parts are saved before the using block disposes the document.
                    targetWsPart.Worksheet.Save();
                    wb.Workbook.Save();
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// Rebuilds SheetBK from Sheet1 as a dense grid running from column A to the widest source
        /// column, for each source row. A cell keeps its text when its column is A–C, or when its
        /// row-1 header is non-blank and not among readOnlyColumnsTable's PropertyName values;
        /// every other cell is written empty. If SheetBK is missing, a full copy is made instead.
        /// All exceptions are logged and swallowed.
        /// </summary>
        public static void UpdateBKSheet(string filePath, DataTable readOnlyColumnsTable)
        {
            try
            {
                using (var doc = SpreadsheetDocument.Open(filePath, isEditable: true))
                {
                    var wb = doc.WorkbookPart;
                    if (wb == null)
                        throw new Exception("WorkbookPart missing.");

                    var sst = wb.SharedStringTablePart;

                    var sourceWsPart = GetWorksheetPartByName(doc, "Sheet1");
                    if (sourceWsPart == null)
                        throw new Exception("Sheet 'Sheet1' not found.");

                    if (wb.Workbook == null || wb.Workbook.Sheets == null)
                        throw new Exception("Workbook/Sheets missing.");

                    var bkSheet = wb.Workbook.Sheets
                        .Elements<Sheet>()
                        .FirstOrDefault(sheet => sheet.Name != null && sheet.Name.Value == "SheetBK");
                    // The match here is exact and case-sensitive, so a sheet named "sheetbk" is
                    // not found. GetWorkSheetCopy does find it, ignoring case, and renames it.
                    if (bkSheet == null)
                    {
                        // The document is closed first so that GetWorkSheetCopy can open the
                        // file again for editing.
                        doc.Dispose();
                        GetWorkSheetCopy(filePath);
                        return;
                    }

                    if (bkSheet.Id == null)
                        throw new Exception("SheetBK relationship id missing.");

                    var bkWsPart = (WorksheetPart)wb.GetPartById(bkSheet.Id!);

                    var sourceWorksheet = sourceWsPart.Worksheet;
                    var sourceData = sourceWorksheet.GetFirstChild<SheetData>();
                    
                    if (sourceData == null)
                        return;

                    var minColIndex = 0;   // 0-based: A = 0
                    var maxColIndex = 0;   // updated during processing

                    // The width comes from the dimension's end cell: "A1:F20" gives "F", which is
                    // 5, and a single "A1" gives 0. Math.Max turns the -1 from a letterless
                    // reference into 0. Source cells to the right of the dimension are not copied.
                    var dimRef = sourceWorksheet.SheetDimension?.Reference;
                    if (dimRef != null && !string.IsNullOrEmpty(dimRef.Value))
                    {
                        var refs = dimRef.Value.Split(':');
                        var startRef = GetColLetters(refs.Length > 1 ? refs[1] : refs[0]);
                        maxColIndex = Math.Max(0, ColNameToIndex(startRef));
                    }
                    else
                    {
                        // Without a dimension element, every cell is scanned for the highest
                        // column index.
                        foreach (var row in sourceData.Elements<Row>())
                        {
                            foreach (var cell in row.Elements<Cell>())
                            {
                                if (cell.CellReference == null || string.IsNullOrEmpty(cell.CellReference.Value))
                                    continue;
                                int idx = ColNameToIndex(GetColLetters(cell.CellReference.Value));
                                if (idx > maxColIndex) maxColIndex = idx;
                            }
                        }
                    }

                    // The table needs a PropertyName column, or Field throws ArgumentException and
                    // the outer catch logs it. Null names become empty strings, and lookups ignore
                    // case.
                    var readOnlyCols = new HashSet<string>(
                        readOnlyColumnsTable.AsEnumerable().Select(row => row.Field<string>("PropertyName") ?? string.Empty),
                        StringComparer.OrdinalIgnoreCase);

                    // Headers come only from the row numbered 1. If that row is absent,
                    // headersByIdx stays empty and only columns A–C keep values.
                    var colHeaderRow = sourceData.Elements<Row>().FirstOrDefault(row => row.RowIndex != null && row.RowIndex!.Value == 1);

                    var headersByIdx = new Dictionary<int, string>();
                    if (colHeaderRow != null)
                    {
                        foreach (var cell in colHeaderRow.Elements<Cell>())
                        {
                            if (cell.CellReference == null || string.IsNullOrEmpty(cell.CellReference.Value)) continue;
                            int idx = ColNameToIndex(GetColLetters(cell.CellReference.Value));
                            headersByIdx[idx] = GetCellStringValue(cell, sst);
                        }
                    }

                    // Replacing the whole Worksheet drops every element previously in SheetBK
                    // before the new rows are written.
                    bkWsPart.Worksheet = new Worksheet(new SheetData()); 
                    var bkData = bkWsPart.Worksheet.GetFirstChild<SheetData>();

                    uint lastRowIndex = 0;

                    foreach (var sourceRow in sourceData.Elements<Row>())
                    {
                        var newRow = new Row { RowIndex = sourceRow.RowIndex };
                        // If two cells share a column, the first one wins.
                        var sourceCellsByIdx = new Dictionary<int, Cell>();
                        foreach (var cell in sourceRow.Elements<Cell>())
                        {
                            if (cell.CellReference == null || string.IsNullOrEmpty(cell.CellReference.Value)) continue;
                            int idx = ColNameToIndex(GetColLetters(cell.CellReference.Value));
                            if (!sourceCellsByIdx.ContainsKey(idx))
                                sourceCellsByIdx[idx] = cell;
                        }

                        // Each row gets a cell for every column from minColIndex to maxColIndex,
                        // even where the source has none.
                        for (int colIdx = minColIndex; colIdx <= maxColIndex; colIdx++)
                        {
                            bool isReadOnly;
                            // Examples: column B (index 1) always keeps its value; a "Title"
                            // header in D keeps its values when "Title" is absent from the set; a
                            // header listed in the set, or a blank header, gives empty cells.
                            if (colIdx < 3)
                                isReadOnly = true;
                            else if (headersByIdx.TryGetValue(colIdx, out var headerVal) &&
                                     !string.IsNullOrWhiteSpace(headerVal) &&
                                     !readOnlyCols.Contains(headerVal))
                                isReadOnly = true;
                            else
                                isReadOnly = false;

                            string colLetters = ColIndexToLetters(colIdx);
                            // A row without a RowIndex is addressed as row 1.
                            string rowNumber = sourceRow.RowIndex != null ? sourceRow.RowIndex!.Value.ToString() : "1";
                            var cellReference = colLetters + rowNumber;
                            var bkCell = new Cell
                            {
                                CellReference = cellReference,
                                DataType = CellValues.InlineString
                            };

                            if (isReadOnly)
                            {
                                if (sourceCellsByIdx.TryGetValue(colIdx, out var originalCell))
                                {
                                    var textValue = CleanXmlText(GetCellStringValue(originalCell, sst));
                                    bkCell.InlineString = new InlineString(new Text(textValue ?? string.Empty)
                                    {
                                        Space = SpaceProcessingModeValues.Preserve
                                    });
                                }
                                else
                                {
                                    bkCell.InlineString = new InlineString(new Text(string.Empty));
                                }
                            }
                            else
                            {
                                bkCell.InlineString = new InlineString(new Text(string.Empty));
                            }

                            newRow.AppendChild(bkCell);
                        }

                        bkData.AppendChild(newRow);

                        if (sourceRow.RowIndex != null && sourceRow.RowIndex!.Value > lastRowIndex)
                            lastRowIndex = sourceRow.RowIndex!.Value;
                    }
                    
                    // With maxColIndex 5 and a last row of 20, the dimension becomes "A1:F20".
                    var lastCol = ColIndexToLetters(maxColIndex);
                    var colRef = $"A1:{lastCol}{lastRowIndex}";

                    bkWsPart.Worksheet.SheetDimension = new SheetDimension
                    {
                        Reference = colRef
                    };

                    // Reapplied in case the sheet had been made visible.
                    bkSheet.State = SheetStateValues.VeryHidden;

                    bkWsPart.Worksheet.Save();
                    wb.Workbook.Save();
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
            }
        }

        /// <summary>
        /// A missing file is a no-op, and any IO or permission error is logged and swallowed.
        /// </summary>
        public static void DeleteExcelFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
            }
        }

        #endregion

        #region New
        /// <summary>
        /// Works in two passes: the first finds the widest column, the second fills rows. If the
        /// widest cell is in column C, maxCol is 3, giving Column1..Column3, and C5 lands at index
        /// 2 (Column3). Rows absent from the sheet XML produce no DataRow, so rows 1 and 5 with
        /// nothing between become consecutive. A sheet that isn't found throws, which triggers
        /// Sheet2DataTable's fallback.
        /// </summary>
        private static DataTable ConvertSheetToDataTableOpenXml(string fileName, string sheetName, int maxRowCount)
        {
            using (var doc = SpreadsheetDocument.Open(fileName, isEditable: false))
            {
                var wb = doc.WorkbookPart;
                if (wb == null) return new DataTable();
                
                var sst = wb.SharedStringTablePart;
                
                var sourceWsPart = GetWorksheetPartByName(doc, sheetName);
                if (sourceWsPart == null)
                    throw new Exception("Sheet '" + sheetName + "' not found.");

                var sourceData = sourceWsPart.Worksheet.GetFirstChild<SheetData>();
                if (sourceData == null) return new DataTable();

                var sourceRows = sourceData.Elements<Row>().ToList();
                if (sourceRows.Count == 0)
                    return new DataTable();
                
                int maxCol = 0;
                foreach (var row in sourceRows)
                {
                    var cells = row.Elements<Cell>().ToList();
                    int localMax = 0;
                    foreach (var c in cells)
                    {
                        if (c.CellReference == null) continue;
                        int colIndex = ColNameToIndex(GetColLetters(c.CellReference.Value));
                        if (colIndex > localMax) localMax = colIndex;
                    }
                    if (localMax + 1 > maxCol) maxCol = localMax + 1;
                }
                
                var outTable = new DataTable("dtExcel");
                // Guarantees at least one column even when no cell has a reference.
                int colCount = Math.Max(1, maxCol);
                for (int i = 1; i <= colCount; i++)
                {
                    outTable.Columns.Add("Column" + i, typeof(string));
                }
                
                int rowsAdded = 0;
                foreach (var sourceRow in sourceRows)
                {
                    // A maxRowCount of -1 means no limit.
                    if (maxRowCount != -1 && rowsAdded >= maxRowCount) break;

                    var newRow = outTable.NewRow();
                    var cells = sourceRow.Elements<Cell>().ToList();
                    foreach (var cell in cells)
                    {
                        if (cell.CellReference == null) continue;

                        int colIndex = ColNameToIndex(GetColLetters(cell.CellReference.Value));

                        if (colIndex >= outTable.Columns.Count)
                        {
                            for (int i = outTable.Columns.Count; i <= colIndex; i++)
                                outTable.Columns.Add("Column" + i, typeof(string));
                        }
                        // Values are always strings; a date cell yields its stored serial number.
                        var textValue = GetCellStringValue(cell, sst) ?? string.Empty;
                        newRow[colIndex] = textValue;
                    }

                    outTable.Rows.Add(newRow);
                    rowsAdded++;
                }

                return outTable;
            }
        }

        /// <summary>
        /// Any exception from the Open XML reader, including a missing sheet, is logged and the
        /// file is re-read by the zip/XML reader. An exception from that second reader reaches the
        /// caller.
        /// </summary>
        public static DataTable Sheet2DataTable(string fileName, string sheetName, int maxRowCount)
        {
            try
            {
                return ConvertSheetToDataTableOpenXml(fileName, sheetName, maxRowCount) ?? new DataTable();
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex);
                
                return Sheet2DataTable2007(fileName, sheetName, maxRowCount);
            }
        }
        
        /// <summary>
        /// Returns sheet names in workbook.xml order, hidden ones such as SheetBK included, and
        /// skips sheets with an empty name. Cleanup goes through TryDeleteDirectory, so a leftover
        /// folder is logged rather than thrown.
        /// </summary>
        private static List<string> GetWorksheets2007(string fileName)
        {
            var tmpPath = Path.Combine(Path.GetTempPath(), string.Format("CitaviExcelImport_{0:N}", Guid.NewGuid()));
            Directory.CreateDirectory(tmpPath);

            var workbookFileName = Path.Combine(tmpPath, "xl", "workbook.xml");
            var sheetNames = new List<string>();

            try
            {
                var fastZip = new FastZip();
                fastZip.ExtractZip(fileName, tmpPath, string.Empty);
                
                using (var fs = new FileStream(workbookFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (var reader = XmlReader.Create(fs, new XmlReaderSettings
                {
                    IgnoreComments = true,
                    IgnoreProcessingInstructions = true,
                    IgnoreWhitespace = true
                }))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "sheet")
                        {
                            var name = reader.GetAttribute("name");
                            if (!string.IsNullOrEmpty(name))
                                sheetNames.Add(name);
                        }
                    }
                }
            }
            finally
            {
                TryDeleteDirectory(tmpPath);
            }

            return sheetNames;
        }
        
        public static List<string> GetWorksheets(string fileName)
        {
            return GetWorksheets2007(fileName);
        }
        
        private static string CleanXmlText(string s)
        {
            if (string.IsNullOrEmpty(s))
                return string.Empty;

            var sb = new StringBuilder(s.Length);
            foreach (var ch in s)
            {
                if (ch == 0x9 || ch == 0xA || ch == 0xD ||
                    (ch >= 0x20 && ch <= 0xD7FF) ||
                    (ch >= 0xE000 && ch <= 0xFFFD))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The name match is exact and case-sensitive. Null is returned when the workbook, the
        /// sheet or its id is missing, and each caller picks its own fallback.
        /// </summary>
        private static WorksheetPart GetWorksheetPartByName(SpreadsheetDocument doc, string sheetName)
        {
            var wb = doc.WorkbookPart;
            if (wb == null || wb.Workbook == null) return null;

            var sheet = wb.Workbook.Descendants<Sheet>().FirstOrDefault(s => s.Name != null && s.Name.Value == sheetName);
            if (sheet == null || sheet.Id == null) return null;

            return (WorksheetPart)wb.GetPartById(sheet.Id!);
        }

        /// <summary>
        /// Turns any cell into display text according to its DataType. A null cell, an unknown or
        /// out-of-range shared string index, or a missing value gives an empty string.
        /// </summary>
        private static string GetCellStringValue(Cell cell, SharedStringTablePart sst)
        {
            if (cell == null) return string.Empty;

            var raw = cell.CellValue != null ? cell.CellValue.InnerText : string.Empty;

            if (cell.DataType != null && (CellValues)cell.DataType == CellValues.SharedString)
            {
                if (int.TryParse(raw, out int idx) && sst != null && sst.SharedStringTable != null)
                {
                    var items = sst.SharedStringTable.Elements<SharedStringItem>().ToList();
                    if (idx >= 0 && idx < items.Count)
                    {
                        var item = items[idx];
                        if (item == null) return string.Empty;

                        // En basit: tüm innerText’i al (rich-text parça parça olsa bile concat eder)
                        return item.InnerText ?? string.Empty;
                    }
                    return string.Empty;
                }
                return string.Empty;
            }
            else if (cell.DataType != null && (CellValues)cell.DataType == CellValues.InlineString)
            {
                // Only the inline string's direct Text child is read.
                return (cell.InlineString != null && cell.InlineString.Text != null)
                    ? (cell.InlineString.Text.Text ?? string.Empty)
                    : string.Empty;
            }
            else if (cell.DataType != null && (CellValues)cell.DataType == CellValues.Boolean)
            {
                // "1" gives "TRUE"; any other stored value gives "FALSE".
                return raw == "1" ? "TRUE" : "FALSE";
            }
            else
            {
                // Numbers, date serials, cached formula results and error codes are returned as
                // their stored text.
                return raw ?? string.Empty;
            }
        }

        /// <summary>
        /// Bijective base 26: "A" gives 0, "Z" gives 25, "AA" gives (1*26+1)-1 = 26 and "AB" gives
        /// 27. An empty string gives -1. Expects uppercase letters, as GetColLetters returns.
        /// </summary>
        private static int ColNameToIndex(string colName)
        {
            int columnNumber = 0;
            foreach (var ch in colName)
            {
                columnNumber *= 26;
                columnNumber += (ch - 'A' + 1);
            }
            return columnNumber - 1;
        }
        
        /// <summary>
        /// Keeps only the letters, in upper case: "b12" gives "B" and "AA7" gives "AA".
        /// </summary>
        private static string GetColLetters(string cellRef)
        {
            var lettersOnly = new string(cellRef.Where(char.IsLetter).ToArray());
            return lettersOnly.ToUpperInvariant();
        }
        
        /// <summary>
        /// The inverse of ColNameToIndex. For 27, index becomes 28: mod (27 % 26) = 1 gives 'B',
        /// then index = (28-1)/26 = 1, and mod 0 gives 'A', so the result is "AB".
        /// </summary>
        private static string ColIndexToLetters(int index)
        {
            index += 1;
            string colLetters = string.Empty;
            while (index > 0)
            {
                int mod = (index - 1) % 26;
                colLetters = (char)(mod + 65) + colLetters;
                index = (index - mod) / 26;
            }
            return colLetters;
        }
        
        /// <summary>
        /// GetFullPath resolves ".." segments first. The trailing separator stops a sibling such as
        /// "...abc2" from passing the prefix test for "...abc". The comparison ignores case.
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            var root = Path.GetFullPath(folder);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
                root += Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Each file's attributes are reset first, because Directory.Delete fails on read-only
        /// files. Attribute failures are ignored, and a failed delete is logged and swallowed.
        /// </summary>
        private static void TryDeleteDirectory(string path)
        {
            if (!Directory.Exists(path)) return;

            foreach (var file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
            {
                try { File.SetAttributes(file, FileAttributes.Normal); } catch { }
            }

            try
            {
                Directory.Delete(path, true);
            }
            catch (Exception ex)
            {
                ZenlaNia.ApplicationInsights.Telemetry.TrackException(ex, ZenlaNia.ApplicationInsights.SeverityLevel.Error, ZenlaNia.ApplicationInsights.ExceptionFlow.Eat);
            }
        }
        #endregion
        
        #endregion
    }
}

/*
 * Builds, fills and reads Open XML spreadsheet files for a measurement device and for chart
 * exports, using the Open XML SDK. CreateWorkbook makes an empty package with shared string,
 * sheets and styles parts, and AddBasicStyles or AddPredefinedStyles then fills the styles;
 * callers apply style index 1 to timestamps. The SetCellValue overloads turn typed values into
 * text and pass them to one private method, which finds or inserts the row, cell and column in
 * order. CreateDeviceLogWorkbook lays out an Info sheet and, through ExportCalibToExcel, one sheet
 * per quantity named "_name_"; AppendData and ExportDeviceEntirely fill those sheets, and
 * GetWorkSheetData, GetWorkMinTime and GetWorkMaxTime read them back. The chart exports read
 * static buffers held by BrimeDexCharts and frmDemoDisplay, and ExcelExport_SYNC must fill
 * frmDemoDisplay.excel_export_info.data_buffer before Export_SYNC_ExcelGen writes it out.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using BrimeDex;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Windows.Forms;
using A = DocumentFormat.OpenXml.Drawing;

using NSAllClasses;
using NSDemoDisplay;
using Sheets = DocumentFormat.OpenXml.Spreadsheet.Sheets;
using A14 = DocumentFormat.OpenXml.Office2010.Drawing;

namespace NSMyXMLOperations
{
    /// <summary>
    /// Stateless helpers: every method works on a SpreadsheetDocument or file name passed in, or on
    /// the static export buffers of other classes, so callers decide when a document is open and
    /// when it is closed.
    /// </summary>
    public static class Excel
    {
        //create workbook
        public static SpreadsheetDocument CreateWorkbook(string fileName)
        {
            // Stays null if SpreadsheetDocument.Create throws, which is how callers detect
            // failure; if a later step throws, the partly built document is still returned.
            SpreadsheetDocument sd = null;
            // Collects the exception message so it can be shown after the try block instead of
            // being rethrown.
            string err = "";

            try
            {
                // Any existing file at this path is removed first, so its contents are lost even
                // if the creation below then fails.
                if (File.Exists(fileName))
                {
                    // The third argument passed to Create is false, which turns auto-save off for
                    // this package, so every part below is saved explicitly and callers must call
                    // Save on a worksheet before Close or its changes are not written.
                    File.Delete(fileName);
                }

                // Create a spreadsheet document by supplying the filepath
                sd = SpreadsheetDocument.Create(fileName, SpreadsheetDocumentType.Workbook, false);

                // Add a WorkbookPart to the document
                WorkbookPart workbookPart = sd.AddWorkbookPart();

                // Create a Workbook. 
                workbookPart.Workbook = new Workbook();

                // save workbook part
                workbookPart.Workbook.Save();

                // Add shared string part
                SharedStringTablePart newSharedStringTablePart = sd.WorkbookPart.AddNewPart<SharedStringTablePart>();
                // A shared string table is created up front, so AddSharedString and
                // IndexOfSharedString can assume WorkbookPart.SharedStringTablePart exists.
                newSharedStringTablePart.SharedStringTable = new SharedStringTable();

                // save shared string table part
                newSharedStringTablePart.SharedStringTable.Save();

                // Add sheets to the Workbook.
                sd.WorkbookPart.Workbook.Sheets = new Sheets();

                // save workbook part (again)
                sd.WorkbookPart.Workbook.Save();

                // Add styles definition to the Workbook.
                WorkbookStylesPart newWorkbookStylesPart = sd.WorkbookPart.AddNewPart<WorkbookStylesPart>();
                // The stylesheet starts empty; AddBasicStyles inserts its child collections by
                // position and AddPredefinedStyles replaces its inner XML, so one of them must run
                // before cells use a nonzero StyleIndex.
                newWorkbookStylesPart.Stylesheet = new Stylesheet();

                // save styles part
                newWorkbookStylesPart.Stylesheet.Save();
            }
            catch (Exception ex)
            {
                // Only the message is kept; the exception type and stack are dropped.
                err = ex.Message;
            }

            if (err.Length > 0)
            {
                // Looks up the main form by its name among the open forms; the cast gives null if
                // no form of that type is open under that name.
                frmDemoDisplay myparent = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                if (myparent != null)
                {
                    // Reports the failure in the form's status strip; with no such form open, the
                    // error is silently dropped.
                    myparent.tsslStatus.Text = err;
                }
            }

            // The caller owns the returned document and must close or dispose it.
            return sd;
        }

        //add worksheet
        public static bool AddWorksheet(SpreadsheetDocument spreadsheet, string name)
        {
            // Add sheet to the sheets' collection.
            Sheets sheets = spreadsheet.WorkbookPart.Workbook.GetFirstChild<Sheets>();
            // Each sheet gets its own worksheet part holding an empty SheetData, which the
            // SetCellValue and export methods later look up with GetFirstChild or
            // Elements<SheetData>.
            WorksheetPart newWorksheetPart = spreadsheet.WorkbookPart.AddNewPart<WorksheetPart>();
            newWorksheetPart.Worksheet = new Worksheet(new SheetData());
            newWorksheetPart.Worksheet.Save();
            // SheetId is the current sheet count plus one, taken before the new sheet is appended:
            // the first sheet gets 1, the second 2. The Id is the relationship id that
            // GetWorksheetPart later resolves back to this part.
            Sheet sheet = new Sheet() { Id = spreadsheet.WorkbookPart.GetIdOfPart(newWorksheetPart), SheetId = (uint)(spreadsheet.WorkbookPart.Workbook.Sheets.Count() + 1), Name = name };
            sheets.Append(sheet);
            // Saving the workbook writes the new Sheet entry, which matters because the package
            // from CreateWorkbook does not auto-save.
            spreadsheet.WorkbookPart.Workbook.Save();

            // Always true; a failure surfaces as an exception instead.
            return true;
        }

        //add the basic style definitions (number, currency, date and timestamp formats)
        public static bool AddBasicStyles(SpreadsheetDocument spreadsheet)
        {
            // Each collection is inserted at a fixed position (0 to 5), which gives the child
            // order numFmts, fonts, fills, borders, cellStyleXfs, cellXfs that the spreadsheet
            // schema expects; this assumes the stylesheet starts empty, as CreateWorkbook leaves
            // it.
            Stylesheet workbookstylesheet = spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet;
            workbookstylesheet.InsertAt<NumberingFormats>(new NumberingFormats(), 0);
            // Custom numbering formats are given ids 164 to 166; each is inserted at index 0, so
            // they end up in reverse order, which does not matter because cell formats refer to
            // them by id, not position. This one shows two decimals followed by the current UI
            // culture's currency symbol in quotes.
            workbookstylesheet.GetFirstChild<NumberingFormats>().InsertAt<NumberingFormat>(new NumberingFormat() { NumberFormatId = 164, FormatCode = "#,##0.00\\ \"" + CultureInfo.CurrentUICulture.NumberFormat.CurrencySymbol + "\"" }, 0);
            // The local short date pattern of the current culture plus a 24-hour time with
            // milliseconds; cell format 1 uses it, and callers apply style 1 to timestamps.
            workbookstylesheet.GetFirstChild<NumberingFormats>().InsertAt<NumberingFormat>(new NumberingFormat() { NumberFormatId = 165, FormatCode = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm:ss.000" }, 0);
            // A fixed year-month-day pattern ending in a literal Z; cell format 4 uses it for the
            // UTC column of the chart export.
            workbookstylesheet.GetFirstChild<NumberingFormats>().InsertAt<NumberingFormat>(new NumberingFormat() { NumberFormatId = 166, FormatCode = "yyyy-mm-ddThh:mm:ss.000Z" }, 0);
            workbookstylesheet.InsertAt<Fonts>(new Fonts(), 1);
            // The only font (FontId 0), referenced by every cell format below.
            workbookstylesheet.GetFirstChild<Fonts>().InsertAt<Font>(new Font { FontSize = new FontSize() { Val = 11 }, FontName = new FontName() { Val = "Calibri" } }, 0);
            workbookstylesheet.InsertAt<Fills>(new Fills(), 2);
            // A single fill with no pattern (FillId 0).
            workbookstylesheet.GetFirstChild<Fills>().InsertAt<Fill>(new Fill { PatternFill = new PatternFill { PatternType = new EnumValue<PatternValues> { Value = PatternValues.None } } }, 0);
            workbookstylesheet.InsertAt<Borders>(new Borders(), 3);
            // One border entry with all sides empty (BorderId 0).
            workbookstylesheet.GetFirstChild<Borders>().InsertAt<Border>(new Border { LeftBorder = new LeftBorder(), RightBorder = new RightBorder(), TopBorder = new TopBorder(), BottomBorder = new BottomBorder(), DiagonalBorder = new DiagonalBorder() }, 0);
            workbookstylesheet.InsertAt<CellStyleFormats>(new CellStyleFormats(), 4);
            // The single cell style format, to which every cell format refers through FormatId 0.
            workbookstylesheet.GetFirstChild<CellStyleFormats>().InsertAt<CellFormat>(new CellFormat { NumberFormatId = 0, FontId = 0, FillId = 0, BorderId = 0 }, 0);
            workbookstylesheet.InsertAt<CellFormats>(new CellFormats(), 5);
            // Cell format index 0, the default applied to cells with no StyleIndex or StyleIndex
            // 0.
            workbookstylesheet.GetFirstChild<CellFormats>().InsertAt<CellFormat>(new CellFormat { FormatId = 0, NumberFormatId = 0 }, 0);
            // Cell format index 1: numbering format 165, the local date and time with
            // milliseconds. ApplyNumberFormat makes the format take effect on cells using this
            // index.
            workbookstylesheet.GetFirstChild<CellFormats>().InsertAt<CellFormat>(new CellFormat { ApplyNumberFormat = true, FormatId = 0, NumberFormatId = 165, FontId = 0, FillId = 0, BorderId = 0 }, 1);
            // Cell format index 2: the currency format 164.
            workbookstylesheet.GetFirstChild<CellFormats>().InsertAt<CellFormat>(new CellFormat { ApplyNumberFormat = true, FormatId = 0, NumberFormatId = 164, FontId = 0, FillId = 0, BorderId = 0 }, 2);
            // Cell format index 3: id 10 is not defined in this stylesheet, so it refers to a
            // built-in numbering format.
            workbookstylesheet.GetFirstChild<CellFormats>().InsertAt<CellFormat>(new CellFormat { ApplyNumberFormat = true, FormatId = 0, NumberFormatId = 10, FontId = 0, FillId = 0, BorderId = 0 }, 3);
            // Cell format index 4: numbering format 166, used for the UTC timestamp column in
            // ExcelExport_Graph.
            workbookstylesheet.GetFirstChild<CellFormats>().InsertAt<CellFormat>(new CellFormat { ApplyNumberFormat = true, FormatId = 0, NumberFormatId = 166, FontId = 0, FillId = 0, BorderId = 0 }, 4);
            workbookstylesheet.Save();

            return true;
        }

        //add several shared strings, saving the table once at the end
        public static bool AddSharedStrings(SpreadsheetDocument spreadsheet, List<string> stringList)
        {
            // Each string is added without saving, so the table is written once after the loop
            // instead of once per new string.
            foreach (string s in stringList)
            {
                // Duplicates inside the list or already in the table are skipped by
                // AddSharedString, so the table holds each text at most once.
                AddSharedString(spreadsheet, s, false);
            }

            // Saves the table even when no new string was added.
            spreadsheet.WorkbookPart.SharedStringTablePart.SharedStringTable.Save();
            return true;
        }

        //add the string if it does not already exist
        public static bool AddSharedString(SpreadsheetDocument spreadsheet, string stringItem, bool save = true)
        {
            SharedStringTable sharedStringTable = spreadsheet.WorkbookPart.SharedStringTablePart.SharedStringTable;

            // Linear scan comparing the InnerText of every child of the table; a match on text
            // means no second item is added.
            if (sharedStringTable.Where(item => item.InnerText == stringItem).Count() == 0) //not found in existing strings
            {
                // New items go at the end, so the indexes of existing items, which cells store as
                // their values, stay unchanged.
                sharedStringTable.AppendChild(new SharedStringItem(new Text(stringItem)));
                // With save false the item exists only in memory until something saves the table,
                // as AddSharedStrings does.
                if (save) sharedStringTable.Save();
            }

            return true;
        }

        //return string index in the array (-1 if not found)
        public static int IndexOfSharedString(SpreadsheetDocument spreadsheet, string stringItem)
        {
            // The returned position is what a shared-string cell stores as its value, so it must
            // count items in document order from 0.
            SharedStringTable sharedStringTable = spreadsheet.WorkbookPart.SharedStringTablePart.SharedStringTable;
            bool foundit = false;
            int index = 0;

            // Counts only SharedStringItem children, in document order; the first item whose text
            // matches wins.
            foreach (SharedStringItem item in sharedStringTable.Elements<SharedStringItem>())
            {
                if (item.InnerText == stringItem)
                {
                    foundit = true;    //found
                    break;
                }

                index++;
            }

            // With an empty table, or no match, the loop ends without a hit and -1 is returned.
            if (!foundit) return -1; //not found

            return index;
        }

        //converts column index to corresponding excel letters (A, B, ..., AA, AB etc.)
        public static string ColumnNameFromIndex(uint columnIndex)
        {
            // Converts a 1-based column number to letters in base 26 with no zero digit; 0 gives
            // an empty string.
            uint remainder;
            string columnName = "";

            while (columnIndex > 0)
            {
                // Subtracting 1 makes A to Z map to remainders 0 to 25. Example for 28: (28 - 1) %
                // 26 = 1 gives "B"; then (28 - 1) / 26 = 1, which gives remainder 0 and "A", so
                // the result is "AB".
                remainder = (columnIndex - 1) % 26;
                // Letters are prepended because the least significant letter is computed first.
                columnName = Convert.ToChar(65 + remainder).ToString() + columnName;
                // Removing the remainder before dividing drops this letter's contribution; for 26,
                // remainder 25 gives "Z" and (26 - 25) / 26 = 0 ends the loop, giving "Z" and not
                // "AZ".
                columnIndex = (columnIndex - remainder) / 26;
            }

            return columnName;
        }

        //*****************************
        //Main function for setting a cell's value (below: type dependent functions)
        public static bool SetCellValue(SpreadsheetDocument spreadsheet,
            Worksheet worksheet, uint columnIndex, uint rowIndex, string stringValue, bool useSharedString, bool save = true)
        {
            // Without shared strings the text itself becomes the cell value.
            string v = stringValue;
            DocumentFormat.OpenXml.Spreadsheet.CellValues t;

            // In shared-string mode the cell stores the string's index into the shared string
            // table, not the text.
            if (useSharedString)
            {
                if (IndexOfSharedString(spreadsheet, stringValue) == -1)
                {
                    // AddSharedString is called with its default save of true here, so the table
                    // is written right away.
                    AddSharedString(spreadsheet, stringValue); //not found string, add
                }

                //get the index after the adding operation
                v = IndexOfSharedString(spreadsheet, stringValue).ToString(); //string index in shared string array
                // The index is looked up again after any addition; for a new string it is the last
                // position in the table.
                t = DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString; //type
            }
            else
            {
                // The String cell type stores the text directly in the cell value.
                t = DocumentFormat.OpenXml.Spreadsheet.CellValues.String;
            }

            // No style is applied to text cells.
            return SetCellValue(spreadsheet, worksheet, columnIndex, rowIndex, t, v, null, save);
        }

        //*****************************
        //Main function for setting a cell's value (below: type dependent functions)
        public static bool SetCellValue(SpreadsheetDocument spreadsheet,
            Worksheet worksheet, uint columnIndex, uint rowIndex, DateTime datetimeValue, uint? styleIndex, bool save = true)
        {
            // The date becomes an OLE Automation serial number, days since 30 Dec 1899 with the
            // time as a fraction: 1 Jan 1900 at noon gives 2.5. ToString uses the current culture,
            // so a decimal comma is replaced with a dot so that GetWorkSheetData and the Min/Max
            // time readers can parse it with the invariant culture.
            string v = datetimeValue.ToOADate().ToString().Replace(",", ".");
            // The Date type is only a marker here: the private SetCellValue writes no data type
            // for it, so the cell holds a plain number, and it looks like a date only through the
            // style index passed in.
            return SetCellValue(spreadsheet, worksheet, columnIndex, rowIndex, DocumentFormat.OpenXml.Spreadsheet.CellValues.Date, v, styleIndex, save);
        }

        //*****************************
        //Main function for setting a cell's value (below: type dependent functions)
        public static bool SetCellValue(SpreadsheetDocument spreadsheet,
            Worksheet worksheet, uint columnIndex, uint rowIndex, double doubleValue, uint? styleIndex, bool save = true)
        {
            // The same comma-to-dot replacement as the DateTime overload, so 3,75 in a comma
            // culture is stored as "3.75".
            string v = doubleValue.ToString().Replace(",", ".");
            return SetCellValue(spreadsheet, worksheet, columnIndex, rowIndex, DocumentFormat.OpenXml.Spreadsheet.CellValues.Number, v, styleIndex, save);
        }

        //*****************************
        //Main function for setting a cell's value (below: type dependent functions)
        public static bool SetCellValue(SpreadsheetDocument spreadsheet,
            Worksheet worksheet, uint columnIndex, uint rowIndex, bool boolValue, uint? styleIndex, bool save = true)
        {
            // Boolean cells store 1 or 0; GetCellValue turns these back into "TRUE" or "FALSE".
            string v = boolValue ? "1" : "0";
            return SetCellValue(spreadsheet, worksheet, columnIndex, rowIndex, DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean, v, styleIndex, save);
        }

        //sets the width of the column by its index
        public static bool SetColumnWidth(Worksheet worksheet, int columnIndex, int width)
        {
            // Returns false if the worksheet has no Columns element yet, for example when no cell
            // on it has been written through the private SetCellValue.
            Columns columns = worksheet.Elements<Columns>().FirstOrDefault();
            if (columns == null)
                return false;

            // Matches only a Column entry whose Min equals the index, the shape the private
            // SetCellValue creates (Min = Max = index); a Column covering a range is not found
            // unless the range starts here.
            Column column = columns.Elements<Column>().Where(item => item.Min == ((uint)columnIndex)).FirstOrDefault();
            if (column == null)
                return false;

            // Width is in character units; CustomWidth marks the value as set explicitly.
            column.Width = (double)width;
            column.CustomWidth = true;
            // Saves the whole worksheet on each call.
            worksheet.Save();
            return true;
        }

        //***********************
        //Main function for setting a cell's value (below: type dependent functions)
        private static bool SetCellValue(SpreadsheetDocument spreadsheet, Worksheet worksheet,
            uint columnIndex, uint rowIndex, DocumentFormat.OpenXml.Spreadsheet.CellValues valueType, string value, uint? styleIndex, bool save = true)
        {
            // Assumes the worksheet already has a SheetData element, as AddWorksheet creates.
            SheetData sheetData = worksheet.GetFirstChild<SheetData>();
            Row row;

            // Rows are matched by RowIndex; rows without that attribute never match.
            if (sheetData.Elements<Row>().Where(item => item.RowIndex == rowIndex).Count() != 0) //row exists (some cells already written to)
            {
                row = sheetData.Elements<Row>().Where(item => item.RowIndex == rowIndex).First();
            }
            else                    //add a new row if it did not already exist above
            {
                // A new row must be placed after the nearest lower-numbered row because the
                // spreadsheet format requires rows in ascending order.
                row = new Row() { RowIndex = rowIndex }; //new rows need to be kept in order
                Row refRow = null;

                // Walks downward from rowIndex - 1 to 1 looking for an existing row; e.g. writing
                // row 7 when rows 2 and 9 exist stops at row 2.
                for (uint counter = rowIndex - 1; counter > 0; counter--) //find the nearest existing row above
                {
                    refRow = sheetData.Elements<Row>().Where(item => item.RowIndex == counter).FirstOrDefault();
                    if (refRow != null)
                    {
                        break;
                    }
                }

                // If no lower row exists, refRow is null, and the SDK's InsertAfter with a null
                // reference puts the row first in SheetData.
                sheetData.InsertAfter(row, refRow);
            }

            Cell currentCell = null;

            // The A1-style reference is built from the column letters and the row number: column
            // 28, row 13 gives "AB13".
            string cellAddress = ColumnNameFromIndex(columnIndex) + rowIndex; //final address of current cell (combines column name and row number)
            // Existing cells are found by their CellReference, so only cells that carry a
            // reference can be matched.
            if (row.Elements<Cell>().Where(item => item.CellReference.Value == cellAddress).Count() > 0) //cell already exists
            {
                currentCell = row.Elements<Cell>().Where(item => item.CellReference.Value == cellAddress).First();
            }
            else //cell does not exist yet: insert it after the nearest existing cell on its left
            {
                Cell refCell = null;

                // As with rows, cells within a row must be in column order, so the new cell goes
                // after the nearest existing cell to its left, or first in the row if there is
                // none.
                for (uint counter = columnIndex - 1; counter > 0; counter--)
                {
                    // Each step rebuilds a candidate reference such as "C13" and scans the row, so
                    // inserting into a wide sparse row takes time proportional to column index
                    // times cell count.
                    refCell = row.Elements<Cell>().Where(item => item.CellReference.Value == ColumnNameFromIndex(counter) + rowIndex).FirstOrDefault();
                    if (refCell != null)
                    {
                        break;
                    }
                }

                currentCell = new Cell() { CellReference = cellAddress };
                row.InsertAfter(currentCell, refCell);
            }

            //*************************************
            //Column width setting part            
            Columns cols = worksheet.Elements<Columns>().FirstOrDefault();

            // The Columns element must come before SheetData in a worksheet, so it is inserted at
            // position 0.
            if (cols == null) //no columns definition yet - create it first
            {
                cols = worksheet.InsertAt(new Columns(), 0);
            }

            // Every column that receives a value through this method gets its own Column entry
            // with Min and Max set to its index; SetColumnWidth depends on these entries to find a
            // column.
            if (cols.Elements<Column>().Where(item => item.Min == columnIndex).Count() == 0) //column does not exist: column width setting
            {
                Column refCol = null;

                // Column entries are also kept in ascending order, using the same nearest-left
                // search as cells.
                for (uint counter = columnIndex - 1; counter > 0; counter--) //find the nearest existing column on the left
                {
                    refCol = cols.Elements<Column>().Where(item => item.Min == counter).FirstOrDefault();
                    if (refCol != null)
                    {
                        break;
                    }
                }

                // The default width of 9 applies only when the Column entry is first created;
                // later calls leave an existing width alone.
                cols.InsertAfter(new Column { Min = columnIndex, Max = columnIndex, CustomWidth = true, Width = 9 }, refCol);
            }
            //*************************************

            currentCell.CellValue = new CellValue(value);
            // A null style leaves any StyleIndex already on the cell in place.
            if (styleIndex != null)
                currentCell.StyleIndex = styleIndex.Value;

            // Date values get no DataType, so the cell is stored as a plain number; every other
            // type is written explicitly.
            if (valueType != DocumentFormat.OpenXml.Spreadsheet.CellValues.Date)
            {
                currentCell.DataType = new EnumValue<DocumentFormat.OpenXml.Spreadsheet.CellValues>(valueType);
            }

            // Callers that write many cells pass save false and save the worksheet once, or rely
            // on the package saving on disposal when it was opened with auto-save.
            if (save)
            {
                worksheet.Save();
            }
            // Always true; failures surface as exceptions.
            return true;
        }

        //*************************************    
        //returns the worksheet part of the sheet with the given name
        public static WorksheetPart GetWorksheetPart(WorkbookPart workbookPart, string sheetName)
        {
            // Finds the sheet by exact, case-sensitive name and follows its relationship id to the
            // part; First throws InvalidOperationException when no sheet has that name, which the
            // export methods' catch blocks handle.
            string relationshipId = workbookPart.Workbook.Descendants<Sheet>().First(s => sheetName.Equals((string)s.Name)).Id;
            return (WorksheetPart)workbookPart.GetPartById(relationshipId);
        }

        /// <summary>
        /// Replaces everything inside the stylesheet with the given XML, so the style indexes
        /// callers use (1 for timestamps, for example) depend on the order of cell formats in that
        /// XML.
        /// </summary>
        public static bool AddPredefinedStyles(SpreadsheetDocument spreadsheet, string xml) //styles given as xml
        {
            spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.InnerXml = xml;
            // Saved right away, as the package from CreateWorkbook does not auto-save.
            spreadsheet.WorkbookPart.WorkbookStylesPart.Stylesheet.Save();

            return true;
        }

        /// <summary>
        /// Writes one calibration row per shown quantity on the first worksheet and adds a "_name_"
        /// data sheet for each; returns true only if the file could be opened and written.
        /// </summary>
        public static bool ExportCalibToExcel(NSAllClasses.AllClasses.DeviceClass Device)
        {
            bool retVal = false;
            // The file must already exist, such as one just made by CreateDeviceLogWorkbook.
            string fname = Device.Info.FileName;

            try
            {
                // Opened for editing with the SDK's default settings, which auto-save changes when
                // the document is disposed at the end of the using block.
                using (SpreadsheetDocument excelChart = SpreadsheetDocument.Open(fname, true))
                {
                    // When called from CreateDeviceLogWorkbook the file holds only the Info sheet
                    // at this point, so the first worksheet part is that sheet.
                    Worksheet worksheet = excelChart.WorkbookPart.WorksheetParts.First().Worksheet;
                    // Offset from row 13, the row below the "Measurement / Coefficient / Offset /
                    // Record No" header written at row 12.
                    uint curCalibIndex = 0;

                    for (uint i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                    {
                        // A quantity is exported only if its data format is nonzero and its
                        // quantity info for this firmware is marked Showable; the same test in
                        // AppendData and ExportDeviceEntirely fixes which Info row each quantity's
                        // record count goes to.
                        if ((Device.Info.Sync_DataFormat[(int)i] != 0) & NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, Device.Info.Sync_DataFormat[(int)i]).Showable)
                        {
                            string quantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Device.Info.Sync_DataFormat[(int)i]);
                            if (quantityName.Length > 0) //only export non-null records
                            {
                                // Column 1 holds the quantity name as inline text, not a shared
                                // string.
                                SetCellValue(excelChart, worksheet, 1, 13 + curCalibIndex, quantityName, false, save: false);

                                double val = Device.Data.Stream[(int)i].Coef;
                                // Coefficient and offset go through the string overload, so they
                                // are stored as text formatted in the current culture, not as
                                // numbers.
                                SetCellValue(excelChart, worksheet, 2, 13 + curCalibIndex, val.ToString(), false, save: false);

                                val = Device.Data.Stream[(int)i].Offset;
                                SetCellValue(excelChart, worksheet, 3, 13 + curCalibIndex, val.ToString(), false, save: false);

                                // Column 4 starts at "0"; AppendData and ExportDeviceEntirely
                                // later overwrite it with the stream's ExcelIndx, the number of
                                // rows written to that quantity's sheet.
                                SetCellValue(excelChart, worksheet, 4, 13 + curCalibIndex, "0", false, save: false);

                                // The data sheet name wraps the quantity name in underscores;
                                // AppendData, ExportDeviceEntirely, GetWorkSheetData and the
                                // Min/Max time readers build the same name to find it.
                                AddWorksheet(excelChart, "_" + quantityName + "_");

                                curCalibIndex++;
                            }
                        }
                    }
                    // Set before the column widths so that success does not depend on them.
                    retVal = true;

                    //set every column individual column width
                    SetColumnWidth(worksheet, 1, 25);
                    // These widths take effect because the SetCellValue calls above created Column
                    // entries for columns 1 to 4; SetColumnWidth returns false for a column
                    // without one.
                    SetColumnWidth(worksheet, 2, 25);
                    SetColumnWidth(worksheet, 3, 25);
                    SetColumnWidth(worksheet, 4, 25);

                    // One save covers all the cell writes made with save false.
                    worksheet.Save(); //for all the above
                } //for the whole excel document
            }
            catch
            {
                // Any exception, whatever its cause, is shown with this message and the method
                // returns false.
                MessageBox.Show("The calibration info cannot be saved due to file being in use!");
            }

            return retVal;
        }

        //main function for exporting device log
        public static void CreateDeviceLogWorkbook(bool createStylesInCode, NSAllClasses.AllClasses.DeviceClass Device)
        {
            //1. create file as part of the main spreadsheet with styles
            SpreadsheetDocument excelChart = CreateWorkbook(Device.Info.FileName);

            // Only a failure of SpreadsheetDocument.Create itself yields null; other failures in
            // CreateWorkbook still return a document.
            if (excelChart == null)
                return;

            if (createStylesInCode)
            {
                AddBasicStyles(excelChart);
            }
            else
            {
                // The style XML is read from a file with a relative path, so it is resolved
                // against the process's current directory.
                using (StreamReader srCFG = new StreamReader("PredefinedStyles.xml"))
                {
                    string resXml = srCFG.ReadToEnd();
                    AddPredefinedStyles(excelChart, resXml);
                }
            }

            // Puts one string in the shared string table, so it is not empty before any cell
            // refers to it.
            AddSharedString(excelChart, "Shared string");

            //2. adding worksheet
            AddWorksheet(excelChart, "Info");

            //adding info cells
            Worksheet worksheetInfo = excelChart.WorkbookPart.WorksheetParts.First().Worksheet;
            // Labels go in column 1 of rows 4 to 9 and their values in column 2.
            SetCellValue(excelChart, worksheetInfo, 1, 4, "Date", false, save: false);
            // The current local time with style 1, the date-time format when AddBasicStyles was
            // used.
            SetCellValue(excelChart, worksheetInfo, 2, 4, DateTime.Now, 1, true);

            SetCellValue(excelChart, worksheetInfo, 1, 5, "File Version", false, save: false);
            // The literal 1 binds to the double overload, so the file version is stored as the
            // number 1.
            SetCellValue(excelChart, worksheetInfo, 2, 5, 1, null, true);

            SetCellValue(excelChart, worksheetInfo, 1, 6, "Device ID", false, save: false);
            // The identifiers and name are stored as shared strings, which GetCellValue resolves
            // back to text.
            SetCellValue(excelChart, worksheetInfo, 2, 6, Device.Info.DID_Hex, true, true);

            SetCellValue(excelChart, worksheetInfo, 1, 7, "Site ID", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 2, 7, Device.Info.SID_Hex, true, true);

            SetCellValue(excelChart, worksheetInfo, 1, 8, "Name", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 2, 8, Device.Info.CustomizedDeviceName, true, true);

            SetCellValue(excelChart, worksheetInfo, 1, 9, "Firmware Version", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 2, 9, (double)Device.Info.FirmwareVersion, null, true);

            // Header row 12 of the calibration table that ExportCalibToExcel fills from row 13.
            SetCellValue(excelChart, worksheetInfo, 1, 12, "Measurement", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 2, 12, "Coefficient", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 3, 12, "Offset", false, save: false);
            SetCellValue(excelChart, worksheetInfo, 4, 12, "Record No", false, save: false);

            // Writes the Info sheet once for the label cells set with save false.
            worksheetInfo.Save();

            // Closing releases the file so that ExportCalibToExcel can open it again by name; with
            // auto-save off, only the parts saved above are in the file.
            excelChart.Close();

            ExportCalibToExcel(Device); //write calibration info to the file that has just been made
        }

        //read a cell value as string with address "A1" for example
        public static string GetCellValue(string fileName, string sheetName, string addressName)
        {
            // This placeholder is returned when the file is missing, on any exception, and when
            // the address has no cell, so callers cannot tell those cases apart from the text
            // alone.
            string retVal = "Inaccesible";

            OpenSettings openSettings = new OpenSettings();
            // Auto-save has no effect here because the document is opened read-only below.
            openSettings.AutoSave = true;
            // Markup compatibility processing is limited to loaded parts and treats content as
            // Office 2007 format.
            openSettings.MarkupCompatibilityProcessSettings = new MarkupCompatibilityProcessSettings(MarkupCompatibilityProcessMode.ProcessLoadedPartsOnly, DocumentFormat.OpenXml.FileFormatVersions.Office2007);

            if (!File.Exists(fileName)) //if file is not even there - skip operation
            {
                return retVal;
            }

            try
            {
                using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(fileName, false, openSettings))
                {
                    WorkbookPart workbookPart = spreadSheetDocument.WorkbookPart;
                    // Sheets are matched by exact name; a missing sheet throws and ends in the
                    // catch below.
                    Sheet s = workbookPart.Workbook.Descendants<Sheet>().Where(i => ((string)i.Name) == sheetName).FirstOrDefault();
                    if (s == null)
                    {
                        throw new ArgumentException("sheetName");
                    }

                    // Scans all cells of the sheet for an exact reference such as "B1"; cells
                    // without a CellReference never match.
                    Cell c = ((WorksheetPart)workbookPart.GetPartById((string)s.Id)).Worksheet.Descendants<DocumentFormat.OpenXml.Spreadsheet.Cell>().Where(item => ((string)item.CellReference) == addressName).FirstOrDefault();
                    if (c != null && c.DataType != null)
                    {
                        DocumentFormat.OpenXml.Spreadsheet.CellValues cellType = c.DataType.Value;
                        if (cellType == DocumentFormat.OpenXml.Spreadsheet.CellValues.Boolean)
                        {
                            // Any stored text other than "0" reads as "TRUE".
                            retVal = c.InnerText == "0" ? "FALSE" : "TRUE";
                        }
                        else if (cellType == DocumentFormat.OpenXml.Spreadsheet.CellValues.SharedString)
                        {
                            retVal = c.InnerText;
                            SharedStringTablePart sharedStringPart = (workbookPart.GetPartsOfType<SharedStringTablePart>()).FirstOrDefault();
                            if (sharedStringPart != null)
                            {
                                // A shared-string cell holds an index; ElementAt walks the table's
                                // children to that position and returns the item's text. A
                                // non-numeric or out-of-range index throws and ends in the catch.
                                retVal = sharedStringPart.SharedStringTable.ElementAt(int.Parse(retVal)).InnerText;
                            }
                        }
                        else
                        {
                            // For numbers and inline strings the cell's InnerText is returned;
                            // this concatenates the text of all its children, such as a value or
                            // an inline string.
                            retVal = c.InnerText;
                        }
                    }
                    else if (c != null)
                    {
                        // A cell with no data type is treated as a number, and its stored text is
                        // returned unchanged, such as the date serials written by the DateTime
                        // overload.
                        retVal = c.InnerText;
                    }

                    spreadSheetDocument.Close();
                } //dispose when done
            }
            catch //any failure is signalled through the file-open flag
            {
                // Any failure, not only a locked file, sets this shared flag; the placeholder text
                // is still returned.
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
            }

            return retVal;
        }

        //append new data to the open xml excel file
        //the other functions work on 1 cell value at a time, this writes multiple values
        public static void AppendData(NSAllClasses.AllClasses.DeviceClass Device)
        {
            if (Device == null)
                return;

            // When the device marks its file as open, nothing is written and only the flag is set.
            if (Device.Info.FileOpen)
            {
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
                return;
            }

            // The workbook and its "_name_" sheets must already exist, as made by
            // CreateDeviceLogWorkbook.
            string fname = Device.Info.FileName; //must be defined already!
            uint curRecord = 0;

            try
            {
                uint percentValue = 0;
                uint totalCount = 0;
                uint curCalibIndex = 13;

                //working with cached records in the memory, so only track those that arrived
                for (int i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                {
                    if ((Device.Info.Sync_DataFormat[i] != 0) & NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, Device.Info.Sync_DataFormat[i]).Showable)
                    {
                        // Counts only records not yet exported (Value.Count minus ExportedIndx)
                        // over the same quantities the write loop visits; it is the divisor for
                        // the progress percentage.
                        totalCount += (uint)(Device.Data.Stream[i].Value.Count - Device.Data.Stream[i].ExportedIndx);
                    }
                }

                //write to excel
                using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(fname, true)) //open for editing
                {
                    // Restarts the Info row offset at 0 so that quantity k's record count goes to
                    // Info row 13 + k, matching ExportCalibToExcel's order.
                    curCalibIndex = 0;

                    for (int i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                    {
                        if ((Device.Info.Sync_DataFormat[i] != 0) & NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, Device.Info.Sync_DataFormat[i]).Showable)
                        {
                            string quantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Device.Info.Sync_DataFormat[i]);

                            // Throws if the sheet for this quantity is missing; the catch then
                            // sets the flag and stops, with earlier quantities already written.
                            Worksheet worksheetDataType = GetWorksheetPart(spreadSheetDocument.WorkbookPart, "_" + quantityName + "_").Worksheet;
                            for (int j = Device.Data.Stream[i].ExportedIndx; j < Device.Data.Stream[i].Value.Count; j++)
                            {
                                // Record j goes to row j + ExcelIndx + 1. Example: ExportedIndx 0,
                                // ExcelIndx 4, three values: rows 5, 6 and 7; afterwards ExcelIndx
                                // is 7. Each of the three SetCellValue calls saves the worksheet.
                                SetCellValue(spreadSheetDocument, worksheetDataType, 1, (uint)(j + Device.Data.Stream[i].ExcelIndx + 1), (double)Device.Data.Stream[i].SeqNo[j],
                                    null, true);
                                // The timestamp uses the DateTime overload with style 1, so it is
                                // stored as an untyped OLE serial number that GetWorkSheetData
                                // reads back with FromOADate.
                                SetCellValue(spreadSheetDocument, worksheetDataType, 2, (uint)(j + Device.Data.Stream[i].ExcelIndx + 1), Device.Data.Stream[i].Time[j],
                                    1, true);
                                SetCellValue(spreadSheetDocument, worksheetDataType, 3, (uint)(j + Device.Data.Stream[i].ExcelIndx + 1), (double)Device.Data.Stream[i].Value[j],
                                    null, true);

                                //progress counting
                                curRecord++;
                                // Integer percentage of the pending records written; the value is
                                // computed and clamped but not reported anywhere in this method.
                                percentValue = curRecord * 100 / totalCount;
                                if (percentValue > 100) percentValue = 100;
                            }
                            // Advances the count of rows on this quantity's sheet by the number
                            // just written; ExportedIndx is not changed here.
                            Device.Data.Stream[i].ExcelIndx += Device.Data.Stream[i].Value.Count - Device.Data.Stream[i].ExportedIndx;

                            Worksheet worksheetInfo = GetWorksheetPart(spreadSheetDocument.WorkbookPart, "Info").Worksheet;
                            // Stores the new row count in column 4 of the quantity's Info row; it
                            // is not saved here and reaches the file when the document is disposed
                            // with auto-save.
                            SetCellValue(spreadSheetDocument, worksheetInfo, 4, 13 + curCalibIndex, Device.Data.Stream[i].ExcelIndx.ToString(), false, save: false);
                            curCalibIndex++;
                        }
                    }
                }
            }
            catch
            {
                // Any failure, including a missing sheet or a locked file, only sets the flag;
                // rows already written in this call may remain.
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
            }
        }

        //read measurement data from the excel file
        public static bool GetWorkSheetData(NSAllClasses.AllClasses.DeviceClass Device, uint DataFormat, DateTime StartDateTime, DateTime EndDateTime)
        {
            bool retVal = true;

            if (Device == null)
                return false;

            try
            {
                // The block runs when GetQuantityIndx finds the data format (a result other than
                // -1); it adds a fresh stream for it, copying calibration values from the existing
                // stream of the same measurement.
                if (Device.Info.GetQuantityIndx(DataFormat) != -1) //add a stream for the quantity with the measurement's calibration
                {
                    NSAllClasses.AllClasses.QuantityDataStream qds = new NSAllClasses.AllClasses.QuantityDataStream();

                    qds.DataFormat = DataFormat;

                    // The measurement index comes from the device and may differ from the data
                    // format number; a negative result ends the method with false.
                    int m = Device.GetMeasIndexFromDataFormatNum(DataFormat); //retrieve meas index (not necessarily same as data format)
                    if (m < 0)
                    {
                        return false;
                    }

                    qds.Coef = Device.Data.Stream[m].Coef;
                    qds.Offset = Device.Data.Stream[m].Offset;
                    qds.TempCoef = Device.Data.Stream[m].TempCoef;
                    qds.TempOff = Device.Data.Stream[m].TempOff;

                    // Inserted at the quantity's index, so later GetStream(DataFormat) calls below
                    // fill this stream.
                    Device.AddStream(qds, Device.Info.GetQuantityIndx(DataFormat));

                    Device.Info.ANewQuantityIsJustAdded = true;
                }

                //reading the file entries
                using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(Device.Info.FileName, false))
                {
                    string QuantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(DataFormat);

                    DateTime ValueTime = DateTime.UtcNow;

                    uint totalCount = 0;

                    // Reads every row of the "_name_" sheet in document order, which matches time
                    // order when the sheet was filled by AppendData or ExportDeviceEntirely.
                    foreach (Row r in GetWorksheetPart(spreadSheetDocument.WorkbookPart, "_" + QuantityName + "_").Worksheet.Descendants<Row>())
                    {
                        //elements 0 - 2 (seqno, time, and value)
                        byte SeqNo = Convert.ToByte(r.ElementAt(0).InnerText);
                        // The serial number is parsed with the invariant culture, which matches
                        // the dot-decimal text written by the DateTime overload.
                        ValueTime = DateTime.FromOADate(Convert.ToDouble(r.ElementAt(1).InnerText, CultureInfo.InvariantCulture));
                        int SampleValue = Convert.ToInt32(r.ElementAt(2).InnerText);

                        // Rows are taken as ascending in time, so the first timestamp past
                        // EndDateTime ends the read with true; rows not yet added stay unread.
                        if (ValueTime > EndDateTime)
                        {
                            return true;
                        }
                        else if (ValueTime > StartDateTime) //current time stamp within interval of interest
                        {
                            Device.Data.GetStream(DataFormat).SeqNo.Add(SeqNo);
                            Device.Data.GetStream(DataFormat).Time.Add(ValueTime);
                            Device.Data.GetStream(DataFormat).Value.Add(SampleValue);
                        }
                        totalCount++;
                    }
                }
            }
            catch
            {
                // Any read or parse failure sets the shared flag and returns false, with samples
                // added so far kept in the stream.
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
                return false;
            }

            return retVal;
        }

        //get the first timestamp of the first quantity's sheet
        public static NSAllClasses.AllClasses.ValidatedDateTime GetWorkMinTime(NSAllClasses.AllClasses.DeviceClass Device)
        {
            // A new ValidatedDateTime is returned unchanged, with its default Valid value, when
            // the device is null or the cell cannot be read or parsed.
            NSAllClasses.AllClasses.ValidatedDateTime retVal = new NSAllClasses.AllClasses.ValidatedDateTime();

            if (Device == null)
                return retVal;

            try
            {
                // Only the first entry of Sync_DataFormat is used, so the result comes from that
                // quantity's sheet alone.
                string QuantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Device.Info.Sync_DataFormat[0]);
                // Row 1 holds the first record when the sheet was filled from ExcelIndx 0 by
                // AppendData or ExportDeviceEntirely, with its time in column B.
                string cellText = GetCellValue(Device.Info.FileName, "_" + QuantityName + "_", "B1"); //* first row
                // The placeholder "Inaccesible" that GetCellValue returns on failure is not empty,
                // so it reaches the parse, which throws, and the empty catch leaves the result
                // invalid.
                if (cellText.Length != 0)
                {
                    retVal.value = DateTime.FromOADate(Convert.ToDouble(cellText, CultureInfo.InvariantCulture));
                    retVal.Valid = true;
                }
            }
            catch { }

            return retVal;
        }

        //get the last timestamp of the first quantity's sheet
        public static NSAllClasses.AllClasses.ValidatedDateTime GetWorkMaxTime(NSAllClasses.AllClasses.DeviceClass Device)
        {
            NSAllClasses.AllClasses.ValidatedDateTime retVal = new NSAllClasses.AllClasses.ValidatedDateTime();

            if (Device == null)
                return retVal;

            try
            {
                // Like GetWorkMinTime, only the first quantity's sheet is read.
                string QuantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Device.Info.Sync_DataFormat[0]);

                int rowCount = 0;

                // Reads B1, B2, B3 and so on, keeping the last value parsed. The loop stops at an
                // empty cell text, or when a text cannot be parsed, such as the "Inaccesible"
                // returned for a row with no B cell; the catch then keeps the last good value.
                while (true)
                {
                    // Each call to GetCellValue opens the file again and scans the whole sheet, so
                    // reading n rows opens the file n + 1 times.
                    string cellText = GetCellValue(Device.Info.FileName, "_" + QuantityName + "_", "B" + (1 + rowCount));

                    if (cellText.Length == 0) break;

                    retVal.value = DateTime.FromOADate(Convert.ToDouble(cellText, CultureInfo.InvariantCulture));
                    retVal.Valid = true;

                    rowCount++;
                }
            }
            catch { }

            return retVal; //if not valid, returns the default value set above
        }
        #region GRAPH EXPORT
        //main worker function used with the background worker (static)
        public static void ExcelExport_Graph(BackgroundWorker worker)
        {
            try
            {
                // All input comes from the static BrimeDexCharts.graph_data_to_export; worker is
                // used only to report progress.
                SpreadsheetDocument excelChart = CreateWorkbook(BrimeDexCharts.graph_data_to_export.file_name);

                if (excelChart == null)
                    return;

                // The built-in styles are needed because the cells below use style indexes 1 and
                // 4.
                AddBasicStyles(excelChart);
                AddSharedString(excelChart, "Shared string");

                int pointsDone = 0;
                // Total points over all series, the divisor for the overall progress percentage.
                int totalCount = 0;

                //name sheets after charts they are exported from
                string curSheetTitle = "";

                //total sheets possible to have
                string[] sheetSet = {
                "1",
                "2",
                "3",
                "4",
                "5",
                "6",
                "7",
                "8",
                "9",
                "A",
                "B",
                "C",
                "D",
                "E",
                "F"
            };

                // An empty Export_Points list leaves totalCount at 0; the per-point loop then
                // never runs, so no division takes place.
                for (int i = 0; i < BrimeDexCharts.graph_data_to_export.Export_Points.Count; i++)
                {
                    totalCount += BrimeDexCharts.graph_data_to_export.Export_Points[i].Count;
                }

                //for each quantity
                for (int iCount = 0; iCount < BrimeDexCharts.graph_data_to_export.Export_Points.Count; iCount++)
                {
                    // Quantity_Title, Y_Title and Export_Points are indexed together, one entry
                    // per series.
                    curSheetTitle = BrimeDexCharts.graph_data_to_export.Quantity_Title[iCount].ToString();
                    // The one-character prefix keeps sheets sorted in creation order, e.g.
                    // "1~Temperature"; the prefix array has 15 entries, which bounds how many
                    // series this loop can name.
                    curSheetTitle = sheetSet[(iCount)] + "~" + curSheetTitle; //numeration to sort sheets in creation order

                    AddWorksheet(excelChart, curSheetTitle);

                    Worksheet worksheet = new Worksheet();
                    // The sheet just added is looked up by its prefixed name, which must be unique
                    // for GetWorksheetPart to return it.
                    worksheet = GetWorksheetPart(excelChart.WorkbookPart, curSheetTitle).Worksheet;

                    // Rows and cells here are built without RowIndex or CellReference and appended
                    // in order, so their positions in the sheet come from that order alone.
                    Row excelTitleRow = new Row();

                    //1. title
                    Cell titleCellX = new Cell();
                    // The header for the X column defaults to "Time" when no X title is set.
                    string tempStringX = "Time";

                    if (BrimeDexCharts.graph_data_to_export.X_Title.Length > 0)
                    {
                        tempStringX = BrimeDexCharts.graph_data_to_export.X_Title.ToString();
                    }

                    titleCellX = new Cell(new InlineString(new Text(tempStringX))) { DataType = CellValues.InlineString, StyleIndex = 0 };
                    excelTitleRow.Append(titleCellX);

                    //2. title
                    Cell titleCellY = new Cell();
                    // A single space stands in for a missing Y title.
                    string tempStringY = " ";

                    if (BrimeDexCharts.graph_data_to_export.Y_Title[iCount].Length > 0)
                    {
                        tempStringY = BrimeDexCharts.graph_data_to_export.Y_Title[iCount].ToString();
                    }

                    titleCellY = new Cell(new InlineString(new Text(tempStringY))) { DataType = CellValues.InlineString, StyleIndex = 0 };
                    excelTitleRow.Append(titleCellY);

                    // GRAPH EXPORTS 4 TIMESTAMPS
                    if (BrimeDexCharts.graph_data_to_export.XValueType == System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime)
                    {
                        //Create cell with data
                        titleCellX = new Cell(new InlineString(new Text("UTC Timestamp"))) { DataType = CellValues.InlineString, StyleIndex = 0 };
                        excelTitleRow.Append(titleCellX);
                    }

                    //4. Append Row Element to the Sheet Data
                    worksheet.Elements<SheetData>().First().Append(excelTitleRow);

                    //for each data point, set new cell
                    for (int jCount = 0; jCount < BrimeDexCharts.graph_data_to_export.Export_Points[iCount].Count; jCount++)
                    {
                        Row excelRow = new Row();

                        Cell cell = new Cell();

                        //set timestamp 
                        if (BrimeDexCharts.graph_data_to_export.XValueType == System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime)
                        {
                            cell.CellValue = new CellValue(BrimeDexCharts.graph_data_to_export.Export_Points[iCount][jCount].XValue.ToString(CultureInfo.InvariantCulture));
                            cell.DataType = new EnumValue<CellValues>(CellValues.Number);
                            cell.StyleIndex = 1;
                        }
                        else
                        {
                            // Other X values are written with no data type, which the format reads
                            // as a number.
                            cell.CellValue = new CellValue(BrimeDexCharts.graph_data_to_export.Export_Points[iCount][jCount].XValue.ToString(CultureInfo.InvariantCulture));
                        }

                        //appending `excelRow` with all the cell values in order
                        excelRow.Append(cell);

                        //set YValue
                        cell = new Cell();

                        // Only the first Y value of each point is exported.
                        cell.CellValue = new CellValue(BrimeDexCharts.graph_data_to_export.Export_Points[iCount][jCount].YValues[0].ToString(CultureInfo.InvariantCulture));
                        cell.DataType = new EnumValue<CellValues>(CellValues.Number);
                        cell.StyleIndex = 0;

                        excelRow.Append(cell);

                        // GRAPH EXPORTS ~ 4 TIMSTAMPS
                        if (BrimeDexCharts.graph_data_to_export.XValueType == System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime)
                        {
                            // Whole integer is date, then x% of the day.
                            DateTime dt = DateTime.FromOADate(BrimeDexCharts.graph_data_to_export.Export_Points[iCount][jCount].XValue);

                            cell = new Cell();
                            cell.DataType = new EnumValue<CellValues>(CellValues.Number);

                            cell.CellValue = new CellValue(dt.ToUniversalTime().ToOADate().ToString(CultureInfo.InvariantCulture));
                            // Style 4 is format 166, which appends a literal Z.
                            cell.StyleIndex = 4;

                            excelRow.Append(cell);
                        }

                        //Add constructed row with entire data to the worksheet part
                        worksheet.Elements<SheetData>().First().Append(excelRow);

                        //percentage calculation for background progress
                        pointsDone++;
                        // Integer progress over all series: 50 of 200 points gives 25.
                        int percentValue = pointsDone * 100 / totalCount;
                        if (percentValue > 100) percentValue = 100;
                        worker.ReportProgress(percentValue);
                    }

                    // Each sheet is saved explicitly because the package from CreateWorkbook does
                    // not auto-save.
                    worksheet.Save();
                }

                // Closing writes the package; the static buffer is cleared only after a complete
                // export.
                excelChart.Close();

                // On any exception the empty catch leaves the buffer and any partly written file
                // as they are.
                BrimeDexCharts.graph_data_to_export.Clear();
            }
            catch { }
        }
        #endregion
        #region SYNC EXPORT
        //averages the chart data into the synchronized timestamp buffer
        public static void ExcelExport_SYNC(BackgroundWorker worker)
        {
            // Resets per series; progress is reported as a percentage of the current series only.
            int pointsDone = 0;

            //fill out whole range of timestamps
            if (frmDemoDisplay.excel_export_info.data_buffer.Count == 0)
            {
                // One node per step from start to end inclusive: start 10:00:00, end 10:00:02 and
                // interval 1 s give three rows, each starting with its OLE serial in element 0.
                for (DateTime t = frmDemoDisplay.excel_export_info.SYNC_time_start; t <= frmDemoDisplay.excel_export_info.SYNC_time_end;
                    t += frmDemoDisplay.excel_export_info.SYNC_time_interval)
                {
                    List<double> row = new List<double>();
                    row.Add(t.ToOADate());
                    frmDemoDisplay.excel_export_info.data_buffer.AddLast(row); //current timestamp added to the data buffer
                }
            }

            double syncEndTime = frmDemoDisplay.excel_export_info.SYNC_time_end.ToOADate();
            double syncTime;
            // TimeSpan's long constructor takes ticks, 10,000 per millisecond, so milliseconds
            // times 5000 is half the interval: an interval of 1000 ms gives 5,000,000 ticks, 0.5
            // s. Each grid time thus averages points within plus or minus half a step, and
            // neighbouring windows meet.
            TimeSpan ts = new TimeSpan((long)frmDemoDisplay.excel_export_info.SYNC_time_interval.TotalMilliseconds * 5000);
            double ts_Down;
            double ts_Up;
            int windowCount;
            double windowSum;
            double Value;

            LinkedListNode<List<double>> listNode; //linked list of timestamp rows with their values

            // Each series appends one value to every grid row, so after k series each row holds a
            // timestamp followed by k values, in series order.
            for (int i = 0; i < BrimeDexCharts.graph_data_to_export.Export_Points.Count; i++) //for each series/quantity, synchronize below
            {
                listNode = frmDemoDisplay.excel_export_info.data_buffer.First; //timestamp list used to get the index reference
                pointsDone = 0;

                if (listNode == null)
                    break;

                // Every series starts again from the first grid time and its window.
                syncTime = listNode.Value[0]; //synced timestamps

                ts_Up = (DateTime.FromOADate(syncTime) + ts).ToOADate();
                ts_Down = (DateTime.FromOADate(syncTime) - ts).ToOADate();
                windowCount = 0;
                windowSum = 0;

                if (BrimeDexCharts.graph_data_to_export.Export_Points.Count == 0) //dbl check
                {
                    break;
                }

                // The points are taken to be in ascending X order; the window only moves forward.
                for (int j = 0; j < BrimeDexCharts.graph_data_to_export.Export_Points[i].Count; j++)
                {
                    //if quantity timestamp greater or equal to syncTime + ts, add NaN or averaged value
                    while (BrimeDexCharts.graph_data_to_export.Export_Points[i][j].XValue >= ts_Up)
                    {
                        //no value within the range: add NaN value
                        if (windowCount == 0) //note windowCount is always >= 0
                        {
                            // NaN marks a grid time with no point in its window;
                            // Export_SYNC_ExcelGen writes it as the text "NaN".
                            Value = double.NaN;
                        }
                        else
                        {
                            // The mean of the points in the window.
                            Value = windowSum / windowCount;
                        }

                        // Once the grid is used up, points past its last window are still summed
                        // but never stored.
                        if (listNode == null)
                            break;
                        listNode.Value.Add(Value); //this is the actual data addition operation
                        listNode = listNode.Next;

                        if (listNode == null)
                            break;
                        syncTime = listNode.Value[0];

                        if (syncTime > syncEndTime)
                            break;

                        ts_Up = (DateTime.FromOADate(syncTime) + ts).ToOADate();
                        ts_Down = (DateTime.FromOADate(syncTime) - ts).ToOADate();
                        windowSum = 0;
                        windowCount = 0;
                    }

                    //chart timestamp is greater than time-ts
                    if (BrimeDexCharts.graph_data_to_export.Export_Points[i][j].XValue >= ts_Down)
                    {
                        windowSum += BrimeDexCharts.graph_data_to_export.Export_Points[i][j].YValues[0];
                        windowCount++;
                    }

                    //progress
                    pointsDone++;
                    // Integer percentage of this series' points: 30 of 120 gives 25.
                    int percentValue = pointsDone * 100 / BrimeDexCharts.graph_data_to_export.Export_Points[i].Count;
                    if (percentValue > 100) percentValue = 100;
                    worker.ReportProgress(percentValue);
                }

                // After the last point, the first remaining row gets the open window's mean if it
                // holds points, and every later row gets NaN, so each row still gains exactly one
                // value for this series.
                while (listNode != null)
                {
                    if (windowCount > 0)
                    {
                        listNode.Value.Add(windowSum / windowCount);
                        windowCount = 0; windowSum = 0; //reset
                    }
                    else
                    {
                        listNode.Value.Add(double.NaN); //NaN for empty ranges
                    }
                    listNode = listNode.Next;
                }
            }
        }

        //creating the data
        public static void Export_SYNC_ExcelGen(BackgroundWorker worker, DoWorkEventArgs e)
        {
            try
            {
                // Reads the file name, titles and rows that ExcelExport_SYNC left in
                // frmDemoDisplay.excel_export_info; worker and e are not used.
                string fileName = frmDemoDisplay.excel_export_info.SYNC_filename;
                SpreadsheetDocument excelChart;
                // Taken before the workbook is made; the buffer is not changed in between.
                LinkedListNode<List<double>> listNode = frmDemoDisplay.excel_export_info.data_buffer.First;

                //create main excel file
                excelChart = CreateWorkbook(fileName);

                if (excelChart == null)
                    return;

                // Style 1 is needed for the timestamp column below.
                AddBasicStyles(excelChart);
                AddSharedString(excelChart, "Shared string");

                string curSheetTitle = "";

                curSheetTitle = "Synchronized Exported Data";

                AddWorksheet(excelChart, curSheetTitle);

                Worksheet worksheet = new Worksheet(); //making new worksheet empty
                worksheet = GetWorksheetPart(excelChart.WorkbookPart, curSheetTitle).Worksheet; //retrieving from existing spreadsheet document

                //filling legend in the new sheet
                Row headerRow = new Row();
                Cell headerCell;

                // One header cell per title, as inline strings in row 1; the titles are expected
                // to match the timestamp and series columns.
                for (int i = 0; i < frmDemoDisplay.excel_export_info.titles.Count; i++)
                {
                    headerCell = new Cell(new InlineString(new Text(frmDemoDisplay.excel_export_info.titles[i]))) { DataType = CellValues.InlineString, StyleIndex = 0 };
                    headerRow.Append(headerCell);
                }

                worksheet.Elements<SheetData>().First().Append(headerRow);

                //fill in the rest of the data
                Row dataRow;
                Cell dataCell;

                // Each grid row becomes one sheet row, appended in order without RowIndex.
                while (listNode != null)
                {
                    dataRow = new Row();

                    for (int i = 0; i < listNode.Value.Count; i++)
                    {
                        dataCell = new Cell();

                        // Element 0 is the OLE serial timestamp, written as a number with the
                        // date-time style.
                        if (i == 0) //for timestamp values
                        {
                            dataCell.CellValue = new CellValue(listNode.Value[i].ToString(CultureInfo.InvariantCulture));
                            dataCell.DataType = new EnumValue<CellValues>(CellValues.Number);
                            dataCell.StyleIndex = 1;
                        }
                        else //for measurement values
                        {
                            if (double.IsNaN(listNode.Value[i]))
                            {
                                // NaN cannot be stored as a number, so it becomes an inline string
                                // reading "NaN".
                                dataCell = new Cell(new InlineString(new Text("NaN"))) { DataType = CellValues.InlineString, StyleIndex = 0 };
                            }
                            else
                            {
                                dataCell.CellValue = new CellValue(listNode.Value[i].ToString(CultureInfo.InvariantCulture));
                                dataCell.DataType = new EnumValue<CellValues>(CellValues.Number);
                                dataCell.StyleIndex = 0;
                            }
                        }

                        dataRow.Append(dataCell);
                    }

                    //Add row with whole data to the worksheet part
                    worksheet.Elements<SheetData>().First().Append(dataRow);

                    listNode = listNode.Next;
                }

                // Explicit save before Close, since this package was created with auto-save off.
                worksheet.Save();
                excelChart.Close();

                // The buffer is cleared only after success, so a failed run leaves it filled and a
                // rerun of ExcelExport_SYNC reuses its timestamp grid.
                frmDemoDisplay.excel_export_info.Clear(); //reset buffer
            }
            catch (Exception err)
            {
                // Only an exception whose message contains "Cross-thread" shows a message box;
                // every exception is then written to the local error log.
                if (err.Message.Contains("Cross-thread"))
                {
                    MessageBox.Show("The file cannot be accessed and/or modified. Is it currently opened?");
                }

                BrimeDex.MyErrorLog log = new BrimeDex.MyErrorLog();
                log.log_error_to_local_file(err, "Excel.cs@Export_SYNC_ExcelGen");
            }
        }
        #endregion
        #region EXPORT ENTIRE DEVICE
        //exports the whole device records as sheets
        public static void ExportDeviceEntirely(NSAllClasses.AllClasses.DeviceClass Device, BackgroundWorker worker)
        {
            // Follows AppendData's checks and row numbering but builds whole rows and appends them
            // at the end of SheetData instead of using SetCellValue.
            if (Device == null)
                return;

            // When the device marks its file as open, nothing is written and only the shared flag
            // is set.
            if (Device.Info.FileOpen)
            {
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
                return;
            }

            string fname = Device.Info.FileName; //must be defined already!
            uint curRecord = 0;

            try
            {
                uint percentValue = 0;
                uint totalCount = 0;
                uint curCalibIndex = 13;

                //working with cached records in the memory, so only track those that arrived
                for (int i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                {
                    // Unlike the write loop below, this count also requires a stream to exist at
                    // index i, so quantities without one add nothing to totalCount.
                    if ((Device.Info.Sync_DataFormat[i] != 0) & NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, Device.Info.Sync_DataFormat[i]).Showable
                        & Device.Data.Stream.Count > i)
                    {
                        totalCount += (uint)(Device.Data.Stream[i].Value.Count - Device.Data.Stream[i].ExportedIndx);
                    }
                }

                //write to excel
                using (SpreadsheetDocument spreadSheetDocument = SpreadsheetDocument.Open(fname, true)) //open for editing
                {
                    // Restarts the Info row offset, so quantity k's record count goes to Info row
                    // 13 + k, as in AppendData.
                    curCalibIndex = 0;

                    for (int i = 0; i < Device.Info.Sync_DataFormat.Count; i++)
                    {
                        if ((Device.Info.Sync_DataFormat[i] != 0) & NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, Device.Info.Sync_DataFormat[i]).Showable)
                        {
                            string quantityName = NSAllClasses.AllClasses.QuantityBank.GetQuantityNameFromDataFormat(Device.Info.Sync_DataFormat[i]);
                            string quantityNameUnderscore = "_" + quantityName + "_";

                            // Throws if the "_name_" sheet is missing; the catch then only sets
                            // the flag.
                            Worksheet worksheetDataType = GetWorksheetPart(spreadSheetDocument.WorkbookPart, quantityNameUnderscore).Worksheet;

                            //writes sequence number, timestamp and value of every record as a row
                            for (int j = Device.Data.Stream[i].ExportedIndx; j < Device.Data.Stream[i].Value.Count; j++)
                            {
                                // Rows are appended after any existing rows, at row j + ExcelIndx + 1
                                // as in AppendData, and each cell carries its reference.
                                uint rowIndex = (uint)(j + Device.Data.Stream[i].ExcelIndx + 1);
                                // Appending places the row after all existing rows, so its
                                // RowIndex has to be larger than any row already on the sheet to
                                // keep rows in order.
                                Row excelRow = new Row() { RowIndex = rowIndex };
                                // Each cell carries an explicit reference, so SetCellValue and
                                // GetCellValue can find it later.
                                Cell cell = new Cell() { CellReference = "A" + rowIndex };

                                //sequence number
                                cell.CellValue = new CellValue(Device.Data.Stream[i].SeqNo[j].ToString());
                                excelRow.Append(cell);

                                cell = new Cell() { CellReference = "B" + rowIndex };
                                // The time is written as an invariant-culture OLE serial with
                                // style 1, the same form AppendData produces and GetWorkSheetData
                                // reads.
                                cell.CellValue = new CellValue(Device.Data.Stream[i].Time[j].ToOADate().ToString(CultureInfo.InvariantCulture));
                                cell.DataType = new EnumValue<CellValues>(CellValues.Number);
                                cell.StyleIndex = 1;
                                excelRow.Append(cell);

                                cell = new Cell() { CellReference = "C" + rowIndex };
                                cell.CellValue = new CellValue(Device.Data.Stream[i].Value[j].ToString());
                                excelRow.Append(cell);

                                curRecord++;
                                // Integer percentage of pending records, clamped to 100 and
                                // reported for each record.
                                percentValue = curRecord * 100 / totalCount;
                                if (percentValue > 100) percentValue = 100;
                                worker.ReportProgress((int)percentValue);

                                worksheetDataType.Elements<SheetData>().First().Append(excelRow);
                            }

                            //column widths
                            SetColumnWidth(worksheetDataType, 1, 5);
                            SetColumnWidth(worksheetDataType, 2, 40);
                            SetColumnWidth(worksheetDataType, 3, 8);

                            // Advances the sheet's row count as AppendData does; ExportedIndx is
                            // left unchanged here.
                            Device.Data.Stream[i].ExcelIndx += Device.Data.Stream[i].Value.Count - Device.Data.Stream[i].ExportedIndx;

                            Worksheet worksheetInfo = GetWorksheetPart(spreadSheetDocument.WorkbookPart, "Info").Worksheet;
                            // Updates the record count in column 4 of the Info sheet; the changes
                            // reach the file when the document is disposed, since it was opened
                            // with default auto-save.
                            SetCellValue(spreadSheetDocument, worksheetInfo, 4, 13 + curCalibIndex, Device.Data.Stream[i].ExcelIndx.ToString(), false, save: false);
                            curCalibIndex++;
                        }
                    }
                }
            }
            catch
            {
                // Any failure, such as a missing sheet or stream, or a locked file, only sets the
                // flag, and rows already appended may remain.
                frmDemoDisplay.Constants.tltpFileOpen_Flag = true;
            }
        }
        #endregion
    }
}

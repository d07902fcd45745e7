// Stand-in for SpreadsheetGear, the commercial spreadsheet library CLS_PagosERP reads .xls and .xlsx
// files with. It is not SpreadsheetGear: Factory.GetWorkbook opens the file with ExcelDataReader, and
// GetDataSet gives one DataTable per sheet, the first row being the column names and each cell the
// text it shows (its number format applied with ExcelNumberFormat), which is what FormattedText asks.
// Only what the project calls.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using ExcelDataReader;
using SpreadsheetGear.Data;

namespace SpreadsheetGear.Data
{
    public enum GetDataFlags
    {
        FormattedText = 1
    }
}

namespace SpreadsheetGear
{
    public interface IWorkbook
    {
        DataSet GetDataSet(GetDataFlags flags);
    }

    public static class Factory
    {
        public static IWorkbook GetWorkbook(string fileName)
        {
            return new Workbook(fileName);
        }
    }

    class Workbook : IWorkbook
    {
        readonly DataSet texts = new DataSet();

        // The whole file is read at once, each cell as the text it shows.
        public Workbook(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                do
                {
                    DataTable sheet = texts.Tables.Add(reader.Name);
                    bool header = true;
                    while (reader.Read())
                    {
                        object[] text = new object[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            object value = reader.GetValue(i);
                            string format = reader.GetNumberFormatString(i);
                            text[i] = value == null ? "" : format == null ? Convert.ToString(value, CultureInfo.CurrentCulture)
                                      : new ExcelNumberFormat.NumberFormat(format).Format(value, CultureInfo.CurrentCulture);
                        }
                        if (header)
                            foreach (object name in text)
                                sheet.Columns.Add(name.ToString() == "" || sheet.Columns.Contains(name.ToString()) ? null : name.ToString());
                        else
                            sheet.Rows.Add(text);
                        header = false;
                    }
                } while (reader.NextResult());
            }
        }

        public DataSet GetDataSet(GetDataFlags flags)
        {
            return texts.Copy();
        }
    }
}

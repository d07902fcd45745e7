using System;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Files attached to a field of a book's record (table FileFieldAttachment), by book, level
    /// ("E" for the header), record and field.
    /// </summary>
    public class CLS_FileFieldAttachmentBAL
    {
        public string ConnectionString { get; set; } = CONFIG.CONN_STRING_BOOK;

        public string GetFileName(Guid BookId, string Level, int RecordId, string FieldName)
        {
            return Convert.ToString(GetAttachment(BookId, Level, RecordId, FieldName)["FileName"]);
        }

        public byte[] GetFileData(Guid BookId, string Level, int RecordId, string FieldName)
        {
            return GetAttachment(BookId, Level, RecordId, FieldName)["FileData"] as byte[];
        }

        private DataRow GetAttachment(Guid BookId, string Level, int RecordId, string FieldName)
        {
            DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 FileName, FileData FROM FileFieldAttachment WHERE BookId = @BookId AND Level = @Level AND RecordId = @RecordId AND FieldName = @FieldName ORDER BY Id DESC",
                                                         ConnectionString,
                                                         new SqlParameter("@BookId", BookId), new SqlParameter("@Level", Level),
                                                         new SqlParameter("@RecordId", RecordId), new SqlParameter("@FieldName", FieldName));
            if (Table.Rows.Count == 0)
                throw new Exception(string.Format("GetAttachment: no hay archivo adjunto en el campo {0}", FieldName));
            return Table.Rows[0];
        }
    }
}

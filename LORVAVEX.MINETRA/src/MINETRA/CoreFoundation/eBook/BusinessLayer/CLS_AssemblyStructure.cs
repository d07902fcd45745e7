using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer
{
    /// <summary>
    /// Structure of a program's books. ExecuteAssemblyBookStructure creates the books that are
    /// missing in the project database and records them in the book catalogue. A book is the T-SQL
    /// resource "Books.&lt;BookName&gt;.sql" of the library that owns it (this one, the program's and the
    /// LORVAVEX libraries it uses), or an entry of GetDefaultBookStruct.
    /// </summary>
    public abstract class CLS_AssemblyStructure
    {
        public delegate void ProgressPercentHandler(int Percent);

        public event ProgressPercentHandler ProgressPercent;

        public DataTable ProgressTable { get; private set; }

        protected CLS_AssemblyStructure()
        {
            ProgressTable = new DataTable("Progress");
            ProgressTable.Columns.Add("Paso", typeof(string));
            ProgressTable.Columns.Add("Estatus", typeof(string));
        }

        public abstract string GetAssemblyName();
        public abstract string GetAssemblyDescription();
        public abstract System.Drawing.Image GetAssemblyIcon();
        public abstract string GetAssemblyUrl();
        public abstract List<CLS_BookStructure> GetDefaultBookStruct();

        /// <summary>
        /// Creates the missing books; returns how many were created.
        /// </summary>
        public virtual int ExecuteAssemblyBookStructure()
        {
            try
            {
                string ConnectionString = CONFIG.SystemConnectionString;
                List<CLS_BookStructure> Books = GetResourceBooks();
                Books.AddRange(GetDefaultBookStruct());
                int Created = 0;
                for (int i = 0; i < Books.Count; i++)
                {
                    CLS_BookStructure Book = Books[i];
                    string Estatus = "Existente";
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM sysobjects WHERE name = @Name", ConnectionString, new SqlParameter("@Name", Book.HeaderTableName))) == 0)
                    {
                        SqlHelper.ExecuteNonQuery(Book.Script, ConnectionString);
                        Estatus = "Creado";
                        Created++;
                    }
                    if (Convert.ToInt32(SqlHelper.ExecuteScalar("SELECT COUNT(*) FROM Books WHERE Name = @Name", ConnectionString, new SqlParameter("@Name", Book.BookName))) == 0)
                        SqlHelper.ExecuteNonQuery("INSERT INTO Books (Id, Name, HeaderTableName) VALUES (@Id, @Name, @HeaderTableName)", ConnectionString,
                                                  new SqlParameter("@Id", Guid.NewGuid().ToString()),
                                                  new SqlParameter("@Name", Book.BookName),
                                                  new SqlParameter("@HeaderTableName", Book.HeaderTableName));
                    ReportProgress(string.Format("Book {0}", Book.BookName), Estatus, (i + 1) * 98 / Books.Count);
                }
                return Created;
            }
            catch (Exception ex)
            {
                ProgressTable.Rows.Add("Error", ex.Message);
                throw new Exception(string.Format("CLS_AssemblyStructure.ExecuteAssemblyBookStructure: {0}", ex.Message));
            }
        }

        protected void ReportProgress(string Paso, string Estatus, int Percent)
        {
            ProgressTable.Rows.Add(Paso, Estatus);
            ProgressPercent?.Invoke(Percent);
        }

        // The catalogue's own library goes first, so the table Books exists before any book is recorded.
        private List<CLS_BookStructure> GetResourceBooks()
        {
            Assembly Platform = typeof(CLS_AssemblyStructure).Assembly;
            Assembly Program = GetType().Assembly;
            List<Assembly> Libraries = new List<Assembly> { Platform };
            Libraries.AddRange(Program.GetReferencedAssemblies().Where(x => x.Name.StartsWith("LORVAVEX")).Select(Assembly.Load));
            Libraries.Add(Program);

            List<CLS_BookStructure> Books = new List<CLS_BookStructure>();
            foreach (Assembly Library in Libraries.Distinct())
            {
                foreach (string Resource in Library.GetManifestResourceNames().Where(x => x.StartsWith("Books.") && x.EndsWith(".sql")).OrderBy(x => x))
                {
                    string BookName = Resource.Substring(6, Resource.Length - 10);
                    using (StreamReader Reader = new StreamReader(Library.GetManifestResourceStream(Resource)))
                        Books.Add(new CLS_BookStructure { BookName = BookName, HeaderTableName = BookName, Script = Reader.ReadToEnd() });
                }
            }
            return Books;
        }
    }
}

using System;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects.InternalBooks;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.BusinessLayer.InternalBooks
{
    /// <summary>
    /// Builds the SQL Server connection string of a book database.
    /// </summary>
    public class CLS_DatabaseConnection
    {
        /// <summary>
        /// SQL credentials when a user name is given; Windows integrated security otherwise, as the
        /// project selection does.
        /// </summary>
        public string GetConnectionString(CLS_DatabaseConnectionInfo Info)
        {
            try
            {
                if (!string.IsNullOrEmpty(Info.UserName))
                    return string.Format("server={0};uid={1};pwd={2};database={3}",
                                         Info.Server.Trim(), Info.UserName.Trim(), (Info.Password ?? string.Empty).Trim(), Info.Database.Trim());

                return string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                                     Info.Database.Trim(), Info.Server.Trim());
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetConnectionString: {0}", ex.Message));
            }
        }
    }
}

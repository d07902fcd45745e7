using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace AuditaNET.Tests
{
    /// <summary>
    /// Reads and seeds the selected project's database with parameterised statements.
    /// </summary>
    static class Db
    {
        public static object Scalar(string Query, params SqlParameter[] Parameters)
        {
            return SqlHelper.ExecuteScalar(Query, CONFIG.SystemConnectionString, Parameters);
        }

        public static bool Exists(string Name)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM sysobjects WHERE name = @Name", new SqlParameter("@Name", Name))) > 0;
        }

        public static int Insert(string Table, object Row)
        {
            var Values = Row.GetType().GetProperties().ToDictionary(x => x.Name, x => x.GetValue(Row));
            string Query = string.Format("INSERT INTO {0} ({1}) VALUES ({2}); SELECT SCOPE_IDENTITY()", Table,
                                         string.Join(", ", Values.Keys), string.Join(", ", Values.Keys.Select(x => "@" + x)));
            return Convert.ToInt32(Scalar(Query, Values.Select(x => new SqlParameter("@" + x.Key, x.Value)).ToArray()));
        }
    }
}

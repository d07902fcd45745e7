using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

namespace LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer
{
    /// <summary>
    /// Reads and writes the report catalogue (tables Reports and ReportQuestions).
    /// </summary>
    public class CLS_ReportDAL
    {
        public string ConnectionString { get; set; } = CONFIG.SystemConnectionString;

        public CLS_ReportInfo GetReport(string Name)
        {
            DataTable Table = SqlHelper.ExecuteDatatable("SELECT TOP 1 Id, Name, Description, ReportType, SQLStatement, ActualizarPorChk FROM Reports WHERE Name = @Name",
                                                         ConnectionString, new SqlParameter("@Name", Name));
            if (Table.Rows.Count == 0)
                return null;
            DataRow Row = Table.Rows[0];
            return new CLS_ReportInfo
            {
                Id = Convert.ToInt32(Row["Id"]),
                Name = Convert.ToString(Row["Name"]),
                Description = Convert.ToString(Row["Description"]),
                ReportType = (CLS_ReportInfo.eReportType)Convert.ToInt32(Row["ReportType"]),
                SQLStatement = Convert.ToString(Row["SQLStatement"]),
                ActualizarPorChk = Convert.ToBoolean(Row["ActualizarPorChk"])
            };
        }

        public int Save(CLS_ReportInfo Report, List<CLS_ReportQuestionInfo> Questions)
        {
            SqlParameter[] Parameters =
            {
                new SqlParameter("@Id", Report.Id),
                new SqlParameter("@Name", Report.Name),
                new SqlParameter("@Description", (object)Report.Description ?? DBNull.Value),
                new SqlParameter("@ReportType", (int)Report.ReportType),
                new SqlParameter("@SQLStatement", (object)Report.SQLStatement ?? DBNull.Value),
                new SqlParameter("@ActualizarPorChk", Report.ActualizarPorChk)
            };
            if (Report.Id > 0)
                SqlHelper.ExecuteNonQuery("UPDATE Reports SET Name = @Name, Description = @Description, ReportType = @ReportType, SQLStatement = @SQLStatement, ActualizarPorChk = @ActualizarPorChk WHERE Id = @Id",
                                          ConnectionString, Parameters);
            else
                Report.Id = Convert.ToInt32(SqlHelper.ExecuteScalar("INSERT INTO Reports (Name, Description, ReportType, SQLStatement, ActualizarPorChk) VALUES (@Name, @Description, @ReportType, @SQLStatement, @ActualizarPorChk); SELECT SCOPE_IDENTITY()",
                                                                    ConnectionString, Parameters));

            SqlHelper.ExecuteNonQuery("DELETE FROM ReportQuestions WHERE ReportId = @ReportId", ConnectionString, new SqlParameter("@ReportId", Report.Id));
            foreach (CLS_ReportQuestionInfo Question in Questions ?? new List<CLS_ReportQuestionInfo>())
                SqlHelper.ExecuteNonQuery("INSERT INTO ReportQuestions (ReportId, FilterName, FilterPrompt, FieldType, CompareOperator, Obligatorio) VALUES (@ReportId, @FilterName, @FilterPrompt, @FieldType, @CompareOperator, @Obligatorio)",
                                          ConnectionString,
                                          new SqlParameter("@ReportId", Report.Id),
                                          new SqlParameter("@FilterName", Question.FilterName),
                                          new SqlParameter("@FilterPrompt", Question.FilterPrompt),
                                          new SqlParameter("@FieldType", Question.FieldType),
                                          new SqlParameter("@CompareOperator", Question.CompareOperator),
                                          new SqlParameter("@Obligatorio", Question.Obligatorio));
            return Report.Id;
        }
    }
}

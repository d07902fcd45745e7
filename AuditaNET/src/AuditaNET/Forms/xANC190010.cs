using System.Data;

namespace AuditaNET.Forms
{
    /// <summary>
    /// Review of the products, supplier products or employee concepts that the last portal import
    /// found: the same review as xANC180010 over the product books.
    /// </summary>
    public class xANC190010 : xANC180010
    {
        public xANC190010(DataTable headerTable, bool importFlag) : base(headerTable, importFlag)
        {
        }
    }
}

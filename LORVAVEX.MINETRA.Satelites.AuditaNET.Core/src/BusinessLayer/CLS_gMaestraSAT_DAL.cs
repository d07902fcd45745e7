/*
 * Declares an internal class with no members in the business-layer namespace; nothing in it reads,
 * writes or holds data.
 */
using BOOK_DAO = LORVAVEX.MINETRA.CoreFoundation.eBook.EntityObjects;
using SAT_DAO = LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

using BOOK_DAL = LORVAVEX.MINETRA.CoreFoundation.eBOOK.DataLayer;
using BAS_DAL = LORVAVEX.MINETRA.CoreFoundation.eBook.DataLayer;
using SAT_DAL = LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer;
using ADO_DAL = LORVAVEX.MINETRA.Satelites.Guardata.Core.DataAccess;

using System.Data.SqlClient;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.Clases;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer
{
    class CLS_gMaestraSAT_DAL
    {
    }
}

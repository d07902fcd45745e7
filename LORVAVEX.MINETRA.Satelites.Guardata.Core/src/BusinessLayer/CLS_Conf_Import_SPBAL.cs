using System;
using System.Data;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.DataLayer;
using LORVAVEX.MINETRA.Satelites.Guardata.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.Guardata.Core.BusinessLayer
{
    /// <summary>
    /// Connections of the Oracle export of cancelled invoices (book Conf_Import_SP).
    /// </summary>
    public class CLS_Conf_Import_SPBAL
    {
        private readonly CLS_Conf_Import_SPDAL m_Conf_Import_SPDAL = new CLS_Conf_Import_SPDAL();

        public DataTable GetEntityObjectListCancelados(int MultiEmpresa)
        {
            return m_Conf_Import_SPDAL.GetEntityObjectListCancelados(MultiEmpresa);
        }

        /// <summary>
        /// Adds the connection when Info.Id is 0, otherwise saves it; returns its NUM_DOC.
        /// </summary>
        public int Save(CLS_Conf_Import_SPInfo Info)
        {
            try
            {
                if (Info.Id == 0)
                    return m_Conf_Import_SPDAL.Insert(Info);

                m_Conf_Import_SPDAL.Update(Info);
                return Info.Id;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }

        public void Delete(int Id)
        {
            m_Conf_Import_SPDAL.Delete(Id);
        }
    }
}

using System.Collections.Generic;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects;

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer
{
  /// <summary>
  /// Groupings of the SAT import: the Origen of the CFDIs of a type.
  /// </summary>
  public class CLS_AgrupacionesSAT_BAL
  {
    /// <summary>
    /// The default groupings: payroll receipts (type N).
    /// </summary>
    public List<CLS_AgrupacionesInfo> GetAgreupacionesDefault()
    {
      return new List<CLS_AgrupacionesInfo> { new CLS_AgrupacionesInfo { TipoDeComprobante = "N", Origen = "Recibos de Nómina" } };
    }
  }
}

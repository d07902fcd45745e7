// Stand-in for CFDLib (not served anywhere): the payroll entities the CFDI import fills from the
// Nómina complement and saves into gRecibosSAT. Only the members the import uses.
using System;

namespace CFDLib.Entities
{
    /// <summary>
    /// One payroll receipt of the Nómina 1.1 complement.
    /// </summary>
    public class NominaEntity
    {
        public string Version { get; set; }
        public string NumEmpleado { get; set; }
        public string Curp { get; set; }
        public DateTime FechaPago { get; set; }
        public DateTime FechaInicialPago { get; set; }
        public DateTime FechaFinalPago { get; set; }
        public decimal NumDiasPagados { get; set; }
        public decimal TotalPercepciones { get; set; }
        public decimal TotalDeducciones { get; set; }
    }
}

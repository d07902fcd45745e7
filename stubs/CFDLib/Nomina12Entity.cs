// Stand-in for CFDLib (not served anywhere): see NominaEntity.cs.
namespace CFDLib.Entities.Complementos.Nomina12
{
    /// <summary>
    /// One payroll receipt of the Nómina 1.2 complement.
    /// </summary>
    public class NominaEntity : CFDLib.Entities.NominaEntity
    {
        public string TipoNomina { get; set; }
        public decimal TotalOtrosPagos { get; set; }
    }
}

namespace LORVAVEX.MINETRA.Satelites.AuditaNET.Core.EntityObjects
{
    /// <summary>
    /// The company's e.firma (book Aud_FielTemporal): its RFC and the password of its private key. The
    /// .cer and .key are file attachments of the fields RutaCertificado and RutaKey.
    /// </summary>
    public class CLS_FielTemporalInfo
    {
        public int Id { get; set; }
        public string RFC { get; set; }
        public string ClavePrivada { get; set; }
    }
}

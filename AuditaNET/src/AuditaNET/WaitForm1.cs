namespace AuditaNET
{
    /// <summary>
    /// The wait form of the AuditaNET screens and classes that name WaitForm1 without namespace: the
    /// program's wait form (AuditaNETDorvitec.WaitForm1).
    /// </summary>
    public class WaitForm1 : global::AuditaNETDorvitec.WaitForm1
    {
    }
}

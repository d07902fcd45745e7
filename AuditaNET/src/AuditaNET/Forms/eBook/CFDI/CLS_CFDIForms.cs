namespace AuditaNET.Forms.eBook.CFDI
{
    /// <summary>
    /// CFDI screens of the eBook; the SAT download screen imports this namespace without using a screen
    /// of it yet.
    /// </summary>
    internal static class CLS_CFDIForms
    {
    }
}

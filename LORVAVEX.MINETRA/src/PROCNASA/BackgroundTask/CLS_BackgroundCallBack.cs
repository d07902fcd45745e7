using System;

namespace LORVAVEX.PROCNASA.BackgroundTask
{
    /// <summary>
    /// Hands the steps of a background job on to whoever listens (a screen or a parent process).
    /// </summary>
    public class CLS_BackgroundCallBack
    {
        public event EventHandler<CLS_BackgroundResponseInfo> OnEvent;

        public void FireEvent(CLS_BackgroundResponseInfo Response)
        {
            OnEvent?.Invoke(this, Response);
        }
    }
}

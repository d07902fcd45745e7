namespace AuditaNETDorvitec
{
    /// <summary>
    /// Wait form of the program's screens, shown by their SplashScreenManager with the caption and
    /// description of the running process.
    /// </summary>
    public class WaitForm1 : DevExpress.XtraWaitForm.WaitForm
    {
        public WaitForm1()
        {
            this.Name = "WaitForm1";
            this.Text = "WaitForm1";
        }
    }
}

// Stand-in for the DevExpress WinForms controls used by AuditaNET (see Utils.cs): the wait form and
// the manager that shows it. The wait form runs on the calling (UI) thread; callers that loop call
// Application.DoEvents, and every caption or description change repaints the form at once.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    /// <summary>Small borderless "please wait" form with a caption and a description line.</summary>
    public class WaitForm : Form
    {
        readonly Label caption = new Label { Dock = DockStyle.Top, Height = 26, Font = new Font(Control.DefaultFont, FontStyle.Bold), TextAlign = ContentAlignment.BottomLeft };
        readonly Label description = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.TopLeft };

        public WaitForm()
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(260, 66);
            Padding = new Padding(12, 4, 12, 4);
            Controls.Add(description);
            Controls.Add(caption);
            caption.Text = "Por favor espere";
            description.Text = "Cargando...";
        }

        public virtual void SetCaption(string caption) { this.caption.Text = caption; this.caption.Refresh(); }
        public virtual void SetDescription(string description) { this.description.Text = description; this.description.Refresh(); }
    }
}

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Shows one wait form of the given WaitForm type over the parent form.</summary>
    public class SplashScreenManager : Component
    {
        readonly Form parent;
        readonly Type formType;
        XtraWaitForm.WaitForm form;

        public SplashScreenManager(Form parentForm, Type splashFormType, bool useFadeIn, bool useFadeOut)
        {
            parent = parentForm;
            formType = splashFormType;
        }

        public int ClosingDelay { get; set; }
        public bool IsSplashFormVisible => form != null && !form.IsDisposed && form.Visible;

        public void ShowWaitForm()
        {
            if (IsSplashFormVisible) throw new InvalidOperationException("Ya se muestra un formulario de espera.");
            form = (XtraWaitForm.WaitForm)Activator.CreateInstance(formType);
            form.StartPosition = FormStartPosition.Manual;
            var area = parent != null && parent.Visible ? parent.Bounds : Screen.PrimaryScreen.WorkingArea;
            form.Location = new Point(area.X + (area.Width - form.Width) / 2, area.Y + (area.Height - form.Height) / 2);
            form.TopMost = true;
            if (parent != null && parent.Visible) form.Show(parent); else form.Show();
            form.Refresh();
        }

        public void SetWaitFormCaption(string caption) { if (IsSplashFormVisible) form.SetCaption(caption); }
        public void SetWaitFormDescription(string description) { if (IsSplashFormVisible) form.SetDescription(description); }

        public void CloseWaitForm()
        {
            if (!IsSplashFormVisible) throw new InvalidOperationException("No se muestra ningún formulario de espera.");
            form.Close();
            form.Dispose();
            form = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && form != null && !form.IsDisposed) form.Dispose();
            form = null;
            base.Dispose(disposing);
        }
    }
}

/*
 * Runs the menu option chosen by its key, and first points the whole program at a project when the
 * parameters name one. PerformOption calls VerifySelectProject, which finds the project in
 * Projects.sys or through the license web service, fills the static CONFIG settings and connection
 * strings, and ends the process if the project or its database can't be reached. PerformOption
 * then takes out the "[ProjectId=" parameter and dispatches the key to a handler. Most handlers
 * check their parameters and open a form through performForm, or a table through performTable.
 * ChkAuto runs the table check with no window and reports its progress over a named pipe.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer;
using LORVAVEX.MINETRA.WinForms.Common;
using LORVAVEX.PROCNASA.BusinessLayer;
using LORVAVEX.PROCNASA.DataAccess;
using LORVAVEX.PROCNASA.GLOBAL;

using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.Dorvitec.BusinessLayer;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.BusinessLayer.SATProcess;
using LORVAVEX.MINETRA.Satelites.AuditaNET.Core.DataLayer.SATProcess;
using LORVAVEX.MINETRA.WinForms;

namespace AuditaNETDorvitec.Classes
{
  public class CLS_MenuOptions : BaseMenuOptions
  {
    /// <summary>
    /// Set only by ChkAuto; SendMessage writes to it, so it can be used only after ChkAuto has
    /// created it.
    /// </summary>
    System.IO.Pipes.NamedPipeClientStream ClientStream;

    /// <summary>
    /// Pipe name passed to NamedPipeClientStream, so the pipe is looked for on the local machine.
    /// </summary>
    public const string Server = "ConnectionServer";

    public CLS_MenuOptions(string OptionKey) : base(OptionKey)
    {
    }

    public override void PerformOption()
    {
      // Runs before the switch so CONFIG and its connection strings point at the chosen project
      // before any option uses the database.
      VerifySelectProject(m_ParameterList);

      if (m_ParameterList != null)
      {
        if (m_ParameterList.Count > 0)
        {
          // Find returns only the first match, so only one project parameter is removed; any
          // others stay in the list the option receives.
          string ProjParameter = m_ParameterList.Find(x => x.Contains("[ProjectId="));
          if(ProjParameter != null)
          {
            if (!string.IsNullOrEmpty(ProjParameter))
            {
              m_ParameterList.Remove(ProjParameter);
              // With no parameter of its own left, the option runs as if none was given.
              if (m_ParameterList.Count == 0) m_ParameterList = null;
            }
          }

        }
      }

      

      // A key with no case here does nothing.
      switch (OptionKeys)
      {
        case "ANBR":
          performComprobantesImportadosConEstatus(m_ParameterList);
          break;
        case "ANAE":
          PerformBookVerification(m_ParameterList);
          break;
        case "CHKAUTO":
          ChkAuto();
          break;
        case "ANFV":
          performConexionesFenreVik(m_ParameterList);
          break;
        case "ANDS":
          performForm(new global::AuditaNET.Forms.SATProcess.xANC210015());
          break;
        case "ANDR":
          performForm(new global::AuditaNET.Forms.SATProcess.xANC210016());
          break;
        case "ANVC":
          performForm(new global::AuditaNET.Forms.SATProcess.xANC240010());
          break;
        case "ANBD":
          performDownloadCFDIs(m_ParameterList);
          break;
        case "ANRS":
          performResultSATProcess(m_ParameterList);
          break;
        case "ANRC":
          performCancelledStatistics(m_ParameterList);
          break;
        case "ANCP":
          performSolicitudDescargaMasiva(m_ParameterList);
          break;
        case "ANPE":
          performPagosERP(m_ParameterList);
          break;
        case "ANBN":
          performImportarCFDISAT(m_ParameterList);
          break;
        case "ANCE":
          performForm(new global::AuditaNET.Forms.ContabilidadElectronica.xANC270010());
          break;
        case "ANIF":
          performImportSAT();
          break;
          }

    }

    private void VerifySelectProject(List<string> paramList)
    {
      if (paramList != null)
      {
        if (paramList.Count>0)
        {
          
          // The parameter may carry other text; for example "[ProjectId=42]" matches, and the
          // regex below takes the first run of digits, "42".
          string ProjParameter = paramList.Find(x => x.Contains("[ProjectId="));
          if (!string.IsNullOrEmpty(ProjParameter))
          {
            // Regex.Match gives an empty Value when there are no digits, and Convert.ToInt32 then
            // throws; nothing in this method catches it.
            string project = Regex.Match(ProjParameter, @"\d+").Value;
            CLS_Project cls_Project = new CLS_Project();
            // The local project list is tried first; the web service below is asked only when it
            // returns null.
            CLS_ProjectInfo ProjectInfo = cls_Project.GetProjectFromSys(Convert.ToInt32(project));
            if (ProjectInfo == null)
            {
              using (LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service Service = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.Service())
              {
                Service.AuthSoapHdValue = new LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.AuthSoapHd();
                // The user name and the password are both encrypted with CLS_Encryption before
                // they go into the SOAP header.
                Service.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("license.user");
                Service.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("<LICENSE_SERVICE_PASSWORD>");
                LORVAVEX.MINETRA.CoreFoundation.MinetraLicenseService.CLS_ProjectInfo WebProject = Service.GetProject(Convert.ToInt32(project));
                if (WebProject == null)
                {
                  MessageBox.Show(string.Format("No fue posible encontrar al proyecto [{0}] especificado en el Projects.sys", project));
                  // Exit code 0 is used here even though the project was not found.
                  System.Environment.Exit(0);
                }
                else
                {
                  // A project taken from the web service has no local serial, so IdSerial is 0 and
                  // LicenseSerial is empty, and CONFIG.LicenseCode below becomes "0".
                  ProjectInfo = new CLS_ProjectInfo()
                  {
                    EstuderDatabase = WebProject.EstuderDatabsase,
                    PasswordDatabase = WebProject.PasswordDatabase,
                    EbookDatabase = WebProject.EbookDatabase,
                    PasswordPassword = WebProject.PasswordPassword,
                    ConfigurationName = WebProject.ConfigurationName,
                    PasswordServer = WebProject.PasswordServer,
                    PasswordUser = WebProject.PasswordUser,
                    IdSerial = 0,
                    Id = WebProject.Id,
                    LicenseObjectId = WebProject.LicenseObjectId,
                    LicenseSerial = string.Empty
                  };
                }
              }
            }

            CONFIG.DbEstuder = ProjectInfo.EstuderDatabase;
            CONFIG.DbPass = ProjectInfo.PasswordDatabase;
            CONFIG.DbSystem = ProjectInfo.EbookDatabase;
            CONFIG.Password = ProjectInfo.PasswordPassword;
            CONFIG.ProjectName = ProjectInfo.ConfigurationName;
            CONFIG.Server = ProjectInfo.PasswordServer;
            CONFIG.Username = ProjectInfo.PasswordUser;
            CONFIG.LicenseCode = ProjectInfo.IdSerial.ToString();
            CONFIG.ProjectCode = ProjectInfo.Id.ToString();
            CONFIG.LicenseObjectId = ProjectInfo.LicenseObjectId;
            CONFIG.LicenseSerial = ProjectInfo.LicenseSerial;

            // A user name selects SQL authentication with user and password. An empty one selects
            // Windows integrated security, where only the catalog and server are used.
            if (!string.IsNullOrEmpty(CONFIG.Username))
            {
              // For example, server "S1", user "u", password "p" and database "BOOK" give
              // "server=S1;uid=u;pwd=p;database=BOOK".
              CONFIG.SystemConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                                                             CONFIG.Server.ToString().Trim(),
                                                             CONFIG.Username.ToString().Trim(),
                                                             CONFIG.Password.ToString().Trim(),
                                                             CONFIG.DbSystem.ToString().Trim());

              CONFIG.PassConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                                                           CONFIG.Server.ToString().Trim(),
                                                           CONFIG.Username.ToString().Trim(),
                                                           CONFIG.Password.ToString().Trim(),
                                                           CONFIG.DbPass.ToString().Trim());

              CONFIG.EstuderConnectionString = string.Format("server={0};uid={1};pwd={2};database={3}",
                                                              CONFIG.Server.ToString().Trim(),
                                                              CONFIG.Username.ToString().Trim(),
                                                              CONFIG.Password.ToString().Trim(),
                                                              CONFIG.DbEstuder.ToString().Trim());
            }
            else
            {
              CONFIG.SystemConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                                                            CONFIG.DbSystem.ToString().Trim(), CONFIG.Server.ToString().Trim());

              CONFIG.PassConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                                                           CONFIG.DbPass.ToString().Trim(), CONFIG.Server.ToString().Trim());

              CONFIG.EstuderConnectionString = string.Format("Persist Security Info=False; Integrated Security=True; Initial Catalog={0}; Server={1}",
                                                              CONFIG.DbEstuder.ToString().Trim(), CONFIG.Server.ToString().Trim());
            }


            // CONN_STRING_SIST takes the Estuder string and CONN_STRING_BOOK takes the System
            // string; code reading these names depends on this mapping.
            CONFIG.CONN_STRING_SIST = CONFIG.EstuderConnectionString;
            CONFIG.CONN_STRING_PASS = CONFIG.PassConnectionString;
            CONFIG.CONN_STRING_BOOK = CONFIG.SystemConnectionString;
            CONFIG.CLAVE_SISTEMA = Properties.Resources.ProgramName;
            // Only the System connection is tested; the Pass and Estuder databases are not checked
            // here.
            if (!SqlHelper.VerifyDatabaseConnection(CONFIG.SystemConnectionString))
            {
              MessageBox.Show(string.Format("No fue posible contectarse al proyecto especificado: {0}", project));
              Environment.Exit(0);
            }

          }
        }
      }
    }

    public void PerformBookVerification(List<string> m_ParameterList)
    {
      // Nothing in the method changes this flag, so errors are shown in a message box.
      bool ShowMessage = true;      

      try
      {

        CHKAuditaNET ASSAUDIT = new CHKAuditaNET();

        // With no parameters the check runs only after the user confirms.
        if (m_ParameterList == null)
        {


          if (MessageBox.Show("¿Confirma que desea ejecutar el proceso de verificación de tabla?", "Pregunta",
                              MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
          {
            // The form is shown without blocking, and the check runs on this same thread; the form
            // is closed and then disposed when the check returns.
            using (xFrmProgress oProgress = new xFrmProgress(ASSAUDIT.ProgressTable))
            {
              oProgress.Show();

              ASSAUDIT.ExecuteAssemblyBookStructure();

              oProgress.Close();
            }

            MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
        else
        {
          // With parameters, the check runs only if some parameter contains AUTOSTART; otherwise
          // the method returns without a message.
          if (
              m_ParameterList.FindAll(x => x.Contains("AUTOSTART")).Count > 0)
          {
            using (xFrmProgress oProgress = new xFrmProgress(ASSAUDIT.ProgressTable))
            {
              oProgress.Show();

              ASSAUDIT.ExecuteAssemblyBookStructure();

              oProgress.Close();
            }

            MessageBox.Show("Proceso de verificación de tablas terminado correctamente.", "Información",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
          }
        }
      }
      catch (Exception ex)
      {
        if (ShowMessage)
          MessageBox.Show(string.Format("PerformBookVerification: {0}", ex.Message), "Error",
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
        else
          Console.WriteLine(string.Format("PerformBookVerification: {0}", ex.Message));
      }
    }

    private void performComprobantesImportadosConEstatus(List<string> m_ParameterList)
    {
      if (m_ParameterList != null && m_ParameterList.Count > 0)
      {


        Forms.xANC260011 frp = new Forms.xANC260011();
        // "1" chooses AuditaNET and "0" chooses Guardata; any other first parameter leaves the
        // form's default.
        if (m_ParameterList[0].ToString() == "1") frp.CurrentSatellite = Forms.xANC260011.SatelliteType.AuditaNET;
        if (m_ParameterList[0].ToString() == "0") frp.CurrentSatellite = Forms.xANC260011.SatelliteType.Guardata;

        performForm(frp);
      }
      else
      {
        MessageBox.Show("No se recibieron todos los parámetros necesarios", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
    }

    private void performConexionesFenreVik(List<string> m_ParameterList)
    {
      // "1" opens the list in multi-company mode; anything else, or no parameter, in single-company mode.
      global::AuditaNET.Forms.FenreVik.xANC540010 frm = new global::AuditaNET.Forms.FenreVik.xANC540010();
      if (m_ParameterList != null && m_ParameterList.Count > 0 && m_ParameterList[0] == "1") frm.m_MultiEmpresa = 1;
      performForm(frm);
    }

    /// <summary>
    /// Returns false and tells the user when the list is null or empty; callers stop when it is
    /// false.
    /// </summary>
    private bool HasParameter(List<string> m_ParameterList)
    {
      if (m_ParameterList != null && m_ParameterList.Count > 0)
        return true;
      MessageBox.Show("No se recibieron todos los parámetros necesarios", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
      return false;
    }

    private void performDownloadCFDIs(List<string> m_ParameterList)
    {
      // ANBD <ProcessId>: the download runs without a screen, and the process ends with it.
      if (HasParameter(m_ParameterList))
        new global::AuditaNET.Classes.CLS_DownloadCFDIs(Convert.ToInt32(m_ParameterList[0]));
    }

    private void performResultSATProcess(List<string> m_ParameterList)
    {
      // ANRS <ProcessId>: the job's totals in the title, its CFDIs with their status in the table.
      if (!HasParameter(m_ParameterList))
        return;
      try
      {
        int ProcessId = Convert.ToInt32(m_ParameterList[0]);
        string Title = string.Format("Resultado del proceso {0}", ProcessId);
        // Each result row adds one segment to the title. For example, one row with 10 issued, 5
        // received and 2 cancelled adds "… : 10 emitidos, 5 recibidos, 2 cancelados, …" after
        // "Resultado del proceso 7".
        foreach (DataRow Row in CLS_ResultSATProcess_BAL.GetResult(ProcessId).Rows)
          Title += string.Format(" del {0:dd/MM/yyyy} al {1:dd/MM/yyyy}: {2} emitidos, {3} recibidos, {4} cancelados, {5} descargados, {6} importados {7}",
                                 Row["InitialDate"], Row["FinalDate"], Row["FoundInvoices"], Row["FoundReceived"], Row["FoundCancelled"], Row["Downloaded"], Row["Imported"], Row["Comments"]);
        // The CFDIs come from the data layer directly, by the same process id.
        performTable(Title, CLS_SATProcess_DAL.GetProcessCFDIs(ProcessId));
      }
      catch (Exception ex)
      {
        MessageBox.Show(string.Format("performResultSATProcess: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void performCancelledStatistics(List<string> m_ParameterList)
    {
      // ANRC <token of xANC240010.StadisticsString>: '*' separates the figures, '_' stands for a space.
      if (!HasParameter(m_ParameterList))
        return;
      string[] Names = { "Fecha inicial", "Fecha final", "Inicio", "Fin", "Cancelados", "Emitidos cancelados", "Recibidos cancelados" };
      // For example, "A_B*C*3" gives the values "A B", "C" and "3".
      string[] Values = m_ParameterList[0].Replace("_", " ").Split('*');
      DataTable Table = new DataTable();
      Table.Columns.Add("Concepto");
      Table.Columns.Add("Valor");
      // Rows stop at the shorter of the two arrays. Three values give three rows, and values
      // beyond the seven names are dropped.
      for (int i = 0; i < Names.Length && i < Values.Length; i++)
        Table.Rows.Add(Names[i], Values[i]);
      performTable("Comprobantes Cancelados SAT", Table);
    }

    private void performTable(string Title, DataTable Table)
    {
      // A new form has no MdiParent, so performForm shows it modally and disposal waits until the
      // user closes it.
      using (global::AuditaNET.Forms.xANR120010 frm = new global::AuditaNET.Forms.xANR120010 { Text = Title })
      {
        frm.setDatasource(Table);
        performForm(frm);
      }
    }

    private void performSolicitudDescargaMasiva(List<string> m_ParameterList)
    {
      // Parameter 0 is the request's Id; a request already open in another window is brought to the front instead.
      if (!HasParameter(m_ParameterList))
        return;
      // Convert.ToInt32 below throws for a parameter that isn't a number.
      string Title = new global::AuditaNET.Classes.CLS_SATWSProcess().CreateTagForm("Solicitud de descarga masiva SAT", m_ParameterList[0]);
      if (Title != string.Empty)
        performForm(new global::AuditaNET.Forms.SATProcess.xANC240020 { SolicitudId = Convert.ToInt32(m_ParameterList[0]), Text = Title });
    }

    private void performPagosERP(List<string> m_ParameterList)
    {
      // "1" loads the branches of EmpresasAuditaNETConfig.xml (multi-company); anything else, or no parameter, the company alone.
      Forms.xANC260012 frm = new Forms.xANC260012();
      if (m_ParameterList != null && m_ParameterList.Count > 0 && m_ParameterList[0] == "1") frm.m_MultiEmpresa = 1;
      performForm(frm);
    }

    private void performImportarCFDISAT(List<string> m_ParameterList)
    {
      // <ProcessId> <0|1> <batch> <last batch>: the job and the type to import (0 issued, 1 received).
      if (m_ParameterList != null && m_ParameterList.Count > 1)
        new global::AuditaNET.Classes.CLS_ImportarCFDISAT(Convert.ToInt32(m_ParameterList[0])).Import((global::AuditaNET.Classes.CLS_SATProcess.CFDIType)Convert.ToInt32(m_ParameterList[1]));
      else
        MessageBox.Show("No se recibieron todos los parámetros necesarios", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    private void performImportSAT()
    {
      // The SAT portal import screen that hosts CLS_ImportSAT.
      performForm(new global::AuditaNET.Forms.SATProcess.xANC500010());
    }

    private void performForm(Form frm)
    {
      // Only a form that already has an MDI parent is shown without blocking. Every form created
      // in this class has none, so they all open as modal dialogs and the calling handler waits
      // until the form is closed.
      if (frm.MdiParent != null)
        frm.Show();
      else
        frm.ShowDialog();
    }

    public void ChkAuto()
    {
      try
      {
        // With no parameters, the progress messages go to whatever process is serving the pipe.
        ClientStream = new System.IO.Pipes.NamedPipeClientStream(Server);
        CHKAuditaNET AssBookCheck = new CHKAuditaNET();

          // Connect with no timeout waits until the server side of the pipe accepts.
          ClientStream.Connect();

          // Each progress event from the check is forwarded as "[PROGRESS]<n>". 99 is sent after
          // the check returns, and there is a one-second pause before the process exits.
          AssBookCheck.ProgressPercent += ProgressPercent;
          AssBookCheck.ExecuteAssemblyBookStructure();
          ProgressPercent(99);
          System.Threading.Thread.Sleep(1000);
        }
      catch (Exception ex)
      {
        // A failure is reported over the same pipe as "[ERROR]:<message>".
        SendMessage(string.Format("[ERROR]:{0}", ex.Message));
      }
      finally
      {
        // The process always ends here with exit code 0, after success or error.
        Environment.Exit(0);
      }
    }

    private void ProgressPercent(int Percent)
    {
      SendMessage("[PROGRESS]" + Percent.ToString());
    }

    private void SendMessage(string Message)
    {
      // Each message is sent as ASCII bytes with no separator, so several messages can reach the
      // reader as one run of text.
      byte[] buffer = System.Text.Encoding.ASCII.GetBytes(Message);
      ClientStream.Write(buffer, 0, buffer.Length);
    }
  }
}

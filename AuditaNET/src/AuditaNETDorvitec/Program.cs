using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AuditaNETDorvitec.Classes;
using LORVAVEX.PROCNASA.GLOBAL;

namespace AuditaNETDorvitec
{
    static class Program
    {
        const string ProjectVariable = "AUDITANET_PROJECT";
        const string PasswordVariable = "AUDITANET_PASSWORD";

        /// <summary>
        /// AuditaNET.exe &lt;login&gt; &lt;password&gt; &lt;OPTION&gt; [param ...]: runs one menu option.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (args.Length < 3)
            {
                MessageBox.Show("Uso: AuditaNET.exe <login> <password> <opcion> [parametros]", "Información",
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            gUsuario.Login = args[0];
            gUsuario.Password = args[1];
            // A child process gets an empty password on its command line, which other users can read:
            // it takes its parent's from the environment, which only the same user can.
            if (args[1].Length == 0 && Environment.GetEnvironmentVariable(PasswordVariable) != null)
                gUsuario.Password = Environment.GetEnvironmentVariable(PasswordVariable);
            Environment.SetEnvironmentVariable(PasswordVariable, gUsuario.Password);

            CLS_MenuOptions Option = new CLS_MenuOptions(args[2]);
            Option.ParameterList = args.Skip(3).ToList();
            // A child process that the program starts itself (ANBN, ANBD, ANCP, ...) gets no [ProjectId=N]:
            // it opens its parent's project, handed on through the environment.
            string Project = Option.ParameterList.Find(x => x.Contains("[ProjectId="));
            if (Project != null)
                Environment.SetEnvironmentVariable(ProjectVariable, Project);
            else if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ProjectVariable)))
                Option.ParameterList.Add(Environment.GetEnvironmentVariable(ProjectVariable));
            Option.PerformOption();
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using AuditaNETDorvitec.Classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AuditaNET.Tests
{
    /// <summary>
    /// Selects a project as the program does (CLS_MenuOptions with [ProjectId=N]). A test project is
    /// added to the Projects.sys beside the tests, on the SQL Server stand-in with a new database.
    /// </summary>
    static class TestProjects
    {
        static string ProjectsFile => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects.sys");

        public static void Select(int ProjectId)
        {
            new CLS_MenuOptions("NONE") { ParameterList = new List<string> { string.Format("[ProjectId={0}]", ProjectId) } }.PerformOption();
        }

        /// <summary>
        /// Adds project 100 on a new empty database (or with the given user) and selects it.
        /// </summary>
        public static string SelectNew(string User = "sa")
        {
            string Database = "Test" + Guid.NewGuid().ToString("N").Substring(0, 12);
            XDocument Projects = XDocument.Load(ProjectsFile);
            XElement Shipped = Projects.Root.Element("CLS_ProjectInfo");
            Projects.Root.Elements("CLS_ProjectInfo").Remove();
            XElement Test = new XElement(Shipped);
            Test.Element("Id").Value = "100";
            Test.Element("PasswordUser").Value = User;
            foreach (string Name in new[] { "PasswordDatabase", "EbookDatabase", "EstuderDatabase" })
                Test.Element(Name).Value = Database;
            Projects.Root.Add(Shipped, Test);
            Projects.Save(ProjectsFile);
            Select(100);
            return Database;
        }
    }
}

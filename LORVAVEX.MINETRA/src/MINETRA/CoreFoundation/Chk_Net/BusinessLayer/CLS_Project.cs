using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// Reads the local project list, Projects.sys beside the program (XML: Projects/CLS_ProjectInfo).
    /// </summary>
    public class CLS_Project
    {
        public const string ProjectsFile = "Projects.sys";

        public string FileName { get; set; }

        public CLS_Project()
        {
            FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ProjectsFile);
        }

        /// <summary>
        /// Returns the project with that id, or null when the file or the project is missing.
        /// </summary>
        public CLS_ProjectInfo GetProjectFromSys(int ProjectId)
        {
            try
            {
                if (!File.Exists(FileName))
                    return null;

                XmlSerializer Serializer = new XmlSerializer(typeof(List<CLS_ProjectInfo>), new XmlRootAttribute("Projects"));
                using (FileStream Stream = File.OpenRead(FileName))
                {
                    List<CLS_ProjectInfo> Projects = (List<CLS_ProjectInfo>)Serializer.Deserialize(Stream);
                    return Projects.Find(x => x.Id == ProjectId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetProjectFromSys: {0}", ex.Message));
            }
        }
    }
}

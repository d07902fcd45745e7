using System;
using LORVAVEX.MINETRA.CoreFoundation.CHK_NET.EntityObjects;
using LORVAVEX.PROCNASA.BusinessLayer;

namespace LORVAVEX.MINETRA.CoreFoundation.Chk_Net.BusinessLayer
{
    /// <summary>
    /// Client of the licence service for the projects of a multi-company licence: opens the SOAP
    /// client with its credentials and reads a project's databases from the service.
    /// </summary>
    public class CLS_LicenseServiceProxy
    {
        private MinetraLicenseService.Service m_Service;

        /// <summary>
        /// Opens the licence service client with the encrypted credentials; true when it is ready.
        /// </summary>
        public bool LicenseServiceActive()
        {
            try
            {
                if (m_Service == null)
                {
                    m_Service = new MinetraLicenseService.Service();
                    m_Service.AuthSoapHdValue = new MinetraLicenseService.AuthSoapHd();
                    m_Service.AuthSoapHdValue.UserName = CLS_Encryption.Encrypt("license.user");
                    m_Service.AuthSoapHdValue.Password = CLS_Encryption.Encrypt("<LICENSE_SERVICE_PASSWORD>");
                }
                return !string.IsNullOrEmpty(m_Service.Url);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("LicenseServiceActive: {0}", ex.Message));
            }
        }

        /// <summary>
        /// The project of the licence with that id. Its book database lives on the project's server
        /// with the project's credentials. Fails when the service does not grant the project.
        /// </summary>
        public CLS_ProjectInfo GetProject(int ProjectId)
        {
            try
            {
                LicenseServiceActive();
                MinetraLicenseService.CLS_ProjectInfo WebProject = m_Service.GetProject(ProjectId);
                if (WebProject == null)
                    throw new Exception(string.Format("El servicio de licencias no autorizó el proyecto [{0}].", ProjectId));

                return new CLS_ProjectInfo()
                {
                    Id = WebProject.Id,
                    ConfigurationName = WebProject.ConfigurationName,
                    PasswordServer = WebProject.PasswordServer,
                    PasswordUser = WebProject.PasswordUser,
                    PasswordPassword = WebProject.PasswordPassword,
                    PasswordDatabase = WebProject.PasswordDatabase,
                    EbookDatabase = WebProject.EbookDatabase,
                    EstuderDatabase = WebProject.EstuderDatabsase,
                    EbookServer = WebProject.PasswordServer,
                    EbookUser = WebProject.PasswordUser,
                    EbookPassword = WebProject.PasswordPassword,
                    LicenseObjectId = WebProject.LicenseObjectId
                };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetProject: {0}", ex.Message));
            }
        }
    }
}

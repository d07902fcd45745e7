using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace LORVAVEX.PROCNASA.BusinessLayer
{
    /// <summary>
    /// Sends e-mail through an SMTP server (System.Net.Mail) with the account's login.
    /// </summary>
    public static class CLS_Email
    {
        /// <summary>
        /// Sends one message from FromAddress (shown as FromName) to every address of To, logging in to
        /// Host:Port with User and Password, over SSL when EnableSsl. Attachments are file paths (null
        /// for none).
        /// </summary>
        public static void SendEmailMessage(string Host, int Port, string User, string Password, string FromAddress, string FromName,
                                            List<string> To, string Subject, string Body, bool IsBodyHtml, bool HighPriority,
                                            List<string> Attachments, bool EnableSsl)
        {
            try
            {
                using (MailMessage Message = new MailMessage())
                {
                    Message.From = new MailAddress(FromAddress, FromName, Encoding.UTF8);
                    foreach (string Address in To)
                        Message.To.Add(Address);
                    Message.Subject = Subject;
                    Message.SubjectEncoding = Encoding.UTF8;
                    Message.Body = Body;
                    Message.BodyEncoding = Encoding.UTF8;
                    Message.IsBodyHtml = IsBodyHtml;
                    Message.Priority = HighPriority ? MailPriority.High : MailPriority.Normal;
                    if (Attachments != null)
                        foreach (string FileName in Attachments)
                            Message.Attachments.Add(new Attachment(FileName));

                    using (SmtpClient Client = new SmtpClient(Host, Port))
                    {
                        Client.EnableSsl = EnableSsl;
                        Client.DeliveryMethod = SmtpDeliveryMethod.Network;
                        Client.UseDefaultCredentials = false;
                        Client.Credentials = new NetworkCredential(User, Password);
                        Client.Send(Message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("SendEmailMessage: {0}", ex.Message));
            }
        }
    }
}

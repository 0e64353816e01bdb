/*
 * Sends one HTML email through Gmail's SMTP server on port 587 with SSL enabled, signing in with
 * the sender account. It reports the outcome as a boolean instead of throwing.
 */
using CyleRa.Model;
using System;
using System.Net;
using System.Net.Mail;

namespace CyleRa.CommonUtlity
{
    public class EmailUtility
    {
        /// <summary>
        /// Returns true only if SmtpClient.Send finishes without throwing. Any failure, such as an
        /// invalid address or a rejected login, is swallowed and gives false.
        /// </summary>
        public static bool IsEmailSent(string subject="", string body = "", string emailSendTo = "")
        {
            string emailFrom = string.Empty;
            string emailFromPassword = string.Empty;
            emailSendTo = "recipient@mail.example";
            emailFrom = "sender@mail.example";
            emailFromPassword = "<EMAIL_PASSWORD>";
            bool Status = false;
            try
            {
                string SMTPServer = "smtp.gmail.com";
                int SMTPPortNo = 587;
                bool SMTPSSL = true;
                if (string.IsNullOrWhiteSpace(emailFrom))
                {
                    emailFrom = "sender@mail.example";
                }
                if (string.IsNullOrWhiteSpace(emailFromPassword))
                {
                    emailFromPassword = "<EMAIL_PASSWORD>";
                }
                using (MailMessage mail = new MailMessage())
                {
                    mail.From = new MailAddress(emailFrom);
                    mail.To.Add(emailSendTo);
                    mail.Subject = subject;
                    mail.Body = body;
                    // The body is sent as HTML, so callers must escape any user text they put in
                    // it.
                    mail.IsBodyHtml = true;
                    // With port 587 and EnableSsl, SmtpClient uses STARTTLS: the connection starts
                    // plain and is upgraded before credentials are sent.
                    using (SmtpClient smtp = new SmtpClient(SMTPServer, SMTPPortNo))
                    {
                        smtp.Credentials = new NetworkCredential(emailFrom, emailFromPassword);
                        smtp.EnableSsl = SMTPSSL;
                        smtp.Send(mail);
                        Status = true;
                    };
                }

            }
            catch (Exception ex)
            {

            }
            return Status;
        }
    }
}

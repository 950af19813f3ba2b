using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Drawing;
using System.IO.Compression;

namespace DownloadCenter.Model
{
    /// <summary>
    /// The constructor writes the screenshot, message and zip at once; sending happens only when
    /// SendEmail is called.
    /// </summary>
    class MailHelper
    {
        public MailHelper(Image img, string errorMsg)
        {
            Img = img;
            ErrorMsg = errorMsg;
            createAttachments();
            CleanUp();
        }

        //Temporary base path on User computer
        public string BasePath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\CalvoMex\\DownloadCenter\\";
            }
        }

        //Error to be recorded
        public string ErrorMsg { get; set; }

        //Screenshot mass or not
        public Image Img { get; set; }

        //Email sender
        public string MessageFrom = "sender@company.example";
        //Email recipient
        public string MessageTo = "recipient@mail.example";

        public Attachment attach { get; set; }

        public void createAttachments()
        {

            string today = System.DateTime.Today.ToShortDateString();
            string hour = System.DateTime.Now.Hour.ToString("00");
            string min = System.DateTime.Now.Minute.ToString("00");
            // Hour and minute are zero padded, and seconds and milliseconds follow, so two
            // errors in the same minute get names of their own.
            string curday = today + hour + min + System.DateTime.Now.ToString("ssfff");

            // Slashes from the short date cannot appear in file names; other culture separators
            // pass through unchanged.
            curday = curday.Replace('/', '-');

            Directory.CreateDirectory(@"C:\Users\Public\Documents\CalvoMex\ErrorLog");
            Directory.CreateDirectory(BasePath + "Test\\");

            Img.Save(BasePath + "Test\\error" + curday + ".jpg");

            File.WriteAllText(BasePath + "Test\\error" + curday + ".txt", ErrorMsg);

            // Everything in the folder is zipped, including files left by earlier calls. The zip
            // is the attachment SendEmail adds.
            string zipPath = "C:\\Users\\Public\\Documents\\"+"CalvoMex\\"+"ErrorLog\\"+"DLCenter" + curday + ".zip";
            ZipFile.CreateFromDirectory(BasePath + "Test\\", zipPath);
            attach = new Attachment(zipPath);
        }
        public void SendEmail()
        {
            // Any failure while building or sending is caught here, so the caller gets no
            // indication.
            try
            { 
                MailMessage mail = new MailMessage(MessageFrom, MessageTo);
                NetworkCredential myCreds = new NetworkCredential("sender@company.example", "<password>");
                SmtpClient client = new SmtpClient();

                mail.Subject = "This is an email from EZDOWNLOAD Center";
                mail.Body = "The Error msg is ERROR:" + ErrorMsg;
                mail.Attachments.Add(attach);

                // SmtpClient speaks explicit TLS (STARTTLS) only, which the submission port takes.
                client.Port = 587;

                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.EnableSsl = true;
                client.UseDefaultCredentials = false;
                client.Credentials = myCreds;
                client.Host = "box1155.bluehost.com";
                client.Timeout = 100000;
                client.Send(mail);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error ", ex.ToString());
            }
        }

        public void CleanUp()
        {
        }
    }
}

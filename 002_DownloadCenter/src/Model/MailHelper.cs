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
            string timeOfDay = System.DateTime.Now.ToShortTimeString();
            string hour = System.DateTime.Now.Hour.ToString();
            string min = System.DateTime.Now.Minute.ToString();
            // Hour and minute are appended without zero padding, so the name changes once per
            // minute at most.
            string curday = today + hour + min;

            // Slashes from the short date cannot appear in file names; other culture separators
            // pass through unchanged.
            curday = curday.Replace('/', '-');

            Directory.CreateDirectory(@"C:\Users\Public\Documents\CalvoMex\ErrorLog");
            Directory.CreateDirectory(@"C:\Users\jdoe\Desktop\Test\");

            Img.Save(@"C:\Users\jdoe\Desktop\Test\error" + curday + ".jpg");

            File.WriteAllText(@"C:\Users\jdoe\Desktop\Test\error" + curday + ".txt", ErrorMsg);

            // Everything in the folder is zipped, including files left by earlier calls. A second
            // call in the same minute gives the same zip name, and CreateFromDirectory throws when
            // that file exists.
            ZipFile.CreateFromDirectory(@"C:\Users\jdoe\Desktop\Test\", "C:\\Users\\Public\\Documents\\"+"CalvoMex\\"+"ErrorLog\\"+"DLCenter" + curday + ".zip");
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

                client.Port = 465;

                client.DeliveryMethod = SmtpDeliveryMethod.Network;
                client.EnableSsl = true;
                client.UseDefaultCredentials = false;
                client.Credentials = myCreds;
                client.Host = "box1155.bluehost.com";
                client.Timeout = 100;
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

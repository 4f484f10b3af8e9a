// Stand-in for the Lotus Notes mail system behind the "IDCILotusNotes" IDCIMessage (a Notes server can't be had here):
// send() delivers the message, with its attachments, into a mail-drop folder, one .eml file per message and address.
// The folder is the appSettings key "LotusNotes.MailDrop" of the program's .config (default "maildrop"; a relative
// path is taken from the program's folder). There is no Notes user here, so the sender is always dcimail@localhost,
// and bSaveMessageOnSend (keep a copy in the sender's Notes mailbox) has no mailbox to save into.
using System;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.evdalor.telrerel.dci.ped.impl
{
    public class DCILotusNotes : IDCIMessage
    {
        private const string Sender = "dcimail@localhost";

        public string Subject { get; set; }
        public string Body { get; set; }
        public string[] Attachments { get; set; }
        public string[] SentTo { get; set; }

        private static string MailDrop
        {
            get
            {
                string sDir = ConfigurationManager.AppSettings["LotusNotes.MailDrop"];
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, string.IsNullOrEmpty(sDir) ? "maildrop" : sDir);
            }
        }

        public void send(bool bSaveMessageOnSend)
        {
            SmtpClient client = new SmtpClient();
            client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            client.PickupDirectoryLocation = MailDrop;
            Directory.CreateDirectory(client.PickupDirectoryLocation);

            foreach (string sTo in SentTo)
            {
                using (MailMessage msg = new MailMessage(Sender, sTo))
                {
                    msg.Subject = Subject;
                    msg.Body = Body;
                    if (Attachments != null)
                    {
                        foreach (string sFile in Attachments)
                            msg.Attachments.Add(new Attachment(sFile));
                    }
                    client.Send(msg);
                }
            }
        }
    }
}

/*
 * A stand-in for Aspose.Email's MapiMessage and its MailMessage interpretor: FromFile reads an
 * Outlook .msg with MsgReader (message class, sender, To recipients, subject, sent date, HTML
 * body, attachments), and Interpret gives that content back as a MailMessage.
 */
using System.IO;
using Aspose.Email.Mail;
using MimeKit;

namespace Aspose.Email.Outlook
{
    public class MapiMessage
    {
        internal readonly MailMessage mail = new MailMessage();

        public string MessageClass { get; private set; }

        public static MapiMessage FromFile(string fileName)
        {
            MapiMessage message = new MapiMessage();
            using (global::MsgReader.Outlook.Storage.Message msg = new global::MsgReader.Outlook.Storage.Message(fileName, FileAccess.Read))
            {
                message.MessageClass = msg.GetMapiProperty("001A") as string; // PR_MESSAGE_CLASS
                MailMessage mail = message.mail;
                if (msg.Sender != null && !string.IsNullOrEmpty(msg.Sender.Email))
                    mail.from = new MailboxAddress(msg.Sender.DisplayName, msg.Sender.Email);
                foreach (global::MsgReader.Outlook.Storage.Recipient recipient in msg.Recipients)
                {
                    // Cc and Bcc recipients are dropped here, while Aspose's MapiMessage keeps
                    // recipients of every type.
                    if (recipient.Type == global::MsgReader.Outlook.RecipientType.To)
                        mail.to.Add(new MailboxAddress(recipient.DisplayName, recipient.Email));
                }
                mail.Subject = msg.Subject;
                if (msg.SentOn.HasValue)
                    mail.Date = msg.SentOn.Value.LocalDateTime;
                mail.HtmlBody = msg.BodyHtml;
                foreach (object item in msg.Attachments)
                {
                    global::MsgReader.Outlook.Storage.Attachment attachment = item as global::MsgReader.Outlook.Storage.Attachment;
                    if (attachment != null)
                        mail.Attachments.Add(new Attachment(attachment.FileName, attachment.Data));
                }
            }
            return message;
        }
    }

    public class MailMessageInterpretorFactory
    {
        public static MailMessageInterpretorFactory Instance { get; } = new MailMessageInterpretorFactory();

        // The stand-in has one interpretor, for every message class.
        public MailMessageInterpretor GetIntepretor(string messageClass)
        {
            return new MailMessageInterpretor();
        }
    }

    public class MailMessageInterpretor
    {
        public MailMessage Interpret(MapiMessage message)
        {
            return message.mail;
        }
    }
}

/*
 * A stand-in for Aspose.Email's MailMessage, Attachment and SaveOptions. The message is kept as
 * MimeKit values; Save writes it as MIME (.eml, MimeKit) or as an Outlook .msg (MsgKit Email).
 * MsgKit writes only Unicode .msg files, so DefaultMsg and DefaultMsgUnicode give the same file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace Aspose.Email.Mail
{
    public class MailMessage : IDisposable
    {
        // Addresses must have a domain, so Notes names such as "CN=Ann Lee/O=Acme" are refused.
        private static readonly ParserOptions addressOptions = CreateAddressOptions();

        internal InternetAddressList to = new InternetAddressList();
        internal MailboxAddress from;

        // One or more addresses separated by commas; text that is no address list throws.
        public string To
        {
            get { return to.ToString(); }
            set
            {
                InternetAddressList list = new InternetAddressList();
                if (!string.IsNullOrWhiteSpace(value) && !InternetAddressList.TryParse(addressOptions, value, out list))
                    throw new FormatException("Not a mail address list: " + value);
                to = list;
            }
        }

        // One address; text that is no address throws.
        public string From
        {
            get { return from == null ? null : from.ToString(); }
            set
            {
                MailboxAddress address;
                if (!MailboxAddress.TryParse(addressOptions, value ?? "", out address))
                    throw new FormatException("Not a mail address: " + value);
                from = address;
            }
        }

        public DateTime Date { get; set; }

        public string Subject { get; set; }

        public bool IsDraft { get; set; }

        public string HtmlBody { get; set; }

        public List<Attachment> Attachments { get; } = new List<Attachment>();

        public void Save(string path, SaveOptions options)
        {
            if (!options.msg)
            {
                using (FileStream stream = File.Create(path))
                    ToMime().WriteTo(MimeFormat(NewLineFormat.Dos), stream);
                return;
            }
            MsgKit.Sender sender = new MsgKit.Sender(from == null ? "" : from.Address, from == null ? "" : from.Name ?? "");
            using (MsgKit.Email email = new MsgKit.Email(sender, Subject ?? "", IsDraft, false, false))
            {
                foreach (MailboxAddress address in to.Mailboxes)
                    email.Recipients.AddTo(address.Address, address.Name ?? "");
                if (Date != default(DateTime))
                    email.SentOn = Date.ToUniversalTime();
                email.BodyHtml = HtmlBody;
                foreach (Attachment attachment in Attachments)
                    email.Attachments.Add(new MemoryStream(attachment.data), attachment.name);
                email.Save(path);
            }
        }

        // Nothing to free here: the attachments were read into memory when they were made.
        public void Dispose()
        {
        }

        internal MimeMessage ToMime()
        {
            MimeMessage message = new MimeMessage();
            if (from != null)
                message.From.Add(from);
            message.To.AddRange(to);
            message.Subject = Subject ?? "";
            if (Date != default(DateTime))
                message.Date = Date;
            BodyBuilder body = new BodyBuilder();
            body.HtmlBody = HtmlBody;
            foreach (Attachment attachment in Attachments)
                body.Attachments.Add(attachment.name, attachment.data);
            message.Body = body.ToMessageBody();
            message.Prepare(EncodingConstraint.SevenBit);
            return message;
        }

        internal static FormatOptions MimeFormat(NewLineFormat newLine)
        {
            FormatOptions format = FormatOptions.Default.Clone();
            format.NewLineFormat = newLine;
            return format;
        }

        private static ParserOptions CreateAddressOptions()
        {
            ParserOptions options = ParserOptions.Default.Clone();
            options.AllowAddressesWithoutDomain = false;
            return options;
        }
    }

    // A file attached to a MailMessage; its content is read when it is made.
    public class Attachment
    {
        internal readonly string name;
        internal readonly byte[] data;

        public Attachment(string filePath)
        {
            // The callers' paths may hold backslashes also under Mono, so both separators count.
            name = filePath.Substring(filePath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
            data = File.ReadAllBytes(filePath);
        }

        internal Attachment(string name, byte[] data)
        {
            this.name = name;
            this.data = data;
        }
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultEml { get; } = new SaveOptions(false);
        public static SaveOptions DefaultMsg { get; } = new SaveOptions(true);
        public static SaveOptions DefaultMsgUnicode { get; } = new SaveOptions(true);

        internal readonly bool msg;

        private SaveOptions(bool msg)
        {
            this.msg = msg;
        }
    }
}

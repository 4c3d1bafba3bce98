/*
 * A stand-in for Aspose.Email's mbox writers: MboxrdStorageWriter appends each message to the
 * stream in mboxrd form: a "From <sender> <asctime date>" separator line, the message as MIME text
 * (MimeKit) with LF line ends, in which every line that starts with "From " after any number of
 * ">" gets one more ">", then an empty line. Dispose flushes and leaves the stream open if asked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Email.Mail;
using MimeKit;

namespace Aspose.Email.Formats.Mbox
{
    public abstract class MboxStorageWriter : IDisposable
    {
        private readonly Stream stream;
        private readonly bool leaveOpen;

        protected MboxStorageWriter(Stream stream, bool leaveOpen)
        {
            this.stream = stream;
            this.leaveOpen = leaveOpen;
        }

        public void WriteMessage(MailMessage message)
        {
            MimeMessage mime = message.ToMime();
            DateTime date = message.Date == default(DateTime) ? DateTime.Now : message.Date;
            string sender = message.from == null ? "MAILER-DAEMON" : message.from.Address;
            Write(Encoding.ASCII.GetBytes("From " + sender + " " + date.ToString("ddd MMM ", CultureInfo.InvariantCulture) + date.Day.ToString().PadLeft(2) + date.ToString(" HH:mm:ss yyyy", CultureInfo.InvariantCulture) + "\n"));
            MemoryStream text = new MemoryStream();
            mime.WriteTo(MailMessage.MimeFormat(NewLineFormat.Unix), text);
            byte[] bytes = text.ToArray();
            int start = 0;
            while (start < bytes.Length)
            {
                int end = Array.IndexOf(bytes, (byte)'\n', start);
                end = end < 0 ? bytes.Length : end + 1;
                int quotes = start;
                while (quotes < end && bytes[quotes] == '>')
                    quotes++;
                if (end - quotes >= 5 && Encoding.ASCII.GetString(bytes, quotes, 5) == "From ")
                    Write(new[] { (byte)'>' });
                stream.Write(bytes, start, end - start);
                start = end;
            }
            Write(Encoding.ASCII.GetBytes(bytes.Length > 0 && bytes[bytes.Length - 1] == '\n' ? "\n" : "\n\n"));
        }

        public void Dispose()
        {
            stream.Flush();
            if (!leaveOpen)
                stream.Dispose();
        }

        private void Write(byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }
    }

    public class MboxrdStorageWriter : MboxStorageWriter
    {
        public MboxrdStorageWriter(Stream stream, bool leaveOpen) : base(stream, leaveOpen)
        {
        }
    }
}

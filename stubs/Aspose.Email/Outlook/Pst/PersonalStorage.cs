/*
 * A stand-in for Aspose.Email's PersonalStorage and FolderInfo. No served package writes Outlook's
 * PST format, so this is a plain text container (layout in the README): Create writes a header
 * line, and every folder made and every item added is appended to the file at once (opened,
 * appended and closed per write), so the file is whole without Dispose and grows as an export
 * goes. Lines end in CRLF; text is UTF-8.
 *   NSF-EXPORT-PST 1                                   first line
 *   FOLDER <container class> <path>                   a folder was made
 *   ITEM <kind> <length> <path>                       an item follows: <length> bytes, then CRLF
 * <path> is the folder names from the root joined by "\"; <kind> is message (MIME), contact
 * (vCard 3.0), appointment (iCalendar VEVENT) or task (iCalendar VTODO).
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Email.Mail;
using MimeKit;

namespace Aspose.Email.Outlook.Pst
{
    public class PersonalStorage : IDisposable
    {
        private readonly string path;

        private PersonalStorage(string path)
        {
            this.path = path;
            RootFolder = new FolderInfo(this, null);
        }

        public FolderInfo RootFolder { get; }

        public static PersonalStorage Create(string path, FileFormatVersion version)
        {
            File.WriteAllText(path, "NSF-EXPORT-PST 1\r\n");
            return new PersonalStorage(path);
        }

        // A repeat call gives the folder made before.
        public FolderInfo CreatePredefinedFolder(string name, StandardIpmFolder folder)
        {
            string containerClass = folder == StandardIpmFolder.Contacts ? "IPF.Contact" : folder == StandardIpmFolder.Appointments ? "IPF.Appointment" : "IPF.Task";
            return RootFolder.AddSubFolder(name, containerClass);
        }

        // Everything is on disk already.
        public void Dispose()
        {
        }

        internal void Append(string header, byte[] item)
        {
            using (FileStream stream = new FileStream(path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                byte[] line = Encoding.UTF8.GetBytes(header + "\r\n");
                stream.Write(line, 0, line.Length);
                if (item != null)
                {
                    stream.Write(item, 0, item.Length);
                    stream.Write(line, line.Length - 2, 2);
                }
            }
        }
    }

    public class FolderInfo
    {
        private readonly PersonalStorage storage;
        private readonly string path;
        // Names compare without case, as in Outlook.
        private readonly Dictionary<string, FolderInfo> subFolders = new Dictionary<string, FolderInfo>(StringComparer.OrdinalIgnoreCase);

        internal FolderInfo(PersonalStorage storage, string path)
        {
            this.storage = storage;
            this.path = path;
        }

        // Null when there is no such folder.
        public FolderInfo GetSubFolder(string name)
        {
            FolderInfo folder;
            subFolders.TryGetValue(name, out folder);
            return folder;
        }

        public FolderInfo AddSubFolder(string name)
        {
            return AddSubFolder(name, "IPF.Note");
        }

        // A name that exists already gives that folder.
        public FolderInfo AddSubFolder(string name, string containerClass)
        {
            FolderInfo folder = GetSubFolder(name);
            if (folder == null)
            {
                folder = new FolderInfo(storage, path == null ? name : path + "\\" + name);
                subFolders.Add(name, folder);
                storage.Append("FOLDER " + containerClass + " " + folder.path, null);
            }
            return folder;
        }

        public void AddMessage(MapiMessage message)
        {
            using (MemoryStream mime = new MemoryStream())
            {
                message.mail.ToMime().WriteTo(MailMessage.MimeFormat(NewLineFormat.Dos), mime);
                AddItem("message", mime.ToArray());
            }
        }

        public void AddMapiMessageItem(MapiContact contact)
        {
            AddItem("contact", Encoding.UTF8.GetBytes(contact.ToItemText()));
        }

        public void AddMapiMessageItem(MapiCalendar calendar)
        {
            AddItem("appointment", Encoding.UTF8.GetBytes(calendar.ToItemText()));
        }

        public void AddMapiMessageItem(MapiTask task)
        {
            AddItem("task", Encoding.UTF8.GetBytes(task.ToItemText()));
        }

        private void AddItem(string kind, byte[] item)
        {
            storage.Append("ITEM " + kind + " " + item.Length + " " + path, item);
        }
    }

    public enum FileFormatVersion
    {
        Unicode = 0
    }

    public enum StandardIpmFolder
    {
        Appointments = 4,
        Contacts = 5,
        Tasks = 9
    }

    public enum MapiSensitivity
    {
        None = 0,
        Personal = 1
    }
}

/*
 * A stand-in for the Lotus Notes client's Domino COM library. It opens a stand-in database file
 * (plain XML, format in the README) in place of an .nsf and gives the program its views,
 * documents, item values, MIME bodies (with their parts) and attachments. Only the members the
 * program calls.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Domino
{
    public enum IT_TYPE
    {
        DATETIMES = 1024,
        ATTACHMENT = 1084,
        TEXT = 1280
    }

    public class NotesSession
    {
        // As in the client, MIME is converted (GetMIMEEntity gives null) until this is set false.
        public bool ConvertMime { get; set; } = true;

        public void Initialize(string password) { }

        public NotesDbDirectory GetDbDirectory(string server)
        {
            return new NotesDbDirectory(this);
        }
    }

    public class NotesDbDirectory
    {
        private readonly NotesSession session;

        internal NotesDbDirectory(NotesSession session) { this.session = session; }

        // Throws when the file is missing or is not a stand-in database.
        public NotesDatabase OpenDatabase(string path, bool failover)
        {
            XElement root = XDocument.Load(path).Root;
            if (root.Name != "database")
                throw new InvalidDataException(path + " is not a database");
            return new NotesDatabase(session, root);
        }
    }

    public class NotesDatabase
    {
        internal readonly NotesSession Session;

        internal NotesDatabase(NotesSession session, XElement root)
        {
            Session = session;
            Views = root.Elements("view").Select(v => new NotesView(this, v)).ToArray();
        }

        public NotesView[] Views { get; }

        // By name or by one of the view's aliases ("a|b"); null when none matches.
        public NotesView GetView(string name)
        {
            return Views.FirstOrDefault(v => v.Names.Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)));
        }
    }

    public class NotesView
    {
        private readonly NotesDocument[] all;
        private NotesDocument[] docs;
        internal readonly string[] Names;

        internal NotesView(NotesDatabase db, XElement e)
        {
            Name = (string)e.Attribute("name");
            IsFolder = (string)e.Attribute("folder") == "true";
            Names = new[] { Name }.Concat(((string)e.Attribute("alias") ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)).ToArray();
            all = docs = e.Elements("document").Select(d => new NotesDocument(db, d)).ToArray();
        }

        public string Name { get; }
        public bool IsFolder { get; }
        public int EntryCount { get { return docs.Length; } }

        // Keeps the documents whose item text contains the query without its '*', ignoring case.
        public int FTSearch(string query, int maxDocs)
        {
            string q = (query ?? "").Replace("*", "");
            docs = all.Where(d => d.Element.Elements("item").Any(i => i.Value.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)).ToArray();
            if (maxDocs > 0) docs = docs.Take(maxDocs).ToArray();
            return docs.Length;
        }

        public NotesDocument GetFirstDocument()
        {
            return docs.FirstOrDefault();
        }

        public NotesDocument GetNextDocument(NotesDocument doc)
        {
            int i = Array.IndexOf(docs, doc);
            return i >= 0 && i + 1 < docs.Length ? docs[i + 1] : null;
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase db;
        internal readonly XElement Element;

        internal NotesDocument(NotesDatabase db, XElement e)
        {
            this.db = db;
            Element = e;
        }

        private XElement Find(string element, string name)
        {
            return Element.Elements(element).FirstOrDefault(i => string.Equals((string)i.Attribute("name"), name, StringComparison.OrdinalIgnoreCase));
        }

        private static object Value(XElement item)
        {
            if ((string)item.Attribute("type") == "datetime")
                return DateTime.Parse(item.Value, CultureInfo.InvariantCulture);
            return item.Value;
        }

        // An object[] whose [0] is a string or a DateTime; { "" } for a missing item.
        public dynamic GetItemValue(string name)
        {
            XElement item = Find("item", name);
            return new object[] { item == null ? "" : Value(item) };
        }

        public object[] Items
        {
            get
            {
                return Element.Elements("item")
                    .Select(i => new NotesItem((string)i.Attribute("type") == "datetime" ? IT_TYPE.DATETIMES : IT_TYPE.TEXT, Value(i)))
                    .Concat(Element.Elements("attachment").Select(a => new NotesItem(IT_TYPE.ATTACHMENT, (string)a.Attribute("name"))))
                    .ToArray();
            }
        }

        public bool HasEmbedded { get { return Element.Elements("attachment").Any(); } }

        public bool HasItem(string name)
        {
            return name == "$File" ? HasEmbedded : Find("item", name) != null;
        }

        public NotesEmbeddedObject GetAttachment(string name)
        {
            XElement a = Find("attachment", name);
            return a == null ? null : new NotesEmbeddedObject(a.Value);
        }

        public NotesMIMEEntity GetMIMEEntity(string name)
        {
            XElement mime = Find("mime", name);
            return mime == null || db.Session.ConvertMime ? null : new NotesMIMEEntity(mime);
        }
    }

    public class NotesItem
    {
        internal NotesItem(IT_TYPE type, object value)
        {
            this.type = type;
            Values = new object[] { value };
        }

        public IT_TYPE type { get; }
        public object[] Values { get; }
    }

    public class NotesEmbeddedObject
    {
        private readonly string base64;

        internal NotesEmbeddedObject(string base64) { this.base64 = base64; }

        public void ExtractFile(string path)
        {
            File.WriteAllBytes(path, Convert.FromBase64String(base64.Trim()));
        }
    }

    // A <mime> element: its type attribute ("text/html" when absent) gives ContentType and
    // ContentSubType, its own text is ContentAsText (for a multipart entity, the preamble), and
    // the <mime> elements inside it are its child entities, in order.
    public class NotesMIMEEntity
    {
        private readonly XElement element;

        internal NotesMIMEEntity(XElement e)
        {
            element = e;
            string[] type = ((string)e.Attribute("type") ?? "text/html").Split('/');
            ContentType = type[0];
            ContentSubType = type.Length > 1 ? type[1] : "";
            ContentAsText = string.Concat(e.Nodes().OfType<XText>().Select(t => t.Value));
        }

        public string ContentAsText { get; }
        public string ContentType { get; }
        public string ContentSubType { get; }

        // Null when the entity has no parts.
        public NotesMIMEEntity GetFirstChildEntity()
        {
            XElement child = element.Elements("mime").FirstOrDefault();
            return child == null ? null : new NotesMIMEEntity(child);
        }

        // Null after the last part, and for the top-level entity.
        public NotesMIMEEntity GetNextSibling()
        {
            XElement next = element.Parent.Name == "mime" ? element.ElementsAfterSelf("mime").FirstOrDefault() : null;
            return next == null ? null : new NotesMIMEEntity(next);
        }
    }
}

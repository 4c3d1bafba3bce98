// The export jobs (DESIGN.md job 12) run as a user runs them: main window, Add File, ticks in the tree,
// Export, the export dialog's choices, Convert; then the files written are read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using MimeKit;
using Xunit;

namespace NSF_Export.Tests
{
    public class ExportTests
    {
        readonly string mail = Ui.Sample("mail.nsf"), names = Ui.Sample("names.nsf"); // fresh copies for each test
        static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
        static readonly string[] Inbox = { "Project plan", "Invoice March", "Lunch on Friday", "Status report" };

        static T Get<T>(object form, string name) { return Ui.Get<T>(form, name); }
        static IEnumerable<TreeNode> All(System.Collections.IEnumerable nodes) { return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))); }
        static void Tick(mainForm form, TreeNode node, bool on) { node.Checked = on; Ui.Call(form, "treeView1_MouseClick", Left); }

        /// <summary>Opens the main window, lets it read the licence value as its activation does, adds the files
        /// with Add File, leaves only the given folders of the first file ticked (all when none given).</summary>
        static void Run(Action<mainForm, TreeView> body, string[] files, params string[] folders)
        {
            global_var.nsf_mail_search = null; // no filter typed yet, as at a program start
            Ui.Run(() =>
            {
                var form = new mainForm();
                form.Show();
                Application.DoEvents();
                Ui.Call(form, "mainForm_Activated");
                Assert.Equal("ZGVtbw", global_var.lic); // the demo value stored at the first start
                Ui.ChooseNext(files);
                form.button6.PerformClick();
                var tree = Get<TreeView>(form, "treeView1");
                if (folders.Length > 0) Tick(form, tree.Nodes[0], false);
                foreach (string f in folders) Tick(form, All(tree.Nodes).First(n => n.Text == f), true);
                body(form, tree);
            });
        }

        /// <summary>Clicks Export; in the dialog makes the choices, gives a fresh location and clicks Convert; runs
        /// whileRunning once the progress window is open; returns the run's timestamped output folder.</summary>
        static string Export(mainForm form, Action<Eml_saving> choose, Action<FrmProgress> whileRunning = null)
        {
            string output = Ui.NewFolder();
            bool converting = false, stopping = whileRunning != null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<Eml_saving>().FirstOrDefault();
                var progress = Application.OpenForms.OfType<FrmProgress>().FirstOrDefault();
                if (progress != null && whileRunning != null) { var a = whileRunning; whileRunning = null; a(progress); }
                else if (dialog != null && !converting)
                {
                    converting = true;
                    choose(dialog);
                    Get<TextBox>(dialog, "textBox1").Text = output;
                    dialog.BeginInvoke((Action)Get<Button>(dialog, "button5").PerformClick); // posted, so this timer goes on ticking
                }
                else if (dialog == null && progress == null) global_var.wait = false; // the Export button waits for this
            };
            timer.Start();
            form.button4.PerformClick();
            timer.Stop();
            if (!stopping) Assert.StartsWith("Conversion Done Successfully!", Assert.Single(Ui.Messages));
            return Directory.GetDirectories(output).Single();
        }

        /// <summary>Clicks a format check box (its MouseClick handler, as a click does) and picks a naming pattern.</summary>
        static void Format(Eml_saving dialog, string box, string naming = null)
        {
            Ui.Call(dialog, box + "_MouseClick", Left);
            if (naming != null) Get<ComboBox>(dialog, "comboBox1").Text = naming;
        }

        static void Mode(Eml_saving dialog, string radio, string box)
        {
            Get<RadioButton>(dialog, radio).Checked = true;
            if (box == "IcsChk") Get<CheckBox>(dialog, box).Checked = true; else Ui.Call(dialog, box + "_MouseClick", Left);
        }

        static string[] Files(params string[] dir) { return Directory.GetFiles(Path.Combine(dir)).Select(Path.GetFileName).OrderBy(f => f).ToArray(); }
        static string[] Subjects(string text) { return Regex.Matches(text, "^Subject: (.*)$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value).ToArray(); }

        /// <summary>The stand-in PST container's entries: { "FOLDER", class, path } and { kind, path, text }.</summary>
        static List<string[]> Pst(params string[] file)
        {
            byte[] b = File.ReadAllBytes(Path.Combine(file));
            var entries = new List<string[]>();
            for (int p = 0; p < b.Length; )
            {
                int end = Array.IndexOf(b, (byte)'\n', p);
                string[] w = Encoding.UTF8.GetString(b, p, end - p).TrimEnd('\r').Split(new[] { ' ' }, 4);
                p = end + 1;
                if (w[0] == "FOLDER") entries.Add(new[] { w[0], w[1], string.Join(" ", w.Skip(2)) });
                else if (w[0] == "ITEM") { int n = int.Parse(w[2]); entries.Add(new[] { w[1], w[3], Encoding.UTF8.GetString(b, p, n) }); p += n + 2; }
            }
            return entries;
        }

        /// <summary>Subjects (mail), summaries (task, appointment) or names (contact) of a PST folder's items.</summary>
        static string[] Items(List<string[]> pst, string path, string kind = "message")
        {
            return pst.Where(e => e[0] == kind && e[1] == path).Select(e => Regex.Match(e[2], "^(Subject|SUMMARY|FN):(.*?)\r?$", RegexOptions.Multiline).Groups[2].Value.Trim()).ToArray();
        }

        /// <summary>A PDF's text: literal strings, and hex glyph codes mapped through each font's ToUnicode map.</summary>
        static string PdfText(params string[] file)
        {
            var reader = new PdfReader(Path.Combine(file));
            var text = new StringBuilder();
            for (int page = 1; page <= reader.NumberOfPages; page++)
            {
                var fonts = reader.GetPageN(page).GetAsDict(PdfName.Resources).GetAsDict(PdfName.Font);
                var maps = new Dictionary<string, Dictionary<int, char>>();
                foreach (PdfName name in fonts.Keys)
                {
                    var map = maps[name.ToString()] = new Dictionary<int, char>();
                    var unicode = PdfReader.GetPdfObject(fonts.GetAsDict(name).Get(PdfName.Tounicode)) as PrStream;
                    string cmap = unicode == null ? "" : Encoding.ASCII.GetString(PdfReader.GetStreamBytes(unicode));
                    foreach (Match m in Regex.Matches(cmap, @"<(\w+)> <(\w+)> (?:<(\w+)>|\[([^\]]*)\])"))
                    {
                        int low = Convert.ToInt32(m.Groups[1].Value, 16), high = Convert.ToInt32(m.Groups[2].Value, 16);
                        var list = Regex.Matches(m.Groups[4].Value, @"\w+").Cast<Match>().Select(x => Convert.ToInt32(x.Value, 16)).ToArray();
                        for (int c = low; c <= high; c++) map[c] = (char)(m.Groups[3].Success ? Convert.ToInt32(m.Groups[3].Value, 16) + c - low : list[c - low]);
                    }
                }
                string content = Encoding.GetEncoding(28591).GetString(reader.GetPageContent(page)), font = null;
                foreach (Match m in Regex.Matches(content, @"/(\S+) [\d.]+ Tf|<(\w+)>\s*Tj|\((.*?)\)\s*Tj"))
                    if (m.Groups[1].Success) font = "/" + m.Groups[1].Value;
                    else if (m.Groups[3].Success) text.Append(m.Groups[3].Value + "\n");
                    else for (int i = 0; i + 4 <= m.Groups[2].Length; i += 4) text.Append(maps[font][Convert.ToInt32(m.Groups[2].Value.Substring(i, 4), 16)]);
            }
            return text.ToString().Replace('\t', ' ');
        }

        /// <summary>The files embedded in a PDF (the catalog's Names/EmbeddedFiles tree), name to text.</summary>
        static Dictionary<string, string> Embedded(params string[] file)
        {
            var list = new PdfReader(Path.Combine(file)).Catalog.GetAsDict(PdfName.Names)?.GetAsDict(PdfName.Embeddedfiles)?.GetAsArray(PdfName.Names);
            var files = new Dictionary<string, string>();
            for (int i = 0; list != null && i < list.Size; i += 2)
            {
                var spec = list.GetAsDict(i + 1);
                files[spec.GetAsString(PdfName.F).ToString()] = Encoding.UTF8.GetString(PdfReader.GetStreamBytes((PrStream)PdfReader.GetPdfObject(spec.GetAsDict(PdfName.EF).Get(PdfName.F))));
            }
            return files;
        }

        /// <summary>A stand-in database (README format) whose Inbox holds count mails "Mail 01".. .</summary>
        static string Generated(int count)
        {
            string path = Path.Combine(Ui.NewFolder(), "big.nsf");
            File.WriteAllText(path, "<database><view name=\"($Inbox)\" folder=\"true\">" + string.Concat(Enumerable.Range(1, count).Select(i => string.Format(
                "<document><item name=\"From\">Ann Lee &lt;ann@acme.example&gt;</item><item name=\"SendTo\">bob@acme.example</item><item name=\"Subject\">Mail {0:00}</item>" +
                "<item name=\"PostedDate\" type=\"datetime\">2024-03-{0:00}T09:00:00</item><item name=\"Body\">Body of mail {0}</item></document>", i))) + "</view></database>");
            return path;
        }

        [Fact]
        public void ExportDialogAsksForLocationNamingAndFormat()
        {
            Run((form, tree) =>
            {
                string output = Ui.NewFolder();
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<Eml_saving>().FirstOrDefault();
                    if (dialog == null) { global_var.wait = false; return; }
                    timer.Stop();
                    var convert = Get<Button>(dialog, "button5");
                    convert.PerformClick(); // no location
                    Get<TextBox>(dialog, "textBox1").Text = output;
                    Format(dialog, "emlChk");
                    convert.PerformClick(); // EML, no naming pattern
                    Get<CheckBox>(dialog, "emlChk").Checked = false;
                    Get<ComboBox>(dialog, "comboBox1").Text = "Subject";
                    convert.PerformClick(); // no format
                    Get<RadioButton>(dialog, "radioButton2").Checked = true;
                    convert.PerformClick(); // contacts, no format
                    Get<RadioButton>(dialog, "radioButton3").Checked = true;
                    convert.PerformClick(); // calendar, no format
                    dialog.Close();
                    timer.Start();
                };
                timer.Start();
                form.button4.PerformClick();
                timer.Stop();
                Assert.Equal(new[] { "Please select saving location...", "Please select input File naming options...", "select output format", "select output format", "select output format" }, Ui.Messages);
                Assert.Empty(Directory.GetFileSystemEntries(output));
            }, new[] { mail });
        }

        [Fact]
        public void PstHoldsTheMailFoldersTasksAndCalendar()
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d => Format(d, "pstChk"));
                var pst = Pst(dir, "PST", "Belvoto_converted_pst.pst");
                Assert.Equal(new[] { "Note mail", "Note mail\\Projects", "Note mail\\Projects\\2024", "Note mail\\Inbox", "Note mail\\Sent", "Note mail\\Drafts",
                    "Note mail\\Trash", "Note mail\\All", "Appointment mail\\Calendars", "Task mail\\Tasks" }, pst.Where(e => e[0] == "FOLDER").Select(e => e[1].Substring(4) + " " + e[2]));
                Assert.Equal(Inbox, Items(pst, "mail\\Inbox"));
                Assert.Equal(8, Items(pst, "mail\\All").Length);
                var invoice = MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(pst.First(e => e[2].Contains("Subject: Invoice March"))[2])));
                Assert.Equal("carol@example.org", invoice.From.Mailboxes.Single().Address);
                Assert.Equal(new[] { "invoice.csv", "notes.txt" }, invoice.Attachments.Select(a => ((MimePart)a).FileName));
                Assert.Contains("please find the March invoice attached.", invoice.HtmlBody);
                Assert.Equal(new[] { "Design review", "Customer call" }, Items(pst, "mail\\Calendars", "appointment"));
                Assert.Equal(new[] { "Send the design document", "Pay the invoice" }, Items(pst, "mail\\Tasks", "task"));
                Assert.Contains("DUE:20240403", pst.Last(e => e[0] == "task")[2]);
                // The to-do routine that runs first writes its own container.
                Assert.Equal(new[] { "Send the design document", "Pay the invoice" }, Items(Pst(dir, "ToDo_PST", "ToDo.pst"), "Tasks", "task"));
            }, new[] { mail });
        }

        // The smallest size the dialog offers is 100 MB (1 GB in GB): the sample stays below it, so one file holds all.
        [Fact]
        public void PstWithSplitBySizeStaysOneFileBelowTheSize()
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, "pstChk"); Get<CheckBox>(d, "checkBox6").Checked = true; });
                Assert.Equal("100 MB", global_var.split_size);
                Assert.Equal(new[] { "Belvoto_converted_pst.pst" }, Files(dir, "PST"));
                Assert.Equal(Inbox, Items(Pst(dir, "PST", "Belvoto_converted_pst.pst"), "mail\\Inbox"));
            }, new[] { mail }, "Inbox (4)");
        }

        [Fact]
        public void SeparatePstPerDatabase()
        {
            string archive = Path.Combine(Path.GetDirectoryName(mail), "archive.nsf");
            File.Copy(mail, archive);
            Run((form, tree) =>
            {
                Tick(form, tree.Nodes[1], false);
                foreach (string f in new[] { "Inbox (4)", "Trash (1)" }) Tick(form, tree.Nodes[1].Nodes.Cast<TreeNode>().First(n => n.Text == f), true);
                string dir = Export(form, d => { Format(d, "pstChk"); Get<CheckBox>(d, "checkBox3").Checked = true; });
                Assert.Equal(new[] { "archive.pst", "mail.pst" }, Files(dir, "PST"));
                var first = Pst(dir, "PST", "mail.pst");
                var second = Pst(dir, "PST", "archive.pst");
                Assert.Equal(Inbox, Items(first, "Inbox"));
                Assert.Empty(Items(first, "Trash"));
                Assert.Equal(Inbox, Items(second, "Inbox"));
                Assert.Equal(new[] { "Spring offers" }, Items(second, "Trash"));
            }, new[] { mail, archive }, "Inbox (4)");
        }

        [Fact]
        public void MsgFilePerMailNamedBySubject()
        {
            Run((form, tree) =>
            {
                string dir = Path.Combine(Export(form, d => Format(d, "msgChk", "Subject")), "MSG", "mail", "Inbox");
                Assert.Equal(new[] { "Invoice March.msg", "Lunch on Friday.msg", "Project plan.msg", "Status report.msg" }, Files(dir));
                using (var msg = new MsgReader.Outlook.Storage.Message(Path.Combine(dir, "Project plan.msg")))
                {
                    Assert.Equal("Project plan", msg.Subject);
                    Assert.Contains("the <b>project plan</b> is attached.", msg.BodyHtml);
                    var file = (MsgReader.Outlook.Storage.Attachment)Assert.Single(msg.Attachments);
                    Assert.Equal("plan.txt", file.FileName);
                    Assert.StartsWith("Phase 1: design", Encoding.UTF8.GetString(file.Data));
                }
            }, new[] { mail }, "Inbox (4)");
        }

        // One case per naming pattern of the dialog; each takes its own branch of Conversion.msg_eml.
        [Theory]
        [InlineData("Use Original File Name", "mail0.eml", "mail1.eml")]
        [InlineData("Subject", "Project plan.eml", "Invoice March.eml")]
        [InlineData("Subject + Date(DD - MM - YYYY)", "Project plan01-03-2024.eml", "Invoice March04-03-2024.eml")]
        [InlineData("From + Subject + Date(YYYY - MM - DD)", "CN=Ann LeeO=AcmeProject plan2024-03-01.eml", "carol@example.orgInvoice March2024-03-04.eml")]
        [InlineData("Date(DD - MM - YYYY) + From + Subject", "01-03-2024CN=Ann LeeO=AcmeProject plan.eml", "04-03-2024carol@example.orgInvoice March.eml")]
        [InlineData("Date(YYYY - MM - DD) + From + Subject", "2024-03-01Project planCN=Ann LeeO=Acme.eml", "2024-03-04Invoice Marchcarol@example.org.eml")]
        [InlineData("Date(MM - DD - YYYY) + From + Subject", "03-01-2024Project planCN=Ann LeeO=Acme.eml", "03-04-2024Invoice Marchcarol@example.org.eml")]
        [InlineData("Date(YYYY - MM - DD) + Subject", "2024-03-01Project plan.eml", "2024-03-04Invoice March.eml")]
        public void EmlFilePerMailWithEachNamingPattern(string naming, string plan, string invoice)
        {
            Run((form, tree) =>
            {
                string dir = Path.Combine(Export(form, d => Format(d, "emlChk", naming)), "EML", "mail", "Inbox");
                Assert.Equal(4, Files(dir).Length);
                Assert.Subset(new HashSet<string>(Files(dir)), new HashSet<string> { plan, invoice });
                var message = MimeMessage.Load(Path.Combine(dir, invoice));
                Assert.Equal("Invoice March", message.Subject);
                Assert.Equal(new DateTime(2024, 3, 4, 14, 5, 0), message.Date.DateTime);
                Assert.Equal(new[] { "invoice.csv", "notes.txt" }, message.Attachments.Select(a => ((MimePart)a).FileName));
                Assert.Contains("please find the March invoice attached.", message.HtmlBody);
            }, new[] { mail }, "Inbox (4)");
        }

        [Fact]
        public void MboxFilePerFolder()
        {
            Run((form, tree) =>
            {
                string dir = Path.Combine(Export(form, d => Format(d, "mboxChk")), "MBOX", "mail");
                string inbox = File.ReadAllText(Path.Combine(dir, "Inbox", "Inbox.mbox"));
                Assert.StartsWith("From ", inbox);
                Assert.Equal(4, Regex.Matches(inbox, "^From ", RegexOptions.Multiline).Count);
                Assert.Equal(Inbox, Subjects(inbox));
                Assert.Contains("filename=invoice.csv", inbox);
                string budget = File.ReadAllText(Path.Combine(dir, "Projects", "2024", "2024.mbox"));
                Assert.Single(Regex.Matches(budget, "^From ", RegexOptions.Multiline));
                Assert.Equal(new[] { "Budget 2024" }, Subjects(budget));
            }, new[] { mail }, "Inbox (4)", "2024 (1)");
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PdfPerMailWithAttachmentsInAFolderOrEmbedded(bool embed)
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, "pdfChk", "Subject"); Get<RadioButton>(d, embed ? "radioButton14" : "radioButton15").Checked = true; });
                string inbox = Path.Combine(dir, "PDF", "mail", "Inbox");
                Assert.Equal(new[] { "Invoice March.pdf", "Lunch on Friday.pdf", "Project plan.pdf", "Status report.pdf" }, Files(inbox));
                string text = PdfText(inbox, "Invoice March.pdf");
                Assert.Contains("Subject :\"Invoice March\"", text);
                Assert.Contains("please find the March invoice attached.", text);
                var embedded = Embedded(inbox, "Invoice March.pdf");
                if (embed)
                {
                    Assert.Equal(new[] { "invoice.csv", "notes.txt" }, embedded.Keys.OrderBy(k => k));
                    Assert.Equal("Payment due in 30 days.\n", embedded["notes.txt"]);
                    Assert.False(Directory.Exists(Path.Combine(dir, "PDF", "Attachments")));
                }
                else
                {
                    Assert.Empty(embedded);
                    Assert.Equal(new[] { "invoice.csv", "notes.txt", "plan.txt" }, Files(dir, "PDF", "Attachments"));
                    Assert.StartsWith("item,amount", File.ReadAllText(Path.Combine(dir, "PDF", "Attachments", "invoice.csv")));
                }
                // The to-do entries become PDFs of their own.
                Assert.Equal(new[] { "Pay the invoice1.pdf", "Send the design document0.pdf" }, Files(dir, "ToDo", "mail"));
                text = PdfText(dir, "ToDo", "mail", "Pay the invoice1.pdf");
                Assert.Contains("Owner : Bob Stone", text);
                Assert.Contains("Due by : " + new DateTime(2024, 4, 3), text);
            }, new[] { mail }, "Inbox (4)", "ToDo (2)");
        }

        // The one PDF is made from the exported database's pages, not from the database viewed last.
        [Fact]
        public void PdfAllMailsInOneWithAttachmentsEmbedded()
        {
            Run((form, tree) =>
            {
                tree.SelectedNode = All(tree.Nodes).First(n => n.Text.StartsWith("My Contacts")); // another database viewed last
                Tick(form, tree.Nodes[1], false);
                string dir = Export(form, d => { Format(d, "pdfChk"); Get<RadioButton>(d, "radioButton13").Checked = true; });
                Assert.Equal(new[] { "mail.pdf" }, Files(dir));
                Assert.Equal(4, new PdfReader(Path.Combine(dir, "mail.pdf")).NumberOfPages);
                string text = PdfText(dir, "mail.pdf");
                Assert.All(Inbox, subject => Assert.Contains("Subject :\"" + subject + "\"", text));
                var embedded = Embedded(dir, "mail.pdf");
                Assert.Equal(new[] { "invoice.csv", "notes.txt", "plan.txt" }, embedded.Keys.OrderBy(k => k));
                Assert.StartsWith("Phase 1: design", embedded["plan.txt"]);
            }, new[] { mail, names }, "Inbox (4)");
        }

        [Fact]
        public void ContactsToPst()
        {
            Run((form, tree) =>
            {
                var pst = Pst(Export(form, d => Mode(d, "radioButton2", "pstchk2")), "PST", "names", "My Contacts", "names.pst");
                Assert.Equal(new[] { "IPF.Contact Contacts" }, pst.Where(e => e[0] == "FOLDER").Select(e => e[1] + " " + e[2]));
                Assert.Equal(new[] { "Ann M Lee", "Carol J King", "Dan R Miller" }, Items(pst, "Contacts", "contact"));
                Assert.Contains("carol@example.org", pst.Single(e => e[2].Contains("Carol"))[2]);
            }, new[] { names }, "My Contacts (3)");
        }

        [Fact]
        public void ContactsToVCard()
        {
            Run((form, tree) =>
            {
                string dir = Path.Combine(Export(form, d => Mode(d, "radioButton2", "vcfChk")), "VCF", "names", "My Contacts");
                Assert.Equal(new[] { "Ann Lee.vcf", "Carol King.vcf", "Dan Miller.vcf" }, Files(dir));
                string card = File.ReadAllText(Path.Combine(dir, "Carol King.vcf"));
                Assert.StartsWith("BEGIN:VCARD\r\nVERSION:3.0\r\n", card);
                Assert.All(new[] { "N:King;Carol;J;;", "EMAIL;TYPE=INTERNET:carol@example.org", "ORG:Example Org", "TITLE:Accountant" }, line => Assert.Contains(line + "\r\n", card));
            }, new[] { names }, "My Contacts (3)");
        }

        [Fact]
        public void ContactsToCsv()
        {
            File.WriteAllText(names, File.ReadAllText(names).Replace(">Example Org<", ">Example Org, \"West\"<"));
            Run((form, tree) =>
            {
                string dir = Export(form, d => Mode(d, "radioButton2", "Csvchk"));
                Assert.Equal(new[] { "My Contacts.csv" }, Files(dir, "CSV", "names"));
                var lines = File.ReadAllLines(Path.Combine(dir, "CSV", "names", "My Contacts.csv"));
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("FirstName,MiddleInitial,LastName,JobTitle,CompanyName,", lines[0]);
                Assert.StartsWith("Carol,J,King,Accountant,\"Example Org, \"\"West\"\"\",Business,Finance,", lines[2]);
                Assert.Contains(",carol@example.org,", lines[2]);
            }, new[] { names }, "My Contacts (3)");
        }

        [Fact]
        public void CalendarToIcs()
        {
            Run((form, tree) =>
            {
                string dir = Path.Combine(Export(form, d => Mode(d, "radioButton3", "IcsChk")), "ICS", "mail");
                Assert.Equal(new[] { "Customer call1.ics", "Design review0.ics" }, Files(dir));
                string ics = File.ReadAllText(Path.Combine(dir, "Design review0.ics"));
                Assert.Single(Regex.Matches(ics, "BEGIN:VEVENT"));
                Assert.All(new[] { "SUMMARY:Design review", "LOCATION:Room 4", "DESCRIPTION:Review of the project design.",
                    "DTSTART:" + new DateTime(2024, 3, 12, 10, 0, 0).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'") }, line => Assert.Contains(line + "\r\n", ics));
            }, new[] { mail });
        }

        // While the demo value is stored the mail routines stop a folder before its 20th item
        // (Conversion.MsgEml.cs, Conversion.Mbox.cs, Program.cs, Conversion.SeparatePst.cs: mail_count >= 19).
        [Theory]
        [InlineData("emlChk")]
        [InlineData("mboxChk")]
        [InlineData("pstChk")]
        [InlineData("checkBox3")]
        public void DemoLimitStopsAFolder(string box)
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d =>
                {
                    Format(d, box == "checkBox3" ? "pstChk" : box, box == "emlChk" ? "Subject" : null);
                    if (box == "checkBox3") Get<CheckBox>(d, box).Checked = true;
                });
                string[] found = box == "pstChk" ? Items(Pst(dir, "PST", "Belvoto_converted_pst.pst"), "big\\Inbox")
                    : box == "checkBox3" ? Items(Pst(dir, "PST", "big.pst"), "Inbox")
                    : box == "mboxChk" ? Subjects(File.ReadAllText(Path.Combine(dir, "MBOX", "big", "Inbox", "Inbox.mbox")))
                    : Files(dir, global_var.convert_format, "big", "Inbox").Select(Path.GetFileNameWithoutExtension).ToArray();
                Assert.Equal(Enumerable.Range(1, 19).Select(i => "Mail " + i.ToString("00")), found.OrderBy(f => f));
            }, new[] { Generated(25) });
        }

        [Fact]
        public void StopEndsARunEarly()
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d => Format(d, "pdfChk", "Subject"), progress => Get<Button>(progress, "btnStop").PerformClick());
                Assert.True(global_var.stp);
                Assert.InRange(Files(dir, "PDF", "big", "Inbox").Length, 0, 5); // 25 without Stop
            }, new[] { Generated(25) });
        }

        [Fact]
        public void FilteredExportTakesOnlyTheFilteredMessages()
        {
            Run((form, tree) =>
            {
                tree.SelectedNode = All(tree.Nodes).First(n => n.Text == "Inbox (4)");
                Ui.Call(form, "textBox3_MouseClick", Left);
                Get<TextBox>(form, "textBox3").Text = "invoice";
                Assert.Equal(new[] { "Invoice March" }, form.listView1.Items.Cast<ListViewItem>().Select(i => i.SubItems[4].Text));
                string dir = Export(form, d => Format(d, "emlChk", "Subject"));
                Assert.Equal(new[] { "Invoice March.eml" }, Files(dir, "EML", "mail", "Inbox"));
            }, new[] { mail }, "Inbox (4)");
        }

        /// <summary>A stand-in mail database whose Inbox holds these mails ("subject|date|attachment") from a Notes name.</summary>
        static string AnnInbox(params string[] mails)
        {
            return Ui.Database("mail.nsf", "<view name=\"($Inbox)\" folder=\"true\">" + string.Concat(mails.Select(m => m.Split('|')).Select(m =>
                "<document><item name=\"From\">CN=Ann Lee/O=Acme</item><item name=\"SendTo\">bob@acme.example</item><item name=\"Subject\">" + m[0] + "</item>" +
                "<item name=\"PostedDate\" type=\"datetime\">" + m[1] + "</item><item name=\"Body\">Body</item>" +
                (m.Length > 2 ? "<attachment name=\"" + m[2] + "\">" + Convert.ToBase64String(Encoding.UTF8.GetBytes(m[2])) + "</attachment>" : "") + "</document>")) + "</view>");
        }

        // Two mails with the same subject on the same day each keep their own file, with their own attachment.
        [Theory]
        [InlineData("msgChk", "Subject + Date(DD - MM - YYYY)", "Plan01-03-2024.msg", "Plan01-03-2024(1).msg")]
        [InlineData("emlChk", "Subject + Date(DD - MM - YYYY)", "Plan01-03-2024.eml", "Plan01-03-2024(1).eml")]
        [InlineData("pdfChk", "Subject", "Plan.pdf", "Plan(1).pdf")]
        [InlineData("pdfChk", "Subject + Date(DD - MM - YYYY)", "Plan03-01-2024.pdf", "Plan03-01-2024(1).pdf")]
        [InlineData("pdfChk", "Date(DD - MM - YYYY) + From + Subject", "01-03-2024CN=Ann LeeO=AcmePlan.pdf", "01-03-2024CN=Ann LeeO=AcmePlan(1).pdf")]
        [InlineData("pdfChk", null, "mail.pdf", null)]
        public void SameNamedMailsKeepTheirOwnFiles(string box, string naming, string first, string second)
        {
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, box, naming); if (box == "pdfChk") Get<RadioButton>(d, naming == null ? "radioButton13" : "radioButton14").Checked = true; });
                if (second == null) { Assert.Equal(2, new PdfReader(Path.Combine(dir, first)).NumberOfPages); return; }
                string inbox = Path.Combine(dir, box.Substring(0, 3).ToUpper(), "mail", "Inbox");
                Assert.Equal(new[] { first, second }.OrderBy(f => f), Files(inbox));
                if (box != "pdfChk") return;
                Assert.Equal(new[] { "a.txt" }, Embedded(inbox, first).Keys);
                Assert.Equal(new[] { "b.txt" }, Embedded(inbox, second).Keys);
            }, new[] { AnnInbox("Plan|2024-03-01T09:00:00|a.txt", "Plan|2024-03-01T15:00:00|b.txt") }, "Inbox (2)");
        }

        // A mail (too long a name) or a folder (unreadable database) that fails is shown, the export goes on,
        // and the last message says that it failed in part; the PST leaves no scratch folder behind.
        [Theory]
        [InlineData("msgChk", false)]
        [InlineData("mboxChk", true)]
        [InlineData("pdfChk", true)]
        [InlineData("pstChk", false)]
        [InlineData("pstChk", true)]
        public void FailuresAreShownAndTheExportGoesOn(string box, bool damaged)
        {
            string db = AnnInbox(new string('x', 300) + "|2024-03-01T09:00:00", "Plan|2024-03-02T09:00:00");
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, box, "Subject"); if (damaged) File.WriteAllText(db, "not a database"); }, progress => { });
                Assert.Equal(2, Ui.Messages.Count);
                Assert.DoesNotContain("Conversion Done", Ui.Messages[0]);
                Assert.StartsWith("Conversion Done With Errors!", Ui.Messages[1]);
                if (box == "msgChk") Assert.Equal(new[] { "Plan.msg" }, Files(dir, "MSG", "mail", "Inbox"));
                if (box == "pstChk") Assert.False(Directory.Exists(Path.Combine(Path.GetTempPath(), "BelvoTo-PST", "Inbox")));
                if (box == "pstChk" && !damaged) Assert.Equal(new[] { "Plan" }, Items(Pst(dir, "PST", "Belvoto_converted_pst.pst"), "mail\\Inbox"));
            }, new[] { db }, "Inbox (2)");
        }

        // Contacts to vCard and to PST: the office address keeps its parts apart (zip and country too), the office,
        // home and cell numbers land in their own fields, and viewing the VIMPeopleAndGroups view in the main
        // window first does not make the exported view be looked up under a hidden name (the CSV row checks just that).
        [Theory]
        [InlineData("vcfChk")]
        [InlineData("pstchk2")]
        [InlineData("Csvchk")]
        public void ContactsKeepAddressAndPhonesAfterAnotherViewWasViewed(string box)
        {
            File.WriteAllText(names, File.ReadAllText(names).Replace("name=\"PhoneNumber\">+1 555 0202<", "name=\"PhoneNumber\">+1 555 0299<")
                .Replace("</database>", "<view name=\"($VIMPeopleAndGroups)\"></view></database>"));
            Run((form, tree) =>
            {
                tree.SelectedNode = All(tree.Nodes).First(n => n.Text.StartsWith("VIMPeopleAndGroups"));
                string dir = Export(form, d => Mode(d, "radioButton2", box));
                if (box == "Csvchk") { Assert.Contains("\nCarol,J,King,", File.ReadAllText(Path.Combine(dir, "CSV", "names", "My Contacts.csv"))); return; }
                string card = box == "vcfChk" ? File.ReadAllText(Path.Combine(dir, "VCF", "names", "My Contacts", "Carol King.vcf"))
                    : Pst(dir, "PST", "names", "My Contacts", "names.pst").Single(e => e[2].Contains("Carol"))[2];
                Assert.All(new[] { "ADR;TYPE=WORK:;;20 Oak Avenue\\, Portland\\, OR\\, 97201\\, USA;;;;", "TEL;TYPE=WORK,VOICE:+1 555 0202", "TEL;TYPE=CELL,VOICE:+1 555 0222" },
                    line => Assert.Contains(line + "\r\n", card));
                Assert.Contains("VOICE:+1 555 0299\r\n", card);
            }, new[] { names }, "My Contacts (3)");
        }

        // Two databases of the same file name share one top folder of the PST: the second one's nested folder,
        // already there, still gets its mail.
        [Fact]
        public void PstNestedFolderAlreadyMadeByAFileOfTheSameName()
        {
            string second = Ui.Sample("mail.nsf");
            Run((form, tree) =>
            {
                string dir = Export(form, d => Format(d, "pstChk"));
                Assert.Equal(new[] { "Budget 2024", "Budget 2024" }, Items(Pst(dir, "PST", "Belvoto_converted_pst.pst"), "mail\\Projects\\2024"));
            }, new[] { mail, second });
        }

        // Each PST routine's tasks keep their own category and status: ToDo.pst (the to-do routine), and the
        // Tasks folder of the one PST or of the PST per database.
        [Theory]
        [InlineData("pstChk")]
        [InlineData("checkBox3")]
        public void TasksKeepTheirCategoryAndStatus(string box)
        {
            File.WriteAllText(mail, File.ReadAllText(mail).Replace("<item name=\"Status\">Not started</item>", "<item name=\"Status\">Complete</item>"));
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, "pstChk"); Get<CheckBox>(d, "checkBox3").Checked = box == "checkBox3"; });
                var tasks = Pst(dir, "ToDo_PST", "ToDo.pst").Concat(box == "pstChk" ? Pst(dir, "PST", "Belvoto_converted_pst.pst") : Pst(dir, "PST", "mail.pst")).Where(e => e[0] == "task").ToList();
                Assert.Equal(4, tasks.Count);
                Assert.All(tasks.Where(e => e[2].Contains("SUMMARY:Send the design document")), e => Assert.Contains("STATUS:NEEDS-ACTION\r\nCLASS:PRIVATE\r\nCATEGORIES:Project\r\n", e[2]));
                Assert.All(tasks.Where(e => e[2].Contains("SUMMARY:Pay the invoice")), e => Assert.Contains("STATUS:COMPLETED\r\nCLASS:PRIVATE\r\nCATEGORIES:Finance\r\n", e[2]));
            }, new[] { mail }, "ToDo (2)");
        }

        // A ticked database (its Inbox) that can no longer be opened (damaged after it was added) is reported,
        // and the run goes on with the next database.
        [Theory]
        [InlineData("IcsChk")]
        [InlineData("pstChk")]
        [InlineData("checkBox3")]
        [InlineData("vcfChk")]
        [InlineData("pstchk2")]
        public void DatabaseThatCannotBeOpenedIsReportedAndTheRunGoesOn(string box)
        {
            bool contacts = box == "vcfChk" || box == "pstchk2";
            string source = contacts ? names : mail, broken = Path.Combine(Path.GetDirectoryName(source), "archive.nsf");
            File.Copy(source, broken);
            Run((form, tree) =>
            {
                File.WriteAllText(broken, "damaged");
                string dir = Export(form, d =>
                {
                    if (contacts) Mode(d, "radioButton2", box); else if (box == "IcsChk") Mode(d, "radioButton3", box); else Format(d, "pstChk");
                    Get<CheckBox>(d, "checkBox3").Checked = box == "checkBox3";
                }, progress => { });
                Assert.Equal(2, Ui.Messages.Count);
                Assert.DoesNotContain("Conversion Done", Ui.Messages[0]);
                Assert.StartsWith("Conversion Done With Errors!", Ui.Messages[1]);
                if (box == "IcsChk") Assert.Equal(2, Files(dir, "ICS", "mail").Length);
                else if (box == "vcfChk") Assert.Equal(3, Files(dir, "VCF", "names", "My Contacts").Length);
                else if (box == "pstchk2") Assert.Equal(3, Items(Pst(dir, "PST", "names", "My Contacts", "names.pst"), "Contacts", "contact").Length);
                else Assert.Equal(Inbox, box == "pstChk" ? Items(Pst(dir, "PST", "Belvoto_converted_pst.pst"), "mail\\Inbox") : Items(Pst(dir, "PST", "mail.pst"), "Inbox"));
            }, new[] { broken, source }, contacts ? "My Contacts (3)" : "Inbox (4)");
        }

        // A to-do without a due date does not become a task; the PST per database reports it, as the to-do
        // routine that runs first does, instead of dropping it and reporting only success.
        [Fact]
        public void SeparatePstReportsADocumentItCannotConvert()
        {
            File.WriteAllText(mail, File.ReadAllText(mail).Replace("<item name=\"DueDate\" type=\"datetime\">2024-03-15T00:00:00</item>", ""));
            Run((form, tree) =>
            {
                string dir = Export(form, d => { Format(d, "pstChk"); Get<CheckBox>(d, "checkBox3").Checked = true; }, progress => { });
                Assert.Equal(3, Ui.Messages.Count);
                Assert.StartsWith("Conversion Done With Errors!", Ui.Messages[2]);
                Assert.Equal(new[] { "Pay the invoice" }, Items(Pst(dir, "PST", "mail.pst"), "Tasks", "task"));
            }, new[] { mail }, "ToDo (2)");
        }
    }
}

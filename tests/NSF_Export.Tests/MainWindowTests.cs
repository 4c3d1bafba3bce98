// The main window's jobs (DESIGN.md "The jobs" 2-11) run through its controls and handlers,
// checking what the user sees; then the rules those jobs rest on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace NSF_Export.Tests
{
    public class MainWindowTests
    {
        readonly string mail = Ui.Sample("mail.nsf"), names = Ui.Sample("names.nsf"); // fresh copies for each test
        static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);

        /// <summary>Opens the main window, adds the files with the Add File button and runs the body.</summary>
        static void Run(Action<mainForm, TreeView> body, params string[] files)
        {
            Ui.Run(() =>
            {
                var form = new mainForm();
                form.Show();
                Application.DoEvents();
                if (files.Length > 0) AddFile(form, form.button6.PerformClick, files);
                body(form, Get<TreeView>(form, "treeView1"));
            });
        }

        static void AddFile(mainForm form, Action click, params string[] files)
        {
            Ui.ChooseNext(files);
            click();
        }

        static T Get<T>(object form, string name) { return Ui.Get<T>(form, name); }
        static string[] Texts(mainForm form, params string[] labels) { return labels.Select(l => Get<Label>(form, l).Text).ToArray(); }
        static TreeNode Node(TreeView tree, string text) { return All(tree.Nodes).First(n => n.Text == text); }
        static IEnumerable<TreeNode> All(System.Collections.IEnumerable nodes) { return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes))); }
        static string[] Texts(System.Collections.IEnumerable nodes) { return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }
        static string[] Column(ListView list, int c) { return list.Items.Cast<ListViewItem>().Select(i => i.SubItems[c].Text).ToArray(); }

        /// <summary>A click on a node's check box: the box toggles (AfterCheck), then the tree's MouseClick.</summary>
        static void Tick(mainForm form, TreeNode node, bool on) { node.Checked = on; Ui.Call(form, "treeView1_MouseClick", Left); }

        static void ClickRow(mainForm form, string list, int row)
        {
            var item = Get<ListView>(form, list).Items[row];
            item.Selected = item.Focused = true;
            Ui.Call(form, list + "_MouseClick", Left);
        }

        /// <summary>Selects Inbox and types into a filter box as a user does (click, then text).</summary>
        static TextBox Filter(mainForm form, TreeView tree, string box, string text)
        {
            if (tree.SelectedNode == null) tree.SelectedNode = Node(tree, "Inbox (4)");
            Ui.Call(form, box + "_MouseClick", Left);
            var t = Get<TextBox>(form, box);
            t.Text = text;
            return t;
        }

        static void Leave(mainForm form, TextBox box) { box.Focus(); form.listView1.Focus(); Application.DoEvents(); }

        /// <summary>Runs the action once, from a timer, on the first open dialog of type T.</summary>
        static void WhenOpen<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var f = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (f != null) { timer.Stop(); action(f); }
            };
            timer.Start();
        }

        [Fact]
        public void AddFileLoadsDatabasesIntoTheTreeAndRefusesARepeat()
        {
            Run((form, tree) =>
            {
                var loading = new List<string>();
                Get<Label>(form, "label4").TextChanged += (s, e) => loading.AddRange(Application.OpenForms.OfType<Frm_file_adding>().Select(f => f.label3.Text));
                AddFile(form, form.button6.PerformClick, mail);
                AddFile(form, Get<ToolStripMenuItem>(form, "addFileToolStripMenuItem").PerformClick, names);

                Assert.Contains("mail.nsf File Added.......", loading);
                Assert.Empty(Application.OpenForms.OfType<Frm_file_adding>());
                Assert.Equal(new[] { mail, names }, Texts(tree.Nodes));
                Assert.Equal(new[] { "Folders", "Inbox (4)", "Sent (1)", "Drafts (1)", "Trash (1)", "All (8)", "Calendar (2)", "ToDo (2)" },
                    Texts(tree.Nodes[0].Nodes));
                Assert.Equal(new[] { "Projects (1)", "2024 (1)" }, Texts(All(Node(tree, "Folders").Nodes)));
                Assert.Equal(new[] { "My Contacts (3)", "Contacts (3)", "VIMPeopleByLastName (3)" }, Texts(tree.Nodes[1].Nodes));
                Assert.True(All(tree.Nodes).All(n => n.Checked));

                AddFile(form, form.button6.PerformClick, mail);
                Assert.Equal(new[] { "One or more file already added...." }, Ui.Messages);
                Assert.Equal(2, tree.Nodes.Count);
            });
        }

        [Fact]
        public void AddFolderLoadsEveryDatabaseBelowIt()
        {
            string folder = Path.GetDirectoryName(mail), sub = Directory.CreateDirectory(Path.Combine(folder, "sub")).FullName;
            File.Move(names, Path.Combine(sub, "names.nsf"));
            Run((form, tree) =>
            {
                Get<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = folder;
                Ui.ChooseNext();
                form.button7.PerformClick();
                Assert.Equal(new[] { mail, Path.Combine(sub, "names.nsf") }, Texts(tree.Nodes).OrderBy(t => t.Length));
                Assert.Equal(new[] { "Inbox (4)", "My Contacts (3)" }, new[] { tree.Nodes[0].Nodes[1].Text, tree.Nodes[1].Nodes[0].Text }.OrderBy(t => t));
            });
        }

        [Fact]
        public void SelectingAMailFolderListsItsMessagesWithProgressAndStop()
        {
            Run((form, tree) =>
            {
                var bar = Get<ProgressBar>(form, "progressBar1");
                var progress = new List<string>();
                bool stop = false;
                Get<Label>(form, "itemtext").TextChanged += (s, e) =>
                {
                    progress.Add(bar.Value + "/" + bar.Maximum + (form.stpbtn.Visible ? " stop" : ""));
                    if (stop) { stop = false; form.stpbtn.PerformClick(); }
                };
                tree.SelectedNode = Node(tree, "Inbox (4)");
                Assert.Equal(new[] { "Project plan", "Invoice March", "Lunch on Friday", "Status report" }, Column(form.listView1, 4));
                Assert.Equal(new[] { "1", "2", "", "" }, Column(form.listView1, 0));
                Assert.Equal(new[] { 0, 0, -1, -1 }, form.listView1.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));
                Assert.Equal(new[] { "Ann Lee", "Carol King <carol@example.org>", "Dan Miller", "Ann Lee" }, Column(form.listView1, 3));
                Assert.Equal(new[] { "1/4 stop", "2/4 stop", "3/4 stop", "4/4 stop" }, progress);
                Assert.True(bar.Value == 0 && !form.stpbtn.Visible && tree.Enabled);

                Ui.Answer = DialogResult.Yes;
                stop = true;
                tree.SelectedNode = Node(tree, "All (8)");
                Assert.Equal(new[] { "Do you want to stop?" }, Ui.Messages);
                Assert.Single(form.listView1.Items);
            }, mail);
        }

        [Theory]
        [InlineData("Drafts (1)", "Re: Lunch on Friday")]
        [InlineData("Trash (1)", "Spring offers")]
        [InlineData("2024 (1)", "Budget 2024")]
        public void EachMailFolderListsItsMessages(string folder, string subject)
        {
            Run((form, tree) =>
            {
                tree.SelectedNode = Node(tree, folder);
                Assert.Equal(new[] { subject }, Column(form.listView1, 4));
                Assert.True(tree.Enabled);
            }, mail);
        }

        [Fact]
        public void ClickingAMessageShowsItsDetailsAndPreview()
        {
            Run((form, tree) =>
            {
                tree.SelectedNode = Node(tree, "Inbox (4)");
                string inbox = Path.Combine(Path.GetTempPath(), "NSF", "Inbox");
                ClickRow(form, "listView1", 2);
                Assert.Equal("Lunch on Friday", Texts(form, "label5")[0]);
                Assert.False(Get<Label>(form, "label15").Visible);
                Assert.Contains("<i>Friday</i>", File.ReadAllText(Path.Combine(inbox, "Lunch on Friday.html")));

                ClickRow(form, "listView1", 0);
                Assert.True(Get<Panel>(form, "panel5").Visible);
                Assert.Equal(new[] { "Project plan", "Bob Stone", "Ann Lee", new DateTime(2024, 3, 1, 9, 30, 0).ToString() },
                    Texts(form, "label5", "label6", "label7", "label8"));
                // The preview navigates to %TEMP%\NSF\<mail_folder>\<subject>.html (Mono's browser shows nothing).
                Assert.Equal("Inbox", global_var.mail_folder);
                Assert.Contains("the <b>project plan</b> is attached", File.ReadAllText(Path.Combine(inbox, "Project plan.html")));
                Assert.EndsWith("plan.txt", Texts(form, "label15")[0]);
            }, mail);
        }

        [Fact]
        public void SelectingAContactViewListsContactsAndClickShowsDetails()
        {
            Run((form, tree) =>
            {
                var list = Get<ListView>(form, "listView2");
                tree.SelectedNode = Node(tree, "My Contacts (3)");
                Assert.True(list.Visible && !form.listView1.Visible);
                Assert.Equal(new[] { "Ann Lee", "Carol King", "Dan Miller" }, Column(list, 0));
                ClickRow(form, "listView2", 1);
                Assert.Equal(new[] { "Carol King", "carol@example.org", "Example Org", "https://example.org" },
                    Texts(form, "label10", "label14", "label11", "label22"));
            }, names);
        }

        [Fact]
        public void CalendarAndToDoListTheirEntriesAndClickShowsDetails()
        {
            Run((form, tree) =>
            {
                var list = Get<ListView>(form, "listView3");
                tree.SelectedNode = Node(tree, "Calendar (2)");
                Assert.Equal(new[] { "Design review", "Customer call" }, Column(list, 0));
                ClickRow(form, "listView3", 0);
                Assert.Equal(new[] { "Design review", "Start Time : " + new DateTime(2024, 3, 12, 10, 0, 0), "Room 4" },
                    Texts(form, "label10", "label11", "label16"));

                tree.SelectedNode = Node(tree, "ToDo (2)");
                Assert.Equal(new[] { "Send the design document", "Pay the invoice" }, Column(list, 0));
                ClickRow(form, "listView3", 1);
                Assert.Equal(new[] { "Pay the invoice", "start by : " + new DateTime(2024, 3, 20), "due by : " + new DateTime(2024, 4, 3), "Finance" },
                    Texts(form, "label10", "label11", "label14", "label19"));
            }, mail);
        }

        [Fact]
        public void FilterBoxesNarrowTheListAndLeavingOneEmptyReloadsTheFolder()
        {
            Run((form, tree) =>
            {
                var box = Filter(form, tree, "textBox3", "p");
                Assert.Equal(new[] { "Project plan", "Status report" }, Column(form.listView1, 4));
                box.Text = "";
                Leave(form, box);
                Assert.Equal("<Filter>", box.Text);
                Assert.Equal(4, form.listView1.Items.Count);
                Filter(form, tree, "textBox2", "ann");
                Assert.Equal(new[] { "Project plan", "Status report" }, Column(form.listView1, 4));
            }, mail);
        }

        [Fact]
        public void MovingToAnotherFilterBoxKeepsTheMessages()
        {
            Run((form, tree) =>
            {
                Leave(form, Filter(form, tree, "textBox3", "p"));
                Filter(form, tree, "textBox2", "");
                Assert.NotEmpty(form.listView1.Items);
            }, mail);
        }

        [Fact]
        public void ColumnHeaderClickSortsTheMessagesTogglingOrder()
        {
            Run((form, tree) =>
            {
                tree.SelectedNode = Node(tree, "Inbox (4)");
                var sorted = Column(form.listView1, 4).OrderBy(s => s).ToArray();
                Ui.Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(4));
                var first = Column(form.listView1, 4);
                Assert.True(first.SequenceEqual(sorted) || first.SequenceEqual(sorted.Reverse()));
                Ui.Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(4));
                Assert.Equal(first.Reverse(), Column(form.listView1, 4));
                Ui.Call(form, "listView1_ColumnClick", new ColumnClickEventArgs(3));
                Assert.Equal(new[] { "Ann Lee", "Ann Lee", "Carol King <carol@example.org>", "Dan Miller" }, Column(form.listView1, 3));
            }, mail);
        }

        [Fact]
        public void TickRulesCloseFileAndCloseAll()
        {
            Run((form, tree) =>
            {
                TreeNode root = tree.Nodes[0];
                Tick(form, root, false);
                Assert.True(All(root.Nodes).All(n => !n.Checked));
                Tick(form, Node(tree, "2024 (1)"), true);
                Assert.Equal(new[] { mail, "Folders", "Projects (1)", "2024 (1)" }, Texts(All(new[] { root }).Where(n => n.Checked)));
                Tick(form, root, false);
                Tick(form, root, true);
                Assert.True(All(root.Nodes).All(n => n.Checked));

                tree.SelectedNode = Node(tree, "Inbox (4)");
                ClickRow(form, "listView1", 0);
                Tick(form, tree.Nodes[1], false);
                Get<ToolStripMenuItem>(form, "closeFileToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { names }, Texts(tree.Nodes));
                Assert.Equal("Project plan", Texts(form, "label5")[0]);
                Get<ToolStripMenuItem>(form, "closeAllToolStripMenuItem").PerformClick();
                Assert.Empty(tree.Nodes);
                Assert.Empty(form.listView1.Items);
                Assert.Equal("", Texts(form, "label5")[0]);
                Assert.False(Get<Panel>(form, "panel5").Visible);
            }, mail, names);
        }

        [Fact]
        public void ExportButtonCollectsTheTickedFoldersForTheExportDialog()
        {
            Run((form, tree) =>
            {
                int dialogs = 0;
                var timer = new Timer { Interval = 100 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<Eml_saving>().FirstOrDefault();
                    if (dialog != null) { dialogs++; dialog.Close(); }
                    else global_var.wait = false; // the button waits for this after the dialog closes
                };
                timer.Start();
                Tick(form, tree.Nodes[1], false);
                Tick(form, tree.Nodes[0], false);
                form.button4.PerformClick();
                Assert.Equal(new[] { "Please select mail folders to export" }, Ui.Messages);
                Assert.Equal(0, dialogs);

                Tick(form, Node(tree, "2024 (1)"), true);
                Tick(form, Node(tree, "Inbox (4)"), true);
                form.button4.PerformClick();
                timer.Stop();
                Assert.Equal(1, dialogs);
                var entries = Enumerable.Range(0, global_var.pos).Select(k => global_var.chk_folder[k, k] + "|" + global_var.chk_folder[k, k + 1]);
                Assert.Equal(new[] { mail + "|Projects", mail + "|Projects\\2024", mail + "|Inbox" }, entries);
            }, mail, names);
        }

        [Fact]
        public void AboutActivateBuyHelpAndExit()
        {
            Run((form, tree) =>
            {
                string about = null;
                WhenOpen<frmAbout>(f => { about = f.Text; f.AcceptButton.PerformClick(); });
                form.bAbout.PerformClick();
                Assert.Equal("About NSF Export", about);

                WhenOpen<frmActivate>(f =>
                {
                    Ui.Get<TextBox>(f, "textBox1").Text = "ABCD-EFGH-1234";
                    Ui.Get<Button>(f, "button1").PerformClick();
                    f.Close();
                });
                form.button5.PerformClick();
                Assert.StartsWith("Invalid activation key.", Assert.Single(Ui.Messages));
                using (var key = Registry.CurrentUser.OpenSubKey(@"BelvoTo\CNE"))
                    Assert.Equal("ZGVtbw", key.GetValue("Data1"));

                // Buy online and Help open a page with Process.Start(url); under Mono here that throws (no URL opener).
                foreach (Action click in new Action[] { form.button2.PerformClick, Get<ToolStripMenuItem>(form, "upgradeToolStripMenuItem").PerformClick,
                    form.button3.PerformClick, Get<ToolStripMenuItem>(form, "helpContentsToolStripMenuItem").PerformClick })
                {
                    var error = Record.Exception(click);
                    Assert.True(error == null || error.StackTrace.Contains("System.Diagnostics.Process.Start"), error?.ToString());
                }

                Ui.Messages.Clear();
                Ui.Answer = DialogResult.No;
                form.button1.PerformClick();
                Get<ToolStripMenuItem>(form, "exitToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "Are you sure you want to exit the software?", "Are you sure you want to exit the software?" }, Ui.Messages);
                Assert.True(form.Visible && !form.IsDisposed);
            });
        }

        [Fact]
        public void UntickedFoldersStayUntickedAndOnlyTheTickedFoldersAncestorsAreTicked()
        {
            Run((form, tree) =>
            {
                TreeNode root = tree.Nodes[0];
                Tick(form, root, false);
                Tick(form, Node(tree, "2024 (1)"), true);
                Ui.Call(form, "treeView1_MouseClick", Left); // a click that ticks nothing
                Assert.Equal(new[] { mail, "Folders", "Projects (1)", "2024 (1)" }, Texts(All(new[] { root }).Where(n => n.Checked)));
                foreach (string folder in new[] { "Folders", "Projects (1)", "2024 (1)" })
                    Tick(form, Node(tree, folder), false);
                Tick(form, Node(tree, "Inbox (4)"), true);
                Assert.Equal(new[] { mail, "Inbox (4)" }, Texts(All(new[] { root }).Where(n => n.Checked)));
            }, mail);
        }

        [Fact]
        public void AFileThatFailsToLoadIsShownAndContactColumnsAreLaidOutOnce()
        {
            string bad = Path.Combine(Ui.NewFolder(), "bad.nsf");
            File.WriteAllText(bad, "not a database");
            Run((form, tree) =>
            {
                Assert.Equal(6, Get<ListView>(form, "listView2").Columns.Count);
                Assert.Empty(Ui.Messages);
                AddFile(form, form.button6.PerformClick, bad);
                Assert.Single(Ui.Messages);
                Assert.Equal(2, tree.Nodes.Count);
                Get<ToolStripMenuItem>(form, "closeAllToolStripMenuItem").PerformClick();
                Get<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = Path.GetDirectoryName(bad);
                Ui.ChooseNext();
                form.button7.PerformClick();
                Assert.Equal(2, Ui.Messages.Count);
                Assert.Empty(tree.Nodes);
            }, names, Ui.Sample("names.nsf"));
        }

        [Fact]
        public void AfterAddFolderSentAndAllListTheirMessages()
        {
            foreach (string folder in new[] { "Sent", "All" }) // as on a first run: Add Folder makes them
                if (Directory.Exists(Path.Combine(Path.GetTempPath(), "NSF", folder))) Directory.Delete(Path.Combine(Path.GetTempPath(), "NSF", folder), true);
            Run((form, tree) =>
            {
                Get<FolderBrowserDialog>(form, "folderBrowserDialog1").SelectedPath = Path.GetDirectoryName(mail);
                Ui.ChooseNext();
                form.button7.PerformClick();
                tree.SelectedNode = Node(tree, "Sent (1)");
                Assert.Equal(new[] { "Re: Project plan" }, Column(form.listView1, 4));
                tree.SelectedNode = Node(tree, "All (8)");
                Assert.Equal(8, form.listView1.Items.Count);
            });
        }

        /// <summary>Puts a recording engine under the preview browser: Mono's engine shows nothing and keeps no address.</summary>
        static void RecordPreview(mainForm form)
        {
            var host = typeof(WebBrowserBase).GetField("webHost", BindingFlags.Instance | BindingFlags.NonPublic);
            host.SetValue(Get<WebBrowser>(form, "webBrowser1"), new BrowserEngine(host.FieldType).GetTransparentProxy());
        }

        /// <summary>The text of the page the last click pointed the browser at.</summary>
        static string Preview() { return File.ReadAllText(BrowserEngine.Address); }

        /// <summary>Answers every call of the browser engine with a default, keeping the address of Navigation.Go.</summary>
        class BrowserEngine : RealProxy
        {
            public static string Address;
            public BrowserEngine(Type type) : base(type) { }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                if (call.MethodName == "Go") Address = (string)call.Args[0];
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                object result = type.IsInterface ? new BrowserEngine(type).GetTransparentProxy() : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            }
        }

        static string Message(string subject, string date, string body, string attachment = "")
        {
            return "<document><item name='From'>CN=Ann Lee/O=Acme</item><item name='SendTo'>CN=Bob Stone/O=Acme</item><item name='Subject'>" + subject
                + "</item>" + (date == null ? "" : "<item name='PostedDate' type='datetime'>" + date + "</item>") + body + attachment + "</document>";
        }

        [Theory]
        [InlineData(null)]
        [InlineData("textBox2")]
        [InlineData("textBox3")]
        public void MessagesWithTheSameSubjectKeepTheirOwnPreviewAndAttachment(string reloadBox)
        {
            string att = Guid.NewGuid().ToString("N") + ".txt", temp = Path.GetTempPath();
            string db = Ui.Database("mail.nsf", "<view name='($Inbox)' folder='true'>"
                + Message("Re: Plan", "2024-03-01T09:30:00", "<mime name='Body'>first</mime>", "<attachment name='" + att + "'>QQ==</attachment>")
                + Message("Re: Plan", "2024-03-02T09:30:00", "<mime name='Body'>second</mime>", "<attachment name='" + att + "'>Qg==</attachment>") + "</view>");
            Run((form, tree) =>
            {
                RecordPreview(form);
                tree.SelectedNode = Node(tree, "Inbox (2)");
                if (reloadBox != null) Leave(form, Filter(form, tree, reloadBox, ""));
                Assert.Equal(2, form.listView1.Items.Count);
                ClickRow(form, "listView1", 0);
                Assert.Equal("first", Preview());
                ClickRow(form, "listView1", 1);
                Assert.Equal("second", Preview());
                string[] files = reloadBox == null
                    ? new[] { Path.Combine(temp, "Attachments", "Re Plan$@" + att), Path.Combine(temp, "Attachments", "Re Plan(1)$@" + att) }
                    : new[] { temp + "BelvoTo" + att, temp + "BelvoTo" + att.Replace(".txt", "(1).txt") };
                Assert.Equal(new[] { "A", "B" }, files.Select(File.ReadAllText));
            }, db);
        }

        [Theory]
        [InlineData("textBox1", "Inbox (2)")]
        [InlineData("textBox1", "Work (2)")]
        [InlineData("textBox2", "Inbox (2)")]
        [InlineData("textBox4", "Inbox (2)")]
        public void ReloadedRowsShowADraftsOwnEmptyDateAndTheHtmlPartOfAMultipartBody(string reloadBox, string folder)
        {
            string messages = Message("Plan", "2024-03-01T09:30:00", "<mime name='Body'>plan</mime>")
                + Message("Draft", null, "<mime name='Body' type='multipart/alternative'>This is a multi-part message in MIME format."
                    + "<mime type='text/plain'>draft</mime><mime type='text/html'>&lt;p&gt;draft&lt;/p&gt;</mime></mime>");
            string db = Ui.Database("mail.nsf", "<view name='($Inbox)' folder='true'>" + messages + "</view><view name='Work' folder='true'>" + messages + "</view>");
            Run((form, tree) =>
            {
                RecordPreview(form);
                tree.SelectedNode = Node(tree, folder);
                Leave(form, Filter(form, tree, reloadBox, ""));
                Assert.Equal(new[] { new DateTime(2024, 3, 1, 9, 30, 0).ToString(), DateTime.MinValue.ToString() }, Column(form.listView1, 5));
                ClickRow(form, "listView1", 1);
                Assert.Equal("<p>draft</p>", Preview());
            }, db);
        }

        [Fact]
        public void ClickingTheBlankRowShownAtStartShowsNoMessage()
        {
            Run((form, tree) =>
            {
                ClickRow(form, "listView1", 0);
                Assert.False(Get<Panel>(form, "panel5").Visible);
            });
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Domino;

namespace NSF_Export
{
    public partial class mainForm : Form
    {
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {

            // The top-level node found here supplies the text used as the database path for
            // OpenDatabase. Its children are also scanned for the address-book view.
            TreeNode root_node = FindRootNode(treeView1.SelectedNode);
            if (treeView1.SelectedNode.Text == "Folders")
                return;

            // The comparison is on text, not identity, so any node whose text equals the root's
            // also returns without loading anything.
            if (treeView1.SelectedNode.Text == root_node.Text) return;
            else
            {

                #region Get Select value
                // Counts the trailing characters back to the last '(' so they can be cut off. For
                // "Inbox (12)" (length 10), z runs from 9 down to 6 and i ends at 4. Only index 0
                // is never checked.
                int i = 1;
                string node_text = treeView1.SelectedNode.Text;
                for (int z = node_text.Length - 1; z > 0; z--)
                {
                    if (node_text[z].ToString().Contains('('))
                        break;
                    i++;
                }
                // Remove(10 - 4, 4) turns "Inbox (12)" into "Inbox " (callers trim it). If there
                // is no '(' after the first character, i reaches the full length and the result is
                // an empty string.
                global_var.email_folder_split = node_text.Remove(node_text.Length - i, i);
                // Mail handling is the default; the scan of the root's children below may switch
                // this to Names.
                global_var.nsf_check = "Mails";
                #endregion

                if (!root_node.IsSelected)
                {
                    root_node.Checked = true;
                    treeView1.SelectedNode.Checked = true;
                }

                // FullPath joins node texts with a backslash. "x.nsf\Folders\Work (5)\Sub (2)"
                // with the root text removed becomes "\Folders\Work (5)\Sub (2)".
                string folder_level = treeView1.SelectedNode.FullPath.Replace(root_node.Text, "");

                string nsf_folder_name = "";
                string folder_name = "";

                #region Find FolderPath

                // Because of the leading backslash, element 0 is empty and element 1 is "Folders".
                // The sub-folder read further down relies on that position.
                string[] folder_split = folder_level.Split('\\');
                foreach (string F_folder in folder_split)
                {
                    if (F_folder.Trim() != "")
                    {
                        #region Export Folder Name
                        i = 1;
                        string value = F_folder;


                        // Same suffix-stripping count as above, applied to one path segment at a
                        // time.
                        for (int z = value.Length - 1; z > 0; z--)
                        {
                            if (value[z].ToString().Contains('('))
                                break;
                            i++;
                        }
                        #endregion

                        // Only segments carrying a parenthesised count join the path, so the plain
                        // Folders segment is skipped. For the example, nsf_folder_name grows to
                        // "\Work", then "\Work\Sub".
                        if (F_folder.Contains('('))
                        {
                            folder_name = value.Remove(value.Length - i, i);
                            nsf_folder_name = nsf_folder_name.Trim() + "\\" + folder_name.Trim();
                        }
                    }
                }
                // Drops the leading backslash, giving "Work\Sub", the name passed to GetView for
                // nested folders. At least one segment must carry a suffix; otherwise the string
                // is empty and Remove(0, 1) throws.
                string folder_path = nsf_folder_name.Remove(0, 1);
                #endregion

                #region check contact nsf
                // Any child of the root whose text before '(' contains VIMPeopleByLastName marks
                // the whole database as an address book, whichever child was selected.
                foreach (TreeNode tn in root_node.Nodes)
                {

                    string[] nsf_name_split = tn.Text.Split('(');

                    if (nsf_name_split[0].Trim().Contains("VIMPeopleByLastName"))
                        global_var.nsf_check = "Names";
                }

                #endregion


                // Address-book path: only listView2 stays visible, and each person document
                // becomes one row.
                if (global_var.nsf_check == "Names")
                {
                    // for Names NSF
                    listView1.ShowGroups = true;
                    listView1.Visible = false;
                    splitContainer1.Visible = false;
                    panel3.Visible = false;
                    // The trimmed name, e.g. "People" from "People (40)", decides below whether
                    // the view is opened under a ($...) name.
                    global_var.names_folder = global_var.email_folder_split.Trim();
                    webBrowser1.Visible = false;
                    listView2.Visible = true;

                    // The root node's text is used directly as the database file name.
                    global_var.nsf_file_path = root_node.Text;

                    if (treeView1.SelectedNode.Text == global_var.nsf_file_path)
                    {
                        return;
                    }
                    string path = System.IO.Path.GetTempPath();

                    listView2.Items.Clear();
                    NotesSession session;
                    NotesDbDirectory dir = null;
                    NotesDocument doc = null;
                    NotesMIMEEntity mime = null;
                    NotesView view = null;
                    NotesDatabase db = null;
                    string username = "C:\\Program Files (x86)\\IBM\\Lotus\\Notes\\Data\\";
                    string username64 = "C:\\Users\\" + System.Environment.UserName + "\\AppData\\Local\\Lotus\\Notes\\Data\\";
                    session = new NotesSession();
                    session.Initialize("");
                    // An empty server name makes GetDbDirectory refer to local databases, so the
                    // path is resolved on this machine.
                    dir = session.GetDbDirectory("");

                    try
                    {
                        // If opening the root's file throws, the copy that loading made is
                        // opened instead ("names.nsf" gives NAMES1.nsf). A failure there is not
                        // caught and ends the handler.
                        db = dir.OpenDatabase(global_var.nsf_file_path, true);
                    }
                    catch
                    {
                        db = dir.OpenDatabase(Path.GetFileNameWithoutExtension(global_var.nsf_file_path).ToUpper() + "1.nsf", true);


                    }
                    // Views in this list are opened as "($" + name + ")", so "People" opens
                    // "($People)". Any other name is passed to GetView unchanged.
                    if (global_var.names_folder == "CompanyList" || global_var.names_folder == "People" || global_var.names_folder == "ByCategory" || global_var.names_folder == "PeopleGroupsByLang" || global_var.names_folder == "PeopleGroupsCorpHier" || global_var.names_folder == "PeopleGroupsFlat" || global_var.names_folder == "PeopleGroupsHier" || global_var.names_folder == "Users" || global_var.names_folder == "VIMPeople" || global_var.names_folder == "VIMPeopleAndGroups" || global_var.names_folder == "VIMPeopleByLastName")
                    {
                        view = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                        // EntryCount sets the progress bar's maximum; each document read adds one
                        // to its value.
                        global_var.read_item = view.EntryCount;
                        progressBar1.Maximum = global_var.read_item;
                    }
                    else
                    {
                        view = db.GetView(global_var.names_folder);
                        global_var.read_item = view.EntryCount;
                        progressBar1.Maximum = global_var.read_item;
                    }
                    try
                    {
                        // If the first read throws, doc stays null and the loop below adds no
                        // rows.
                        doc = view.GetFirstDocument();
                    }
                    catch
                    {
                    }
                    int p = 0;
                    // Walks the view in its own order until GetNextDocument returns null or the
                    // stop flag is set.
                    while (doc != null)
                    {
                        stpbtn.Visible = true;
                        // The flag is checked before each document. After a break it stays set
                        // until the reset at the end of the handler clears it.
                        if (global_var.fldr_stp)
                            break;

                        // The tree is disabled because DoEvents below processes pending clicks,
                        // and a new selection would otherwise re-enter this handler in the middle
                        // of a read.
                        treeView1.Enabled = false;
                        progressBar1.Value = progressBar1.Value + 1;
                        // Pumping messages here lets the progress bar repaint and the stop
                        // button's click be handled during a long read.
                        Application.DoEvents();
                        ////// PERSON ITEMS
                        string first_name = doc.GetItemValue("FirstName")[0];
                        string last_name = doc.GetItemValue("LastName")[0];
                        string Job_title = doc.GetItemValue("JobTitle")[0];

                        string company_name = doc.GetItemValue("CompanyName")[0];
                        string Category = doc.GetItemValue("Categories")[0];
                        string department = doc.GetItemValue("Department")[0];
                        string location = doc.GetItemValue("Location")[0];
                        string manager = doc.GetItemValue("Manager")[0];
                        string web_site = doc.GetItemValue("WebSite")[0];
                        string address_1 = doc.GetItemValue("OfficeStreetAddress")[0];
                        string city_1 = doc.GetItemValue("OfficeCity")[0];
                        string state_1 = doc.GetItemValue("OfficeState")[0];
                        string zip_1 = doc.GetItemValue("OfficeZip")[0];
                        string country_1 = doc.GetItemValue("OfficeCountry")[0];
                        string fnum_1 = doc.GetItemValue("OfficePhoneNumber")[0];
                        string phnum_9 = doc.GetItemValue("PhoneNumber_9")[0];
                        string email_add = doc.GetItemValue("MailAddress")[0];
                        string misc_p3 = doc.GetItemValue("miscPhone3")[0];
                        string phnum_8 = doc.GetItemValue("OfficeFAXPhoneNumber")[0];
                        string phnum_7 = doc.GetItemValue("CellPhoneNumber")[0];
                        string phnum_6 = doc.GetItemValue("PhoneNumber_6")[0];
                        string address_4 = doc.GetItemValue("StreetAddress")[0];
                        string city_4 = doc.GetItemValue("City")[0];
                        string state_4 = doc.GetItemValue("State")[0];
                        string zip_4 = doc.GetItemValue("Zip")[0];
                        string country_4 = doc.GetItemValue("Country")[0];
                        string fnum_4 = doc.GetItemValue("PhoneNumber")[0];
                        string phnum_10 = doc.GetItemValue("PhoneNumber_10")[0];
                        string phnum_2 = doc.GetItemValue("miscPhone1")[0];
                        string phnum_5 = doc.GetItemValue("HomeFaxPhoneNumber")[0];
                        string fnum_3 = doc.GetItemValue("PersPager")[0];
                        string phnum_3 = doc.GetItemValue("PhoneNumber_8")[0];
                        string misc_p2 = doc.GetItemValue("miscPhone2")[0];
                        //-----------------------------------------------------------------------

                        ListViewItem li_1 = new ListViewItem(first_name + " " + last_name);

                        li_1.SubItems.Add(email_add);
                        li_1.SubItems.Add("Home: " + fnum_4 + "\nMobile:" + phnum_7);
                        li_1.SubItems.Add(company_name);
                        li_1.SubItems.Add(web_site);
                        li_1.SubItems.Add("");
                        listView2.Items.Add(li_1);


                        itemtext.Text = "Item :" + listView2.Items.Count.ToString();
                        // The next document is taken from the same view, so the order matches the
                        // view's sort order.
                        doc = view.GetNextDocument(doc);
                        p = p + 1;
                        global_var.reading_count = global_var.reading_count + 1;
                    }
                    // Stores the number of rows listed, then clears read_item before the shared
                    // reset at the bottom.
                    global_var.total_count = listView2.Items.Count;
                    global_var.read_item = 0;
                }
                else
                {
                    // for Email NSF
                    global_var.read_item = 0;
                    listView1.ShowGroups = true;
                    listView1.Visible = true;
                    splitContainer1.Visible = true;
                    panel3.Visible = true;
                    webBrowser1.Visible = true;
                    listView2.Visible = false;
                    int pp = 1;
                    bool l = false;

                    global_var.nsf_file_path = root_node.Text;

                    if (treeView1.SelectedNode.Text == global_var.nsf_file_path)
                    {
                        return;
                    }


                    NotesSession session = new NotesSession();
                    session.Initialize("");
                    // With ConvertMime off, MIME items are left as MIME, so GetMIMEEntity("Body")
                    // below can return the HTML part. It is switched back on after each read loop.
                    session.ConvertMime = false;

                    NotesDbDirectory dir = null;
                    NotesDatabase db = null;
                    NotesDocument doc = null;
                    NotesMIMEEntity mime = null;
                    NotesView view = null;
                    dir = session.GetDbDirectory("");
                    db = dir.OpenDatabase(global_var.nsf_file_path, true);
                    // contact_nsf is set to "names" as soon as the database has any view not named
                    // ($Inbox), and it is never cleared here.
                    foreach (NotesView V in db.Views)
                    {
                        if (V.Name != "($Inbox)")
                            global_var.contact_nsf = "names";
                    }

                    global_var.mail_folder = global_var.email_folder_split.Trim();

                    listView1.Items.Clear();
                    // Selecting the node named in nsf_path, or Folders, resets progress, the stop
                    // flag and the tree, then returns without reading.
                    if (treeView1.SelectedNode.Text == global_var.nsf_path || treeView1.SelectedNode.Text == "Folders")
                    {
                        global_var.fldr_stp = false;
                        progressBar1.Value = 0;
                        global_var.read_item = 0;
                        treeView1.Enabled = true;
                        stpbtn.Visible = false;
                        return;
                    }

                    global_var.todo = false;
                    #region ToDo Details

                    if (global_var.email_folder_split.Trim() == "ToDo")
                    {
                        global_var.todo = true;
                        splitContainer1.Visible = false;
                        listView3.Columns.Clear();
                        listView3.Items.Clear();
                        listView2.Visible = false;
                        listView3.Visible = true;
                        listView3.FullRowSelect = true;
                        listView3.GridLines = true;
                        // The three detail labels are renamed for task fields, and the other three
                        // are blanked.
                        label9.Text = "Subject";
                        label17.Text = "Owner";
                        label18.Text = "Category";
                        label12.Text = "";
                        label16.Text = "";
                        label19.Text = "";
                        listView3.View = View.Details;
                        listView3.Columns.Add("Subject", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("start by", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("due by", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("Owner", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("Category", 139, HorizontalAlignment.Left);





                        NotesView v = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                        global_var.read_item = v.EntryCount;
                        progressBar1.Maximum = global_var.read_item;
                        doc = v.GetFirstDocument();

                        int j = 0;
                        while (doc != null)
                        {
                            stpbtn.Visible = true;
                            if (global_var.fldr_stp)
                                break;


                            treeView1.Enabled = false;
                            progressBar1.Value = progressBar1.Value + 1;
                            Application.DoEvents();
                            string task = doc.GetItemValue("subject")[0];
                            // Convert.ToString turns the stored date value into text using the
                            // current culture.
                            string d_date = Convert.ToString(doc.GetItemValue("DueDate")[0]);
                            string priority = doc.GetItemValue("Priority")[0];
                            string status = doc.GetItemValue("Status")[0];
                            string owner = doc.GetItemValue("Owner")[0];
                            string category = doc.GetItemValue("Category")[0];
                            string description = doc.GetItemValue("Description")[0];
                            string start_date = Convert.ToString(doc.GetItemValue("StartDate")[0]);


                            // Columns in order: subject, StartDate, DueDate, owner, category.
                            ListViewItem li_1 = new ListViewItem(task);
                            li_1.SubItems.Add(start_date);
                            li_1.SubItems.Add(d_date);
                            li_1.SubItems.Add(owner);
                            li_1.SubItems.Add(category);

                            itemtext.Text = "Item :" + listView3.Items.Count.ToString();
                            listView3.Items.Add(li_1);
                            global_var.reading_count = global_var.reading_count + 1;


                            doc = v.GetNextDocument(doc);
                        }



                        global_var.fldr_stp = false;
                        stpbtn.Visible = false;
                        treeView1.Enabled = true;
                        // Maximum is lowered to 0 before Value is set; ProgressBar clamps Value to
                        // the new maximum, so no out-of-range value is assigned.
                        progressBar1.Maximum = 0;
                        progressBar1.Value = 0;
                        return;
                    }
                    #endregion

                    #region Calendar Details

                    if (global_var.email_folder_split.Trim() == "Calendar")
                    {
                        splitContainer1.Visible = false;
                        listView3.Columns.Clear();
                        listView3.Items.Clear();
                        listView2.Visible = false;
                        listView3.Visible = true;
                        listView3.FullRowSelect = true;
                        listView3.GridLines = true;
                        label9.Text = "Subject";
                        label17.Text = "Location";
                        label18.Text = "Category";
                        label12.Text = "";
                        label16.Text = "";
                        label19.Text = "";
                        listView3.View = View.Details;
                        listView3.Columns.Add("Subject", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("Location", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("Start", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("End", 139, HorizontalAlignment.Left);
                        listView3.Columns.Add("Category", 139, HorizontalAlignment.Left);





                        NotesView v = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                        global_var.read_item = v.EntryCount;
                        progressBar1.Maximum = global_var.read_item;
                        doc = v.GetFirstDocument();

                        int j = 0;
                        while (doc != null)
                        {
                            stpbtn.Visible = true;
                            if (global_var.fldr_stp)
                                break;


                            treeView1.Enabled = false;
                            progressBar1.Value = progressBar1.Value + 1;
                            Application.DoEvents();
                            string subject = doc.GetItemValue("subject")[0];
                            // StartDateTime and EndDateTime are converted to text in the same way
                            // as the task dates.
                            string s_date = Convert.ToString(doc.GetItemValue("StartDateTime")[0]);
                            string e_date = Convert.ToString(doc.GetItemValue("EndDateTime")[0]);
                            string form = doc.GetItemValue("Form")[0];
                            string type = doc.GetItemValue("AppointmentType")[0];
                            string body = doc.GetItemValue("body")[0];
                            string location = doc.GetItemValue("location")[0];





                            // Columns in order: subject, location, start, end, category.
                            ListViewItem li_1 = new ListViewItem(subject);
                            li_1.SubItems.Add(location);
                            li_1.SubItems.Add(s_date);
                            li_1.SubItems.Add(e_date);
                            li_1.SubItems.Add(doc.GetItemValue("Categories")[0]);

                            itemtext.Text = "Item :" + listView3.Items.Count.ToString();
                            listView3.Items.Add(li_1);
                            global_var.reading_count = global_var.reading_count + 1;


                            doc = v.GetNextDocument(doc);
                        }



                        global_var.fldr_stp = false;
                        stpbtn.Visible = false;
                        treeView1.Enabled = true;
                        progressBar1.Maximum = 0;
                        progressBar1.Value = 0;
                        return;
                    }
                    #endregion

                    splitContainer1.Visible = true;
                    listView3.Visible = false;
                    global_var.reading_count = 0;
                    // Built-in folders are opened as hidden views, e.g. "Sent" becomes "($Sent)".
                    // Any other name falls to the sub-folder read, which uses the backslash path
                    // built above.
                    if (global_var.email_folder_split.Trim() == "Inbox" || global_var.email_folder_split.Trim() == "Sent" || global_var.email_folder_split.Trim() == "JunkMail" || global_var.email_folder_split.Trim() == "Drafts" || global_var.email_folder_split.Trim() == "Alarms" || global_var.email_folder_split.Trim() == "Inbox-Categorized1" || global_var.email_folder_split.Trim() == "Trash" || global_var.email_folder_split.Trim() == "ToDo" || global_var.email_folder_split.Trim() == "All")
                    {
                        NotesView v = db.GetView("($" + global_var.email_folder_split.Trim() + ")");
                        doc = v.GetFirstDocument();
                        global_var.read_item = v.EntryCount;
                        progressBar1.Maximum = global_var.read_item;
                        int j = 0;
                        while (doc != null)
                        {
                            stpbtn.Visible = true;
                            if (global_var.fldr_stp)
                                break;


                            treeView1.Enabled = false;
                            progressBar1.Value = progressBar1.Value + 1;
                            Application.DoEvents();


                            // subject, sb, from, date and tempPath are form-level fields. sb must
                            // be empty at the start of each document and is cleared at the end of
                            // each pass.
                            subject = doc.GetItemValue("subject")[0];

                            #region Find File Name
                            // Keeps only ASCII letters, digits, '.', '_', ' ' and '-' for use as a
                            // file name, so "Re: Q3/plan?" becomes "Re Q3plan". A mail whose
                            // filtered subject matches an earlier one's gets "(n)" after it, so
                            // its body and attachment files are its own; the row keeps the name.
                            foreach (char c1 in subject)
                            {
                                if ((c1 >= '0' && c1 <= '9') || (c1 >= 'A' && c1 <= 'Z') || (c1 >= 'a' && c1 <= 'z') || c1 == '.' || c1 == '_' || c1 == ' ' || c1 == '-')
                                {
                                    sb.Append(c1);
                                }
                            }
                            sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));
                            #endregion

                            #region Attachments Export
                            // Only documents with embedded objects and a $File item are scanned;
                            // each item of attachment type is extracted.
                            if (doc.HasEmbedded && doc.HasItem("$File"))
                            {
                                foreach (NotesItem item in (object[])doc.Items)
                                {
                                    if (IT_TYPE.ATTACHMENT == item.type)
                                    {
                                        // The first value of an attachment item is the
                                        // attachment's file name, which GetAttachment uses to find
                                        // it.
                                        global_var.pAttachment = ((object[])item.Values)[0].ToString();

                                        try
                                        {
                                            global_var.attch_file = true;
                                            // CreateDirectory returns the existing folder if it is
                                            // already there, so calling it for every attachment is
                                            // harmless.
                                            DirectoryInfo di = System.IO.Directory.CreateDirectory(tempPath + "Attachments");

                                            // The target is "<subject>$@<name>" under Attachments;
                                            // Path.GetFileName drops any directory part of the
                                            // stored name. An extraction error is shown, and the
                                            // mail is still listed; only an extracted attachment
                                            // marks it.
                                            doc.GetAttachment(global_var.pAttachment).ExtractFile(tempPath + "Attachments\\" + sb + "$@" + Path.GetFileName(global_var.pAttachment));
                                            l = true;
                                        }
                                        catch (Exception ex)
                                        { MessageBox.Show(ex.Message); }
                                    }
                                }
                            }
                            #endregion
                            j++;

                            // Hierarchical names are split on '/'. The first part of "CN=Sales
                            // Desk/O=Unit", with "CN" and "=" removed, becomes "Sales Desk" for
                            // the row.
                            from = doc.GetItemValue("from")[0];



                            string[] split_from = from.Split('/');

                            // Only the first value of sendto is used, so a mail to several
                            // recipients shows just the first one.
                            string sendto = doc.GetItemValue("sendto")[0];

                            string[] split_sendto = sendto.Split('/');
                            // If reading PostedDate throws, the row shows the empty date
                            // (DateTime.MinValue), not the previous document's.
                            date = DateTime.MinValue;
                            try
                            {
                                date = doc.GetItemValue("PostedDate")[0];
                            }
                            catch
                            {
                            }

                            #region Body Export

                            try
                            {

                                // When Body is MIME, its text (for a multipart Body, that of its
                                // HTML or text part) is written as-is. If GetMIMEEntity returns
                                // nothing or fails, the catch writes the plain body with each
                                // "\n" turned into "<br>".
                                mime = BodyPart(doc.GetMIMEEntity("Body"));
                                string html_content = mime.ContentAsText.ToString();
                                // The file goes to tempPath\NSF\<folder>\<subject>.html. That
                                // folder is not created here, and WriteAllText fails if it is
                                // missing.
                                File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html", html_content);
                            }
                            catch
                            {
                                string html_content = doc.GetItemValue("body")[0];
                                File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html", html_content.Replace("\n", "<br>"));

                            }

                            #endregion
                            #region Attachments List Exeport
                            // l is true if any attachment of this document was extracted; such
                            // rows get a running number and an icon.
                            if (l == true)
                            {


                                // pp counts only rows with attachments, so the numbers are 1, 2, 3
                                // across attachment-bearing mails in the order listed.
                                ListViewItem li_1 = new ListViewItem(pp.ToString());

                                li_1.SubItems.Add("");

                                if (sendto.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_sendto[0].Replace("CN", "").Replace("=", ""));

                                }
                                else
                                {
                                    li_1.SubItems.Add(sendto);
                                }
                                if (from.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_from[0].Replace("CN", "").Replace("=", ""));
                                }
                                else
                                {
                                    li_1.SubItems.Add(from);
                                }
                                li_1.SubItems.Add(subject);
                                li_1.SubItems.Add(date.ToString());
                                li_1.Tag = sb.ToString();
                                // Image 0 of the list's image list marks a mail that had an
                                // attachment.
                                li_1.ImageIndex = 0;
                                listView1.Items.Add(li_1);
                                pp++;

                                itemtext.Text = "Item :" + listView1.Items.Count.ToString();
                            }
                            else
                            {
                                // Rows without attachments leave the first column empty and set no
                                // image. The remaining columns are the same: blank, recipient,
                                // sender, subject, date.
                                ListViewItem li_1 = new ListViewItem();
                                li_1.SubItems.Add("");
                                if (sendto.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_sendto[0].Replace("CN", "").Replace("=", ""));

                                }
                                else
                                {
                                    li_1.SubItems.Add(sendto);
                                }
                                if (from.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_from[0].Replace("CN", "").Replace("=", ""));
                                }
                                else
                                {
                                    li_1.SubItems.Add(from);
                                }
                                li_1.SubItems.Add(subject);
                                li_1.SubItems.Add(date.ToString());
                                li_1.Tag = sb.ToString();
                                listView1.Items.Add(li_1);
                                itemtext.Text = "Item :" + listView1.Items.Count.ToString();
                            }
                            #endregion

                            // Clears the per-document attachment flag and file-name buffer so they
                            // do not carry over to the next mail.
                            l = false;
                            sb.Clear();
                            global_var.reading_count = global_var.reading_count + 1;
                            doc = v.GetNextDocument(doc);

                        }

                        // Restores MIME conversion on the session once the loop ends, whether it
                        // ran to the end or was stopped.
                        session.ConvertMime = true;
                    }
                    else
                    {
                        #region Sub Folder Read
                        // Sub-folder path: same per-mail steps as above, but the view is named by
                        // the joined path such as "Work\Sub".
                        global_var.reading_count = 0;

                        NotesView vi = null;
                        try
                        {
                            // folder_split[1] is "Folders" when the node sits under that node.
                            // Otherwise vi stays null and the next call throws, which the catch
                            // shows. doc then stays null and nothing is listed.
                            if (folder_split[1].Trim() == "Folders")
                            {
                                vi = db.GetView(folder_path.Trim());
                                global_var.read_item = vi.EntryCount;
                                progressBar1.Maximum = global_var.read_item;
                            }
                            doc = vi.GetFirstDocument();
                        }
                        catch (Exception ex)
                        { MessageBox.Show(ex.Message); }
                        int j = 0;
                        while (doc != null)
                        {
                            stpbtn.Visible = true;
                            if (global_var.fldr_stp)
                                break;


                            treeView1.Enabled = false;
                            progressBar1.Value = progressBar1.Value + 1;
                            Application.DoEvents();
                            // j counts documents read in this loop.
                            j++;

                            from = doc.GetItemValue("from")[0];
                            string[] split_from = from.Split('/');

                            subject = doc.GetItemValue("subject")[0];

                            // Same file-name filter and "(n)" numbering as for built-in folders.
                            foreach (char c1 in subject)
                            {
                                if ((c1 >= '0' && c1 <= '9') || (c1 >= 'A' && c1 <= 'Z') || (c1 >= 'a' && c1 <= 'z') || c1 == '.' || c1 == '_' || c1 == ' ' || c1 == '-')
                                {
                                    sb.Append(c1);
                                }
                            }
                            sb.Append(Numbered(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html"));

                            if (doc.HasEmbedded && doc.HasItem("$File"))
                            {
                                foreach (NotesItem item in (object[])doc.Items)
                                {
                                    if (IT_TYPE.ATTACHMENT == item.type)
                                    {
                                        global_var.pAttachment = ((object[])item.Values)[0].ToString();

                                        try
                                        {
                                            global_var.attch_file = true;
                                            DirectoryInfo di = System.IO.Directory.CreateDirectory(tempPath + "Attachments");
                                            // Attachments from sub-folders go to the same
                                            // Attachments folder, named "<subject>$@<name>".
                                            doc.GetAttachment(global_var.pAttachment).ExtractFile(tempPath + "Attachments\\" + sb + "$@" + Path.GetFileName(global_var.pAttachment));
                                            l = true;
                                        }
                                        catch (Exception ex)
                                        { MessageBox.Show(ex.Message); }
                                    }
                                }
                            }

                            string sendto = doc.GetItemValue("sendto")[0];

                            string[] split_sendto = sendto.Split('/');
                            // A missing PostedDate again shows the empty date.
                            date = DateTime.MinValue;
                            try
                            {
                                date = doc.GetItemValue("PostedDate")[0];
                            }
                            catch
                            {
                            }

                            #region Body Export

                            try
                            {

                                mime = BodyPart(doc.GetMIMEEntity("Body"));
                                string html_content = mime.ContentAsText.ToString();
                                // The body file is placed under the leaf folder name only
                                // (email_folder_split), so "Work\Sub" writes to NSF\Sub.
                                File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html", html_content);
                            }
                            catch
                            {
                                string html_content = doc.GetItemValue("body")[0];
                                File.WriteAllText(tempPath + "NSF\\" + global_var.email_folder_split.Trim() + "\\" + sb + ".html", html_content.Replace("\n", "<br>"));

                            }

                            #endregion
                            // Advancing here, before the row is built, is fine because the row
                            // uses only values already copied into locals.
                            doc = vi.GetNextDocument(doc);

                            #region Attachments List Exeport
                            // Row layout and numbering match the built-in folder branch.
                            if (l == true)
                            {


                                ListViewItem li_1 = new ListViewItem(pp.ToString());

                                li_1.SubItems.Add("");

                                if (sendto.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_sendto[0].Replace("CN", "").Replace("=", ""));

                                }
                                else
                                {
                                    li_1.SubItems.Add(sendto);
                                }
                                if (from.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_from[0].Replace("CN", "").Replace("=", ""));
                                }
                                else
                                {
                                    li_1.SubItems.Add(from);
                                }
                                li_1.SubItems.Add(subject);
                                li_1.SubItems.Add(date.ToString());
                                li_1.Tag = sb.ToString();
                                li_1.ImageIndex = 0;
                                listView1.Items.Add(li_1);
                                pp++;

                                itemtext.Text = "Item :" + listView1.Items.Count.ToString();
                            }
                            else
                            {
                                ListViewItem li_1 = new ListViewItem();
                                li_1.SubItems.Add("");
                                if (sendto.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_sendto[0].Replace("CN", "").Replace("=", ""));

                                }
                                else
                                {
                                    li_1.SubItems.Add(sendto);
                                }
                                if (from.Contains('/'))
                                {
                                    li_1.SubItems.Add(split_from[0].Replace("CN", "").Replace("=", ""));
                                }
                                else
                                {
                                    li_1.SubItems.Add(from);
                                }
                                li_1.SubItems.Add(subject);
                                li_1.SubItems.Add(date.ToString());
                                li_1.Tag = sb.ToString();
                                listView1.Items.Add(li_1);
                                itemtext.Text = "Item :" + listView1.Items.Count.ToString();
                            }

                            #endregion

                            l = false;
                            sb.Clear();
                            global_var.reading_count = global_var.reading_count + 1;

                        }
                        // MIME conversion is turned back on after the sub-folder read, as in the
                        // built-in folder branch.
                        session.ConvertMime = true;
                        #endregion
                    }
                }
            }

            // Shared reset for the address-book and mail paths: clears the stop request and
            // progress, and re-enables the tree that the read loops disabled.
            global_var.fldr_stp = false;
            progressBar1.Value = 0;
            global_var.read_item = 0;
            treeView1.Enabled = true;
            stpbtn.Visible = false;

        }
    }
}

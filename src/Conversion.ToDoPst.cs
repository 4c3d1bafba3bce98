using System;
using System.IO;
using System.Windows.Forms;

namespace NSF_Export
{
    partial class Conversion
    {
        public static string tmp = System.IO.Path.GetTempPath() + @"\PDF_Attachments\";

        /// <summary>
        /// Needs global_var.output, output_name, pos and chk_folder filled beforehand; it creates
        /// the output folder and PST, fills them, then clears mail_count and frmclose.
        /// </summary>
        public static void todo_pst()
        {
            Aspose.Email.License license = new Aspose.Email.License();
            // Loads the Aspose licence before any PST is created.
            license.SetLicense("Aspose.Email.lic");
            int i = 0;
            string pth = System.IO.Path.GetTempPath();
            
            System.IO.DirectoryInfo di_pst = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + @"\ToDo" + "_PST");
            Aspose.Email.Outlook.Pst.PersonalStorage pstx1 = Aspose.Email.Outlook.Pst.PersonalStorage.Create(global_var.output + global_var.output_name + @"\ToDo" + "_PST\\ToDo.pst", Aspose.Email.Outlook.Pst.FileFormatVersion.Unicode);
                             
            for (i = 0; i < global_var.pos; i++)
            {
                // The stop flag is checked once per database and again per document, so a cancel
                // takes effect between documents.
                if (global_var.stp == true)
                {
                    break;
                }
                        
                    // Row i holds the database path at column i and its folder name at column i +
                    // 1; for example, row 2 reads [2,2] and [2,3].
                    global_var.chk_nsf_path = global_var.chk_folder[i, i];
                    global_var.nsf_name = System.IO.Path.GetFileNameWithoutExtension(global_var.chk_folder[i, i]);
                    global_var.pst_path = global_var.output + global_var.output_name + @"\ToDo\" + global_var.nsf_name + "\\";
                
                    // create temp and folder
                    System.IO.DirectoryInfo todo_tmp = System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "todomsg");

                    //conversion
                    Domino.NotesSession Session = new Domino.NotesSession();
                    Session.Initialize("");
                    Domino.NotesDbDirectory Dir = null;
                    Domino.NotesDatabase Db = null;
                    Domino.NotesDocument doc = null;
                    Domino.NotesView view = null;
                    Dir = Session.GetDbDirectory("");
                    try
                    {
                        // A database that fails to open is skipped and the loop moves on to the
                        // next row.
                        Db = Dir.OpenDatabase(global_var.chk_folder[i, i], true);
                    }
                    catch
                    {
                        continue;
                    }
                    bool skip_db = false;
                    // Any database that contains the ($VIMPeopleByLastName) view is left out of
                    // the export.
                    foreach (Domino.NotesView nui in Db.Views)
                    {
                        if (nui.Name == "($VIMPeopleByLastName)")
                        {
                            skip_db = true;
                            break;
                        }
                    }
                    if (skip_db)
                    {
                        continue;
                    }
                    if (global_var.chk_folder[i, i + 1].Trim()!= "ToDo")
                    {
                        continue;
                    }
                    view = Db.GetView("($" + global_var.chk_folder[i, i + 1].Trim() + ")");
                    if (view == null)
                    {
                        continue;

                    }
                    global_var.mail_count = 0;
                    global_var.total_count = 0;
                    // total_count takes the number of view entries as the progress total, while
                    // mail_count counts the tasks written.
                    global_var.total_count = view.EntryCount;
                    global_var.nsf_folder_name = global_var.chk_folder[i, i + 1];
                    doc = view.GetFirstDocument();
                    int k = 0;
                    Aspose.Email.Outlook.Pst.FolderInfo f1 = pstx1.CreatePredefinedFolder("Tasks", Aspose.Email.Outlook.Pst.StandardIpmFolder.Tasks);
                    while (doc != null)
                    {
                        if (global_var.stp == true)
                        {
                            break;
                        }

                        // For the two listed licence states, export stops after 20 tasks; because
                        // mail_count is reset for each database, the cap applies per database.
                        if ((global_var.lic == "ZGVtbw" || global_var.lic == "Expired") && global_var.mail_count >= 20)
                        {
                            break;
                        }
                        try
                        {
                        // GetItemValue returns an array, and element 0 is the item's first value.
                        string subject_todo = doc.GetItemValue("subject")[0];
                        string priority = doc.GetItemValue("Priority")[0];
                        string status = doc.GetItemValue("Status")[0];
                        string assign = doc.GetItemValue("AssignedTo")[0];
                        string category = doc.GetItemValue("Category")[0];
                        string description = doc.GetItemValue("Description")[0];
                        string owner = doc.GetItemValue("OwnerName")[0];

                        // The task takes its start and due dates from the document's StartDate and
                        // DueDate items.
                        Aspose.Email.Outlook.MapiTask task1 = new Aspose.Email.Outlook.MapiTask(subject_todo, "", doc.GetItemValue("StartDate")[0], doc.GetItemValue("DueDate")[0]);

                        task1.History = Aspose.Email.Outlook.MapiTaskHistory.Assigned;
                        task1.LastUpdate = DateTime.Now;
                        task1.Users.Owner = owner;
                        task1.Users.LastAssigner = "";
                        task1.Users.LastDelegate = "";
                        task1.Users.Ownership = Aspose.Email.Outlook.MapiTaskOwnership.Assigner;
                        task1.Categories = new string[] { category };
                        task1.Sensitivity = Aspose.Email.Outlook.Pst.MapiSensitivity.Personal;
                        task1.Status = status.StartsWith("Complete", StringComparison.OrdinalIgnoreCase) ? Aspose.Email.Outlook.MapiTaskStatus.Complete : status.StartsWith("In progress", StringComparison.OrdinalIgnoreCase) ? Aspose.Email.Outlook.MapiTaskStatus.InProgress : Aspose.Email.Outlook.MapiTaskStatus.NotStarted;
                        task1.EstimatedEffort = 5;

                        task1.Save(System.IO.Path.GetTempPath() + @"todomsg\MapiTask" + k + ".msg", Aspose.Email.Outlook.TaskSaveFormat.Msg);
                        f1.AddMapiMessageItem(task1);
                        k++;

                        global_var.mail_count++;

                        doc = view.GetNextDocument(doc);
                        }
                        catch (Exception ex)
                        {
                            // On any read or save error the message is shown and the loop advances
                            // to the next document, so the same document is not retried.
                            show_error(ex.Message);
                            doc = view.GetNextDocument(doc);
                            continue;
                        }
                    }

                }            
            // Resets the shared progress state once all databases are done or the run was stopped.
            global_var.mail_count = 0;
            global_var.frmclose = false;
        }
    }
}

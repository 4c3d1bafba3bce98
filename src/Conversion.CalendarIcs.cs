/*
 * Walks the selected databases in order and opens each through a Domino session. It skips address
 * books and any database whose selected folder is not Calendar, and writes each calendar document
 * as its own ICS file in an ICS subfolder named after the database. Shared state in global_var
 * drives the run: the selection grid, output paths, the stop flag, the licence value and counters.
 * A closing message box reports completion, and the counters are then reset.
 */
namespace NSF_Export {
    internal partial class Conversion {
        public static void calendar_convert() {
            Aspose.Email.License license = new Aspose.Email.License();
            license.SetLicense("Aspose.Email.lic");
            int folderIndex = 0;
            // Only entries 0 to pos-1 are read; for entry i, cell [i,i] holds the database path
            // and [i,i+1] its chosen folder name.
            for (folderIndex = 0; folderIndex < global_var.pos; folderIndex++) {
                // The stop flag is checked here and again per document, so a cancel takes effect
                // after the current file is written.
                if (global_var.stp) {
                    break;
                }
                global_var.chk_nsf_path = global_var.chk_folder[folderIndex, folderIndex];
                global_var.nsf_name = System.IO.Path.GetFileNameWithoutExtension(global_var.chk_folder[folderIndex, folderIndex]);
                System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + @"\ICS\" + global_var.nsf_name);
                global_var.pst_path = global_var.output + global_var.output_name + @"\ICS\" + global_var.nsf_name + @"\";
                Domino.NotesSession session = new Domino.NotesSession();
                session.Initialize("");
                Domino.NotesDbDirectory dbDirectory = null;
                Domino.NotesDatabase database = null;
                Domino.NotesDocument document = null;
                Domino.NotesView view = null;
                dbDirectory = session.GetDbDirectory("");
                try {
                    database = dbDirectory.OpenDatabase(global_var.chk_folder[folderIndex, folderIndex], true);
                } catch (System.Exception ex) {
                    // A database that fails to open is reported and skipped.
                    show_error(ex.Message);
                    continue;
                }
                bool isAddressBook = false;
                // A database that contains the ($VIMPeopleByLastName) view is treated as an
                // address book and skipped.
                foreach (Domino.NotesView existingView in database.Views) {
                    if (existingView.Name == "($VIMPeopleByLastName)") {
                        isAddressBook = true;
                        break;
                    }
                }
                if (isAddressBook) {
                    continue;
                }
                // Only a folder named exactly Calendar after trimming is converted; any other
                // selection is skipped.
                if (global_var.chk_folder[folderIndex, folderIndex + 1].Trim() == "Calendar") {
                    view = database.GetView(global_var.chk_folder[folderIndex, folderIndex + 1].Trim());
                } else {
                    continue;
                }
                if (view != null) {
                    // Counters restart for every database, so the demo cap below applies per
                    // database, not across the whole run.
                    global_var.mail_count = 0;
                    global_var.total_count = 0;
                    global_var.total_count = view.EntryCount;
                    global_var.nsf_folder_name = global_var.chk_folder[folderIndex, folderIndex + 1];
                    document = view.GetFirstDocument();
                    int fileIndex = 0;
                    while (document != null) {
                        if (global_var.stp) {
                            break;
                        }
                        // In demo or expired mode at most 20 entries are written: once mail_count
                        // reaches 20, !(20 < 20) is true and the loop ends.
                        if ((global_var.lic == "ZGVtbw" || global_var.lic == "Expired") && !(global_var.mail_count < 20)) {
                            break;
                        }
                        Aspose.Email.Mail.Appointment appointment = new Aspose.Email.Mail.Appointment(document.GetItemValue("location")[0], document.GetItemValue("subject")[0], document.GetItemValue("Description")[0], document.GetItemValue("StartDateTime")[0], document.GetItemValue("EndDateTime")[0], "from@domain.com", "attendees@domain.com");
                        // The running index keeps names unique when subjects repeat; a subject
                        // "Q1: Plan" as the fourth entry becomes Q1_ Plan3.ics.
                        appointment.Save(global_var.pst_path + ToFileNamePart(document.GetItemValue("subject")[0]) + fileIndex + ".ics", Aspose.Email.Mail.AppointmentSaveFormat.Ics);
                        fileIndex++;
                        global_var.mail_count++;
                        document = view.GetNextDocument(document);
                    }
                }
            }
            MessageBox.Show(done_text() + System.Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            global_var.mail_count = 0;
            global_var.frmclose = false;
        }

        /// <summary>
        /// Converts an item value to text and replaces each character that is invalid in file names
        /// with an underscore; a null value gives an empty string.
        /// </summary>
        private static string ToFileNamePart(object value) {
            string name = System.Convert.ToString(value);
            foreach (char invalidChar in System.IO.Path.GetInvalidFileNameChars()) {
                name = name.Replace(invalidChar, '_');
            }
            return name;
        }
    }
}

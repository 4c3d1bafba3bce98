/*
 * Exports contacts from mail-server address-book databases into PST files, driven entirely by
 * shared state in global_var: the list of database/view pairs, the output folder, the licence
 * value and the stop and pause flags. For each selected pair it opens the database through a COM
 * session, skips databases that contain a ($Inbox) view, resolves the view, and writes each
 * document in it as a contact into the Contacts folder of a new PST. The stop flag is checked
 * before each pair and before each document, while the pause flag holds the loop until it is
 * cleared. Progress counters are reset for every view, so the per-view contact cap and counts
 * never carry over between views.
 */
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using Domino;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NSF_Export
{
    /// <summary>
    /// Holds the conversion routine, which has no instance state and works only through global_var.
    /// </summary>
    internal partial class Conversion
    {
        /// <summary>
        /// Runs the whole export synchronously on the calling thread, keeping the window responsive
        /// only through Application.DoEvents while paused, and shows a completion message at the
        /// end.
        /// </summary>
        public static void names_convert()
        {
            // The licence is applied before any PST is created; the file name is relative, so it
            // is resolved against the process working directory.
            Aspose.Email.License license = new Aspose.Email.License();
            license.SetLicense("Aspose.Email.lic");
            // If stop was already requested, nothing runs, not even the completion message or the
            // counter resets at the end.
            if (!global_var.stp)
            {

                int num = 0;
               
                // num walks the pos selected entries; entry [num, num] is read as the database
                // path and [num, num + 1] as the view name, and these two cells are the only ones
                // this loop reads.
                for (; num < global_var.pos; )
                {
                    if (global_var.stp)
                    {
                        break;
                    }

                    global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[num, num]);
                    global_var.chk_nsf_path = global_var.chk_folder[num, num];

                    // Output layout is output + output_name\PST\<database name>\<view name>\,
                    // created before the database is opened, so the folder exists even when the
                    // database is later skipped.
                    Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "\\" + global_var.chk_folder[num, num + 1]);

                    string path = global_var.output + global_var.output_name + "\\PST\\" + global_var.nsf_name + "\\" + global_var.chk_folder[num, num + 1] + "\\";
                    string tempPath = Path.GetTempPath();
                    string user = Environment.UserName;
                    string programDataPath = "C:\\Program Files (x86)\\IBM\\Lotus\\Notes\\Data\\";
                    string localDataPath = "C:\\Users\\" + user + "\\AppData\\Local\\Lotus\\Notes\\Data\\";
                    NotesSession session = new NotesSession();
                    // The session must be initialised before GetDbDirectory or any database call
                    // below.
                    session.Initialize("");
                    NotesDbDirectory dbDirectory = null;
                    NotesDocument document = null;
                    NotesMIMEEntity mimeEntity = null;
                    NotesView view = null;
                    NotesDatabase database = null;
                    dbDirectory = session.GetDbDirectory("");
                    try
                    {
                        // The selected path is tried first; if opening it throws, the fallback
                        // name is the upper-cased base name plus "1.nsf", so "names" becomes
                        // "NAMES1.nsf", and a failure there is shown and the pair is skipped.
                        database = dbDirectory.OpenDatabase(global_var.chk_nsf_path, true);
                    }
                    catch
                    {
                        try
                        {
                            database = dbDirectory.OpenDatabase(global_var.nsf_name.ToUpper() + "1.nsf", true);
                        }
                        catch (Exception ex)
                        {
                            show_error(ex.Message);
                            num++;
                            continue;
                        }
                    }

                    bool hasInbox = false;
                    // Only the first ($Inbox) match matters; finding one marks the database as a
                    // mail file, and the whole conversion block below is skipped for it.
                    foreach (NotesView item in database.Views)
                    {
                        if (item.Name == "($Inbox)")
                        {
                            hasInbox = true;
                            break;
                        }
                    }

                    if (!hasInbox)
                    {
                        // The condition is true when the view name equals one of the ten listed
                        // names or is "VIMPeopleByLastName"; then "People" is looked up as
                        // "($People)", while any other name such as "Contacts" is looked up
                        // unchanged.
                        if (!(!(global_var.chk_folder[num, num + 1] == "CompanyList") && !(global_var.chk_folder[num, num + 1] == "People") && !(global_var.chk_folder[num, num + 1] == "ByCategory") && !(global_var.chk_folder[num, num + 1] == "PeopleGroupsByLang") && !(global_var.chk_folder[num, num + 1] == "PeopleGroupsCorpHier") && !(global_var.chk_folder[num, num + 1] == "PeopleGroupsFlat") && !(global_var.chk_folder[num, num + 1] == "PeopleGroupsHier") && !(global_var.chk_folder[num, num + 1] == "Users") && !(global_var.chk_folder[num, num + 1] == "VIMPeople") && !(global_var.chk_folder[num, num + 1] == "VIMPeopleAndGroups")) || global_var.chk_folder[num, num + 1] == "VIMPeopleByLastName")
                            view = database.GetView("($" + global_var.chk_folder[num, num + 1] + ")");
                        else
                            view = database.GetView(global_var.chk_folder[num, num + 1]);

                        // Counters are reset per view, so the 20-contact cap applies to each view
                        // separately.
                        global_var.mail_count = 0;
                        global_var.total_count = 0;
                        try
                        {
                            // If the view lookup returned null, reading EntryCount throws and
                            // total_count stays 0.
                            global_var.total_count = view.EntryCount;
                        }
                        catch
                        {
                        }

                        // Records the current view name in shared state before any documents are
                        // read.
                        global_var.nsf_folder_name = global_var.chk_folder[num, num + 1];
                        if (view != null)
                        {
                            document = view.GetFirstDocument();

                            // One PST per view, named after the database, so a second run over the
                            // same output folder targets the same path.
                            PersonalStorage storage = PersonalStorage.Create(path + global_var.nsf_name + ".pst", FileFormatVersion.Unicode);
                            try
                            {
                                // All contacts go into a single predefined folder created once per
                                // PST.
                                FolderInfo contactsFolder = storage.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);
                                while (document != null)
                                {
                                    try
                                    {
                                        // Stop ends only the current view; the outer loop then
                                        // sees the flag and exits before the next pair.
                                        if (global_var.stp)
                                        {
                                            break;
                                        }

                                        // Busy-waits while paused, pumping window messages so the
                                        // pause or stop controls can still be used; stop set
                                        // during a pause takes effect at the next document.
                                        while (global_var.pause)
                                        {
                                            Application.DoEvents();
                                        }

                                        // For either of these two licence values, the view ends
                                        // once 20 contacts have been added; failed documents do
                                        // not count toward the cap.
                                        if ((global_var.lic == "ZGVtbw" || global_var.lic == "Expired") && global_var.mail_count >= 20)
                                        {
                                            break;
                                        }

                                        // Each field takes the first value of the item; any
                                        // exception while reading items or building the contact
                                        // is shown by the catch, and that document is skipped
                                        // without being counted.
                                        string firstName = document.GetItemValue("FirstName")[0];
                                        string lastName = document.GetItemValue("LastName")[0];
                                        string middleInitial = document.GetItemValue("MiddleInitial")[0];
                                        string jobTitle = document.GetItemValue("JobTitle")[0];
                                        string companyName = document.GetItemValue("CompanyName")[0];
                                        string categories = document.GetItemValue("Categories")[0];
                                        string department = document.GetItemValue("Department")[0];
                                        string location = document.GetItemValue("Location")[0];
                                        string manager = document.GetItemValue("Manager")[0];
                                        string webSite = document.GetItemValue("WebSite")[0];
                                        string officeStreetAddress = document.GetItemValue("OfficeStreetAddress")[0];
                                        string officeCity = document.GetItemValue("OfficeCity")[0];
                                        string officeState = document.GetItemValue("OfficeState")[0];
                                        string officeZip = document.GetItemValue("OfficeZip")[0];
                                        string officeCountry = document.GetItemValue("OfficeCountry")[0];
                                        string officePhoneNumber = document.GetItemValue("OfficePhoneNumber")[0];
                                        string phoneNumber9 = document.GetItemValue("PhoneNumber_9")[0];
                                        string mailAddress = document.GetItemValue("MailAddress")[0];
                                        string miscPhone3 = document.GetItemValue("miscPhone3")[0];
                                        string officeFAXPhoneNumber = document.GetItemValue("OfficeFAXPhoneNumber")[0];
                                        string cellPhoneNumber = document.GetItemValue("CellPhoneNumber")[0];
                                        string phoneNumber6 = document.GetItemValue("PhoneNumber_6")[0];
                                        string streetAddress = document.GetItemValue("StreetAddress")[0];
                                        string city = document.GetItemValue("City")[0];
                                        string state = document.GetItemValue("State")[0];
                                        string zip = document.GetItemValue("Zip")[0];
                                        string country = document.GetItemValue("Country")[0];
                                        string phoneNumber = document.GetItemValue("PhoneNumber")[0];
                                        string phoneNumber10 = document.GetItemValue("PhoneNumber_10")[0];
                                        string miscPhone1 = document.GetItemValue("miscPhone1")[0];
                                        string homeFaxPhoneNumber = document.GetItemValue("HomeFaxPhoneNumber")[0];
                                        string persPager = document.GetItemValue("PersPager")[0];
                                        string phoneNumber8 = document.GetItemValue("PhoneNumber_8")[0];
                                        string miscPhone2 = document.GetItemValue("miscPhone2")[0];
                                        MapiContact contact = new MapiContact();
                                        // The name set is built from first name, middle initial
                                        // and last name in that order.
                                        contact.NameInfo = new MapiContactNamePropertySet(firstName, middleInitial, lastName);
                                        contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(companyName, jobTitle);
                                        contact.PersonalInfo.PersonalHomePage = webSite;

                                        // The filled parts are joined with ", ", so "1 Main St",
                                        // "Springfield", "IL", "62701" and "USA" give
                                        // "1 Main St, Springfield, IL, 62701, USA".
                                        contact.PhysicalAddresses.WorkAddress.Address = string.Join(", ", new[] { officeStreetAddress, officeCity, officeState, officeZip, officeCountry }.Where(part => !string.IsNullOrEmpty(part)));
                                        try
                                        {
                                            // If building the address throws, a single-space
                                            // address is stored instead, so the contact is still
                                            // written.
                                            contact.ElectronicAddresses.Email1 = new MapiContactElectronicAddress(firstName + " " + lastName, "SMTP", mailAddress);
                                        }
                                        catch
                                        {
                                            contact.ElectronicAddresses.Email1 = new MapiContactElectronicAddress(firstName + " " + lastName, "SMTP", " ");
                                        }

                                        try
                                        {
                                            // If building the telephone set throws, "Not
                                            // Available" is stored instead, and the business and
                                            // mobile numbers below still overwrite it.
                                            contact.Telephones = new MapiContactTelephonePropertySet(phoneNumber);
                                        }
                                        catch
                                        {
                                            contact.Telephones = new MapiContactTelephonePropertySet("Not Available");
                                        }

                                        contact.PersonalInfo.PersonalHomePage = webSite;
                                        contact.Telephones.BusinessTelephoneNumber = officePhoneNumber;
                                        contact.Telephones.MobileTelephoneNumber = cellPhoneNumber;
                                        // mail_count is incremented only after the contact has
                                        // been added.
                                        contactsFolder.AddMapiMessageItem(contact);
                                        global_var.mail_count++;
                                    }
                                    catch (Exception ex)
                                    {
                                        show_error(ex.Message);
                                    }

                                    // The next document is fetched outside the try, so a document
                                    // that failed still advances the loop instead of repeating.
                                    document = view.GetNextDocument(document);
                                }
                            }
                            finally
                            {
                                // The finally block releases the PST even when the loop ends
                                // through stop, the licence cap or an exception.
                                if (storage != null)
                                {
                                    storage.Dispose();
                                }
                            }
                        }
                    }

                    num++;
                }

                // This message also appears after a run ended early by stop, since breaking out of
                // the loop still reaches this line.
                MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Counters and the close flag are reset only on this path; a run that was skipped
                // at the start leaves them unchanged.
                global_var.mail_count = 0;
                global_var.frmclose = false;
            }
        }
    }
}

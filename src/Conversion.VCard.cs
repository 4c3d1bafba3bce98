/*
 * Exports the selected address-book views of Lotus Notes databases as vCard files, one file per
 * contact, with all input and progress kept in shared fields of global_var. vcard_convert walks each
 * selected database and view pair and opens the database through a late-bound Notes COM session.
 * It skips any database that has an inbox view, then resolves the view and copies each document's
 * contact items into an Aspose MapiContact, which it saves as a .vcf file. The stp, pause and lic
 * flags are checked before each document, so stop, pause and the trial limit act per contact.
 * mail_count and total_count are reset for every view.
 */
using System;
using Aspose.Email;
using Aspose.Email.Outlook;
using Aspose.Email.Outlook.Pst;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Security;
using Domino;

namespace NSF_Export
{
    partial class Conversion
    {
      


        /// <summary>
        /// Runs the whole export on the calling thread and returns only after every selected pair
        /// is done or a stop is seen. Pausing relies on Application.DoEvents, so it works only when
        /// this runs on the UI thread.
        /// </summary>
        public static void vcard_convert()
        {
            Aspose.Email.License lis = new Aspose.Email.License();
            // The license file is named by a relative path, so it is looked up from the process's
            // current directory.
            lis.SetLicense("Aspose.Email.lic");

            

            // If stop is already set on entry, nothing is exported and no completion message is
            // shown.
            if (!global_var.stp)
            {
                // For each index j, chk_folder[j, j] holds the database path and chk_folder[j, j +
                // 1] holds the view name, so each row stores one pair along its diagonal.
                for (int j = 0; j < global_var.pos; j++)
                {
                    if (global_var.stp)
                    {
                        break;
                    }

                    string fpath = "";

                    global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[j, j]);

                    global_var.chk_nsf_path = global_var.chk_folder[j, j];

                   

                    string temp = Path.GetTempPath();
                    string userName = Environment.UserName;

                    string ibm_path = "C:\\Program Files (x86)\\IBM\\Lotus\\Notes\\Data\\";

                    string ibm_path1 = "C:\\Users\\" + userName + "\\AppData\\Local\\Lotus\\Notes\\Data\\";
                    // A new Notes session is created for every selected
                    // pair and initialised before any database is opened.
                    dynamic vSession = new NotesSession();
                    vSession.Initialize("");

                    NotesDbDirectory db_dir = null;
                    NotesDocument ndoc = null;
                    NotesMIMEEntity nEntity = null;
                    NotesView vw = null;

                    NotesDatabase db = null;

                    db_dir = vSession.GetDbDirectory("");

                    try
                    {

                        // If opening by the selected path throws, the fallback tries the
                        // upper-cased base name plus "1.nsf", so "names" becomes "NAMES1.nsf";
                        // if that fails too, the error is shown and the pair is skipped.
                        db = db_dir.OpenDatabase(global_var.chk_nsf_path, true);
                    }
                    catch
                    {
                        try
                        {
                            db = db_dir.OpenDatabase(global_var.nsf_name.ToUpper() + "1.nsf", true);
                        }
                        catch (Exception ex)
                        {
                            show_error(ex.Message);
                            continue;
                        }
                    }

                    bool isMailDatabase = false;

                    // A database that has a view named "($Inbox)" is treated as a mail file and
                    // skipped before any output folder is created for it.
                    foreach (NotesView view in db.Views)
                    {

                        if (view.Name == "($Inbox)")
                        {

                            isMailDatabase = true;
                            break;

                        }

                    }

                    if (isMailDatabase)
                    {
                        continue;
                    }


                    DirectoryInfo di1;
                    // The output folder is built as output + output_name + \VCF\<database
                    // name>\<view name>. CreateDirectory leaves an existing folder in place, so a
                    // repeated run writes into the same folder.
                    di1 = Directory.CreateDirectory(global_var.output + global_var.output_name + "\\VCF" + "\\" + global_var.nsf_name + "\\" + global_var.chk_folder[j, j + 1]);

                    fpath = global_var.output + global_var.output_name + "\\VCF" + "\\" + global_var.nsf_name + "\\" + global_var.chk_folder[j, j + 1] + "\\";


                    // When this condition holds, the view is looked up in its hidden form, so
                    // "People" is opened as "($People)". Any other name is opened as it stands.
                    if (global_var.chk_folder[j, j + 1] == "CompanyList" || global_var.chk_folder[j, j + 1] == "People" || global_var.chk_folder[j, j + 1] == "ByCategory" || global_var.chk_folder[j, j + 1] == "PeopleGroupsByLang" || global_var.chk_folder[j, j + 1] == "PeopleGroupsCorpHier" || global_var.chk_folder[j, j + 1] == "PeopleGroupsFlat" || global_var.chk_folder[j, j + 1] == "PeopleGroupsHier" || global_var.chk_folder[j, j + 1] == "Users" || global_var.chk_folder[j, j + 1] == "VIMPeople" || global_var.chk_folder[j, j + 1] == "VIMPeopleAndGroups" || global_var.chk_folder[j, j + 1] == "VIMPeopleByLastName")
                    {

                        vw = db.GetView("($" + global_var.chk_folder[j, j + 1] + ")");
                    }
                    else
                    {

                        vw = db.GetView(global_var.chk_folder[j, j + 1]);
                    }

                    global_var.mail_count = 0;
                    global_var.total_count = 0;
                    // If the entry count can't be read, for example because no view was found and
                    // vw is null, the exception is swallowed and total_count stays 0.
                    try
                    {
                        global_var.total_count = vw.EntryCount;

                    }
                    catch
                    {

                    }


                    // Stores the current view name in shared state next to the counters, which
                    // were reset for this view.
                    global_var.nsf_folder_name = global_var.chk_folder[j, j + 1];

                    if (vw != null)
                    {
                        // Documents are visited in view order through GetFirstDocument and
                        // GetNextDocument. Each pass of the loop must move ndoc forward, or the
                        // loop would never end.
                        ndoc = vw.GetFirstDocument();

                        int k = 0;

                        while (ndoc != null)
                        {

                            try
                            {


                                if (global_var.stp)
                                {
                                    break;
                                }


                                if (!global_var.stp)
                                {
                                    // Spins until another handler clears the pause flag. DoEvents
                                    // keeps the form responsive so that the click which clears the
                                    // flag can be processed.
                                    while (global_var.pause == true)
                                    {
                                        Application.DoEvents();
                                    }

                                    // For these two license states the export stops after 20
                                    // contacts. Because mail_count is reset for each view, the
                                    // limit applies to each view and not to the whole run.
                                    if (global_var.lic == "ZGVtbw" || global_var.lic == "Expired")
                                    {
                                        if (global_var.mail_count >= 20)
                                        {
                                            break;
                                        }
                                    }
                                    global_var.Save_Flag = 0;


                                    // Only the first value of each item is used, so for a
                                    // multi-valued item such as Categories, only the first entry
                                    // is kept.
                                    string firstname = ndoc.GetItemValue("FirstName")[0];
                                    string middlename = ndoc.GetItemValue("MiddleInitial")[0];
                                    string lastname = ndoc.GetItemValue("LastName")[0];


                                    string JobTitle = ndoc.GetItemValue("JobTitle")[0];
                                    string Company = ndoc.GetItemValue("CompanyName")[0];
                                    string Categories = ndoc.GetItemValue("Categories")[0];
                                    string Department = ndoc.GetItemValue("Department")[0];
                                    string Location = ndoc.GetItemValue("Location")[0];
                                    string Manager = ndoc.GetItemValue("Manager")[0];
                                    string WebSite = ndoc.GetItemValue("WebSite")[0];
                                    string OfficeStreetAddress = ndoc.GetItemValue("OfficeStreetAddress")[0];
                                    string OfficeCity = ndoc.GetItemValue("OfficeCity")[0];
                                    string OfficeState = ndoc.GetItemValue("OfficeState")[0];
                                    string OfficeZip = ndoc.GetItemValue("OfficeZip")[0];
                                    string OfficeCountry = ndoc.GetItemValue("OfficeCountry")[0];
                                    string OfficePhoneNumber = ndoc.GetItemValue("OfficePhoneNumber")[0];
                                    string PhoneNumber_9 = ndoc.GetItemValue("PhoneNumber_9")[0];
                                    string MailAddress = ndoc.GetItemValue("MailAddress")[0];
                                    string miscPhone3 = ndoc.GetItemValue("miscPhone3")[0];
                                    string FaxPhoneNumber = ndoc.GetItemValue("OfficeFAXPhoneNumber")[0];
                                    string CellPhoneNumber = ndoc.GetItemValue("CellPhoneNumber")[0];
                                    string PhoneNumber_6 = ndoc.GetItemValue("PhoneNumber_6")[0];
                                    string StreetAddress = ndoc.GetItemValue("StreetAddress")[0];
                                    string City = ndoc.GetItemValue("City")[0];
                                    string State = ndoc.GetItemValue("State")[0];
                                    string Zip = ndoc.GetItemValue("Zip")[0];

                                    string Country = ndoc.GetItemValue("Country")[0];
                                    string PhoneNumber = ndoc.GetItemValue("PhoneNumber")[0];

                                    string PhoneNumber_10 = ndoc.GetItemValue("PhoneNumber_10")[0];
                                    string miscPhone1 = ndoc.GetItemValue("miscPhone1")[0];
                                    string HomeFaxPhoneNumber = ndoc.GetItemValue("HomeFaxPhoneNumber")[0];
                                    string PersPager = ndoc.GetItemValue("PersPager")[0];
                                    string PhoneNumber_8 = ndoc.GetItemValue("PhoneNumber_8")[0];
                                    string miscPhone2 = ndoc.GetItemValue("miscPhone2")[0];

                                    var contact = new MapiContact();

                                    try
                                    {
                                        // Double quotes, backslashes and forward slashes are
                                        // removed from the name parts, the same way the file name
                                        // is cleaned below. If building the name set throws, the
                                        // contact is still saved, just without name info.
                                        contact.NameInfo = new MapiContactNamePropertySet(firstname.Replace("\"", "").Replace("\\", "").Replace("/", ""), middlename.Replace("\"", "").Replace("\\", "").Replace("/", ""), lastname.Replace("\"", "").Replace("\\", "").Replace("/", ""));
                                    }
                                    catch
                                    {

                                    }

                                    // The document holds no gender, so none is stated.
                                    contact.PersonalInfo.Gender = MapiContactGender.Unspecified;
                                    contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(Company, JobTitle);
                                    // The filled office address parts are joined with ", ", so
                                    // "1 Main St", "Springfield", "IL", "62701" and "USA" become
                                    // "1 Main St, Springfield, IL, 62701, USA".
                                    contact.PhysicalAddresses.WorkAddress.Address = string.Join(", ", new[] { OfficeStreetAddress, OfficeCity, OfficeState, OfficeZip, OfficeCountry }.Where(part => !string.IsNullOrEmpty(part)));
                                    // The business, home and mobile telephone fields receive the
                                    // Notes office, home (PhoneNumber) and cell phone numbers.
                                    contact.Telephones.BusinessTelephoneNumber = OfficePhoneNumber;
                                    contact.Telephones.HomeTelephoneNumber = PhoneNumber;
                                    contact.Telephones.MobileTelephoneNumber = CellPhoneNumber;
                                    contact.ElectronicAddresses.Email1 = (MapiContactElectronicAddress)MailAddress;
                                    contact.ProfessionalInfo.CompanyName = Company;
                                    contact.PersonalInfo.PersonalHomePage = WebSite;


                                    // Naming example: if "John Smith.vcf" already exists, k starts
                                    // at 1. If "John Smith(1).vcf" also exists, k becomes 2 and
                                    // the contact is saved as "John Smith(2).vcf". Contacts with
                                    // the same name never overwrite each other.
                                    if (System.IO.File.Exists(fpath + firstname.Replace("\"", "").Replace("\\", "").Replace("/", "") + " " + lastname.Replace("\"", "").Replace("\\", "").Replace("/", "") + ".vcf"))
                                    {
                                        k = 1;
                                        while (System.IO.File.Exists(fpath + firstname.Replace("\"", "").Replace("\\", "").Replace("/", "") + " " + lastname.Replace("\"", "").Replace("\\", "").Replace("/", "") + "(" + k.ToString() + ")" + ".vcf"))
                                        {
                                            k++;
                                        }
                                        contact.Save(fpath + firstname.Replace("\"", "").Replace("\\", "").Replace("/", "") + " " + lastname.Replace("\"", "").Replace("\\", "").Replace("/", "") + "(" + k.ToString() + ")" + ".vcf", ContactSaveFormat.VCard);
                                    }
                                    else
                                    {

                                        contact.Save(fpath + firstname.Replace("\"", "").Replace("\\", "").Replace("/", "") + " " + lastname.Replace("\"", "").Replace("\\", "").Replace("/", "") + ".vcf", ContactSaveFormat.VCard);
                                    }


                                    // The count goes up only after a successful save, so a
                                    // document that fails does not count toward the trial limit.
                                    global_var.mail_count++;

                                    ndoc = vw.GetNextDocument(ndoc);
                                    k++;

                                }
                                else
                                {
                                    break;
                                }

                            }
                            catch (Exception ex)
                            {
                                // Any failure while reading or saving a document is shown and
                                // skips that contact but still moves to the next document, so
                                // one bad entry cannot stall the loop.
                                show_error(ex.Message);
                                ndoc = vw.GetNextDocument(ndoc);

                            }
                        }
                    }
                }

                // This message is also shown when the loop ended early because of a stop or the
                // trial limit.
                MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                global_var.mail_count = 0;

                // Clears frmclose once the run has finished, and mail_count was reset just before.
                global_var.frmclose = false;


            }
        }
    }
}

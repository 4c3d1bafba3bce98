/*
 * Exports the selected address-book views of Lotus Notes databases as CSV files, one file per
 * view, in the same walk as vcard_convert: each selected database and view pair is opened through a
 * Notes session, a database that has an inbox view is skipped, and the view name is resolved the
 * same way. Each file has a header row of the Notes item names and one row per contact with the
 * items vcard_convert reads. The stp, pause and lic flags are checked before each document, and
 * mail_count and total_count are reset for every view.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Domino;

namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// The contact items read by vcard_convert, in column order; the header row repeats them.
        /// </summary>
        private static string[] csv_items = { "FirstName", "MiddleInitial", "LastName", "JobTitle", "CompanyName", "Categories", "Department", "Location", "Manager", "WebSite", "OfficeStreetAddress", "OfficeCity", "OfficeState", "OfficeZip", "OfficeCountry", "OfficePhoneNumber", "PhoneNumber_9", "MailAddress", "miscPhone3", "OfficeFAXPhoneNumber", "CellPhoneNumber", "PhoneNumber_6", "StreetAddress", "City", "State", "Zip", "Country", "PhoneNumber", "PhoneNumber_10", "miscPhone1", "HomeFaxPhoneNumber", "PersPager", "PhoneNumber_8", "miscPhone2" };

        /// <summary>
        /// Writes output + output_name + \CSV\database\view.csv for each selected contact view. The rows are
        /// gathered per view and written once the view is done or stopped, so a stop still leaves
        /// the rows read so far.
        /// </summary>
        public static void csv_convert()
        {
            if (!global_var.stp)
            {
                for (int j = 0; j < global_var.pos; j++)
                {
                    if (global_var.stp)
                    {
                        break;
                    }

                    global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.chk_folder[j, j]);
                    global_var.chk_nsf_path = global_var.chk_folder[j, j];

                    NotesSession vSession = new NotesSession();
                    vSession.Initialize("");
                    NotesDbDirectory db_dir = vSession.GetDbDirectory("");
                    NotesDatabase db = null;
                    NotesView vw = null;

                    try
                    {
                        db = db_dir.OpenDatabase(global_var.chk_nsf_path, true);
                    }
                    catch
                    {
                        db = db_dir.OpenDatabase(global_var.nsf_name.ToUpper() + "1.nsf", true);
                    }

                    bool isMailDatabase = false;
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

                    Directory.CreateDirectory(global_var.output + global_var.output_name + "\\CSV" + "\\" + global_var.nsf_name);
                    string fpath = global_var.output + global_var.output_name + "\\CSV" + "\\" + global_var.nsf_name + "\\" + global_var.chk_folder[j, j + 1] + ".csv";

                    // The same view-name mapping as vcard_convert.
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
                    try
                    {
                        global_var.total_count = vw.EntryCount;
                    }
                    catch
                    {
                    }
                    global_var.nsf_folder_name = global_var.chk_folder[j, j + 1];

                    if (vw != null)
                    {
                        StringBuilder csv = new StringBuilder();
                        csv.AppendLine(string.Join(",", csv_items));

                        NotesDocument ndoc = vw.GetFirstDocument();
                        while (ndoc != null)
                        {
                            if (global_var.stp)
                            {
                                break;
                            }
                            while (global_var.pause == true)
                            {
                                Application.DoEvents();
                            }
                            // The same demo limit as vcard_convert: 20 contacts per view.
                            if (global_var.lic == "ZGVtbw" || global_var.lic == "Expired")
                            {
                                if (global_var.mail_count >= 20)
                                {
                                    break;
                                }
                            }

                            try
                            {
                                string[] row = new string[csv_items.Length];
                                for (int c = 0; c < csv_items.Length; c++)
                                {
                                    row[c] = csv_field(Convert.ToString((object)ndoc.GetItemValue(csv_items[c])[0]));
                                }
                                csv.AppendLine(string.Join(",", row));
                                global_var.mail_count++;
                            }
                            catch (Exception ex)
                            {
                                // A contact that can't be read is left out, as in vcard_convert.
                            }
                            ndoc = vw.GetNextDocument(ndoc);
                        }

                        File.WriteAllText(fpath, csv.ToString(), Encoding.UTF8);
                    }
                }

                MessageBox.Show(done_text() + Environment.NewLine + "Your Output files are saved in your selected location", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
                global_var.mail_count = 0;
                global_var.frmclose = false;
            }
        }

        /// <summary>
        /// Quotes a value that holds a comma, quote or line break, doubling its quotes, so
        /// Say "hi", Bob becomes "Say ""hi"", Bob".
        /// </summary>
        private static string csv_field(string value)
        {
            if (value.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + value.Replace("\"", "\"\"") + "\"";
            }
            return value;
        }
    }
}

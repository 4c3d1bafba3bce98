/*
 * Copies every document in the "My Contacts" view of a Lotus Notes database into the Contacts
 * folder of a new Unicode PST. The Notes session must be initialized before the database directory
 * is opened. Each document is mapped field by field to a MapiContact and added to the folder. The
 * PST is disposed once the view has been walked.
 */
using System.IO;
using System.Linq;
using Aspose.Email.Outlook.Pst;
using Domino;
using Aspose.Email;
using Aspose.Email.Outlook;
using iTextSharp.text.pdf;
using iTextSharp;
using NReco.PdfGenerator;
using iTextSharp.text;

namespace NSF_Export
{
    partial class Conversion
    {
        /// <summary>
        /// Method to convert the nsf file to pst
        /// </summary>
        public static void my_contacts_pst()
        {
            Aspose.Email.License lic = new Aspose.Email.License();
            // Licenses Aspose.Email before any PST work starts.
            lic.SetLicense("Aspose.Email.lic");

            NotesSession nSession = new NotesSession();
            
            nSession.Initialize("");

            NotesDbDirectory nDBDir = null;
            NotesDocument nDoc = null;
            nDBDir = nSession.GetDbDirectory("");
            // The database path comes from global_var.nsf_path.
            NotesDatabase nsfdb =  nDBDir.OpenDatabase(global_var.nsf_path, true);

            NotesView NView = nsfdb.GetView("My Contacts");
            nDoc = NView.GetFirstDocument();
            // The PST is created as Sample1.pst and is disposed when the using block ends.
            using (PersonalStorage pst = PersonalStorage.Create("Sample1.pst",FileFormatVersion.Unicode))
            {
                FolderInfo folder = pst.CreatePredefinedFolder("Contacts", StandardIpmFolder.Contacts);

                // GetNextDocument returns null after the last document, which ends the loop.
                while (nDoc != null)
                {
                    MapiContact contact = new MapiContact();
                    // GetItemValue returns an array, and only its first element is used for each
                    // field.
                    contact.NameInfo = new MapiContactNamePropertySet(nDoc.GetItemValue("FirstName")[0], nDoc.GetItemValue("MiddleInitial")[0], nDoc.GetItemValue("LastName")[0]);
                    contact.ProfessionalInfo = new MapiContactProfessionalPropertySet(nDoc.GetItemValue("CompanyName")[0], nDoc.GetItemValue("JobTitle")[0]);
                    contact.PersonalInfo.PersonalHomePage = nDoc.GetItemValue("WebSite")[0];
                    contact.PhysicalAddresses.WorkAddress.Address = string.Join(", ", new string[] { nDoc.GetItemValue("OfficeStreetAddress")[0], nDoc.GetItemValue("OfficeCity")[0], nDoc.GetItemValue("OfficeState")[0], nDoc.GetItemValue("OfficeZip")[0], nDoc.GetItemValue("OfficeCountry")[0] }.Where(part => !string.IsNullOrEmpty(part)));
                    contact.ElectronicAddresses.Email1 = new MapiContactElectronicAddress(nDoc.GetItemValue("FirstName")[0] + " " + nDoc.GetItemValue("LastName")[0], "SMTP", nDoc.GetItemValue("MailAddress")[0]);
                    contact.Telephones = new MapiContactTelephonePropertySet(nDoc.GetItemValue("PhoneNumber")[0]);

                    folder.AddMapiMessageItem(contact);
                    nDoc = NView.GetNextDocument(nDoc);
                }
            }
        }
    }
}

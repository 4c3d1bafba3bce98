/*
 * A stand-in for Aspose.Email's MapiContact and its property sets: the contact holds what the
 * callers set, Save writes it as a vCard 3.0 (RFC 2426) and FolderInfo.AddMapiMessageItem writes
 * the same vCard text to the stand-in PST container. Every property group exists from the start.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace Aspose.Email.Outlook
{
    public class MapiContact
    {
        public MapiContactNamePropertySet NameInfo { get; set; } = new MapiContactNamePropertySet(null, null, null);

        public MapiContactProfessionalPropertySet ProfessionalInfo { get; set; } = new MapiContactProfessionalPropertySet(null, null);

        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();

        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();

        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();

        public MapiContactTelephonePropertySet Telephones { get; set; } = new MapiContactTelephonePropertySet(null);

        /// <summary>
        /// The format argument is ignored: Save always writes vCard 3.0 text. Aspose's
        /// MapiContact.Save also writes an Outlook .msg for ContactSaveFormat.Msg, a member this
        /// stub's enum lacks.
        /// </summary>
        public void Save(string fileName, ContactSaveFormat format)
        {
            File.WriteAllText(fileName, ToItemText(), new UTF8Encoding(false));
        }

        internal string ToItemText()
        {
            MapiContactNamePropertySet name = NameInfo ?? new MapiContactNamePropertySet(null, null, null);
            string fullName = string.Join(" ", new[] { name.GivenName, name.MiddleName, name.Surname }.Where(part => !string.IsNullOrWhiteSpace(part)));
            StringBuilder text = new StringBuilder();
            StandInText.Line(text, "BEGIN", "VCARD");
            StandInText.Line(text, "VERSION", "3.0");
            StandInText.Line(text, "N", StandInText.Escape(name.Surname) + ";" + StandInText.Escape(name.GivenName) + ";" + StandInText.Escape(name.MiddleName) + ";;");
            StandInText.Line(text, "FN", StandInText.Escape(fullName));
            Optional(text, "ORG", ProfessionalInfo == null ? null : ProfessionalInfo.CompanyName);
            Optional(text, "TITLE", ProfessionalInfo == null ? null : ProfessionalInfo.Title);
            if (!string.IsNullOrEmpty(PhysicalAddresses.WorkAddress.Address))
                StandInText.Line(text, "ADR;TYPE=WORK", ";;" + StandInText.Escape(PhysicalAddresses.WorkAddress.Address) + ";;;;");
            if (Telephones != null)
            {
                Optional(text, "TEL;TYPE=WORK,VOICE", Telephones.BusinessTelephoneNumber);
                Optional(text, "TEL;TYPE=HOME,VOICE", Telephones.HomeTelephoneNumber);
                Optional(text, "TEL;TYPE=CELL,VOICE", Telephones.MobileTelephoneNumber);
                if (!new[] { Telephones.BusinessTelephoneNumber, Telephones.HomeTelephoneNumber, Telephones.MobileTelephoneNumber }.Contains(Telephones.PrimaryTelephoneNumber))
                    Optional(text, "TEL;TYPE=PREF,VOICE", Telephones.PrimaryTelephoneNumber);
            }
            if (ElectronicAddresses.Email1 != null)
                Optional(text, "EMAIL;TYPE=INTERNET", ElectronicAddresses.Email1.EmailAddress);
            Optional(text, "URL", PersonalInfo.PersonalHomePage);
            // vCard 3.0 has no gender; Outlook's vCards carry it as X-WAB-GENDER (1 female, 2 male).
            if (PersonalInfo.Gender != MapiContactGender.Unspecified)
                StandInText.Line(text, "X-WAB-GENDER", ((int)PersonalInfo.Gender).ToString());
            StandInText.Line(text, "END", "VCARD");
            return text.ToString();
        }

        private static void Optional(StringBuilder text, string name, string value)
        {
            if (!string.IsNullOrWhiteSpace(value))
                StandInText.Line(text, name, StandInText.Escape(value));
        }
    }

    public class MapiContactNamePropertySet
    {
        public MapiContactNamePropertySet(string givenName, string middleName, string surname)
        {
            GivenName = givenName;
            MiddleName = middleName;
            Surname = surname;
        }

        public string GivenName { get; set; }

        public string MiddleName { get; set; }

        public string Surname { get; set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public MapiContactProfessionalPropertySet(string companyName, string title)
        {
            CompanyName = companyName;
            Title = title;
        }

        public string CompanyName { get; set; }

        public string Title { get; set; }
    }

    public class MapiContactPersonalInfoPropertySet
    {
        public MapiContactGender Gender { get; set; }

        public string PersonalHomePage { get; set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; set; }
    }

    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; set; }
    }

    public class MapiContactElectronicAddress
    {
        public MapiContactElectronicAddress(string displayName, string addressType, string emailAddress)
        {
            DisplayName = displayName;
            AddressType = addressType;
            EmailAddress = emailAddress;
        }

        public string DisplayName { get; set; }

        public string AddressType { get; set; }

        public string EmailAddress { get; set; }

        public static explicit operator MapiContactElectronicAddress(string emailAddress)
        {
            return new MapiContactElectronicAddress(emailAddress, "SMTP", emailAddress);
        }
    }

    public class MapiContactTelephonePropertySet
    {
        public MapiContactTelephonePropertySet(string primaryTelephoneNumber)
        {
            PrimaryTelephoneNumber = primaryTelephoneNumber;
        }

        public string PrimaryTelephoneNumber { get; set; }

        public string BusinessTelephoneNumber { get; set; }

        public string HomeTelephoneNumber { get; set; }

        public string MobileTelephoneNumber { get; set; }
    }

    // PidTagGender.
    public enum MapiContactGender
    {
        Unspecified = 0,
        Male = 2
    }

    public enum ContactSaveFormat
    {
        VCard
    }
}

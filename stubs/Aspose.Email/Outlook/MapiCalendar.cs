/*
 * A stand-in for Aspose.Email's MapiCalendar: an appointment that FolderInfo.AddMapiMessageItem
 * writes to the stand-in PST container as iCalendar text with one VEVENT.
 */
using System;

namespace Aspose.Email.Outlook
{
    public class MapiCalendar
    {
        private readonly string location, subject, body;
        private readonly DateTime startDate, endDate;

        public MapiCalendar(string location, string subject, string body, DateTime startDate, DateTime endDate)
        {
            this.location = location;
            this.subject = subject;
            this.body = body;
            this.startDate = startDate;
            this.endDate = endDate;
        }

        internal string ToItemText()
        {
            return StandInText.Event(location, subject, body, startDate, endDate, null, null);
        }
    }
}

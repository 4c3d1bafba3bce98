/*
 * A stand-in for Aspose.Email's Appointment: Save writes an iCalendar file (RFC 5545) with one
 * VEVENT of what was given; the text is the stand-in's own (no iCalendar package is served).
 */
using System;
using System.IO;
using System.Text;

namespace Aspose.Email.Mail
{
    public class Appointment
    {
        private readonly string location, summary, description, organizer, attendees;
        private readonly DateTime startDate, endDate;

        public Appointment(string location, string summary, string description, DateTime startDate, DateTime endDate, string organizer, string attendees)
        {
            this.location = location;
            this.summary = summary;
            this.description = description;
            this.startDate = startDate;
            this.endDate = endDate;
            this.organizer = organizer;
            this.attendees = attendees;
        }

        public void Save(string path, AppointmentSaveFormat format)
        {
            File.WriteAllText(path, StandInText.Event(location, summary, description, startDate, endDate, organizer, attendees), new UTF8Encoding(false));
        }
    }

    public enum AppointmentSaveFormat
    {
        Ics
    }
}

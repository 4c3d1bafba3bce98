/*
 * Text helpers of the Aspose.Email stand-in (not part of Aspose's API): the iCalendar (RFC 5545)
 * and vCard 3.0 (RFC 2426) text that Appointment, MapiCalendar, MapiTask and MapiContact write,
 * with values escaped and lines folded at 75 octets, CRLF line ends.
 */
using System;
using System.Globalization;
using System.Text;

namespace Aspose.Email
{
    internal static class StandInText
    {
        // Escapes TEXT values: backslash, semicolon, comma and line breaks.
        internal static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,")
                .Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        // Appends "name:value" folded so that no line exceeds 75 octets of UTF-8.
        internal static void Line(StringBuilder text, string name, string value)
        {
            string line = name + ":" + value;
            int octets = 0;
            for (int i = 0; i < line.Length; )
            {
                int count = char.IsHighSurrogate(line[i]) && i + 1 < line.Length ? 2 : 1;
                int size = Encoding.UTF8.GetByteCount(line.ToCharArray(i, count));
                if (octets + size > 75)
                {
                    text.Append("\r\n ");
                    octets = 1;
                }
                text.Append(line, i, count);
                octets += size;
                i += count;
            }
            text.Append("\r\n");
        }

        internal static string UtcStamp(DateTime time)
        {
            return time.ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'", CultureInfo.InvariantCulture);
        }

        // One calendar with one VEVENT; organizer and attendee are mail addresses or null.
        internal static string Event(string location, string summary, string description, DateTime start, DateTime end, string organizer, string attendee)
        {
            StringBuilder text = new StringBuilder();
            Line(text, "BEGIN", "VCALENDAR");
            Line(text, "VERSION", "2.0");
            Line(text, "PRODID", "-//NSF Export//Aspose.Email stand-in//EN");
            Line(text, "BEGIN", "VEVENT");
            Line(text, "UID", Guid.NewGuid().ToString());
            Line(text, "DTSTAMP", UtcStamp(DateTime.Now));
            Line(text, "DTSTART", UtcStamp(start));
            Line(text, "DTEND", UtcStamp(end));
            Line(text, "SUMMARY", Escape(summary));
            if (!string.IsNullOrEmpty(location))
                Line(text, "LOCATION", Escape(location));
            if (!string.IsNullOrEmpty(description))
                Line(text, "DESCRIPTION", Escape(description));
            if (!string.IsNullOrEmpty(organizer))
                Line(text, "ORGANIZER", "mailto:" + organizer);
            if (!string.IsNullOrEmpty(attendee))
                Line(text, "ATTENDEE", "mailto:" + attendee);
            Line(text, "END", "VEVENT");
            Line(text, "END", "VCALENDAR");
            return text.ToString();
        }
    }
}

/*
 * A stand-in for Aspose.Email's MapiTask: Save writes an Outlook task .msg (a MsgKit Email whose
 * message class is set to IPM.Task, with the task's named properties; not the categories: MsgKit
 * writes the string-named Keywords property without its name), and
 * FolderInfo.AddMapiMessageItem writes it to the stand-in PST container as an iCalendar VTODO.
 * The enum values are the MAPI values of the matching task properties.
 */
using System;
using System.Reflection;
using System.Text;
using Aspose.Email.Outlook.Pst;

namespace Aspose.Email.Outlook
{
    public class MapiTask
    {
        private readonly string subject, body;
        private readonly DateTime startDate, dueDate;

        public MapiTask(string subject, string body, DateTime startDate, DateTime dueDate)
        {
            this.subject = subject;
            this.body = body;
            this.startDate = startDate;
            this.dueDate = dueDate;
        }

        public MapiTaskHistory History { get; set; }

        public DateTime LastUpdate { get; set; }

        public MapiTaskUsers Users { get; } = new MapiTaskUsers();

        public string[] Categories { get; set; }

        public MapiSensitivity Sensitivity { get; set; }

        public MapiTaskStatus Status { get; set; }

        // Minutes.
        public int EstimatedEffort { get; set; }

        public void Save(string fileName, TaskSaveFormat format)
        {
            using (MsgKit.Email task = new MsgKit.Email(new MsgKit.Sender(Users.Owner ?? "", Users.Owner ?? ""), subject ?? "", false, false, false))
            {
                // MsgKit has no task class; its Email writes the message class held in this field.
                typeof(MsgKit.Message).GetField("Class", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(task, MsgKit.Enums.MessageClass.IPM_Task);
                task.BodyText = body;
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskStartDate, startDate.ToUniversalTime());
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskDueDate, dueDate.ToUniversalTime());
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskStatus, (int)Status);
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskComplete, Status == MapiTaskStatus.Complete);
                // Percent complete comes only from Status here: 1.0 for Complete and 0.0
                // otherwise. Aspose's MapiTask has its own PercentComplete property, which this
                // stub lacks.
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidPercentComplete, Status == MapiTaskStatus.Complete ? 1.0 : 0.0);
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskHistory, (int)History);
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskLastUpdate, LastUpdate.ToUniversalTime());
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskOwner, Users.Owner ?? "");
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskAssigner, Users.LastAssigner ?? "");
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskLastDelegate, Users.LastDelegate ?? "");
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskOwnership, (int)Users.Ownership);
                task.AddProperty(MsgKit.NamedPropertyTags.PidLidTaskEstimatedEffort, EstimatedEffort);
                task.AddProperty(MsgKit.PropertyTags.PR_SENSITIVITY, (int)Sensitivity, MsgKit.Enums.PropertyFlags.PROPATTR_READABLE | MsgKit.Enums.PropertyFlags.PROPATTR_WRITABLE);
                task.Save(fileName);
            }
        }

        internal string ToItemText()
        {
            StringBuilder text = new StringBuilder();
            StandInText.Line(text, "BEGIN", "VCALENDAR");
            StandInText.Line(text, "VERSION", "2.0");
            StandInText.Line(text, "PRODID", "-//NSF Export//Aspose.Email stand-in//EN");
            StandInText.Line(text, "BEGIN", "VTODO");
            StandInText.Line(text, "UID", Guid.NewGuid().ToString());
            StandInText.Line(text, "DTSTAMP", StandInText.UtcStamp(DateTime.Now));
            StandInText.Line(text, "SUMMARY", StandInText.Escape(subject));
            if (!string.IsNullOrEmpty(body))
                StandInText.Line(text, "DESCRIPTION", StandInText.Escape(body));
            StandInText.Line(text, "DTSTART", StandInText.UtcStamp(startDate));
            StandInText.Line(text, "DUE", StandInText.UtcStamp(dueDate));
            StandInText.Line(text, "STATUS", Status == MapiTaskStatus.Complete ? "COMPLETED" : "NEEDS-ACTION");
            if (Sensitivity == MapiSensitivity.Personal)
                StandInText.Line(text, "CLASS", "PRIVATE");
            if (Categories != null)
                StandInText.Line(text, "CATEGORIES", string.Join(",", Array.ConvertAll(Categories, StandInText.Escape)));
            if (LastUpdate != default(DateTime))
                StandInText.Line(text, "LAST-MODIFIED", StandInText.UtcStamp(LastUpdate));
            if (!string.IsNullOrEmpty(Users.Owner))
                StandInText.Line(text, "X-NSF-EXPORT-OWNER", StandInText.Escape(Users.Owner));
            StandInText.Line(text, "END", "VTODO");
            StandInText.Line(text, "END", "VCALENDAR");
            return text.ToString();
        }
    }

    public class MapiTaskUsers
    {
        public string Owner { get; set; }

        public string LastAssigner { get; set; }

        public string LastDelegate { get; set; }

        public MapiTaskOwnership Ownership { get; set; }
    }

    // PidLidTaskHistory.
    public enum MapiTaskHistory
    {
        NoChange = 0,
        Assigned = 5
    }

    // PidLidTaskOwnership: 1 is the assigner's copy; the callers name it both ways.
    public enum MapiTaskOwnership
    {
        NotAssigned = 0,
        AssignersCopy = 1,
        Assigner = 1
    }

    // PidLidTaskStatus.
    public enum MapiTaskStatus
    {
        NotStarted = 0,
        InProgress = 1,
        Complete = 2
    }

    public enum TaskSaveFormat
    {
        Msg
    }
}

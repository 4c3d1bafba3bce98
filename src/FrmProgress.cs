/*
 * The progress window that Eml_saving opens modally once the export choices are in global_var. On
 * load it clears the stop, failure and pause flags, notes the start time and runs the routine of Conversion
 * that the chosen format names on a BackgroundWorker; the routine ends in its own message box. A
 * timer shows the database, folder and item counts that the routines keep in global_var, and the
 * time since the start. Stop sets global_var.stp and Pause toggles global_var.pause; the routines
 * check both between items. The window closes itself when the routine returns. The controls are
 * built in code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NSF_Export
{
    public partial class FrmProgress : Form
    {
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblDatabase;
        private Label lblFolder;
        private Label lblCount;
        private Label lblTime;
        private Button btnPause;
        private Button btnStop;
        private Timer timer1;
        private BackgroundWorker backgroundWorker1;

        public FrmProgress()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.lblDatabase = new Label();
            this.lblFolder = new Label();
            this.lblCount = new Label();
            this.lblTime = new Label();
            this.btnPause = new Button();
            this.btnStop = new Button();
            this.timer1 = new Timer();
            this.backgroundWorker1 = new BackgroundWorker();
            this.SuspendLayout();
            Label[] names = { label1, label2, label3, label4 };
            Label[] values = { lblDatabase, lblFolder, lblCount, lblTime };
            string[] texts = { "Database :", "Folder :", "Items :", "Elapsed time :" };
            for (int i = 0; i < names.Length; i++)
            {
                names[i].AutoSize = true;
                names[i].Location = new Point(12, 15 + i * 26);
                names[i].Text = texts[i];
                values[i].AutoEllipsis = true;
                values[i].Location = new Point(110, 15 + i * 26);
                values[i].Size = new Size(300, 20);
                this.Controls.Add(names[i]);
                this.Controls.Add(values[i]);
            }
            this.btnPause.Location = new Point(254, 125);
            this.btnPause.Size = new Size(75, 25);
            this.btnPause.Text = "Pause";
            this.btnPause.Click += new EventHandler(this.btnPause_Click);
            this.btnStop.Location = new Point(335, 125);
            this.btnStop.Size = new Size(75, 25);
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            this.timer1.Interval = 500;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.ClientSize = new Size(422, 162);
            this.Controls.Add(this.btnPause);
            this.Controls.Add(this.btnStop);
            // No close box: the window closes only when the routine has returned.
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "NSF Export - Converting";
            this.Load += new EventHandler(this.FrmProgress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FrmProgress_Load(object sender, EventArgs e)
        {
            global_var.stp = false;
            global_var.failed = false;
            global_var.pause = false;
            global_var.srt_time = DateTime.Now;
            timer1_Tick(null, null);
            timer1.Start();
            backgroundWorker1.RunWorkerAsync();
        }

        /// <summary>
        /// Mail formats are named by convert_format; the contact and calendar branches of
        /// Eml_saving clear it and name theirs in convert_format2. The PST and PDF mail exports
        /// first run the matching ToDo routine.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!string.IsNullOrEmpty(global_var.convert_format))
            {
                if (global_var.convert_format == "PST")
                {
                    Conversion.todo_pst();
                    Conversion.pst_convert();
                }
                else if (global_var.convert_format == "SEPARATE_PST")
                {
                    Conversion.todo_pst();
                    Conversion.separate_pst();
                }
                else if (global_var.convert_format == "PDF")
                {
                    Conversion.todo_pdf();
                    Conversion.pdf_convert();
                }
                else if (global_var.convert_format == "MSG" || global_var.convert_format == "EML")
                {
                    Conversion.msg_eml();
                }
                else if (global_var.convert_format == "MBOX")
                {
                    Conversion.mbox_convert();
                }
            }
            else if (global_var.convert_format2 == "PSTNAMES")
            {
                Conversion.names_convert();
            }
            else if (global_var.convert_format2 == "VCF")
            {
                Conversion.vcard_convert();
            }
            else if (global_var.convert_format2 == "CSV")
            {
                Conversion.csv_convert();
            }
            else if (global_var.convert_format2 == "ICS")
            {
                Conversion.calendar_convert();
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            timer1.Stop();
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Close();
            // Eml_saving only hid itself before opening this window. Under Mono a modal dialog
            // that was hidden returns but leaves the main window disabled; closing it re-enables
            // the main window.
            Form eml = Application.OpenForms["Eml_saving"];
            if (eml != null)
            {
                eml.Close();
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            lblDatabase.Text = global_var.nsf_name;
            lblFolder.Text = global_var.nsf_folder_name;
            lblCount.Text = global_var.mail_count + " of " + global_var.total_count;
            lblTime.Text = (DateTime.Now - global_var.srt_time).ToString(@"hh\:mm\:ss");
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            global_var.pause = !global_var.pause;
            btnPause.Text = global_var.pause ? "Resume" : "Pause";
        }

        /// <summary>
        /// Also clears pause, because a paused routine waits in its pause loop and would not see
        /// the stop flag until it is resumed.
        /// </summary>
        private void btnStop_Click(object sender, EventArgs e)
        {
            global_var.stp = true;
            global_var.pause = false;
            btnPause.Enabled = false;
            btnStop.Enabled = false;
        }
    }

    /// <summary>
    /// The routines run on the worker thread above and end in MessageBox.Show; by its name in this
    /// namespace this class takes those calls and shows each box on the UI thread, as a worker
    /// thread that draws text while the UI thread draws corrupts Mono's text drawing (libgdiplus)
    /// and ends the program.
    /// </summary>
    static class MessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, "", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            if (main != null && main.InvokeRequired)
                return (DialogResult)main.Invoke((Func<DialogResult>)(() => Show(text, caption, buttons, icon)));
            return System.Windows.Forms.MessageBox.Show(text, caption, buttons, icon);
        }
    }
}

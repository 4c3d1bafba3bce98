/*
 * The small window shown while database files are loaded into the main tree. mainForm shows it
 * modelessly, writes the file and folder being added into label3 and label2 as it goes, and closes
 * it when every chosen file is done. The controls are built in code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NSF_Export
{
    public partial class Frm_file_adding : Form
    {
        private Label label1;
        internal Label label2;
        internal Label label3;

        public Frm_file_adding()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 12);
            this.label1.Text = "Please wait, adding files...";
            this.label3.AutoEllipsis = true;
            this.label3.Location = new Point(12, 40);
            this.label3.Size = new Size(376, 20);
            this.label2.AutoEllipsis = true;
            this.label2.Location = new Point(12, 64);
            this.label2.Size = new Size(376, 20);
            this.ClientSize = new Size(400, 96);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "NSF Export";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

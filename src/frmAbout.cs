/*
 * The About box opened modally from the main window: the program's name and its assembly
 * version, and an OK button that closes it. The controls are built in code.
 */
using System.Drawing;
using System.Windows.Forms;

namespace NSF_Export
{
    public partial class frmAbout : Form
    {
        private Label label1;
        private Label label2;
        private Button button1;

        public frmAbout()
        {
            InitializeComponent();
            label2.Text = "Version " + typeof(frmAbout).Assembly.GetName().Version.ToString();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            this.label1.Location = new Point(20, 20);
            this.label1.Text = "NSF Export";
            this.label2.AutoSize = true;
            this.label2.Location = new Point(22, 56);
            // OK is both the accept and the cancel button, so Enter and Esc close the box too.
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(197, 90);
            this.button1.Size = new Size(75, 25);
            this.button1.Text = "OK";
            this.AcceptButton = this.button1;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(284, 127);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About NSF Export";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

/*
 * The activation dialog opened modally from the main window: a key box and an Activate button.
 * No activation service exists here, so every key is refused and the stored licence value is left
 * as it is; an empty box only asks for a key. The controls are built in code.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NSF_Export
{
    public partial class frmActivate : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;

        public frmActivate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 15);
            this.label1.Text = "Activation key :";
            this.textBox1.Location = new Point(12, 38);
            this.textBox1.Size = new Size(330, 20);
            this.button1.Location = new Point(267, 70);
            this.button1.Size = new Size(75, 25);
            this.button1.Text = "Activate";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(354, 107);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "NSF Export - Activation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Nothing is written to the registry and global_var.lic is not touched, so the demo limit
        /// stays in force whatever key is typed.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (textBox1.Text.Trim() == "")
            {
                MessageBox.Show("Please enter activation key...", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("Invalid activation key." + Environment.NewLine + "The key could not be verified, the software stays in demo mode.", "NSF Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}

/*
 * Runs the export options dialog. The user picks a mode with three radio buttons (mail folders,
 * contacts, calendars), then one output format in that mode, a file-naming pattern and any PDF or
 * PST sub-options. The click handlers keep the format check boxes mutually exclusive and show only
 * the panels that fit the chosen format. The Convert handler checks the path and the choices and
 * writes them as code strings into global_var fields. It then creates a timestamped output folder
 * with a per-format subfolder, hides this form and shows FrmProgress modally. The combo item texts
 * added on load must match the strings compared in Convert, because each naming code is chosen by
 * exact text.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
namespace NSF_Export
{
    public partial class Eml_saving : Form
    {
        public Eml_saving()
        {
            InitializeComponent();
        }
        private void pdfChk_CheckedChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Makes PST the only ticked mail format. MouseClick arrives after the box has already
        /// toggled, so forcing Checked true stops a second click from clearing it. Only panel5
        /// stays visible (separate PST file and split size), and the naming combo is hidden because
        /// Convert maps no naming code for PST.
        /// </summary>
        private void pstChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstChk.Checked = true;
            pdfChk.Checked = false;
            msgChk.Checked = false;
            emlChk.Checked = false;
            mboxChk.Checked = false;
            if (pstChk.Checked == true)
            {
                panel4.Visible = false;
                panel3.Visible = false;
                panel5.Visible = true;
                comboBox1.Visible = false;
            }
            else
            {
                panel4.Visible = true;
                panel3.Visible = true;
                comboBox1.Visible = true;
                panel5.Visible = true;
            }
        }
        /// <summary>
        /// Hides all three option panels until a format is clicked, and keeps the split controls
        /// disabled until checkBox6 is ticked.
        /// </summary>
        private void Eml_saving_Load(object sender, EventArgs e)
        {
            panel3.Visible = false;
            panel4.Visible = false;
            panel5.Visible = false;
        
            label10.Enabled = false;
            num_updwn.Enabled = false;
            mb_size.Enabled = false;
            // These texts are compared word for word in button5_Click to pick a naming code. If
            // one is changed here but not there, emails_format keeps the raw display text.
            comboBox1.Items.Add("Use Original File Name");
            comboBox1.Items.Add("Subject");
            comboBox1.Items.Add("Subject + Date(DD - MM - YYYY)");
            comboBox1.Items.Add("From + Subject + Date(YYYY - MM - DD)");
            comboBox1.Items.Add("Date(DD - MM - YYYY) + From + Subject");
            comboBox1.Items.Add("Date(YYYY - MM - DD) + From + Subject");
            comboBox1.Items.Add("Date(MM - DD - YYYY) + From + Subject");
            comboBox1.Items.Add("Date(YYYY - MM - DD) + Subject");
            // Starts the split range in MB units, which matches mb_size's default text "MB".
            // mb_size_SelectedIndexChanged swaps the range when GB is picked.
            num_updwn.Maximum = 1023;
            num_updwn.Minimum = 100;
            num_updwn.Value = 100;
        }
        /// <summary>
        /// Makes PDF the only ticked mail format. It shows panel4 (one PDF per email or all in one)
        /// and panel3 (attachment handling), hides the PST panel and turns the naming combo on.
        /// </summary>
        private void pdfChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstChk.Checked = false;
            pdfChk.Checked = true;
            msgChk.Checked = false;
            emlChk.Checked = false;
            mboxChk.Checked = false;
            if (pdfChk.Checked == true)
            {
                panel4.Visible = true;
                panel3.Visible = true;
                panel5.Visible = false;
                comboBox1.Visible = true;

                comboBox1.Enabled = true;
            }
            else
            {
                comboBox1.Enabled = false;
                comboBox1.Visible = false;
                panel5.Visible = true;
                panel3.Visible = false;
                panel4.Visible = false;
            }
        }
        /// <summary>
        /// MBOX leaves the naming combo visible but disabled, so Convert's naming check, which
        /// needs the combo enabled, lets an empty choice through. All option panels are hidden.
        /// </summary>
        private void mboxChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstChk.Checked = false;
            pdfChk.Checked = false;
            msgChk.Checked = false;
            emlChk.Checked = false;
            mboxChk.Checked = true;
            
            if (mboxChk.Checked == true)
            {
                comboBox1.Visible = true;
                comboBox1.Enabled = false;
                panel5.Visible = false;
                panel3.Visible = false;
                panel4.Visible = false;
            }
          
            else
            {
                panel5.Visible = true;
                panel3.Visible = true;
                panel4.Visible = true;
                comboBox1.Visible = false;
                comboBox1.Enabled = true;
            }
        }
        /// <summary>
        /// EML keeps the naming combo usable and hides every option panel. Convert then requires a
        /// naming choice and maps it to an EML/MSG code.
        /// </summary>
        private void emlChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstChk.Checked = false;
            pdfChk.Checked = false;
            msgChk.Checked = false;
            emlChk.Checked = true;
            mboxChk.Checked = false;
            if (emlChk.Checked == true)
            {
                comboBox1.Enabled = true;
                panel4.Visible = false;
                panel3.Visible = false;
                panel5.Visible = false;
                comboBox1.Visible = true;
            }
            else
            {
                panel3.Visible = true;
                panel5.Visible = true;
                comboBox1.Visible = false;
                comboBox1.Enabled = false;
                panel4.Visible = true;
            }
        }
        /// <summary>
        /// Same layout as EML: the naming combo is required and no option panels are shown.
        /// </summary>
        private void msgChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstChk.Checked = false;
            pdfChk.Checked = false;
            msgChk.Checked = true;
            emlChk.Checked = false;
            mboxChk.Checked = false;
            if (msgChk.Checked == true)
            {
                comboBox1.Visible = true;
                comboBox1.Enabled = true;
                panel5.Visible = false;
                panel3.Visible = false;
                panel4.Visible = false;
            }
            else
            {
                comboBox1.Visible = true;
                panel5.Visible = true;
                panel3.Visible = true;
                panel4.Visible = true;
                comboBox1.Enabled = false;
            }
        }
        /// <summary>
        /// Validates the form, fills global_var with the chosen mode, format, naming code and
        /// options, creates the output folders and opens the progress form. The checks stop at the
        /// first failure, so only one message is shown per click and nothing is created or stored
        /// when a check fails.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            if(textBox1.Text == "")
            {
                MessageBox.Show("Please select saving location...");
            }
            else if (comboBox1.Text == "" && radioButton1.Checked == true && comboBox1.Enabled == true && comboBox1.Visible == true)
            {
                MessageBox.Show("Please select input File naming options...");
            }
            else if((pstChk.Checked == false && radioButton1.Checked == true && mboxChk.Checked == false && msgChk.Checked == false && pdfChk.Checked == false && pdfChk.Checked == false && emlChk.Checked == false) || (radioButton2.Checked == true && pstchk2.Checked == false && vcfChk.Checked == false && Csvchk.Checked == false) || (radioButton3.Checked == true && IcsChk.Checked == false))
            {
                MessageBox.Show("select output format");
            }
            else
            {
                // global_var.nsf_path must already hold the source file path; only its name
                // without extension is kept.
                global_var.nsf_name = Path.GetFileNameWithoutExtension(global_var.nsf_path);
                // The leading backslash lets this append straight onto the chosen folder. For
                // example, a folder C:\Out gives C:\Out\ plus the fixed prefix, a space and
                // "dd-MM-yy HH-mm-ss-tt". The name has one-second resolution, so two runs started
                // in the same second share a folder.
                global_var.output_name = "\\BelvoTo " + DateTime.Now.ToString("dd-MM-yy HH-mm-ss-tt");
                global_var.output = textBox1.Text;
                // Only the first matching branch runs. Mail formats need radioButton1, contact
                // formats radioButton2 and ICS radioButton3. Directory.CreateDirectory creates
                // missing parents and succeeds if the folder already exists; an I/O or permission
                // error would propagate out of this handler.
                if (pstChk.Checked == true && radioButton1.Checked == true)
                {
                    global_var.convert_format = "PST";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PST");

                }
                else if (pdfChk.Checked == true && radioButton1.Checked == true)
                {
                    // Besides the output and PDF folders, PDF export also creates two working
                    // folders under the user's temp path.
                    String tempDir = Path.GetTempPath() + "BelvoTo-PDF";
                    global_var.convert_format = "PDF";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PDF");
                    DirectoryInfo tempdir = System.IO.Directory.CreateDirectory(tempDir);
                    System.IO.Directory.CreateDirectory(System.IO.Path.GetTempPath() + "\\PDF_Attachments");
                }
                else if (emlChk.Checked == true && radioButton1.Checked == true)
                {
                    global_var.convert_format = "EML";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\EML");
                }
                else if (msgChk.Checked == true && radioButton1.Checked == true)
                {
                    global_var.convert_format = "MSG";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\MSG");
                }
                else if (mboxChk.Checked == true && radioButton1.Checked == true)
                {
                    global_var.convert_format = "MBOX";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\MBOX");
                }
                else if (pstchk2.Checked && radioButton2.Checked)
                {
                    // Outlook contacts set only convert_format2 and create no output folder.
                    // Clearing convert_format makes the naming, PDF and PST blocks below skip this
                    // mode, as in the VCF, CSV and ICS branches.
                    global_var.convert_format2 = "PSTNAMES";
                    global_var.convert_format = "";
                }
                else if (vcfChk.Checked && radioButton2.Checked)
                {
                    global_var.convert_format2 = "VCF";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\VCF");
                    global_var.convert_format = "";
                }
                else if (Csvchk.Checked && radioButton2.Checked)
                {
                    global_var.convert_format2 = "CSV";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\CSV");
                    global_var.convert_format = "";
                }
                else if (IcsChk.Checked && radioButton3.Checked)
                {
                    global_var.convert_format2 = "ICS";
                    DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                    DirectoryInfo output_format_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\ICS");
                    global_var.convert_format = "";
                }
                // emails_format always starts as the combo text. It is replaced by a code only for
                // MSG, EML and PDF; for PST and MBOX it stays the displayed text, possibly empty.
                global_var.emails_format = comboBox1.Text;
                // MSG and EML share one code set. For example, "Date(YYYY - MM - DD) + Subject"
                // becomes "DATEy_SUB", and "From + Subject + Date(YYYY - MM - DD)" becomes
                // "FROM_SUB_DATEy".
                if (global_var.convert_format == "MSG" || global_var.convert_format == "EML")
                {
                    if (global_var.emails_format == "Use Original File Name")
                    {
                        global_var.emails_format = "ORIGINAL";
                    }
                    else if (global_var.emails_format == "Subject")
                    {
                        global_var.emails_format = "SUBJECT";
                    }
                    else if (global_var.emails_format == "Subject + Date(DD - MM - YYYY)")
                    {
                        global_var.emails_format = "SUBDATE";
                    }
                    else if (global_var.emails_format == "From + Subject + Date(YYYY - MM - DD)")
                    {
                        global_var.emails_format = "FROM_SUB_DATEy";
                    }
                    else if (global_var.emails_format == "Date(DD - MM - YYYY) + From + Subject")
                    {
                        global_var.emails_format = "DATE_SUB_FROM";
                    }
                    else if (global_var.emails_format == "Date(YYYY - MM - DD) + From + Subject")
                    {
                        global_var.emails_format = "DATEy_SUB_FROM";
                    }
                    else if (global_var.emails_format == "Date(MM - DD - YYYY) + From + Subject")
                    {
                        global_var.emails_format = "DATEm_SUB_FROM";
                    }
                    else if (global_var.emails_format == "Date(YYYY - MM - DD) + Subject")
                    {
                        global_var.emails_format = "DATEy_SUB";
                    }
                }
                else if (global_var.convert_format == "PST")
                {
                    if (checkBox6.Checked)
                    {
                        global_var.split_size = num_updwn.Value.ToString() + " " + mb_size.Text;
                    }
                    else
                    {
                        global_var.split_size = "";
                    }

                }
                // A separate if, not part of the chain above. PDF uses its own code set:
                // "Date(YYYY - MM - DD) + From + Subject" becomes "Dy_S_F" here but
                // "DATEy_SUB_FROM" for MSG/EML.
                if (global_var.convert_format == "PDF")
                {
                    if (global_var.emails_format == "Use Original File Name")
                    {
                        global_var.emails_format = "ORIGINAL";
                    }
                    else if (global_var.emails_format == "Subject")
                    {
                        global_var.emails_format = "SUBJECT";
                    }
                    else if (global_var.emails_format == "Subject + Date(DD - MM - YYYY)")
                    {
                        global_var.emails_format = "SUBDATE";
                    }
                    else if (global_var.emails_format == "From + Subject + Date(YYYY - MM - DD)")
                    {
                        global_var.emails_format = "F_S_Dy";
                    }
                    else if (global_var.emails_format == "Date(DD - MM - YYYY) + From + Subject")
                    {
                        global_var.emails_format = "D_F_S";
                    }
                    else if (global_var.emails_format == "Date(YYYY - MM - DD) + From + Subject")
                    {
                        global_var.emails_format = "Dy_S_F";
                    }
                    else if (global_var.emails_format == "Date(MM - DD - YYYY) + From + Subject")
                    {
                        global_var.emails_format = "D_S_F";
                    }
                    else if (global_var.emails_format == "Date(YYYY - MM - DD) + Subject")
                    {
                        global_var.emails_format = "Dy_S";
                    }

                    // radioButton12 (one PDF per email) gives ALL_OPTION, and radioButton13 (all
                    // emails in one PDF) gives NO_OPTION. The designer checks radioButton12 by
                    // default, so one of the two always applies.
                    if (radioButton12.Checked == true)
                    {
                        global_var.email_optn = "ALL_OPTION";
                    }
                    else if (radioButton13.Checked == true)
                    {
                        global_var.email_optn = "NO_OPTION";
                    }

                    // Both attachment choices create the same folder and differ only in email_att.
                    // With NO_OPTION the folder sits at the output root; otherwise it sits inside
                    // the PDF subfolder.
                    if (radioButton14.Checked == true)
                    {
                        global_var.email_att = "EMBED_ATT";
                        if (global_var.email_optn == "NO_OPTION")
                        {
                            DirectoryInfo Attachment_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\Attachments");
                        }
                        else
                        {
                            DirectoryInfo Attachment_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PDF\\Attachments");
                        }
                    }
                    else if (radioButton15.Checked == true)
                    {
                        global_var.email_att = "SAVE_ATT_FOLDER";
                        if (global_var.email_optn == "NO_OPTION")
                        {
                            DirectoryInfo Attachment_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\Attachments");
                        }
                        else
                        {
                            DirectoryInfo Attachment_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PDF\\Attachments");
                        }
                    }
                }
                else if (global_var.convert_format == "PST")
                {
                    if (checkBox3.Checked)
                    {
                        // The PST folder was already created in the format branch, so creating it
                        // again only returns the existing folder.
                        global_var.convert_format = "SEPARATE_PST";
                        DirectoryInfo output_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name);
                        DirectoryInfo Attachment_folder = System.IO.Directory.CreateDirectory(global_var.output + global_var.output_name + "\\PST");
                    }
                }
                // all_cnvrt is only ever set here, never cleared, so a value from an earlier run
                // in the same session stays.
                if (this.CnvrtAll.Checked)
                    global_var.all_cnvrt = "ALL_CONVERT";

                global_var.wait = false;
                // ShowDialog blocks until FrmProgress closes. This form is hidden, not closed,
                // while the progress form runs.
                this.Hide();
                FrmProgress f = new FrmProgress();
                f.ShowDialog();
            }
        }
        /// <summary>
        /// Cancelling the folder picker clears the path, so Convert asks for a location again.
        /// </summary>
        private void bFilebtn_Click(object sender, EventArgs e)
        {
            folderBrowserDialog1.Description = "NSF Export - Select Folder";
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBox1.Text = folderBrowserDialog1.SelectedPath;
            }
            else
            {
                textBox1.Text = "";
            }
        }
        private void Eml_saving_Activated(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The split controls follow checkBox6. This handler also runs when radioButton2 or
        /// radioButton3 clear the box, which disables them again.
        /// </summary>
        private void checkBox6_CheckedChanged(object sender, EventArgs e)
        {
            if(checkBox6.Checked == true)
            {
                label10.Enabled = true;
                num_updwn.Enabled = true;
                mb_size.Enabled = true;
            }
            else
            {
                label10.Enabled = false;
                num_updwn.Enabled = false;
                mb_size.Enabled = false;
            }
        }
        /// <summary>
        /// Switching units resets the range and the value: GB allows 1 to 55 and MB allows 100 to
        /// 1023. NumericUpDown clamps Value as each bound moves, and the final assignment puts it
        /// at the low end. For example, 500 MB switched to GB ends at 1.
        /// </summary>
        private void mb_size_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mb_size.Text == "GB")
            {
                num_updwn.Maximum = 55;
                num_updwn.Minimum = 1;
                num_updwn.Value = 1;
            }
            else if(mb_size.Text == "MB")
            {
                num_updwn.Maximum = 1023;
                num_updwn.Minimum = 100;
                num_updwn.Value = 100;
            }
        }
        private void pstChk_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Swallows key presses in the naming combo, so keyboard input cannot change the selection.
        /// </summary>
        private void comboBox1_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
        }
        /// <summary>
        /// Radio CheckedChanged fires both when the button becomes checked and when it is
        /// unchecked. Checked enables every mail-mode control; unchecked disables them.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1.Checked == true)
            {
                pstchk2.Enabled = false;
                vcfChk.Enabled = false;
                Csvchk.Enabled = false;
                label3.Enabled = false;
            }
            if (radioButton1.Checked == true)
            {
                label1.Enabled = true;
                pstChk.Enabled = true;
                pdfChk.Enabled = true;
                msgChk.Enabled = true;
                mboxChk.Enabled = true;
                emlChk.Enabled = true;
                comboBox1.Enabled = true;
                label2.Enabled = true;
                panel5.Enabled = true;
                panel4.Enabled = true;
                panel3.Enabled = true;
            }
            else
            {
                label1.Enabled = false;
                pstChk.Enabled = false;
                pdfChk.Enabled = false;
                msgChk.Enabled = false;
                mboxChk.Enabled = false;
                emlChk.Enabled = false;
                comboBox1.Enabled = false;
                label2.Enabled = false;
                panel5.Enabled = false;
                panel4.Enabled = false;
                panel3.Enabled = false;
            }
            // Contact choices are cleared on either transition, so a contact format never carries
            // over into mail mode or back.
            if (vcfChk.Checked != false || Csvchk.Checked != false || pstchk2.Checked != false)
            {
                vcfChk.Checked = false;
                Csvchk.Checked = false;
                pstchk2.Checked = false;
            }
        }
        /// <summary>
        /// Enables the contact boxes only when this mode is selected. Disabling them again is left
        /// to the radioButton1 and radioButton3 handlers.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton2.Checked == true)
            {
                pstchk2.Enabled = true;
                vcfChk.Enabled = true;
                Csvchk.Enabled = true;
                label3.Enabled = true;
            }
            // The else-if clears only the first ticked mail format. That is enough because the
            // click handlers keep at most one of them ticked.
            if (pstChk.Checked == true)
            {
                pstChk.Checked = false;
            }
            else if (pdfChk.Checked == true)
            {
                pdfChk.Checked = false;
            }
            else if (msgChk.Checked == true)
            {
                msgChk.Checked = false;
            }
            else if (mboxChk.Checked == true)
            {
                mboxChk.Checked = false; 
            }
            else if (emlChk.Checked == true)
            {
                emlChk.Checked = false;
            }
            if (IcsChk.Checked == true)
            {
                IcsChk.Checked = false;
            }
            // Clearing checkBox6 runs its handler, which disables the split controls.
            if (checkBox3.Checked == true || checkBox6.Checked == true)
            {
                checkBox3.Checked = false;
                checkBox6.Checked = false;
            }


        }
        /// <summary>
        /// The contact boxes are disabled while calendar mode is checked and re-enabled when it is
        /// unchecked. If mail mode is chosen next, radioButton1's handler disables them again.
        /// </summary>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked == true)
            {
                pstchk2.Enabled = false;
                vcfChk.Enabled = false;
                Csvchk.Enabled = false;
                label3.Enabled = false;
            }
            else
            {
                pstchk2.Enabled = true;
                vcfChk.Enabled = true;
                Csvchk.Enabled = true;
                label3.Enabled = true;
            }
            // IcsChk is enabled only in calendar mode.
            if (radioButton3.Checked == true)
            {
                IcsChk.Enabled = true;
            }
            else
            {
                IcsChk.Enabled = false;
            }
            if (vcfChk.Checked != false || Csvchk.Checked != false || pstchk2.Checked != false)
            {
                vcfChk.Checked = false;
                Csvchk.Checked = false;
                pstchk2.Checked = false;
            }
            if (pstChk.Checked == true)
            {
                pstChk.Checked = false;
            }
            else if (pdfChk.Checked == true)
            {
                pdfChk.Checked = false;
            }
            else if (msgChk.Checked == true)
            {
                msgChk.Checked = false;
            }
            else if (mboxChk.Checked == true)
            {
                mboxChk.Checked = false;
            }
            else if (emlChk.Checked == true)
            {
                emlChk.Checked = false;
            }
            // IcsChk is cleared on every change of this radio, including when calendar mode is
            // selected, so ICS must be ticked again after switching.
            if (IcsChk.Checked == true)
            {
                IcsChk.Checked = false;
            }
            
            
            if (checkBox3.Checked == true || checkBox6.Checked == true)
            {
                checkBox3.Checked = false;
                checkBox6.Checked = false;
            }
        }
        /// <summary>
        /// The three contact formats are kept mutually exclusive with the same pattern as the mail
        /// formats: the clicked box is forced on and the other two off.
        /// </summary>
        private void pstchk2_MouseClick(object sender, MouseEventArgs e)
        {
            pstchk2.Checked = true;
            vcfChk.Checked = false;
            Csvchk.Checked = false;

        }
        private void vcfChk_MouseDown(object sender, MouseEventArgs e)
        {

        }
        private void Csvchk_MouseClick(object sender, MouseEventArgs e)
        {
            pstchk2.Checked = false;
            vcfChk.Checked = false;
            Csvchk.Checked = true;
        }
        private void vcfChk_MouseClick(object sender, MouseEventArgs e)
        {
            pstchk2.Checked = false;
            Csvchk.Checked = false;
            vcfChk.Checked = true;
        }
        /// <summary>
        /// Single-PDF mode disables the naming combo, which also exempts it from Convert's naming
        /// check. Picking one PDF per email turns the combo back on.
        /// </summary>
        private void radioButton13_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton13.Checked == true)
            {
                comboBox1.Enabled = false;
            }
            else
            {
                comboBox1.Enabled = true;
            }
        }
        private void num_updwn_ValueChanged(object sender, EventArgs e)
        {

        }
        private void num_updwn_KeyDown(object sender, KeyEventArgs e)
        {

        }
    }
}

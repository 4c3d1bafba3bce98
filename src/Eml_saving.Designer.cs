namespace NSF_Export
{
    partial class Eml_saving
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Eml_saving));
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.bFilebtn = new System.Windows.Forms.Button();
            this.button5 = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.radioButton12 = new System.Windows.Forms.RadioButton();
            this.radioButton13 = new System.Windows.Forms.RadioButton();
            this.label9 = new System.Windows.Forms.Label();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.radioButton14 = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.IcsChk = new System.Windows.Forms.CheckBox();
            this.Csvchk = new System.Windows.Forms.CheckBox();
            this.pstchk2 = new System.Windows.Forms.CheckBox();
            this.vcfChk = new System.Windows.Forms.CheckBox();
            this.pstChk = new System.Windows.Forms.CheckBox();
            this.emlChk = new System.Windows.Forms.CheckBox();
            this.msgChk = new System.Windows.Forms.CheckBox();
            this.mboxChk = new System.Windows.Forms.CheckBox();
            this.pdfChk = new System.Windows.Forms.CheckBox();
            this.checkBox3 = new System.Windows.Forms.CheckBox();
            this.num_updwn = new System.Windows.Forms.NumericUpDown();
            this.mb_size = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.CnvrtAll = new System.Windows.Forms.CheckBox();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_updwn)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Checked = true;
            this.radioButton1.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton1.Location = new System.Drawing.Point(33, 12);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(151, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Export All Folders";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(42, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "Output Formats :";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(52, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(139, 17);
            this.label2.TabIndex = 43;
            this.label2.Text = "File Naming Options :";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(196, 115);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(331, 23);
            this.comboBox1.TabIndex = 44;
            this.comboBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBox1_KeyDown);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton2.Location = new System.Drawing.Point(33, 185);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(226, 24);
            this.radioButton2.TabIndex = 65;
            this.radioButton2.Text = "Export Contacts(Names.nsf)";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Enabled = false;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(407, 244);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(230, 30);
            this.label3.TabIndex = 69;
            this.label3.Text = "(Supported by Thunderbird, Windows Live\r\nMail, Yahoo Mail, Gmail)";
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton3.Location = new System.Drawing.Point(33, 298);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(145, 24);
            this.radioButton3.TabIndex = 71;
            this.radioButton3.Text = "Export Calenders";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(41, 396);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(134, 20);
            this.label6.TabIndex = 73;
            this.label6.Text = "Destination Path :";
            // 
            // textBox1
            // 
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.textBox1.Location = new System.Drawing.Point(181, 394);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(331, 26);
            this.textBox1.TabIndex = 75;
            // 
            // bFilebtn
            // 
            this.bFilebtn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.bFilebtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.bFilebtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.bFilebtn.FlatAppearance.BorderSize = 0;
            this.bFilebtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.bFilebtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bFilebtn.ForeColor = System.Drawing.Color.Black;
            this.bFilebtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.bFilebtn.Location = new System.Drawing.Point(529, 394);
            this.bFilebtn.Margin = new System.Windows.Forms.Padding(4);
            this.bFilebtn.Name = "bFilebtn";
            this.bFilebtn.Size = new System.Drawing.Size(79, 26);
            this.bFilebtn.TabIndex = 74;
            this.bFilebtn.Text = "Browse ";
            this.bFilebtn.UseVisualStyleBackColor = false;
            this.bFilebtn.Click += new System.EventHandler(this.bFilebtn_Click);
            // 
            // button5
            // 
            this.button5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(0)))));
            this.button5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.button5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.button5.FlatAppearance.BorderSize = 0;
            this.button5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button5.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Bold);
            this.button5.ForeColor = System.Drawing.Color.Black;
            this.button5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button5.Location = new System.Drawing.Point(281, 431);
            this.button5.Margin = new System.Windows.Forms.Padding(4);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(89, 36);
            this.button5.TabIndex = 76;
            this.button5.Text = "Convert";
            this.button5.UseVisualStyleBackColor = false;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label7.Location = new System.Drawing.Point(6, 363);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(637, 13);
            this.label7.TabIndex = 77;
            this.label7.Text = "_________________________________________________________________________________________________________";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label5.Location = new System.Drawing.Point(7, 282);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(637, 13);
            this.label5.TabIndex = 80;
            this.label5.Text = "_________________________________________________________________________________________________________";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label4.Location = new System.Drawing.Point(6, 168);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(637, 13);
            this.label4.TabIndex = 81;
            this.label4.Text = "_________________________________________________________________________________________________________";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(7, 11);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(83, 17);
            this.label8.TabIndex = 82;
            this.label8.Text = "Saving PDF :";
            // 
            // radioButton12
            // 
            this.radioButton12.AutoSize = true;
            this.radioButton12.Checked = true;
            this.radioButton12.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.radioButton12.Location = new System.Drawing.Point(96, 11);
            this.radioButton12.Name = "radioButton12";
            this.radioButton12.Size = new System.Drawing.Size(272, 21);
            this.radioButton12.TabIndex = 83;
            this.radioButton12.TabStop = true;
            this.radioButton12.Text = "Save Separated PDF Files for each emails";
            this.radioButton12.UseVisualStyleBackColor = true;
            // 
            // radioButton13
            // 
            this.radioButton13.AutoSize = true;
            this.radioButton13.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.radioButton13.Location = new System.Drawing.Point(372, 11);
            this.radioButton13.Name = "radioButton13";
            this.radioButton13.Size = new System.Drawing.Size(198, 21);
            this.radioButton13.TabIndex = 84;
            this.radioButton13.Text = "Save All Emails in Single PDF";
            this.radioButton13.UseVisualStyleBackColor = true;
            this.radioButton13.CheckedChanged += new System.EventHandler(this.radioButton13_CheckedChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(19, 5);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(93, 17);
            this.label9.TabIndex = 85;
            this.label9.Text = "Attachments :";
            // 
            // radioButton15
            // 
            this.radioButton15.AutoSize = true;
            this.radioButton15.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.radioButton15.Location = new System.Drawing.Point(320, 3);
            this.radioButton15.Name = "radioButton15";
            this.radioButton15.Size = new System.Drawing.Size(266, 21);
            this.radioButton15.TabIndex = 87;
            this.radioButton15.Text = "Save Attachments in Separated Folder  ";
            this.radioButton15.UseVisualStyleBackColor = true;
            // 
            // radioButton14
            // 
            this.radioButton14.AutoSize = true;
            this.radioButton14.Checked = true;
            this.radioButton14.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            this.radioButton14.Location = new System.Drawing.Point(113, 4);
            this.radioButton14.Name = "radioButton14";
            this.radioButton14.Size = new System.Drawing.Size(193, 21);
            this.radioButton14.TabIndex = 86;
            this.radioButton14.TabStop = true;
            this.radioButton14.Text = "Embed Attachments in PDF";
            this.radioButton14.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.radioButton15);
            this.panel3.Controls.Add(this.label9);
            this.panel3.Controls.Add(this.radioButton14);
            this.panel3.Location = new System.Drawing.Point(33, 139);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(592, 33);
            this.panel3.TabIndex = 88;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.radioButton12);
            this.panel4.Controls.Add(this.radioButton13);
            this.panel4.Location = new System.Drawing.Point(45, 70);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(573, 40);
            this.panel4.TabIndex = 89;
            // 
            // IcsChk
            // 
            this.IcsChk.AutoSize = true;
            this.IcsChk.Enabled = false;
            this.IcsChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IcsChk.ForeColor = System.Drawing.Color.Black;
            this.IcsChk.Image = ((System.Drawing.Image)(resources.GetObject("IcsChk.Image")));
            this.IcsChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.IcsChk.Location = new System.Drawing.Point(41, 324);
            this.IcsChk.Margin = new System.Windows.Forms.Padding(4);
            this.IcsChk.Name = "IcsChk";
            this.IcsChk.Padding = new System.Windows.Forms.Padding(9);
            this.IcsChk.Size = new System.Drawing.Size(127, 38);
            this.IcsChk.TabIndex = 72;
            this.IcsChk.Text = "ICS Format";
            this.IcsChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.IcsChk.UseVisualStyleBackColor = true;
            // 
            // Csvchk
            // 
            this.Csvchk.AutoSize = true;
            this.Csvchk.Enabled = false;
            this.Csvchk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Csvchk.ForeColor = System.Drawing.Color.Black;
            this.Csvchk.Image = ((System.Drawing.Image)(resources.GetObject("Csvchk.Image")));
            this.Csvchk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Csvchk.Location = new System.Drawing.Point(386, 216);
            this.Csvchk.Margin = new System.Windows.Forms.Padding(4);
            this.Csvchk.Name = "Csvchk";
            this.Csvchk.Padding = new System.Windows.Forms.Padding(9);
            this.Csvchk.Size = new System.Drawing.Size(133, 38);
            this.Csvchk.TabIndex = 68;
            this.Csvchk.Text = "CSV Format";
            this.Csvchk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Csvchk.UseVisualStyleBackColor = true;
            this.Csvchk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Csvchk_MouseClick);
            // 
            // pstchk2
            // 
            this.pstchk2.AutoSize = true;
            this.pstchk2.Enabled = false;
            this.pstchk2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pstchk2.ForeColor = System.Drawing.Color.Black;
            this.pstchk2.Image = ((System.Drawing.Image)(resources.GetObject("pstchk2.Image")));
            this.pstchk2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pstchk2.Location = new System.Drawing.Point(41, 216);
            this.pstchk2.Margin = new System.Windows.Forms.Padding(4);
            this.pstchk2.Name = "pstchk2";
            this.pstchk2.Padding = new System.Windows.Forms.Padding(9);
            this.pstchk2.Size = new System.Drawing.Size(163, 38);
            this.pstchk2.TabIndex = 67;
            this.pstchk2.Text = "Outlook Contacts";
            this.pstchk2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pstchk2.UseVisualStyleBackColor = true;
            this.pstchk2.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pstchk2_MouseClick);
            // 
            // vcfChk
            // 
            this.vcfChk.AutoSize = true;
            this.vcfChk.Enabled = false;
            this.vcfChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.vcfChk.ForeColor = System.Drawing.Color.Black;
            this.vcfChk.Image = ((System.Drawing.Image)(resources.GetObject("vcfChk.Image")));
            this.vcfChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.vcfChk.Location = new System.Drawing.Point(226, 216);
            this.vcfChk.Margin = new System.Windows.Forms.Padding(4);
            this.vcfChk.Name = "vcfChk";
            this.vcfChk.Padding = new System.Windows.Forms.Padding(9);
            this.vcfChk.Size = new System.Drawing.Size(141, 38);
            this.vcfChk.TabIndex = 66;
            this.vcfChk.Text = "VCF or vCard";
            this.vcfChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.vcfChk.UseVisualStyleBackColor = true;
            this.vcfChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.vcfChk_MouseClick);
            this.vcfChk.MouseDown += new System.Windows.Forms.MouseEventHandler(this.vcfChk_MouseDown);
            // 
            // pstChk
            // 
            this.pstChk.AutoSize = true;
            this.pstChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pstChk.ForeColor = System.Drawing.Color.Black;
            this.pstChk.Image = ((System.Drawing.Image)(resources.GetObject("pstChk.Image")));
            this.pstChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pstChk.Location = new System.Drawing.Point(159, 38);
            this.pstChk.Margin = new System.Windows.Forms.Padding(4);
            this.pstChk.Name = "pstChk";
            this.pstChk.Padding = new System.Windows.Forms.Padding(9);
            this.pstChk.Size = new System.Drawing.Size(89, 38);
            this.pstChk.TabIndex = 42;
            this.pstChk.Text = "PST";
            this.pstChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pstChk.UseVisualStyleBackColor = true;
            this.pstChk.CheckedChanged += new System.EventHandler(this.pstChk_CheckedChanged);
            this.pstChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pstChk_MouseClick);
            // 
            // emlChk
            // 
            this.emlChk.AutoSize = true;
            this.emlChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.emlChk.ForeColor = System.Drawing.Color.Black;
            this.emlChk.Image = ((System.Drawing.Image)(resources.GetObject("emlChk.Image")));
            this.emlChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.emlChk.Location = new System.Drawing.Point(345, 38);
            this.emlChk.Margin = new System.Windows.Forms.Padding(4);
            this.emlChk.Name = "emlChk";
            this.emlChk.Padding = new System.Windows.Forms.Padding(9);
            this.emlChk.Size = new System.Drawing.Size(89, 38);
            this.emlChk.TabIndex = 41;
            this.emlChk.Text = "EML";
            this.emlChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.emlChk.UseVisualStyleBackColor = true;
            this.emlChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.emlChk_MouseClick);
            // 
            // msgChk
            // 
            this.msgChk.AutoSize = true;
            this.msgChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.msgChk.ForeColor = System.Drawing.Color.Black;
            this.msgChk.Image = ((System.Drawing.Image)(resources.GetObject("msgChk.Image")));
            this.msgChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.msgChk.Location = new System.Drawing.Point(435, 38);
            this.msgChk.Margin = new System.Windows.Forms.Padding(4);
            this.msgChk.Name = "msgChk";
            this.msgChk.Padding = new System.Windows.Forms.Padding(9);
            this.msgChk.Size = new System.Drawing.Size(92, 38);
            this.msgChk.TabIndex = 40;
            this.msgChk.Text = "MSG";
            this.msgChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.msgChk.UseVisualStyleBackColor = true;
            this.msgChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.msgChk_MouseClick);
            // 
            // mboxChk
            // 
            this.mboxChk.AutoSize = true;
            this.mboxChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mboxChk.ForeColor = System.Drawing.Color.Black;
            this.mboxChk.Image = ((System.Drawing.Image)(resources.GetObject("mboxChk.Image")));
            this.mboxChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mboxChk.Location = new System.Drawing.Point(526, 38);
            this.mboxChk.Margin = new System.Windows.Forms.Padding(4);
            this.mboxChk.Name = "mboxChk";
            this.mboxChk.Padding = new System.Windows.Forms.Padding(9);
            this.mboxChk.Size = new System.Drawing.Size(99, 38);
            this.mboxChk.TabIndex = 39;
            this.mboxChk.Text = "MBOX";
            this.mboxChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.mboxChk.UseVisualStyleBackColor = true;
            this.mboxChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mboxChk_MouseClick);
            // 
            // pdfChk
            // 
            this.pdfChk.AutoSize = true;
            this.pdfChk.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pdfChk.ForeColor = System.Drawing.Color.Black;
            this.pdfChk.Image = ((System.Drawing.Image)(resources.GetObject("pdfChk.Image")));
            this.pdfChk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.pdfChk.Location = new System.Drawing.Point(253, 40);
            this.pdfChk.Margin = new System.Windows.Forms.Padding(4);
            this.pdfChk.Name = "pdfChk";
            this.pdfChk.Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            this.pdfChk.Size = new System.Drawing.Size(86, 34);
            this.pdfChk.TabIndex = 38;
            this.pdfChk.Text = "PDF";
            this.pdfChk.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.pdfChk.UseVisualStyleBackColor = true;
            this.pdfChk.CheckedChanged += new System.EventHandler(this.pdfChk_CheckedChanged);
            this.pdfChk.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pdfChk_MouseClick);
            // 
            // checkBox3
            // 
            this.checkBox3.AutoSize = true;
            this.checkBox3.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox3.Location = new System.Drawing.Point(17, 3);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new System.Drawing.Size(269, 21);
            this.checkBox3.TabIndex = 90;
            this.checkBox3.Text = "Create Separate PST File for Each NSF file";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // num_updwn
            // 
            this.num_updwn.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.num_updwn.Location = new System.Drawing.Point(123, 46);
            this.num_updwn.Name = "num_updwn";
            this.num_updwn.Size = new System.Drawing.Size(76, 20);
            this.num_updwn.TabIndex = 55;
            this.num_updwn.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.num_updwn.ValueChanged += new System.EventHandler(this.num_updwn_ValueChanged);
            this.num_updwn.KeyDown += new System.Windows.Forms.KeyEventHandler(this.num_updwn_KeyDown);
            // 
            // mb_size
            // 
            this.mb_size.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.mb_size.FormattingEnabled = true;
            this.mb_size.ItemHeight = 13;
            this.mb_size.Items.AddRange(new object[] {
            "MB",
            "GB"});
            this.mb_size.Location = new System.Drawing.Point(208, 45);
            this.mb_size.Name = "mb_size";
            this.mb_size.Size = new System.Drawing.Size(44, 21);
            this.mb_size.TabIndex = 54;
            this.mb_size.Text = "MB";
            this.mb_size.SelectedIndexChanged += new System.EventHandler(this.mb_size_SelectedIndexChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(30, 47);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(87, 17);
            this.label10.TabIndex = 53;
            this.label10.Text = "Split file after";
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.checkBox6.Location = new System.Drawing.Point(17, 26);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(181, 21);
            this.checkBox6.TabIndex = 0;
            this.checkBox6.Text = "Split Option for PST file(s) ";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.CheckedChanged += new System.EventHandler(this.checkBox6_CheckedChanged);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.checkBox3);
            this.panel5.Controls.Add(this.num_updwn);
            this.panel5.Controls.Add(this.mb_size);
            this.panel5.Controls.Add(this.label10);
            this.panel5.Controls.Add(this.checkBox6);
            this.panel5.Location = new System.Drawing.Point(41, 77);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(301, 70);
            this.panel5.TabIndex = 90;
            // 
            // CnvrtAll
            // 
            this.CnvrtAll.AutoSize = true;
            this.CnvrtAll.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.CnvrtAll.Location = new System.Drawing.Point(261, 15);
            this.CnvrtAll.Name = "CnvrtAll";
            this.CnvrtAll.Size = new System.Drawing.Size(139, 21);
            this.CnvrtAll.TabIndex = 91;
            this.CnvrtAll.Text = "Skip All Mail Folder";
            this.CnvrtAll.UseVisualStyleBackColor = true;
            // 
            // Eml_saving
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(651, 476);
            this.Controls.Add(this.CnvrtAll);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.bFilebtn);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.IcsChk);
            this.Controls.Add(this.radioButton3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.Csvchk);
            this.Controls.Add(this.pstchk2);
            this.Controls.Add(this.vcfChk);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pstChk);
            this.Controls.Add(this.emlChk);
            this.Controls.Add(this.msgChk);
            this.Controls.Add(this.mboxChk);
            this.Controls.Add(this.pdfChk);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Eml_saving";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BelvoTo NSF Export";
            this.Activated += new System.EventHandler(this.Eml_saving_Activated);
            this.Load += new System.EventHandler(this.Eml_saving_Load);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.num_updwn)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.CheckBox pstChk;
        internal System.Windows.Forms.CheckBox emlChk;
        internal System.Windows.Forms.CheckBox msgChk;
        internal System.Windows.Forms.CheckBox mboxChk;
        internal System.Windows.Forms.CheckBox pdfChk;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.RadioButton radioButton2;
        internal System.Windows.Forms.CheckBox pstchk2;
        internal System.Windows.Forms.CheckBox vcfChk;
        internal System.Windows.Forms.CheckBox Csvchk;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton radioButton3;
        internal System.Windows.Forms.CheckBox IcsChk;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.Button bFilebtn;
        internal System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioButton15;
        private System.Windows.Forms.RadioButton radioButton14;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.NumericUpDown num_updwn;
        private System.Windows.Forms.ComboBox mb_size;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.CheckBox CnvrtAll;
    }
}

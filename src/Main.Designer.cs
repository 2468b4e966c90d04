namespace PDF_Txt
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblEmpno = new System.Windows.Forms.Label();
            this.txtEmpno = new System.Windows.Forms.TextBox();
            this.lblEmpnm = new System.Windows.Forms.Label();
            this.txtEmpnm = new System.Windows.Forms.TextBox();
            this.lblYear = new System.Windows.Forms.Label();
            this.txtYear = new System.Windows.Forms.TextBox();
            this.lblFile = new System.Windows.Forms.Label();
            this.txtFile = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnXml = new System.Windows.Forms.Button();
            this.btnPdf = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // lblEmpno
            // 
            this.lblEmpno.AutoSize = true;
            this.lblEmpno.Location = new System.Drawing.Point(12, 15);
            this.lblEmpno.Name = "lblEmpno";
            this.lblEmpno.Size = new System.Drawing.Size(29, 12);
            this.lblEmpno.TabIndex = 0;
            this.lblEmpno.Text = "사번";
            // 
            // txtEmpno
            // 
            this.txtEmpno.Location = new System.Drawing.Point(90, 12);
            this.txtEmpno.Name = "txtEmpno";
            this.txtEmpno.Size = new System.Drawing.Size(120, 21);
            this.txtEmpno.TabIndex = 1;
            // 
            // lblEmpnm
            // 
            this.lblEmpnm.AutoSize = true;
            this.lblEmpnm.Location = new System.Drawing.Point(12, 42);
            this.lblEmpnm.Name = "lblEmpnm";
            this.lblEmpnm.Size = new System.Drawing.Size(29, 12);
            this.lblEmpnm.TabIndex = 2;
            this.lblEmpnm.Text = "성명";
            // 
            // txtEmpnm
            // 
            this.txtEmpnm.Location = new System.Drawing.Point(90, 39);
            this.txtEmpnm.Name = "txtEmpnm";
            this.txtEmpnm.Size = new System.Drawing.Size(120, 21);
            this.txtEmpnm.TabIndex = 3;
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Location = new System.Drawing.Point(12, 69);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(53, 12);
            this.lblYear.TabIndex = 4;
            this.lblYear.Text = "귀속연도";
            // 
            // txtYear
            // 
            this.txtYear.Location = new System.Drawing.Point(90, 66);
            this.txtYear.MaxLength = 4;
            this.txtYear.Name = "txtYear";
            this.txtYear.Size = new System.Drawing.Size(60, 21);
            this.txtYear.TabIndex = 5;
            // 
            // lblFile
            // 
            this.lblFile.AutoSize = true;
            this.lblFile.Location = new System.Drawing.Point(12, 96);
            this.lblFile.Name = "lblFile";
            this.lblFile.Size = new System.Drawing.Size(53, 12);
            this.lblFile.TabIndex = 6;
            this.lblFile.Text = "PDF 파일";
            // 
            // txtFile
            // 
            this.txtFile.Location = new System.Drawing.Point(90, 93);
            this.txtFile.Name = "txtFile";
            this.txtFile.Size = new System.Drawing.Size(230, 21);
            this.txtFile.TabIndex = 7;
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(326, 92);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(60, 23);
            this.btnFind.TabIndex = 8;
            this.btnFind.Text = "찾기";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 123);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(53, 12);
            this.lblPassword.TabIndex = 9;
            this.lblPassword.Text = "비밀번호";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 120);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(120, 21);
            this.txtPassword.TabIndex = 10;
            // 
            // btnXml
            // 
            this.btnXml.Location = new System.Drawing.Point(90, 156);
            this.btnXml.Name = "btnXml";
            this.btnXml.Size = new System.Drawing.Size(110, 30);
            this.btnXml.TabIndex = 11;
            this.btnXml.Text = "XML 가져오기";
            this.btnXml.UseVisualStyleBackColor = true;
            this.btnXml.Click += new System.EventHandler(this.btnXml_Click);
            // 
            // btnPdf
            // 
            this.btnPdf.Location = new System.Drawing.Point(210, 156);
            this.btnPdf.Name = "btnPdf";
            this.btnPdf.Size = new System.Drawing.Size(110, 30);
            this.btnPdf.TabIndex = 12;
            this.btnPdf.Text = "PDF 가져오기";
            this.btnPdf.UseVisualStyleBackColor = true;
            this.btnPdf.Click += new System.EventHandler(this.btnPdf_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "PDF 파일 (*.pdf)|*.pdf";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 200);
            this.Controls.Add(this.btnPdf);
            this.Controls.Add(this.btnXml);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.txtFile);
            this.Controls.Add(this.lblFile);
            this.Controls.Add(this.txtYear);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.txtEmpnm);
            this.Controls.Add(this.lblEmpnm);
            this.Controls.Add(this.txtEmpno);
            this.Controls.Add(this.lblEmpno);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Main";
            this.Text = "연말정산 PDF 가져오기";
            this.Load += new System.EventHandler(this.Main_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblEmpno;
        private System.Windows.Forms.TextBox txtEmpno;
        private System.Windows.Forms.Label lblEmpnm;
        private System.Windows.Forms.TextBox txtEmpnm;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.TextBox txtYear;
        private System.Windows.Forms.Label lblFile;
        private System.Windows.Forms.TextBox txtFile;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnXml;
        private System.Windows.Forms.Button btnPdf;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}

namespace Norledor
{
    partial class MainForm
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
            this.collectOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.pdfCompatibleCheckBox = new System.Windows.Forms.CheckBox();
            this.embedLinkedFilesCheckBox = new System.Windows.Forms.CheckBox();
            this.embedICCProfileCheckBox = new System.Windows.Forms.CheckBox();
            this.compressedCheckBox = new System.Windows.Forms.CheckBox();
            this.executeButton = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // collectOnlyCheckBox
            // 
            this.collectOnlyCheckBox.AutoSize = true;
            this.collectOnlyCheckBox.Location = new System.Drawing.Point(0, 0);
            this.collectOnlyCheckBox.Name = "collectOnlyCheckBox";
            this.collectOnlyCheckBox.Size = new System.Drawing.Size(69, 16);
            this.collectOnlyCheckBox.TabIndex = 0;
            this.collectOnlyCheckBox.Text = "収集のみ";
            this.collectOnlyCheckBox.UseVisualStyleBackColor = true;
            this.collectOnlyCheckBox.CheckedChanged += new System.EventHandler(this.collectOnlyCheckBox_CheckedChanged);
            // 
            // pdfCompatibleCheckBox
            // 
            this.pdfCompatibleCheckBox.AutoSize = true;
            this.pdfCompatibleCheckBox.Location = new System.Drawing.Point(0, 22);
            this.pdfCompatibleCheckBox.Name = "pdfCompatibleCheckBox";
            this.pdfCompatibleCheckBox.Size = new System.Drawing.Size(137, 16);
            this.pdfCompatibleCheckBox.TabIndex = 1;
            this.pdfCompatibleCheckBox.Text = "PDF互換ファイルを作成";
            this.pdfCompatibleCheckBox.UseVisualStyleBackColor = true;
            // 
            // embedLinkedFilesCheckBox
            // 
            this.embedLinkedFilesCheckBox.AutoSize = true;
            this.embedLinkedFilesCheckBox.Location = new System.Drawing.Point(0, 44);
            this.embedLinkedFilesCheckBox.Name = "embedLinkedFilesCheckBox";
            this.embedLinkedFilesCheckBox.Size = new System.Drawing.Size(121, 16);
            this.embedLinkedFilesCheckBox.TabIndex = 2;
            this.embedLinkedFilesCheckBox.Text = "配置した画像を含む";
            this.embedLinkedFilesCheckBox.UseVisualStyleBackColor = true;
            // 
            // embedICCProfileCheckBox
            // 
            this.embedICCProfileCheckBox.AutoSize = true;
            this.embedICCProfileCheckBox.Location = new System.Drawing.Point(0, 66);
            this.embedICCProfileCheckBox.Name = "embedICCProfileCheckBox";
            this.embedICCProfileCheckBox.Size = new System.Drawing.Size(148, 16);
            this.embedICCProfileCheckBox.TabIndex = 3;
            this.embedICCProfileCheckBox.Text = "ICCプロファイルを埋め込む";
            this.embedICCProfileCheckBox.UseVisualStyleBackColor = true;
            // 
            // compressedCheckBox
            // 
            this.compressedCheckBox.AutoSize = true;
            this.compressedCheckBox.Location = new System.Drawing.Point(0, 88);
            this.compressedCheckBox.Name = "compressedCheckBox";
            this.compressedCheckBox.Size = new System.Drawing.Size(81, 16);
            this.compressedCheckBox.TabIndex = 4;
            this.compressedCheckBox.Text = "圧縮を使用";
            this.compressedCheckBox.UseVisualStyleBackColor = true;
            // 
            // executeButton
            // 
            this.executeButton.Location = new System.Drawing.Point(205, 123);
            this.executeButton.Name = "executeButton";
            this.executeButton.Size = new System.Drawing.Size(75, 23);
            this.executeButton.TabIndex = 2;
            this.executeButton.Text = "OK";
            this.executeButton.UseVisualStyleBackColor = true;
            this.executeButton.Click += new System.EventHandler(this.executeButton_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(13, 123);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(186, 23);
            this.progressBar1.TabIndex = 1;
            this.progressBar1.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.collectOnlyCheckBox);
            this.panel1.Controls.Add(this.pdfCompatibleCheckBox);
            this.panel1.Controls.Add(this.embedLinkedFilesCheckBox);
            this.panel1.Controls.Add(this.compressedCheckBox);
            this.panel1.Controls.Add(this.embedICCProfileCheckBox);
            this.panel1.Location = new System.Drawing.Point(12, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(268, 105);
            this.panel1.TabIndex = 0;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            // 
            // MainForm
            // 
            this.AcceptButton = this.executeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 158);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.executeButton);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(300, 192);
            this.MinimumSize = new System.Drawing.Size(300, 192);
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.CheckBox collectOnlyCheckBox;
        private System.Windows.Forms.CheckBox pdfCompatibleCheckBox;
        private System.Windows.Forms.CheckBox embedLinkedFilesCheckBox;
        private System.Windows.Forms.CheckBox embedICCProfileCheckBox;
        private System.Windows.Forms.CheckBox compressedCheckBox;
        private System.Windows.Forms.Button executeButton;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
    }
}

namespace GMLScriptExploder
{
    partial class Form1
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.btnOpenGML = new System.Windows.Forms.Button();
            this.lblScripts = new System.Windows.Forms.Label();
            this.btnAdjustConfig = new System.Windows.Forms.Button();
            this.btnExport = new System.Windows.Forms.Button();
            this.lblError = new System.Windows.Forms.Label();
            this.btnMatchDirectory = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Open Sans", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(192, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "GML8.1 Script Exploder";
            // 
            // btnOpenGML
            // 
            this.btnOpenGML.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnOpenGML.Location = new System.Drawing.Point(67, 57);
            this.btnOpenGML.Name = "btnOpenGML";
            this.btnOpenGML.Size = new System.Drawing.Size(141, 41);
            this.btnOpenGML.TabIndex = 1;
            this.btnOpenGML.Text = "Open GML Export";
            this.btnOpenGML.UseVisualStyleBackColor = true;
            this.btnOpenGML.Click += new System.EventHandler(this.btnOpenGML_Click);
            // 
            // lblScripts
            // 
            this.lblScripts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblScripts.Location = new System.Drawing.Point(17, 118);
            this.lblScripts.Name = "lblScripts";
            this.lblScripts.Size = new System.Drawing.Size(255, 13);
            this.lblScripts.TabIndex = 2;
            this.lblScripts.Text = "Scripts Found";
            this.lblScripts.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnAdjustConfig
            // 
            this.btnAdjustConfig.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAdjustConfig.Location = new System.Drawing.Point(144, 153);
            this.btnAdjustConfig.Name = "btnAdjustConfig";
            this.btnAdjustConfig.Size = new System.Drawing.Size(64, 41);
            this.btnAdjustConfig.TabIndex = 1;
            this.btnAdjustConfig.Text = "Adjust";
            this.btnAdjustConfig.UseVisualStyleBackColor = true;
            this.btnAdjustConfig.Click += new System.EventHandler(this.btnAdjustConfig_Click);
            // 
            // btnExport
            // 
            this.btnExport.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnExport.Location = new System.Drawing.Point(67, 239);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(141, 41);
            this.btnExport.TabIndex = 1;
            this.btnExport.Text = "Export Scripts";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // lblError
            // 
            this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblError.ForeColor = System.Drawing.Color.Maroon;
            this.lblError.Location = new System.Drawing.Point(12, 210);
            this.lblError.MaximumSize = new System.Drawing.Size(300, 26);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(260, 26);
            this.lblError.TabIndex = 2;
            this.lblError.Text = "Error";
            this.lblError.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // btnMatchDirectory
            // 
            this.btnMatchDirectory.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnMatchDirectory.Location = new System.Drawing.Point(67, 153);
            this.btnMatchDirectory.Name = "btnMatchDirectory";
            this.btnMatchDirectory.Size = new System.Drawing.Size(64, 41);
            this.btnMatchDirectory.TabIndex = 1;
            this.btnMatchDirectory.Text = "Match Dir";
            this.btnMatchDirectory.UseVisualStyleBackColor = true;
            this.btnMatchDirectory.Click += new System.EventHandler(this.btnMatchDirectory_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(284, 335);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.lblScripts);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnMatchDirectory);
            this.Controls.Add(this.btnAdjustConfig);
            this.Controls.Add(this.btnOpenGML);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOpenGML;
        private System.Windows.Forms.Label lblScripts;
        private System.Windows.Forms.Button btnAdjustConfig;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Label lblError;
        private System.Windows.Forms.Button btnMatchDirectory;
    }
}

namespace GalnoRex.View
{
    partial class UpdatingStatus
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdatingStatus));
            this.labelWait = new System.Windows.Forms.Label();
            this.labelUpdating = new System.Windows.Forms.Label();
            this.labelFinishing = new System.Windows.Forms.Label();
            this.backgroundWorkerWaitTelbeRa = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerUpdate = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // labelWait
            // 
            this.labelWait.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelWait.Location = new System.Drawing.Point(2, 7);
            this.labelWait.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelWait.Name = "labelWait";
            this.labelWait.Size = new System.Drawing.Size(198, 17);
            this.labelWait.TabIndex = 2;
            this.labelWait.Text = "Wait for TelbeRa closing";
            this.labelWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelUpdating
            // 
            this.labelUpdating.Enabled = false;
            this.labelUpdating.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelUpdating.Location = new System.Drawing.Point(2, 29);
            this.labelUpdating.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelUpdating.Name = "labelUpdating";
            this.labelUpdating.Size = new System.Drawing.Size(198, 16);
            this.labelUpdating.TabIndex = 3;
            this.labelUpdating.Text = "Update modules";
            this.labelUpdating.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelFinishing
            // 
            this.labelFinishing.Enabled = false;
            this.labelFinishing.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.labelFinishing.Location = new System.Drawing.Point(2, 50);
            this.labelFinishing.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFinishing.Name = "labelFinishing";
            this.labelFinishing.Size = new System.Drawing.Size(198, 17);
            this.labelFinishing.TabIndex = 4;
            this.labelFinishing.Text = "Finish updating process";
            this.labelFinishing.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backgroundWorkerWaitTelbeRa
            // 
            this.backgroundWorkerWaitTelbeRa.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerWaitTelbeRa_DoWork);
            this.backgroundWorkerWaitTelbeRa.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerWaitTelbeRa_RunWorkerCompleted);
            // 
            // backgroundWorkerUpdate
            // 
            this.backgroundWorkerUpdate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerUpdate_DoWork);
            this.backgroundWorkerUpdate.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorkerUpdate_ProgressChanged);
            this.backgroundWorkerUpdate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerUpdate_RunWorkerCompleted);
            // 
            // UpdatingStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(201, 73);
            this.Controls.Add(this.labelFinishing);
            this.Controls.Add(this.labelUpdating);
            this.Controls.Add(this.labelWait);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "UpdatingStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TelbeRa updating";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.UpdatingStatus_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelWait;
        private System.Windows.Forms.Label labelUpdating;
        private System.Windows.Forms.Label labelFinishing;
        private System.ComponentModel.BackgroundWorker backgroundWorkerWaitTelbeRa;
        private System.ComponentModel.BackgroundWorker backgroundWorkerUpdate;
    }
}

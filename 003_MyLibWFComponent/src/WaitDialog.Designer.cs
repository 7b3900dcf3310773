namespace MyLib.WF.Component
{
    partial class WaitDialog
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.cProgress = new System.Windows.Forms.ProgressBar();
            this.cMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cProgress
            // 
            this.cProgress.Location = new System.Drawing.Point(13, 13);
            this.cProgress.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.cProgress.MarqueeAnimationSpeed = 50;
            this.cProgress.Name = "cProgress";
            this.cProgress.Size = new System.Drawing.Size(347, 24);
            this.cProgress.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.cProgress.TabIndex = 0;
            // 
            // cMessage
            // 
            this.cMessage.Location = new System.Drawing.Point(12, 66);
            this.cMessage.Name = "cMessage";
            this.cMessage.Size = new System.Drawing.Size(348, 23);
            this.cMessage.TabIndex = 1;
            this.cMessage.Text = "label1";
            this.cMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(379, 108);
            this.ControlBox = false;
            this.Controls.Add(this.cMessage);
            this.Controls.Add(this.cProgress);
            this.Font = new System.Drawing.Font("Meiryo UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "WaitDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "WaitDialog";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar cProgress;
        private System.Windows.Forms.Label cMessage;

    }
}

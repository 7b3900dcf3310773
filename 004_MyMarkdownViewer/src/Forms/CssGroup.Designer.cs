namespace MyMarkdownViewer.Forms {
    partial class CssGroup {
        System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CssGroup));
            this.cCssList = new MyLib.WF.Component.DataGridViewEx();
            this.cColUse = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cColDisplayName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cColEdit = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cColUp = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cColDown = new System.Windows.Forms.DataGridViewButtonColumn();
            this.cColDelete = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAddCssGroup = new MyLib.WF.Component.ButtonEx(this.components);
            this.pannelEx1 = new MyLib.WF.Component.PannelEx(this.components);
            this.cAddCss = new MyLib.WF.Component.ButtonEx(this.components);
            this.cDeleteCssGroup = new MyLib.WF.Component.ButtonEx(this.components);
            this.cNewCssGroupName = new MyLib.WF.Component.TextBoxEx(this.components);
            this.cCssGroupList = new MyLib.WF.Component.ComboBoxEx();
            this.cSave = new MyLib.WF.Component.ButtonEx(this.components);
            this.cClose = new MyLib.WF.Component.ButtonEx(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.cCssList)).BeginInit();
            this.pannelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cCssList
            // 
            this.cCssList.AllowUserToAddRows = false;
            this.cCssList.AllowUserToResizeRows = false;
            this.cCssList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cColUse,
            this.cColDisplayName,
            this.cColEdit,
            this.cColUp,
            this.cColDown,
            this.cColDelete,
            this.Column6,
            this.cCreated});
            this.cCssList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cCssList.Location = new System.Drawing.Point(0, 88);
            this.cCssList.MultiSelect = false;
            this.cCssList.Name = "cCssList";
            this.cCssList.RowHeadersVisible = false;
            this.cCssList.Size = new System.Drawing.Size(560, 214);
            this.cCssList.TabIndex = 1;
            this.cCssList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.cCssList_CellContentClick);
            // 
            // cColUse
            // 
            this.cColUse.HeaderText = "";
            this.cColUse.Name = "cColUse";
            this.cColUse.Width = 40;
            // 
            // cColDisplayName
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.cColDisplayName.DefaultCellStyle = dataGridViewCellStyle1;
            this.cColDisplayName.HeaderText = "Display Name";
            this.cColDisplayName.Name = "cColDisplayName";
            this.cColDisplayName.Width = 150;
            // 
            // cColEdit
            // 
            this.cColEdit.HeaderText = "";
            this.cColEdit.Name = "cColEdit";
            this.cColEdit.Width = 50;
            // 
            // cColUp
            // 
            this.cColUp.HeaderText = "";
            this.cColUp.Name = "cColUp";
            this.cColUp.ReadOnly = true;
            this.cColUp.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cColUp.Width = 50;
            // 
            // cColDown
            // 
            this.cColDown.HeaderText = "";
            this.cColDown.Name = "cColDown";
            this.cColDown.ReadOnly = true;
            this.cColDown.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cColDown.Width = 50;
            // 
            // cColDelete
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Red;
            this.cColDelete.DefaultCellStyle = dataGridViewCellStyle2;
            this.cColDelete.HeaderText = "";
            this.cColDelete.Name = "cColDelete";
            this.cColDelete.ReadOnly = true;
            this.cColDelete.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cColDelete.Width = 60;
            // 
            // Column6
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column6.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column6.HeaderText = "Fle Name";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Visible = false;
            this.Column6.Width = 200;
            // 
            // cCreated
            // 
            this.cCreated.HeaderText = "Created";
            this.cCreated.Name = "cCreated";
            this.cCreated.Visible = false;
            // 
            // cAddCssGroup
            // 
            this.cAddCssGroup.Location = new System.Drawing.Point(169, 12);
            this.cAddCssGroup.Name = "cAddCssGroup";
            this.cAddCssGroup.Size = new System.Drawing.Size(75, 23);
            this.cAddCssGroup.TabIndex = 1;
            this.cAddCssGroup.Text = "Add Group";
            this.cAddCssGroup.UseVisualStyleBackColor = true;
            this.cAddCssGroup.Click += new System.EventHandler(this.cAddCssGroup_Click);
            // 
            // pannelEx1
            // 
            this.pannelEx1.Controls.Add(this.cAddCss);
            this.pannelEx1.Controls.Add(this.cDeleteCssGroup);
            this.pannelEx1.Controls.Add(this.cNewCssGroupName);
            this.pannelEx1.Controls.Add(this.cCssGroupList);
            this.pannelEx1.Controls.Add(this.cSave);
            this.pannelEx1.Controls.Add(this.cClose);
            this.pannelEx1.Controls.Add(this.cAddCssGroup);
            this.pannelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pannelEx1.Location = new System.Drawing.Point(0, 0);
            this.pannelEx1.Name = "pannelEx1";
            this.pannelEx1.Size = new System.Drawing.Size(560, 88);
            this.pannelEx1.TabIndex = 0;
            // 
            // cAddCss
            // 
            this.cAddCss.Location = new System.Drawing.Point(278, 51);
            this.cAddCss.Name = "cAddCss";
            this.cAddCss.Size = new System.Drawing.Size(75, 23);
            this.cAddCss.TabIndex = 4;
            this.cAddCss.Text = "Add CSS";
            this.cAddCss.UseVisualStyleBackColor = true;
            this.cAddCss.Click += new System.EventHandler(this.cAddCss_Click);
            // 
            // cDeleteCssGroup
            // 
            this.cDeleteCssGroup.Location = new System.Drawing.Point(169, 51);
            this.cDeleteCssGroup.Name = "cDeleteCssGroup";
            this.cDeleteCssGroup.Size = new System.Drawing.Size(75, 23);
            this.cDeleteCssGroup.TabIndex = 3;
            this.cDeleteCssGroup.Text = "Delete Group";
            this.cDeleteCssGroup.UseVisualStyleBackColor = true;
            this.cDeleteCssGroup.Click += new System.EventHandler(this.cDeleteCssGroup_Click);
            // 
            // cNewCssGroupName
            // 
            this.cNewCssGroupName.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cNewCssGroupName.Location = new System.Drawing.Point(12, 12);
            this.cNewCssGroupName.Name = "cNewCssGroupName";
            this.cNewCssGroupName.Size = new System.Drawing.Size(151, 23);
            this.cNewCssGroupName.TabIndex = 0;
            this.cNewCssGroupName.TextChanged += new System.EventHandler(this.cNewCssGroupName_TextChanged);
            // 
            // cCssGroupList
            // 
            this.cCssGroupList.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cCssGroupList.FormattingEnabled = true;
            this.cCssGroupList.Location = new System.Drawing.Point(12, 51);
            this.cCssGroupList.Name = "cCssGroupList";
            this.cCssGroupList.Size = new System.Drawing.Size(151, 23);
            this.cCssGroupList.TabIndex = 2;
            this.cCssGroupList.SelectedIndexChanged += new System.EventHandler(this.cCssGroupList_SelectedIndexChanged);
            // 
            // cSave
            // 
            this.cSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.cSave.Location = new System.Drawing.Point(392, 51);
            this.cSave.Name = "cSave";
            this.cSave.Size = new System.Drawing.Size(75, 23);
            this.cSave.TabIndex = 5;
            this.cSave.Text = "Save";
            this.cSave.UseVisualStyleBackColor = true;
            this.cSave.Click += new System.EventHandler(this.cSave_Click);
            // 
            // cClose
            // 
            this.cClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.cClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cClose.Location = new System.Drawing.Point(473, 51);
            this.cClose.Name = "cClose";
            this.cClose.Size = new System.Drawing.Size(75, 23);
            this.cClose.TabIndex = 6;
            this.cClose.Text = "Close";
            this.cClose.UseVisualStyleBackColor = true;
            this.cClose.Click += new System.EventHandler(this.cClose_Click);
            // 
            // CssGroup
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(560, 302);
            this.Controls.Add(this.cCssList);
            this.Controls.Add(this.pannelEx1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(576, 0);
            this.Name = "CssGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CSS Group";
            this.FilesDragDrop += new MyLib.WF.Component.FormEx.FilesDragDropEventHandler(this.CssEdit_FilesDragDrop);
            this.FilesDragEnter += new MyLib.WF.Component.FormEx.FilesDragEnterEventHandler(this.CssEdit_FilesDragEnter);
            this.Load += new System.EventHandler(this.CssEdit_Load);
            this.Shown += new System.EventHandler(this.CssGroup_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.cCssList)).EndInit();
            this.pannelEx1.ResumeLayout(false);
            this.pannelEx1.PerformLayout();
            this.ResumeLayout(false);

        }

        private MyLib.WF.Component.DataGridViewEx cCssList;
        private MyLib.WF.Component.ButtonEx cAddCssGroup;
        private MyLib.WF.Component.PannelEx pannelEx1;
        private MyLib.WF.Component.ButtonEx cClose;
        private MyLib.WF.Component.ButtonEx cSave;
        private MyLib.WF.Component.ComboBoxEx cCssGroupList;
        private MyLib.WF.Component.ButtonEx cAddCss;
        private MyLib.WF.Component.ButtonEx cDeleteCssGroup;
        private MyLib.WF.Component.TextBoxEx cNewCssGroupName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn cColUse;
        private System.Windows.Forms.DataGridViewTextBoxColumn cColDisplayName;
        private System.Windows.Forms.DataGridViewButtonColumn cColEdit;
        private System.Windows.Forms.DataGridViewButtonColumn cColUp;
        private System.Windows.Forms.DataGridViewButtonColumn cColDown;
        private System.Windows.Forms.DataGridViewButtonColumn cColDelete;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn cCreated;

    }
}

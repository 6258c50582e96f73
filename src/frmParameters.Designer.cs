namespace GPRS_Utility
{
    partial class frmParameters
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmParameters));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvParsTable = new System.Windows.Forms.DataGridView();
            this.Parameters = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Value = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Discription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tvwSysPars = new System.Windows.Forms.TreeView();
            this.btnUpLoad = new System.Windows.Forms.Button();
            this.btnDownLoad = new System.Windows.Forms.Button();
            this.cMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.AddMdev = new System.Windows.Forms.ToolStripMenuItem();
            this.DelMdev = new System.Windows.Forms.ToolStripMenuItem();
            this.txtWriteMsg = new System.Windows.Forms.TextBox();
            this.txtEMailPwd = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgvParsTable)).BeginInit();
            this.cMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvParsTable
            // 
            this.dgvParsTable.AllowUserToDeleteRows = false;
            this.dgvParsTable.AllowUserToResizeColumns = false;
            this.dgvParsTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgvParsTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvParsTable.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvParsTable.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvParsTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvParsTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvParsTable.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Parameters,
            this.Value,
            this.Discription});
            this.dgvParsTable.EnableHeadersVisualStyles = false;
            resources.ApplyResources(this.dgvParsTable, "dgvParsTable");
            this.dgvParsTable.MultiSelect = false;
            this.dgvParsTable.Name = "dgvParsTable";
            this.dgvParsTable.RowHeadersVisible = false;
            this.dgvParsTable.RowTemplate.Height = 24;
            this.dgvParsTable.TabStop = false;
            this.dgvParsTable.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvParsTable_CellBeginEdit);
            this.dgvParsTable.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParsTable_CellEndEdit);
            this.dgvParsTable.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParsTable_CellEnter);
            this.dgvParsTable.CellLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvParsTable_CellLeave);
            this.dgvParsTable.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvParsTable_CellMouseClick);
            this.dgvParsTable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgvParsTable_MouseDown);
            // 
            // Parameters
            // 
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Parameters.DefaultCellStyle = dataGridViewCellStyle3;
            this.Parameters.FillWeight = 120.466F;
            resources.ApplyResources(this.Parameters, "Parameters");
            this.Parameters.Name = "Parameters";
            this.Parameters.ReadOnly = true;
            this.Parameters.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Parameters.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Value
            // 
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Value.DefaultCellStyle = dataGridViewCellStyle4;
            this.Value.FillWeight = 130.2842F;
            resources.ApplyResources(this.Value, "Value");
            this.Value.Name = "Value";
            this.Value.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Discription
            // 
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Discription.DefaultCellStyle = dataGridViewCellStyle5;
            this.Discription.FillWeight = 56.24973F;
            resources.ApplyResources(this.Discription, "Discription");
            this.Discription.Name = "Discription";
            this.Discription.ReadOnly = true;
            this.Discription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tvwSysPars
            // 
            this.tvwSysPars.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.tvwSysPars, "tvwSysPars");
            this.tvwSysPars.Name = "tvwSysPars";
            this.tvwSysPars.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvwSysPars.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvwSysPars.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvwSysPars.Nodes2")))});
            this.tvwSysPars.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvwSysPars_AfterSelect);
            this.tvwSysPars.Leave += new System.EventHandler(this.tvwSysPars_Leave);
            this.tvwSysPars.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvwSysPars_MouseDown);
            // 
            // btnUpLoad
            // 
            this.btnUpLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            resources.ApplyResources(this.btnUpLoad, "btnUpLoad");
            this.btnUpLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUpLoad.Name = "btnUpLoad";
            this.btnUpLoad.UseVisualStyleBackColor = false;
            this.btnUpLoad.Click += new System.EventHandler(this.btnUpLoad_Click);
            // 
            // btnDownLoad
            // 
            this.btnDownLoad.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            resources.ApplyResources(this.btnDownLoad, "btnDownLoad");
            this.btnDownLoad.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownLoad.Name = "btnDownLoad";
            this.btnDownLoad.UseVisualStyleBackColor = false;
            this.btnDownLoad.Click += new System.EventHandler(this.btnDownLoad_Click);
            // 
            // cMenu
            // 
            this.cMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddMdev,
            this.DelMdev});
            this.cMenu.Name = "cMenu";
            this.cMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            resources.ApplyResources(this.cMenu, "cMenu");
            this.cMenu.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cMenu_MouseClick);
            // 
            // AddMdev
            // 
            this.AddMdev.Name = "AddMdev";
            resources.ApplyResources(this.AddMdev, "AddMdev");
            // 
            // DelMdev
            // 
            this.DelMdev.Name = "DelMdev";
            resources.ApplyResources(this.DelMdev, "DelMdev");
            // 
            // txtWriteMsg
            // 
            resources.ApplyResources(this.txtWriteMsg, "txtWriteMsg");
            this.txtWriteMsg.Name = "txtWriteMsg";
            // 
            // txtEMailPwd
            // 
            this.txtEMailPwd.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.txtEMailPwd, "txtEMailPwd");
            this.txtEMailPwd.Name = "txtEMailPwd";
            this.txtEMailPwd.Leave += new System.EventHandler(this.txtEMailPwd_Leave);
            // 
            // frmParameters
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDownLoad);
            this.Controls.Add(this.txtEMailPwd);
            this.Controls.Add(this.tvwSysPars);
            this.Controls.Add(this.btnUpLoad);
            this.Controls.Add(this.dgvParsTable);
            this.Controls.Add(this.txtWriteMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmParameters";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmParameters_FormClosed);
            this.Load += new System.EventHandler(this.frmParameters_Load);
            this.Shown += new System.EventHandler(this.frmParameters_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgvParsTable)).EndInit();
            this.cMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnUpLoad;
        private System.Windows.Forms.Button btnDownLoad;
        private System.Windows.Forms.TreeView tvwSysPars;
        private System.Windows.Forms.DataGridView dgvParsTable;
        private System.Windows.Forms.ContextMenuStrip cMenu;
        private System.Windows.Forms.ToolStripMenuItem AddMdev;
        private System.Windows.Forms.ToolStripMenuItem DelMdev;
        private System.Windows.Forms.TextBox txtWriteMsg;
        private System.Windows.Forms.DataGridViewTextBoxColumn Parameters;
        private System.Windows.Forms.DataGridViewTextBoxColumn Value;
        private System.Windows.Forms.DataGridViewTextBoxColumn Discription;
        private System.Windows.Forms.TextBox txtEMailPwd;
    }
}

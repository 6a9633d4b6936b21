namespace APP31
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbStateInterval;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbUnPrintInterval;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gbStatus;
        private System.Windows.Forms.Label dbNetStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 文件FToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出XToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 工具TToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 运行GToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 小单格式ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 基本设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 打印机属性ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 厨打分析ToolStripMenuItem;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvUnPrinted;
        private DevComponents.DotNetBar.Controls.DataGridViewX dgvPrinted;
        private System.Windows.Forms.GroupBox gbPrinted;
        private System.Windows.Forms.GroupBox gbUnprinted;
        private System.Windows.Forms.ToolStripMenuItem 打印测试ToolStripMenuItem;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private DevComponents.DotNetBar.ButtonX buttonX1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridViewTextBoxColumn menu;
        private System.Windows.Forms.DataGridViewTextBoxColumn tableno;
        private System.Windows.Forms.DataGridViewTextBoxColumn name1;
        private System.Windows.Forms.DataGridViewTextBoxColumn changed1;
        private System.Windows.Forms.DataGridViewTextBoxColumn empno;
        private System.Windows.Forms.DataGridViewTextBoxColumn date;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column12;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column11;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column10;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column13;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column14;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column15;
        private System.Windows.Forms.DataGridViewTextBoxColumn accnt;
        private System.Windows.Forms.DataGridViewTextBoxColumn table_code;
        private System.Windows.Forms.DataGridViewTextBoxColumn printer;
        private System.Windows.Forms.DataGridViewTextBoxColumn code;
        private System.Windows.Forms.DataGridViewTextBoxColumn descript;
        private System.Windows.Forms.DataGridViewTextBoxColumn cook;
        private System.Windows.Forms.DataGridViewTextBoxColumn changed;
        private System.Windows.Forms.DataGridViewTextBoxColumn number;
        private System.Windows.Forms.DataGridViewTextBoxColumn unit;
        private System.Windows.Forms.DataGridViewTextBoxColumn price;
        private System.Windows.Forms.DataGridViewTextBoxColumn p_number1;
        private System.Windows.Forms.DataGridViewTextBoxColumn create_user;
        private System.Windows.Forms.DataGridViewTextBoxColumn create_datetime;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.dbNetStatus = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbStateInterval = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbUnPrintInterval = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbStatus = new System.Windows.Forms.GroupBox();
            this.gbUnprinted = new System.Windows.Forms.GroupBox();
            this.dgvUnPrinted = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.Column8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column12 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column13 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column14 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column15 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbPrinted = new System.Windows.Forms.GroupBox();
            this.dgvPrinted = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.accnt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.table_code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.printer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.code = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descript = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cook = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.changed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.number = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.unit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.price = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_number1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.create_user = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.create_datetime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件FToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.运行GToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出XToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具TToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.基本设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.小单格式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打印机属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.厨打分析ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.打印测试ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.buttonX1 = new DevComponents.DotNetBar.ButtonX();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.gbUnprinted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnPrinted)).BeginInit();
            this.gbPrinted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinted)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tbStateInterval);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Controls.Add(this.tbUnPrintInterval);
            this.panel1.Controls.Add(this.buttonX1);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.gbStatus);
            this.panel1.Controls.Add(this.dbNetStatus);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 25);
            this.panel1.Size = new System.Drawing.Size(939, 668);
            // 
            // dbNetStatus
            // 
            this.dbNetStatus.AutoSize = true;
            this.dbNetStatus.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dbNetStatus.ForeColor = System.Drawing.Color.Red;
            this.dbNetStatus.Location = new System.Drawing.Point(262, 628);
            this.dbNetStatus.Name = "dbNetStatus";
            this.dbNetStatus.Size = new System.Drawing.Size(79, 19);
            this.dbNetStatus.TabIndex = 13;
            this.dbNetStatus.Text = "Offline";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(203, 632);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "Status：";
            // 
            // tbStateInterval
            // 
            this.tbStateInterval.Location = new System.Drawing.Point(885, 628);
            this.tbStateInterval.Name = "tbStateInterval";
            this.tbStateInterval.Size = new System.Drawing.Size(43, 21);
            this.tbStateInterval.TabIndex = 5;
            this.tbStateInterval.Text = "3";
            this.tbStateInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbStateInterval.WordWrap = false;
            this.tbStateInterval.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbStateInterval_KeyUp);
            this.tbStateInterval.Leave += new System.EventHandler(this.tbStateInterval_Leave);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(807, 632);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "状态刷新(秒):";
            // 
            // tbUnPrintInterval
            // 
            this.tbUnPrintInterval.Location = new System.Drawing.Point(748, 628);
            this.tbUnPrintInterval.Name = "tbUnPrintInterval";
            this.tbUnPrintInterval.Size = new System.Drawing.Size(43, 21);
            this.tbUnPrintInterval.TabIndex = 3;
            this.tbUnPrintInterval.Text = "3";
            this.tbUnPrintInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbUnPrintInterval.WordWrap = false;
            this.tbUnPrintInterval.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbUnPrintInterval_KeyUp);
            this.tbUnPrintInterval.Leave += new System.EventHandler(this.tbUnPrintInterval_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(658, 632);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "未打印刷新(秒):";
            // 
            // gbStatus
            // 
            this.gbStatus.BackColor = System.Drawing.SystemColors.Control;
            this.gbStatus.Location = new System.Drawing.Point(6, 362);
            this.gbStatus.Name = "gbStatus";
            this.gbStatus.Size = new System.Drawing.Size(926, 250);
            this.gbStatus.TabIndex = 1;
            this.gbStatus.TabStop = false;
            this.gbStatus.Text = "打印机(最多49个)";
            // 
            // gbUnprinted
            // 
            this.gbUnprinted.BackColor = System.Drawing.SystemColors.Control;
            this.gbUnprinted.Controls.Add(this.dgvUnPrinted);
            this.gbUnprinted.Location = new System.Drawing.Point(-4, -12);
            this.gbUnprinted.Name = "gbUnprinted";
            this.gbUnprinted.Size = new System.Drawing.Size(923, 392);
            this.gbUnprinted.TabIndex = 17;
            this.gbUnprinted.TabStop = false;
            this.gbUnprinted.Text = "未打印";
            // 
            // dgvUnPrinted
            // 
            this.dgvUnPrinted.AllowUserToAddRows = false;
            this.dgvUnPrinted.AllowUserToDeleteRows = false;
            this.dgvUnPrinted.AllowUserToResizeRows = false;
            this.dgvUnPrinted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvUnPrinted.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvUnPrinted.ColumnHeadersHeight = 20;
            this.dgvUnPrinted.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvUnPrinted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column8,
            this.Column1,
            this.Column2,
            this.Column4,
            this.Column5,
            this.Column6,
            this.Column7,
            this.Column12,
            this.Column11,
            this.Column10,
            this.Column13,
            this.Column14,
            this.Column15});
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle18.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle18.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle18.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle18.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle18.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvUnPrinted.DefaultCellStyle = dataGridViewCellStyle18;
            this.dgvUnPrinted.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgvUnPrinted.Location = new System.Drawing.Point(4, 15);
            this.dgvUnPrinted.Name = "dgvUnPrinted";
            this.dgvUnPrinted.ReadOnly = true;
            this.dgvUnPrinted.RowHeadersWidth = 24;
            this.dgvUnPrinted.RowTemplate.Height = 23;
            this.dgvUnPrinted.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUnPrinted.Size = new System.Drawing.Size(919, 326);
            this.dgvUnPrinted.TabIndex = 0;
            // 
            // Column8
            // 
            this.Column8.DataPropertyName = "accnt";
            this.Column8.HeaderText = "主单号";
            this.Column8.Name = "Column8";
            this.Column8.ReadOnly = true;
            this.Column8.Width = 85;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "table_code";
            this.Column1.HeaderText = "桌号";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 40;
            // 
            // Column2
            // 
            this.Column2.DataPropertyName = "printer";
            this.Column2.HeaderText = "打印机";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Width = 115;
            // 
            // Column4
            // 
            this.Column4.DataPropertyName = "code";
            this.Column4.HeaderText = "菜码";
            this.Column4.Name = "Column4";
            this.Column4.ReadOnly = true;
            this.Column4.Width = 70;
            // 
            // Column5
            // 
            this.Column5.DataPropertyName = "descript";
            this.Column5.HeaderText = "菜名";
            this.Column5.Name = "Column5";
            this.Column5.ReadOnly = true;
            this.Column5.Width = 120;
            // 
            // Column6
            // 
            this.Column6.DataPropertyName = "cook";
            this.Column6.HeaderText = "烧法";
            this.Column6.Name = "Column6";
            this.Column6.ReadOnly = true;
            this.Column6.Width = 125;
            // 
            // Column7
            // 
            this.Column7.DataPropertyName = "changed";
            this.Column7.HeaderText = "小单类型";
            this.Column7.Name = "Column7";
            this.Column7.ReadOnly = true;
            this.Column7.Width = 60;
            // 
            // Column12
            // 
            this.Column12.DataPropertyName = "number";
            this.Column12.HeaderText = "数量";
            this.Column12.Name = "Column12";
            this.Column12.ReadOnly = true;
            this.Column12.Width = 35;
            // 
            // Column11
            // 
            this.Column11.DataPropertyName = "unit";
            this.Column11.HeaderText = "单位";
            this.Column11.Name = "Column11";
            this.Column11.ReadOnly = true;
            this.Column11.Width = 35;
            // 
            // Column10
            // 
            this.Column10.DataPropertyName = "price";
            this.Column10.HeaderText = "单价";
            this.Column10.Name = "Column10";
            this.Column10.ReadOnly = true;
            this.Column10.Width = 40;
            // 
            // Column13
            // 
            this.Column13.DataPropertyName = "p_number1";
            this.Column13.HeaderText = "份数";
            this.Column13.Name = "Column13";
            this.Column13.ReadOnly = true;
            this.Column13.Width = 35;
            // 
            // Column14
            // 
            this.Column14.DataPropertyName = "create_user";
            this.Column14.HeaderText = "工号";
            this.Column14.Name = "Column14";
            this.Column14.ReadOnly = true;
            this.Column14.Width = 50;
            // 
            // Column15
            // 
            this.Column15.DataPropertyName = "create_datetime";
            dataGridViewCellStyle22.Format = "G";
            this.Column15.DefaultCellStyle = dataGridViewCellStyle22;
            this.Column15.HeaderText = "点菜时间";
            this.Column15.Name = "Column15";
            this.Column15.ReadOnly = true;
            this.Column15.Width = 120;
            // 
            // gbPrinted
            // 
            this.gbPrinted.BackColor = System.Drawing.SystemColors.Control;
            this.gbPrinted.Controls.Add(this.dgvPrinted);
            this.gbPrinted.Location = new System.Drawing.Point(-6, -13);
            this.gbPrinted.Name = "gbPrinted";
            this.gbPrinted.Size = new System.Drawing.Size(930, 395);
            this.gbPrinted.TabIndex = 5;
            this.gbPrinted.TabStop = false;
            this.gbPrinted.Text = "已打印";
            // 
            // dgvPrinted
            // 
            this.dgvPrinted.AllowUserToAddRows = false;
            this.dgvPrinted.AllowUserToDeleteRows = false;
            this.dgvPrinted.AllowUserToResizeRows = false;
            this.dgvPrinted.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPrinted.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvPrinted.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.accnt,
            this.table_code,
            this.printer,
            this.code,
            this.descript,
            this.cook,
            this.changed,
            this.number,
            this.unit,
            this.price,
            this.p_number1,
            this.create_user,
            this.create_datetime});
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle23.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle23.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle23.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle23.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle23.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle23.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPrinted.DefaultCellStyle = dataGridViewCellStyle23;
            this.dgvPrinted.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
            this.dgvPrinted.Location = new System.Drawing.Point(6, 14);
            this.dgvPrinted.Name = "dgvPrinted";
            this.dgvPrinted.ReadOnly = true;
            this.dgvPrinted.RowHeadersWidth = 24;
            this.dgvPrinted.RowTemplate.Height = 23;
            this.dgvPrinted.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPrinted.Size = new System.Drawing.Size(923, 327);
            this.dgvPrinted.TabIndex = 0;
            // 
            // accnt
            // 
            this.accnt.DataPropertyName = "accnt";
            this.accnt.HeaderText = "主单号";
            this.accnt.Name = "accnt";
            this.accnt.ReadOnly = true;
            this.accnt.Width = 85;
            // 
            // table_code
            // 
            this.table_code.DataPropertyName = "table_code";
            this.table_code.HeaderText = "桌号";
            this.table_code.Name = "table_code";
            this.table_code.ReadOnly = true;
            this.table_code.Width = 40;
            // 
            // printer
            // 
            this.printer.DataPropertyName = "printer";
            this.printer.HeaderText = "打印机";
            this.printer.Name = "printer";
            this.printer.ReadOnly = true;
            this.printer.Width = 115;
            // 
            // code
            // 
            this.code.DataPropertyName = "code";
            this.code.HeaderText = "菜码";
            this.code.Name = "code";
            this.code.ReadOnly = true;
            this.code.Width = 70;
            // 
            // descript
            // 
            this.descript.DataPropertyName = "descript";
            this.descript.HeaderText = "菜名";
            this.descript.Name = "descript";
            this.descript.ReadOnly = true;
            this.descript.Width = 120;
            // 
            // cook
            // 
            this.cook.DataPropertyName = "cook";
            this.cook.HeaderText = "烧法";
            this.cook.Name = "cook";
            this.cook.ReadOnly = true;
            this.cook.Width = 125;
            // 
            // changed
            // 
            this.changed.DataPropertyName = "changed";
            this.changed.HeaderText = "小单类型";
            this.changed.Name = "changed";
            this.changed.ReadOnly = true;
            this.changed.Width = 60;
            // 
            // number
            // 
            this.number.DataPropertyName = "number";
            this.number.HeaderText = "数量";
            this.number.Name = "number";
            this.number.ReadOnly = true;
            this.number.Width = 35;
            // 
            // unit
            // 
            this.unit.DataPropertyName = "unit";
            this.unit.HeaderText = "单位";
            this.unit.Name = "unit";
            this.unit.ReadOnly = true;
            this.unit.Width = 35;
            // 
            // price
            // 
            this.price.DataPropertyName = "price";
            this.price.HeaderText = "单价";
            this.price.Name = "price";
            this.price.ReadOnly = true;
            this.price.Width = 40;
            // 
            // p_number1
            // 
            this.p_number1.DataPropertyName = "p_number1";
            this.p_number1.HeaderText = "份数";
            this.p_number1.Name = "p_number1";
            this.p_number1.ReadOnly = true;
            this.p_number1.Width = 35;
            // 
            // create_user
            // 
            this.create_user.DataPropertyName = "create_user";
            this.create_user.HeaderText = "工号";
            this.create_user.Name = "create_user";
            this.create_user.ReadOnly = true;
            this.create_user.Width = 50;
            // 
            // create_datetime
            // 
            this.create_datetime.DataPropertyName = "create_datetime";
            dataGridViewCellStyle24.Format = "G";
            this.create_datetime.DefaultCellStyle = dataGridViewCellStyle24;
            this.create_datetime.HeaderText = "打印时间";
            this.create_datetime.Name = "create_datetime";
            this.create_datetime.ReadOnly = true;
            this.create_datetime.Width = 120;
            // 
            // menuStrip1
            // 
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件FToolStripMenuItem,
            this.工具TToolStripMenuItem,
            this.打印测试ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(939, 25);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // 文件FToolStripMenuItem
            // 
            this.文件FToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.运行GToolStripMenuItem,
            this.退出XToolStripMenuItem});
            this.文件FToolStripMenuItem.Name = "文件FToolStripMenuItem";
            this.文件FToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.文件FToolStripMenuItem.Text = "启动";
            // 
            // 运行GToolStripMenuItem
            // 
            this.运行GToolStripMenuItem.Name = "运行GToolStripMenuItem";
            this.运行GToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.运行GToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.运行GToolStripMenuItem.Text = "运行";
            this.运行GToolStripMenuItem.Click += new System.EventHandler(this.运行GToolStripMenuItem_Click);
            // 
            // 退出XToolStripMenuItem
            // 
            this.退出XToolStripMenuItem.Name = "退出XToolStripMenuItem";
            this.退出XToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.退出XToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.退出XToolStripMenuItem.Text = "退出";
            this.退出XToolStripMenuItem.Click += new System.EventHandler(this.退出XToolStripMenuItem_Click);
            // 
            // 工具TToolStripMenuItem
            // 
            this.工具TToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.基本设置ToolStripMenuItem,
            this.小单格式ToolStripMenuItem,
            this.打印机属性ToolStripMenuItem,
            this.厨打分析ToolStripMenuItem});
            this.工具TToolStripMenuItem.Name = "工具TToolStripMenuItem";
            this.工具TToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
            this.工具TToolStripMenuItem.Text = "设置";
            // 
            // 基本设置ToolStripMenuItem
            // 
            this.基本设置ToolStripMenuItem.Name = "基本设置ToolStripMenuItem";
            this.基本设置ToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.基本设置ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.基本设置ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.基本设置ToolStripMenuItem.Text = "常规选项";
            this.基本设置ToolStripMenuItem.Click += new System.EventHandler(this.基本设置ToolStripMenuItem_Click);
            // 
            // 小单格式ToolStripMenuItem
            // 
            this.小单格式ToolStripMenuItem.Name = "小单格式ToolStripMenuItem";
            this.小单格式ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.小单格式ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.小单格式ToolStripMenuItem.Text = "单据样式";
            this.小单格式ToolStripMenuItem.Click += new System.EventHandler(this.小单格式ToolStripMenuItem_Click);
            // 
            // 打印机属性ToolStripMenuItem
            // 
            this.打印机属性ToolStripMenuItem.Name = "打印机属性ToolStripMenuItem";
            this.打印机属性ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.打印机属性ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.打印机属性ToolStripMenuItem.Text = "设备属性";
            this.打印机属性ToolStripMenuItem.Click += new System.EventHandler(this.打印机属性ToolStripMenuItem_Click);
            // 
            // 厨打分析ToolStripMenuItem
            // 
            this.厨打分析ToolStripMenuItem.Name = "厨打分析ToolStripMenuItem";
            this.厨打分析ToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.厨打分析ToolStripMenuItem.Text = "厨打分析";
            this.厨打分析ToolStripMenuItem.Click += new System.EventHandler(this.厨打分析ToolStripMenuItem_Click);
            // 
            // 打印测试ToolStripMenuItem
            // 
            this.打印测试ToolStripMenuItem.Name = "打印测试ToolStripMenuItem";
            this.打印测试ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.打印测试ToolStripMenuItem.Size = new System.Drawing.Size(59, 21);
            this.打印测试ToolStripMenuItem.Text = "测试(&T)";
            this.打印测试ToolStripMenuItem.Click += new System.EventHandler(this.打印测试ToolStripMenuItem_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 622);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "SERVER：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 646);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "DB：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("宋体", 12F);
            this.label6.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label6.Location = new System.Drawing.Point(69, 622);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(128, 16);
            this.label6.TabIndex = 20;
            this.label6.Text = "192.168.168.110";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("宋体", 12F);
            this.label7.ForeColor = System.Drawing.Color.DodgerBlue;
            this.label7.Location = new System.Drawing.Point(69, 642);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 16);
            this.label7.TabIndex = 21;
            this.label7.Text = "POS03";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "PrintServer";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonX1.Image = global::APP31.Properties.Resources.pause1;
            this.buttonX1.Location = new System.Drawing.Point(489, 619);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(40, 40);
            this.buttonX1.TabIndex = 22;
            this.buttonX1.Text = "暂停打印";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(4, 4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(931, 357);
            this.tabControl1.TabIndex = 23;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbUnprinted);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(923, 331);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "未打印";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbPrinted);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(923, 331);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "已打印";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(939, 693);
            this.Controls.Add(this.menuStrip1);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "APP31";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.SizeChanged += new System.EventHandler(this.MainForm_SizeChanged);
            this.Controls.SetChildIndex(this.menuStrip1, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.gbUnprinted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUnPrinted)).EndInit();
            this.gbPrinted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPrinted)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion
        private delegate void lbCallBack(System.Windows.Forms.Label lb, string value, System.Drawing.Color color);
        private delegate void tbCallBack(System.Windows.Forms.TextBox tb, string value);
        private delegate void delDeleteDgvx(System.Windows.Forms.DataGridView dgvx);
        private delegate void dgvCallBack(System.Windows.Forms.DataGridView dgv, System.Data.DataTable dt);
    }
}

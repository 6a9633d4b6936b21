using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace PrintAnalyze
{
    partial class PrintAnalyze
    {
        private System.ComponentModel.IContainer components = null;
        private DateTimePicker dateTimePicker1;
        private DateTimePicker dateTimePicker2;
        private ButtonX buttonX1;
        private ButtonX buttonX2;
        private ButtonX buttonX3;
        private ComboBoxEx comboBox1;
        private ComboBoxEx comboBox2;
        private TextBox textBox1;
        private TextBox textBox2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private Label label1;
        private TabControl tabControl1;
        private DataGridViewX dataGridViewX1;
        private DataGridViewX dataGridViewX2;
        private DataGridViewX dataGridViewX3;
        private DataGridViewX dataGridViewX4;
        private DataGridViewX dataGridViewX5;
        private DataGridViewX dataGridViewX6;
        private DataGridViewX dataGridViewX7;
        private DataGridViewX dataGridViewX8;

        //当前主单号
        private string currentMenu = "";
        //界面初始化中，不触发查询
        private bool isStart = true;
        //当前主单的全部小单
        private DataTable dtAllDishes;
        //筛选条件
        private string printerCode = "";
        private string tableNoCondition = "";
        private string dishNameCondition = "";

        public PrintAnalyze()
        {
            InitializeComponent();
        }

        private void PrintAnalyze_Load(object sender, EventArgs e)
        {
            try
            {
                comboBox1.Items.Add("");
                foreach (DataRow dr in Common.getprinters().Rows)
                {
                    comboBox1.Items.Add(dr["code"].ToString().Trim() + " " + dr["descript"].ToString().Trim());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            isStart = false;
        }

        /// <summary>
        /// 读取筛选条件
        /// </summary>
        private string checkCondition()
        {
            string printer = comboBox1.Text.Trim();
            if (printer.IndexOf(' ') > -1) printer = printer.Substring(0, printer.IndexOf(' '));
            string tableNo = textBox1.Text.Trim();
            string dishName = textBox2.Text.Trim();
            if (!Common.checkSqlStr(printer)) return "打印机编号不合法！";
            if (!Common.checkSqlStr(tableNo)) return "桌号不合法！";
            if (!Common.checkSqlStr(dishName)) return "菜名不合法！";
            printerCode = printer;
            tableNoCondition = tableNo;
            dishNameCondition = dishName;
            return "";
        }

        private void setMenus(DataTable dt)
        {
            comboBox2.Items.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                comboBox2.Items.Add(dr["menu"].ToString().Trim());
            }
            label1.Text = "共 " + dt.Rows.Count + " 个主单";
        }

        /// <summary>
        /// 按日期取主单
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            try
            {
                setMenus(Common.getmenus(dateTimePicker1.Value.ToString("yyyy-MM-dd 00:00:00"), dateTimePicker2.Value.ToString("yyyy-MM-dd 23:59:59")));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 按筛选条件取主单
        /// </summary>
        private void buttonX2_Click(object sender, EventArgs e)
        {
            string ret = checkCondition();
            if ("" != ret)
            {
                MessageBox.Show(ret, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                setMenus(Common.getmenus1(printerCode, tableNoCondition, dishNameCondition));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private Control addControl(Control c, string name, string text, int x, int y, int width)
        {
            c.Name = name;
            c.Text = text;
            c.Location = new Point(x, y);
            c.Size = new Size(width, 23);
            this.panel1.Controls.Add(c);
            return c;
        }

        private void InitializeComponent()
        {
            this.dateTimePicker1 = new DateTimePicker();
            this.dateTimePicker2 = new DateTimePicker();
            this.buttonX1 = new ButtonX();
            this.buttonX2 = new ButtonX();
            this.buttonX3 = new ButtonX();
            this.comboBox1 = new ComboBoxEx();
            this.comboBox2 = new ComboBoxEx();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.label1 = new Label();
            this.tabControl1 = new TabControl();
            this.SuspendLayout();
            // 第一行：按日期取主单，主单号查询
            addControl(new Label(), "label2", "日期：", 10, 13, 40);
            this.dateTimePicker1.Format = DateTimePickerFormat.Short;
            addControl(this.dateTimePicker1, "dateTimePicker1", "", 50, 10, 110);
            this.dateTimePicker2.Format = DateTimePickerFormat.Short;
            addControl(this.dateTimePicker2, "dateTimePicker2", "", 165, 10, 110);
            addControl(this.buttonX1, "buttonX1", "取主单", 280, 10, 70);
            this.buttonX1.Click += new EventHandler(this.buttonX1_Click);
            addControl(new Label(), "label3", "主单号：", 365, 13, 55);
            addControl(this.comboBox2, "comboBox2", "", 420, 10, 150);
            this.comboBox2.KeyDown += new KeyEventHandler(this.comboBox2_KeyDown);
            this.comboBox2.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            addControl(this.buttonX3, "buttonX3", "查询", 575, 10, 70);
            this.buttonX3.Click += new EventHandler(this.buttonX3_Click);
            // 第二行：筛选条件
            addControl(new Label(), "label4", "打印机：", 10, 43, 55);
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            addControl(this.comboBox1, "comboBox1", "", 65, 40, 150);
            this.comboBox1.SelectedIndexChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            addControl(new Label(), "label5", "桌号：", 225, 43, 40);
            addControl(this.textBox1, "textBox1", "", 265, 40, 80);
            this.textBox1.TextChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            addControl(new Label(), "label6", "菜名：", 355, 43, 40);
            addControl(this.textBox2, "textBox2", "", 395, 40, 100);
            this.textBox2.TextChanged += new EventHandler(this.comboBox1_SelectedIndexChanged);
            addControl(this.buttonX2, "buttonX2", "按条件取主单", 505, 40, 100);
            this.buttonX2.Click += new EventHandler(this.buttonX2_Click);
            // 第三行：日志来源
            addControl(this.radioButton1, "radioButton1", "全部日志", 10, 70, 90);
            addControl(this.radioButton2, "radioButton2", "打印日志", 100, 70, 90);
            addControl(this.radioButton3, "radioButton3", "异常日志", 190, 70, 90);
            this.radioButton1.Checked = true;
            addControl(this.label1, "label1", "", 290, 73, 300);
            // 各类小单
            string[] tabs = { "普通分单", "出菜口", "清单总单", "厨师长总单", "合并打单", "厨房消息", "全部小单", "全部菜品" };
            DataGridViewX[] grids = new DataGridViewX[tabs.Length];
            for (int i = 0; i < tabs.Length; i++)
            {
                grids[i] = new DataGridViewX();
                grids[i].Name = "dataGridViewX" + (i + 1);
                grids[i].Dock = DockStyle.Fill;
                grids[i].ReadOnly = true;
                grids[i].AllowUserToAddRows = false;
                grids[i].CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridViewX1_CellDoubleClick);
                TabPage page = new TabPage(tabs[i]);
                page.Controls.Add(grids[i]);
                this.tabControl1.TabPages.Add(page);
            }
            this.dataGridViewX1 = grids[0];
            this.dataGridViewX2 = grids[1];
            this.dataGridViewX3 = grids[2];
            this.dataGridViewX4 = grids[3];
            this.dataGridViewX5 = grids[4];
            this.dataGridViewX6 = grids[5];
            this.dataGridViewX7 = grids[6];
            this.dataGridViewX8 = grids[7];
            this.tabControl1.Location = new Point(10, 100);
            this.tabControl1.Size = new Size(960, 450);
            this.panel1.Controls.Add(this.tabControl1);
            this.ClientSize = new Size(980, 560);
            this.Name = "PrintAnalyze";
            this.Text = "厨打分析";
            this.Load += new EventHandler(this.PrintAnalyze_Load);
            this.ResumeLayout(false);
        }
    }
}

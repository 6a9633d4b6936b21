using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace APP31
{
    partial class PrinterTest
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;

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
            this.bt_prt = new DevComponents.DotNetBar.ButtonX();
            this.button9 = new DevComponents.DotNetBar.ButtonX();
            this.bt_prtStr = new DevComponents.DotNetBar.ButtonX();
            this.button13 = new DevComponents.DotNetBar.ButtonX();
            this.button6 = new DevComponents.DotNetBar.ButtonX();
            this.comboBox4 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.button5 = new DevComponents.DotNetBar.ButtonX();
            this.comboBox3 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.button4 = new DevComponents.DotNetBar.ButtonX();
            this.comboBox2 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.button2 = new DevComponents.DotNetBar.ButtonX();
            this.comboBox1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.button10 = new DevComponents.DotNetBar.ButtonX();
            this.bt_conPrt = new DevComponents.DotNetBar.ButtonX();
            this.button3 = new DevComponents.DotNetBar.ButtonX();
            this.bt_disCon = new DevComponents.DotNetBar.ButtonX();
            this.label12 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_ip = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.groupPanel2 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.al_btn = new DevComponents.DotNetBar.ButtonX();
            this.panel1.SuspendLayout();
            this.groupPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.al_btn);
            this.panel1.Controls.Add(this.groupPanel2);
            this.panel1.Controls.Add(this.bt_prt);
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.bt_prtStr);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Size = new System.Drawing.Size(688, 501);
            // 
            // bt_prt
            // 
            this.bt_prt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_prt.Font = new System.Drawing.Font("宋体", 12F);
            this.bt_prt.Location = new System.Drawing.Point(514, 341);
            this.bt_prt.Name = "bt_prt";
            this.bt_prt.Size = new System.Drawing.Size(145, 40);
            this.bt_prt.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.bt_prt.TabIndex = 37;
            this.bt_prt.Text = "切纸测试";
            this.bt_prt.Click += new System.EventHandler(this.bt_prt_Click);
            // 
            // button9
            // 
            this.button9.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button9.Font = new System.Drawing.Font("宋体", 12F);
            this.button9.Location = new System.Drawing.Point(514, 201);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(145, 40);
            this.button9.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.button9.TabIndex = 36;
            this.button9.Text = "单张打印测试";
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // bt_prtStr
            // 
            this.bt_prtStr.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_prtStr.Font = new System.Drawing.Font("宋体", 12F);
            this.bt_prtStr.Location = new System.Drawing.Point(514, 272);
            this.bt_prtStr.Name = "bt_prtStr";
            this.bt_prtStr.Size = new System.Drawing.Size(145, 40);
            this.bt_prtStr.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.bt_prtStr.TabIndex = 35;
            this.bt_prtStr.Text = "连续打印测试";
            this.bt_prtStr.Click += new System.EventHandler(this.bt_prtStr_Click);
            // 
            // button13
            // 
            this.button13.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button13.Location = new System.Drawing.Point(246, 96);
            this.button13.Name = "button13";
            this.button13.Size = new System.Drawing.Size(93, 29);
            this.button13.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.button13.TabIndex = 35;
            this.button13.Text = "小单格式设置";
            this.button13.Click += new System.EventHandler(this.button13_Click);
            // 
            // button6
            // 
            this.button6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button6.Location = new System.Drawing.Point(545, 95);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(98, 29);
            this.button6.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button6.TabIndex = 32;
            this.button6.Text = "状态修复";
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // comboBox4
            // 
            this.comboBox4.DisplayMember = "Text";
            this.comboBox4.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox4.FormattingEnabled = true;
            this.comboBox4.Location = new System.Drawing.Point(90, 99);
            this.comboBox4.Name = "comboBox4";
            this.comboBox4.Size = new System.Drawing.Size(114, 22);
            this.comboBox4.TabIndex = 32;
            this.comboBox4.SelectedIndexChanged += new System.EventHandler(this.comboBox4_SelectedIndexChanged);
            // 
            // button5
            // 
            this.button5.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button5.Location = new System.Drawing.Point(384, 96);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(148, 29);
            this.button5.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button5.TabIndex = 48;
            this.button5.Text = "ASB激活";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // comboBox3
            // 
            this.comboBox3.DisplayMember = "Text";
            this.comboBox3.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox3.FormattingEnabled = true;
            this.comboBox3.Location = new System.Drawing.Point(277, 34);
            this.comboBox3.Name = "comboBox3";
            this.comboBox3.Size = new System.Drawing.Size(62, 22);
            this.comboBox3.TabIndex = 31;
            // 
            // button4
            // 
            this.button4.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button4.Location = new System.Drawing.Point(545, 64);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(98, 29);
            this.button4.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button4.TabIndex = 31;
            this.button4.Text = "解除禁止打印";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.DisplayMember = "Text";
            this.comboBox2.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new System.Drawing.Point(90, 34);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(114, 22);
            this.comboBox2.TabIndex = 30;
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // button2
            // 
            this.button2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button2.Location = new System.Drawing.Point(384, 63);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(148, 29);
            this.button2.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button2.TabIndex = 47;
            this.button2.Text = "激活免丢单功能";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "Text";
            this.comboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(90, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(249, 22);
            this.comboBox1.TabIndex = 29;
            // 
            // button10
            // 
            this.button10.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button10.Location = new System.Drawing.Point(545, 33);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(98, 29);
            this.button10.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button10.TabIndex = 30;
            this.button10.Text = "详细状态分析";
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // bt_conPrt
            // 
            this.bt_conPrt.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_conPrt.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.bt_conPrt.Location = new System.Drawing.Point(384, 2);
            this.bt_conPrt.Name = "bt_conPrt";
            this.bt_conPrt.Size = new System.Drawing.Size(67, 58);
            this.bt_conPrt.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.bt_conPrt.TabIndex = 46;
            this.bt_conPrt.Text = "连接";
            this.bt_conPrt.Click += new System.EventHandler(this.bt_conPrt_Click);
            // 
            // button3
            // 
            this.button3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.button3.Location = new System.Drawing.Point(545, 2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(98, 29);
            this.button3.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.button3.TabIndex = 29;
            this.button3.Text = "检测状态";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // bt_disCon
            // 
            this.bt_disCon.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bt_disCon.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold);
            this.bt_disCon.Location = new System.Drawing.Point(465, 2);
            this.bt_disCon.Name = "bt_disCon";
            this.bt_disCon.Size = new System.Drawing.Size(67, 58);
            this.bt_disCon.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.bt_disCon.TabIndex = 45;
            this.bt_disCon.Text = "断开";
            this.bt_disCon.Click += new System.EventHandler(this.bt_disCon_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(27, 104);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 41;
            this.label12.Text = "小单类型：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(209, 39);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(71, 12);
            this.label7.TabIndex = 39;
            this.label7.Text = "COM串口名：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(27, 39);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 37;
            this.label9.Text = "连接类型：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 31;
            this.label2.Text = "打印机型号：";
            // 
            // tb_ip
            // 
            this.tb_ip.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tb_ip.Location = new System.Drawing.Point(90, 66);
            this.tb_ip.Name = "tb_ip";
            this.tb_ip.Size = new System.Drawing.Size(249, 23);
            this.tb_ip.TabIndex = 20;
            this.tb_ip.Text = "192.168.1.2";
            this.tb_ip.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_ip_KeyDown);
            this.tb_ip.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_ip_KeyPress);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(39, 71);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "IP地址：";
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.HorizontalScrollbar = true;
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new System.Drawing.Point(13, 181);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(479, 304);
            this.listBox1.TabIndex = 0;
            // 
            // groupPanel2
            // 
            this.groupPanel2.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel2.Controls.Add(this.comboBox3);
            this.groupPanel2.Controls.Add(this.comboBox4);
            this.groupPanel2.Controls.Add(this.tb_ip);
            this.groupPanel2.Controls.Add(this.comboBox2);
            this.groupPanel2.Controls.Add(this.comboBox1);
            this.groupPanel2.Controls.Add(this.button13);
            this.groupPanel2.Controls.Add(this.bt_conPrt);
            this.groupPanel2.Controls.Add(this.button6);
            this.groupPanel2.Controls.Add(this.label1);
            this.groupPanel2.Controls.Add(this.button5);
            this.groupPanel2.Controls.Add(this.label2);
            this.groupPanel2.Controls.Add(this.label9);
            this.groupPanel2.Controls.Add(this.button4);
            this.groupPanel2.Controls.Add(this.label7);
            this.groupPanel2.Controls.Add(this.label12);
            this.groupPanel2.Controls.Add(this.button2);
            this.groupPanel2.Controls.Add(this.bt_disCon);
            this.groupPanel2.Controls.Add(this.button3);
            this.groupPanel2.Controls.Add(this.button10);
            this.groupPanel2.Location = new System.Drawing.Point(13, 12);
            this.groupPanel2.Name = "groupPanel2";
            this.groupPanel2.Size = new System.Drawing.Size(677, 158);
            // 
            // 
            // 
            this.groupPanel2.Style.BackColor = System.Drawing.SystemColors.Control;
            this.groupPanel2.Style.BackColorGradientAngle = 90;
            this.groupPanel2.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderBottomWidth = 1;
            this.groupPanel2.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.groupPanel2.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderLeftWidth = 1;
            this.groupPanel2.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderRightWidth = 1;
            this.groupPanel2.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel2.Style.BorderTopWidth = 1;
            this.groupPanel2.Style.CornerDiameter = 4;
            this.groupPanel2.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel2.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel2.TabIndex = 39;
            this.groupPanel2.Text = "打印机参数";
            // 
            // al_btn
            // 
            this.al_btn.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.al_btn.Font = new System.Drawing.Font("宋体", 12F);
            this.al_btn.Location = new System.Drawing.Point(514, 416);
            this.al_btn.Name = "al_btn";
            this.al_btn.Size = new System.Drawing.Size(145, 40);
            this.al_btn.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.al_btn.TabIndex = 40;
            this.al_btn.Text = "外接蜂鸣测试";
            this.al_btn.Click += new System.EventHandler(this.al_btn_Click);
            // 
            // PrinterTest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(688, 501);
            this.MaximizeBox = false;
            this.Name = "PrinterTest";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "打印测试";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PrinterTest_FormClosing);
            this.Load += new System.EventHandler(this.PrinterTest_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PrinterTest_KeyPress);
            this.panel1.ResumeLayout(false);
            this.groupPanel2.ResumeLayout(false);
            this.groupPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox4;
        private System.Windows.Forms.Label label12;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox3;
        private System.Windows.Forms.Label label7;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox2;
        private System.Windows.Forms.Label label9;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_ip;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listBox1;
        private DevComponents.DotNetBar.ButtonX button10;
        private DevComponents.DotNetBar.ButtonX button3;
        private DevComponents.DotNetBar.ButtonX button4;
        private DevComponents.DotNetBar.ButtonX button6;
        private DevComponents.DotNetBar.ButtonX bt_prt;
        private DevComponents.DotNetBar.ButtonX button9;
        private DevComponents.DotNetBar.ButtonX bt_prtStr;
        private DevComponents.DotNetBar.ButtonX bt_conPrt;
        private DevComponents.DotNetBar.ButtonX bt_disCon;
        private DevComponents.DotNetBar.ButtonX button13;
        private DevComponents.DotNetBar.ButtonX button2;
        private DevComponents.DotNetBar.ButtonX button5;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel2;
        private DevComponents.DotNetBar.ButtonX al_btn;
    }
}

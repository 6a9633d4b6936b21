/*
 * A settings form that loads printing, logging and local IP options from the shared
 * dbHelper.SysEnviroment into DevComponents controls. Each user edit is written at once into both
 * the live SysEnviroment field and its string copy in optionSetting. Saving serializes
 * optionSetting to setting.json in the current directory. The Load handler fills the controls
 * while isInit is true, so change events are ignored during loading. After that, option_Changed
 * and sideBar1_MouseCaptureChanged record changes in modifiedOptions, and isModified reads that
 * record on closing to decide whether to offer a save. Live settings change as soon as the user
 * edits them; only the file write depends on saving.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using System.IO;

namespace APP31
{
    /// <summary>
    /// Derives from BaseForm, which supplies panel1; InitializeComponent places the whole layout
    /// inside panel1.
    /// </summary>
    public class SysoptionConfig : BaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private Label label4;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBox6;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBox7;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBox4;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBox2;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX4;
        private DevComponents.DotNetBar.LabelX labelX5;
        /// <summary>
        /// Dish print count editor, limited by the designer to 1–10 and routed to dishPrintTimes.
        /// </summary>
        private DevComponents.Editors.IntegerInput textBox1;
        /// <summary>
        /// Log retention editor, limited by the designer to 1–60 days and routed to logSaveDays.
        /// </summary>
        private DevComponents.Editors.IntegerInput textBox8;
        private DevComponents.DotNetBar.Controls.ComboBoxEx comboBox1;
        private DevComponents.DotNetBar.SideBar sideBar1;
        private DevComponents.DotNetBar.SideBarPanelItem sideBarPanelItem1;
        /// <summary>
        /// The Name strings of these four items ("name", "number", "unit", "price") are the tokens
        /// that make up the '#'-joined kitchen detail format. Their order in the side bar is the
        /// print order.
        /// </summary>
        private DevComponents.DotNetBar.CheckBoxItem name;
        private DevComponents.DotNetBar.CheckBoxItem number;
        private DevComponents.DotNetBar.CheckBoxItem unit;
        private DevComponents.DotNetBar.CheckBoxItem price;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX7;
        private PanelEx panelEx1;
        private PanelEx panelEx2;
        private PanelEx panelEx3;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbPrtEnName;
        private DevComponents.DotNetBar.Controls.CheckBoxX cbCutOver;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBox8;
        /// <summary>
        /// The seven row-spacing editors, from here to hdIntegerInput, each allow 0–10 and map
        /// one-to-one to a *PrintLows setting in option_Changed.
        /// </summary>
        private DevComponents.Editors.IntegerInput loutIntegerInput;
        private DevComponents.Editors.IntegerInput fintegerInput;
        private System.Windows.Forms.Label flabel;
        private System.Windows.Forms.Label loutLabel;
        private DevComponents.Editors.IntegerInput cmsgIntegerInput;
        private System.Windows.Forms.Label cmsgLabel;
        private DevComponents.Editors.IntegerInput kintegerInput;
        private System.Windows.Forms.Label klabel;
        private System.Windows.Forms.Label kfoLabel;
        private DevComponents.Editors.IntegerInput kfoIntegerInput;
        private DevComponents.Editors.IntegerInput khzIntegerInput;
        private System.Windows.Forms.Label khzLabel;
        private DevComponents.Editors.IntegerInput hdIntegerInput;
        private System.Windows.Forms.Label hdoLabel;

        // 启动时控件初始化值修改不触发保存代码
        bool isInit = true;

        // 记录配置修改信息，关闭窗口时判断保存
        string[] modifiedOptions = new string[12];

        //记录厨打单配置格式
        string kitchenDetailForm = string.Empty;

        /// <summary>
        /// Only builds the controls; their values are loaded from SysEnviroment in the Load
        /// handler.
        /// </summary>
        public SysoptionConfig()
        {
            InitializeComponent();
        }

        #region 初始化,保存
        //加载
        private void SysoptionConfig_Load(object sender, EventArgs e)
        {
            // Logs a blank line and an entry message under the current thread's name; FormClosing
            // writes the matching exit lines.
            dbHelper.LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, " ");
            dbHelper.LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name,
                "进入[" + this.Text + "]窗口...");

            // Every assignment below raises a change event wired to option_Changed. Without this
            // flag, loading would mark options as modified and trigger a save prompt on close.
            isInit = true;

            // The IP list is filled first so that setting comboBox1.Text below, in DropDownList
            // style, can select a matching entry.
            comboBox1.Items.AddRange(dbHelper.Common.getAllPcIp());

            //初始化厨打设置
            textBox1.Value = dbHelper.SysEnviroment.dishPrintTimes;
            textBox8.Value = dbHelper.SysEnviroment.logSaveDays;
            cbPrtEnName.Checked = dbHelper.SysEnviroment.isPrintEnName;//打印英文菜名
            checkBox2.Checked = dbHelper.SysEnviroment.isUseMoneyBox;  //使用钱箱指令
            checkBox8.Checked = dbHelper.SysEnviroment.isUseAlarmAlert;//使用外接蜂鸣器
            checkBox4.Checked = dbHelper.SysEnviroment.isPrintBillBlank;//分单间距改为一行
            checkBox6.Checked = dbHelper.SysEnviroment.isStrictControl;//启用强化管理
            checkBox7.Checked = dbHelper.SysEnviroment.isFixPrint;

            comboBox1.Text = dbHelper.SysEnviroment.localIp;
            // label4 shows the getSysPcid result for the stored IP; option_Changed refreshes it
            // when the selection changes.
            label4.Text = dbHelper.Common.getSysPcid(dbHelper.SysEnviroment.localIp);

            cbCutOver.Checked = dbHelper.SysEnviroment.isCutOverLen; //截断超长文字
            loutIntegerInput.Value = dbHelper.SysEnviroment.loutPrintLows;
            fintegerInput.Value = dbHelper.SysEnviroment.fdPrintLows;
            cmsgIntegerInput.Value = dbHelper.SysEnviroment.cmsgdPrintLows;
            kintegerInput.Value = dbHelper.SysEnviroment.kdPrintLows;
            kfoIntegerInput.Value = dbHelper.SysEnviroment.kfPrintLows;
            khzIntegerInput.Value = dbHelper.SysEnviroment.hzPrintLows;
            hdIntegerInput.Value = dbHelper.SysEnviroment.hdPrintLows;
         
            // All four format items are detached here so they can be re-added in the stored order;
            // this is how the saved column order is restored.
            CheckBoxItem[] cbi = new CheckBoxItem[4] { name, number, unit, price };
            sideBarPanelItem1.SubItems.RemoveRange(cbi);

            // Each stored entry is lowercased and trimmed, then rejoined with '#' into the
            // baseline that sideBar1_MouseCaptureChanged compares against. For example, ["Name", "
            // Price "] gives "name#price", with name and price re-added first and checked.
            // Matching uses IndexOf, so an entry that contains "name" anywhere picks the name
            // item, and the else-if order decides between substrings.
            for (int i = 0; i < dbHelper.SysEnviroment.kitchenDetailForm.Length; i++)
            {
                string sf = dbHelper.SysEnviroment.kitchenDetailForm[i].ToLower().Trim();
                kitchenDetailForm += (sf + (i == dbHelper.SysEnviroment.kitchenDetailForm.Length - 1 ? "" : "#"));
                if (sf.IndexOf("name") > -1)
                {
                    this.name.Checked = true;
                    sideBarPanelItem1.SubItems.Add(this.name);
                }
                else if (sf.IndexOf("number") > -1)
                {
                    this.number.Checked = true;
                    sideBarPanelItem1.SubItems.Add(this.number);
                }
                else if (sf.IndexOf("unit") > -1)
                {
                    this.unit.Checked = true;
                    sideBarPanelItem1.SubItems.Add(this.unit);
                }
                else if (sf.IndexOf("price") > -1)
                {
                    this.price.Checked = true;
                    sideBarPanelItem1.SubItems.Add(this.price);
                }
            }

            // Items not named in the stored format still have no parent after the loop. They are
            // appended after the listed ones, so all four always remain available to tick.
            foreach (CheckBoxItem i in cbi)
            {
                if (i.Parent == null) sideBarPanelItem1.SubItems.Add(i);
            }
            // The flag is cleared only after every control holds its stored value; from here on,
            // change events reach option_Changed.
            isInit = false;
        }

        // 窗口关闭时如果信息修改则保存
        private void SysoptionConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only if isModified finds a recorded change, and it defaults to
            // No. Choosing Yes reuses the save handler, which reports its own errors.
            if (isModified() && DialogResult.Yes == MessageBox.Show("是否保存?", "提示",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                button1_Click(sender, e);
            }

            // Cancel is forced to false, so the form closes whether the save was declined,
            // succeeded or failed.
            e.Cancel = false;
            dbHelper.LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "退出[" + this.Text + "]窗口");
            dbHelper.LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, " ");
        }

        //配置修改检测函数
        private void option_Changed(object sender, EventArgs e)
        {
            if (isInit) return;

            try
            {
                // The dispatch is by control Name. A control whose name matches no case still
                // falls through to the recording line below.
                Control cb = sender as Control;
                switch (cb.Name)
                {
                    // Each case follows the same pattern: skip if the editor equals the live
                    // value; otherwise update the live field and then the string copy in
                    // optionSetting that gets serialized.
                    case "textBox8"://日志保存天数
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.logSaveDays) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.logSaveDays = (cb as DevComponents.Editors.IntegerInput).Value;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.logSaveDays = Convert.ToString(dbHelper.SysEnviroment.logSaveDays);
                        break;
                    case "textBox1"://菜品打印次数
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.dishPrintTimes) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.dishPrintTimes = (cb as DevComponents.Editors.IntegerInput).Value;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.dishPrintTimes = Convert.ToString(dbHelper.SysEnviroment.dishPrintTimes);
                        break;
                    // Unlike the other cases, this one has no equality check. The trimmed text
                    // becomes both localIp and serverIP, and ip_addr is derived from it through
                    // getSysPcid.
                    case "comboBox1":
                        dbHelper.SysEnviroment.localIp = this.comboBox1.Text.Trim();
                        // modify 住的配置
                        dbHelper.SysEnviroment.ip_addr = dbHelper.Common.getSysPcid(dbHelper.SysEnviroment.localIp);
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.serverIP = this.comboBox1.Text.Trim();

                        label4.Text = dbHelper.Common.getSysPcid(cb.Text);

                        break;
                    case "checkBox2":       // 使用钱箱指令
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isUseMoneyBox) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.isUseMoneyBox = checkBox2.Checked;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.isUseMoneyBox = dbHelper.Common.boolToStr(this.checkBox2.Checked);
                        break;
                    case "checkBox4":      // 分单间距改为一行
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isPrintBillBlank) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.isPrintBillBlank = checkBox4.Checked;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.isPrintBillBlank = dbHelper.Common.boolToStr(this.checkBox4.Checked);
                        break;
                    case "checkBox6":       // 启用强化管理
                        // Unchecking asks for confirmation; answering No re-checks the box, which
                        // raises CheckedChanged again. Trace with a stored value of true: the user
                        // unchecks, answers No, and the box is set back to true. The nested call
                        // sees true == true and breaks. This outer call then also sees true ==
                        // true and breaks, leaving the setting unchanged. Answering Yes gives
                        // false != true, so false is stored.
                        if (!(cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked
                            && DialogResult.No == MessageBox.Show("确定不启用免丢单解决方案?\r\n如果不勾的话，对于新北洋和Epson打印机可能会造成丢单！", "提示",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        {
                            (cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked = true;
                        }
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isStrictControl) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.isStrictControl = checkBox6.Checked;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.isStrictControl = dbHelper.Common.boolToStr(this.checkBox6.Checked);
                        break;
                    case "checkBox7":     // 启用补打
                        // Same confirmation pattern as checkBox6, guarding the isFixPrint setting.
                        if (!(cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked
                            && DialogResult.No == MessageBox.Show("确定不更新补打信息?\r\n如果不勾的话，对于打印异常的单子将不再重打！", "提示",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                        {
                            (cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked = true;
                        }
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isFixPrint) break;
                        // modify 住的配置
                        dbHelper.SysEnviroment.isFixPrint = checkBox7.Checked;
                        // 写文件
                        dbHelper.SysEnviroment.optionSetting.isFixPrint = dbHelper.Common.boolToStr(this.checkBox7.Checked);
                        break;
                    case "cbPrtEnName":
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isPrintEnName) break;
                        dbHelper.SysEnviroment.isPrintEnName = cbPrtEnName.Checked;
                        dbHelper.SysEnviroment.optionSetting.isPrintEnName = dbHelper.Common.boolToStr(this.cbPrtEnName.Checked);
                        break;
                    case "cbCutOver":
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isCutOverLen) break;
                        dbHelper.SysEnviroment.isCutOverLen = cbCutOver.Checked;
                        dbHelper.SysEnviroment.optionSetting.isCutOverLen = dbHelper.Common.boolToStr(this.cbCutOver.Checked);
                        break;
                    case "checkBox8":   // 使用外接蜂鸣器
                        if ((cb as DevComponents.DotNetBar.Controls.CheckBoxX).Checked == dbHelper.SysEnviroment.isUseAlarmAlert) break;
                        dbHelper.SysEnviroment.isUseAlarmAlert = checkBox8.Checked;
                        dbHelper.SysEnviroment.optionSetting.isUseAlarmAlert = dbHelper.Common.boolToStr(this.checkBox8.Checked);
                        break;
						
					// 传菜打印设置 start
                    case "loutIntegerInput":
                        // Row-spacing cases: the value is stored as an int in SysEnviroment and as
                        // its decimal string in optionSetting.
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.loutPrintLows) break;
                        dbHelper.SysEnviroment.loutPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.loutPrintLows = Convert.ToString(dbHelper.SysEnviroment.loutPrintLows);
                        break;
                    case "fintegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.fdPrintLows) break;
                        dbHelper.SysEnviroment.fdPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.fdPrintLows = Convert.ToString(dbHelper.SysEnviroment.fdPrintLows);
                        break;
                    case "cmsgIntegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.cmsgdPrintLows) break;
                        dbHelper.SysEnviroment.cmsgdPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.cmsgdPrintLows = Convert.ToString(dbHelper.SysEnviroment.cmsgdPrintLows);
                        break;
                    case "kintegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.kdPrintLows) break;
                        dbHelper.SysEnviroment.kdPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.kdPrintLows = Convert.ToString(dbHelper.SysEnviroment.kdPrintLows);
                        break;
                    case "kfoIntegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.kfPrintLows) break;
                        dbHelper.SysEnviroment.kfPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.kfPrintLows = Convert.ToString(dbHelper.SysEnviroment.kfPrintLows);
                        break;
                    case "khzIntegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.hzPrintLows) break;
                        dbHelper.SysEnviroment.hzPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.hzPrintLows = Convert.ToString(dbHelper.SysEnviroment.hzPrintLows);
                        break;
                    case "hdIntegerInput":
                        if ((cb as DevComponents.Editors.IntegerInput).Value == dbHelper.SysEnviroment.hdPrintLows) break;
                        dbHelper.SysEnviroment.hdPrintLows = (cb as DevComponents.Editors.IntegerInput).Value;
                        dbHelper.SysEnviroment.optionSetting.hdPrintLows = Convert.ToString(dbHelper.SysEnviroment.hdPrintLows);
                        break;
					// 传菜打印设置 end
                    default: break;
                }
                // This runs after every handled event, even when the case broke early because
                // nothing changed. So any change event after loading makes isModified return true.
                modifiedOptions[0] = cb.Name;
            }
            catch (Exception ex)
            {
                // Any exception is shown with its full text, and the recording line above is then
                // skipped.
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The side bar's MouseCaptureChanged event is the point where clicks and drags on the
        /// format items are checked. The format string is rebuilt from the current order and check
        /// states and acted on only if it differs from the last known value. For example, dragging
        /// price ahead of name turns "name#price" into "price#name".
        /// </summary>
        private void sideBar1_MouseCaptureChanged(object sender, EventArgs e)
        {
            if (isInit) return;
            string kf = this.getKitchenDetailForm();
            if (kf != kitchenDetailForm)
            {
                // If every item is unchecked, kf is empty and Split yields a one-element array
                // holding an empty string.
                dbHelper.SysEnviroment.kitchenDetailForm = kf.Split('#');
                dbHelper.SysEnviroment.optionSetting.kitchenDetailForm = kf;
                // Updates the baseline so repeated events without a real change do nothing. Slot 1
                // of modifiedOptions marks the format as changed for the close prompt.
                kitchenDetailForm = modifiedOptions[1] = kf;
            }
        }

        //厨打格式配置
        private string getKitchenDetailForm()
        {
            // Walks the items in their current display order and appends the Name of each checked
            // item with a trailing '#'.
            string ret = string.Empty;
            for (int i = 0; i < sideBarPanelItem1.SubItems.Count; i++)
            {
                if ((sideBarPanelItem1.SubItems[i] as CheckBoxItem).Checked) ret += (sideBarPanelItem1.SubItems[i].Name + "#");
            }
            // Drops the final separator. Example: name, number and price checked with unit
            // unchecked gives "name#number#price#", which becomes "name#number#price". An empty
            // result stays empty.
            if (ret.Length > 0 && ret.Substring(ret.Length - 1, 1) == "#") ret = ret.Substring(0, ret.Length - 1);
            
            return ret;
        }

        //保存，关闭属性设置窗口
        private void button1_Click(object sender, EventArgs e)
        {
            // Path to the settings file that this handler overwrites.
            string optFile = dbHelper.SysEnviroment.currentDirectory + "\\setting.json";

            try
            {
                // 保存配置到文件
                string optjsonSave = JsonConvert.SerializeObject(dbHelper.SysEnviroment.optionSetting, Formatting.Indented);

                // Overwrites the whole file with indented JSON of optionSetting. It contains every
                // setting, not only the ones changed in this session.
                File.WriteAllText(optFile, optjsonSave);
                MessageBox.Show("保存成功，立即生效！", "提示", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Clears the change record before closing, so the FormClosing handler raised by
                // the Close below does not prompt again.
                modifiedOptions = new string[12];
                //关闭窗口
               this.button3_Click(sender, e);
            }
            catch (System.Exception ex)
            {
                // On failure the error is logged and shown, the form stays open and the change
                // record is kept.
                dbHelper.LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name,
                    "sysoption配置信息保存失败\r\n" + ex.ToString());
                MessageBox.Show("保存失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //关闭属性设置窗口
        private void button3_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which may still offer to save recorded changes.
            this.Close();
        }

        // 判断开关修改
        bool isModified()
        {
            // Returns true when any slot holds a non-empty string; slot 0 is set by option_Changed
            // and slot 1 by the format handler.
            bool mod = false;
            foreach (string s in modifiedOptions)
            {
                if (s != null && s.Length > 0) 
                {
                    mod = true; break;
                }
            }
            return mod;
        }
        #endregion

        private void checkBoxX1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void panelEx1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the designer container when present, then lets the base form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        /// <summary>
        /// Builds the layout and wires every editable control's change event to option_Changed. It
        /// connects the side bar to the format handler, the "保存" panel to button1_Click and the
        /// "退出" panel to button3_Click. Designer defaults such as Value 7 and 3, and the item order
        /// name, number, unit, price, are replaced with stored settings in the Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.checkBox6 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBox7 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBox4 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBox2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.labelX5 = new DevComponents.DotNetBar.LabelX();
            this.textBox8 = new DevComponents.Editors.IntegerInput();
            this.textBox1 = new DevComponents.Editors.IntegerInput();
            this.sideBar1 = new DevComponents.DotNetBar.SideBar();
            this.sideBarPanelItem1 = new DevComponents.DotNetBar.SideBarPanelItem();
            this.name = new DevComponents.DotNetBar.CheckBoxItem();
            this.number = new DevComponents.DotNetBar.CheckBoxItem();
            this.unit = new DevComponents.DotNetBar.CheckBoxItem();
            this.price = new DevComponents.DotNetBar.CheckBoxItem();
            this.labelX7 = new DevComponents.DotNetBar.LabelX();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.comboBox1 = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.khzIntegerInput = new DevComponents.Editors.IntegerInput();
            this.khzLabel = new System.Windows.Forms.Label();
            this.kfoIntegerInput = new DevComponents.Editors.IntegerInput();
            this.kfoLabel = new System.Windows.Forms.Label();
            this.kintegerInput = new DevComponents.Editors.IntegerInput();
            this.klabel = new System.Windows.Forms.Label();
            this.cmsgIntegerInput = new DevComponents.Editors.IntegerInput();
            this.cmsgLabel = new System.Windows.Forms.Label();
            this.fintegerInput = new DevComponents.Editors.IntegerInput();
            this.flabel = new System.Windows.Forms.Label();
            this.loutLabel = new System.Windows.Forms.Label();
            this.loutIntegerInput = new DevComponents.Editors.IntegerInput();
            this.checkBox8 = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbCutOver = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.cbPrtEnName = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.panelEx2 = new DevComponents.DotNetBar.PanelEx();
            this.panelEx3 = new DevComponents.DotNetBar.PanelEx();
            this.hdoLabel = new System.Windows.Forms.Label();
            this.hdIntegerInput = new DevComponents.Editors.IntegerInput();
            this.panel1.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panelEx2);
            this.panel1.Controls.Add(this.panelEx3);
            this.panel1.Controls.Add(this.panelEx1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Size = new System.Drawing.Size(575, 428);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 12F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(491, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(40, 16);
            this.label4.TabIndex = 104;
            this.label4.Text = "8.64";
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.BackColor = System.Drawing.Color.Transparent;
            this.checkBox6.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.checkBox6.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.checkBox6.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox6.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox6.Location = new System.Drawing.Point(14, 15);
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size(165, 21);
            this.checkBox6.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.checkBox6.TabIndex = 93;
            this.checkBox6.Text = "<font color=\"#000000\">启用免丢单解决方案</font>";
            this.checkBox6.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.BackColor = System.Drawing.Color.Transparent;
            this.checkBox7.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.checkBox7.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.checkBox7.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox7.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox7.Location = new System.Drawing.Point(14, 201);
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size(53, 21);
            this.checkBox7.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.checkBox7.TabIndex = 94;
            this.checkBox7.Text = "<font color=\"#000000\">补打</font>";
            this.checkBox7.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.BackColor = System.Drawing.Color.Transparent;
            this.checkBox4.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.checkBox4.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.checkBox4.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox4.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox4.Location = new System.Drawing.Point(14, 64);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(181, 21);
            this.checkBox4.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.checkBox4.TabIndex = 97;
            this.checkBox4.Text = "<font color=\"#000000\">清单打印单菜间隔一行</font>";
            this.checkBox4.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.checkBox2.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.checkBox2.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox2.Location = new System.Drawing.Point(14, 117);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(117, 21);
            this.checkBox2.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.checkBox2.TabIndex = 99;
            this.checkBox2.Text = "<font color=\"#000000\">使用钱箱指令</font>";
            this.checkBox2.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            this.labelX2.BackColor = System.Drawing.Color.Transparent;
            this.labelX2.Font = new System.Drawing.Font("宋体", 12F);
            this.labelX2.ForeColor = System.Drawing.Color.Black;
            this.labelX2.Location = new System.Drawing.Point(247, 157);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(123, 21);
            this.labelX2.TabIndex = 92;
            this.labelX2.Text = "尝试重打上限：";
            // 
            // labelX3
            // 
            this.labelX3.AutoSize = true;
            this.labelX3.BackColor = System.Drawing.Color.Transparent;
            this.labelX3.Font = new System.Drawing.Font("宋体", 12F);
            this.labelX3.ForeColor = System.Drawing.Color.Black;
            this.labelX3.Location = new System.Drawing.Point(247, 119);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(123, 21);
            this.labelX3.TabIndex = 93;
            this.labelX3.Text = "日志保存天数：";
            // 
            // labelX4
            // 
            this.labelX4.AutoSize = true;
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            this.labelX4.Font = new System.Drawing.Font("宋体", 12F);
            this.labelX4.ForeColor = System.Drawing.Color.Black;
            this.labelX4.Location = new System.Drawing.Point(247, 62);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(90, 21);
            this.labelX4.TabIndex = 93;
            this.labelX4.Text = "菜品格式：";
            // 
            // labelX5
            // 
            this.labelX5.AutoSize = true;
            this.labelX5.BackColor = System.Drawing.Color.Transparent;
            this.labelX5.Font = new System.Drawing.Font("宋体", 12F);
            this.labelX5.ForeColor = System.Drawing.Color.Black;
            this.labelX5.Location = new System.Drawing.Point(247, 20);
            this.labelX5.Name = "labelX5";
            this.labelX5.Size = new System.Drawing.Size(74, 21);
            this.labelX5.TabIndex = 94;
            this.labelX5.Text = "本机IP：";
            // 
            // textBox8
            // 
            this.textBox8.BackColor = System.Drawing.Color.Transparent;
            this.textBox8.BackgroundStyle.Class = "DateTimeInputBackground";
            this.textBox8.Font = new System.Drawing.Font("宋体", 12F);
            this.textBox8.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.textBox8.Location = new System.Drawing.Point(358, 116);
            this.textBox8.LockUpdateChecked = true;
            this.textBox8.MaxValue = 60;
            this.textBox8.MinValue = 1;
            this.textBox8.Name = "textBox8";
            this.textBox8.ShowUpDown = true;
            this.textBox8.Size = new System.Drawing.Size(63, 26);
            this.textBox8.TabIndex = 92;
            this.textBox8.Value = 7;
            this.textBox8.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Transparent;
            this.textBox1.BackgroundStyle.Class = "DateTimeInputBackground";
            this.textBox1.Font = new System.Drawing.Font("宋体", 12F);
            this.textBox1.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.textBox1.Location = new System.Drawing.Point(358, 154);
            this.textBox1.LockUpdateChecked = true;
            this.textBox1.MaxValue = 10;
            this.textBox1.MinValue = 1;
            this.textBox1.Name = "textBox1";
            this.textBox1.ShowUpDown = true;
            this.textBox1.Size = new System.Drawing.Size(63, 26);
            this.textBox1.TabIndex = 92;
            this.textBox1.Value = 3;
            this.textBox1.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // sideBar1
            // 
            this.sideBar1.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.sideBar1.BorderStyle = DevComponents.DotNetBar.eBorderType.Etched;
            this.sideBar1.ExpandedPanel = this.sideBarPanelItem1;
            this.sideBar1.Font = new System.Drawing.Font("微软雅黑", 10F);
            this.sideBar1.Location = new System.Drawing.Point(327, 53);
            this.sideBar1.Name = "sideBar1";
            this.sideBar1.Panels.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.sideBarPanelItem1});
            this.sideBar1.Size = new System.Drawing.Size(221, 39);
            this.sideBar1.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.sideBar1.TabIndex = 93;
            this.sideBar1.Text = "sideBar1";
            this.sideBar1.UsingSystemColors = true;
            this.sideBar1.MouseCaptureChanged += new System.EventHandler(this.sideBar1_MouseCaptureChanged);
            // 
            // sideBarPanelItem1
            // 
            this.sideBarPanelItem1.EnableScrollButtons = false;
            this.sideBarPanelItem1.LayoutType = DevComponents.DotNetBar.eSideBarLayoutType.MultiColumn;
            this.sideBarPanelItem1.Name = "sideBarPanelItem1";
            this.sideBarPanelItem1.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.name,
            this.number,
            this.unit,
            this.price});
            // 
            // name
            // 
            this.name.Name = "name";
            this.name.Text = "菜名";
            // 
            // number
            // 
            this.number.Name = "number";
            this.number.Text = "数量";
            // 
            // unit
            // 
            this.unit.Name = "unit";
            this.unit.Text = "单位";
            // 
            // price
            // 
            this.price.Name = "price";
            this.price.Text = "单价";
            // 
            // labelX7
            // 
            this.labelX7.AutoSize = true;
            this.labelX7.ForeColor = System.Drawing.Color.RoyalBlue;
            this.labelX7.Location = new System.Drawing.Point(14, 42);
            this.labelX7.Name = "labelX7";
            this.labelX7.Size = new System.Drawing.Size(149, 16);
            this.labelX7.TabIndex = 96;
            this.labelX7.Text = "(只对新北洋和Epson有效)";
            // 
            // labelX6
            // 
            this.labelX6.AutoSize = true;
            this.labelX6.ForeColor = System.Drawing.Color.Black;
            this.labelX6.Location = new System.Drawing.Point(418, 86);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(130, 16);
            this.labelX6.TabIndex = 96;
            this.labelX6.Text = "(用鼠标拖动调整顺序)";
            // 
            // comboBox1
            // 
            this.comboBox1.DisplayMember = "Text";
            this.comboBox1.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox1.Font = new System.Drawing.Font("宋体", 12F);
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.ItemHeight = 19;
            this.comboBox1.Location = new System.Drawing.Point(326, 16);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(155, 25);
            this.comboBox1.TabIndex = 93;
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.option_Changed);
            // 
            // panelEx1
            // 
            this.panelEx1.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx1.Controls.Add(this.hdIntegerInput);
            this.panelEx1.Controls.Add(this.hdoLabel);
            this.panelEx1.Controls.Add(this.khzIntegerInput);
            this.panelEx1.Controls.Add(this.khzLabel);
            this.panelEx1.Controls.Add(this.kfoIntegerInput);
            this.panelEx1.Controls.Add(this.kfoLabel);
            this.panelEx1.Controls.Add(this.kintegerInput);
            this.panelEx1.Controls.Add(this.klabel);
            this.panelEx1.Controls.Add(this.cmsgIntegerInput);
            this.panelEx1.Controls.Add(this.cmsgLabel);
            this.panelEx1.Controls.Add(this.fintegerInput);
            this.panelEx1.Controls.Add(this.flabel);
            this.panelEx1.Controls.Add(this.loutLabel);
            this.panelEx1.Controls.Add(this.loutIntegerInput);
            this.panelEx1.Controls.Add(this.checkBox8);
            this.panelEx1.Controls.Add(this.cbCutOver);
            this.panelEx1.Controls.Add(this.labelX6);
            this.panelEx1.Controls.Add(this.cbPrtEnName);
            this.panelEx1.Controls.Add(this.sideBar1);
            this.panelEx1.Controls.Add(this.comboBox1);
            this.panelEx1.Controls.Add(this.textBox1);
            this.panelEx1.Controls.Add(this.textBox8);
            this.panelEx1.Controls.Add(this.labelX3);
            this.panelEx1.Controls.Add(this.checkBox2);
            this.panelEx1.Controls.Add(this.labelX7);
            this.panelEx1.Controls.Add(this.checkBox4);
            this.panelEx1.Controls.Add(this.labelX5);
            this.panelEx1.Controls.Add(this.checkBox7);
            this.panelEx1.Controls.Add(this.labelX4);
            this.panelEx1.Controls.Add(this.labelX2);
            this.panelEx1.Controls.Add(this.checkBox6);
            this.panelEx1.Controls.Add(this.label4);
            this.panelEx1.Location = new System.Drawing.Point(11, 12);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(553, 362);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.Color = System.Drawing.SystemColors.Control;
            this.panelEx1.Style.BackColor2.Color = System.Drawing.SystemColors.Control;
            this.panelEx1.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx1.Style.BorderColor.Color = System.Drawing.Color.SteelBlue;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 108;
            this.panelEx1.Click += new System.EventHandler(this.panelEx1_Click);
            // 
            // khzIntegerInput
            // 
            this.khzIntegerInput.BackColor = System.Drawing.Color.Transparent;
            this.khzIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.khzIntegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.khzIntegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.khzIntegerInput.Location = new System.Drawing.Point(454, 291);
            this.khzIntegerInput.LockUpdateChecked = true;
            this.khzIntegerInput.MaxValue = 10;
            this.khzIntegerInput.MinValue = 0;
            this.khzIntegerInput.Name = "khzIntegerInput";
            this.khzIntegerInput.ShowUpDown = true;
            this.khzIntegerInput.Size = new System.Drawing.Size(63, 26);
            this.khzIntegerInput.TabIndex = 119;
            this.khzIntegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // khzLabel
            // 
            this.khzLabel.AutoSize = true;
            this.khzLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.khzLabel.Location = new System.Drawing.Point(278, 294);
            this.khzLabel.Name = "khzLabel";
            this.khzLabel.Size = new System.Drawing.Size(160, 16);
            this.khzLabel.TabIndex = 118;
            this.khzLabel.Text = "汇总单打印间隔行数:";
            // 
            // kfoIntegerInput
            // 
            this.kfoIntegerInput.BackColor = System.Drawing.Color.Transparent;
            this.kfoIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.kfoIntegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.kfoIntegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.kfoIntegerInput.Location = new System.Drawing.Point(188, 290);
            this.kfoIntegerInput.LockUpdateChecked = true;
            this.kfoIntegerInput.MaxValue = 10;
            this.kfoIntegerInput.MinValue = 0;
            this.kfoIntegerInput.Name = "kfoIntegerInput";
            this.kfoIntegerInput.ShowUpDown = true;
            this.kfoIntegerInput.Size = new System.Drawing.Size(63, 26);
            this.kfoIntegerInput.TabIndex = 117;
            this.kfoIntegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // kfoLabel
            // 
            this.kfoLabel.AutoSize = true;
            this.kfoLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.kfoLabel.Location = new System.Drawing.Point(11, 292);
            this.kfoLabel.Name = "kfoLabel";
            this.kfoLabel.Size = new System.Drawing.Size(152, 16);
            this.kfoLabel.TabIndex = 116;
            this.kfoLabel.Text = "总单5打印间隔行数:";
            // 
            // kintegerInput
            // 
            this.kintegerInput.BackColor = System.Drawing.Color.Transparent;
            this.kintegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.kintegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.kintegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.kintegerInput.Location = new System.Drawing.Point(454, 260);
            this.kintegerInput.LockUpdateChecked = true;
            this.kintegerInput.MaxValue = 10;
            this.kintegerInput.MinValue = 0;
            this.kintegerInput.Name = "kintegerInput";
            this.kintegerInput.ShowUpDown = true;
            this.kintegerInput.Size = new System.Drawing.Size(63, 26);
            this.kintegerInput.TabIndex = 115;
            this.kintegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // klabel
            // 
            this.klabel.AutoSize = true;
            this.klabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.klabel.Location = new System.Drawing.Point(278, 265);
            this.klabel.Name = "klabel";
            this.klabel.Size = new System.Drawing.Size(152, 16);
            this.klabel.TabIndex = 114;
            this.klabel.Text = "总单4打印间隔行数:";
            // 
            // cmsgIntegerInput
            // 
            this.cmsgIntegerInput.BackColor = System.Drawing.Color.Transparent;
            this.cmsgIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.cmsgIntegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.cmsgIntegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.cmsgIntegerInput.Location = new System.Drawing.Point(188, 259);
            this.cmsgIntegerInput.LockUpdateChecked = true;
            this.cmsgIntegerInput.MaxValue = 10;
            this.cmsgIntegerInput.MinValue = 0;
            this.cmsgIntegerInput.Name = "cmsgIntegerInput";
            this.cmsgIntegerInput.ShowUpDown = true;
            this.cmsgIntegerInput.Size = new System.Drawing.Size(63, 26);
            this.cmsgIntegerInput.TabIndex = 113;
            this.cmsgIntegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // cmsgLabel
            // 
            this.cmsgLabel.AutoSize = true;
            this.cmsgLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cmsgLabel.Location = new System.Drawing.Point(10, 262);
            this.cmsgLabel.Name = "cmsgLabel";
            this.cmsgLabel.Size = new System.Drawing.Size(152, 16);
            this.cmsgLabel.TabIndex = 112;
            this.cmsgLabel.Text = "总单3打印间隔行数:";
            // 
            // fintegerInput
            // 
            this.fintegerInput.BackColor = System.Drawing.Color.Transparent;
            this.fintegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.fintegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.fintegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.fintegerInput.Location = new System.Drawing.Point(454, 228);
            this.fintegerInput.LockUpdateChecked = true;
            this.fintegerInput.MaxValue = 10;
            this.fintegerInput.MinValue = 0;
            this.fintegerInput.Name = "fintegerInput";
            this.fintegerInput.ShowUpDown = true;
            this.fintegerInput.Size = new System.Drawing.Size(63, 26);
            this.fintegerInput.TabIndex = 111;
            this.fintegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // flabel
            // 
            this.flabel.AutoSize = true;
            this.flabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.flabel.Location = new System.Drawing.Point(278, 233);
            this.flabel.Name = "flabel";
            this.flabel.Size = new System.Drawing.Size(176, 16);
            this.flabel.TabIndex = 110;
            this.flabel.Text = "清单总单打印间隔行数:";
            // 
            // loutLabel
            // 
            this.loutLabel.AutoSize = true;
            this.loutLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.loutLabel.Location = new System.Drawing.Point(11, 232);
            this.loutLabel.Name = "loutLabel";
            this.loutLabel.Size = new System.Drawing.Size(176, 16);
            this.loutLabel.TabIndex = 109;
            this.loutLabel.Text = "传菜总单打印间隔行数:";
            // 
            // loutIntegerInput
            // 
            this.loutIntegerInput.BackColor = System.Drawing.Color.Transparent;
            this.loutIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.loutIntegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.loutIntegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.loutIntegerInput.Location = new System.Drawing.Point(188, 228);
            this.loutIntegerInput.LockUpdateChecked = true;
            this.loutIntegerInput.MaxValue = 10;
            this.loutIntegerInput.MinValue = 0;
            this.loutIntegerInput.Name = "loutIntegerInput";
            this.loutIntegerInput.ShowUpDown = true;
            this.loutIntegerInput.Size = new System.Drawing.Size(63, 26);
            this.loutIntegerInput.TabIndex = 108;
            this.loutIntegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // checkBox8
            // 
            this.checkBox8.AutoSize = true;
            this.checkBox8.BackColor = System.Drawing.Color.Transparent;
            this.checkBox8.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.checkBox8.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.checkBox8.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox8.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.checkBox8.Location = new System.Drawing.Point(14, 91);
            this.checkBox8.Name = "checkBox8";
            this.checkBox8.Size = new System.Drawing.Size(133, 21);
            this.checkBox8.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.checkBox8.TabIndex = 107;
            this.checkBox8.Text = "<font color=\"#000000\">使用外接蜂鸣器</font>";
            this.checkBox8.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // cbCutOver
            // 
            this.cbCutOver.AutoSize = true;
            this.cbCutOver.BackColor = System.Drawing.Color.Transparent;
            this.cbCutOver.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.cbCutOver.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.cbCutOver.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbCutOver.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbCutOver.Location = new System.Drawing.Point(14, 173);
            this.cbCutOver.Name = "cbCutOver";
            this.cbCutOver.Size = new System.Drawing.Size(117, 21);
            this.cbCutOver.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.cbCutOver.TabIndex = 106;
            this.cbCutOver.Text = "<font color=\"#000000\">截断超长文字</font>";
            this.cbCutOver.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // cbPrtEnName
            // 
            this.cbPrtEnName.AutoSize = true;
            this.cbPrtEnName.BackColor = System.Drawing.Color.Transparent;
            this.cbPrtEnName.BackgroundStyle.BackgroundImagePosition = DevComponents.DotNetBar.eStyleBackgroundImage.Tile;
            this.cbPrtEnName.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.cbPrtEnName.Cursor = System.Windows.Forms.Cursors.Default;
            this.cbPrtEnName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cbPrtEnName.Location = new System.Drawing.Point(14, 145);
            this.cbPrtEnName.Name = "cbPrtEnName";
            this.cbPrtEnName.Size = new System.Drawing.Size(117, 21);
            this.cbPrtEnName.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.cbPrtEnName.TabIndex = 105;
            this.cbPrtEnName.Text = "<font color=\"#000000\">打印英文菜名</font>";
            this.cbPrtEnName.CheckedChanged += new System.EventHandler(this.option_Changed);
            // 
            // panelEx2
            // 
            this.panelEx2.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx2.Font = new System.Drawing.Font("宋体", 16F);
            this.panelEx2.Location = new System.Drawing.Point(470, 380);
            this.panelEx2.Name = "panelEx2";
            this.panelEx2.Size = new System.Drawing.Size(89, 37);
            this.panelEx2.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx2.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx2.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx2.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelEx2.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx2.Style.GradientAngle = 90;
            this.panelEx2.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.StyleMouseDown.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.panelEx2.StyleMouseDown.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.panelEx2.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.panelEx2.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.panelEx2.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx2.StyleMouseOver.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground;
            this.panelEx2.StyleMouseOver.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground2;
            this.panelEx2.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBorder;
            this.panelEx2.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotText;
            this.panelEx2.TabIndex = 114;
            this.panelEx2.Text = "退出";
            this.panelEx2.Click += new System.EventHandler(this.button3_Click);
            // 
            // panelEx3
            // 
            this.panelEx3.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelEx3.Font = new System.Drawing.Font("宋体", 16F);
            this.panelEx3.Location = new System.Drawing.Point(358, 380);
            this.panelEx3.Name = "panelEx3";
            this.panelEx3.Size = new System.Drawing.Size(89, 37);
            this.panelEx3.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx3.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx3.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.panelEx3.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.panelEx3.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx3.Style.GradientAngle = 90;
            this.panelEx3.StyleMouseDown.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.StyleMouseDown.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.panelEx3.StyleMouseDown.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.panelEx3.StyleMouseDown.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBorder;
            this.panelEx3.StyleMouseDown.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedText;
            this.panelEx3.StyleMouseOver.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx3.StyleMouseOver.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground;
            this.panelEx3.StyleMouseOver.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBackground2;
            this.panelEx3.StyleMouseOver.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotBorder;
            this.panelEx3.StyleMouseOver.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemHotText;
            this.panelEx3.TabIndex = 113;
            this.panelEx3.Text = "保存";
            this.panelEx3.Click += new System.EventHandler(this.button1_Click);
            // 
            // hdoLabel
            // 
            this.hdoLabel.AutoSize = true;
            this.hdoLabel.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.hdoLabel.Location = new System.Drawing.Point(11, 324);
            this.hdoLabel.Name = "hdoLabel";
            this.hdoLabel.Size = new System.Drawing.Size(144, 16);
            this.hdoLabel.TabIndex = 120;
            this.hdoLabel.Text = "合并打印间隔行数:";
            // 
            // hdIntegerInput
            // 
            this.hdIntegerInput.BackColor = System.Drawing.Color.Transparent;
            this.hdIntegerInput.BackgroundStyle.Class = "DateTimeInputBackground";
            this.hdIntegerInput.Font = new System.Drawing.Font("宋体", 12F);
            this.hdIntegerInput.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Center;
            this.hdIntegerInput.Location = new System.Drawing.Point(188, 321);
            this.hdIntegerInput.LockUpdateChecked = true;
            this.hdIntegerInput.MaxValue = 10;
            this.hdIntegerInput.MinValue = 0;
            this.hdIntegerInput.Name = "hdIntegerInput";
            this.hdIntegerInput.ShowUpDown = true;
            this.hdIntegerInput.Size = new System.Drawing.Size(63, 26);
            this.hdIntegerInput.TabIndex = 121;
            this.hdIntegerInput.ValueChanged += new System.EventHandler(this.option_Changed);
            // 
            // SysoptionConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(575, 428);
            this.MaximizeBox = false;
            this.Name = "SysoptionConfig";
            this.Text = "常规设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SysoptionConfig_FormClosing);
            this.Load += new System.EventHandler(this.SysoptionConfig_Load);
            this.panel1.ResumeLayout(false);
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }

}

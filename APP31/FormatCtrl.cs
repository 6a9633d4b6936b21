/*
 * Edits the per-bill print format. Picking a bill type in the combo box loads that type's Style
 * JSON file into a two-column grid (line key, format code) and three barcode text boxes. Save
 * writes the edited values back into the same Style object, overwrites the file, and calls
 * SysEnviroment.getHtFormatList before reporting success. Grid rows and Style properties are
 * matched by reflection on the names in lineKeys, so every key must name a string property of
 * Style.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using dbHelper;
using Newtonsoft.Json;

namespace APP31
{
    /// <summary>
    /// 小单格式设置：每行4位格式码(宽度、高度、对齐、颜色)，保存到 Style\*.json 后立即生效
    /// </summary>
    public class FormatCtrl : BaseForm
    {
        //单据类型及对应的格式文件
        private static readonly string[] billNames = { "普通分单", "厨房消息", "合并打单", "传菜总单", "清单总单", "厨师总单", "总单4", "总单5", "汇总单" };
        /// <summary>
        /// Parallel to billNames by index: the selected combo index picks the file name. For
        /// example, index 2 ("合并打单") maps to "H", which gives Style\H.json.
        /// </summary>
        private static readonly string[] billFiles = { "F", "C", "H", "1", "2", "3", "4", "5", "9" };
        //小单的各行
        private static readonly string[] lineKeys = { "id", "Fix", "backup", "top01", "top02", "top03", "top04", "top05", "top06", "top07", "top08", "top09", "top10", "dishes", "notes", "tail01", "tail02", "tail03" };

        private ComboBox cbBill;
        private DataGridView dgvLines;
        private TextBox tbBarWidth;
        private TextBox tbBarHeight;
        private TextBox tbBarHorizontal;
        private Button btnSave;
        /// <summary>
        /// The Style loaded for the selected bill. Save changes this same object in place, so any
        /// JSON properties that have no grid row keep their loaded values when the file is
        /// rewritten.
        /// </summary>
        private Style style;

        public FormatCtrl()
        {
            InitializeComponent();
        }

        private string styleFile()
        {
            // Relies on cbBill having a selection; InitializeComponent sets index 0, so an index
            // of -1 never reaches this method.
            return dbHelper.SysEnviroment.currentDirectory + @"\Style\" + billFiles[cbBill.SelectedIndex] + ".json";
        }

        private void cbBill_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A missing, unreadable or malformed file falls into the catch block. There the
                // error is logged and a default Style is used, so saving afterwards creates the
                // file from defaults.
                style = JsonConvert.DeserializeObject<Style>(File.ReadAllText(styleFile()));
            }
            catch (Exception ex)
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "读取小单格式出错！" + ex.ToString());
                style = new Style();
            }
            // A JSON file without a barcodePrint section would leave this null. Creating it keeps
            // the text boxes below and the save path from failing on it.
            if (style.barcodePrint == null) style.barcodePrint = new BarcodePrint();
            dgvLines.Rows.Clear();
            foreach (string key in lineKeys)
            {
                // GetProperty returns null for a key that Style does not have, and the GetValue
                // call then throws.
                dgvLines.Rows.Add(key, typeof(Style).GetProperty(key).GetValue(style, null));
            }
            tbBarWidth.Text = style.barcodePrint.Width;
            tbBarHeight.Text = style.barcodePrint.Height;
            tbBarHorizontal.Text = style.barcodePrint.Horizontal;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in dgvLines.Rows)
                {
                    // An empty cell holds null, so it is saved as an empty string. Other values
                    // are trimmed before they are stored.
                    typeof(Style).GetProperty((string)row.Cells[0].Value).SetValue(style, (row.Cells[1].Value ?? "").ToString().Trim(), null);
                }
                style.barcodePrint.Width = tbBarWidth.Text.Trim();
                style.barcodePrint.Height = tbBarHeight.Text.Trim();
                style.barcodePrint.Horizontal = tbBarHorizontal.Text.Trim();
                File.WriteAllText(styleFile(), JsonConvert.SerializeObject(style, Formatting.Indented));
                SysEnviroment.getHtFormatList();
                MessageBox.Show("保存成功，立即生效！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "小单格式保存失败\r\n" + ex.ToString());
                MessageBox.Show("保存失败！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private Label newLabel(string text, int x, int y)
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(x, y);
            label.Text = text;
            this.panel1.Controls.Add(label);
            return label;
        }

        private TextBox newTextBox(string name, int x, int y)
        {
            TextBox tb = new TextBox();
            tb.Location = new Point(x, y);
            tb.Name = name;
            tb.Size = new Size(50, 21);
            this.panel1.Controls.Add(tb);
            return tb;
        }

        /// <summary>
        /// SelectedIndex is set last on purpose: it raises SelectedIndexChanged, which fills
        /// dgvLines and the barcode boxes, so those controls must already exist.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbBill = new ComboBox();
            this.dgvLines = new DataGridView();
            this.btnSave = new Button();
            this.SuspendLayout();
            newLabel("小单类型：", 12, 15);
            this.cbBill.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbBill.Location = new Point(80, 12);
            this.cbBill.Name = "cbBill";
            this.cbBill.Size = new Size(150, 20);
            this.cbBill.Items.AddRange(billNames);
            this.cbBill.SelectedIndexChanged += new EventHandler(this.cbBill_SelectedIndexChanged);
            this.panel1.Controls.Add(this.cbBill);
            newLabel("格式码：宽度 高度 对齐(0左 1中 2右) 颜色(0黑 1红)", 12, 42);
            this.dgvLines.AllowUserToAddRows = false;
            this.dgvLines.AllowUserToDeleteRows = false;
            this.dgvLines.ColumnCount = 2;
            this.dgvLines.Columns[0].HeaderText = "行";
            this.dgvLines.Columns[0].ReadOnly = true;
            this.dgvLines.Columns[1].HeaderText = "格式码";
            this.dgvLines.Location = new Point(12, 62);
            this.dgvLines.Name = "dgvLines";
            this.dgvLines.RowHeadersVisible = false;
            this.dgvLines.Size = new Size(300, 420);
            this.panel1.Controls.Add(this.dgvLines);
            newLabel("条码 宽：", 12, 497);
            this.tbBarWidth = newTextBox("tbBarWidth", 70, 494);
            newLabel("高：", 125, 497);
            this.tbBarHeight = newTextBox("tbBarHeight", 155, 494);
            newLabel("对齐：", 210, 497);
            this.tbBarHorizontal = newTextBox("tbBarHorizontal", 250, 494);
            this.btnSave.Location = new Point(232, 525);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 28);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.panel1.Controls.Add(this.btnSave);
            this.ClientSize = new Size(326, 565);
            this.Name = "FormatCtrl";
            this.Text = "小单格式";
            this.cbBill.SelectedIndex = 0;
            this.ResumeLayout(false);
        }
    }
}

/*
 * Shows the printer types returned by PrinterTest.GetPrinterType in an editable grid and saves one
 * row at a time. On Load, each PrinterAttr is copied into an all-string DataTable that is bound to
 * dgvTypes. On Save, the current row's cells are copied back into the PrinterAttr with the same
 * code, and PrinterAttr.UpdateAttr is called on that object. printerAttrList is the state the two
 * handlers share.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using dbHelper;

namespace APP31
{
    /// <summary>
    /// 打印机属性：列出后台的打印机类型，修改后通过 PrinterAttr.UpdateAttr 保存
    /// </summary>
    public class PrinterAttributes : BaseForm
    {
        private DataGridView dgvTypes;
        private Button btnSave;
        /// <summary>
        /// Filled in Load. Save edits the matching entry in place, so later saves in the same
        /// session see earlier changes.
        /// </summary>
        private ArrayList printerAttrList;

        public PrinterAttributes()
        {
            InitializeComponent();
        }

        private void PrinterAttributes_Load(object sender, EventArgs e)
        {
            try
            {
                printerAttrList = PrinterTest.GetPrinterType();
                DataTable dt = new DataTable();
                // These column names are read again by name in btnSave_Click; renaming one here
                // means renaming it there too.
                foreach (string column in new string[] { "code", "id", "type", "object", "printercmd", "dishlen", "numlen", "unitlen", "linelen", "pricelen", "printspeed", "printport", "sleep", "maxlooptimes" })
                {
                    dt.Columns.Add(column, typeof(string));
                }
                foreach (PrinterAttr pa in printerAttrList)
                {
                    dt.Rows.Add(pa.code, pa.id, pa.ptype, pa._object, pa.PrinterCommand, pa.DishLen, pa.NumLen, pa.UnitLen, pa.LineLen, pa.PriceLen, pa.PrintSpeed, pa.PrinterPort, pa.Sleep, pa.MaxLoopTimes);
                }
                dgvTypes.DataSource = dt;
                // code is kept read-only because it is the key that Save uses to find the
                // PrinterAttr to update.
                dgvTypes.Columns["code"].ReadOnly = true;
                dgvTypes.Columns["id"].ReadOnly = true;
            }
            catch (Exception ex)
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "获取打印机类型出错！" + ex.ToString());
                MessageBox.Show("获取打印机类型出错！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            if (dgvTypes.CurrentRow == null) return;
            // EndEdit commits a cell that is still being edited, so its new value is in the row
            // before it is copied. Only the current row is saved; edits in other rows are not
            // written.
            dgvTypes.EndEdit();
            DataRowView row = (DataRowView)dgvTypes.CurrentRow.DataBoundItem;
            PrinterAttr pa = null;
            foreach (PrinterAttr item in printerAttrList)
            {
                // The loop does not stop at the first hit, so if several entries share a code, the
                // last one is updated.
                if (item.code == row["code"].ToString()) pa = item;
            }
            pa.ptype = row["type"].ToString();
            pa._object = row["object"].ToString();
            pa.PrinterCommand = row["printercmd"].ToString();
            pa.DishLen = row["dishlen"].ToString();
            pa.NumLen = row["numlen"].ToString();
            pa.UnitLen = row["unitlen"].ToString();
            pa.LineLen = row["linelen"].ToString();
            pa.PriceLen = row["pricelen"].ToString();
            pa.PrintSpeed = row["printspeed"].ToString();
            pa.PrinterPort = row["printport"].ToString();
            pa.Sleep = row["sleep"].ToString();
            pa.MaxLoopTimes = row["maxlooptimes"].ToString();
            try
            {
                pa.UpdateAttr();
                MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "打印机属性保存失败\r\n" + ex.ToString());
                MessageBox.Show("保存失败！" + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.dgvTypes = new DataGridView();
            this.btnSave = new Button();
            this.SuspendLayout();
            this.dgvTypes.AllowUserToAddRows = false;
            this.dgvTypes.AllowUserToDeleteRows = false;
            this.dgvTypes.Location = new Point(12, 12);
            this.dgvTypes.MultiSelect = false;
            this.dgvTypes.Name = "dgvTypes";
            this.dgvTypes.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.dgvTypes.Size = new Size(760, 300);
            this.btnSave.Location = new Point(692, 322);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(80, 28);
            this.btnSave.Text = "保存";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.panel1.Controls.Add(this.dgvTypes);
            this.panel1.Controls.Add(this.btnSave);
            this.ClientSize = new Size(784, 362);
            this.Name = "PrinterAttributes";
            this.Text = "打印机属性";
            this.Load += new EventHandler(this.PrinterAttributes_Load);
            this.ResumeLayout(false);
        }
    }
}

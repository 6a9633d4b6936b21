/*
 * A Windows Forms screen for tracing kitchen-print jobs: for a 10-character main bill number it
 * loads that bill's dish-card rows on a worker thread and splits them across six grids by the
 * letter in changed1. It also fills two grids with every dish-card row and the dish-table rows.
 * The worker thread changes controls only through the delegates below and Invoke. The loaded rows
 * stay in dtAllDishes, so later filter changes only regroup them without another query.
 * Double-clicking a dish row writes a text report, 1.txt, of that dish's print settings and the
 * matching printer-thread log lines, then opens it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PrintAnalyze
{
    public partial class PrintAnalyze : BaseForm
    {
        #region 查询

        /// <summary>
        /// 查询
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            // The trimmed text must first pass Common.checkSqlStr and then be exactly 10
            // characters long; only then does a search start.
            if (!Common.checkSqlStr(comboBox2.Text.Trim()))
            {
                MessageBox.Show("主单号不合法！", "错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (comboBox2.Text.Trim().Length == 10)
            {
                // currentMenu takes the untrimmed text, although the length check above used the
                // trimmed text.
                currentMenu = comboBox2.Text;
                // checkCondition returns an empty string when the other filter inputs are
                // acceptable; any other value is shown as the error and stops the search.
                string ret = checkCondition();
                if ("" != ret)
                {
                    MessageBox.Show(ret, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // The query runs on its own thread so the form keeps painting; searchByMenu turns
                // the buttons off and back on itself.
                new Thread(searchByMenu).Start(currentMenu);
            }
            else
            {
                MessageBox.Show("主单号不正确！", "错误！", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #region 界面菜单基本操作

        
        /// <summary>
        /// Shared selection handler: a change in comboBox2 reloads the whole bill, and a change in
        /// any other control only re-filters the rows already in dtAllDishes.
        /// </summary>
        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While isStart is set, selection events are ignored and nothing is loaded.
            if (isStart)
            {
                return;
            }

            // buttonX1 is disabled for the whole of a searchByMenu run, so this check drops
            // selection changes made while a load is in progress.
            if (!buttonX1.Enabled)
            {
                return;
            }
            Control senderControl = (Control)sender;
            try
            {
                string ret = checkCondition();
                if ("" != ret)
                {
                    MessageBox.Show(ret, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if (senderControl.Name=="comboBox2")
                {
                    currentMenu = comboBox2.Text;
                    new Thread(searchByMenu).Start(currentMenu);
                    return;
                }
                else
                {
                    // Called on the UI thread here, so the Invoke calls inside updateSixDgvx run
                    // their delegates directly.
                    updateSixDgvx();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// These delegates let code on the worker thread reach grids, labels and controls through
        /// Control.Invoke, because WinForms controls may only be touched on the thread that created
        /// them.
        /// </summary>
        delegate void delSetDataGridViewX(DevComponents.DotNetBar.Controls.DataGridViewX dgvx, DataTable dt);
        delegate void delDeleteDgvx(DevComponents.DotNetBar.Controls.DataGridViewX dgvx);
        delegate void delSetLabelText(Label lb, string text);
        delegate void delSetControlEnable(Control c, bool enable);

        /// <summary>
        /// 获取当前菜单的相关操作
        /// </summary>
        /// <param name="param"></param>
        private void searchByMenu(object param)
        {
            // Runs on a background thread; param is the main bill number passed to Thread.Start.
            string menu = param.ToString();
            try
            {
                // Grids 7 and 8 are emptied before the query so no rows from the previous bill
                // stay visible if loading fails.
                this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX7 });
                this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX8 });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX1, false });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX2, false });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX3, false });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { comboBox2, false });

                // dtAllDishes is the shared cache that updateSixDgvx and the double-click report
                // filter; it is replaced before any grid is refilled.
                dtAllDishes = Common.getfromposdishcard(menu);
                updateSixDgvx();

                // ToTable gives grid 7 its own copy, sorted by date, so a later deleteDgvx on grid
                // 7 clears that copy and leaves dtAllDishes intact.
                setDgvxData(dataGridViewX7, new DataView(dtAllDishes, "1=1", "date asc", DataViewRowState.CurrentRows).ToTable(), "查询dishcard表里所有菜品信息完毕");
                setDgvxData(dataGridViewX8, Common.getfromposdish(menu), "查询dish表里所有菜品信息完毕");
            }
            catch (Exception ex)
            {
                // The error box is shown from the worker thread, not through Invoke.
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The finally block turns the controls back on whether the load worked or failed,
                // which also re-opens comboBox1_SelectedIndexChanged.
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX1, true });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX2, true });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { buttonX3, true });
                this.Invoke(new delSetControlEnable(setControlEnable), new object[] { comboBox2, true });
            }
        }


        /// <summary>
        /// Builds a step-by-step print analysis for the double-clicked dish row and opens it. The
        /// cells are read by fixed column position, so the report depends on the column order of
        /// the bound tables.
        /// </summary>
        private void dataGridViewX1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            StreamWriter sw = null;
            try
            {
                // RowIndex is -1 for a header click, which produces no report.
                if (e.RowIndex > -1)
                {
                    DevComponents.DotNetBar.Controls.DataGridViewX senderDgvx = (DevComponents.DotNetBar.Controls.DataGridViewX)sender;
                    int currentRow = e.RowIndex;

                    string strTableNo = senderDgvx.Rows[currentRow].Cells[0].Value.ToString(); //桌号
                    string strPluNo = senderDgvx.Rows[currentRow].Cells[2].Value.ToString().Trim(); //菜码
                    // The report is skipped when the dish code is a substring of "XYZ": for
                    // example "Y" gives 1 and "XY" gives 0, both skipped, while "A" gives -1 and
                    // goes on. An empty code also gives 0 and is skipped.
                    if (("XYZ").IndexOf(strPluNo.ToUpper()) > -1)
                    {
                        return;
                    }
                    string dishName = senderDgvx.Rows[currentRow].Cells[3].Value.ToString(); //菜名
                    string dishType = senderDgvx.Rows[currentRow].Cells[7].Value.ToString(); //菜类
                    // Cell 12 can hold several printer numbers separated by runs of '#'; step two
                    // reads one log per printer.
                    string[] dishPrinters = Common.splitStr(senderDgvx.Rows[currentRow].Cells[12].Value.ToString(), @"[#]+"); //打印机编号
                    string dishStationId = senderDgvx.Rows[currentRow].Cells[10].Value.ToString(); //站点号
                    string menu = senderDgvx.Rows[currentRow].Cells[13].Value.ToString(); //主单号

                    // The bill number is the default source for the log date; for dish-card rows a
                    // longer cell 14 value replaces it.
                    string dishMenuResultDate = menu;
                    string realPrintCode = senderDgvx.Rows[currentRow].Cells[4].Value.ToString().Trim(); //数量
                    // Rows from grid 8 come from the dish table, so only the other grids take the
                    // print code from the dish code and can use cell 14 as the date.
                    if (!(senderDgvx == dataGridViewX8))
                    {
                        // The print code is the second piece of the dish code split on '#', so a
                        // code with no '#' makes this index fail and lands in the outer catch.
                        realPrintCode = Common.splitStr(strPluNo, @"[#]+")[1];
                        string strChanged = ((senderDgvx.Rows[currentRow].Cells[14].Value) ?? "").ToString();
                        if (strChanged.Length > 10)
                        {
                            dishMenuResultDate = strChanged;
                        }
                    }
                    else
                    {
                        dishStationId = ""; //POS_DISH表没有站点信息
                    }

                    // The report file is deleted first so that AppendText starts an empty file
                    // instead of adding to the last report.
                    string file = Common.currentDirectory + @"\1.txt";
                    if (File.Exists(file))
                    {
                        File.Delete(file);
                    }
                    sw = File.AppendText(file);

                    sw.WriteLine(@"======================================以下分析结果仅供参考======================================");
                    sw.WriteLine(@"第一步：检查数据表中的厨打设置...(主单号：" + strTableNo + "；菜名：" + dishName + "；菜码：" + strPluNo + "；打印类型：" + dishType + ")");
                    // Failures in step one are written into the report instead of stopping it, so
                    // step two still runs.
                    try
                    {
                        DataTable dtdishconfig = Common.getdishconfig(strTableNo, realPrintCode, dishStationId);
                        if (dtdishconfig.Rows.Count > 0)
                        {
                            // Only the first settings row is used; its five columns hold the
                            // settings printed as sections 1 to 5.
                            string configresult1 = dtdishconfig.Rows[0][0].ToString().Trim();
                            string configresult2 = dtdishconfig.Rows[0][1].ToString().Trim();
                            string[] configresult3 = Common.splitStr(dtdishconfig.Rows[0][2].ToString().Trim(), @"[#]+");
                            string[] configresult4 = Common.splitStr(dtdishconfig.Rows[0][3].ToString().Trim(), @"[#]+");
                            string[] configresult5 = Common.splitStr(dtdishconfig.Rows[0][4].ToString().Trim(), @"[#]+");

                            sw.WriteLine(@"1. 普通分单打印机：");
                            sw.WriteLine("\t->" + configresult1);
                            sw.WriteLine(@"2. 菜品总单定义：");
                            // Column 1 is read as single-character flags: position 0 for the
                            // pass-out window, 1 for head chef, 2 for merged printing. A value
                            // shorter than three characters throws here and is reported by the
                            // catch below.
                            sw.WriteLine("\t->出菜口：" + configresult2.Substring(0, 1));
                            sw.WriteLine("\t->厨师长：" + configresult2.Substring(1, 1));
                            sw.WriteLine("\t->合并打单：" + configresult2.Substring(2, 1));
                            sw.WriteLine(@"3. 站点[" + dishStationId + "]总单定义(打印接口+立即打印+打印机编号)：");
                            // The station section is printed only when its value splits into
                            // exactly four parts; other counts leave the heading with no lines
                            // under it.
                            if (configresult3.Length == 4)
                            {
                                sw.WriteLine("\t->厨房出单：" + configresult3[0].Trim());
                                sw.WriteLine("\t->出菜口：" + configresult3[1].Trim());
                                sw.WriteLine("\t->厨师长：" + configresult3[2].Trim());
                                sw.WriteLine("\t->清单总单：" + configresult3[3].Trim());
                            }
                            sw.WriteLine(@"4. 营业点总单定义(立即打印+打印机编号)：");
                            // The business-point value must split into at least three parts and
                            // each kitchen part must be at least two characters, because the first
                            // two characters are dropped before printing.
                            sw.WriteLine("\t->出菜口：" + configresult4[0].Trim());
                            sw.WriteLine("\t->厨师长：" + configresult4[1].Trim());
                            sw.WriteLine("\t->清单总单：" + configresult4[2].Trim());
                            sw.WriteLine(@"5. 厨房总单定义(打印机编号)：");
                            sw.WriteLine("\t->出菜口：" + configresult5[0].Trim().Substring(2));
                            sw.WriteLine("\t->厨师长：" + configresult5[1].Trim().Substring(2));
                            sw.WriteLine(@"6. pos_dishcard里生成要打印的小单：");
                            // Picks every cached dish-card row whose code contains '#' followed by
                            // the print code, in date order, and lists its changed1 letter.
                            DataTable dtshow = new DataView(dtAllDishes, "code like '%#" + realPrintCode + "%'", "date asc", DataViewRowState.CurrentRows).ToTable();

                            if (dtshow != null && dtshow.Rows.Count > 0)
                            {
                                for (int ss = 0; ss < dtshow.Rows.Count; ss++)
                                {
                                    sw.WriteLine("\t->" + dtshow.Rows[ss]["changed1"].ToString());
                                }
                            }
                        }
                        else
                        {
                            sw.WriteLine("没有找到到菜品的厨打设置！");
                        }
                    }
                    catch (Exception exx)
                    {

                        sw.WriteLine("获取菜品的厨打设置出错！" + exx.ToString());
                    }
                    if (!(senderDgvx == dataGridViewX8))
                    {
                        sw.WriteLine(@"");
                        sw.WriteLine("第二步：查询厨打日志信息...");
                        // Convert.ToDateTime throws if the chosen text is not a date, and the
                        // outer catch then shows the error.
                        DateTime theDayOfRealPrint = Convert.ToDateTime(dishMenuResultDate);
                        string theLogFileSrc = "";
                        // The radio buttons choose which configured log folder is searched:
                        // radioButton2 the print logs, radioButton3 the print-exception logs,
                        // otherwise the general log folder.
                        if (radioButton2.Checked)
                        {
                            theLogFileSrc = dbHelper.SysEnviroment.logPrintDir;
                        }
                        else if (radioButton3.Checked)
                        {
                            theLogFileSrc = dbHelper.SysEnviroment.logPrintExceptionDir;
                        }
                        else
                        {
                            theLogFileSrc = dbHelper.SysEnviroment.logDir;
                        }
                        foreach (string dishPrinter in dishPrinters)
                        {
                            // Each printer has its own daily log: for printer "3" the path is the
                            // current directory, then the log folder, then "printerThread3", then
                            // the date as yyyyMMdd plus ".txt". The invariant culture keeps the
                            // digits fixed whatever the system locale.
                            string logFile = Common.currentDirectory
                            + theLogFileSrc
                            + Path.DirectorySeparatorChar + "printerThread"
                            + dishPrinter
                            + Path.DirectorySeparatorChar + theDayOfRealPrint.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo)
                            + ".txt";
                            List<string> logs = Common.getDishPrintLog(logFile, strTableNo, dishName, dishType);
                            sw.WriteLine(@"------------------------------打印机编号[" + dishPrinter
                                + "]---主单号[" + strTableNo
                                + "]---菜名[" + dishName
                                + "]---打印类型[" + dishType
                                + "]---From[" + theLogFileSrc
                                + "]---日期[" + theDayOfRealPrint.ToShortDateString() + "]------------------------");
                            sw.WriteLine(@" ");
                            foreach (string log in logs)
                            {
                                sw.WriteLine(log);
                            }
                        }
                    }
                    sw.WriteLine(@"=========================================厨打分析结束！=========================================");
                    // The writer is closed before the file is opened so all lines are on disk.
                    sw.Flush();
                    sw.Close();
                    try
                    {
                        // The report path is the program to start, so the shell opens it with the
                        // program linked to .txt files. WaitForExit blocks the UI thread until
                        // that viewer closes.
                        Process process = Process.Start(file, @"notopad.exe");
                        if (process != null)
                        {
                            process.WaitForExit();
                        }
                    }
                    catch (ArgumentException ae)
                    {
                        MessageBox.Show(ae.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                // Closes the report file if an error happened after it was opened, so the next
                // double-click can delete and rewrite it.
                if (sw != null) sw.Close();
                MessageBox.Show(ex.ToString(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region 辅助方法



        /// <summary>
        /// Clears the six status grids, then refills each from dtAllDishes by one changed1 letter
        /// plus the optional filters. Every filter is ANDed on, for example printerCode "5" gives
        /// "changed1='F' and printer1 like '%5%'" for grid 1.
        /// </summary>
        private void updateSixDgvx()
        {
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX1 });
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX2 });
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX3 });
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX4 });
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX5 });
            this.Invoke(new delDeleteDgvx(deleteDgvx), new object[] { dataGridViewX6 });
            // With no cached rows the six grids are left empty, which is also the result before
            // any search.
            if (dtAllDishes == null || dtAllDishes.Rows.Count == 0)
            {
                return;
            }
            string condition = "";
            if (printerCode.Length>0 )
            {
                condition=condition+" and printer1 like '%" + printerCode + "%'";
            }
            if (tableNoCondition.Length>0 )
            {
                condition=condition+" and tableno like '%" + tableNoCondition + "%'";
            }
            if (dishNameCondition.Length > 0)
            {
                condition = condition + " and name1 like '%" + dishNameCondition + "%'";
            }


            // Each setDgvxData call also overwrites label1, so after a full run the label shows
            // the kitchen-message text from the last grid.
            setDgvxData(dataGridViewX1, new DataView(dtAllDishes, "changed1='F'"+condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询普通分单完毕");
            setDgvxData(dataGridViewX2, new DataView(dtAllDishes, "changed1='B'"+condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询出菜口出单完毕");
            setDgvxData(dataGridViewX3, new DataView(dtAllDishes, "changed1='G'" + condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询清单总单完毕");
            setDgvxData(dataGridViewX4, new DataView(dtAllDishes, "changed1='K'" + condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询厨师长总单完毕");
            setDgvxData(dataGridViewX5, new DataView(dtAllDishes, "changed1='H'" + condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询合并打单完毕");
            setDgvxData(dataGridViewX6, new DataView(dtAllDishes, "changed1='R'" + condition, "date asc", DataViewRowState.CurrentRows).ToTable(), "查询厨房消息完毕");


        }


        /// <summary>
        /// 更新数据源
        /// </summary>
        /// <param name="dgvx"></param>
        /// <param name="dt"></param>
        /// <param name="labelTxt"></param>
        private void setDgvxData(DevComponents.DotNetBar.Controls.DataGridViewX dgvx, DataTable dt, string labelTxt)
        {
            // Both updates go through Invoke so this method can be called from the worker thread
            // or the UI thread.
            this.Invoke(new delSetDataGridViewX(setDataGridViewX), new object[] { dgvx, dt });
            this.Invoke(new delSetLabelText(setLabelText), new object[] { label1, labelTxt });
        }

        /// <summary>
        /// Binds the table, then replaces the changed1 code in column 8 with a readable print
        /// status on every grid except grid 8.
        /// </summary>
        private void setDataGridViewX(DevComponents.DotNetBar.Controls.DataGridViewX dgvx, DataTable dt)
        {
            dgvx.DataSource = dt;

            string changed = "";
            if (!(dgvx == dataGridViewX8))
            {
                for (int i = 0; i < dgvx.Rows.Count; i++)
                {
                    changed = ((dgvx.Rows[i].Cells[8].Value) ?? "").ToString().Trim();

                    // T and Z are tested before the letter list so that finished and in-progress
                    // rows are not reported as not yet printed.
                    if (changed == "T")
                    {
                        dgvx.Rows[i].Cells[8].Value = "打印完成";
                    }
                    else if (changed == "Z")
                    {
                        dgvx.Rows[i].Cells[8].Value = "正在打印";
                    }
                    else if ("FBGKHR".IndexOf(changed) > -1) //筛选现在没有被打印接口处理的菜项出来
                    {
                        dgvx.Rows[i].Cells[8].Value = "未打印";
                    }
                    else if ("123".IndexOf(changed) > -1)
                    {
                        dgvx.Rows[i].Cells[8].Value = "本地打印";
                    }
                    else
                    {
                        dgvx.Rows[i].Cells[8].Value = "未知状态";
                    }
                }
            }
        }

        private void setLabelText(Label lb, string text)
        {
            lb.Text = text;
        }

        private void deleteDgvx(DevComponents.DotNetBar.Controls.DataGridViewX dgvx)
        {
            // Removes the rows but keeps the columns of the bound table; the cast relies on
            // setDataGridViewX having bound a DataTable.
            if (dgvx.DataSource != null)
            {
                ((DataTable)dgvx.DataSource).Clear();
            }
        }

        private void setControlEnable(Control c, bool enable)
        {
            c.Enabled = enable;
        }

        #endregion

        /// <summary>  
        /// 添加回车按键的按下检测  
        /// </summary>  
        private void comboBox2_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the bill-number box runs the same checks and search as the query button.
            if (e.KeyCode == Keys.Enter)
            {
                buttonX3_Click(sender, e);
            }
        }



        #endregion

        /// <summary>
        /// Disposes the designer-created components before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}

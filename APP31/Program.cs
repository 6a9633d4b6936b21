/*
 * Starts the printing application. It refuses to run a second copy, starts a separate thread that
 * collects and prunes log files, loads the printer command, style and system option configuration,
 * and then opens the main form. If startup throws a CheckTableAndProcException, its message is
 * shown and the program ends. Any other failure is treated as an unreachable database, and the
 * user may go on to a test window with isDBconnected set to false or exit.
 */
using System;
using System.Windows.Forms;
using dbHelper;
using System.Diagnostics;

namespace APP31
{
    static class Program
    {
        /// <summary>
        /// Body of the log thread, so log housekeeping runs alongside startup instead of delaying
        /// the first window.
        /// </summary>
        private static void collection()
        {
            dbHelper.LogManage.collectLogs(dbHelper.SysEnviroment.logCollectSaveDays);
            dbHelper.LogManage.manageLogFiles(dbHelper.SysEnviroment.logDir, dbHelper.SysEnviroment.logSaveDays);

        }


        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThreadAttribute]
        static void Main()
        {
            dbHelper.SysEnviroment.setCurrentDirectory();
            System.Threading.Thread.CurrentThread.Name = "主线程";

            dbHelper.LogSystem
                .threadToFile(System.Threading.Thread.CurrentThread.Name, "==========================主线程开始启动 ==========================");

            System.Threading.Thread.CurrentThread.IsBackground = true;

            // A second copy of the same executable is reported, and this one returns before any
            // thread or form is created.
            if (Program.RunningInstance() != null)
            {
                dbHelper.LogSystem
                .threadToFile(System.Threading.Thread.CurrentThread.Name, "打印程序实例只能运行一个!");
                MessageBox.Show("打印程序实例只能运行一个!", "错误", MessageBoxButtons.OK,MessageBoxIcon.Error);

                return;
            }


            // SetCompatibleTextRenderingDefault must run before the application creates any
            // window, so it stays ahead of both Application.Run calls.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.EnableVisualStyles();

            //收集日志
            System.Threading.Thread thr = new System.Threading.Thread(collection);
            thr.Name = "日志收集";
            thr.Start();


            try
            {
                // Configuration loads in this order. An exception from any step skips the
                // remaining steps and the main form.
                dbHelper.Config.printerCMDConfig();

                dbHelper.Config.styleConfig();

                dbHelper.Config.sysoptionConfig();

                dbHelper.SysEnviroment.getHtFormatList();

                dbHelper.SysEnviroment.getSysoptionConfig();

                dbHelper.SysEnviroment.DbConfigInitCheck();

                // The database is marked reachable only after every loading step has succeeded.
                // The fallback path below sets it back to false.
                dbHelper.SysEnviroment.isDBconnected = true;


                Application.Run(new MainForm());

            }
            catch (Exception ex)
            {
                // The log thread is stopped on any startup failure, before either message box is
                // shown.
                thr.Abort();

                if (ex is dbHelper.CheckTableAndProcException)
                {
                    dbHelper.LogSystem.
                        threadToFile(System.Threading.Thread.CurrentThread.Name, ex.ToString());

                    MessageBox.Show(ex.Message,
                                  "提示",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    dbHelper.LogSystem
                        .threadToFile(System.Threading.Thread.CurrentThread.Name, "无法连接上数据库!请检查是否配置错误,或者网络有问题!错误内容:" + ex.ToString());

                    DialogResult ret = MessageBox.Show("无法连接上数据库!点[是]进入测试环境,点[否]退出?",
                             "提示",
                      MessageBoxButtons.YesNo,
                      MessageBoxIcon.Question,
                       MessageBoxDefaultButton.Button1);


                    // Yes is the default button. The test window runs with isDBconnected false
                    // after the system options are read again.
                    if (DialogResult.Yes == ret)
                    {
                        dbHelper.SysEnviroment.isDBconnected = false;

                        dbHelper.SysEnviroment.getSysoptionConfig();

                        Application.Run(new PrinterTest());
                    }
                    else
                    {
                        // Exit code 0 is returned even though startup failed.
                        Environment.Exit(0);
                    }
                }


            }






        }


        /// <summary>
        /// Returns another running process whose main module path equals this assembly's location,
        /// or null when none is found.
        /// </summary>
        public static Process RunningInstance()
        {
            Process current = Process.GetCurrentProcess();
            // Process names omit the folder, so copies started from other folders also match here.
            // The path comparison below filters them out, and replacing '/' with '\' lets the
            // assembly location match MainModule.FileName.
            Process[] processes = Process.GetProcessesByName(current.ProcessName);

            //Loop through the running processes in with the same name 
            foreach (Process process in processes)
            {
                //Ignore the current process 
                if ((process.Id != current.Id) &&
                    (System.Reflection.Assembly.GetExecutingAssembly().
                     Location.Replace("/", @"\") ==
                     process.MainModule.FileName))
                {
                    //Return the other process instance.  
                    return process;
                }
            }

            //No other instance was found, return null.  
            return null;
        }




    }
}

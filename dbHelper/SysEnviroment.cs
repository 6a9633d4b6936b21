/*
 * Holds the print service's process-wide settings as static fields with built-in defaults and
 * loads them at startup. setCurrentDirectory may move currentDirectory to the folder of the
 * registered APP31.exe, and getSysoptionConfig and getHtFormatList both build their file paths
 * from it, so it should run first. getSysoptionConfig reads setting.json and parses its string
 * values into the typed fields, including localIp. DbConfigInitCheck opens the DbHelper and then
 * resolves localIp against this machine's addresses, so the configured address only counts if the
 * config was read before it. getHtFormatList builds htFormatList, one Hashtable of slip layout
 * values per FormType.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
namespace dbHelper
{
    /// <summary>
    /// All fields are static and shared by every thread; isDBconnected is the only one marked
    /// volatile, and nothing here locks.
    /// </summary>
    public static class SysEnviroment
    {

        public static int pStateInterval = 3;  //状态栏刷新时间 3秒
        public static int labelStateScan = 400;//状态栏打印标签扫描间隔 0.4秒

        /// <summary>
        /// Overwritten by getSysoptionConfig from setting.json like most defaults below.
        /// </summary>
        public static int dishPrintTimes = 3;// 一般不变，无须配置
        public static bool isAutoStart = false;
        public static bool isUseMoneyBox = false;
        public static bool isUseAlarmAlert = false;

        public static string localIp = "";

        public static int pUnPrintInterval = 5; //扫描（未打印分单）的间隔 5秒
        public static bool isSeqVisible = true;
        public static int newBYStateSleep = 300; //扫描新备用状态栏的间隔
        public static int logSaveDays = 7;
        public static bool isPrintBillBlank = false;
        public static bool isAmount = false;
        public static bool isPrintEnName = false;
        public static bool isStrictControl = true;
        public static bool isFixPrint = true;
        public static bool isUseASB = false;
        public static bool isUseCheckAlive = true;


        /// <summary>
        /// Default column order for kitchen slip details; getSysoptionConfig replaces it with the
        /// '#'-split config value and falls back to this same order when that gives fewer than two
        /// entries.
        /// </summary>
        public static string[] kitchenDetailForm = new string[] { "name", "number", "unit", "price" };

        /// <summary>
        /// Split only on '#', so an entry that contains ';' stays one string here.
        /// </summary>
        public static string[] newBYStateStr = "92,0,0,15#20,0,0,15#20,0,0,47#60,0,0,79#20,0,0,79#20,0,64,15#20,0,3,15#28,0,15,79#0,0,15,15;20,0,0,15#0,64,15,15;20,0,64,15".Split('#');

        /// <summary>
        /// Six '#'-separated entries of four comma-separated numbers each; replaced wholesale by
        /// the config value.
        /// </summary>
        public static string[] defaultStateStr = "22,18,18,18#22,26,18,18#30,26,18,18#30,26,18,30#30,58,18,126#22,50,18,126".Split('#');

        public static bool isSendAllAOT = false;
        /// <summary>
        /// Stays false until getSysoptionConfig sets it from the isCutOverLen config value.
        /// </summary>
        public static bool isCutOverLen
        {
            get; set;
        }

        /// <summary>
        /// These counts all stay zero until getSysoptionConfig parses them; a missing config value
        /// makes that parse throw rather than leave zero.
        /// </summary>
        public static int loutPrintLows = 0;
        public static int fdPrintLows = 0;
        public static int cmsgdPrintLows = 0;
        public static int kdPrintLows = 0;
        public static int kfPrintLows = 0;
        public static int hzPrintLows = 0;
        public static int hdPrintLows = 0;

        /// <summary>
        /// Keyed by FormType value, each value a Hashtable of string keys to string values; null
        /// until getHtFormatList runs, and each call replaces it with a new table.
        /// </summary>
        public static Hashtable htFormatList;

        public static int labelW = 127;  //标签纸宽度
        public static int labelH = 30;  //标签纸高度
        public static int xMargin = 10;  //页边距
        public static int yMargin = 15;  //页边距      

        public static int maxStateRows = 7;

        /// <summary>
        /// Captured once, when the type is first used; setCurrentDirectory can replace it later.
        /// </summary>
        public static string currentDirectory = Directory.GetCurrentDirectory();

        public static string serverIP = "";

        public static string serverDbName = "";
        public static string ip_addr = "";  //本机IP 对于序列化而言，每台机器唯一性的ID
        /// <summary>
        /// Set true only after the DbHelper constructor returns, and reset to false if that or the
        /// address lookup throws.
        /// </summary>
        public static volatile bool isDBconnected = false;  //数据库是否正常的标识
        public static string empno = "{}{}";//中心数据库发送大家的台号  

        public static bool isPrintThreadRunning = false;

        public static int dbConnectionTimeout = 3000;
        public static int maxErrCount = 3;

        /// <summary>
        /// Each begins with a directory separator so it can be appended directly to a base
        /// directory path.
        /// </summary>
        public static string logDir = Path.DirectorySeparatorChar + "PrintLog";
        public static string logPrintDir = Path.DirectorySeparatorChar + "PrintLog_Print";
        public static string logPrintExceptionDir = Path.DirectorySeparatorChar + "PrintLog_PrintException";
        public static int logCollectSaveDays = 100;
        /// <summary>
        /// Null until DbConfigInitCheck constructs it.
        /// </summary>
        public static DbHelper dba = null;

        public static DataTable dtPosPrinter = new DataTable();//POS打印机配置表

        public static Dictionary<string, string> PosKitprnBill = new Dictionary<string, string>();//结账打印模式

        public static DbConf dbconf;//数据库配置对象
        public static string printServerCode;//与打印器连接的端口
        public static setting optionSetting;

        /// <summary>
        /// Accepts the registry value only when it names an existing file containing "\APP31.exe";
        /// for example "D:\Print\APP31.exe" becomes "D:\Print". Otherwise currentDirectory keeps
        /// its earlier value.
        /// </summary>
        public static void setCurrentDirectory()
        {
            if (Common.IsRegeditExist("APP31"))
            {
                string tmp = Common.GetRegistData("APP31");
                if (tmp != null && tmp.Contains(@"\APP31.exe") && File.Exists(tmp))
                {
                    currentDirectory = tmp.Replace(@"\APP31.exe", "");
                }
            }
        }

        /// <summary>
        /// 启动时检测配置信息并初始化静态参数
        /// </summary>
        public static void DbConfigInitCheck()
        {
            // The flag is set before getPcId, so a failure in the address lookup also clears it;
            // the exception is logged and rethrown, so startup callers see the failure.
            LogSystem.threadToFile(Thread.CurrentThread.Name, "检测配置信息并初始化静态参数...");
            try
            {
                dba = new DbHelper();
                isDBconnected = true;
                getPcId();
            }
            catch (Exception e)
            {
                isDBconnected = false;
                LogSystem.threadToFile(Thread.CurrentThread.Name, "系统初始化失败！" + e.ToString());
                throw e;
            }
            LogSystem.threadToFile(Thread.CurrentThread.Name, "系统初始化完毕！");
        }
        /// <summary>
        /// 取时间
        /// </summary>
        public static void getTimer()
        {
        }
        /// <summary>
        /// 读取sys_option配置
        /// </summary>
        public static void getSysoptionConfig()
        {
            try
            {
                // Path uses a backslash separator. A key missing from the file leaves its property
                // null, and int.Parse then throws; because fields are assigned in order, a failure
                // leaves earlier fields updated and later ones at their defaults, and the
                // exception reaches the caller.
                string sysoption = File.ReadAllText(currentDirectory + @"\setting.json");
                optionSetting = JsonConvert.DeserializeObject<setting>(sysoption);

                labelStateScan = int.Parse(optionSetting.labelStateScan);
                dishPrintTimes = int.Parse(optionSetting.dishPrintTimes);
                isAutoStart = Common.strToBool(optionSetting.isAutoStart);
                isUseMoneyBox = Common.strToBool(optionSetting.isUseMoneyBox);
                isUseAlarmAlert = Common.strToBool(optionSetting.isUseAlarmAlert);
                // The configured serverIP becomes localIp, which getPcId later checks against this
                // machine's addresses.
                localIp = optionSetting.serverIP;

                loutPrintLows = int.Parse(optionSetting.loutPrintLows);                
                fdPrintLows = int.Parse(optionSetting.fdPrintLows);
                cmsgdPrintLows = int.Parse(optionSetting.cmsgdPrintLows);
                kdPrintLows = int.Parse(optionSetting.kdPrintLows);
                kfPrintLows = int.Parse(optionSetting.kfPrintLows);
                hzPrintLows = int.Parse(optionSetting.hzPrintLows);
                hdPrintLows = int.Parse(optionSetting.hdPrintLows);

                isSeqVisible = Common.strToBool(optionSetting.isSeqVisible);
                newBYStateSleep = int.Parse(optionSetting.newBYStateSleep);
                logSaveDays = int.Parse(optionSetting.logSaveDays);
                isPrintBillBlank = Common.strToBool(optionSetting.isPrintBillBlank);
                isStrictControl = Common.strToBool(optionSetting.isStrictControl);
                isFixPrint = Common.strToBool(optionSetting.isFixPrint);
                isUseASB = Common.strToBool(optionSetting.isUseASB);
                isUseCheckAlive = Common.strToBool(optionSetting.isUseCheckAlive);


                // Each list is the config string split on '#'; a missing value makes Split throw.
                kitchenDetailForm = optionSetting.kitchenDetailForm.Split('#');
                newBYStateStr = optionSetting.newBYStateStr.Split('#');
                defaultStateStr = optionSetting.defaultStateStr.Split('#');
                isPrintEnName = Common.strToBool(optionSetting.isPrintEnName);
                isCutOverLen = Common.strToBool(optionSetting.isCutOverLen);
                // Resets a list that cannot hold both name and number, e.g. "name" or an empty
                // string, which splits into one entry.
                if (kitchenDetailForm.Length < 2)
                {
                    kitchenDetailForm = "name#number#unit#price".Split('#');
                }
                LogSystem.threadToFile(Thread.CurrentThread.Name, "获取sysoption配置信息正常");             
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        ////读取小单格式设置文件
        public static void getHtFormatList()
        {
            Style form = new Style();
            string json = string.Empty;
            // Replaced rather than cleared, so a reader holding the old table keeps a complete
            // copy.
            htFormatList = new Hashtable();
            // Each FormType gets its own Hashtable, and a failure on one type only sends that type
            // to the defaults.
            foreach (FormType type in Enum.GetValues(typeof(FormType)))
            {
                Hashtable ht = new Hashtable();
                try
                {
                    // Eight types map to named files; any other FormType value reads C.json.
                    if (type == FormType.LOutDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\1.json");
                    else if (type == FormType.FDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\F.json");  //厨打F单
                    else if (type == FormType.ListDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\2.json");
                    else if (type == FormType.KDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\3.json");
                    else if (type == FormType.KfoDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\4.json");
                    else if (type == FormType.KfiDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\5.json");
                    else if (type == FormType.HDishes)
                        json = File.ReadAllText(currentDirectory + @"\Style\H.json");
                    else if (type == FormType.KhzDish)
                        json = File.ReadAllText(currentDirectory + @"\Style\9.json");
                    else
                        json = File.ReadAllText(currentDirectory + @"\Style\C.json");  //厨密单
                    // A file containing only "null" deserializes to null, and the next line then
                    // throws, which sends this type to the defaults.
                    form = JsonConvert.DeserializeObject<Style>(json);


                    // These keys are what slip printing reads; "FixPrint" and "notesPrint" come
                    // from Fix and backup.
                    ht.Add("id", form.id);
                    ht.Add("FixPrint", form.Fix);
                    ht.Add("notesPrint", form.backup);
                    ht.Add("top01", form.top01);
                    ht.Add("top02", form.top02);
                    ht.Add("top03", form.top03);
                    ht.Add("top04", form.top04);
                    ht.Add("top05", form.top05);
                    ht.Add("top06", form.top06);
                    ht.Add("top07", form.top07);
                    ht.Add("top08", form.top08);
                    ht.Add("top09", form.top09);
                    ht.Add("top10", form.top10);
                    ht.Add("dishes", form.dishes);
                    ht.Add("notes", form.notes);
                    ht.Add("tail01", form.tail01);
                    ht.Add("tail02", form.tail02);
                    ht.Add("tail03", form.tail03);
                    // Defaults apply only when the whole barcodePrint object is absent.
                    ht.Add("barcodePrint_Hor", form.barcodePrint == null ? "1" : form.barcodePrint.Horizontal);
                    ht.Add("barcodePrint_Hei", form.barcodePrint == null ? "80" : form.barcodePrint.Height);
                    ht.Add("barcodePrint_Wid", form.barcodePrint == null ? "4" : form.barcodePrint.Width);
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "获取[" + type.ToString() + "]小单格式配置文件正常");


                }

                catch (Exception e)
                {                  
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "单据格式配置文件不存在或配置信息有误！将采用默认值\r\n" + e.ToString());
                    // Entries added before the failure must go, or Add would throw on duplicate
                    // keys; every slip key then gets "0000" and the barcode keys get the same
                    // defaults used for a missing barcode object.
                    ht.Clear();
                    string def = "0000";
                    ht.Add("id", def);
                    ht.Add("FixPrint", def);
                    ht.Add("notesPrint", def);
                    ht.Add("top01", def);
                    ht.Add("top02", def);
                    ht.Add("top03", def);
                    ht.Add("top04", def);
                    ht.Add("top05", def);
                    ht.Add("top06", def);
                    ht.Add("top07", def);
                    ht.Add("top08", def);
                    ht.Add("top09", def);
                    ht.Add("top10", def);
                    ht.Add("dishes", def);
                    ht.Add("notes", def);
                    ht.Add("tail01", def);
                    ht.Add("tail02", def);
                    ht.Add("tail03", def);
                    ht.Add("barcodePrint_Hor", "1");
                    ht.Add("barcodePrint_Hei", "80");
                    ht.Add("barcodePrint_Wid", "4");
                }
                // One entry per FormType value, whether it came from a file or from the defaults.
                htFormatList.Add(type, ht);
            }
        }

        /// <summary>
        /// 根据选取的物理地址网卡获取本机pcid 
        /// </summary>
        static void getPcId()
        {
            // A parseable address is rewritten in IPAddress's canonical text form so it can be
            // compared with the machine's address strings.
            IPAddress ip;
            if (IPAddress.TryParse(localIp, out ip))
            {
                localIp = ip.ToString();
            }
            string[] allIp = Common.getAllPcIp();
            for (int i = 0; i < allIp.Length; i++)
            {
                if (localIp.Equals(allIp[i]))
                {
                    break;
                }
                if (i == allIp.Length - 1)
                    localIp = allIp[0];
            }
            // ip_addr is derived from whichever address was chosen above.
            ip_addr = Common.getSysPcid(localIp);
        }




    }
}

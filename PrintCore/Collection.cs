/*
 * Keeps one printer's running statistics and stores them in an XML file under Log\Collection, so
 * the counts survive restarts. The constructor builds the file name from the code and IP and works
 * from what it finds on disk. If the file is missing it writes a skeleton file and zeroes every
 * counter; if it exists it reads the counters and StartTime back through XMLDataAccess. The owner
 * updates the public counter fields directly and calls save to write them back. The two rate
 * properties compute percentages from those counters each time they are read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using dbHelper;
using System.Threading;

namespace PrintCore
{
    public class Collection
    {
        public string Code;                       //连接打印机时编码
        public DateTime StartTime;                //开始时间
        /// <summary>
        /// Percentage of cycles in which the printer was online, with two decimals. For example,
        /// OnLine 45 and AllCycle 60 give "75.00%". A zero or negative AllCycle is replaced by a
        /// divisor of 1, so no cycles at all reads "0.00%" rather than dividing by zero.
        /// </summary>
        public string OnLineRate
        {
            get
            {
                int temp = 1;
                if (AllCycle > 0)
                    temp = AllCycle;
                return (OnLine * 100.0 / temp).ToString("f2") + "%";
            }      //在线率
        }
        public int AllCycle;                        //总周期
        public int OnLine;                    //在线次数
        public int OffLine;                   //离线次数
        /// <summary>
        /// Failed share of all tasks, using the same divisor-of-1 guard as OnLineRate; SuccessTask
        /// and BackUpTask play no part in it.
        /// </summary>
        public string FailedRate
        {
            get
            {
                int temp = 1;
                if (AllTask > 0)
                    temp = AllTask;
                return (FailedTask * 100.0 / temp).ToString("f2") + "%";
            }
        }      //失败率 

        public int AllTask;                              //打印任务总数
        public int SuccessTask;                          //成功任务数
        public int FailedTask;                           //失败任务数
        public int BackUpTask;                           //备用任务数  
        public string PrinterType;                       
        public string PrinterIP;

        private string xmlPath;
        private string xmlName;
        public Collection(string code, string IP, string type)
        {
            Code = code;
            PrinterIP = IP;
            PrinterType = type;
            // CreateDirectory returns the existing directory when it is already there, so this is
            // safe to run on every construction.
            DirectoryInfo dir = Directory.CreateDirectory(SysEnviroment.currentDirectory + "\\Log\\Collection");
            // Dots in the IP are turned into dashes so that each code and printer pair gets its
            // own file, for example code A gets "A[...].xml" with the address written with dashes.
            xmlName = code + "[" + PrinterIP.Replace(".", "-") + "].xml";
            xmlPath = dir.FullName + "\\" + xmlName;
            if (!File.Exists(xmlPath))
            {
                // The counter attributes start out empty; they get numbers only when save runs.
                // StartTime is written as DateTime.Now in its default string form, the form
                // getCollection later parses back.
                File.AppendAllText(xmlPath,
                            "<?xml version='1.0' encoding='utf-8' ?>\r\n<Collection>\r\n"
                            + "  <Printer Code='" + Code + "' PrinterType='" + type + "' StartTime='" + DateTime.Now + "' AllCycle='' OnLine='' OffLine='' AllTask='' SuccessTask='' FailedTask='' BackUpTask='' />"
                            + "\r\n</Collection>");
                //初始化统计数据
                StartTime = DateTime.Now;
                BackUpTask = FailedTask = SuccessTask = AllTask = OffLine = OnLine = AllCycle = 0;
            }
            else
            {
                getCollection();
            }
        }
        public void save()
        {
            //保存统计数据
            Dictionary<string, string> attrs = new Dictionary<string, string>();
            // Recreates the skeleton file if it was deleted after construction. The in-memory
            // StartTime is used here, so the original start time is kept.
            if (!File.Exists(xmlPath))
            {
                File.AppendAllText(xmlPath,
                            "<?xml version='1.0' encoding='utf-8' ?>\r\n<Collection>\r\n"
                            + "  <Printer Code='" + Code + "' PrinterType='" + PrinterType + "' StartTime='" + StartTime + "' AllCycle='' OnLine='' OffLine='' AllTask='' SuccessTask='' FailedTask='' BackUpTask='' />"
                            + "\r\n</Collection>");
            }
            // Only these seven counters are written; Code, PrinterType and StartTime in the file
            // are left as they are.
            attrs.Add("AllCycle", AllCycle.ToString());
            attrs.Add("OnLine", OnLine.ToString());
            attrs.Add("OffLine", OffLine.ToString());
            attrs.Add("AllTask", AllTask.ToString());
            attrs.Add("SuccessTask", SuccessTask.ToString());
            attrs.Add("FailedTask", FailedTask.ToString());
            attrs.Add("BackUpTask", BackUpTask.ToString());
            try
            {
                XMLDataAccess xda = new XMLDataAccess("Log\\Collection\\" + xmlName);
                xda.setCollectionAttributes(attrs);
            }
            catch (Exception e)
            {
                // A failed save is logged and swallowed, so the in-memory counters stay as they
                // were and the next save tries again.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "保存统计数据出错！" + e.ToString());
            }
        }
        private void getCollection()
        {
            try
            {
                XMLDataAccess xda = new XMLDataAccess("Log\\Collection\\" + xmlName);
                Dictionary<string, string> attrs = xda.getCollectionAttributes();
                // A missing attribute makes the indexer throw KeyNotFoundException, which lands in
                // the catch below like any parse failure.
                AllCycle = Common.getInt(attrs["AllCycle"]);
                OnLine = Common.getInt(attrs["OnLine"]);
                OffLine = Common.getInt(attrs["OffLine"]);
                AllTask = Common.getInt(attrs["AllTask"]);
                SuccessTask = Common.getInt(attrs["SuccessTask"]);
                FailedTask = Common.getInt(attrs["FailedTask"]);
                BackUpTask = Common.getInt(attrs["BackUpTask"]);
                StartTime = Common.getDateTime(attrs["StartTime"]);
            }
            catch (Exception e)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "初始化统计数据出错！" + e.ToString());
                // On any read failure all counters are zeroed and StartTime becomes now, so
                // statistics start over in memory.
                StartTime = DateTime.Now;
                BackUpTask = FailedTask = SuccessTask = AllTask = OffLine = OnLine = AllCycle = 0;
            }
        }
    }
}

/*
 * Defines message-only exception types and startup checks that make sure the database status codes
 * and local configuration files exist. codebaseConfig inserts any of the status codes 0 to 9 that
 * are missing under parent_code 'pos_printersta' in code_base, through SysEnviroment.dba, and on
 * failure throws CheckTableAndProcException. printerCMDConfig, styleConfig and sysoptionConfig try
 * to read each file under SysEnviroment.currentDirectory. If reading or parsing throws, they
 * overwrite the file with built-in defaults. Write failures are only recorded through
 * LogSystem.threadToFile. The directory-creating calls run before the per-file checks, because
 * File.WriteAllText does not create folders.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using System.Threading;

namespace dbHelper
{
    /// <summary>
    /// 自定义异常类：打印队列取数据异常
    /// </summary>
    public class CheckTableAndProcException : Exception
    {
        /// <summary>
        /// Thrown by codebaseConfig with a short message; the full exception text is only in the
        /// log.
        /// </summary>
        public CheckTableAndProcException(string message) : base(message) { }
    }

    /// <summary>
    /// Exception carrying only a message; nothing in this file throws it.
    /// </summary>
    public class StateException : Exception
    {
        public StateException(string message) : base(message) { }
    }

    /// <summary>
    /// Exception carrying only a message; nothing in this file throws it.
    /// </summary>
    public class ConnectException : Exception
    {
        public ConnectException(string message) : base(message) { }
    }

    /// <summary>
    /// Exception carrying only a message; nothing in this file throws it.
    /// </summary>
    public class SendException : Exception
    {
        public SendException(string message) : base(message) { }
    }

    /// <summary>
    /// Exception carrying only a message; nothing in this file throws it.
    /// </summary>
    public class ReceiveException : Exception
    {
        public ReceiveException(string message) : base(message) { }
    }

    /// <summary>
    /// Startup checks, each independent of the others. They rely on SysEnviroment being set up
    /// beforehand for connection, hotel ids and the base directory.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 检测Code_Base表及K082程序
        /// </summary>
        public static void codebaseConfig()
        {
            try
            {
                // The statement below holds ten INSERT … SELECT … FROM DUAL WHERE NOT EXISTS
                // blocks, one per status code 0 to 9, so rerunning it adds no duplicates. {0} and
                // {1} are filled with dbconf.hotel_group_id and dbconf.hotelid. The NOT EXISTS
                // test looks only at parent_code and code, so an existing row with the same code
                // blocks the insert whatever its hotel ids.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "开始检查code_base表里的配置");
                //检测Code_base表里是否有打印机状态的配置，没有则创建
                SysEnviroment.dba.Update(string.Format("INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','0','pos_printersta','联机','Online','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE NOT EXISTS(select * from code_base where parent_code = 'pos_printersta' and code='0');" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','1','pos_printersta','正在打印','Printing','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='1');" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','2','pos_printersta','上盖开启','Cover Open','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='2');" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','3','pos_printersta','缺纸','Out of Paper','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='3') ;" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','4','pos_printersta','纸将用尽','Near Ending','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='4'); " +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','5','pos_printersta','打印异常','Exception','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='5') ;" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','6','pos_printersta','手动走纸','Rolling','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='6') ;" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','7','pos_printersta','禁止打印','Forbidden','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='7') ;" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','8','pos_printersta','其它','Other','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='8') ;" +
                                        " INSERT INTO `code_base`(`hotel_group_id`,`hotel_id`,`code`,`parent_code`,`descript`,`descript_en`,`create_user`,`create_datetime`,`modify_user`,`modify_datetime`) " +
                                        " select '{0}','{1}','9','pos_printersta','脱机','Offline','SYS','2012-01-02 10:00:00','SYS','2012-01-02 10:00:00' " +
                                        " from DUAL WHERE not exists(select * from code_base where parent_code = 'pos_printersta' and code='9');", SysEnviroment.dbconf.hotel_group_id, SysEnviroment.dbconf.hotelid));
                // Reached only if Update returns without throwing.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "code_base表检测正常");
            }
            catch (Exception ex)
            {
                // The full exception text is kept in the log.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "code_base表检测出错！\r\n" + ex.ToString());
                // The new exception carries only a short message and does not wrap the original
                // one.
                throw new CheckTableAndProcException("code_base表检测出错！");
            }
        }

        /// <summary>
        /// 打印机特殊指令配置检测
        /// </summary>
        public static void printerCMDConfig()
        {
            // The ESC folder must exist before the fallbacks below write into it.
            if (!Directory.Exists(SysEnviroment.currentDirectory + "\\ESC")) Directory.CreateDirectory(SysEnviroment.currentDirectory + "\\ESC");
            // Each check catches its own errors, so a failure in the first does not skip the
            // second.
            defaultXML();
            newBeiYangXML();
        }
        /// <summary>
        /// 基础的配置
        /// </summary>
        private static void defaultXML()
        {
            try
            {
                // Any exception from opening the file or reading the node marks the file as bad.
                // The value read is not used; only success matters.
                XMLDataAccess X = new XMLDataAccess(@"ESC\Default.xml");
                string n = X.getXmlNodeInfo("Default/OverCheck");
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\Default.xml配置文件检测正常");
            }
            catch
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\Default.xml配置文件检测出错！程序将生成默认文件");
                try
                {
                    // Replaces the whole file with the built-in command set, discarding whatever
                    // unreadable content was there.
                    File.WriteAllText(SysEnviroment.currentDirectory + "\\ESC\\Default.xml", "<?xml version='1.0' encoding='utf-8'?>\r\n<Default>\r\n    <![CDATA[常用底层指令]]>\r\n    <OverCheck>29 40 72 6 0 48 48</OverCheck>\r\n    <UseAutoReturn>29 97 255</UseAutoReturn>\r\n    <NewLine>10</NewLine><!--换行-->\r\n    <InitPrinter>27 64</InitPrinter><!--初始化打印机-->\r\n    <CutPaper>27 105 10</CutPaper><!--切纸指令 注：该型号打印机没有切刀！-->\r\n    <StatesCheck>16 4</StatesCheck><!--状态检测指令-->\r\n    <RollingPaper>27 100 3 10</RollingPaper><!--滚纸命令(3是滚纸长度)-->\r\n\r\n    <![CDATA[字体格式控制指令]]>\r\n    <Chinese>28 33</Chinese><!--汉字倍宽(4) 倍高(8)-->\r\n    <Letter>27 33</Letter><!--字母倍宽(32) 倍高(16) 29 33 16汉字和字母倍宽；29 33 1汉字和字母倍高-->\r\n    <Horizontal>27 97</Horizontal><!--汉字和字母(0/48:居左 1/49:居中 2/50:居右)对齐-->\r\n\r\n    <![CDATA[字体颜色控制指令,对热敏打印机无用]]>\r\n    <FontsColor>27 114</FontsColor><!--汉字和字母的字体颜色(0黑色 1红色)-->\r\n    \r\n    <![CDATA[条码控制指令,对针式打印机无用]]>\r\n    <BarHeight>29 104</BarHeight><!--设置条码高度为n(1≤n≤255)点-->\r\n    <Barwidth>29 119</Barwidth><!--设置条码宽度为n(2≤n≤6)点-->\r\n    <Barprex>29 107 4</Barprex><!--打印条码前缀-->\r\n    <Barsufx>0</Barsufx><!--打印条码后缀-->\r\n\r\n    <![CDATA[警报声]]>\r\n    <AlarmLight>16 20 01 00 02</AlarmLight><!--警报提示灯钱箱命令-->\r\n    \r\n    <![CDATA[警报提醒]]>\r\n    <AlarmAlert>10 14 01 00 01</AlarmAlert><!--外接报警提醒器-->\r\n</Default>");
                }
                catch (Exception ex)
                {
                    // A write failure is only logged, and the method returns normally.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\Default.xml默认文件生成出错！" + "\r\n" + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 所有新北洋打印机都使用的配置(但不一定返回状态和使用鸣叫)
        /// </summary>
        private static void newBeiYangXML()
        {
            try
            {
                XMLDataAccess X = new XMLDataAccess(@"ESC\NewBeiYang.xml");
                // Probes the InitActive node, which exists in this file's default content but not
                // in Default.xml.
                string result = X.getXmlNodeInfo("NewBeiYang/InitActive");
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\NewBeiYang.xml配置文件检测正常");
            }
            catch
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\NewBeiYang.xml配置文件检测出错！程序将生成默认文件");
                try
                {
                    // Same fallback as for Default.xml, using this file's own default command set.
                    File.WriteAllText(SysEnviroment.currentDirectory + "\\ESC\\NewBeiYang.xml", "<?xml version='1.0' encoding='utf-8'?>\r\n<NewBeiYang>\r\n    <![CDATA[新北洋特有底层指令]]>\r\n    <InitActive>27 115 66 69 146 154 1 0 95 10</InitActive><!--(新北洋)激活免丢单功能-->\r\n    <UseAutoReturn>29 97 15</UseAutoReturn><!--(新北洋)打开自动状态返回功能-->\r\n    <ClearFobdnFlag>27 65</ClearFobdnFlag><!--(新北洋)清除禁止打印的状态标志-->\r\n    <ClearErrFlag1>16 6 7 8 4</ClearErrFlag1><!--(新北洋)清除打印错误标志1-->\r\n    <ClearErrFlag2>16 6 7 8 8</ClearErrFlag2><!--(新北洋)清除打印错误标志2-->\r\n\r\n    <![CDATA[常用控制指令]]>\r\n    <NewLine>10</NewLine><!--换行指令-->\r\n    <InitPrinter>27 64</InitPrinter><!--初始化打印机-->\r\n    <CutPaper>27 100 3 10 27 109</CutPaper><!--切纸指令 另:29 86 0全切 29 86 1和27 105 10都是半切-->\r\n    <StatesCheck>27 118</StatesCheck><!--状态检测指令-->\r\n    <RollingPaper>27 100 0 10</RollingPaper><!--滚纸命令(0是滚纸长度)-->\r\n\r\n    <![CDATA[字体格式控制指令]]>\r\n    <Chinese>28 33</Chinese><!--汉字倍宽(4) 倍高(8)-->\r\n    <Letter>27 33</Letter><!--字母倍宽(32) 倍高(16)     29 33 16汉字和字母倍宽；29 33 1汉字和字母倍高-->\r\n    <Horizontal>27 97</Horizontal><!--汉字和字母(0/48:居左 1/49:居中 2/50:居右)对齐-->\r\n\r\n    <![CDATA[字体颜色控制指令,对热敏打印机无用]]>\r\n    <FontsColor>27 114</FontsColor><!--汉字和字母的字体颜色(0黑色 1红色)-->\r\n    \r\n    <![CDATA[条码控制指令,对针式打印机无用]]>\r\n    <BarHeight>29 104</BarHeight><!--设置条码高度为n(1≤n≤255)点-->\r\n    <Barwidth>29 119</Barwidth><!--设置条码宽度为n(2≤n≤6)点-->\r\n    <Barprex>29 107 4</Barprex><!--打印条码前缀-->\r\n    <Barsufx>0</Barsufx><!--打印条码后缀-->\r\n\r\n    <![CDATA[警报声]]>\r\n    <Alarm>27 7</Alarm><!--警报声命令-->\r\n    <AlarmLight>16 20 01 00 02</AlarmLight><!--警报提示灯钱箱命令-->\r\n\r\n    <![CDATA[警报提醒]]>\r\n    <AlarmAlert>10 14 01 00 01</AlarmAlert><!--外接报警提醒器-->\r\n</NewBeiYang>");
                }
                catch (Exception ex)
                {
                    // A write failure is only logged, and the method returns normally.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, @"ESC\NewBeiYang.xml默认文件生成出错！" + "\r\n" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// 格式控制
        /// </summary>
        public static void styleConfig()
        {
            // The Style folder must exist before styleJSON writes any default file into it.
            if (!Directory.Exists(SysEnviroment.currentDirectory + "\\Style")) Directory.CreateDirectory(SysEnviroment.currentDirectory + "\\Style");
            // Nine style files are checked, each on its own. A bad file gets the same default
            // content as every other.
            styleJSON("F.json");
            styleJSON("H.json");
            styleJSON("C.json");
            styleJSON("1.json");
            styleJSON("2.json");
            styleJSON("3.json");
            styleJSON("4.json");
            styleJSON("5.json");
            styleJSON("9.json");
        }
        private static void styleJSON(string fileName)
        {
            string str = string.Empty;
            try
            {
                str = File.ReadAllText(SysEnviroment.currentDirectory + "\\Style\\" + fileName);
                // Newtonsoft ignores unknown JSON members by default, so only missing files,
                // malformed JSON or type mismatches take the fallback path.
                Style set2 = (Style)JsonConvert.DeserializeObject(str, typeof(Style));
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"\Style\" + fileName + "配置文件检测正常");
            }
            catch
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, @"Style\" + fileName + "配置文件检测出错！程序将生成默认文件");

                // Default style text; the barcodePrint part is a nested object rather than a
                // string.
                string init = "{\"id\":\"0011\",\"Fix\":\"1111\",\"backup\":\"1111\",\"top01\":\"1100\",\"top02\":\"0000\",\"top03\":\"0000\",\"top04\":\"0000\",\"top05\":\"0000\",\"top06\":\"0000\",\"top07\":\"0000\",\"top08\":\"0000\",\"top09\":\"0000\",\"top10\":\"0000\",\"dishes\":\"1100\",\"notes\":\"1000\",\"tail01\":\"1100\",\"tail02\":\"0000\",\"tail03\":\"0000\",\"barcodePrint\":{\"Width\":\"4\",\"Height\":\"80\",\"Horizontal\":\"1\"}}";
                Style set = (Style)JsonConvert.DeserializeObject(init, typeof(Style));
                // The round trip through Style means the written file holds Style's own property
                // set, indented.
                str = JsonConvert.SerializeObject(set, Formatting.Indented);
                try
                {
                    // A write failure is only logged; the next styleJSON call still runs.
                    File.WriteAllText(SysEnviroment.currentDirectory + "\\Style\\" + fileName, str);
                }
                catch (Exception ex)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, @"Style\" + fileName + "默认文件生成出错！\r\n" + ex.ToString());
                }
            }
        }
        /// <summary>
        /// 个性化设置
        /// </summary>
        public static void sysoptionConfig()
        {
            string str;
            setting set2;
            try
            {
                // setting.json sits directly in the base directory, which this method does not
                // create.
                str = File.ReadAllText(SysEnviroment.currentDirectory + "\\setting.json");
                // As with the style files, unknown members are ignored, so only unreadable or
                // malformed JSON counts as bad.
                set2 = (setting)JsonConvert.DeserializeObject(str, typeof(setting));
                LogSystem.threadToFile(Thread.CurrentThread.Name, "setting.json配置文件检测正常");
            }
            catch
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "setting.json配置文件检测出错！程序将生成默认文件");
                try
                {
                    // Boolean-like flags are stored as "T"/"F", the form Common.boolToStr writes
                    // and Common.strToBool reads. defaultStateStr and newBYStateStr are
                    // '#'-separated lists of four comma-separated numbers. Some newBYStateStr
                    // entries carry a second group after ';', the layout Common.checkBytes splits.
                    string init = "{\"defaultStateStr\":\"22,18,18,18#22,26,18,18#30,26,18,18#30,26,18,30#30,58,18,126#22,50,18,126#22,18,18,30\",\"dishPrintTimes\":\"2\",\"isAutoStart\":\"F\",\"isFixPrint\":\"T\",\"isUseCheckAlive\":\"T\",\"isPrintBillBlank\":\"F\",\"isSendAllAOT\":\"F\",\"isSeqVisible\":\"T\",\"isStrictControl\":\"T\",\"isPrintEnName\":\"F\",\"isCutOverLen\":\"F\",\"isUseASB\":\"F\",\"isUseMoneyBox\":\"F\",\"isUseAlarmAlert\":\"F\",\"kitchenDetailForm\":\"name#number#unit#price\",\"labelStateScan\":\"400\",\"logSaveDays\":\"7\",\"newBYStateSleep\":\"300\",\"newBYStateStr\":\"92,0,0,15#20,0,0,15#20,0,0,47#60,0,0,79#20,0,0,79#20,0,64,15#20,0,3,15#28,0,15,79#0,0,15,15;20,0,0,15#0,64,15,15;20,0,64,15\",\"serverIP\":\"1\",\"loutPrintLows\":\"0\",\"fdPrintLows\":\"0\",\"cmsgdPrintLows\":\"0\",\"kdPrintLows\":\"0\",\"kfPrintLows\":\"0\",\"hzPrintLows\":\"0\",\"hdPrintLows\":\"0\"}";
                    str = string.Empty;
                    set2 = (setting)JsonConvert.DeserializeObject(init, typeof(setting));
                    // Re-serializing through setting writes that class's property names, indented,
                    // rather than the raw default text.
                    str = JsonConvert.SerializeObject(set2, Formatting.Indented);
                    File.WriteAllText(SysEnviroment.currentDirectory + "\\setting.json", str);
                }
                catch (Exception ex)
                {
                    // Deserialization and write failures both land here and are only logged, so
                    // callers continue without a settings file.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "setting.json默认文件生成出错！\r\n" + ex.ToString());
                }

            }
        }
    }
}

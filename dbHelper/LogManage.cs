/*
 * Reads the per-thread daily log files written by LogSystem.threadToFile and extracts blocks of
 * lines. A time line has "->" within its first 14 characters, as in 14:03:07 52-> text; one whose
 * text after the arrow is two characters or fewer marks a loop boundary. The ArrayList query
 * methods return lines, or a single notice string when the file is missing or nothing matched,
 * with error text appended on failure. collectLogs copies print-loop blocks from printerThread*
 * directories into the print and exception directories via getPrintLog, getPrintExceptionLog and
 * saveLog, then prunes old copies with manageLogFiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace dbHelper
{
    /// <summary>
    /// 日志处理静态类
    /// </summary>
    public static class LogManage
    {

        #region 收集日志
        /// <summary>
        /// 在日志文件中查找循环打印的日志
        /// </summary>
        /// <param name="logName">日志源文件</param>
        /// <param name="desTime">查找时间点</param>
        /// <returns></returns>
        public static ArrayList getLoopLog(string logName, DateTime desTime)
        {
            // Returns the loop containing desTime: the lines after the last marker at or before
            // desTime, up to the next marker after it. Only the time of day is compared, because
            // each line's time is rebuilt on desTime's date. Example: markers at 10:00:00 and
            // 10:00:05 with desTime 10:00:03 clear the list at the first marker and stop at the
            // second, returning the lines between.
            ArrayList results = new ArrayList();

            //如果没有日志文件，则返回提示消息
            if (!File.Exists(logName))
            {
                results.Add("文件不存在！");
                return results;
            }

            try
            {
                using (StreamReader sr = File.OpenText(logName))
                {
                    string nextLine = sr.ReadLine();

                    while (nextLine != null)
                    {
                        // Lines are trimmed before the time test, so leading indentation does not
                        // push the arrow past the 14-character window.
                        nextLine = nextLine.Trim();

                        //当前行是时间行
                        int splitIndex = nextLine.IndexOf("->", 0, nextLine.Length > 14 ? 14 : nextLine.Length);
                        // The arrow search covers at most the first 14 characters, so an arrow
                        // inside a message does not make a time line; in 14:03:07 52-> the arrow
                        // sits at index 11.
                        if (splitIndex != -1)
                        {
                            // timeStr is the part before the arrow, such as 14:03:07 52; splitting
                            // on the space gives the clock time and the milliseconds, and a part
                            // that does not parse throws into the catch below.
                            string timeStr = nextLine.Substring(0, splitIndex);
                            var strs = timeStr.Split(' ');
                            DateTime tempTime = DateTime.Parse(strs[0]);
                            // The milliseconds come from the logged number, which LogSystem writes
                            // without padding, so 52 means 52 ms.
                            DateTime currentLineTime = new DateTime(desTime.Year, desTime.Month, desTime.Day, tempTime.Hour, tempTime.Minute, tempTime.Second, int.Parse(strs[1]));
                            //如果包含日志信息
                            if (nextLine.Substring(splitIndex + 2).Trim().Length > 2)
                            {
                                results.Add(nextLine);
                            }
                            else
                            {
                                // A marker at or before desTime starts a fresh loop and discards
                                // what was gathered. A later marker ends the loop being built,
                                // unless nothing has been gathered yet, in which case reading goes
                                // on and the next non-empty loop is returned instead.
                                if (desTime >= currentLineTime) results.Clear();
                                else
                                {
                                    if (results.Count == 0)
                                    {
                                        nextLine = sr.ReadLine();
                                        continue;
                                    }
                                    break;
                                }
                            }
                        }
                        //信息文本行
                        else
                        {
                            // Message lines of two characters or fewer, blank ones included, are
                            // dropped.
                            if (nextLine.Trim().Length > 2) results.Add(nextLine);
                        }

                        //读入下一行
                        nextLine = sr.ReadLine();
                    }
                }
            }
            catch (Exception err)
            {
                // A parse or read error appends two lines after whatever was already collected, so
                // partial results may precede the error text.
                results.Add("查询出错！");
                results.Add(err.ToString());
            }

            // An empty result, for example when a marker after desTime is followed only by another
            // marker and the file end, becomes a one-line notice.
            if (results.Count == 0)
                results.Add("没有打印日志！");

            return results;
        }

        /// <summary>
        /// 在日志文件中查找指定位置之前的循环
        /// </summary>
        /// <param name="logName">日志源文件</param>
        /// <param name="strDest">查找开始的时间段</param>
        /// <returns></returns>
        public static ArrayList getFormerLoop(string logName, string strDest)
        {
            // Returns the loop just before the one that starts with strDest. At each marker the
            // first following non-marker line is compared with strDest; on a match the lines
            // gathered since the previous marker are returned, otherwise they are discarded and
            // scanning continues.
            ArrayList results = new ArrayList();

            //如果没有日志文件，则返回提示消息
            if (!File.Exists(logName))
            {
                results.Add("文件不存在！");
                return results;
            }


            try
            {
                using (StreamReader sr = File.OpenText(logName))
                {

                    string nextLine = sr.ReadLine();
                    while (nextLine != null)
                    {
                        nextLine = nextLine.Trim();

                        //当前行是时间行
                        int splitIndex = nextLine.IndexOf("->", 0, nextLine.Length > 14 ? 14 : nextLine.Length);
                        if (splitIndex != -1)
                        {
                            //如果包含日志信息
                            if (nextLine.Substring(splitIndex + 2).Trim().Length > 2)
                            {
                                results.Add(nextLine);
                            }
                            //没有包含日志信息
                            else
                            {
                                // The line after a marker is read ahead; if the file ends here,
                                // the gathered lines are dropped and the notice is returned.
                                string line2 = sr.ReadLine();
                                if (line2 == null)
                                {
                                    results.Clear();
                                    break;
                                }
                                line2 = line2.Trim();

                                //如果此行也为只包含时间，则向后移动一行
                                while (line2 != null && line2.Trim().IndexOf("->") > -1 && line2.Trim().IndexOf("->") == line2.Trim().Length - 2)
                                {
                                    // Further lines that end in the arrow, which are markers with
                                    // nothing after it, are skipped so the comparison uses the
                                    // first real line.
                                    line2 = sr.ReadLine();
                                }

                                if (line2 == null)
                                {
                                    results.Clear();
                                    break;
                                }

                                // The match is exact after trimming, so strDest must be the whole
                                // line, including any time prefix it carries.
                                if (line2.Trim() == strDest)
                                {
                                    break;
                                }
                                // No match: drop the gathered loop and reprocess line2 as the
                                // first line of the next one; continue avoids reading past it.
                                results.Clear();
                                nextLine = line2.Trim();
                                continue;
                            }
                        }
                        //不是时间行
                        else
                        {
                            if (nextLine.Trim().Length > 2) results.Add(nextLine);
                        }

                        nextLine = sr.ReadLine();
                    }
                }
            }
            catch (Exception err)
            {
                results.Add("查询出错！");
                results.Add(err.ToString());
            }

            if (results.Count == 0)
                results.Add("没有打印日志！");

            return results;
        }

        /// <summary>
        /// 在日志文件中查找指定位置之后的循环
        /// </summary>
        /// <param name="logName">日志源文件</param>
        /// <param name="strDest">查找开始的时间段</param>
        /// <returns></returns>
        public static ArrayList getLatterLoop(string logName, string strDest)
        {
            // Returns the loop that follows a time line equal to strDest: collection starts after
            // that line and any markers directly behind it, and stops at the next marker. The
            // matching line itself is not included, and nothing before the match is kept because
            // containDest stays false until then.
            ArrayList results = new ArrayList();

            //如果没有日志文件，则返回提示消息
            if (!File.Exists(logName))
            {
                results.Add("文件不存在！");
                return results;
            }

            try
            {
                using (StreamReader sr = File.OpenText(logName))
                {

                    string nextLine = sr.ReadLine();
                    bool containDest = false;
                    while (nextLine != null)
                    {
                        nextLine = nextLine.Trim();

                        //当前行是时间行
                        int splitIndex = nextLine.IndexOf("->", 0, nextLine.Length > 14 ? 14 : nextLine.Length);
                        if (splitIndex != -1)
                        {
                            //等式匹配对应的时间
                            if (strDest == nextLine)
                            {
                                // The comparison is against the whole trimmed line, so strDest
                                // must include the time prefix.
                                containDest = true;
                                results.Clear();

                                // Markers directly after the match are skipped; if the file ends
                                // there, the list is cleared and the caller gets the notice.
                                string line2 = sr.ReadLine();
                                if (line2 == null)
                                {
                                    results.Clear();
                                    break;
                                }
                                line2 = line2.Trim();

                                //如果此行也为只包含时间，则向后移动一行
                                while (line2 != null && line2.Trim().IndexOf("->") > -1 && line2.Trim().IndexOf("->") == line2.Trim().Length - 2)
                                {
                                    line2 = sr.ReadLine();
                                }

                                if (line2 == null)
                                {
                                    results.Clear();
                                    break;
                                }
                                // The first real line after the match is fed back into the loop
                                // without another read, so it is classified and collected like any
                                // other.
                                nextLine = line2.Trim();
                                continue;
                            }

                            // After the match, a time line with text joins the result and the
                            // first marker ends it; time lines before the match are ignored.
                            if (containDest)
                            {
                                //如果包含日志信息
                                if (nextLine.Substring(splitIndex + 2).Trim().Length > 2)
                                {
                                    results.Add(nextLine);
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }

                        else
                        {
                            // Message lines count only once the match has been seen.
                            if (containDest && nextLine.Trim().Length > 2) results.Add(nextLine);
                        }

                        nextLine = sr.ReadLine();
                    }
                }
            }
            catch (Exception err)
            {
                results.Add("查询出错！");
                results.Add(err.ToString());
            }

            if (results.Count == 0)
                results.Add("没有打印日志！");

            return results;
        }


        /// <summary>
        /// 在日志文件中查找指定的时间范围内出现的循环
        /// </summary>
        /// <param name="logName">日志源文件</param>
        /// <param name="startTime">开始时间</param>
        /// <param name="endTime">结束时间</param>
        /// <returns></returns>
        public static ArrayList getRangeLoop(string logName, DateTime startTime, DateTime endTime)
        {
            // Collects time lines whose time of day falls within startTime to endTime inclusive,
            // plus the message lines that follow once one is in range, and stops at the first time
            // line past endTime. Each line's time is rebuilt on startTime's date, so an endTime on
            // a later day admits every line from startTime on. Example: with 09:00:00 to 09:05:00,
            // a line stamped 09:04:59 412 is kept and one stamped 09:05:00 100 stops the scan, its
            // 100 ms putting it past the end.
            ArrayList results = new ArrayList();

            //如果没有日志文件，则返回提示消息
            if (!File.Exists(logName))
            {
                results.Add("文件不存在！");
                return results;
            }

            try
            {
                using (StreamReader sr = File.OpenText(logName))
                {
                    string nextLine = sr.ReadLine();
                    bool containRange = false;
                    while (nextLine != null)
                    {
                        nextLine = nextLine.Trim();

                        //当前行是时间行
                        int splitIndex = nextLine.IndexOf("->", 0, nextLine.Length > 14 ? 14 : nextLine.Length);
                        if (splitIndex != -1)
                        {
                            string timeStr = nextLine.Substring(0, splitIndex);
                            var strs = timeStr.Split(' ');
                            DateTime tempTime = DateTime.Parse(strs[0]);
                            DateTime currentLineTime = new DateTime(startTime.Year, startTime.Month, startTime.Day, tempTime.Hour, tempTime.Minute, tempTime.Second, int.Parse(strs[1]));

                            if (currentLineTime >= startTime && currentLineTime <= endTime)//等式匹配对应的时间
                            {
                                containRange = true;
                                results.Add(nextLine);
                            }
                            else if (currentLineTime > endTime)
                            {
                                // Stopping at the first later time line relies on the file being
                                // written in time order.
                                break;
                            }
                        }

                        else
                        {
                            // Markers are time lines too, so one inside the range is kept; message
                            // lines before the first in-range time line are dropped.
                            if (containRange && nextLine.Trim().Length > 2) results.Add(nextLine);
                        }

                        nextLine = sr.ReadLine();
                    }

                }
            }
            catch (Exception err)
            {
                results.Add("查询出错！");
                results.Add(err.ToString());
            }

            if (results.Count == 0)
                results.Add("没有打印日志！");

            return results;

        }
        #endregion


        #region 收集打印日志

        /// <summary>
        /// 收集每个线程的全部打印日志
        /// </summary>
        /// <param name="sourceLogName"></param>
        /// <param name="destLogName"></param>
        private static void getPrintLog(string sourceLogName, string destLogName)
        {
            // Writes to destLogName every print loop in the source log that contains
            // isScheduleFlag. A loop is buffered from the line holding beginFlag and closes at a
            // line holding endFlag or at any trimmed line of 14 characters or fewer, such as a
            // marker like 14:03:07 52-> (13 characters) or a blank line; the closing line is
            // buffered first when a loop is open. Each kept loop is followed by a two-space
            // separator line.
            List<string> tempList = new List<string>();
            List<string> results = new List<string>();

            //如果没有对应日志文件，则返回提示消息
            if (!File.Exists(sourceLogName))
            {
                results.Add("文件不存在！");
            }
            else
            {
                try
                {
                    using (StreamReader sr = File.OpenText(sourceLogName))
                    {
                        bool complete = false;
                        bool isSchedule = false;

                        string strNextLine = sr.ReadLine();

                        string beginFlag = "进入打印循环";
                        string isScheduleFlag = "检测到打印任务";
                        string endFlag = "退出打印循环";

                        while (strNextLine != null)
                        {
                            strNextLine = strNextLine.Trim();

                            if (strNextLine.IndexOf(beginFlag) > -1)
                                complete = true;

                            if (strNextLine.IndexOf(isScheduleFlag) > -1)
                                isSchedule = true;

                            if (complete)
                                tempList.Add(strNextLine);

                            // Every closing line resets both flags, so isScheduleFlag counts only
                            // for the loop it appears in.
                            if (strNextLine.IndexOf(endFlag) > -1 || strNextLine.Trim().Length <= 14)
                            {
                                if (isSchedule)
                                {
                                    foreach (string item in tempList)
                                        results.Add(item);
                                    results.Add("  ");
                                }
                                tempList.Clear();
                                complete = false;
                                isSchedule = false;
                            }

                            strNextLine = sr.ReadLine();
                        }
                    }
                }
                catch (Exception exp)
                {
                    // A read error is written into the output file after any loops already
                    // gathered.
                    results.Add("查询出错！");
                    results.Add(exp.ToString());
                }

                // With no qualifying loop the destination still gets one notice line, so the file
                // exists afterwards and collectLogs does not collect that day again.
                if (results.Count == 0)
                    results.Add("没有打印日志！");

                //保存日志
                saveLog(results, destLogName);
            }
        }

        /// <summary>
        /// 收集每个线程含有异常的打印日志
        /// </summary>
        /// <param name="sourceLogName"></param>
        /// <param name="destLogName"></param>
        private static void getPrintExceptionLog(string sourceLogName, string destLogName)
        {
            // Same loop splitting as getPrintLog, but a loop is written only when it holds both
            // isScheduleFlag and the text Exception on any of its lines, since the three flags are
            // set independently and reset together at each closing line.
            List<string> tempList = new List<string>();
            List<string> results = new List<string>();

            //如果没有对应日志文件，则返回提示消息
            if (!File.Exists(sourceLogName))
            {
                results.Add("文件不存在！");
            }
            else
            {
                try
                {
                    using (StreamReader sr = File.OpenText(sourceLogName))
                    {
                        bool complete = false;
                        bool isSchedule = false;
                        bool isException = false;


                        string strNextLine = sr.ReadLine();

                        string beginFlag = "进入打印循环";
                        string isScheduleFlag = "检测到打印任务";
                        string exceptionFlag = "Exception";
                        string endFlag = "退出打印循环";

                        while (strNextLine != null)
                        {
                            strNextLine = strNextLine.Trim();

                            if (strNextLine.IndexOf(beginFlag) > -1)
                                complete = true;

                            if (strNextLine.IndexOf(isScheduleFlag) > -1)
                                isSchedule = true;

                            // The search is case-sensitive, so a lowercase exception does not
                            // count.
                            if (strNextLine.IndexOf(exceptionFlag) > -1)
                                isException = true;

                            if (complete)
                                tempList.Add(strNextLine);

                            if (strNextLine.IndexOf(endFlag) > -1 || strNextLine.Trim().Length <= 14)
                            {

                                if (isSchedule && isException)
                                {
                                    foreach (string item in tempList)
                                        results.Add(item);
                                    results.Add("  ");
                                }
                                tempList.Clear();
                                complete = false;
                                isSchedule = false;
                                isException = false;
                            }

                            strNextLine = sr.ReadLine();
                        }
                    }
                }
                catch (Exception exp)
                {
                    results.Add("查询出错！");
                    results.Add(exp.ToString());
                }

                if (results.Count == 0)
                    results.Add("没有打印日志！");

                //保存日志
                saveLog(results, destLogName);
            }
        }

        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="result">要保存的行记录集合</param>
        /// <param name="destLogName">要保存的文件名</param>
        private static void saveLog(List<string> result, string destLogName)
        {
            //写入文件
            using (StreamWriter sw = File.AppendText(destLogName))
            {
                // File.AppendText creates the file if needed and otherwise appends, which is why
                // collectLogs deletes today's copies before rebuilding them.
                foreach (string content in result)
                    sw.WriteLine(content);
            }
        }


        /// <summary>
        /// 收集日志
        /// </summary>
        public static void collectLogs(int days)
        {
            // Start ticks for the elapsed time reported through Common.getRunTime once collection
            // ends.
            long t1 = DateTime.Now.Ticks;
            //备份日志文件
            string destDir;
            string destFile;

            //获得日志文件目录
            string sourceDir = SysEnviroment.currentDirectory + SysEnviroment.logDir;

            LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "开始收集打印异常信息...");

            if (Directory.Exists(sourceDir))
            {
                // Only subdirectories whose names start with printerThread are processed, and
                // every file in each is treated as a daily log.
                string[] sourceDirs = Directory.GetDirectories(sourceDir, "printerThread*");

                //对每个目录下的日志进行处理
                foreach (string dir in sourceDirs)
                {
                    string[] files = Directory.GetFiles(dir);
                    foreach (var file in files)
                    {
                        //收集日志
                        destDir = dir.Replace(SysEnviroment.logDir, SysEnviroment.logPrintDir);
                        // Destination paths replace every occurrence of logDir in the source path
                        // with the print or exception directory, keeping the thread folder and
                        // file name.
                        destFile = file.Replace(SysEnviroment.logDir, SysEnviroment.logPrintDir);
                        string destExceptionDir = dir.Replace(SysEnviroment.logDir, SysEnviroment.logPrintExceptionDir);
                        string destExceptionFile = file.Replace(SysEnviroment.logDir, SysEnviroment.logPrintExceptionDir);

                        if (!Directory.Exists(destDir)) Directory.CreateDirectory(destDir);
                        if (!Directory.Exists(destExceptionDir)) Directory.CreateDirectory(destExceptionDir);

                        // Today's log is still being written, so copies of a file whose name
                        // without extension parses as today's yyyyMMdd date are deleted and
                        // rebuilt, while copies of earlier days stay and are skipped below. A name
                        // that does not parse throws into the empty catch and leaves both copies
                        // alone.
                        try
                        {
                            if (File.Exists(destFile) && DateTime.Now.Year == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Year && DateTime.Now.Month == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Month && DateTime.Now.Day == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Day)
                                File.Delete(destFile);

                            if (File.Exists(destExceptionFile) && DateTime.Now.Year == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Year && DateTime.Now.Month == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Month && DateTime.Now.Day == DateTime.ParseExact(new FileInfo(file).Name.Replace(new FileInfo(file).Extension, ""), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).Day)
                                File.Delete(destExceptionFile);
                        }
                        catch
                        {
                        }

                        //没有备份的收集全部打印日志
                        if (!File.Exists(destFile))
                        {
                            // A copy is built only when missing, which after the deletion above
                            // means today's file or one not collected before.
                            LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "Collect All->" + file);
                            getPrintLog(file, destFile);
                        }

                        //没有备份的收集异常打印日志
                        if (!File.Exists(destExceptionFile))
                        {
                            LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "Collect Exception->" + file);
                            getPrintExceptionLog(file, destExceptionFile);
                        }

                    }

                }

            }
            else
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "不存在日志源文件。");

            LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "收集完毕！" + Common.getRunTime(t1, false, true, true, true));

            //整理日志，只保留最近日志记录
            manageLogFiles(SysEnviroment.logPrintDir, days);
            // Both collection directories keep at most days files per thread folder; the source
            // logs under logDir are not pruned by this method.
            manageLogFiles(SysEnviroment.logPrintExceptionDir, days);
        }

        /// <summary>
        /// 整理收集的日志信息，只保留指定天数
        /// </summary>
        public static void manageLogFiles(string dirStr, int days)
        {
            // dirString keeps the relative name for the log message, while dirStr becomes the full
            // path under the program directory.
            string dirString = dirStr;
            dirStr = SysEnviroment.currentDirectory + dirStr;
            string currentThreadName = System.Threading.Thread.CurrentThread.Name;

            LogSystem.threadToFile(currentThreadName, "开始整理日志信息(" + dirString + "只保存 " + days + " 天)...");

            try
            {

                int deleteCount = 0;
                // CreateDirectory returns the existing directory or creates it, so a missing
                // collection directory yields zero deletions rather than an error.
                DirectoryInfo theDir = Directory.CreateDirectory(dirStr);

                DirectoryInfo[] theDirs = theDir.GetDirectories();

                for (int i = 0; i < theDirs.Length; i++)
                {
                    // Only .txt files directly inside each thread folder count; files in the top
                    // directory itself are untouched.
                    FileInfo[] files = theDirs[i].GetFiles("*.txt");
                    if (files.Length > days)
                    {
                        ArrayList list = new ArrayList();

                        for (int j = 0; j < files.Length; j++)
                        {
                            list.Add(files[j].Name);
                        }

                        // With names in the yyyyMMdd.txt form that LogSystem writes, string order
                        // is date order, so the oldest come first.
                        list.Sort();

                        // Deletes the oldest Count - days files: with 10 files and days 7, the
                        // first 3 names go and the newest 7 stay; days 0 removes them all.
                        for (int j = 0; j < list.Count - days; j++)
                        {
                            deleteCount++;
                            new FileInfo(Path.Combine(theDirs[i].FullName, (string)list[j])).Delete();
                        }
                    }
                }

                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "一共删除了" + deleteCount + "个日志文件！");
            }

            catch (Exception exp)
            {
                // A failure stops pruning at that point; files already deleted stay deleted and
                // the count is not logged.
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "日志整理失败！" + exp.ToString());
            }

            LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "日志信息整理完毕！");
        }

        #endregion

        /// <summary>
        /// Returns, rather than saving, every print loop in logFileName where a single line
        /// contains accnt=menu, changed=printType and dish=dishName, using the same loop boundaries
        /// and two-space separators as getPrintLog. The tests are substring matches, so dish=Rice
        /// is also found inside dish=Rice2.
        /// </summary>
        public static List<string> getDishPrintLog(string logFileName, string menu, string dishName, string printType)
        {
            List<string> tempList = new List<string>();
            List<string> results = new List<string>();

            //如果没有对应日志文件，则返回提示消息
            if (!File.Exists(logFileName))
            {
                results.Add("文件不存在！");
                return results;
            }

            try
            {
                using (StreamReader sr = File.OpenText(logFileName))
                {
                    bool complete = false;
                    bool isSchedule = false;

                    string strNextLine = sr.ReadLine();

                    string beginFlag = "进入打印循环";
                    string endFlag = "退出打印循环";

                    while (strNextLine != null)
                    {
                        strNextLine = strNextLine.Trim();

                        if (strNextLine.IndexOf(beginFlag) > -1)
                            complete = true;

                        if (strNextLine.Contains("accnt="+menu) && strNextLine.Contains("changed="+printType) && strNextLine.Contains("dish="+dishName))
                            isSchedule = true;

                        if (complete)
                            tempList.Add(strNextLine);

                        if (strNextLine.IndexOf(endFlag) > -1 || strNextLine.Trim().Length <= 14)
                        {
                            if (isSchedule)
                            {
                                foreach (string item in tempList)
                                    results.Add(item);
                                results.Add("  ");
                            }
                            tempList.Clear();
                            complete = false;
                            isSchedule = false;
                        }

                        strNextLine = sr.ReadLine();
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are reported inside the returned list, after any loops already found.
                results.Add("查询出错！");
                results.Add(exp.ToString());
            }

            if (results.Count == 0)
                results.Add("没有打印日志！");

            return results;
        }

    }
}

/*
 * Appends timestamped lines to one daily text file per named thread under logDir; LogManage parses
 * these files later.
 */
using System;
using System.IO;
using System.Collections;
using System.Data.SqlClient;

namespace dbHelper
{
    public class LogSystem
    {
        //线程日志目录
        static Hashtable htThreadLogDir = new Hashtable();

        /// <summary>
        /// 记录线程的日志信息到文件中
        /// </summary>
        /// <param name="threadName"></param>
        /// <param name="logStr"></param>
        public static void threadToFile(string threadName, string logStr)
        {
            // Unnamed threads are not logged, since the name picks the directory.
            if (threadName == null) return;

            DirectoryInfo todayDir;
            //记录当前时间
            DateTime dtTime;
            string fileName;

            //拼接日志
            dtTime = DateTime.Now;
            // The invariant T pattern gives HH:mm:ss and milliseconds are unpadded, so lines read
            // like 14:03:07 52-> text.
            logStr = dtTime.ToString("T", System.Globalization.DateTimeFormatInfo.InvariantInfo) + " " + dtTime.Millisecond + "-> " + logStr;

            // One lock covers the directory cache and the append, so writers from different
            // threads never interleave.
            lock (htThreadLogDir)
            try
            {
                // Each thread's directory is created once and cached by name for the process
                // lifetime.
                if (htThreadLogDir.Contains(threadName))
                    todayDir = (DirectoryInfo)htThreadLogDir[threadName];
                else
                {
                    todayDir = Directory.CreateDirectory(Path.Combine(SysEnviroment.currentDirectory + SysEnviroment.logDir, threadName));
                    htThreadLogDir.Add(threadName, todayDir);
                }

                fileName = dtTime.ToString("yyyyMMdd", System.Globalization.DateTimeFormatInfo.InvariantInfo) + ".txt";

                //向日志文件末尾写入信息
                using (StreamWriter streamWriter = File.AppendText(Path.Combine(todayDir.FullName, fileName)))
                {
                    streamWriter.WriteLine(logStr);
                    streamWriter.Flush();
                }
            }
            catch
            {
            }

        }

    }
}

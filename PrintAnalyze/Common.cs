/*
 * Finds the program folder through a registry Run entry, pulls matching blocks out of a print log
 * file, and runs fixed queries that return DataTables of printers, menus, dish lines, dish card
 * lines and printer settings. All queries go through one shared static DbHelper that is built when
 * the class is first used. Its constructor calls setCurrentDirectory before it reads its settings
 * file, so the folder lookup runs before any query. Query helpers pass caller values as parameters
 * through textParam, which turns null into an empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using DevComponents.DotNetBar;
using MySql.Data.MySqlClient;

namespace PrintAnalyze
{
    public class Common
    {
        /// <summary>
        /// Starts as the process working directory and is replaced only when setCurrentDirectory
        /// finds a valid registry entry. It is declared above dba, so it is already set when the
        /// DbHelper constructor reads it during static initialization.
        /// </summary>
        public static string currentDirectory = Directory.GetCurrentDirectory();

        /// <summary>
        /// Uses the folder of the APP31 entry under HKLM Run when the value names an existing
        /// APP31.exe. For example, "C:\Apps\APP31.exe" gives "C:\Apps". IsRegeditExist runs first
        /// so that GetRegistData is only asked for a value that is present.
        /// </summary>
        public static void setCurrentDirectory()
        {
            if (IsRegeditExist("APP31"))
            {
                string formpath = GetRegistData("APP31");
                if (formpath != null && formpath.Contains("\\APP31.exe") && System.IO.File.Exists(formpath))
                    currentDirectory = formpath.Replace("\\APP31.exe", "");
            }

        }


        /// <summary>
        /// Walks HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Run and returns the named value as
        /// text. Callers check that the value exists before calling.
        /// </summary>
        private static string GetRegistData(string name)
        {
            RegistryKey hkml = Registry.LocalMachine;
            RegistryKey software = hkml.OpenSubKey("SOFTWARE");
            RegistryKey aimdir = software.OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run");
            string registData = aimdir.GetValue(name).ToString();
            return registData;
        }

        /// <summary>
        /// Compares each value name under the same Run key exactly and case-sensitively, and
        /// returns on the first match.
        /// </summary>
        private static bool IsRegeditExist(string name)
        {
            bool exist = false;
            RegistryKey hkml = Registry.LocalMachine;
            RegistryKey software = hkml.OpenSubKey("SOFTWARE");
            RegistryKey aimdir = software.OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run");
            string[] subkeyNames = aimdir.GetValueNames();

            foreach (string keyName in subkeyNames)
            {
                if (keyName == name)
                {
                    exist = true;
                    return exist;
                }
            }
            return exist;
        }

        /// <summary>
        /// The separator is treated as a regular expression, not literal text. Every piece is
        /// trimmed and blank pieces are dropped, so splitStr(" a, ,b ", ",") returns ["a","b"].
        /// </summary>
        public static string[] splitStr(string sourceStr, string splitStr)
        {
            string[] results = Regex.Split(sourceStr, splitStr);
            List<string> destList = new List<string>();
            for (int i = 0; i < results.Length; i++)
            {
                if (results[i].Trim().Length > 0)
                    destList.Add(results[i].Trim());
            }
            return destList.ToArray();
        }

        /// <summary>
        /// Empty input passes. Otherwise the lowercased text is searched for each listed fragment
        /// as a plain substring, and any hit returns false. For example, "select 1" contains
        /// "select" and is rejected.
        /// </summary>
        public static bool checkSqlStr(string testSql)
        {
            if (testSql.Length == 0)
                return true;
            /// 防止sql注入式攻击 
            string inj_str = "and|'|\"|proc|or|exec|execute|insert|select|delete|update|alter|create|"
                + "drop|count|*|chr|char|asc|mid|substring|master|truncate|declare|xp_cmdshell|"
                + "restore|backup|net|user|net|localgroup|administrators";

            string[] Sql_Filter_str = inj_str.Split('|');
            try
            {
                for (int i = 0; i < Sql_Filter_str.Length; i++)
                    if (testSql.ToLower().IndexOf(Sql_Filter_str[i]) > -1) return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Null becomes an empty string, so LIKE patterns built from the value still match
        /// everything instead of comparing against NULL.
        /// </summary>
        private static MySqlParameter textParam(string name, string value)
        {
            return new MySqlParameter(name, value ?? "");
        }

        /// <summary>
        /// Reads the log line by line. It collects lines from a start-marker line onward and treats
        /// the end marker, or any trimmed line of 14 characters or fewer (blank lines included), as
        /// the end of a block. A block is copied to the result, followed by a spacer line, only if
        /// some line set find before that end line. Errors, a missing file and an empty result each
        /// produce message lines in place of log lines.
        /// </summary>
        public static List<string> getDishPrintLog(string logFileName, string menu, string dishName, string printType)
        {
            List<string> tempLines = new List<string>();
            List<string> resultLines = new List<string>();

            if (!File.Exists(logFileName))
            {
                resultLines.Add("文件不存在！");
                return resultLines;
            }

            try
            {
                using (StreamReader file = File.OpenText(logFileName))
                {
                    bool hasReady = false;
                    bool find = false;

                    string line = file.ReadLine();
                    string preString = "进入打印循环";
                    string endString = "退出打印循环";

                    while (line != null)
                    {
                        line = line.Trim();
                        if (line.IndexOf(preString) > -1)
                            hasReady = true;

                        // This check runs whether or not a block is open, and find is cleared only
                        // at an end line. A matching line read before a start marker therefore
                        // still flags the next block that closes.
                        if (line.Contains("accnt=" + menu) && line.Contains("changed=" + printType) && line.Contains(dishName))
                            find = true;

                        if (hasReady)
                            tempLines.Add(line);

                        if (line.IndexOf(endString) > -1 || line.Trim().Length <= 14)
                        {
                            if (find)
                            {
                                foreach (string ls in tempLines)
                                    resultLines.Add(ls);
                                resultLines.Add("  ");
                            }
                            tempLines.Clear();
                            hasReady = false;
                            find = false;
                        }

                        line = file.ReadLine();
                    }

                }
            }
            catch (Exception ex)
            {
                resultLines.Add("查询出错！");
                resultLines.Add(ex.ToString());
            }
            if (resultLines.Count == 0)
                resultLines.Add("没有打印日志！");

            return resultLines;
        }

        /// <summary>
        /// It is created during Common's static initialization. A failure in its constructor, such
        /// as a missing conf.json or an unreachable server, surfaces as a
        /// TypeInitializationException the first time Common is used.
        /// </summary>
        public static DbHelper dba = new DbHelper();

        public static DataTable getprinters()
        {
            DataTable result = new DataTable();
            string sql = "select code,descript,print_server,sta from pos_printer order by code";
            result = dba.Select(sql);
            return result;
        }


        /// <summary>
        /// Reads the same columns from two dish tables and merges them with UNION, which also
        /// removes duplicate rows. The result is ordered by date0, which the query renames to date.
        /// </summary>
        public static DataTable getfromposdish(string accnt)
        {
            DataTable result = new DataTable();
            string sql = @"
    select menu,rtrim(tableno) tableno,rtrim(code) code,rtrim(name1) name1,inumber,plucode,sort,printid,number,rtrim(unit) unit,price,rtrim(empno) empno,rtrim(kitchen) printer1,date0 date from pos_dish where menu=@accnt
	union
	select menu,rtrim(tableno) tableno,rtrim(code) code,rtrim(name1) name1,inumber,plucode,sort,printid,number,rtrim(unit) unit,price,rtrim(empno) empno,rtrim(kitchen) printer1,date0 date from pos_hdish where menu=@accnt
	order by date";
            result = dba.Select(sql, textParam("@accnt", accnt));
            return result;
        }

        /// <summary>
        /// Both bounds are inclusive and are compared as the text passed in. The result holds at
        /// most 30 menu numbers, newest first.
        /// </summary>
        public static DataTable getmenus(string stime, string etime)
        {
            DataTable result = new DataTable();
            string sql = @"
	select menu from pos_menu where date0>=@stime and date0<=@etime
	union
	select menu from pos_hmenu where date0>=@stime and date0<=@etime
	order by menu desc limit 30";
            result = dba.Select(sql, textParam("@stime", stime), textParam("@etime", etime));
            return result;
        }

        /// <summary>
        /// Each filter is a substring match, so an empty or null argument matches every row. The
        /// result holds at most 30 distinct menus, in descending order.
        /// </summary>
        public static DataTable getmenus1(string printer1, string tableno, string name1)
        {
            DataTable result = new DataTable();
            string sql = @"
	select distinct menu from pos_dishcard  where printer1 like concat('%',@p_printer1,'%') and tableno like concat('%',@p_tableno,'%') and name1 like concat('%',@p_name1,'%')
	union
	select distinct menu from pos_hdishcard where printer1 like concat('%',@p_printer1,'%') and tableno like concat('%',@p_tableno,'%') and name1 like concat('%',@p_name1,'%')
	order by menu desc limit 30
";
            result = dba.Select(sql, textParam("@p_printer1", printer1), textParam("@p_tableno", tableno), textParam("@p_name1", name1));
            return result;
        }

        /// <summary>
        /// Keeps only rows whose changed value appears inside the literal passed to locate. Code is
        /// joined with inumber, so code "A01" and inumber 3 give "A01#3". Rows are ordered by
        /// changed, then by date.
        /// </summary>
        public static DataTable getfromposdishcard(string accnt)
        {
            DataTable result = new DataTable();
            string sql = @"
    select menu,rtrim(tableno) tableno,concat(rtrim(code),'#',inumber) code,rtrim(name1) name1,number,rtrim(unit) unit,price,changed1,changed,times,pc_id,rtrim(empno) empno,rtrim(printer1) printer1,date,pdate from pos_dishcard where locate(changed,'FBGKHR123')>0  and menu=@accnt
	union
	select menu,rtrim(tableno) tableno,concat(rtrim(code),'#',inumber) code,rtrim(name1) name1,number,rtrim(unit) unit,price,changed1,changed,times,pc_id,rtrim(empno) empno,rtrim(printer1) printer1,date,pdate from pos_hdishcard where locate(changed,'FBGKHR123')>0 and menu=@accnt
	order by changed,date";
            result = dba.Select(sql, textParam("@accnt", accnt));
            return result;
        }

        /// <summary>
        /// A non-numeric inumber becomes 0, so "abc" looks up the dish with inumber 0.
        /// </summary>
        public static DataTable getdishconfig(string menu, string inumber, string pc_id1)
        {
            DataTable result = new DataTable();
            int inumberValue;
            if (!int.TryParse(inumber, out inumberValue))
                inumberValue = 0;
            inumber = inumberValue.ToString();
            // Runs as a single compound block that uses session variables, which relies on Allow
            // User Variables in the connection string. Each variable starts at a default, and the
            // SELECT INTO lookups overwrite only the ones they fill. The menu is looked up first
            // in pos_menu and then in pos_hmenu, and sentinel values are set when neither holds
            // it. The stored procedure fills @Fprinter. The kitchen pair is replaced only when
            // pos_kitchen exists and matches the first three characters of @Fprinter. The block
            // returns one row of five columns.
            string sql = @"begin not atomic
	set @pccode='',@Fprinter='',@pc_id1='',@inumber=0,@id=0,@dishflags='&&&&&&',@stationflags='###',@pccodeflags='###',@kitchenflags='B=#K=';
	set @menu=@p_menu;
	set @inumber=@p_inumber;
	set @pc_id1=@p_pc_id1;


	if exists(select 1 from pos_menu where menu=@menu) then
		select pccode into @pccode from pos_menu where menu = @menu;
		select id into @id from pos_dish  where menu = @menu and inumber = @inumber;
	elseif exists(select 1 from pos_hmenu where menu=@menu) then
		select pccode into @pccode from pos_hmenu where menu = @menu;
		select id into @id from pos_hdish  where menu = @menu and inumber = @inumber;
	else
		set @pccode='&&&&&&';
		set @id=-1;
	end if;
	call p_cq_pos_get_printer(@pccode,@id,@Fprinter);-- 查询普通分单打印机

	select concat(flag8,flag9,flag10) into @dishflags from pos_plu where id=@id;
    select concat(tag,'#',flag1,'+',set1,'+',printname1,'#',flag2,'+',set2,'+',printname2,'#',flag,'+',set0,'+',printname) into @stationflags from pos_station where pc_id=@pc_id1;
	select concat(flag1,'+',printname1,'#',flag2,'+',printname2,'#',flag3,'+',printname3) into @pccodeflags from pos_pccode where pccode=@pccode;
    if exists(select 1 from information_schema.tables where table_name='pos_kitchen') and exists(select a.code  from pos_kitchen a,pos_printer b where  a.code=b.kitchen and b.code=substring(@Fprinter,1,3)) then
        select concat('B=',a.printer1,'#K=',a.printer2) into @kitchenflags from pos_kitchen a,pos_printer b where  a.code=b.kitchen and b.code=substring(@Fprinter,1,3);
    end if;

	select @Fprinter,@dishflags,@stationflags,@pccodeflags,@kitchenflags;
end";
            result = dba.Select(sql, textParam("@p_menu", menu), new MySqlParameter("@p_inumber", inumberValue), textParam("@p_pc_id1", pc_id1));
            return result;
        }
    }
}

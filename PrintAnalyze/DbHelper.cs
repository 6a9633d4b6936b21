/*
 * Reads connection settings from conf.json and runs queries against MySQL, with a connectivity
 * probe before each query or update. Every Select and Update first uses checkAlive to open a test
 * connection within a timeout, then runs the statement. Statement text, string parameters and
 * non-blank string results pass through a pair of code-page conversions. These conversions switch
 * on only after the constructor's version query sets dataBaseVersion.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using MySql.Data.MySqlClient;

namespace PrintAnalyze
{
    public class DbHelper
    {
        /// <summary>
        /// Matched to conf.json keys by property name. The connection string is built from
        /// dbserver, dbserverport, db, user and pwd, and con_timeout sets the probe timeout in
        /// seconds.
        /// </summary>
        private class DbConf
        {
            public string dbserver { get; set; }
            public string dbserverport { get; set; }
            public string db { get; set; }
            public string user { get; set; }
            public string pwd { get; set; }
            public string con_timeout { get; set; }
            public string hotel_group_id { get; set; }
            public string hotelid { get; set; }
        }
        private string connStr;
        /// <summary>
        /// Starts at the value that turns both conversions off, so the version query in the
        /// constructor runs without re-encoding.
        /// </summary>
        private string dataBaseVersion = "11.0.3";
        private int dbConnectionTimeout = 3000;
        public DbHelper()
        {
            Common.setCurrentDirectory();
            // A missing or unreadable file throws out of the constructor.
            string jsonStr = System.IO.File.ReadAllText(Common.currentDirectory + @"\conf.json");
            DbConf dc = (DbConf)JsonConvert.DeserializeObject(jsonStr, typeof(DbConf));
            this.connStr = "Server=" + dc.dbserver +
                                ";Database=" + dc.db +
                                ";Uid=" + dc.user +
                                ";Pwd=" + dc.pwd +
                                ";Port=" + dc.dbserverport +
                                ";";

            this.connStr = this.connStr + "MinimumPoolSize = 10;";
            this.connStr = this.connStr + "maximumpoolsize = 50;";
            // Lets the batch in getdishconfig use @-prefixed session variables that are not
            // command parameters.
            this.connStr = this.connStr + "Allow User Variables=True;";
            try
            {
                // Seconds become milliseconds. For example, "5" gives 5000, while "25" gives
                // 25000, reaches the limit and falls back to 3000, as does any value that does not
                // parse.
                dbConnectionTimeout = int.Parse(dc.con_timeout) * 1000;
                if (dbConnectionTimeout >= 20000)
                    throw new Exception();
            }
            catch
            {
                dbConnectionTimeout = 3000;
            }

            // Runs a full Select and throws if the server cannot be reached, so a DbHelper is only
            // constructed when the database responds.
            getDataBaseVersion();
        }

        /// <summary>
        /// Its constructor does all the work: it opens a connection on a second thread and throws
        /// if that thread does not signal success within the timeout.
        /// </summary>
        private class checkAlive
        {
            #region 测试数据库是否可用
            private AutoResetEvent are = new AutoResetEvent(false);
            private string connStr;

            /// <summary>
            /// Signals only after Open succeeds. Open errors are swallowed, so a failed connection
            /// is reported only once the caller's wait times out.
            /// </summary>
            private void TestDB(object obj)
            {
                AutoResetEvent autoResetEvent = (AutoResetEvent)obj;
                try
                {
                    using (MySqlConnection conn = new MySqlConnection(connStr))
                    {
                        conn.Open();
                        autoResetEvent.Set();
                    }
                }
                catch
                {
                }
            }
            public checkAlive(string conn, int dbConnectionTimeout)
            {
                connStr = conn;
                Thread threadTest = new Thread(TestDB);
                threadTest.Name = Thread.CurrentThread.Name;
                threadTest.Start(are);

                // Waits for the success signal. The worker thread is aborted on both paths.
                if (!are.WaitOne(dbConnectionTimeout, false))
                {
                    try
                    {
                        threadTest.Abort();
                    }
                    catch
                    {
                    }
                    throw new Exception("Client unable to establish a connection!");
                }
                else
                {
                    try
                    {
                        threadTest.Abort();
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
        }

        #region 查询
        public DataTable Select(string sqlstr)
        {
            return Select(sqlstr, new MySqlParameter[0]);
        }

        /// <summary>
        /// Probes the server, converts the statement and any string parameter values, and fills the
        /// table. It then converts back every string cell that is not blank. Exceptions are
        /// rethrown to the caller.
        /// </summary>
        public DataTable Select(string sqlstr, params MySqlParameter[] parameters)
        {
            DataTable dt = new DataTable();
            try
            {
                new checkAlive(connStr, dbConnectionTimeout);
                sqlstr = insertToSybase125(sqlstr);
                using (MySqlConnection conn = new MySqlConnection(connStr))
                {
                    MySqlDataAdapter da = new MySqlDataAdapter(sqlstr, conn);
                    if (parameters != null)
                    {
                        foreach (MySqlParameter p in parameters)
                        {
                            // Only string values are converted, so numeric parameters such as
                            // inumber in getdishconfig pass through unchanged.
                            if (p.Value is string)
                                p.Value = insertToSybase125((string)p.Value);
                            da.SelectCommand.Parameters.Add(p);
                        }
                    }
                    da.Fill(dt);
                    da.Dispose();
                }

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        if (dt.Rows[i][j] is string && dt.Rows[i][j].ToString().Trim().Length > 0)
                            dt.Rows[i][j] = getFromSybase125(dt.Rows[i][j].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dt;
        }
        #endregion

        #region 更新
        /// <summary>
        /// Takes no parameters, so the whole statement text is converted as it stands before it
        /// runs.
        /// </summary>
        public void Update(string sqlstr)
        {
            try
            {
                new checkAlive(connStr, dbConnectionTimeout);
                sqlstr = insertToSybase125(sqlstr);
                using (MySqlConnection conn = new MySqlConnection(connStr))
                {
                    MySqlCommand cmd = new MySqlCommand(sqlstr, conn);
                    conn.Open();
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
        
        #region 字符串处理
        /// <summary>
        /// When the detected version text lacks "11.0.3", the string is encoded with code page 936
        /// and the bytes are decoded as code page 850. getFromSybase125 applies the reverse
        /// mapping.
        /// </summary>
        private string insertToSybase125(string strSource)
        {
            if (dataBaseVersion.IndexOf("11.0.3") < 0)
                return System.Text.Encoding.GetEncoding(850).GetString(System.Text.Encoding.GetEncoding(936).GetBytes(strSource));
            else
                return strSource;
        }
        private string getFromSybase125(string strSource)
        {
            if (dataBaseVersion.IndexOf("11.0.3") < 0)
                return System.Text.Encoding.GetEncoding(936).GetString(System.Text.Encoding.GetEncoding(850).GetBytes(strSource));
            else
                return strSource;
        }

        /// <summary>
        /// Keeps the text between the first and second '/' of the version string, or all of it when
        /// there is no '/'. For example, "x/11.0.3/y" gives "11.0.3" and leaves conversions off,
        /// while "5.7.30" gives "12.5" and turns them on.
        /// </summary>
        private void getDataBaseVersion()
        {
            DataTable dt = Select("select @@version");
            string result = dt.Rows[0][0].ToString();
            result = result.Substring(result.IndexOf('/') + 1);
            if (result.IndexOf('/') > -1) result = result.Substring(0, result.IndexOf('/'));
            if (result.IndexOf("11.0.3") < 0)
                dataBaseVersion = "12.5";
            else
                dataBaseVersion = "11.0.3";
        }
        #endregion
    }
}

/*
 * Runs MySQL queries, stored procedures and non-query commands, each on a short-lived connection
 * built from connStr. The constructor must run first: it loads conf.json into shared SysEnviroment
 * settings, normalises the server address and sets the probe timeout. When
 * SysEnviroment.isUseCheckAlive is set, each command method first builds a checkAlive, which
 * probes the server over HTTP on a worker thread and throws if no answer comes in time.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace dbHelper
{
    /// <summary>
    /// 数据库连接操作类
    /// </summary>
    public class DbHelper 
    {
        /// <summary>
        /// 数据库连接字符串
        /// </summary>
        private string connStr;

        public DbHelper()
        {
            // Each construction rereads conf.json and replaces the shared SysEnviroment.dbconf; a
            // missing or malformed file throws out of the constructor.
            string dbconfig = File.ReadAllText(SysEnviroment.currentDirectory + "\\conf.json");
            SysEnviroment.dbconf = (DbConf)JsonConvert.DeserializeObject(dbconfig, typeof(DbConf));
            // serverIP is copied before the address is normalised below, so it keeps the address
            // exactly as configured.
            SysEnviroment.serverIP = SysEnviroment.dbconf.dbserver;
            SysEnviroment.serverDbName = SysEnviroment.dbconf.db;
            if (SysEnviroment.dbconf.dbserver.IndexOf("http://") != 0 && SysEnviroment.dbconf.dbserver.IndexOf("https://") != 0)
            {
                SysEnviroment.dbconf.dbserver = "http://" + SysEnviroment.dbconf.dbserver;
            }
            if (SysEnviroment.dbconf.dbserver.Substring(SysEnviroment.dbconf.dbserver.Length-1, 1) == "/")
            {
                SysEnviroment.dbconf.dbserver = SysEnviroment.dbconf.dbserver.Substring(0, SysEnviroment.dbconf.dbserver.Length - 1);
            }

            //建立连接测试连接超时时间
            try
            {
                // Seconds become milliseconds, so 5 gives 5000. Unparsable text, or a value of 20
                // seconds or more, falls back to 3000 ms; for example 25 gives 25000, which throws
                // and becomes 3000.
                SysEnviroment.dbConnectionTimeout = int.Parse(SysEnviroment.dbconf.con_timeout) * 1000;
                if (SysEnviroment.dbConnectionTimeout >= 20000) throw new Exception();
            }
            catch
            {
                SysEnviroment.dbConnectionTimeout = 3000;
            }

        }

        /// <summary>
        /// Passes the text and a fixed key to CryptoHelper.Decrypt and returns its output.
        /// </summary>
        public string Deciphering(string key)
        {
            return CryptoHelper.Decrypt(key, "<DECRYPTION_KEY>");
        }

        /// <summary>
        /// 执行查询语句并返回View对象
        /// </summary>
        /// <param name="sqlstr">要执行的sql语句</param>
        /// <returns>返回view对象</returns>
        public DataTable Select(string sqlstr)
        {
            //创建Data.DataTable
            DataTable dt = new DataTable();
            try
            {
                //测试数据库是否连接正常
                if(SysEnviroment.isUseCheckAlive) new checkAlive(connStr, SysEnviroment.dbConnectionTimeout);

                //创建sql连接对象
                using (MySqlConnection conn = new MySqlConnection(connStr))
                {
                    //创建SqlCommand
                    MySqlCommand cmd = new MySqlCommand(sqlstr, conn);
                    //用适配器写入数据集合
                    MySqlDataAdapter apt = new MySqlDataAdapter(cmd);
                    //填充DataTable
                    apt.Fill(dt);
                    // The connection is never opened here because Fill opens a closed connection
                    // itself and closes it afterwards.
                    apt.Dispose();
                }
            }
            catch (Exception ee)
            {
                // Probe, connection and SQL failures all reach the caller; dt is returned only
                // after a successful Fill.
                throw ee;
            }
            return dt;
        }

        /// <summary>
        /// 执行存储过程
        /// </summary>
        /// <param name="procedureName">存储过程名称</param>
        /// <param name="param">存储过程需要的参数信息</param>
        /// <returns></returns>
        public DataTable ExcuteProcedure(string procedureName, MySqlParameter[] param)
        {
            //创建Data.DataTable
            DataTable dt = new DataTable();
            try
            {
                //测试数据库是否连接正常
                if (SysEnviroment.isUseCheckAlive) new checkAlive(connStr, SysEnviroment.dbConnectionTimeout);

                //创建sql连接对象
                using (MySqlConnection conn = new MySqlConnection(connStr))
                {
                    //创建SqlCommand
                    MySqlCommand cmd = new MySqlCommand(procedureName, conn);
                    //指定为存储过程
                    cmd.CommandType = CommandType.StoredProcedure;

                    //添加参数
                    if (param != null)
                    {
                        // With CommandType.StoredProcedure the command text is the procedure name;
                        // a null param array runs it without parameters.
                        foreach (MySqlParameter p in param)
                            cmd.Parameters.Add(p);
                    }
                    //用适配器写入数据集合
                    MySqlDataAdapter apt = new MySqlDataAdapter(cmd);
                    //填充DataTable
                    apt.Fill(dt);
                    apt.Dispose();
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
            return dt;
        }

        /// <summary>
        /// 执行增删改的相关命令
        /// </summary>
        /// <param name="sqlstr"></param>
        public void Update(string sqlstr)
        {
            // This path opens the connection explicitly, as ExecuteNonQuery requires; the
            // affected-row count it returns is dropped.
            try
            {
                //测试数据库是否连接正常
                if (SysEnviroment.isUseCheckAlive) new checkAlive(connStr, SysEnviroment.dbConnectionTimeout);

                //创建sql连接对象
                using (MySqlConnection conn = new MySqlConnection(connStr))
                {
                    //创建SqlCommand
                    MySqlCommand cmd = new MySqlCommand(sqlstr, conn);
                    //连接数据库
                    conn.Open();
                    //执行sql语句
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        /// <summary>
        /// Built only for its constructor's side effect; the probe targets
        /// SysEnviroment.dbconf.dbserver, not the connection string.
        /// </summary>
        private class checkAlive
        {
            /// <summary>
            /// 数据库连接字符串
            /// </summary>
            private string connStr;

            /// <summary>
            /// The event is set only after a full response has been read; any error, including a
            /// non-success status that makes GetResponse throw, is swallowed, so the waiting caller
            /// times out.
            /// </summary>
            private void TestDB(object obj)
            {
                AutoResetEvent are = (AutoResetEvent)obj;

                try
                {
                    string uri = SysEnviroment.dbconf.dbserver + @"/pos/TestServlet";
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
                    request.Method = "GET";
                    request.ContentType = "text/html;charset=UTF-8";
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                    Stream instream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(instream, Encoding.UTF8);
                    string content = sr.ReadToEnd();
                    sr.Close();
                    instream.Close();

                    are.Set();
                }
                catch
                {
                }
            }

            private AutoResetEvent are = new AutoResetEvent(false);

            public checkAlive(string conn, int dbConnectionTimeout)
            {
                connStr = conn;

                //验证连接是否超时
                Thread thrd = new Thread(TestDB);
                thrd.Name = System.Threading.Thread.CurrentThread.Name;
                thrd.Start(are);

                // WaitOne returns false when TestDB has not set the event within
                // dbConnectionTimeout milliseconds.
                if (!are.WaitOne(dbConnectionTimeout))
                {
                    try
                    {
                        // Abort can itself throw, for example where the runtime does not support
                        // it, so both calls are guarded; the timeout exception is raised either
                        // way.
                        thrd.Abort();
                    }
                    catch { }

                    throw new Exception("Client unable to establish a connection!");
                }

                try
                {
                    thrd.Abort();
                }
                catch { }
            }

        }

    }
}

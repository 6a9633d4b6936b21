/*
 * Fetches POS printing data from a backend REST service and turns each JSON reply into a DataTable
 * whose columns are all strings. Every public static method follows the same path: it declares the
 * table's columns, builds a GET URL from the server base address and the hotel group and hotel
 * codes in SysEnviroment, adds a station, print-server or caller-supplied filter, reads the whole
 * UTF-8 body and deserializes it into HttpResult. When result passes the null and empty-string
 * check, most methods cast it to a JArray and copy one row per JSON object, mapping the server's
 * camelCase keys onto underscore column names; getlistid instead stores the scalar result as a
 * single taskId row. The methods read SysEnviroment settings at call time and keep no state
 * between calls.
 */
using System;
using System.Text;
using System.Data.Odbc;
using System.Data;
using System.Threading;
using MySql.Data.MySqlClient;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace dbHelper
{
    public class Default
    {
        /// <summary>
        /// Empty, because every member of this class is static, so an instance carries no data.
        /// </summary>
        public Default()
        {
        }
        /// <summary>
        /// These three public static slots have no initializer, so they hold null until some caller
        /// assigns them.
        /// </summary>
        public static string pos_pserver;
        public static string pos_printer;
        public static string pos_dishcard;
        /// <summary>
        /// A single builder shared by every caller for the life of the process; anything appended
        /// to it accumulates and is never reset here.
        /// </summary>
        public static StringBuilder versionInfo = new StringBuilder();
        public static string buildDate = "Build(2013/05/23)";
        static string ver = "";
        /// <summary>
        /// Static initializers run in textual order, so ver is already "" when this runs and the
        /// value is "APP31"; changing ver afterwards does not update this field.
        /// </summary>
        public static string cnNameAndVer = "APP31"+ver;

        //获得打印机
        public static DataTable getPrinters()
        {
        // Builds a 13-column printer table, one row per printer the server lists for this
        // station's IP address. Every column is typed String, so numbers and flags arrive as their
        // JSON text; for example, a JSON 1 becomes "1".
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("code", typeof(String));//-------声明表中的字段及字段字符类型  
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("descriptEn", typeof(String));
        pdt.Columns.Add("ipAddr", typeof(String));
        pdt.Columns.Add("printerType", typeof(String));
        pdt.Columns.Add("printer1", typeof(String));
        pdt.Columns.Add("set0", typeof(String));
        pdt.Columns.Add("set1", typeof(String));
        pdt.Columns.Add("set2", typeof(String));
        pdt.Columns.Add("set4", typeof(String));
        pdt.Columns.Add("set6", typeof(String));
        pdt.Columns.Add("printMode", typeof(String));
        pdt.Columns.Add("comm", typeof(String));
        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrinters.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&station=" + SysEnviroment.ip_addr;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Timeout is in milliseconds and covers GetResponse. On expiry, or on an error HTTP
        // status, GetResponse throws a WebException that is not caught here, so it reaches the
        // caller and no table is returned.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        // The whole body is read into one string before parsing, so memory use grows with the
        // number of printers returned.
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了打印机集。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result)) {
            // The cast requires result to be a JSON array. If the server sends an object or a
            // scalar, an InvalidCastException is thrown.
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            // The foreach casts each array element to JObject, so an element that is not a JSON
            // object also throws.
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                // If a key is absent, the JObject indexer returns null and ToString throws, which
                // abandons the whole table. The server must therefore send all thirteen keys in
                // every object.
                newRow["code"] = jobjt["code"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                newRow["descriptEn"] = jobjt["descriptEn"].ToString();
                newRow["ipAddr"] = jobjt["ipAddr"].ToString();
                newRow["printerType"] = jobjt["printerType"].ToString();
                newRow["printer1"] = jobjt["printer1"].ToString();
                newRow["set0"] = jobjt["set0"].ToString();
                newRow["set1"] = jobjt["set1"].ToString();
                newRow["set2"] = jobjt["set2"].ToString();
                newRow["set4"] = jobjt["set4"].ToString();
                newRow["set6"] = jobjt["set6"].ToString();
                newRow["printMode"] = jobjt["printMode"].ToString();
                newRow["comm"] = jobjt["comm"].ToString();

                // Rows are appended in array order, so the table keeps the server's ordering.
                pdt.Rows.Add(newRow);
            }
        }
        // When result is null, this is an empty table that still has the full column schema, so
        // callers can reference columns by name either way.
        return pdt;
        }
    //获得打印服务器
        public static DataTable getPrintServer()
    {
        // Lists the print servers known to this station as code, description and two refresh
        // columns.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("code", typeof(String));//-------声明表中的字段及字段字符类型  
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("sta_freshen", typeof(String));
        pdt.Columns.Add("print_freshen", typeof(String));

        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrintServer.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&station=" + SysEnviroment.ip_addr;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Same millisecond timeout as the other station queries; an expiry surfaces as a
        // WebException from GetResponse.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了打印服务器集。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            // Same JArray requirement as getPrinters: a non-array result throws instead of
            // returning an empty table.
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                newRow["code"] = jobjt["code"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                // The JSON keys staFreshen and printFreshen map to sta_freshen and print_freshen.
                // Renaming either key on the server, or either column here, breaks the other side.
                newRow["sta_freshen"] = jobjt["staFreshen"].ToString();
                newRow["print_freshen"] = jobjt["printFreshen"].ToString();
                pdt.Rows.Add(newRow);
            }
        }
        return pdt;
    }
    //获得待传菜信息
        public static DataTable getunprintedinfo()
    {
        // Fetches dishes still waiting to print for this station. The times query parameter passes
        // SysEnviroment.dishPrintTimes to the server alongside the station IP.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("table_code", typeof(String));
        pdt.Columns.Add("printer", typeof(String));
        pdt.Columns.Add("code", typeof(String));
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("cook", typeof(String));
        pdt.Columns.Add("changed", typeof(String));
        pdt.Columns.Add("accnt", typeof(String));
        pdt.Columns.Add("price", typeof(String));
        pdt.Columns.Add("unit", typeof(String));
        pdt.Columns.Add("number", typeof(String));
        pdt.Columns.Add("p_number1", typeof(String));
        pdt.Columns.Add("CREATE_USER", typeof(String));
        pdt.Columns.Add("create_datetime", typeof(String));

        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getUnprintedInfo.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&station=" + SysEnviroment.ip_addr + "&times=" + SysEnviroment.dishPrintTimes;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // A timeout or error status here throws out of the method, so callers polling for pending
        // dishes must handle the exception themselves.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了待传菜集。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                // Server keys are camelCase, while several columns keep underscore or upper-case
                // names, for example createUser becomes CREATE_USER. All thirteen keys must be
                // present in each object.
                newRow["table_code"] = jobjt["tableCode"].ToString();
                newRow["printer"] = jobjt["printer"].ToString();
                newRow["code"] = jobjt["code"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                newRow["cook"] = jobjt["cook"].ToString();
                newRow["changed"] = jobjt["changed"].ToString();
                newRow["accnt"] = jobjt["accnt"].ToString();
                newRow["price"] = jobjt["price"].ToString();
                newRow["unit"] = jobjt["unit"].ToString();
                newRow["number"] = jobjt["number"].ToString();
                newRow["p_number1"] = jobjt["pNumber1"].ToString();
                newRow["CREATE_USER"] = jobjt["createUser"].ToString();
                newRow["create_datetime"] = jobjt["createDatetime"].ToString();
                // One row is added per JSON object, so an empty array yields an empty table with
                // the full schema.
                pdt.Rows.Add(newRow);
            }
        }
        return pdt;
    }
    //获得已打印成功信息
        public static DataTable getprintedinfo()
    {
        // Uses the same 13-column schema, query parameters and key mapping as getunprintedinfo;
        // only the endpoint differs, and it returns dishes already printed.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("table_code", typeof(String));
        pdt.Columns.Add("printer", typeof(String));
        pdt.Columns.Add("code", typeof(String));
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("cook", typeof(String));
        pdt.Columns.Add("changed", typeof(String));
        pdt.Columns.Add("accnt", typeof(String));
        pdt.Columns.Add("price", typeof(String));
        pdt.Columns.Add("unit", typeof(String));
        pdt.Columns.Add("number", typeof(String));
        pdt.Columns.Add("p_number1", typeof(String));
        pdt.Columns.Add("CREATE_USER", typeof(String));
        pdt.Columns.Add("create_datetime", typeof(String));

        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrintedInfo.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&station=" + SysEnviroment.ip_addr + "&times=" + SysEnviroment.dishPrintTimes;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Timeout behaviour matches the other station queries.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了已打印集。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                // The key mapping must stay identical to getunprintedinfo's, so that tables from
                // both methods can be handled by the same column names.
                newRow["table_code"] = jobjt["tableCode"].ToString();
                newRow["printer"] = jobjt["printer"].ToString();
                newRow["code"] = jobjt["code"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                newRow["cook"] = jobjt["cook"].ToString();
                newRow["changed"] = jobjt["changed"].ToString();
                newRow["accnt"] = jobjt["accnt"].ToString();
                newRow["price"] = jobjt["price"].ToString();
                newRow["unit"] = jobjt["unit"].ToString();
                newRow["number"] = jobjt["number"].ToString();
                newRow["p_number1"] = jobjt["pNumber1"].ToString();
                newRow["CREATE_USER"] = jobjt["createUser"].ToString();
                newRow["create_datetime"] = jobjt["createDatetime"].ToString();
                pdt.Rows.Add(newRow);
            }
        }
        return pdt;
    }
    //获得打印列表
        public static DataTable getprintlist(string code)
    {
        // Returns (accnt, changed) pairs. The filter is the configured print server code plus the
        // caller's code and dishPrintTimes, not the station IP. The code argument is concatenated
        // into the URL as given.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("accnt", typeof(String));
        pdt.Columns.Add("changed", typeof(String));
        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrinterList.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&pServer=" + SysEnviroment.printServerCode + "&code=" + code + "&times=" + SysEnviroment.dishPrintTimes;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Timeout behaviour matches the other methods that set one.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了打印列表。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            // A JSON array is expected; each element must carry both accnt and changed, or
            // ToString on the missing key throws.
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                newRow["accnt"] = jobjt["accnt"].ToString();
                newRow["changed"] = jobjt["changed"].ToString();
                pdt.Rows.Add(newRow);
            }
        }
        // An empty table means the server returned a null or empty-string result for this server
        // and code.
        return pdt;
    }
    //获得Pserver
        public static DataTable getPserver()
    {
        // Requests the same getPrintServer.do URL and applies the same column mapping as
        // getPrintServer, so both methods return equal tables for the same settings and server
        // data.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("code", typeof(String));//-------声明表中的字段及字段字符类型  
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("sta_freshen", typeof(String));
        pdt.Columns.Add("print_freshen", typeof(String));
        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrintServer.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&station=" + SysEnviroment.ip_addr;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Timeout behaviour matches getPrintServer.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了打印服务器集。
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                newRow["code"] = jobjt["code"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                // The staFreshen and printFreshen keys map to underscore columns, exactly as in
                // getPrintServer.
                newRow["sta_freshen"] = jobjt["staFreshen"].ToString();
                newRow["print_freshen"] = jobjt["printFreshen"].ToString();

                pdt.Rows.Add(newRow);
            }
        }
        return pdt;
        }
    //获得打印任务列表
        public static DataTable getlistid(string code)
    {
        // Returns at most one row. Unlike the array-based methods, this one treats result as a
        // single value, the task id for the configured print server and the caller's code.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("taskId", typeof(String));//-------声明表中的字段及字段字符类型  
        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getListTaskId.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&pServer=" + SysEnviroment.printServerCode + "&code=" + code;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        // Timeout behaviour matches the other methods that set one.
        request.Timeout = SysEnviroment.dbConnectionTimeout;
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了打印任务id
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //取result中的打印任务id
        if (myJson.result != null && !"".Equals(myJson.result) && myJson.errorCode == 0)
        {
            // Convert.ToString accepts whatever the deserializer produced for a scalar; for
            // example, a JSON number 42 becomes the string "42" in taskId.
            string jobjt = Convert.ToString(myJson.result);
            DataRow newRow = null;
            newRow = pdt.NewRow();
            newRow["taskId"] = jobjt;
            pdt.Rows.Add(newRow);
        }
        // Callers detect whether a task id exists by checking for zero or one row.
        return pdt;
    }
    //获取厨打单报表数据
        public static DataTable getkitprnbill(string accnt, string printer_code, string changed)
    {
        // Builds the kitchen print bill for one account, printer code and changed value as a
        // 29-column table: item fields, then top01 to top10 and tail1 to tail3. No station or
        // print-server setting enters this URL, only the three arguments and the hotel codes.
        DataTable pdt = new DataTable();//---------------声明一个新表  
        pdt.Columns.Add("id", typeof(String));//-------声明表中的字段及字段字符类型  
        pdt.Columns.Add("p_number1", typeof(String));
        pdt.Columns.Add("descript", typeof(String));
        pdt.Columns.Add("descript_en", typeof(String));
        pdt.Columns.Add("number", typeof(String));
        pdt.Columns.Add("unit", typeof(String));
        pdt.Columns.Add("price", typeof(String));
        pdt.Columns.Add("cook", typeof(String));
        pdt.Columns.Add("printid", typeof(String));
        pdt.Columns.Add("type", typeof(String));
        pdt.Columns.Add("accnt", typeof(String));
        pdt.Columns.Add("modify_datetime", typeof(String));
        pdt.Columns.Add("foliono", typeof(String));
        pdt.Columns.Add("sta", typeof(String));
        pdt.Columns.Add("modify_user", typeof(String));
        pdt.Columns.Add("changed", typeof(String));
        pdt.Columns.Add("top01", typeof(String));
        pdt.Columns.Add("top02", typeof(String));
        pdt.Columns.Add("top03", typeof(String));
        pdt.Columns.Add("top04", typeof(String));
        pdt.Columns.Add("top05", typeof(String));
        pdt.Columns.Add("top06", typeof(String));
        pdt.Columns.Add("top07", typeof(String));
        pdt.Columns.Add("top08", typeof(String));
        pdt.Columns.Add("top09", typeof(String));
        pdt.Columns.Add("top10", typeof(String));
        pdt.Columns.Add("tail1", typeof(String));
        pdt.Columns.Add("tail2", typeof(String));
        pdt.Columns.Add("tail3", typeof(String));
        //!!!!!!!!!调用后台restful接口获取数据
        //定义请求url
        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getKitPrintBill.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" +
         SysEnviroment.dbconf.hotelCode + "&accnt=" + accnt+ "&code=" + printer_code+ "&changed=" + changed;
        //创建请求
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
        //设置通信方式为get
        request.Method = "GET";
        //设置响应的媒体类型
        request.ContentType = "text/html;charset=UTF-8";
        //获得响应
        HttpWebResponse response = (HttpWebResponse)request.GetResponse();
        // Unlike every other method here, no Timeout is set before GetResponse, so the request can
        // wait up to HttpWebRequest's default of 100 seconds before throwing.
        Stream myResponseStream = response.GetResponseStream();
        StreamReader myStreamReader = new StreamReader(myResponseStream, Encoding.UTF8);
        //响应的数据
        string retString = myStreamReader.ReadToEnd();
        myStreamReader.Close();
        myResponseStream.Close();
        //json解析，获得result这个值，这个值中包含了厨打单数据
        HttpResult myJson = JsonConvert.DeserializeObject<HttpResult>(retString);
        //将result装成一个jArray，遍历该集合，并取其中的数据
        if (myJson.result != null && !"".Equals(myJson.result))
        {
            // Same JArray requirement as the other list queries; a scalar or object result throws
            // an InvalidCastException.
            JArray jarra = (JArray)myJson.result;
            DataRow newRow = null;
            foreach (JObject jobjt in jarra)
            {
                newRow = pdt.NewRow();
                // Each of the 29 keys must exist in every object, or ToString on the missing key
                // throws. Several keys are renamed, such as pNumber1 to p_number1 and
                // modifyDatetime to modify_datetime.
                newRow["id"] = jobjt["id"].ToString();
                newRow["p_number1"] = jobjt["pNumber1"].ToString();
                newRow["descript"] = jobjt["descript"].ToString();
                newRow["descript_en"] = jobjt["descriptEn"].ToString();
                newRow["number"] = jobjt["number"].ToString();
                newRow["unit"] = jobjt["unit"].ToString();
                newRow["price"] = jobjt["price"].ToString();
                newRow["cook"] = jobjt["cook"].ToString();
                newRow["printid"] = jobjt["printid"].ToString();
                newRow["type"] = jobjt["type"].ToString();
                newRow["accnt"] = jobjt["accnt"].ToString();
                newRow["modify_datetime"] = jobjt["modifyDatetime"].ToString();
                newRow["foliono"] = jobjt["foliono"].ToString();
                newRow["sta"] = jobjt["sta"].ToString();
                newRow["modify_user"] = jobjt["modifyUser"].ToString();
                newRow["changed"] = jobjt["changed"].ToString();
                // The top and tail values are copied as text with no interpretation, in the same
                // order as their columns.
                newRow["top01"] = jobjt["top01"].ToString();
                newRow["top02"] = jobjt["top02"].ToString();
                newRow["top03"] = jobjt["top03"].ToString();
                newRow["top04"] = jobjt["top04"].ToString();
                newRow["top05"] = jobjt["top05"].ToString();
                newRow["top06"] = jobjt["top06"].ToString();
                newRow["top07"] = jobjt["top07"].ToString();
                newRow["top08"] = jobjt["top08"].ToString();
                newRow["top09"] = jobjt["top09"].ToString();
                newRow["top10"] = jobjt["top10"].ToString();
                newRow["tail1"] = jobjt["tail1"].ToString();
                newRow["tail2"] = jobjt["tail2"].ToString();
                newRow["tail3"] = jobjt["tail3"].ToString();
                pdt.Rows.Add(newRow);
            }
        }
        // When result is null, this returns the schema with no rows, so a report bound to these
        // columns still finds every field.
        return pdt;
    }

        static int tempCount=1;
        static string poskitprnbill;
    }
    /// <summary>
    /// Envelope into which every response body is deserialized. Newtonsoft matches the JSON
    /// property names errorCode, errorMsg and result onto these properties.
    /// </summary>
    public class HttpResult
    {
        private int _errorCode;

        /// <summary>
        /// If the reply has no errorCode, this stays 0. getlistid treats 0 as success.
        /// </summary>
        public int errorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        private string _errorMsg;

        public string errorMsg
        {
            get { return _errorMsg; }
            set { _errorMsg = value; }
        
        }

        private Object _result;
        /// <summary>
        /// Typed as Object, so Newtonsoft stores a JSON array here as a JArray, which is what the
        /// casts in Default rely on. A scalar is stored as a plain value, which getlistid converts
        /// with Convert.ToString.
        /// </summary>
        public Object result
        {
            get { return _result; }
            set { _result = value; }
           
        }
    }
}

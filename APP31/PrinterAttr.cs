/*
 * Holds one printer-type configuration record as strings and pushes it to the server. The
 * constructor fills the fields but takes the hotel group and hotel ids from the shared database
 * config instead of its arguments. UpdateAttr copies part of the record into a PosPrinterType,
 * serializes it to JSON and POSTs it to the configured server. It throws if the reply's errorCode
 * is anything but 0.
 */
using System;
using System.Text;
using Newtonsoft.Json;
using System.IO;
using System.Net;
using dbHelper;
using APP31;

//打印机配置信息
public class PrinterAttr
{
    public string code;
    public string hotel_group_id;
    public string hotel_id;
    public string descript;
    public string descript_en;
    public string id;
    public string modify_user;
    public string modify_datetime;

    public string ptype;
    public string _object;
    public string PrinterCommand;
    public string DishLen;
    public string NumLen;
    public string UnitLen;
    public string LineLen;
    public string PriceLen;
    public string PrintSpeed;
    public string PrinterPort;
    public string Sleep;
    public string MaxLoopTimes;


    public PrinterAttr(string code, string descript, string descript_en, string id, string modify_user,
        string modify_datetime, string ptype, string _object, string printercmd, string dishlen,
        string numlen, string unitlen, string linelen, string pricelen, string printspeed, string printerport,
        string sleep, string maxlooptimes)
    {
        this.code = code;
        this.id = id;
        // These two values ignore the caller and come from the shared config, so that config must
        // already be loaded before any instance is built.
        this.hotel_group_id = dbHelper.SysEnviroment.dbconf.hotel_group_id;
        this.hotel_id = dbHelper.SysEnviroment.dbconf.hotelid;
        this.modify_user = modify_user;
        this.modify_datetime = modify_datetime;
        this.ptype = ptype;
        this._object = _object;
        this.PrinterCommand = printercmd;
        this.DishLen = dishlen;
        this.NumLen = numlen;
        this.UnitLen = unitlen;
        this.LineLen = linelen;
        this.PriceLen = pricelen;
        this.PrintSpeed = printspeed;
        this.PrinterPort = printerport;
        this.Sleep = sleep;
        this.MaxLoopTimes = maxlooptimes;
        this.descript = descript;
        this.descript_en = descript_en;
    }

    /// <summary>
    /// Runs synchronously on the calling thread. A network failure surfaces as an exception from
    /// GetRequestStream or GetResponse, and a server rejection as an Exception carrying errorMsg.
    /// </summary>
    public void UpdateAttr()
    {
        PosPrinterType posPrinterType = new PosPrinterType();
        posPrinterType.code = this.code;
        posPrinterType.object1 = this._object;
        posPrinterType.printerCommand = this.PrinterCommand;
        posPrinterType.type = this.ptype;
        posPrinterType.dishLen = this.DishLen;
        posPrinterType.numLen = this.NumLen;
        posPrinterType.unitLen = this.UnitLen;
        posPrinterType.lineLen = this.LineLen;
        posPrinterType.priceLen = this.PriceLen;
        posPrinterType.printSpeed = this.PrintSpeed;
        posPrinterType.sleep = this.Sleep;
        posPrinterType.maxLoopTimes = this.MaxLoopTimes;
        // The hotel codes come from the shared config, not from hotel_group_id or hotel_id.
        // PrinterPort, descript, descript_en, id and the modify fields are never placed in the
        // request.
        posPrinterType.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
        posPrinterType.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;


        string result = string.Empty;
        result = JsonConvert.SerializeObject(posPrinterType);//把对象转化为json

        // The endpoint path is appended with its own leading slash, so dbserver must hold the
        // scheme, host and any base path without a trailing slash.
        string url = dbHelper.SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPrinterType.do";

        string resultStr = "";
        //创建HTTP请求对象
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
        //声明请求方式POST
        req.Method = "POST";
        //Json字符串长度(放在请求头里传给服务器)
        req.ContentType = "application/json;charset=UTF-8";
        byte[] bs = Encoding.UTF8.GetBytes(result);
        // ContentLength is the UTF-8 byte count, not the string length. A value of two Chinese
        // characters is 2 chars but 6 bytes, and declaring 2 would cut the body short.
        req.ContentLength = bs.Length;
        //写入HTTP请求数据
        using (Stream reqStream = req.GetRequestStream())
        {
            reqStream.Write(bs, 0, bs.Length);
            reqStream.Close();
        }

        HttpWebResponse response = (HttpWebResponse)req.GetResponse();
        Stream resStream = response.GetResponseStream();
        using (StreamReader sr = new StreamReader(resStream, Encoding.UTF8))
        {
            resultStr = sr.ReadToEnd();
            // Only errorCode 0 counts as success. Any other value aborts with the server's
            // message.
            HttpResult httpResult = JsonConvert.DeserializeObject<HttpResult>(resultStr);
            if (httpResult.errorCode != 0)
            {
                throw new Exception(httpResult.errorMsg);
            }
        }

    }
}

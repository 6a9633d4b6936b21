// Stand-in for the POS back-end that APP31 talks to: <dbserver>/pos/posPrinterServer/*.do and
// /pos/TestServlet, on 127.0.0.1 port 80. It loads a data file (print servers with their station,
// printers, printer types, dish cards, bill header/tail texts), answers {errorCode, errorMsg, result}
// filtered as the query strings say, and keeps what the POSTs change in memory.
// A print server whose station is "local" belongs to this PC (the station APP31 computes here).
//   usage: mono PosBackend.exe <data file> [prefix, default http://127.0.0.1:80/]
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PosBackend
{
    /// <summary>
    /// Serves the printer endpoints from one JSON data file held in memory. Each request is
    /// answered under a lock on Data, so reads and POST updates never interleave. The method name
    /// is taken from the last path segment: unknown paths return 404, and an exception in a handler
    /// returns 500 with its message. getListTaskId.do keeps an in-memory counter for each
    /// server/printer pair that starts at 1 on each run. Dish cards count as unprinted while
    /// isPrint is not "T" and their times value is below the times query value.
    /// </summary>
    public class Backend
    {
        public readonly JObject Data;
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, int> folionos = new Dictionary<string, int>();

        public Backend(string dataFile, string prefix)
        {
            Data = JObject.Parse(File.ReadAllText(dataFile));
            foreach (JObject ps in Arr("printServers"))
            {
                if ((string)ps["station"] == "local")
                    ps["station"] = dbHelper.Common.getSysPcid(dbHelper.Common.getAllPcIp()[0]);
            }
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private IEnumerable<JObject> Arr(string name)
        {
            return ((JArray)Data[name] ?? new JArray()).Cast<JObject>();
        }

        private void Loop()
        {
            while (true)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception e)
                {
                    Reply(ctx, 500, e.Message);
                }
            }
        }

        private void Reply(HttpListenerContext ctx, int status, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json;charset=UTF-8";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        private static string Result(object result, int errorCode = 0, string errorMsg = "")
        {
            return new JObject { ["errorCode"] = errorCode, ["errorMsg"] = errorMsg, ["result"] = result == null ? null : JToken.FromObject(result) }.ToString(Formatting.None);
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            NameValueCollection q = ctx.Request.QueryString;
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string name = path.Substring(path.LastIndexOf('/') + 1);
            string answer;
            lock (Data)
            {
                if (path == "/pos/TestServlet") answer = "OK";
                else if (!path.StartsWith("/pos/posPrinterServer/")) answer = null;
                else answer = Call(name, q, body);
            }
            if (answer == null) Reply(ctx, 404, "not found");
            else Reply(ctx, 200, answer);
        }

        private List<string> ServersOf(string station)
        {
            return Arr("printServers").Where(p => (string)p["station"] == station).Select(p => (string)p["code"]).ToList();
        }

        private List<JObject> PrintersOf(string station)
        {
            List<string> servers = ServersOf(station);
            return Arr("printers").Where(p => servers.Contains((string)p["pServer"])).ToList();
        }

        private static int Times(JObject card)
        {
            return int.Parse((string)card["times"] ?? "0");
        }

        private static bool Printed(JObject card)
        {
            return (string)card["isPrint"] == "T";
        }

        private IEnumerable<JObject> CardsOf(IEnumerable<JObject> printers)
        {
            List<string> codes = printers.Select(p => (string)p["code"]).ToList();
            return Arr("dishcards").Where(c => codes.Contains((string)c["printer"]));
        }

        private static JObject Info(JObject c)
        {
            JObject o = new JObject();
            foreach (string f in new[] { "tableCode", "printer", "code", "descript", "cook", "changed", "accnt", "price", "unit", "number", "pNumber1", "createUser", "createDatetime" })
                o[f] = c[f] ?? "";
            return o;
        }

        private JObject Bill(JObject c)
        {
            JObject bill = Arr("bills").FirstOrDefault(b => (string)b["accnt"] == (string)c["accnt"]) ?? new JObject();
            JObject o = new JObject();
            foreach (string f in new[] { "id", "pNumber1", "descript", "descriptEn", "number", "unit", "price", "cook", "printid", "type", "accnt", "modifyDatetime", "foliono", "sta", "modifyUser", "changed" })
                o[f] = c[f] ?? "";
            foreach (string f in new[] { "top01", "top02", "top03", "top04", "top05", "top06", "top07", "top08", "top09", "top10", "tail1", "tail2", "tail3" })
                o[f] = bill[f] ?? "";
            return o;
        }

        private static void Set(JObject target, JObject from, params string[] fields)
        {
            foreach (string f in fields)
            {
                if (from[f] != null && from[f].Type != JTokenType.Null) target[f] = from[f].ToString();
            }
        }

        private string Call(string name, NameValueCollection q, string body)
        {
            int times;
            int.TryParse(q["times"], out times);
            switch (name)
            {
                case "getPrintServer.do":
                    return Result(Arr("printServers").Where(p => (string)p["station"] == q["station"])
                        .Select(p => new JObject { ["code"] = p["code"], ["descript"] = p["descript"], ["staFreshen"] = p["staFreshen"], ["printFreshen"] = p["printFreshen"] }));
                case "getPrinters.do":
                    return Result(PrintersOf(q["station"]));
                case "getUnprintedInfo.do":
                    return Result(CardsOf(PrintersOf(q["station"])).Where(c => !Printed(c) && Times(c) < times).Select(Info));
                case "getPrintedInfo.do":
                    return Result(CardsOf(PrintersOf(q["station"])).Where(Printed).Select(Info));
                case "getPrinterList.do":
                    return Result(CardsOf(Arr("printers").Where(p => (string)p["code"] == q["code"] && (string)p["pServer"] == q["pServer"]))
                        .Where(c => !Printed(c) && Times(c) < times)
                        .Select(c => (string)c["accnt"] + "|" + (string)c["changed"]).Distinct()
                        .Select(k => new JObject { ["accnt"] = k.Split('|')[0], ["changed"] = k.Split('|')[1] }));
                case "getKitPrintBill.do":
                    return Result(Arr("dishcards").Where(c => (string)c["accnt"] == q["accnt"] && (string)c["printer"] == q["code"]
                        && (string)c["changed"] == q["changed"] && !Printed(c)).Select(Bill));
                case "getListTaskId.do":
                    {
                        string key = q["pServer"] + "/" + q["code"];
                        int n;
                        folionos.TryGetValue(key, out n);
                        folionos[key] = ++n;
                        return Result(n.ToString());
                    }
                case "getPrinterTypeInfo.do":
                    return Result(Arr("printerTypes").Where(t => (string)t["code"] == q["code"]));
                case "getPrinterTypeList.do":
                    return Result(Arr("printerTypes"));
                case "updatePosPrinterType.do":
                    {
                        JObject o = JObject.Parse(body);
                        JObject t = Arr("printerTypes").FirstOrDefault(x => (string)x["code"] == (string)o["code"]);
                        if (t == null) return Result(null, 1, "打印机类型[" + o["code"] + "]不存在");
                        foreach (string[] f in new[] { new[] { "type", "type" }, new[] { "object1", "object" }, new[] { "printerCommand", "printercmd" },
                            new[] { "dishLen", "dishlen" }, new[] { "numLen", "numlen" }, new[] { "unitLen", "unitlen" }, new[] { "lineLen", "lienlen" },
                            new[] { "priceLen", "pricelen" }, new[] { "printSpeed", "printspeed" }, new[] { "printerPort", "printport" },
                            new[] { "sleep", "sleep" }, new[] { "maxLoopTimes", "maxlooptimes" } })
                        {
                            if (o[f[0]] != null && o[f[0]].Type != JTokenType.Null) t[f[1]] = o[f[0]].ToString();
                        }
                        return Result(null);
                    }
                case "updatePosPrinter.do":
                    foreach (JObject o in JArray.Parse(body))
                    {
                        JObject p = Arr("printers").FirstOrDefault(x => (string)x["code"] == (string)o["code"]);
                        if (p != null) p["sta"] = o["sta"];
                    }
                    return Result(null);
                case "updatePosPserver.do":
                    {
                        JObject o = JObject.Parse(body);
                        JObject ps = Arr("printServers").FirstOrDefault(x => (string)x["code"] == (string)o["code"]);
                        if (ps == null) return Result(null, 1, "打印服务器[" + o["code"] + "]不存在");
                        Set(ps, o, "staFreshen", "printFreshen");
                        return Result(null);
                    }
                case "updatePosDishcard.do":
                    {
                        JObject o = JObject.Parse(body);
                        JObject c = Arr("dishcards").FirstOrDefault(x => (string)x["id"] == (string)o["id"]);
                        if (c == null) return Result(null, 1, "小单[" + o["id"] + "]不存在");
                        if (o["times"] != null && o["times"].Type != JTokenType.Null)
                            c["times"] = (Times(c) + int.Parse(o["times"].ToString())).ToString();
                        if (o["isPrint"] != null && o["isPrint"].Type != JTokenType.Null)
                        {
                            Set(c, o, "isPrint");
                            c["pNumber1"] = o["pNumber"].ToString();
                        }
                        Set(c, o, "type", "foliono");
                        return Result(null);
                    }
            }
            return null;
        }

        public static void Main(string[] args)
        {
            new Backend(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:80/");
            Console.WriteLine("POS back-end stand-in listening");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

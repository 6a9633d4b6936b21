/*
 * Holds plain data for point-of-sale printing settings, dish cards, printers and a print-server
 * record, each tagged with a hotel group code and a hotel code. It also holds a code/text pair and
 * a helper that finds forms already open. The data classes have only auto-properties and no logic,
 * so the code that fills or reads them decides what they contain.
 */
using System.Windows.Forms;
using System.Windows;
using System.Data.SqlClient;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using DevComponents.DotNetBar;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Ports;

namespace APP31
{
    /// <summary>
    /// Every setting here is a string, including the lengths, speed, sleep and loop count, so
    /// callers must parse these before using them as numbers.
    /// </summary>
    public  class PosPrinterType
    {
        public string hotelGroupCode { get; set; }
        public string hotelCode { get; set; }
        public string type { get; set; }
        public string object1 { get; set; }
        public string printerCommand { get; set; }
        public string dishLen { get; set; }
        public string numLen { get; set; }
        public string unitLen { get; set; }
        public string lineLen { get; set; }
        public string priceLen { get; set; }
        public string printSpeed { get; set; }
        public string printerPort { get; set; }
        public string sleep { get; set; }
        public string maxLoopTimes { get; set; }
        public string code { get; set; }
    }
    public class MyCombox {
        public string code;
        public string text;
        /// <summary>
        /// Stores both values exactly as passed, with no null check.
        /// </summary>
        public MyCombox(string code, string text) {
            this.code = code;
            this.text = text;
        }
    }
    public static class CommonFunc
    {
        //窗体是否已经显示
        internal static bool checkFormIsOpen(string formName)
        {
            // Compares formName with each open form's Name using plain string equality. The first
            // match is activated and the method returns true; otherwise it returns false, so
            // callers can reuse an existing window instead of opening a duplicate.
            foreach (Form f in Application.OpenForms)
            {
                if (formName == f.Name)
                {
                    f.Activate();
                    return true;
                }
            }
            return false;
        }
        //检查是否已经登录
        internal static bool checkLogin()
        {
            return true;
        }
    }

    class PosDishcard
    {
        public string hotelGroupCode { get; set; }
        public string hotelCode { get; set; }
        public string id { get; set; }
        public string times { get; set; }
        /// <summary>
        /// This is the only non-string value in these holders, so it is 0 when not set.
        /// </summary>
        public int pNumber { get; set; }
        public string isPrint { get; set; }
        public string type { get; set; }
        public string foliono { get; set; }
    }
    class PosPrinter
    {
        public string hotelGroupCode { get; set; }
        public string hotelCode { get; set; }
        public string code { get; set; }
        public string sta { get; set; }
        public string osta { get; set; }
    }

    class PosPserverDto
    {
        public string hotelGroupCode { get; set; }
        public string hotelCode { get; set; }
        public string code { get; set; }
        public string staFreshen { get; set; }
        public string printFreshen { get; set; }
    }
}

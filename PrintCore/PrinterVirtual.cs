using System;

namespace PrintCore
{
    /// <summary>
    /// 虚拟打印机，包含打印机及统计数据
    /// </summary>
    public class PrinterVirtual
    {
        /// <summary>
        /// 虚拟打印机对应的打印机对象
        /// </summary>
        public PrinterDefault printer;

        /// <summary>
        /// 虚拟打印机对应的统计对象
        /// </summary>
        public Collection collection;

        /// <summary>
        /// 打印机标签状态
        /// </summary>
        public string labelState;

        /// <summary>
        /// 打印机状态
        /// </summary>
        public string printerState;

        /// <summary>
        /// 打印机编码
        /// </summary>
        public string code;

        /// <summary>
        /// 打印机名称
        /// </summary>
        public string nameCN;

        /// <summary>
        /// 打印机IP
        /// </summary>
        public string IP;

        /// <summary>
        /// 打印机语言
        /// </summary>
        public string langid;
        
        /// <summary>
        /// 打印机类型
        /// </summary>
        public string PrinterTypeID;

        /// <summary>
        /// 打印机备机
        /// </summary>
        public string backupCode;

        /// <summary>
        /// 打印数量、总价
        /// </summary>
        public bool set0;

        /// <summary>
        /// 打印单价
        /// </summary>
        public bool set1;

        /// <summary>
        /// 打印烧法(备注)
        /// </summary>
        public bool set2;

        /// <summary>
        /// 打印条码
        /// </summary>
        public bool set4;

        /// <summary>
        /// 打印机不包含在虚拟设置中
        /// </summary>
        public bool set6;

        /// <summary>
        /// 打印模式
        /// </summary>
        public string PrintMode;

        /// <summary>
        /// 打印机连接类型(需要以太网Socket的才有效)
        /// </summary>
        public string comm;

        /// <summary>
        /// 虚拟打印机的构造方法
        /// </summary>
        /// <param name="code">编码</param>
        /// <param name="nameCN">打印机名称</param>
        /// <param name="IP">打印机IP</param>
        /// <param name="PrinterTypeCode">打印机类型</param>
        /// <param name="backupCode">备机编码</param>
        /// <param name="set0">打印数量、总价</param>
        /// <param name="set1">打印单价</param>
        /// <param name="set2">打印烧法(备注)</param>
        /// <param name="set4">打印条码</param>
        /// <param name="set6">不包含在虚拟设置中</param>
        /// <param name="PrintMode">打印模式</param>
        /// <param name="comm">连接类型</param>
        public PrinterVirtual(string code, string nameCN, string IP, 
            string PrinterTypeCode, string backupCode, bool set0, bool set1, bool set2, 
            bool set4, bool set6, string PrintMode, string comm) 
        {
            this.code = code;
            this.nameCN = nameCN;
            this.IP = IP;
            this.PrinterTypeID = PrinterTypeCode;
            this.backupCode = backupCode;
            this.set0 = set0;
            this.set1 = set1;
            this.set2 = set2;
            this.set4 = set4;
            this.set6 = set6;

            // Both states start as "脱机". That text contains neither word printable() looks for, so
            // the printer counts as unavailable until a status check replaces it.
            labelState = "脱机";
            printerState = "脱机";

            this.PrintMode = PrintMode;
            this.comm = comm;

            // Only the code "TEST" goes through createPrinter; every other code goes through
            // getPrinter, with the same arguments.
            if ("TEST" == code)
                printer = PrinterFactory.createPrinter(code, IP, PrinterTypeCode, PrintMode, comm);
            else
                printer = PrinterFactory.getPrinter(code, IP, PrinterTypeCode, PrintMode, comm);
            // This must come after the printer is assigned, because the collection takes its type
            // from the printer's "PrinterType" attribute.
            collection = new Collection(code, IP, printer.printerAttr["PrinterType"].ToString());

            
        }

        /// <summary>
        /// 虚拟打印机是否“可用”
        /// </summary>
        /// <returns></returns>
        public bool printable()
        {           
            // This is a substring test, so a state that merely contains "联机" or "纸将用尽" counts as
            // printable. A null printerState throws.
            return (printerState.IndexOf("联机") > -1 ||
                printerState.IndexOf("纸将用尽") > -1);
        }

        /// <summary>
        /// 虚拟打印机是否“可用”
        /// </summary>
        /// <param name="state">虚拟打印机的状态</param>
        /// <returns>虚拟打印机的可用状态 - 布尔</returns>
        public bool printable(string state)
        {
            // Same rule as printable(), applied to a state passed in, so a candidate state can be
            // tested without storing it.
            return (state.IndexOf("联机") > -1 || 
                state.IndexOf("纸将用尽") > -1);
        }

        /// <summary>
        /// 虚拟打印机是否需要重启
        /// </summary>
        /// <returns>重启 - 布尔</returns>
        public bool isNeedRestart()
        {
            // A restart is requested when "重启" appears anywhere in the label state.
            return (labelState.IndexOf("重启") > -1);
        }
    }
}

/*
 * Builds and caches printer objects for POS printers. getPrinter checks that the IPv4 address is
 * valid, then returns the object stored under that IP in the shared printers table, and calls
 * createPrinter only the first time an address is requested. createPrinter loads the type's
 * attributes and command table, picks a connection object from PrintMode, and then picks the
 * printer class from the mode, the connection and the type's Object attribute. An unknown type, an
 * unknown mode or a bad combination throws an exception that names the printer code.
 */
using System;
using System.Collections;


namespace PrintCore
{
    public class PrinterFactory
    {
        /// <summary>
        /// Static and keyed only by IP, so a later request for an address gets the first printer
        /// built for it even when the type, mode or port arguments differ.
        /// </summary>
        public static Hashtable printers = new Hashtable();

        public static PrinterDefault getPrinter(string code, string IP, string PrinterTypeCode, string PrintMode, string comm)
        {

            PrinterDefault pd;
            if (!dbHelper.Common.checkIPv4(IP))
            {
                throw new Exception("Code=[" + code + "]的打印机的IP不正常，ip_addr内容为：[" + IP + "]！\r\n！请检查pos_printer.ip_addr");
            }
            if (printers.ContainsKey(IP))
                pd = (PrinterDefault)printers[IP];
            else
            {
                pd = createPrinter(code, IP, PrinterTypeCode, PrintMode, comm);
                printers.Add(IP, pd);
            }
            return pd;

        }

        public static PrinterDefault createPrinter(string code, string IP, string PrinterTypeCode, string PrintMode, string comm)
        {

            ConnectType connectType = null;
            PrinterDefault printer = null;
            Hashtable attr = dbHelper.Common.getPrinterAttribute(PrinterTypeCode);
            if (attr.Count == 0)
            {
                throw new Exception("Code=[" + code + "]的类型值[" + PrinterTypeCode + "]不正常！\r\n请检查pos_printer.printertype！");
            }
            String type = attr["Object"].ToString();
            Hashtable cmds = null;
            // Turns a bare port number into a port name, so "1" becomes "COM1" while "COM3" stays
            // as it is; the value is used only by mode "2".
            if (comm.IndexOf("COM") == -1)
                comm = "COM" + comm;
            // Passes the mode on to the printer through its attribute table; Hashtable.Add throws
            // if the table already holds a ConnectType key.
            attr.Add("ConnectType", PrintMode);
            // PrinterCMD names both the XML file under the ESC folder and the node read from it,
            // so a value X loads "ESC\X.xml" and passes X to getXmlNodesInfo.
            dbHelper.XMLDataAccess dataAccess = new dbHelper.XMLDataAccess("ESC\\" + attr["PrinterCMD"] + ".xml");
            cmds = dataAccess.getXmlNodesInfo(attr["PrinterCMD"].ToString());
            // Mode "1" uses BYApiCrtSockConnectType for NewBY types and SocketConnectType
            // otherwise, and mode "3" uses BYApiReadPortConnectType whatever the type. Every mode
            // except "2" reads the port number from PrintPort.
            if ("1" == PrintMode)
            {
                if ("NewBY" == type)
                    connectType = new BYApiCrtSockConnectType(IP, int.Parse(attr["PrintPort"].ToString()));
                else
                    connectType = new SocketConnectType(IP, int.Parse(attr["PrintPort"].ToString()));
            }
            else if ("2" == PrintMode) //com
                connectType = new CommConnectType(comm);
            else if ("3" == PrintMode)
                connectType = new BYApiReadPortConnectType(IP, int.Parse(attr["PrintPort"].ToString()));
            else if ("4" == PrintMode)
                connectType = new SocketConnectType(IP, int.Parse(attr["PrintPort"].ToString()));
            else
                throw new Exception("Code=[" + code + "]的打印模式[" + PrintMode + "]设置有误！\r\n请检查pos_printer.PrinterMode！");
            //根据打印机类型选择对象
            if ("4" == PrintMode && "NewBY" == type)
            {
                // This is the only path to PrinterNewBYSocket; modes "1" and "3" reach
                // PrinterNewBY through the next branch.
                printer = new PrinterNewBYSocket(connectType, cmds, attr);
            }
            else if (connectType is BYApiCrtSockConnectType
                || connectType is BYApiReadPortConnectType)
            {
                printer = new PrinterNewBY(connectType, cmds, attr);
            }
            else
            {

                if ("2" == PrintMode && "NewBY" == type)
                {
                    throw new Exception("Code=[" + code + "]的连接方式设置有误！\r\n新北洋打印机无串口连接方式！\r\n请检查pos_printer.printmode");
                }
                else if ("Epson" == type)
                    printer = new PrinterEpson(connectType, cmds, attr);
                else if ("Default" == type)
                    printer = new PrinterDefault(connectType, cmds, attr);
                else if ("Server" == type)
                    printer = new PrinterPrintServer(connectType, cmds, attr);
                else if ("NewBY" == type)
                    printer = new PrinterNewBY(connectType, cmds, attr);
                else
                    throw new Exception("Code=[" + code + "]的连接方式和类型编号对应有误！\r\n请检查pos_printer.printmode & pos_printer.printer_type！");
            }
            return printer;
        }
    }
}

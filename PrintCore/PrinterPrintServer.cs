/*
 * Treats a printer as online exactly when its connection can be reopened. Status is reported as
 * four zero bytes or four one bytes, which errState turns into an online or offline label.
 */
using System;
using System.Collections;

namespace PrintCore
{
    public class PrinterPrintServer : PrinterDefault
    {
        public PrinterPrintServer(ConnectType connectType, Hashtable printerCMD, Hashtable printerAttr)
            : base(connectType, printerCMD, printerAttr)
        {
        }

        /// <summary>
        /// Any exception from the disconnect or the reconnect gives false; on success the
        /// connection is left open.
        /// </summary>
        public override bool isConnected()
        {
            try
            {
                this.printerDisconnect();
                this.connectToPrinter();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public override byte[] getPrtStateBytes()
        {
            if (this.isConnected())
            {
                Byte[] bs = new Byte[4];
                return bs;
            }
            else
                return new Byte[] { 1, 1, 1, 1 };
        }

        /// <summary>
        /// states must hold at least four bytes, or the index throws IndexOutOfRangeException.
        /// </summary>
        public override string errState(byte[] states)
        {
            if ((states[0] == 0) && (states[1] == 0) && (states[2] == 0) && (states[3] == 0))
                return "联机";
            return "脱机";
        }

        public override string getPrtStateStr(byte[] states)
        {
            return "";
        }

    }

}

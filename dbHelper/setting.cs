/*
 * Mirrors setting.json: Json.NET fills these string properties in
 * SysEnviroment.getSysoptionConfig, which then converts them into the typed static fields with
 * int.Parse or Common.strToBool. A key absent from the file leaves its property null, and for the
 * numeric and list values that makes the conversion throw instead of keeping the default.
 */
namespace dbHelper
{
    /// <summary>
    /// Every property is a string, so the JSON may give numbers or flags as text; conversion and
    /// checking happen only in getSysoptionConfig.
    /// </summary>
    public class setting
    {
        /// <summary>
        /// '#'-separated list; replaces SysEnviroment.defaultStateStr entry by entry with no check
        /// on count or format.
        /// </summary>
        private string _defaultStateStr;

        public string defaultStateStr
        {
            get { return _defaultStateStr; }
            set { _defaultStateStr = value; }
        }
        /// <summary>
        /// Must hold integer text; int.Parse throws on anything else.
        /// </summary>
        private string _dishPrintTimes;

        public string dishPrintTimes
        {
            get { return _dishPrintTimes; }
            set { _dishPrintTimes = value; }
        }
        private string _isAutoStart;

        public string isAutoStart
        {
            get { return _isAutoStart; }
            set { _isAutoStart = value; }
        }

        /// <summary>
        /// Read with Common.strToBool, as are the other is* flags that getSysoptionConfig copies.
        /// </summary>
        private string _isFixPrint;

        public string isFixPrint
        {
            get { return _isFixPrint; }
            set { _isFixPrint = value; }
        }
        private string _isUseCheckAlive;

        public string isUseCheckAlive
        {
            get { return _isUseCheckAlive; }
            set { _isUseCheckAlive = value; }
        }
        private string _isPrintBillBlank;

        public string isPrintBillBlank
        {
            get { return _isPrintBillBlank; }
            set { _isPrintBillBlank = value; }
        }
        private string _isSendAllAOT;

        public string isSendAllAOT
        {
            get { return _isSendAllAOT; }
            set { _isSendAllAOT = value; }
        }
        private string _isSeqVisible;

        public string isSeqVisible
        {
            get { return _isSeqVisible; }
            set { _isSeqVisible = value; }
        }

        private string _isStrictControl;

        public string isStrictControl
        {
            get { return _isStrictControl; }
            set { _isStrictControl = value; }
        }
        private string _isPrintEnName;

        public string isPrintEnName
        {
            get { return _isPrintEnName; }
            set { _isPrintEnName = value; }
        }
        private string _isCutOverLen;

        public string isCutOverLen
        {
            get { return _isCutOverLen; }
            set { _isCutOverLen = value; }
        }
        private string _isUseASB;

        public string isUseASB
        {
            get { return _isUseASB; }
            set { _isUseASB = value; }
        }
        private string _isUseMoneyBox;

        public string isUseMoneyBox
        {
            get { return _isUseMoneyBox; }
            set { _isUseMoneyBox = value; }
        }
       
        private string _isUseAlarmAlert;

        public string isUseAlarmAlert
        {
            get { return _isUseAlarmAlert; }
            set { _isUseAlarmAlert = value; }
        }
   

        /// <summary>
        /// '#'-separated column names; fewer than two entries after splitting resets the list to
        /// name, number, unit, price.
        /// </summary>
        private string _kitchenDetailForm;

        public string kitchenDetailForm
        {
            get { return _kitchenDetailForm; }
            set { _kitchenDetailForm = value; }
        }
        /// <summary>
        /// Integer text, copied into SysEnviroment.labelStateScan.
        /// </summary>
        private string _labelStateScan;

        public string labelStateScan
        {
            get { return _labelStateScan; }
            set { _labelStateScan = value; }
        }
        private string _logSaveDays;

        public string logSaveDays
        {
            get { return _logSaveDays; }
            set { _logSaveDays = value; }
        }
        /// <summary>
        /// This and the six other *PrintLows values must each be integer text; one bad value stops
        /// the whole load with an exception.
        /// </summary>
        private string _loutPrintLows;

        public string loutPrintLows
        {
            get { return _loutPrintLows; }
            set { _loutPrintLows = value; }
        }

        private string _fdPrintLows;

        public string fdPrintLows
        {
            get { return _fdPrintLows; }
            set { _fdPrintLows = value; }
        }

        private string _cmsgdPrintLows;

        public string cmsgdPrintLows
        {
            get { return _cmsgdPrintLows; }
            set { _cmsgdPrintLows = value; }
        }

        private string _kdPrintLows;

        public string kdPrintLows
        {
            get { return _kdPrintLows; }
            set { _kdPrintLows = value; }
        }

        private string _kfPrintLows;

        public string kfPrintLows
        {
            get { return _kfPrintLows; }
            set { _kfPrintLows = value; }
        }

        private string _hzPrintLows;

        public string hzPrintLows
        {
            get { return _hzPrintLows; }
            set { _hzPrintLows = value; }
        }

        private string _hdPrintLows;

        public string hdPrintLows
        {
            get { return _hdPrintLows; }
            set { _hdPrintLows = value; }
        }

        /// <summary>
        /// Integer text, copied into SysEnviroment.newBYStateSleep.
        /// </summary>
        private string _newBYStateSleep;

        public string newBYStateSleep
        {
            get { return _newBYStateSleep; }
            set { _newBYStateSleep = value; }
        }

        /// <summary>
        /// '#'-separated list copied into SysEnviroment.newBYStateStr.
        /// </summary>
        private string _newBYStateStr;

        public string newBYStateStr
        {
            get { return _newBYStateStr; }
            set { _newBYStateStr = value; }
        }
        /// <summary>
        /// Copied into SysEnviroment.localIp; getPcId replaces it with the machine's first address
        /// when it matches none of them.
        /// </summary>
        private string _serverIP;

        public string serverIP
        {
            get { return _serverIP; }
            set { _serverIP = value; }
        }

    }
}

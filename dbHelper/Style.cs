/*
 * Describes the layout of one printed slip as read from a JSON file under the Style folder: an id,
 * a fixed-print value, a backup value, ten top entries, dishes, notes, three tail entries and
 * optional barcode sizes. SysEnviroment.getHtFormatList deserializes one Style per FormType with
 * Json.NET and copies every property into a Hashtable, so the property names here are the keys the
 * JSON files use. All values stay strings; nothing in this file parses or checks them.
 */
namespace dbHelper
{
    /// <summary>
    /// Barcode sizing for a slip, nested under the "barcodePrint" key of a style file. When a file
    /// has no such object, getHtFormatList stores its own defaults instead: Horizontal "1", Height
    /// "80", Width "4".
    /// </summary>
    public class BarcodePrint
    {
        /// <summary>
        /// Kept as text; a file that gives the barcodePrint object but leaves out Width passes null
        /// through to the format table rather than the "4" default.
        /// </summary>
        private string _Width;

        public string Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        private string _Height;

        public string Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        private string _Horizontal;

        public string Horizontal
        {
            get { return _Horizontal; }
            set { _Horizontal = value; }
        }
    }

    /// <summary>
    /// One slip layout deserialized from Style\*.json. Every property is copied into a format
    /// Hashtable, two of them under different key names, so a renamed property here changes which
    /// JSON key is read but not the table key readers use.
    /// </summary>
    public class Style
    {
        #region 属性
        private string _id;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Copied into the format table under the key "FixPrint", not "Fix".
        /// </summary>
        private string _Fix;

        public string Fix
        {
            get { return _Fix; }
            set { _Fix = value; }
        }
        /// <summary>
        /// Copied into the format table under the key "notesPrint", not "backup".
        /// </summary>
        private string _backup;

        public string backup
        {
            get { return _backup; }
            set { _backup = value; }
        }
        private string _top01;

        public string top01
        {
            get { return _top01; }
            set { _top01 = value; }
        }
        private string _top02;

        public string top02
        {
            get { return _top02; }
            set { _top02 = value; }
        }
        private string _top03;

        public string top03
        {
            get { return _top03; }
            set { _top03 = value; }
        }
        private string _top04;

        public string top04
        {
            get { return _top04; }
            set { _top04 = value; }
        }
        private string _top05;

        public string top05
        {
            get { return _top05; }
            set { _top05 = value; }
        }
        private string _top06;

        public string top06
        {
            get { return _top06; }
            set { _top06 = value; }
        }
        private string _top07;

        public string top07
        {
            get { return _top07; }
            set { _top07 = value; }
        }
        private string _top08;

        public string top08
        {
            get { return _top08; }
            set { _top08 = value; }
        }
        private string _top09;

        public string top09
        {
            get { return _top09; }
            set { _top09 = value; }
        }
        private string _top10;

        public string top10
        {
            get { return _top10; }
            set { _top10 = value; }
        }
        private string _dishes;

        public string dishes
        {
            get { return _dishes; }
            set { _dishes = value; }
        }
        private string _notes;

        public string notes
        {
            get { return _notes; }
            set { _notes = value; }
        }
        private string _tail01;

        public string tail01
        {
            get { return _tail01; }
            set { _tail01 = value; }
        }
        private string _tail02;

        public string tail02
        {
            get { return _tail02; }
            set { _tail02 = value; }
        }
        private string _tail03;

        public string tail03
        {
            get { return _tail03; }
            set { _tail03 = value; }
        }

        /// <summary>
        /// Null when the JSON file has no barcodePrint object; getHtFormatList checks for null
        /// before reading any of its three members.
        /// </summary>
        private BarcodePrint _barcodePrint;

        public BarcodePrint barcodePrint
        {
            get { return _barcodePrint; }
            set { _barcodePrint = value; }
        }


        #endregion
    }
}

/*
 * Holds twelve string settings, each behind a property that reads and writes its own backing field
 * with no checks, so any value never set stays null. Nothing here parses or validates, so callers
 * must convert numeric-looking values themselves.
 */
namespace dbHelper
{
    public class DbConf
    {
        private string _dbserver;
        public string dbserver
        {
            get { return _dbserver; }
            set { _dbserver = value;  }
        }

        /// <summary>
        /// Stored as text, so a port value must be parsed by whoever uses it.
        /// </summary>
        private string _dbserverport;
        public string dbserverport
        {
            get { return _dbserverport; }
            set { _dbserverport = value; }
        }

        private string _db;
        public string db
        {
            get { return _db; }
            set { _db = value; }
        }

        private string _user;
        public string user
        {
            get { return _user; }
            set { _user = value; }
        }

        private string _pwd;
        public string pwd
        {
            get { return _pwd; }
            set { _pwd = value; }
        }

        private string _cloud_pwd;
        public string cloud_pwd
        {
            get { return _cloud_pwd; }
            set { _cloud_pwd = value; }
        }

        /// <summary>
        /// Also text; a caller needing a number must convert it and handle values that do not
        /// parse.
        /// </summary>
        private string _con_timeout;
        public string con_timeout
        {
            get { return _con_timeout; }
            set { _con_timeout = value; }
        }

        /// <summary>
        /// The id and code variants for group and hotel are separate fields, and setting one never
        /// updates the other.
        /// </summary>
        private string _hotel_group_id;
        public string hotel_group_id
        {
            get { return _hotel_group_id; }
            set { _hotel_group_id = value; }
        }

        private string _hotelid;
        public string hotelid
        {
            get { return _hotelid; }
            set { _hotelid = value; }
        }

        private string _cloud;
        public string cloud
        {
            get { return _cloud; }
            set { _cloud = value; }
        }

        private string _hotelGroupCode;
        public string hotelGroupCode
        {
            get { return _hotelGroupCode; }
            set { _hotelGroupCode = value; }
        }
		
        private string _hotelCode;
        public string hotelCode
        {
            get { return _hotelCode; }
            set { _hotelCode = value; }
        }

    }

}

/*
 * Holds the connection and query settings of an online import source for a transformer, read from
 * and written to an OnlineImportSettings XML element. The XML constructor takes values from known
 * elements in any order, falls back to default query settings, and then lets the help context
 * adjust the query settings. Save writes the same element names, adding Flags and the web service
 * switches only when they are set. Clone copies the values into settings owned by another
 * transformer.
 */
using System;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    public class TransformerOnlineImportSettings : TransformerSettings
    {
        #region Variables

        private string _databaseName, _elementSet;
        /// <summary>
        /// Used when the XML has no DatabaseType element.
        /// </summary>
        private string _databaseType = "Unknown";
        private string _username;
        private bool _useCitavi3WebService, _useCitavi4WebService;
        private string _password;
        private string _group;
        /// <summary>
        /// This default is also used when a stored value is below 1000.
        /// </summary>
        private int _timeout = 30000;
        private TransformerOnlineQuerySettings _querySettings;
        private string _serverAddress;
        private int _port;
        #endregion Variables

        #region Constructors
        /// <summary>
        /// Starts with defaults and new query settings, so QuerySettings is not null after
        /// construction.
        /// </summary>
        internal TransformerOnlineImportSettings(Transformer parent)
        {
            Transformer = parent;
            _querySettings = new TransformerOnlineQuerySettings();
        }

        /// <summary>
        /// Reads nodes until the reader has no more and takes each known element name; unknown
        /// names are ignored.
        /// </summary>
        internal TransformerOnlineImportSettings(Transformer parent, XmlReader reader)
        {
            Transformer = parent;
            while (reader.Read())
            {
                string elementName = reader.Name;
                switch (elementName)
                {
                    case "Flags":
                        // Flags is stored in the inherited Code property.
                        Code = reader.ReadString();
                        break;
                    case "ServerAddress":
                        _serverAddress = reader.ReadString();
                        break;
                    case "Port":
                        // Port and Timeout go through Convert.ToInt32, which throws on text that
                        // is not a number.
                        _port = Convert.ToInt32(reader.ReadString());
                        break;
                    case "DatabaseName":
                        _databaseName = reader.ReadString().Trim();
                        break;
                    case "ElementSet":
                        _elementSet = reader.ReadString();
                        break;
                    case "DatabaseType":
                        _databaseType = reader.ReadString();
                        break;
                    case "Username":
                        _username = reader.ReadString().Trim();
                        break;
                    case "Password":
                        _password = reader.ReadString().Trim();
                        break;
                    case "Group":
                        _group = reader.ReadString().Trim();
                        break;
                    case "QuerySettings":
                        using (var subReader = reader.ReadSubtree())
                            _querySettings = new TransformerOnlineQuerySettings(subReader);
                        break;
                    case "Timeout":
                        // E.g. a stored 500 becomes 30000, while 1000 is kept.
                        _timeout = Convert.ToInt32(reader.ReadString());
                        if (_timeout < 1000)
                            _timeout = 30000;
                        break;
                    case "HelpContext":
                        HelpContext = new TransformerHelpContext(reader);
                        break;
                    // Both element names set the version 3 flag; Save writes it back under
                    // UseCitaviWebService.
                    case "UseCitaviWebService":
                    case "UseCitavi3WebService":
                        _useCitavi3WebService = Convert.ToBoolean(reader.ReadString());
                        break;
                    case "UseCitavi4WebService":
                        _useCitavi4WebService = Convert.ToBoolean(reader.ReadString());
                        break;
                }
            }
            // Query settings get defaults when the element was absent.
            if (_querySettings == null)
                _querySettings = new TransformerOnlineQuerySettings();
            // This runs after the loop, so the help context adjusts the final query settings
            // whatever the element order.
            if (HelpContext != null)
                HelpContext.ApplyOnlineQuerySettings(_querySettings);
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// The transformer these settings belong to, set by both constructors.
        /// </summary>
        private Transformer Transformer { get; set; }

        //Needed by Automation API
        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value; }
        }

        public string DatabaseType
        {
            get { return _databaseType; }
            set { _databaseType = value; }
        }

        public string ElementSet
        {
            get { return _elementSet; }
            set { _elementSet = value; }
        }

        public string Group
        {
            get { return _group; }
            set { _group = value; }
        }

        public bool HasRestrictedAccess
        {
            // True when the password, group or username is exactly a question mark.
            get { return _password == "?" || _group == "?" || _username == "?"; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public TransformerOnlineQuerySettings QuerySettings { get { return _querySettings; } }

        public string ServerAddress
        {
            get { return _serverAddress; }
            set { _serverAddress = value; }
        }

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public bool UseCitaviWebservice
        {
            // True when either web service flag is set.
            get { return _useCitavi3WebService || _useCitavi4WebService; }
        }

        public bool UseCitavi3Webservice
        {
            get { return _useCitavi3WebService; }
            set { _useCitavi3WebService = value; }
        }

        public bool UseCitavi4Webservice
        {
            get { return _useCitavi4WebService; }
            set { _useCitavi4WebService = value; }
        }

        /// <summary>
        /// Read-only; it changes only through the XML constructor or Clone.
        /// </summary>
        public int Timeout { get { return _timeout; } }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Copies the connection values into new settings owned by newParent; the query settings
        /// are cloned so the copy does not share them.
        /// </summary>
        internal TransformerOnlineImportSettings Clone(Transformer newParent)
        {
            return new TransformerOnlineImportSettings(newParent)
            {
                _databaseName = _databaseName,
                _databaseType = _databaseType,
                _elementSet = _elementSet,
                _group = _group,
                _password = _password,
                _port = _port,
                _querySettings = _querySettings.Clone(),
                _serverAddress = _serverAddress,
                _timeout = _timeout,
                _useCitavi3WebService = _useCitavi3WebService,
                _useCitavi4WebService = _useCitavi4WebService,
                _username = _username
            };
        }

        #endregion Methods

        #region ImportSettings IO

        /// <summary>
        /// Writes the values as child elements of OnlineImportSettings. Flags, HelpContext and the
        /// two web service switches appear only when set, and a missing switch reads back as false.
        /// </summary>
        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("OnlineImportSettings");

            writer.WriteElementString("ServerAddress", _serverAddress);
            writer.WriteElementString("Port", _port.ToString());
            writer.WriteElementString("DatabaseName", _databaseName);
            writer.WriteElementString("ElementSet", _elementSet);
            writer.WriteElementString("DatabaseType", _databaseType);
            writer.WriteElementString("Username", _username);
            writer.WriteElementString("Password", _password);
            writer.WriteElementString("Group", _group);
            writer.WriteElementString("Timeout", _timeout.ToString());

            if (!string.IsNullOrEmpty(Code))
                writer.WriteElementString("Flags", Code);

            if (HelpContext != null)
                HelpContext.Save(writer, nameof(HelpContext));

            if (UseCitavi3Webservice)
                writer.WriteElementString("UseCitaviWebService", "true");

            if (UseCitavi4Webservice)
                writer.WriteElementString("UseCitavi4WebService", "true");

            _querySettings.Save(writer);

            writer.WriteEndElement();
        }
        #endregion ImportSettings IO
    }
}

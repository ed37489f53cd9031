/*
 * Holds the server address, account data, selectable groups and help texts of an online export
 * transformer. The XmlReader constructor reads them from settings XML, and Save writes them back
 * inside an OnlineExportSettings element. Clone copies every value and gives the copy its own
 * group list, so editing the clone's groups leaves the original unchanged.
 */
using System.Collections.Generic;
using System.Xml;

namespace ZenlaNia.Citavi.DataExchange
{
    /// <summary>
    /// Settings of an online export transformer: where it sends references and with which
    /// account. "?" as user name, password or group means the user enters it in the export wizard.
    /// </summary>
    public class TransformerOnlineExportSettings : TransformerSettings
    {
        #region Constructors

        public TransformerOnlineExportSettings()
        {
        }

        /// <summary>
        /// Reads every element up to the end of the reader; unknown elements are ignored.
        /// </summary>
        internal TransformerOnlineExportSettings(XmlReader reader)
        {
            // Elements are matched by name, so their order does not matter. The loop consumes
            // everything left in the reader.
            while (reader.Read())
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                switch (reader.Name)
                {
                    case "ServerAddress":
                        ServerAddress = reader.ReadString();
                        break;

                    case "Username":
                        // User name, password and group are trimmed, so surrounding whitespace in
                        // the file is lost. The server address keeps its text as written.
                        Username = reader.ReadString().Trim();
                        break;

                    case "Password":
                        Password = reader.ReadString().Trim();
                        break;

                    case "Group":
                        Group = reader.ReadString().Trim();
                        break;

                    case "AvailableGroups":
                        // A new list replaces any earlier one. When the element is absent, the
                        // property stays null, and Save then writes no AvailableGroups element.
                        AvailableGroups = new List<string>();
                        // Disposing the subtree reader leaves the outer reader on the
                        // AvailableGroups end tag. Its Group children therefore never reach the
                        // outer switch and cannot overwrite the Group property.
                        using (var groupsReader = reader.ReadSubtree())
                        {
                            // Moves onto the AvailableGroups element so the loop starts among its
                            // children. Each child's text becomes one group name, whatever the
                            // child's element name.
                            groupsReader.Read();
                            while (groupsReader.ReadToElement())
                                AvailableGroups.Add(groupsReader.ReadString());
                        }
                        break;

                    case "Flags":
                        Code = reader.ReadString();
                        break;

                    case "CredentialHelpContext":
                        // The element name CredentialHelpContext differs from the property name,
                        // and Save writes it under the same element name read here.
                        CrendentialHelpContext = new TransformerHelpContext(reader);
                        break;

                    case "HelpContext":
                        HelpContext = new TransformerHelpContext(reader);
                        break;
                }
            }
        }

        #endregion

        #region Properties

        public List<string> AvailableGroups { get; set; }

        /// <summary>
        /// Help shown beside the account fields of the export wizard.
        /// </summary>
        public TransformerHelpContext CrendentialHelpContext { get; set; }

        public string Group { get; set; }

        public string Password { get; set; }

        public string ServerAddress { get; set; }

        public string Username { get; set; }

        #endregion

        #region Methods

        internal TransformerOnlineExportSettings Clone()
        {
            var clone = new TransformerOnlineExportSettings
            {
                AvailableGroups = AvailableGroups == null ? null : new List<string>(AvailableGroups),
                CrendentialHelpContext = CrendentialHelpContext?.Clone(),
                Group = Group,
                Password = Password,
                ServerAddress = ServerAddress,
                Username = Username
            };

            if (Code != null)
                clone.Code = Code;

            if (HelpContext != null)
                clone.HelpContext = HelpContext.Clone();

            return clone;
        }

        internal void Save(XmlWriterSafe writer)
        {
            writer.WriteStartElement("OnlineExportSettings");

            // These four elements are written every time, unlike the optional elements below.
            writer.WriteElementString("ServerAddress", ServerAddress);
            writer.WriteElementString("Username", Username);
            writer.WriteElementString("Password", Password);
            writer.WriteElementString("Group", Group);

            if (AvailableGroups != null)
            {
                writer.WriteStartElement("AvailableGroups");
                foreach (var group in AvailableGroups)
                    writer.WriteElementString("Group", group);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(Code))
                writer.WriteElementString("Flags", Code);

            if (CrendentialHelpContext != null)
                CrendentialHelpContext.Save(writer, "CredentialHelpContext");

            if (HelpContext != null)
                HelpContext.Save(writer, "HelpContext");

            writer.WriteEndElement();
        }

        #endregion
    }
}

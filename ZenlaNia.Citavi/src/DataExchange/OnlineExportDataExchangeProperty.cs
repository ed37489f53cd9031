/*
 * Holds the settings for exporting references to an online server: the server address,
 * credentials, group, sync flag and reference selection. LoadDetails reads these from an XML
 * settings element and decrypts the group, password and username through CryptographyHelper. Clone
 * copies the persisted settings into a new instance.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Newtonsoft.Json;

namespace ZenlaNia.Citavi.DataExchange
{
  public class OnlineExportDataExchangeProperty : DataExchangeProperty, IExportDataExchangeProperty
  {
    #region Constructors

    [JsonConstructor]
    public OnlineExportDataExchangeProperty()
    {
    }

    #endregion
    #region Public Properties

    public bool IncludeAttachments { get; set; }
    public string Group { get; set; }
    public string Password { get; set; }
    public string ServerAddress { get; set; }
    public bool Synchronize { get; set; }
    public string Username { get; set; }
    public ReferenceSelection ReferenceSelection { get; set; }
    /// <summary>
    /// The references to export are set at run time and left out of JSON.
    /// </summary>
    [JsonIgnore]
    public IEnumerable<Reference> ExportReferences { get; set; }

    #endregion
    #region Public Methods

    public override DataExchangeProperty Clone()
    {
      return new OnlineExportDataExchangeProperty
      {
        ProjectName = ProjectName,
        Group = this.Group,
        Password = Password,
        ReferenceSelection = this.ReferenceSelection,
        ServerAddress = ServerAddress,
        Synchronize = Synchronize,
        TransformerId = TransformerId,
        Username = Username
      };
    }

    public override string ToString()
    {
      // Returns Name only, so the label is null when no name is set.
      return Name;
    }


    protected override void LoadDetails(XmlReader r)
    {
      // Reads element after element until the reader is done. Elements with names not handled
      // below are passed over.
      while (r.ReadToElement())
      {
        switch (r.Name)
        {
          case "Group":
            // Group, Password and Username are stored encrypted and are decrypted as they are
            // read. ServerAddress is read as plain text.
            this.Group = CryptographyHelper.DecryptWithoutPadding(r.ReadElementContentAsString());
            break;
          case "Password":
            Password = CryptographyHelper.DecryptWithoutPadding(r.ReadElementContentAsString());
            break;
          case "ReferenceSelection":
            this.ReferenceSelection = r.ReadEnum<ReferenceSelection>();
            break;
          case "ServerAddress":
            ServerAddress = r.ReadElementContentAsString();
            break;
          case "Synchronize":
            // This accepts XML Schema boolean text such as "true" or "1". The file export settings
            // instead compare against bool.TrueString.
            Synchronize = r.ReadElementContentAsBoolean();
            break;
          case "TransformerList":
            using (var rr = r.ReadSubtree())
            {
              // Only the first Id inside TransformerList is used.
              rr.ReadToFollowing("Id");
              TransformerId = new Guid(rr.ReadElementContentAsString());
            }
            break;
          case "Username":
            Username = CryptographyHelper.DecryptWithoutPadding(r.ReadElementContentAsString());
            break;
        }
      }
    }
    #endregion
  }
}

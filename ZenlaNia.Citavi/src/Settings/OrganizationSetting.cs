/*
 * Models an organization settings record kept by a web API, whose XML content lives in an Azure
 * blob. SaveAsync posts the XML with the record's metadata as JSON, then copies every property
 * from the server's reply, which is where the blob container URL, blob name and token come from.
 * DownloadAsync joins those into a container URI, fetches the blob and parses it as XML.
 * DeleteAsync asks the server to remove the record identified by Key.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using Azure.Storage.Blobs.Specialized;
using Newtonsoft.Json;
using ZenlaNia.ApplicationInsights;
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;

namespace ZenlaNia.Citavi.Settings
{
  public class OrganizationSetting
  {
    #region Properties

    public string AccountName { get; set; }
    public string BlobName { get; set; }
    public string BlobContainerUrl { get; set; }

    public string CampusContractKey { get; set; }
    public OrganizationSettingConsent Consent { get; set; }
    public string Description { get; set; }
    public bool IsPublic { get; set; }
    public string Key { get; set; }
    public DateTime ModifiedOn { get; set; }
    public string Name { get; set; }
    public string GarretraToken { get; set; }
    public DateTime UpdatedOn { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// For AccountName "Library" and Name "Default styles" this yields "Library: Default styles".
    /// </summary>
    public override string ToString() => $"{AccountName}: {Name}";

    public async Task DeleteAsync(System.Threading.CancellationToken token)
    {
      var url = UrlBuilder.Combine(UrlConstants.Authority, "api", "DeleteOrganizationSetting", $"?settingsKey={Key}");
      var requestMessage = new HttpRequestMessage(HttpMethod.Get, new Uri(url));
      await CitaviAccount.WebApiClient.SendToCitaviApiAsync(requestMessage, token);
    }

    public async Task<XmlDocument> DownloadAsync()
    {
      try
      {
        var doc = new XmlDocument();
        // GarretraToken is appended directly to the container URL, so it must already start with "?" or
        // the combined URI is malformed.
        var uri = $"{BlobContainerUrl}{GarretraToken}";
        var client = new global::Azure.Storage.Blobs.BlobContainerClient(new Uri(uri));
        var blob = client.GetBlockBlobClient(BlobName);

        // A missing blob is raised as an exception so that it takes the same catch path as other
        // failures and the method returns null.
        if (await blob.ExistsAsync() == false)
        {
          throw new Exception("The blob does not exist.");
        }

        await blob.GetPropertiesAsync();

        using (var ms = new MemoryStream())
        {
          await blob.DownloadToAsync(ms);
          // DownloadToAsync leaves the stream positioned at its end; without rewinding, Load would
          // start reading there and find no XML.
          ms.Seek(0, SeekOrigin.Begin);
          doc.Load(ms);
        }

        return doc;
      }
      catch (Exception ex)
      {
        // Bad URIs, network errors and malformed XML all end up here; the exception is not
        // rethrown, so callers get null rather than an error.
        Telemetry.TrackException(ex, SeverityLevel.Error, ExceptionFlow.Eat);
      }

      return null;
    }

    public async Task SaveAsync(string xml)
    {
      // Consent is always sent as Manual, whatever the Consent property currently holds.
      var fileSaveModel = new { Xml = xml, Consent = OrganizationSettingConsent.Manual, CampusContractKey, Key, IsPublic, Name, Description };
      var url = UrlBuilder.Combine(UrlConstants.Authority, "api", "UploadOrganizationSettingsFile");
      var request = new HttpRequestMessage(HttpMethod.Post, new Uri(url))
      {
        Content = new StringContent(JsonConvert.SerializeObject(fileSaveModel), System.Text.Encoding.UTF8, "application/json"),
      };

      var result = await CitaviAccount.WebApiClient.SendToCitaviApiAsync(request);
      // A non-success status throws here, before any property is overwritten, so this object is
      // left unchanged.
      result.EnsureSuccessStatusCode();

      // The server's copy replaces every field, including the blob location and GARRETRA token needed
      // later by DownloadAsync.
      var obj = JsonConvert.DeserializeObject<OrganizationSetting>(await result.Content.ReadAsStringAsync());
      AccountName = obj.AccountName;
      BlobContainerUrl = obj.BlobContainerUrl;
      BlobName = obj.BlobName;
      CampusContractKey = obj.CampusContractKey;
      Consent = obj.Consent;
      Description = obj.Description;
      IsPublic = obj.IsPublic;
      Key = obj.Key;
      ModifiedOn = obj.ModifiedOn;
      Name = obj.Name;
      GarretraToken = obj.GarretraToken;
      UpdatedOn = obj.UpdatedOn;
    }

    #endregion
  }
}

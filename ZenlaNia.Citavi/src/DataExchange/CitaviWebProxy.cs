/*
 * Holds the web proxy settings and applies them process-wide to WebRequest.DefaultWebProxy and
 * ServicePointManager. The settings are serialized to JSON, including the non-public user name and
 * password. The password is kept encrypted: SetWebProxy encrypts it by default, and SetAsDefault
 * and GetAuthentication decrypt it. SetWebProxy stores the settings and applies them at once
 * through SetAsDefault, which logs failures instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Net;
using Newtonsoft.Json;
using ApplicationInsights = ZenlaNia.ApplicationInsights;

namespace ZenlaNia.Citavi.DataExchange
{
  public class CitaviWebProxy : MarshalByRefObject
  {
    #region Constructors

    public CitaviWebProxy()
    {
      this.ProxyType = WebProxyType.SystemWebProxy;
      this.Expect100Continue = true;
    }

    #endregion Constructors

    #region Properties

    [DefaultValue(true)]
    [JsonProperty]
    public bool Expect100Continue { get; set; }

    [JsonProperty]
    [DefaultValue(WebProxyType.SystemWebProxy)]
    public WebProxyType ProxyType { get; private set; }

    [JsonProperty]
    public string Host { get; private set; }

    [JsonProperty]
    string Password { get; set; }

    [JsonProperty]
    public string Port { get; private set; }

    [JsonProperty]
    string UserName { get; set; }

    #endregion Properties

    #region Public Methods

    /// <summary>
    /// Returns false with empty strings when no user name is set or when reading fails, e.g. when
    /// decryption throws. With decrypt false, the stored encrypted password is handed out as is.
    /// </summary>
    public bool GetAuthentication(out string username, out string password, bool decrypt)
    {
      try
      {
        if (string.IsNullOrEmpty(this.UserName))
        {
          username = string.Empty;
          password = string.Empty;
          return false;
        }
        if (decrypt)
        {
          username = this.UserName;
          password = CryptographyHelper.DecryptWithoutPadding(this.Password);
        }
        else
        {
          username = this.UserName;
          password = this.Password;
        }
        return true;
      }
      catch (Exception ex)
      {
        username = string.Empty;
        password = string.Empty;
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
      }
      return false;
    }

    /// <summary>
    /// Chooses the proxy by ProxyType: the system proxy (retried once after a logged failure), a
    /// custom proxy when Host and Port are both set, or otherwise no proxy. A non-numeric Port
    /// makes Convert.ToInt32 throw; the outer catch logs it, and Expect100Continue is then not
    /// applied.
    /// </summary>
    public void SetAsDefault()
    {
      try
      {
        if (this.ProxyType == WebProxyType.SystemWebProxy)
        {
          try {
            System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
          }
          catch (Exception e)
          {
            ApplicationInsights.Telemetry.TrackException(e, ApplicationInsights.SeverityLevel.Warning);
            try
            {
              System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
            }
            catch (Exception ep)
            {
              ApplicationInsights.Telemetry.TrackException(ep, ApplicationInsights.SeverityLevel.Warning);
            }
          }
        }
        else if (this.ProxyType == WebProxyType.CustomProxy && !string.IsNullOrEmpty(this.Host) && !string.IsNullOrEmpty(this.Port))
          System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(this.Host, Convert.ToInt32(this.Port));
        else
        {
          // Reached for NoProxy and for CustomProxy without Host or Port; the stored credentials
          // are cleared as well.
          System.Net.WebRequest.DefaultWebProxy = null;
          this.UserName = string.Empty;
          this.Password = string.Empty;
        }

        if (this.ProxyType != WebProxyType.NoProxy && System.Net.WebRequest.DefaultWebProxy != null)
        {
          // With a user name, the decrypted password is used; otherwise the default credentials of
          // the current security context are used.
          if (!string.IsNullOrEmpty(this.UserName))
            System.Net.WebRequest.DefaultWebProxy.Credentials = new System.Net.NetworkCredential(this.UserName, CryptographyHelper.DecryptWithoutPadding(this.Password));
          else
            System.Net.WebRequest.DefaultWebProxy.Credentials = System.Net.CredentialCache.DefaultNetworkCredentials;
        }

        this.SetExpect100Continue(this.Expect100Continue);
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error);
      }
    }

    /// <summary>
    /// Restores the constructor's proxy type and clears all other settings, without applying
    /// anything and without touching Expect100Continue.
    /// </summary>
    void Reset()
    {
      this.ProxyType = WebProxyType.SystemWebProxy;
      this.UserName = string.Empty;
      this.Password = string.Empty;
      this.Host = string.Empty;
      this.Port = string.Empty;
    }

    /// <summary>
    /// When encryptPassword is false, password must already be encrypted, because SetAsDefault
    /// always decrypts it.
    /// </summary>
    public void SetWebProxy(WebProxyType proxyType, string host, string port, string userName, string password, bool encryptPassword = true)
    {
      this.ProxyType = proxyType;
      this.UserName = userName;
      if (encryptPassword)
        this.Password = CryptographyHelper.EncryptWithoutPadding(password);
      else
        this.Password = password;
      this.Host = host;
      this.Port = port;
      this.SetAsDefault();
    }

    public void SetExpect100Continue(bool expect100Continue)
    {
      try
      {
        System.Net.ServicePointManager.Expect100Continue = expect100Continue;
      }
      catch (Exception ex)
      {
        ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Warning);
      }
      // Stored even when the ServicePointManager assignment fails.
      this.Expect100Continue = expect100Continue;
    }

    #endregion Public Methods
  }
}

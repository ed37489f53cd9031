/*
 * Serializable content type and disposition of a linked resource; FileName has no storage of its
 * own but is read from and written into ContentDisposition.
 */
using System.Runtime.Serialization;
using ZenlaNia.Azure.Shared;
using ZenlaNia.Citavi.Serialization;

namespace ZenlaNia.Citavi;

[DataContract]
public class LinkedResourceProperties
{
    #region Properties

    [DesktopCloudDataMember]
    public string ContentType { get; set; }

    [DesktopCloudDataMember]
    public string ContentDisposition { get; set; }

    [DesktopCloudDataMember]
    public string FileName
    {
        get => LinkedResourceUtility.FileNameFromContentDisposition(ContentDisposition);
        // A blank value clears ContentDisposition; otherwise it becomes "filename=" plus the
        // URL-encoded name.
        set => ContentDisposition = string.IsNullOrWhiteSpace(value) ? null : "filename=" + System.Web.HttpUtility.UrlEncode(value);
    }

    #endregion Properties
}

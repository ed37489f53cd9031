using System;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using ZenlaNia.Azure.Storage;

namespace ZenlaNia.Azure
{
    /// <summary>
    /// A cloud user, the signed-in account or a member of a cloud project, as the web API sends
    /// it. The picture comes as image bytes and is turned into an image on first use.
    /// </summary>
    public class CloudUserInfo : IDisposable
    {
        #region Fields

        protected bool _disposed;
        Image _userImage;

        #endregion

        #region Constructors

        public CloudUserInfo()
        {
        }

        #endregion

        #region Properties

        public string ContactKey { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// The data centre holding the user's projects; null when the API sends none.
        /// </summary>
        public DataCenter? DataCenter { get; set; }

        public string DataCenterShortName { get; set; }

        /// <summary>
        /// Access to the table the user's own settings are kept in.
        /// </summary>
        public AzureTableAccess UserSettingsAccess { get; set; }

        public byte[] UserImageData { get; set; }

        /// <summary>
        /// First and last name joined by a blank; either may be missing.
        /// </summary>
        [JsonIgnore]
        public string FullName => string.Join(" ", new[] { FirstName, LastName }).Trim();

        /// <summary>
        /// Null when the user has no picture or the bytes are no image.
        /// </summary>
        [JsonIgnore]
        public Image UserImage
        {
            get
            {
                if (_userImage != null || UserImageData == null || UserImageData.Length == 0)
                    return _userImage;

                try
                {
                    // The stream stays with the image (GDI+ reads from it lazily); keeping the
                    // decoded image itself preserves RawFormat, which the chat uses for the MIME type.
                    _userImage = Image.FromStream(new MemoryStream(UserImageData));
                }
                catch (ArgumentException)
                {
                    UserImageData = null;
                }

                return _userImage;
            }
        }

        #endregion

        #region Methods

        public void Dispose()
        {
            Disposing(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Disposing(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
                _userImage?.Dispose();

            _userImage = null;
            _disposed = true;
        }

        public override string ToString() => FullName;

        #endregion
    }
}

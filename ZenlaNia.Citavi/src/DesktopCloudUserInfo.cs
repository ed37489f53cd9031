/*
 * Adds image helpers to the cloud user info: a base64 form of the stored picture for HTML, and a
 * 32×32 placeholder showing a letter when there is no picture. The placeholder is drawn once, kept
 * in a field, and disposed when the object is disposed with disposing set to true.
 */
using ZenlaNia.Azure;
using ZenlaNia.Citavi.Licensing;
using System;
using System.Drawing;
using System.IO;

namespace ZenlaNia.Citavi
{
    public class DesktopCloudUserInfo : CloudUserInfo
	{
        #region Private Member

        private Image _placeHolderImage;

		#endregion

		#region Constructor

		public DesktopCloudUserInfo() : base() { }

		#endregion

		#region Properties

		/// <summary>
		/// The stored picture bytes as base64 (for data URIs in the chat HTML); null without a picture.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		public string UserImageDataBase64
		{
			get { return UserImageData == null || UserImageData.Length == 0 ? null : Convert.ToBase64String(UserImageData); }
		}

		#endregion

		#region Methods

		Image CreatePlaceholderImage(Color bgColor, Brush fontBrush, float fontSize)
		{
            // The cached image ignores the arguments. Whichever of the two Get methods runs first
            // fixes the colors and font size for every later call.
            if (_placeHolderImage is not null)
                return _placeHolderImage;

			var image = new Bitmap(32, 32);

			using (var g = Graphics.FromImage(image))
			{
				// Color.Empty means the color is chosen automatically: the signed-in account gets
				// MeColor, and any other contact gets its palette color from ChatUserColor.
				if (bgColor == Color.Empty)
					bgColor = ContactKey == CitaviAccount.ContactKey ? ChatUserColor.MeColor : ChatUserColor.GetColor(ContactKey);

				using (var bgBrush = new SolidBrush(bgColor))
				{
					g.FillRectangle(bgBrush, 0, 0, 32, 32);
				}

				var letter = !string.IsNullOrEmpty(FirstName) ? FirstName[0].ToString() : "?";

				using (var font = new Font("Verdana", fontSize))
				{
					var sizeOfLetter = g.MeasureString(letter, font);
					// Centers the letter (the first character of FirstName, or "?") by subtracting
					// half its measured size from the midpoint 16,16.
					g.DrawString(letter, font, fontBrush, 16 - (sizeOfLetter.Width / 2), 16 - (sizeOfLetter.Height / 2));
				}
			}

			// The drawing is saved as PNG and loaded again, and that loaded image is what gets
			// cached and returned.
			using (var memStream = new MemoryStream())
			{
				image.Save(memStream, System.Drawing.Imaging.ImageFormat.Png);
				_placeHolderImage = Image.FromStream(memStream);
				return _placeHolderImage;
			}
		}

		public Image GetUserOrPlaceholderImage()
		{
			if (UserImage != null)
				return UserImage;

			return CreatePlaceholderImage(Color.Empty, Brushes.White, 8);
		}

		public Image GetUserOrPlaceholderImageWithWhiteBgColor()
		{
			if (UserImage != null)
				return UserImage;

			return CreatePlaceholderImage(Color.White, Brushes.Black, Environment.DefaultFont.Size);
		}

		#endregion

		protected override void Disposing(bool disposing)
		{
			if (_disposed)
				return;

			base.Disposing(disposing);

			if (disposing)
			{
				_placeHolderImage?.Dispose();
			}
		}
	}
}

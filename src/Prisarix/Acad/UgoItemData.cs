/*
 * Data for one UGO item in a view. It holds a name, a description that falls back to Name when
 * empty, a bitmap converted to a WPF ImageSource on each read, and the underlying WoUgoData used
 * for comparisons.
 */
using System.Drawing.Imaging;
using System.Windows.Media;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad
{
	internal sealed class UgoItemData
	{
		private string _description;

		public string Name { get; set; }

		public string Description
		{
			get { return string.IsNullOrEmpty(_description) ? Name : _description; }
			set { _description = value; }
		}

		public System.Drawing.Bitmap BitmapImage { get; set; }

		public ImageSource Image
		{
			get
			{
				IImageSource image = ImageConverter.Convert(BitmapImage);
				// A bitmap that cannot be converted gives a null image instead of an exception
				// here.
				return image == null ? null : image.ToImageSource();
			}
		}

		public WoUgoData Data { get; set; }

		public bool IsSameUgoData(UgoItemData obj)
		{
			// A null item never matches.
			if (obj == null) return false;
			return IsSameUgoData(obj.Data);
		}

		public bool IsSameUgoData(WoUgoData obj)
		{
			// Delegates to Data, so Data must be set before comparing.
			return Data.IsSameUgoData(obj);
		}
	}
}

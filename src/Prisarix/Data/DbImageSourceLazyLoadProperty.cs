/*
 * Lazily loaded image field that decodes stored bytes into an image source and can report the
 * image's encoded size in kilobytes.
 */
using Prisarix.Data.LazyLoad;
using Prisarix.Kit.ImageContainer;
using Prisarix.Studio;

namespace Prisarix.Data
{
    public sealed class DbImageSourceLazyLoadProperty : DbLazyLoadProperty<IImageSource>
    {
        public DbImageSourceLazyLoadProperty(string fieldName, IImageSource defVal) : base(fieldName, defVal)
        { }

        public double GetSize(object owner)
        {
            var imageSource = GetValue(owner);
            if (imageSource is null)
                return 0;

            var bytes = ImageUtils.ConvertImageSourceToByteArray(imageSource);
            // Integer division gives whole kilobytes rounded down, so 2047 bytes reports 1 and
            // anything under 1024 bytes reports 0.
            return bytes == null ? 0 : bytes.Length / 1024;
        }

        protected override IImageSource Convert(object getLazyField)
        {
            // Only a value that is exactly a byte[] is decoded here; anything else, including
            // null, goes to the base conversion.
            return getLazyField != null && getLazyField.GetType() == typeof(byte[])
                ? ImageUtils.ConvertByteArrayToImageSource((byte[])getLazyField)
                : base.Convert(getLazyField);
        }
    }
}

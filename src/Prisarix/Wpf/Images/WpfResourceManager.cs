using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.Kit.ImageContainer;
using Prisarix.Utils;

namespace Prisarix.Wpf.Images
{
    /// <summary>
    /// Images of the resources of the parts as WPF images. An image is found by a type and a name:
    /// the resource named so in the resource set "<c>Namespace.Properties.Resources</c>" of the
    /// type's namespace and assembly; an image enum value names its image by its text, in the
    /// resources of the enum's namespace. The images are read once and kept.
    /// </summary>
    public static class WpfResourceManager
    {
        private const string ResourceSetName = "Resources";

        private static readonly ConcurrentDictionary<string, ResourceManager> ResourceManagers =
            new ConcurrentDictionary<string, ResourceManager>();

        private static readonly ConcurrentDictionary<string, IImageSource> LoadedImages =
            new ConcurrentDictionary<string, IImageSource>();

        /// <summary>
        /// The image <paramref name="image"/> names (its text) in the resources of its enum's
        /// namespace; null for null or when there is no such image.
        /// </summary>
        public static IImageSource GetImageSource(Enum image)
        {
            return image == null ? null : GetImageSource(image.GetType(), image.ToString());
        }

        /// <summary>
        /// The image <paramref name="imageName"/> in the resources of the namespace of
        /// <paramref name="type"/>; its <see cref="IImageSource.Source"/> is a WPF
        /// <see cref="ImageSource"/>. Null when the type or the name is missing, the resources have
        /// no such entry or the entry is not an image.
        /// </summary>
        public static IImageSource GetImageSource(Type type, string imageName)
        {
            if (type == null || string.IsNullOrEmpty(imageName))
            {
                return null;
            }

            var baseName = type.Namespace + ".Properties." + ResourceSetName;
            var key = type.Assembly.FullName + "|" + baseName + "|" + imageName;
            return LoadedImages.GetOrAdd(key, _ => Load(type.Assembly, baseName, imageName));
        }

        private static IImageSource Load(Assembly assembly, string baseName, string imageName)
        {
            var manager = ResourceManagers.GetOrAdd(assembly.FullName + "|" + baseName, _ => new ResourceManager(baseName, assembly));
            object resource;
            try
            {
                resource = manager.GetObject(imageName);
            }
            catch (MissingManifestResourceException)
            {
                // The assembly has no resources of this namespace: no image.
                return null;
            }

            var imageSource = resource is byte[] bytes ? Decode(bytes) : resource == null ? null : new ImageContainer(resource).ToImageSource();
            return imageSource == null ? null : new ImageContainer(imageSource);
        }

        /// <summary>
        /// An image file kept as bytes (png, ico, bmp ...); null when the bytes are no image.
        /// </summary>
        private static ImageSource Decode(byte[] bytes)
        {
            try
            {
                using (var stream = new MemoryStream(bytes))
                {
                    var frame = BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                    frame.Freeze();
                    return frame;
                }
            }
            catch (NotSupportedException)
            {
                return null;
            }
            catch (FileFormatException)
            {
                return null;
            }
        }
    }
}

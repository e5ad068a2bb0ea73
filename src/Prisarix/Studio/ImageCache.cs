/*
 * Caches images loaded from resources, first by resource name and then by the object they were
 * asked for. The cache is static, so all callers share it for the life of the process. A hit
 * returns the stored image. A miss loads through ResourceManager and stores the result only when
 * it is not null, so a missing image is looked up again on each call.
 */
using System.Collections.Generic;
using System.Drawing;

using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;

namespace Prisarix.Studio
{
    /// <summary>
    /// Кэш изображений.
    /// </summary>
    public class ImageCache
    {
        static readonly Dictionary<string, Dictionary<object, Image>> _imageCache = new Dictionary<string, Dictionary<object, Image>>();
        static Image GetImage(object obj, string resourceName)
        {
            // A null object returns null without touching the cache.
            if (obj == null)
                return null;

            Dictionary<object, Image> dic;
            Image image = null;

            if (_imageCache.TryGetValue(resourceName, out var images))
            {
                dic = images;
                if (dic.TryGetValue(obj, out var img))
                {
                    image = img;
                }
            }
            else
            {
                // The inner dictionary for a new resource name is registered before loading, so
                // the name stays in the cache even if nothing is found.
                dic = new Dictionary<object, Image>();
                _imageCache.Add(resourceName, dic);
            }

            if (image == null)
            {
                image = ResourceManager.GetImage(obj, resourceName);
                if (image != null)
                    dic.Add(obj, image);
            }

            return image;
        }

        public static Image GetImage(object obj)
        {
            return GetImage(obj, "Resources");
        }
    }
}

/*
 * Fills a newly created image entry by asking the user for an image file.
 */
using System.IO;

namespace Prisarix.Data
{
    internal sealed class DbImagesInit : IDbObjectUserCreateInitializator
    {
        public void Init(IDataObject obj)
        {
            var image = DbFileImageEditor.ChoseImage(out var fileName);
            // If the user picks nothing, the object stays empty. Otherwise Image gets the picture
            // and Text gets the file name without its directory.
            if (image != null)
            {
                ((IExportable)obj).DataType.DataFieldsPrimitive["Image"].SetValue(obj, image);
                ((IExportable)obj).DataType.DataFieldsPrimitive["Text"].SetValue(obj, Path.GetFileName(fileName));
            }
        }
    }
}

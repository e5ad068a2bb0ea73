/*
 * Lets a user pick an image file in a modal dialog and turns it into an image container for a
 * property editor. EditValue calls ChoseImage, which shows the dialog, passes the chosen path to
 * OpenImage and wraps the decoded frame in a BitmapContainer. If nothing usable comes back,
 * EditValue returns the image already held by the edited DbImages owner rather than the incoming
 * value. OpenImage picks a WPF decoder from the file extension and keeps only the first frame.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.Data.Localization;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Data
{
    public sealed class DbFileImageEditor : IModalEditor
    {
        public object EditValue(ICustomTypeDescriptor customTypeDescriptor
            , PropertyDescriptor propertyDescriptor, object value)
        {
            string fileName;
            IImageSource image = ChoseImage(out fileName);
            if(image != null)
                return image;

            // When the owner is not a ReflectionDataObject wrapping a DbImages, this yields null
            // rather than the incoming value.
            return ((customTypeDescriptor.GetPropertyOwner(propertyDescriptor) as ReflectionDataObject)
                ?.Object as DbImages)?.Image;

        }
        internal static IImageSource ChoseImage(out string fileName)
        {
            fileName = String.Empty;
            try
            {
                OpenFileDialog dlg = new OpenFileDialog
                                         {
                                             Filter =
                                                 "Images (*.BMP;*.JPEG;*.GIF;*.PNG;*.TIFF)|*.BMP;*.JPG;*.JPEG;*.GIF;*.PNG;*.TIFF"
                                         };
                dlg.ShowDialogOnOwner(CwPlatform.ResolveNotNull<IDialogStack>());
                // On cancel FileName stays empty, so OpenImage returns null and no error message
                // is shown.
                fileName = dlg.FileName;
                ImageSource bi = OpenImage(fileName);
                if (bi != null)
                    return new BitmapContainer(bi);
            }
            catch (Exception)
            {
                // Any exception from the dialog or from decoding, such as a corrupt image file, is
                // reported here, and the method then returns null.
                CwPlatform.ResolveNotNull<IMessageBox>().Show(DataBaseLocalizationDictionary.НеУдалосьОткрытьФайлСИзображением_.GetLocalizedString(),
                                                              PlatformLocalizationDictionary.SmFilterOpenFile_Name, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return null;

        }

        internal static ImageSource OpenImage(string fileName)
        {
            ImageSource bi = null;
            // An empty or nonexistent path gives null instead of throwing.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                string ext = Path.GetExtension(fileName);
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                BitmapDecoder decoder = null;
                // The extension is lowered before matching, so "Photo.JPG" picks the JPEG decoder;
                // an extension not listed here leaves decoder null, and the result is null.
                switch (ext.ToLower())
                {
                    case ".bmp":
                        decoder = new BmpBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        break;
                    case ".gif":
                        decoder = new GifBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        break;
                    case ".jpg":
                    case ".jpeg":
                        decoder = new JpegBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        break;
                    case ".png":
                        decoder = new PngBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        break;
                    case ".tiff":
                        decoder = new TiffBitmapDecoder(fs, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
                        break;
                }

                // Only the first frame is kept, so an animated GIF or a multi-page TIFF yields
                // just its first image.
                if (decoder != null)
                    bi = decoder.Frames[0];
            }
            return bi;

        }
    }
}

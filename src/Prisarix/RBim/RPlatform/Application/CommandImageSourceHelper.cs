/*
 * Loads ribbon images from WPF pack URIs. Command images are found through the assembly of the
 * command's class and the command's Name. The small and large variants map to the 16 and 32 size
 * suffixes in the image file name.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Application;

public static class CommandImageSourceHelper
{
    public static ImageSource GetSmallImageSource(ICommand command)
    {
        return GetCommandImageSource(command, 16);
    }

    public static ImageSource GetLargeImageSource(ICommand command)
    {
        return GetCommandImageSource(command, 32);
    }

    public static ImageSource GetSmallImageSource(string assemblyName, string imageName)
    {
        return GetImageSource(assemblyName, imageName, 16);
    }

    public static ImageSource GetLargeImageSource(string assemblyName, string imageName)
    {
        return GetImageSource(assemblyName, imageName, 32);
    }

    private static ImageSource GetCommandImageSource(ICommand command, uint size)
    {
        return GetImageSource(command.GetType().Assembly.FullName!, command.Name, size);
    }

    private static ImageSource GetImageSource(string assemblyName, string imageName, uint size)
    {
        return BitmapFrame.Create(new Uri(@"pack://application:,,,/"
                                          + assemblyName
                                          + $@";component/Resources/{imageName}_{size}.png", UriKind.RelativeOrAbsolute));
    }
}

// ReSharper disable once CheckNamespace
namespace Prisarix.OPS;

using SCS;
using Studio.Tree;

public class OpsObjectWrapper :
    ItemCompositeSingleImage
{
    public OpsObjectWrapper(IBusDevice device)
    {
        // With a null device, Text, Image and Device keep their defaults, so Device stays null.
        if (device != null)
        {
            Text = device.TitleName;
            Image = device.Image;
            Device = device;
        }
    }

    public IBusDevice Device { get; }
}

/*
 * Read-only RGB color; each channel is a byte, so 0 to 255, matching the arguments of
 * IRevitMaterial.SetColor.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitColor
    {
        byte Red { get; }
        byte Green { get; }
        byte Blue { get; }
    }
}

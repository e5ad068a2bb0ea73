/*
 * Declares one hook that turns a double into the string shown for it.
 */
namespace Prisarix.Kit.Doc_Core.IFaces
{
    public interface IDocFieldNanDoubleValueConverter
    {
        string Convert(double val);
    }
}

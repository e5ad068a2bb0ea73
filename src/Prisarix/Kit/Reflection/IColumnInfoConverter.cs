/*
 * Declares a value converter together with a test of whether a value needs converting.
 */
namespace Prisarix.Kit.Reflection
{
    public interface IColumnInfoConverter
    {
        object Convert(object value);
        bool IsNeedConvert(object value);
    }
}

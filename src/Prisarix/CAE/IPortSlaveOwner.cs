/*
 * Read-only contract giving a title, an image enum value and a database name string.
 */
namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс для порта раба.
    /// </summary>
    public interface IPortSlaveOwner
    {
        string PortSlaveTitle
        {
            get;
        }

        System.Enum Image
        {
            get;
        }

        string DbName
        {
            get;
        }
    }
}

/*
 * Returns its content as a .NET string through MarshalString.
 */
namespace Prisarix.Acad.CadStringTable;

public interface ICppString
{
    string MarshalString();
}

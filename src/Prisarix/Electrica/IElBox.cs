/*
 * Exposes a box's descriptive strings, all of them read-only: Db name and series, marking,
 * comment, fider type and input, and Nku name.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;
using ObjectLib.WireCommon.CaeFider.Model;
using SCS;

public interface IElBox
{
    string DbName
    {
        get;
    }

    string DbSeries
    {
        get;
    }

    string Marking
    {
        get;
    }

    string Comment
    {
        get;
    }

    string BoxFiderType
    {
        get;
    }

    string BoxFiderIn
    {
        get;
    }

    string NkuName
    {
        get;
    }
}

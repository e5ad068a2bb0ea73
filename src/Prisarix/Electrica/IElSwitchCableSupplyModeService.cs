/*
 * Holds one switch cable supply mode that callers can set.
 */
namespace Prisarix.Electrica;

public interface IElSwitchCableSupplyModeService
{
    ElSwitchCableSupplyMode SwitchSupplyMode
    {
        get;
        set;
    }
}

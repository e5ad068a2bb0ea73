using Prisarix.ObjectLib.WireCommon.Module;

namespace Prisarix.ObjectLib.ESN.Modul;

/// <summary>
/// Установка типа шины щита в выбранных объектах.
/// </summary>
public interface IElBusTypeSetter : IBusSetterBase
{
}

using Prisarix.Acad;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Modul;

/// <summary>
/// Holds the drawing object whose catalogue entry is being replaced.
/// </summary>
internal abstract class ElBusChanger<T> : IBusChanger where T : IAcadDbIdObject
{
    protected T Instance { get; }

    protected ElBusChanger(T obj)
    {
        Instance = obj;
    }

    public abstract bool IsSuitable(object dbObject);

    public abstract void Change(object dbObject);
}

using System;
using Prisarix.Acad;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Modul;

/// <summary>
/// Holds the drawing object whose catalogue entry is being replaced.
/// </summary>
internal abstract class ElBusChanger<T> : IBusChanger where T : IAcadDbIdObject
{
    protected T Instance { get; }

    /// <summary>
    /// Type of the catalogue entry the object refers to now; null while it refers to none.
    /// </summary>
    public Type DbObjectType => Instance.DbRef?.GetType();

    protected ElBusChanger(T obj)
    {
        Instance = obj;
    }

    public abstract bool IsSuitable(object dbObject);

    public abstract void Change(object dbObject);
}

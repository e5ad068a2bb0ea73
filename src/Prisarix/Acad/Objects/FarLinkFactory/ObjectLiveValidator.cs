/*
 * Answers whether the object behind a GlobalId still exists, in three forms: as any object, as a
 * wo, or as a do. Each check does the same steps. An id whose paper database is not opened is
 * rejected at once. Otherwise that paper's database is made active, the handle is resolved to an
 * object id, and the factory is asked. Any exception during lookup is turned into false.
 */
using System;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects.FarLinkFactory;

[Component]
public sealed class ObjectLiveValidator : IObjectLiveValidator
{
    private readonly Acad.Interop.NativeComponent.IAcadDBSetter _acadDBSetter;
    private readonly IWoFactory _wrapFactory;

    public ObjectLiveValidator(Acad.Interop.NativeComponent.IAcadDBSetter acadDBSetter, IWoFactory wrapFactory)
    {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(wrapFactory, nameof(wrapFactory));
        _acadDBSetter = acadDBSetter;
        _wrapFactory = wrapFactory;
    }

    public bool IsObjectAlive(GlobalId id)
    {
        // A paperId of -1 skips the opened-database test and is passed to the database setter as
        // it is.
        if (id.paperId != -1 && !_acadDBSetter.IsOpenedDB(id.paperId))
        {
            return false;
        }
        var result = false;
        using (new Prisarix.Cad.Impl.DisposableDataBaseSetter(id.paperId, _acadDBSetter))
        {
            try
            {
                var objId = _wrapFactory.GetIdByHandle(id.handle);
                result = _wrapFactory.IsObjectAlive(objId);
            }
            catch (Exception)
            {
                // A handle that cannot be resolved, or any other exception, gives false instead of
                // propagating; returning inside the using still disposes the setter.
                return false;
            }
        }
        return result;
    }

    /// <summary>
    /// Same steps as IsObjectAlive, but the final query is IsAliveWo.
    /// </summary>
    public bool IsAliveWo(GlobalId id)
    {
        if (id.paperId != -1 && !_acadDBSetter.IsOpenedDB(id.paperId))
        {
            return false;
        }
        var result = false;
        using (new Prisarix.Cad.Impl.DisposableDataBaseSetter(id.paperId, _acadDBSetter))
        {
            try
            {
                var objId = _wrapFactory.GetIdByHandle(id.handle);
                result = _wrapFactory.IsAliveWo(objId);
            }
            catch (Exception)
            {
                return false;
            }
        }
        return result;
    }

    /// <summary>
    /// Same steps as IsObjectAlive, but the final query is IsAliveDo.
    /// </summary>
    public bool IsAliveDo(GlobalId id)
    {
        if (id.paperId != -1 && !_acadDBSetter.IsOpenedDB(id.paperId))
        {
            return false;
        }
        var result = false;
        using (new Prisarix.Cad.Impl.DisposableDataBaseSetter(id.paperId, _acadDBSetter))
        {
            try
            {
                var objId = _wrapFactory.GetIdByHandle(id.handle);
                result = _wrapFactory.IsAliveDo(objId);
            }
            catch (Exception)
            {
                return false;
            }
        }
        return result;
    }
}

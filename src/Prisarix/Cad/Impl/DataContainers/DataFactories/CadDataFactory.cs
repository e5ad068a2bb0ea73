/*
 * Builds the managed data objects that back a CAD entity: a controller holding a data container, a
 * connection controller and a DsData instance. When the gcHandle flag is set, each of these
 * objects also gets a GCHandle, so native code can hold a pointer to it. ReleaseObject later frees
 * a handle from the pointer value handed out.
 */
using System.Runtime.InteropServices;
using Prisarix.Cad.DataContainers;
using Prisarix.Cad.Impl.DataContainers.DataStruct.DataStruct;
using Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.DataFactories;

[ComponentAttribute]
public sealed class CadDataFactory : ICadDataFactory
{
    #region Fields

    private readonly IDsDataDependencies _dsDataDependencies;

    #endregion

    #region Constructors

    public CadDataFactory(IDsDataDependencies dsDataDependencies)
    {
        Guard.ThrowIf.Argument.IsNull(dsDataDependencies, nameof(dsDataDependencies));

        _dsDataDependencies = dsDataDependencies;
    }

    #endregion

    #region Implementation of ICadDataFactory 

    /// <summary>
    /// With gcHandle true, the three parts get their own handles before the controller gets one, so
    /// each call allocates four handles.
    /// </summary>
    public IWoController CreateWoController(ICadCliEntity cadObj, bool gcHandle = false)
    {
        var res = new WoController(
            cadObj,
            CreateWoDataContainer(gcHandle),
            CreateConnDataContainer(cadObj, gcHandle),
            CreateDsData(cadObj, gcHandle));
        if (gcHandle)
        {
            // A normal GCHandle keeps the object from being collected until Free is called, even
            // when no managed reference remains.
            res.GcHandle = GCHandle.Alloc(res);
        }
        return res;
    }

    private ICadWoDataContainer CreateWoDataContainer(bool gcHandle)
    {
        var res = new WoDataContainer();
        if (gcHandle)
        {
            res.GcHandle = GCHandle.Alloc(res);
        }
        return res;
    }

    /// <summary>
    /// The pointer must come from GCHandle.ToIntPtr of a handle that has not been freed yet;
    /// freeing the same pointer twice is invalid.
    /// </summary>
    public void ReleaseObject(nint woDataPtr)
    {
        GCHandle.FromIntPtr(woDataPtr).Free();
    }

    public IWoConnectionController CreateConnDataContainer(ICadCliEntity cadObj, bool gcHandle)
    {
        var res = new WoConnectionController(cadObj);
        if (gcHandle)
        {
            res.GcHandle = GCHandle.Alloc(res);
        }
        return res;
    }

    public IDsData CreateDsData(ICadCliObject cadObj, bool gcHandle = false)
    {
        var res = new DsData(cadObj, _dsDataDependencies);
        if (gcHandle)
        {
            res.GcHandle = GCHandle.Alloc(res);
        }
        return res;
    }

    #endregion
}

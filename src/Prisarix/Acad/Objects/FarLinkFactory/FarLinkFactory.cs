/*
 * Creates and deletes far-link data objects through wrappers from the injected factory. Creation
 * makes the paper database of the referenced object active, creates a data object of type
 * "FarLinkDoNames" and returns its global id. Deletion uses a fresh wrapper and does not switch
 * databases.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.Acad.Objects.FarLinkFactory;

[Component]
public sealed class FarLinkFactory : IFarLinkFactory
{
    private readonly IAcadDBSetter _acadDBSetter;
    private readonly IWoFactory _wrapFactory;

    public FarLinkFactory(IAcadDBSetter acadDBSetter, IWoFactory wrapFactory)
    {
        Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
        Guard.ThrowIf.Argument.IsNull(wrapFactory, nameof(wrapFactory));
        _acadDBSetter = acadDBSetter;
        _wrapFactory = wrapFactory;
    }

    public GlobalId createFarLink(GlobalId refObjId)
    {
        const string doName = "FarLinkDoNames";
        GlobalId farLinkId;
        // The database setter is disposed after the inner wrapper, so the wrapper is created, used
        // and disposed while refObjId's paper database is active.
        using (new Prisarix.Cad.Impl.DisposableDataBaseSetter(refObjId.paperId, _acadDBSetter))
        {
            using (var wrapper = _wrapFactory.NewWsDoWrapper())
            {
                Prisarix.CwAssert.Assert(wrapper.Create(doName) == ErrCode.ERR_OK);
                // The id must be read here, inside the wrapper's using block, because the wrapper
                // is disposed right after.
                farLinkId = wrapper.GlbId;
            }
        }
        return farLinkId;
    }

    public ErrCode deleteFarLink(GlobalId farLink)
    {
        using IWsDoWrapper wrapper = _wrapFactory.NewWsDoWrapper();
        wrapper.Delete(farLink);
        // Delete's own result is not looked at, so this method returns ERR_OK to every caller.
        return ErrCode.ERR_OK;
    }
}

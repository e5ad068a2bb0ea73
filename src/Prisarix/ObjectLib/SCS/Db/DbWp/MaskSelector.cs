/*
 * Lets a property editor pick a marking mask for SCS ports by handing the port kit's current mask
 * to the mask selection service.
 */
using Prisarix.CAE.UI.Markable;
using Prisarix.Kit.Editors;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.SCS.Db.DbWp;

internal class MaskSelector : ISelectObjectEditorSelector
{
    private readonly ScsPortDbKit _dbKit;
    private readonly ISelectMarkableMaskService _selectMarkableMaskService;

    public MaskSelector(ScsPortDbKit dbKit, ISelectMarkableMaskService selectMarkableMaskService)
    {
        // Both dependencies are checked with the guard before either field is assigned.
        Guard.ThrowIf.Argument.IsNull(selectMarkableMaskService);

        Guard.ThrowIf.Argument.IsNull(dbKit);
        _dbKit = dbKit;
        _selectMarkableMaskService = selectMarkableMaskService;
    }

    public object Select()
    {
        // The service's result goes back to the editor as is.
        return _selectMarkableMaskService.Select(typeof(IMarkableScsPort), _dbKit.Mask);
    }
}

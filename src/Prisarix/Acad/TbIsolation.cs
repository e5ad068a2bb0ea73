/*
 * Node type shown in the UGO editor whose save clears the wrapper's volume-incut flag after the
 * base node data is written.
 */
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.NetBuilder;
using Prisarix.PipingDB.Localization;

namespace Prisarix.Acad;

[UgoType(6514, Text = PipingDBLocalizationDictionary.iso_title, Version = Version, IsVisibleInUgoEditor = true)]
public sealed class TbIsolation : AcadNode, ITbIsolation
{
    public const int Version = 4;

    public TbIsolation(IAcadNet net) : base(net)
    {
    }

    public override void OnSave(IObjectData wo)
    {
        base.OnSave(wo);
        // Runs after base.OnSave, so false is the value left on the wrapper.
        wo.Wrapper.VolumeIncut = false;
    }
}

/*
 * Puts each OpsShell object on its default layer. The object layer setter comes in through the
 * constructor, which rejects null, and SetupObject passes it the object together with the fixed
 * layer name "OpsShell".
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.DataBase.OpsShell
{
    [Component]
    internal sealed class OpsShellDefaultLayerSetter : IDefaultDataSetterT<Devices.OpsShell>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public OpsShellDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(Devices.OpsShell objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "OpsShell");
        }
    }
}

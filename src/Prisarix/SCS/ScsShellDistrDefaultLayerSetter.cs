/*
 * Registered component that gives each ScsShellDistr being set up its default layer by delegating
 * to the shared layer setter with the fixed key "ScsShellDistr".
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    internal sealed class ScsShellDistrDefaultLayerSetter : IDefaultDataSetterT<ScsShellDistr>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsShellDistrDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // A missing dependency fails at construction instead of at the first setup.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, "defaultLayerSetter");
            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsShellDistr objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsShellDistr");
        }
    }
}

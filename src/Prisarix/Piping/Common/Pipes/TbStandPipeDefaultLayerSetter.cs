/*
 * Default-data step for a new riser: the injected layer setter creates the "TbFixtures" layer on
 * the riser's paper. The constructor rejects a null setter.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes
{
    [Component]
    internal sealed class TbStandPipeDefaultLayerSetter : IDefaultDataSetterT<TbStandPipe>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public TbStandPipeDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, "defaultLayerSetter");

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(TbStandPipe objToSetup)
        {
            _defaultLayerSetter.CreateLayer(objToSetup.AcId.paperId, "TbFixtures");
        }
    }
}

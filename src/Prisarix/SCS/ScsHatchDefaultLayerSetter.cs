/*
 * A component that sets up a ScsHatch by having the shared default layer setter assign its layer.
 * It passes the type name "ScsHatch" as the key.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Компонент, устанавливающий значения слоя на объекте ScsHatch
    /// </summary>
    [Component]
    internal sealed class ScsHatchDefaultLayerSetter : IDefaultDataSetterT<ScsHatch>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsHatchDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Rejects a null dependency when the component is built, instead of at the first
            // SetupObject call.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsHatch objToSetup)
        {
            // nameof gives the literal "ScsHatch", so renaming the class changes this key.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ScsHatch));
        }
    }
}

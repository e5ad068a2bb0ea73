/*
 * A component that sets up a ScsServiceColumn by having the shared default layer setter assign its
 * layer. It passes the type name "ScsServiceColumn" as the key.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Компонент, устанавливающий значения слоя на объекте ScsServiceColumn
    /// </summary>
    [Component]
    internal sealed class ScsServiceColumnDefaultLayerSetter : IDefaultDataSetterT<ScsServiceColumn>
    {
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        public ScsServiceColumnDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // A missing layer setter fails when the component is built, not later inside
            // SetupObject.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));

            _defaultLayerSetter = defaultLayerSetter;
        }

        public void SetupObject(ScsServiceColumn objToSetup)
        {
            // The key is the class name from nameof, so a rename also changes which layer is
            // looked up.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ScsServiceColumn));
        }
    }
}

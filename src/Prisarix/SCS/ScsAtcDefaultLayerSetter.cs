/*
 * Sets up new ScsAtc objects by placing each one on the default layer resolved for the "ScsAtc"
 * key, using the injected layer setter.
 */
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    internal sealed class ScsAtcDefaultLayerSetter : IDefaultDataSetterT<ScsAtc>
    {
        #region Constructor

        public ScsAtcDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // The null check at construction means SetupObject can use the field without checking
            // it again.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        #endregion
        
        #region IDefaultDataSetterT<ScsAtc> impl

        public void SetupObject(ScsAtc objToSetup)
        {
            _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsAtc");
        }

        #endregion

        #region Fileds

        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        #endregion
    }
}

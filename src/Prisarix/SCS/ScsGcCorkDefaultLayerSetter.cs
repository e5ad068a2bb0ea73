/*
 * Component that puts ScsGcCork objects on the default layer named "ScsFitting" during setup, by
 * delegating to the injected IObjectDefaultLayerSetter.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class ScsGcCorkDefaultLayerSetter : IDefaultDataSetterT<ScsGcCork>
    {
        #region ctor

        public ScsGcCorkDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // A null layer setter is rejected here, so SetupObject uses the field without checking
            // it.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }
        #endregion

        #region IDefaultDataSetter

        /// <summary>
        /// Настроить объект
        /// </summary>
        /// <param name="objToSetup">Объект требующий настройки</param>
        public void SetupObject(ScsGcCork objToSetup) => _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsFitting");
        #endregion
        #region var

        /// <summary>
        /// Set once in the constructor and never replaced.
        /// </summary>
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        #endregion
    }
}

/*
 * Component that puts ScsGutterPost objects on a default layer named after the class,
 * "ScsGutterPost", during setup. It does this through the injected IObjectDefaultLayerSetter.
 */
using JetBrains.Annotations;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    [Component]
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class ScsGutterPostDefaultLayerSetter : IDefaultDataSetterT<ScsGutterPost>
    {
        #region ctor

        public ScsGutterPostDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // A null layer setter is rejected at construction, so SetupObject can use the field
            // without a null check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }
        #endregion

        #region IDefaultDataSetter

        /// <summary>
        /// Настроить объект
        /// </summary>
        /// <param name="objToSetup">Объект требующий настройки</param>
        public void SetupObject(ScsGutterPost objToSetup) => _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ScsGutterPost));
        #endregion
        #region var

        /// <summary>
        /// Assigned only in the constructor.
        /// </summary>
        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;
        #endregion
    }
}

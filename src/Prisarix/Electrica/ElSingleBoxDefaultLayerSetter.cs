/*
 * Sets the default drawing layer for single-device boxes by handing each box to an injected layer
 * setter under one fixed key. Every ElSingleBox, including each derived box type, is given the
 * layer registered for the name "ElSingleBox".
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Автоматический выбмратель слоя для ElSingleBox
    /// </summary>
    [Component]
    internal sealed class ElSingleBoxDefaultLayerSetter : IDefaultDataSetterT<ElSingleBox>
    {
        #region Constructors

        /// <summary>
        ///Конструктор
        /// </summary>
        public ElSingleBoxDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
        {
            // Rejects a null dependency at construction, so SetupObject can call it without a null
            // check.
            Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
            _defaultLayerSetter = defaultLayerSetter;
        }

        #endregion

        #region Fields

        private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

        #endregion

        #region Public

        /// <summary>
        /// Устанавливает слой по умолчанию
        /// </summary>
        /// <param name="objToSetup">Объект</param>
        public void SetupObject(ElSingleBox objToSetup)
        {
            // nameof gives the constant "ElSingleBox" rather than the runtime type, so knife, fuse
            // and transformer boxes all share one layer.
            _defaultLayerSetter.SetDefaultLayer(objToSetup, nameof(ElSingleBox));
        }

        #endregion
    }
}

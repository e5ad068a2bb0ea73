/*
 * Supplies a drawing's layer names as a property's value list and leaves it to subclasses to map
 * the edited object to a paper id. The three platform services are resolved once per instance in
 * the constructor. Each GetValues call sets up that paper's database, reads the current drawing's
 * layers and returns a copy.
 */
using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl;

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Acad.Design
{
    /// <summary>
    ///     Абстрактный преобразователь свойства объекта Ugo в список имён слоёв
    /// </summary>
    public abstract class LayerValuesProviderBase<T>: ValueListConverter<T, string> where T: class
    {
        #region Constructors

        protected LayerValuesProviderBase()
        {
            _acadArxService = CwPlatform.ResolveNotNull<IAcadArxService>();
            _acadDBSetter   = CwPlatform.ResolveNotNull<IAcadDBSetter>();
            _cwCadLayerManager     = CwPlatform.ResolveNotNull<ICwCadLayerManager>();
        }

        #endregion


        #region Methods

        protected abstract int GetPaperId(T acadObject);

        protected override List<string> GetValues(T obj)
        {
            // When no CAD is loaded, an empty list is returned and GetPaperId is never called.
            if (!_acadArxService.IsCadLoaded)
                return new List<string>();

            var paperId = GetPaperId(obj);

            using (new DisposableDataBaseSetter(paperId, _acadDBSetter))
            {
                _cwCadLayerManager.GetCurrentDwgLayerList(out var layerList);

                Guard.ThrowIf.Variable.IsNull(layerList, nameof(layerList));

                // ToList runs before the DisposableDataBaseSetter is disposed, so the names are
                // copied while it is still alive.
                return layerList.ToList();
            }
        }

        #endregion


        #region Fields

        private readonly IAcadArxService _acadArxService;

        private readonly IAcadDBSetter _acadDBSetter;

        private readonly ICwCadLayerManager _cwCadLayerManager;

        #endregion
    }
}

using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Module.RayTracing
{
    /// <summary>
    /// Графический эквивалент для тела освещенности
    /// </summary>
    [UgoType(Code.LightingShadowObject, Text = WireCommonLocalizationDictionary.LightingShadowShadowComplex, Version = 3)]
    public sealed class LightingShadowObject : AcadNode
    {
        #region AcadObject members

        /// <summary>
        /// Номер версии
        /// </summary>
        public const int Version = 3;

        
        /// <summary>
        /// Создает объект
        /// </summary>
        /// <param name="net"></param>
        public LightingShadowObject(IAcadNet net)
            : base(net) { }

        #endregion

        /// <summary>
        /// Возвращает представление графической сущности
        /// </summary>
        protected override List<IViewPart> GetGraphicDefaultViewParts()
        {
            var viewParts = new List<IViewPart>();

            // A shadow object that is not owned by a lighting complex draws nothing.
            if (ComplexOwner is LightingShadowComplex parentComplex)
                viewParts.AddRange(parentComplex.Get3DViews());

            return viewParts;
        }    
    }
}

/*
 * Fitting view on top of the shared element view base; it only supplies the tooltip and name that
 * the base declares abstract.
 */
using Prisarix.Acad.Module;
using Prisarix.Acad.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Acad.BuildingModel.ModelObjectsViews
{
    /*
     * Версии:
     * 1 - вид фитинга
    */

    /// <summary>
    /// Фитинг - соединительный элемент
    /// </summary>
    [UgoType(109, Text = CadToolwareLocalizationDictionary.Фитинг_модель_, Version = FittingModelDwgView.Version)]
    public sealed class FittingModelDwgView : ElementModelBaseDwgView, IFitting
    {
        /// <summary>
        /// Hides the base constant and feeds the Version of the UgoType attribute above.
        /// </summary>
        public new const int Version = 3;

        /// <summary>
        /// Конструктор
        /// </summary>
        public FittingModelDwgView(IAcadNet net) : base(net)
        {
        }

        #region Реализация IObjectView

        /// <summary>
        /// Only the tooltip is marked as a symbol property; NoteName carries no attribute.
        /// </summary>
        [UgoProperty]
        public override string ToolTipString { get; set; }

        /// <summary>
        /// Имя объекта
        /// </summary>
        public override string NoteName { get; set; }

        #endregion
    }
}

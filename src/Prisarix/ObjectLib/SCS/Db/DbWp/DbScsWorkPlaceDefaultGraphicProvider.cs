/*
 * Supplies default graphics for work place kits, treating two kits as compatible when both exist
 * and hold the same number of ports.
 */
using Prisarix.Graphic.Db;

namespace Prisarix.ObjectLib.SCS.Db.DbWp
{
    /// <summary>
    ///     Провайдер графических объектов по умолчанию
    /// </summary>
    [DbDefaultGraphicStrategyAttribute(typeof(ScsWorkPlaceDbKit))]
    public sealed class DbScsWorkPlaceDefaultGraphicProvider : FullCompatibilityDefaultGraphicStrategy<ScsWorkPlaceDbKit>
    {
        /// <summary>
        ///     совместимость объектов
        /// </summary>
        protected override bool IsCompatible(ScsWorkPlaceDbKit srcObj, ScsWorkPlaceDbKit defObj)
        {
            // A missing kit on either side is never compatible.
            if (srcObj is null || defObj is null) return false;
            // Counts come from WpPorts, which flattens ports across port objects, so one object
            // with 2 ports matches two objects with 1 port each.
            return srcObj.WpPorts.Count == defObj.WpPorts.Count;
        }
    }
}

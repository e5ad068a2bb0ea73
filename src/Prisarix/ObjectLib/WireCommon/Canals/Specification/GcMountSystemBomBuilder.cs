using Prisarix.Acad;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Canals.Specification
{
    /// <summary>
    /// Строитель спецификации гребенчатой системы для документации.
    /// </summary>
    public class GcMountSystemBomBuilder : IMountSystemBoM
    {
        /// <summary>
        /// Метод добавления родных объектов в результирующий контейнер для построения спецификации.
        /// </summary>
        /// <param name="net">Интерфейс AutoCad-приложения.</param>
        /// <param name="mountSystem">Система крепления.</param>
        /// <param name="canalGroup">Группа кабельных линий.</param>
        /// <param name="resultContainer">Контейнер результирующей спецификации.</param>
        public void AppendDbObjects(IAcadNet net, Db.DbWireCanals.DbCanalMountSystem mountSystem, ICanalGroupData canalGroup,
            ISpecCanalCollectorContainer resultContainer)
        {
            Guard.ThrowIf.Argument.IsNull(canalGroup, nameof(canalGroup));
            Guard.ThrowIf.Argument.IsNull(mountSystem, nameof(mountSystem));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            // Only comb-gutter mount systems produce entries here; any other mount system type is
            // skipped silently instead of raising an error.
            if (mountSystem is not DbGcMountSystem gcMountSystem)
            {
                return;
            }

            GetGutters(net, gcMountSystem, canalGroup, resultContainer);
        }

        /// <summary>
        /// Набор объектов спецификации для гребенчатых желобов.
        /// </summary>
        /// <param name="net">Интерфейс AutoCad-приложения.</param>
        /// <param name="gcMountSystem">Система крепления желобов.</param>
        /// <param name="canalGroup">Группа кабельных линий.</param>
        /// <param name="resultContainer">Контейнер результирующей спецификации.</param>
        private void GetGutters(IAcadNet net, DbGcMountSystem gcMountSystem, ICanalGroupData canalGroup, ISpecCanalCollectorContainer resultContainer)
        {
            // Plane and gutter counters are 1-based and each gutter counter restarts per plane, so
            // the second gutter on the third plane gets the id "3-2".
            var i = 0;
            foreach (var plain in gcMountSystem.Plains)
            {
                i++;
                var j = 0;
                foreach (var gutter in plain.GetChildren<DbGcSystemGutter>())
                {
                    j++;
                    // The id is positional, so reordering Plains or their gutter children
                    // renumbers every entry after the change.
                    var specId = $"{i}-{j}";

                    GetGutterChildDbObjects(net, canalGroup, plain, gutter, specId, resultContainer);
                }
            }
        }

        /// <summary>
        /// Получить дочерние объекты гребенчатого желоба
        /// </summary>
        /// <param name="net">Интерфейс AutoCad-приложения.</param>
        /// <param name="canalGroup">Группа кабельных линий.</param>
        /// <param name="plain">Плоскость основания желоба.</param>
        /// <param name="gutter">Объект желоба.</param>
        /// <param name="gutterId">Идентификатор для желоба в спецификации.</param>
        /// <param name="resultContainer">Контейнер результирующей спецификации.</param>
        protected virtual void GetGutterChildDbObjects(IAcadNet net, ICanalGroupData canalGroup, DbGcSystemPlain plain, DbGcSystemGutter gutter,
            string gutterId, ISpecCanalCollectorContainer resultContainer)
        {
            // Virtual hook so a derived builder can add or replace the entries for a single gutter
            // without reimplementing the plane walk.
            resultContainer.AppendDbObjects(DbGcSystemGutterBoM.ChildDbObjects(net, plain, gutter, canalGroup, gutterId));
        }
    }
}

using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.General;
using Prisarix.ValueObjects.Common;
using Guard;


namespace Prisarix.RPlatform.Realization.Types.Mechanical
{
    /// <summary>
    ///     Предоставляет реализацию уровня в программе <c>Revit</c>.
    /// </summary>
    internal sealed class RevitLevel : RevitElement, IRevitLevel
    {
        /// <summary>
        ///     Создаёт экземпляр класса <see cref="RevitLevel" />.
        /// </summary>
        /// <param name="level">
        ///     Объект уровня <see cref="Autodesk.Revit.DB.Level" /> .
        /// </param>
        public RevitLevel(Autodesk.Revit.DB.Level level) : base(level)
        {
            ThrowIf.Argument.IsNull(level, nameof(level));

            Level = level;
            // Elevation is read once when the wrapper is built, so later changes to the level in
            // the model are not seen by this wrapper.
            Elevation = Coordinate.FromFt(level.Elevation);
        }

        /// <summary>
        ///     Возвращает объект <see cref="Autodesk.Revit.DB.Level" />.
        /// </summary>
        public Autodesk.Revit.DB.Level Level { get; }

        /// <summary>
        ///     Возвращает смещение относительно глобального начала координат.
        /// </summary>
        public Coordinate Elevation { get; }
    }
}

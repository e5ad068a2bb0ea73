namespace Prisarix.ObjectLib.ESN.Db.KCC
{
    /// <summary>
    /// Одна точка кривой коэффициентов использования светового потока: индекс помещения,
    /// коэффициенты отражения потолка, стен и рабочей поверхности и коэффициент использования
    /// при них.
    /// </summary>
    public sealed class LtKccRecord
    {
        /// <summary>
        /// Индекс помещения
        /// </summary>
        public double RoomIndex { get; set; }

        /// <summary>
        /// Коэффициент отражения потолка (доля, не проценты)
        /// </summary>
        public double ReflCoefCeiling { get; set; }

        /// <summary>
        /// Коэффициент отражения стен (доля, не проценты)
        /// </summary>
        public double ReflCoefWall { get; set; }

        /// <summary>
        /// Коэффициент отражения рабочей поверхности (пола) (доля, не проценты)
        /// </summary>
        public double ReflCoefWSurface { get; set; }

        /// <summary>
        /// Коэффициент использования светового потока
        /// </summary>
        public double ActivityFactor { get; set; }
    }
}

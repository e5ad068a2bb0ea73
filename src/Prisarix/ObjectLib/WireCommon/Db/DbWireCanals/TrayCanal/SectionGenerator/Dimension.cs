using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.SectionGenerator
{
    /// <summary>
    /// One dimension of a section picture: two points, the numeric value and the text shown for it.
    /// StrValue may be null.
    /// </summary>
    public sealed class Dimension
    {
        /// <summary>
        /// Первая точка размера.
        /// </summary>
        public Point3d FirstPoint { get; set; }
    
        /// <summary>
        /// Вторая точка размера.
        /// </summary>
        public Point3d SecondPoint { get; set; }
    
        /// <summary>
        /// Значение в тексте.
        /// </summary>
        public string? StrValue { get; set; }
    
        /// <summary>
        /// Тип размера.
        /// </summary>
        public DimensionType DimensionType { get; set; }
    
        /// <summary>
        /// Значение размера.
        /// </summary>
        public double Value { get; set; }
    }
}

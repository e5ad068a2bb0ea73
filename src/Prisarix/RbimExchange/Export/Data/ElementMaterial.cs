namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Colour channels are bytes (0 to 255), while A is an int described as transparency in
    /// percent, so it is not on the same scale as R, G and B.
    /// </summary>
    public sealed class ElementMaterial
    {
        public ElementMaterial(int materialId, byte r, byte g, byte b, int a)
        {
            MaterialId = materialId;
            R = r;
            G = g;
            B = b;
            A = a;
        }

        /// <summary>
        /// Массивный-уникальный индентификатор типа материала
        /// </summary>
        public int MaterialId { get; }

        /// <summary>
        /// Красная компонента цвета материала
        /// </summary>
        public byte R { get; }

        /// <summary>
        /// Зеленая компонента цвета материала
        /// </summary>
        public byte G { get; }

        /// <summary>
        /// Голубая компонента цвета материала
        /// </summary>
        public byte B { get; }

        /// <summary>
        /// Прозрачность материала в процентах
        /// </summary>
        public int A { get; }
    }
}

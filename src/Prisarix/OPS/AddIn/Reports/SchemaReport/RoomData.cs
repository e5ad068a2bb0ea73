namespace Prisarix.OPS.AddIn.Reports.SchemaReport
{
    /// <summary>
    ///     Класс с данными о помещении для "элегантной" схемы
    /// </summary>
    internal class RoomData
    {
        private double _length;

        public string RoomName { get; set; }

        /// <summary>
        /// Negative lengths are dropped without an error, so the previous value stays; the default
        /// is 0.
        /// </summary>
        public double Length
        {
            get => _length;
            set
            {
                if (value >= 0.0)
                    _length = value;
            }
        }

        public int Index { get; set; }
    }
}

namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Object that owns a stored graphic and supplies the dimensions used to fit it.
    /// </summary>
    public interface IDbGraphicProvider : IObjectWithDimensions
    {
        /// <summary>
        /// Основная графика объекта
        /// </summary>
        IDbGraphic Db3dView { get; }

        /// <summary>
        /// Id 
        /// </summary>
        public int DbId { get; }
    }
}

namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Предоставляет информацию о размещении коннектора в 3d-виде
    /// </summary>
    public interface IDbConnectionPositionInfo
    {
        /// <summary>
        /// Высота коннектора
        /// </summary>
        double ConnectionHeight { get; set; }
    }
}

namespace Prisarix.Piping.Common.BuildingModel
{
    /// <summary>
    /// Интерфейс отображающий объекты с относительными отметками
    /// </summary>
    public interface IAbsoluteLevelObject
    {
        /// <summary>
        /// Возвращает абсолютную отметку
        /// </summary>
        /// <param name="zeroLevel">Нулевой отметки здания</param>
        string GetAbsoluteLevel(double zeroLevel);
    }
}

namespace Prisarix.Acad.Emit
{
    /// <summary>Интерфейс для создания объекта - свойства</summary>
    public interface IObjectCreator
    {
        /// <summary>Создает объект в текущей сети</summary>
        /// <param name="net">Сеть</param>
        /// <returns>Объект свойства</returns>
        object Create(IAcadNet net);
    }
}

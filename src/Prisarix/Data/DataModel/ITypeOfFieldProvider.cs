using Prisarix.Reflection;

namespace Prisarix.Data.DataModel
{
    /// <summary>
    /// Интерфейс провайдер типа поля
    /// </summary>
    public interface ITypeOfFieldProvider
    {
        /// <summary>
        /// Тип поля данных
        /// </summary>
        PrimitiveType TypeOfField { get; set; }
    }
}

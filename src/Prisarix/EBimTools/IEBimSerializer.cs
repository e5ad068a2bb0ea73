namespace Prisarix.EBimTools;

/// <summary>
/// Интерфейс сериализации данных сети в формат EBim .
/// </summary>
public interface IEBimSerializer
{
    /// <summary>
    /// Серилизовать сеть.
    /// </summary>
    /// <param name="netData"> Параметры сети. </param>
    /// <returns> Сериализованное представление объекта в формат EBim. </returns>
    string SerializeNet(NetData netData);
}

namespace Prisarix.Electrica;

/// <summary>
/// Сервис генерации имени Электроприемника
/// </summary>
public interface IConsumerNameGenerator
{
    /// <summary>
    /// Возвращает имя Электроприемника полученное на основе <paramref name="elConsumer"/> и <paramref name="fider"/> 
    /// </summary>
    /// <param name="elConsumer">Электроприемник</param>
    /// <param name="fider">Аппарат связи</param>
    /// <returns>Технологическое имя Электроприемника</returns>
    string GetConsumerName(ElConsumer elConsumer, ElFider fider);
}

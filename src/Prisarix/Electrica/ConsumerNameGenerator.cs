using Prisarix.Utils;

namespace Prisarix.Electrica;

/// <summary>
/// Технологическое имя электроприемника для однолинейной схемы щита: наименование самого
/// приемника (у нагрузки – имя ее технологического оборудования, у розетки – имена подключенных
/// к ней приемников), а без него – описание группы фидера, от которого приемник питается.
/// </summary>
[Component]
public sealed class ConsumerNameGenerator : IConsumerNameGenerator
{
    public string GetConsumerName(ElConsumer elConsumer, ElFider fider)
    {
        var name = elConsumer.ConsumerName;
        return string.IsNullOrEmpty(name) ? fider.UserDescription : name;
    }
}

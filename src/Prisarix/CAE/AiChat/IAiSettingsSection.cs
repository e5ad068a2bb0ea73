using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

namespace Prisarix.CAE.AiChat;

/// Раздел настроек чата, который сам применяет свои изменения
public interface IAiSettingsSection
{
    /// Описание раздела с учётом того, что уже настроено
    SettingsSection Describe();

    /// Текст ошибки, по которой не было сохранено, либо null
    Task<string?> ApplyAsync(ProductSetting setting);

    /// Происходит при изменении описания раздела
    event System.EventHandler Changed;
}

using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

namespace Prisarix.CAE.AiChat;

/// <summary>
/// Группа настроек чата, которая сама применяет свои изменения
/// </summary>
public interface IAiSettingsGroup
{
    /// Описание группы с учётом того, что уже настроено
    SettingsGroup Describe();

    /// Принадлежит ли идентификатор этой группе
    bool Owns(string settingId);

    /// Текст ошибки, по которой не было сохранено, либо null
    Task<string?> ApplyAsync(ProductSetting setting);

    /// Происходит при изменении описания группы
    event System.EventHandler Changed;
}

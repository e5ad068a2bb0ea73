using System;
using System.Threading.Tasks;
using Prisarix.AgentChat.Products;

namespace Prisarix.ASU.AiChat;

/// <summary>
/// Страница в диалоге настроек: блок полей и их применение.
/// </summary>
public interface IAiSettingsSection
{
    /// <summary>
    /// Описание страницы и её полей.
    /// </summary>
    SettingsSection Describe();

    /// <summary>
    /// Применяет настройку и возвращает строку с результатом.
    /// </summary>
    Task<string> ApplyAsync(ProductSetting setting);

    /// <summary>
    /// Сообщает, что страница изменилась.
    /// </summary>
    event EventHandler Changed;
}

namespace Prisarix.AgentChat.Products;

using System;
using System.Threading;
using System.Threading.Tasks;

/// <summary>
/// Implemented by a product that has settings of its own, shown on a page of the chat's settings window.
/// </summary>
public interface IProductSettings
{
    /// <summary>
    /// Occurs when the product's settings have changed, so the page describes them again.
    /// </summary>
    event EventHandler? SettingsChanged;

    /// <summary>
    /// Describes the product's settings with their current values.
    /// </summary>
    /// <returns>The settings, in groups.</returns>
    SettingsSection DescribeSettings();

    /// <summary>
    /// Applies a setting with the value the user chose.
    /// </summary>
    /// <param name="setting">The setting with its new value.</param>
    /// <param name="cancellationToken">Cancels the change.</param>
    /// <returns><c>null</c> when the setting was applied; else the message that tells why not.</returns>
    Task<string?> ApplySettingAsync(ProductSetting setting, CancellationToken cancellationToken);
}

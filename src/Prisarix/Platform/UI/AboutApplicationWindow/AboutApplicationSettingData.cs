using System;
using System.IO;
using System.Xml;

namespace Prisarix.Platform.UI.AboutApplicationWindow;

/// <summary>
///     Настройки диалогового окна "О системе"
/// </summary>
public sealed class AboutApplicationSettingData
{
    /// <summary>
    ///     Инициализирует новый экземпляр класса <see cref="AboutApplicationSettingData" />.
    /// </summary>
    /// <param name="settingDataPath">Ссылка на ресурс с настройками диалогового окна "О системе"</param>
    public AboutApplicationSettingData(string settingDataPath)
    {
        try
        {
            // A missing file or any load or parse error leaves the remaining properties as empty
            // strings, never null. Values read before an error are kept.
            if (!File.Exists(settingDataPath)) return;

            var doc = new XmlDocument();
            doc.Load(settingDataPath);
            // Lookups are relative to the root element, whatever its name: for
            // <Settings><Web>…</Web></Settings>, Url gets the Web text. Only the first match is
            // used, and an absent element keeps its empty default.
            var node = doc.DocumentElement.SelectSingleNode("Support");

            if (node != null)
                SupportUrl = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode("Web");

            if (node != null)
                Url = node.InnerText;

            node = doc.DocumentElement.SelectSingleNode("Company");

            if (node != null)
                Company = node.InnerText;
            
            node = doc.DocumentElement.SelectSingleNode("Version");

            if (node != null)
                MajorVersion = node.InnerText;
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    ///     Ссылка на WEB-сайт
    /// </summary>
    public string Url { get; } = string.Empty;

    /// <summary>
    ///     Ссылка на техническую поддержку
    /// </summary>
    public string SupportUrl { get; } = string.Empty;
    
    /// <summary>
    ///     Название компанни
    /// </summary>
    public string Company { get; } = string.Empty;
    
    /// <summary>
    ///     Мажорная версия
    /// </summary>
    public string MajorVersion { get; } = string.Empty;
}

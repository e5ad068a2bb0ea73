namespace Prisarix.Acad;

/// <summary>
/// A text setting of the project: which text style and height a kind of text (its purpose) uses.
/// </summary>
public sealed class TextStyleSettingsRecord
{
    /// <summary>
    /// Key of the setting.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// What the texts with this setting are for.
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Name of the text style.
    /// </summary>
    public string StyleName { get; set; }

    /// <summary>
    /// Text height.
    /// </summary>
    public double Size { get; set; }
}

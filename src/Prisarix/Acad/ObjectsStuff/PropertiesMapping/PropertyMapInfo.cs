/*
 * The text and category a mapped property is shown with. Both default to an empty string.
 */
using System;
using Prisarix.Studio.Attributes;

namespace Prisarix.Acad.ObjectsStuff.PropertiesMapping;

[Serializable]
public sealed class PropertyMapInfo
{
    [Serialize]
    public string Text { get; set; } = string.Empty;

    [Serialize]
    public string Category { get; set; } = string.Empty;
}

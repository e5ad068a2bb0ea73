using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>Свойства строки «Не расставлено»</summary>
public sealed class UnplacedProperties
{
    /// <summary>Создает свойства</summary>
    /// <param name="count">Сколько элементов без помещения</param>
    public UnplacedProperties(int count) => Count = count;

    /// <summary>Без помещения</summary>
    [Property(Text = AsuProjectEditorLocalizationDictionary.НеРасставлено, ReadOnly = true)]
    public int Count { get; }
}

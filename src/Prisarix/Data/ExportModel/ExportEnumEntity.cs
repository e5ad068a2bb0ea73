/*
 * Leaf node of the export tree for one enum member, keeping its name, display text and numeric
 * value as serialized properties.
 */
#region Using

using System;
using System.Collections.Generic;
using Prisarix.Data.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.Data.ExportModel;

[ItemSerializable(Name = nameof(ExportEnumEntity))]
internal class ExportEnumEntity : Item
{
    #region Свойства
        
    public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.GetMethod_24 };

    /// <summary>
    ///     Название
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Name)]
    [ItemPropertySerializable]
    public override string Name
    {
        // Overrides Name only to attach display and serialization attributes. The value is still
        // stored by the base item.
        get => base.Name;
        set => base.Name = value;
    }

    /// <summary>
    ///     Реальный текст
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Text)]
    [ItemPropertySerializable]
    public string RealText { get; set; }


    /// <summary>
    /// Numeric value of the member, filled from the enum value during export.
    /// </summary>
    [Property(Text = DataBaseLocalizationDictionary.ЦифровоеЗначение)]
    [ItemPropertySerializable]
    public int EnumId { get; set; }

    #endregion
}

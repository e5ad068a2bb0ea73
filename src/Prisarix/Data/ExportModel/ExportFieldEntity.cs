/*
 * Node of the export tree for one table field, holding its name, display text, category,
 * description and type. Reference fields also hold the referenced table, and enum fields carry
 * their members as child nodes. The overrides of Name, Category and Description keep base storage
 * and only add display and serialization attributes.
 */
#region Using

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using static Prisarix.Data.DataModel.ExportModel.PropertyVisible.PropertyVisible;
using Prisarix.Data.Localization;
using Prisarix.Kit.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.Data.ExportModel;

/// <summary>
///     Structure of the table field
/// </summary>
[ItemSerializable(Name = nameof(ExportFieldEntity))]
public sealed class ExportFieldEntity : ItemComposite, IExportFieldEntity
{
    #region Свойства

    /// <summary>
    ///     Название
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Name)]
    [ItemPropertySerializable]
    public override string Name
    {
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
    /// Overridden only to mark the category for display and serialization.
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Category)]
    [ItemPropertySerializable]
    public override string Category
    {
        get => base.Category;
        set => base.Category = value;
    }

    [Property(Text = PlatformLocalizationDictionary.Описание)]
    [ItemPropertySerializable]
    public override string Description
    {
        get => base.Description;
        set => base.Description = value;
    }

    /// <summary>
    ///     Field Type
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Field_Type)]
    [ItemPropertySerializable]
    public string FType { get; set; }

    /// <summary>
    /// Hidden flag set during export for parent fields. It chooses the icon and is saved with the
    /// node.
    /// </summary>
    [Property(Visible = false, Name = nameof(IsReference))]
    [ItemPropertySerializable]
    public bool IsReference { get; set; }

    /// <summary>
    /// Hidden flag set during export for enum fields, whose children then list the members.
    /// </summary>
    [Property(Visible = false, Name = nameof(IsEnum))]
    [ItemPropertySerializable]
    public bool IsEnum { get; set; }

    /// <summary>
    ///     Таблица
    /// </summary>
    [Property(Text = DataBaseLocalizationDictionary.НаименованиеТаблицы)]
    [DynamicPropertyFilter(typeof(ExportFieldEntityIsReference))]
    [ItemPropertySerializable]
    [UsedImplicitly]
    public string TableText { get; set; }

    /// <summary>
    ///     Синоним
    /// </summary>
    [Property(Text = KitLocalizationDictionary.Синоним)]
    [DynamicPropertyFilter(typeof(ExportFieldEntityIsReference))]
    [ItemPropertySerializable]
    [UsedImplicitly]
    public string TableName { get; set; }

    /// <summary>
    /// The icon check tests IsReference first, so a field flagged both ways shows the foreign-key
    /// icon. Enum fields get the key icon, and all others the plain column icon.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { IsReference ? Platform.Images.ColumnForeignKey_16 : IsEnum ? Platform.Images.ColumnKey_16 : Platform.Images.Column_16 };
    #endregion
}

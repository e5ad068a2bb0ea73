/*
 * Node of the export tree for one data type, holding its name and display text as serialized
 * properties and its field nodes as children.
 */
#region Using

using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

#endregion

namespace Prisarix.Data.ExportModel;

/// <summary>
///     Structure of the table
/// </summary>
[ItemSerializable(Name = nameof(ExportTableEntity))]
public class ExportTableEntity : ItemComposite
{
    #region Свойства

    /// <summary>
    ///     Название
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Name)]
    [ItemPropertySerializable]
    public override string Name
    {
        // The Name override adds attributes while storage stays in the base item.
        get => base.Name;
        set => base.Name = value;
    }

    /// <summary>
    ///     Реальный текст
    /// </summary>
    [Property(Text = PlatformLocalizationDictionary.Text)]
    [ItemPropertySerializable]
    public string RealText { get; set; }

    #endregion

    /// <summary>
    /// Each read builds a new list holding the index-list icon.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum> { Platform.Images.IndecesList_16 };
}

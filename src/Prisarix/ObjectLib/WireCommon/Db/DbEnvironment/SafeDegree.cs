/*
 * Holds one equipment protection-degree record: a degree string, a free-text description and a
 * covered/not-covered flag used to filter symbols, with DbId as its database key. The attributes
 * register it as an SCS data type and set how each field is shown and stored. ToString returns the
 * degree, so lists and editors show the raw string. SafeDegreeIkTypeValueListConverter supplies IK
 * choices: GetValues merges SafeDegreeIk enum titles with the values the base class returns for
 * the current field, while GetStandardValues lists the enum titles only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Prisarix.Data;
using Prisarix.Data.SpecExtraEquipmentEditor;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;

/// <summary>
///     Степень защищенности оборудования
/// </summary>
[Serializable]
[DataTypeAttribute(
    Name = "SafeDegree",
    Text = WireCommonLocalizationDictionary.SafeDegree,
    Category = WireCommonLocalizationDictionary.ПараметрыИсполнения,
    Application = new[] { ApplicationTypeEnum.SCS })]
public sealed class SafeDegree : INotSpecExtraEquipment, IDbIdProvider
{
    // Starts empty rather than null, so Degree and ToString return a string for a record whose
    // degree was never set.
    private string _degree = string.Empty;

    /// <summary>
    ///     Степень защищенности
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(Text = WireCommonLocalizationDictionary.SafeDegree, Name = "Degree", Main = true)]
    [Property(
        Text = WireCommonLocalizationDictionary.SafeDegree,
        Category = PlatformLocalizationDictionary.ИсполнениеИЗащита,
        ReadOnly = true)]
    public string Degree
    {
        get => _degree;

        set => _degree = value;
    }

    private string _dbDescription = string.Empty;

    /// <summary>
    ///     Описание
    /// </summary>
    [PropertyOrder(101)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.Описание,
        Name = "Description",
        EditorType = typeof(MultilineEditor),
        MaxLength = 4096)]
    public string DbDescription
    {
        get => _dbDescription;

        set => _dbDescription = value;
    }

    // Defaults to NOT_COVERED, the first enum member, which matches the DefaultValue in the
    // attribute.
    private ElCoveredEnum _covered;

    /// <summary>
    ///     Флаг. Защищенный/не защищенный для УГО. Диапазон IP20-23 или IP44-55 для фильтра УГО.
    /// </summary>
    [PropertyOrder(102)]
    [DataFieldPrimitive(
        Text = WireCommonLocalizationDictionary.Защ_IPДляУГО,
        DefaultValue = ElCoveredEnum.NOT_COVERED,
        Description = WireCommonLocalizationDictionary.Флаг_Защищенный_НеЗащищенный_ДляУГО__ДиапазонIP20_23ИлиIP44_55ДляФильтраУГО_,
        AllowFilter = true)]
    [Property(
        Text = WireCommonLocalizationDictionary.Защ_IPДляУГО,
        Category = PlatformLocalizationDictionary.ИсполнениеИЗащита,
        ReadOnly = true,
        Description = WireCommonLocalizationDictionary.Флаг_Защищенный_НеЗащищенный_ДляУГО__ДиапазонIP20_23ИлиIP44_55ДляФильтраУГО_)]
    public ElCoveredEnum Covered
    {
        get => _covered;

        set => _covered = value;
    }

    /// <inheritdoc />
    public override string ToString()
    {
        // Returns the raw degree string, which is empty for a new record.
        return Degree;
    }

    /// <inheritdoc />
    public int DbId { get; set; }
}

/// <summary>
///     Представляет список типов из БД по степени защищенности IK
/// </summary>
public sealed class SafeDegreeIkTypeValueListConverter : DbCurrentFieldValueListConverter<string>
{
    /// <inheritdoc />
    protected override List<string> GetValues(object obj)
    {
        // The HashSet uses the default case-sensitive string comparer, so a title that also
        // appears among the stored values appears once, and "IK08" and "ik08" stay as separate
        // entries.
        HashSet<string> both = new HashSet<string>(Reflection.EnumManager.GetEnumManager(typeof(SafeDegreeIk)).Values.Select(v => v.Title));
        both.AddRange(base.GetValues(obj));
        // Blank and whitespace-only entries are dropped only after merging, so an empty stored
        // value never reaches the list.
        List<string> lst = both.Where(v => !string.IsNullOrWhiteSpace(v)).ToList();
        // Sorts the list in place before it is returned.
        CollectionUtills.InsertionSort(lst);
        return lst;
    }

    /// <inheritdoc />
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        // Only enum titles are used here, with no stored values and no blank filtering, so this
        // list can be shorter than the one from GetValues.
        List<string> values = Reflection.EnumManager.GetEnumManager(typeof(SafeDegreeIk)).Values.Select(v => v.Title).ToList();
        CollectionUtills.InsertionSort(values);
        StandardValuesCollection collection = new StandardValuesCollection(values);
        return collection;
    }
}

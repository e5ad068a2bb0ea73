/*
 * Describes the pairs of an enum-mapping strategy to the property grid. The strategy fills
 * ItemPropertes with one row per pair, and Editor and TypeConverter ignore assignments.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Reflection;

namespace Prisarix.Data.ExcelImpoter.ImportStrategies;

internal class EnumImportSettingsItemType<T> : ItemType
{
  public EnumImportSettingsItemType()
  {
    Name = "EnumImportSettingsItemType";
  }

  public override List<IItemProperty> ItemPropertes { get; } = new();

  public override object Editor
  {
    get => null;
    set
    {
    }
  }

  public override System.Type Type => typeof(EnumImportStrategy<T>.ExcelEnumPair);


  public override TypeConverter TypeConverter
  {
    // A new ExpandableObjectConverter is created on each read.
    get => new ExpandableObjectConverter();
    set
    {
    }
  }
}

/*
 * A named, process-wide registry of document schemas. Each schema is built by scanning assemblies
 * for types marked with one of its table attributes. Create a schema, fill Assemblies,
 * TableAttributes and FieldAttributes, then call BuildSchema before looking tables up by name or
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Kit.Doc_Core;

namespace Prisarix.Studio.DocCore
{
  public sealed class DocSchema
  {
    public System.Type DocumentItemType { get; set; }
    public List<System.Reflection.Assembly> Assemblies { get; } = [];
    public List<System.Type> FieldAttributes { get; }= [];
    public List<System.Type> TableAttributes { get; }= [];
    public List<DocSchemaTable> SchemaTables { get; } = [];
    private DocSchema(string name)
    {
      Name = name;
    }

    /// <summary>
    /// For each type, only the first listed table attribute type found on it is used, and only its
    /// first instance. Each call appends to SchemaTables.
    /// </summary>
    public void BuildSchema()
    {
      // Таблицы
      foreach (var assembly in Assemblies) {
        foreach (var type in assembly.GetTypes()) {
          foreach (var tableAttType in TableAttributes) {
            var tableAttributes = (Attribute[]) type.GetCustomAttributes(tableAttType, false);
            if (tableAttributes.Length > 0) {
              BuildSchemaTable(type, tableAttributes[0]);
              break;
            }
          }
        }
      }
    }
    private void BuildSchemaTable(Type type, Attribute attribute)
    {
      // The attribute must derive from DocSchemaTableAttribute. A missing PatternTableItemType
      // defaults to PatternTableItem, and any other type must derive from it.
      var tableAttribute = attribute as DocSchemaTableAttribute;
      if (tableAttribute == null)
        throw new Exception("Wrong SchemaTableAttribute");
      if (tableAttribute.PatternTableItemType == null)
        tableAttribute.PatternTableItemType = typeof(PatternTableItem);
      else if (!typeof(PatternTableItem).IsAssignableFrom(tableAttribute.PatternTableItemType)) {
        throw new Exception("Wrong patternTableType");
      }
      var table = new DocSchemaTable() {TableAttribute = tableAttribute, TableType = type};
      table.Build(FieldAttributes);
      SchemaTables.Add(table);
    }
    public string Name { get; }
    #region static
    private static readonly List<DocSchema> _docSchems = new();
    /// <summary>
    /// Names are unique: creating a second schema with an existing name throws.
    /// </summary>
    public static DocSchema Create(string name)
    {
      var item = GetSchema(name);
      if (item != null)
        throw new Exception("Schema already exists");
      item = new DocSchema(name);
      _docSchems.Add(item);
      return item;
    }
    public static IReadOnlyCollection<DocSchema> GetAllSchemes()
    {
      // Returns the live registry list, typed as read-only.
      return _docSchems;
    }
    public static DocSchema GetSchema(string name)
    {
      return _docSchems.FirstOrDefault(docSchema => docSchema.Name == name);
    }
    public DocSchemaTable GetTable(string name)
    {
      return SchemaTables.FirstOrDefault(table => table.Name == name);
    }
    #endregion

    public IChildProvider ChildProvider { get; set; }

    public DocSchemaTable GetTable(System.Type type)
    {
      return SchemaTables.FirstOrDefault(table => table.TableType == type);
    }
  }
}

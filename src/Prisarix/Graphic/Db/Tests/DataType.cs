/*
 * Provides an IDataType whose state lives only in auto-properties and events, in the Tests
 * namespace. Settable members such as Name, Type, DataFields and Application keep whatever a
 * caller assigns. Get-only members have no initializer, so they keep their default value for the
 * object's whole life. None of the declared events is raised anywhere in the class. Each method
 * throws NotImplementedException, so code run against this type may only read or write properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Data;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db.Tests
{
    public class DataType : IDataType
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Category { get; set; }
        public event EventHandler CategoryChanged;

        public string Name { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Images has no setter and no initializer, so it is always null; a caller that enumerates
        /// it without a null check will throw.
        /// </summary>
        public IEnumerable<Enum> Images { get; }
        public CwColor TextColor { get; set; }
        public string Tab { get; set; }
        public ApplicationTypeEnum[] Application { get; set; }
        public ApplicationTypeEnum[] ExceptApplication { get; set; }
        public bool IsVisible { get; set; }
        /// <summary>
        /// Version is get-only and never assigned, so it is always 0.
        /// </summary>
        public int Version { get; }

        public IItemComposite Parent { get; set; }
        /// <summary>
        /// Copy and Copy(bool) throw, so tree code that duplicates items cannot be run against this
        /// type.
        /// </summary>
        public IItem Copy()
        {
            throw new NotImplementedException();
        }

        public void OnFree()
        {
            throw new NotImplementedException();
        }

        public List<T> GetChildren<T>() where T : class
        {
            throw new NotImplementedException();
        }

        public List<T> GetChildrenRecursively<T>() where T : class, IItem
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// IsCheckable and IsCategoryCheckable are always false. IsChecked starts as null, which
        /// means indeterminate for a bool?, until a caller sets it.
        /// </summary>
        public bool IsCheckable { get; }
        public bool IsCategoryCheckable { get; }
        public bool? IsChecked { get; set; }
        public event EventHandler CheckedChanged;
        public IItemComposite MainParent { get; }
        public List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            throw new NotImplementedException();
        }

        public string FullPathText { get; }
        public bool IsApplicationVisible { get; }
        public CadPlatform CadPlatform { get; set; }
        public IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly, List<IItem> selectedObjects)
        {
            throw new NotImplementedException();
        }

        public event EventHandler ItemChanged;
        /// <summary>
        /// Children is always null rather than an empty collection, so code that walks a tree must
        /// check for null before it descends into this item.
        /// </summary>
        public IItemCollection<IItem> Children { get; }
        public bool IsCategorized { get; set; }
        public event EventHandler IsCategorizedChanged;
        public bool IsSorted { get; set; }
        public IItemComposite Copy(bool copyChildren)
        {
            throw new NotImplementedException();
        }

        public object CreateInstance()
        {
            throw new NotImplementedException();
        }

        public object Editor { get; set; }
        /// <summary>
        /// IsTypeAssignableFrom throws even when Type is set; a lookup such as
        /// DataTypedSourceCollection's type indexer reads Type directly instead, so setting Type is
        /// enough for that path.
        /// </summary>
        public bool IsTypeAssignableFrom(Type type)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// ItemPropertes is get-only and unassigned, so it is always null.
        /// </summary>
        public List<IItemProperty> ItemPropertes { get; }
        public Type Type { get; set; }
        public System.ComponentModel.TypeConverter TypeConverter { get; set; }
        public Comparison<string> CategoryComparison { get; }
        public IDataAssembly DataAssembly { get; }
        /// <summary>
        /// DataFields is the only field collection a caller can assign. The typed collections on
        /// the next lines (primitive, children, parent, list, file reference) are get-only and
        /// always null.
        /// </summary>
        public IDataFieldCollection DataFields { get; set; }
        public IItemCollection<IDataFieldPrimitive> DataFieldsPrimitive { get; }
        public IItemCollection<IDataFieldChildren> DataFieldsChildren { get; }
        public IItemCollection<IDataFieldParent> DataFieldsParent { get; }
        public IItemCollection<IDataFieldList> DataFieldsList { get; }
        public IItemCollection<IDataFieldFileReference> DataFieldsFileReference { get; }
        public string OldName { get; }
        public bool IsMergeCategory { get; set; }
        public List<IRow> GetExcelHeader()
        {
            throw new NotImplementedException();
        }

        public Type MenuProvider { get; set; }
        public bool IsObsolete { get; set; }
        public Type Initializator { get; set; }
        /// <summary>
        /// PreFilter is always null, so anything that applies a pre-filter must check for null
        /// first.
        /// </summary>
        public IDataTypePreFilter PreFilter { get; }
    }
}

/*
 * Holds the data model item, whose children form a DataAssemblyCollection, and two registries:
 * old-field-name converters keyed by attribute type, and database converters keyed by data type.
 * An attribute type must first be registered through AddOldFieldAttributeConverterDelegate; only
 * then does AddOldFieldConverter attach fields to it, and fields for unregistered types are
 * dropped. CreateDataSource finds the child assembly matching a reflection assembly and asks it
 * for a source.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using Prisarix.Data;
using Prisarix.Data.DataModel.ExportModel;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Forms;
using Guard;
using Prisarix.Platform;
using Prisarix.Utils;

namespace Prisarix.Data.DataModel
{
    internal sealed class DataModel : PersistentItem, IDataModel
    {
        /// <summary>
        /// One OldFieldConverter per attribute type; each gathers the fields whose old names it
        /// handles.
        /// </summary>
        private readonly Dictionary<Type, OldFieldConverter> _oldFieldConvertersDelegates = new Dictionary<Type, OldFieldConverter>();

        private Dictionary<IDataType, List<IDbConverter>> Converters { get; } = new Dictionary<IDataType, List<IDbConverter>>();

        public DataModel()
        {
            IsCategorized = true;
        }

        public override IEnumerable<Enum> Images { get { return new List<Enum> { Prisarix.Platform.Images.Model }; } }

        protected override IItemCollection<IItem> CreateItemCollection()
        {
            return new DataAssemblyCollection(this);
        }

        private DataAssemblyCollection DataAssemblies
        {
            // Children is cast to the collection built by CreateItemCollection; any other type
            // raises NullReferenceException here.
            get { return Children as DataAssemblyCollection ?? throw new NullReferenceException(); }
        }

        public void AddOldFieldAttributeConverterDelegate(Type attributeType, OldFieldConverterDelegate oldFieldConverter)
        {
            // A repeated registration for the same attribute type is ignored, so the first
            // delegate stays and its gathered Attributes are kept.
            if (!_oldFieldConvertersDelegates.ContainsKey(attributeType))
            {
                _oldFieldConvertersDelegates.Add(attributeType, new OldFieldConverter(oldFieldConverter, attributeType));
            }
        }

        internal Dictionary<IDataField, DataOldFieldNameAttributeBase> GetOldFieldConverters(Type attributeType)
        {
            // The attribute type must be registered: otherwise converter stays null and reading
            // Attributes throws NullReferenceException.
            _oldFieldConvertersDelegates.TryGetValue(attributeType, out OldFieldConverter converter);
            return converter.Attributes;
        }

        internal Dictionary<Type, OldFieldConverter> GetOldFieldConverters()
        {
            // Returns the live dictionary, so changes made by callers affect this model.
            return _oldFieldConvertersDelegates;
        }

        public void AddConverters(IDataType dataType, List<IDbConverter> converters)
        {
            // Dictionary.Add throws ArgumentException if the same data type is added twice.
            Converters.Add(dataType, converters);
        }

        public List<IDbConverter> GetConverters(string name)
        {
            // Linear search by the data type's item Name; the first match wins, and an unknown
            // name gives a new empty list rather than null.
            foreach (var item in Converters)
            {
                if (((IItem)item.Key).Name == name)
                {
                    return item.Value;
                }
            }
            return new List<IDbConverter>();
        }

        /// <summary>
        /// Uses as, so this gives null instead of throwing when Children has another type.
        /// </summary>
        IDataAssemblyCollection IDataModel.DataAssemblies { get { return Children as IDataAssemblyCollection; } }

        public IDataBase CreateDataBase()
        {
            return new DataBase(this);
        }

        public IDataSource CreateDataSource(System.Reflection.Assembly assembly)
        {
            foreach (IDataAssembly item in DataAssemblies)
            {
                // Compares the stored AssemblyName with Assembly.FullName exactly; with no match
                // the method returns null.
                if (item.AssemblyName == assembly.FullName)
                {
                    return item.CreateSource();
                }
            }
            return null;
        }



        #region OldFieldConverters

        /// <summary>
        /// Pairs a conversion delegate with the data fields whose values still sit under an old
        /// name.
        /// </summary>
        internal sealed class OldFieldConverter
        {
            public OldFieldConverter(OldFieldConverterDelegate oldFieldConverter, Type dbType)
            {
                OldFieldConverterDelegate = oldFieldConverter;
                DbType = dbType;
                Attributes = new Dictionary<IDataField, DataOldFieldNameAttributeBase>();
            }

            public Type DbType { get; set; }

            private OldFieldConverterDelegate OldFieldConverterDelegate { get; }

            public Dictionary<IDataField, DataOldFieldNameAttributeBase> Attributes { get; }

            /// <summary>
            /// True as soon as dataSource reports ContainsSqlColumn for any field's old name
            /// together with the name of that field's data type; with no fields it stays false.
            /// </summary>
            public bool NeedConvert(DataSource dataSource)
            {
                var result = false;
                foreach (var pair in Attributes)
                {
                    var dataField = pair.Key;
                    var actualAttribute = pair.Value;
                    if (dataSource.ContainsSqlColumn(actualAttribute.OldName, ((IItem)dataField.DataType).Name))
                    {
                        result = true;
                        break;
                    }
                }
                return result;
            }

            public void RunConverter(DataSource dataSource, Dictionary<IDataField, DataOldFieldNameAttributeBase> currentConverters, IProgressState state)
            {
                // Does nothing when no delegate was given; the fields to convert come from the
                // caller, not from Attributes.
                OldFieldConverterDelegate?.Invoke(dataSource, currentConverters, state);
            }
        }

        internal void AddOldFieldConverter(Type attributeType, IDataField dataField, DataOldFieldNameAttributeBase oldFieldName)
        {
            // With no converter registered for attributeType, the field is not recorded at all.
            if (_oldFieldConvertersDelegates.TryGetValue(attributeType, out OldFieldConverter converters))
            {
                Guard.ThrowIf.Variable.IsNull(converters, nameof(converters));
                // TryAdd keeps the first old-name attribute for a field; later ones for the same
                // field are ignored.
                converters.Attributes.TryAdd(dataField, oldFieldName);
            }
        }

        /// <summary>
        /// Overridden to attach the localized Name property attribute; get and set go straight to
        /// the base.
        /// </summary>
        [Reflection.Property(Text = PlatformLocalizationDictionary.Name)]
        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        #endregion
    }
}

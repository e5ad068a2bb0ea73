/*
 * Chooses the serializer for one property of a persisted type. Create first matches the property's
 * exact CLR type against a fixed set of primitives, identifiers and lists. Only then does it fall
 * back on the attribute's DF_Type for object data and references. CreateForChild chooses between
 * list and single child serializers, and the factory hands each new serializer just the shared
 * services it needs.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Utils;

namespace Prisarix.Acad.Emit {
    [Component]
    internal sealed class PropertySerializerFactory : IPropertySerializerFactory {
        /// <summary>
        /// _woFactory reaches object, reference and child serializers; the other four are passed
        /// only to child serializers.
        /// </summary>
        private readonly IWoFactory _woFactory;
        private readonly IUgoDataBankComponent _ugoDataBankComponent;
        private readonly Prisarix.Acad.Net.INetObjectInstanceFactory _instanceFactory;
        private readonly IWoDataSettings _dataSettings;
        private readonly Prisarix.Platform.DbSyncronization.IDbSyncStrategyManager _strategyManager;

        /// <summary>
        /// dataSettings, woFactory, ugoDataBankComponent and strategyManager are checked for null;
        /// instanceFactory is stored as given and only passed on to child serializers.
        /// </summary>
        public PropertySerializerFactory(IWoFactory woFactory, IUgoDataBankComponent ugoDataBankComponent, Prisarix.Acad.Net.INetObjectInstanceFactory instanceFactory, IWoDataSettings dataSettings, Prisarix.Platform.DbSyncronization.IDbSyncStrategyManager strategyManager) {
            Guard.ThrowIf.Argument.IsNull(dataSettings, nameof(dataSettings));
            Guard.ThrowIf.Argument.IsNull(woFactory, nameof(woFactory));
            Guard.ThrowIf.Argument.IsNull(ugoDataBankComponent, nameof(ugoDataBankComponent));
            Guard.ThrowIf.Argument.IsNull(strategyManager, nameof(strategyManager));

            _woFactory = woFactory;
            _ugoDataBankComponent = ugoDataBankComponent;
            _instanceFactory = instanceFactory;
            _dataSettings = dataSettings;
            _strategyManager = strategyManager;
        }

        /// <summary>
        /// Types are compared for equality, so an interface-typed or derived list such as
        /// IList&lt;int&gt; or ObservableCollection&lt;int&gt; matches no List branch and falls
        /// through to attr.
        /// </summary>
        public IPropertySerializer Create(Type sourceType, PropertyInfo propInfo, UgoPropertyAttribute attr) {
            Type type = propInfo.PropertyType;

            // Enums are tested first, so every enum property gets the enum serializer whatever its
            // underlying type.
            if (type.IsEnum) {
                return new PropertySerializers.EnumPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(string)) {
                return new PropertySerializers.StringPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(bool)) {
                return new PropertySerializers.BoolPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(int)) {
                return new PropertySerializers.IntPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(long)) {
                return new PropertySerializers.LongPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(double)) {
                return new PropertySerializers.DoublePropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(GlobalId)) {
                return new PropertySerializers.GlobalIdPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(ObjectId)) {
                return new PropertySerializers.ObjectIdPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(ReferenceId)) {
                return new PropertySerializers.ReferenceIdPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(List<int>)) {
                return new PropertySerializers.IntArrayPropertySerializer(sourceType, propInfo);
            } 
            if (type == typeof(List<double>)) {
                return new PropertySerializers.DoubleArrayPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(List<string>)) {
                return new PropertySerializers.StringArrayPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(List<GlobalId>)) {
                return new PropertySerializers.GlobalIdArrayPropertySerializer(sourceType, propInfo);
            }
            if (type == typeof(List<bool>)) {
                return new PropertySerializers.BoolArrayPropertySerializer(sourceType, propInfo);
            }
            // Reached only for types with no match above, and attr is dereferenced here, so it
            // must be supplied for such properties; e.g. a property of type AcadData marked
            // DF_Type.AcadData gets AcadDataPropertySerializer.
            switch (attr.Type) {
                case DF_Type.AcadData: return new PropertySerializers.AcadDataPropertySerializer(sourceType, propInfo, _woFactory);
                case DF_Type.AcadDataArray: return new PropertySerializers.AcadDataArrayPropertySerializer(sourceType, propInfo, _woFactory);
                case DF_Type.AcadObjectRef: return new AcadObjectRefPropertySerializer(sourceType, propInfo, _woFactory);
                case DF_Type.AcadObjectRefArray: return new PropertySerializers.AcadObjectRefArrayPropertySerializer(sourceType, propInfo, _woFactory);
                // Any other DF_Type value ends in an exception, so every persisted property needs
                // either a matched type or one of these four kinds.
                default: throw new Exception("Cannot create Accessor");
            }
        }

        /// <summary>
        /// A null attribute, or any kind other than Composite, gives a single child serializer;
        /// Composite gives a list serializer that keeps one nested record per item.
        /// </summary>
        public IPropertySerializer CreateForChild(Type sourceType, PropertyInfo propInfo, UgoPropertyAttribute childAttr, UgoTypeInfo typeInfo) {
            if (childAttr != null && childAttr.PrpType == PropertyType.Composite) {
                return new PropertySerializers.ChildListPropertySerializer(sourceType, propInfo, typeInfo, _ugoDataBankComponent,
                    _woFactory, _instanceFactory, _dataSettings, _strategyManager);
            }
            else {
                return new PropertySerializers.ChildPropertySerializer(sourceType, propInfo, typeInfo, _woFactory, _ugoDataBankComponent,
                    _instanceFactory, _dataSettings, _strategyManager);
            }
        }
    }
}

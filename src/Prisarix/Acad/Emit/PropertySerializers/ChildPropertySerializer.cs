/*
 * Serializes a property that holds a nested object as a child DsData entry named after the
 * property. A NetObjectSerializer handles the nested object's own contents. Loading fills an
 * existing child instance in place, or creates one and assigns it through the setter. Saving
 * writes the child entry, or removes it when the property is null.
 */
using System;
using System.Reflection;

using Prisarix.Cad.DataContainers;
using Prisarix.Acad.Net;

using Prisarix.Utils;
using Prisarix.Platform.DbSyncronization;

namespace Prisarix.Acad.Emit.PropertySerializers
{
    sealed class ChildPropertySerializer : PrimitivePropertySerializerBase<object>
    {
        private PropertyInfo PropertyInfo
        {
            get;
        }

        private UgoTypeInfo TypeInfo
        {
            get;
        }

        private NetObjectSerializer ObjectSerializer
        {
            get;
        }

        /// <summary>
        /// Each serializer builds its own NetObjectSerializer from the factories and settings
        /// passed in.
        /// </summary>
        public ChildPropertySerializer(Type objectType, PropertyInfo propertyInfo, UgoTypeInfo typeInfo, IWoFactory woFactory, IUgoDataBankComponent ugoDataBankComponent, INetObjectInstanceFactory netObjectInstanceFactory, IWoDataSettings woDataSettings, IDbSyncStrategyManager strategyManager): base(objectType, propertyInfo)
        {
            PropertyInfo = propertyInfo;

            TypeInfo = typeInfo;

            ObjectSerializer = new NetObjectSerializer(ugoDataBankComponent, woFactory, netObjectInstanceFactory, woDataSettings, strategyManager);
        }

        public override void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
        {
            var dsDataOwner = propertySerializeData.DsData;

            // Only the first child entry with the property's name is read. Without one, the
            // property keeps its current value.
            var childDsData = dsDataOwner.DataCollection.GetDsDataFirst(PropertyInfo.Name);
            if (childDsData == null)
                return;

            var value = Getter(propertySerializeData.Obj);
            // An existing instance is loaded in place, so references to it stay valid and no
            // setter call is made.
            if (value != null)
            {
                ObjectSerializer.LoadObject(value, propertySerializeData.PaperId, childDsData, net);
            }
            else
            {
                // When there is no instance, a new object is loaded with AcadDataMock as the type
                // argument and then assigned through the setter.
                var childObj = ObjectSerializer.LoadObject(propertySerializeData.PaperId, childDsData, typeof(AcadDataMock), net);

                Setter(propertySerializeData.Obj, childObj);
            }
        }

        public override void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
        {
            var value = Getter(propertySerializeData.Obj);

            if (value != null)
            {
                var childDsData = propertySerializeData.DsData.DataCollection.GetDsDataFirst(PropertyInfo.Name);

                // Reuses an existing child entry or adds one tagged with the type attribute's
                // name, so repeated saves keep a single entry.
                if (childDsData == null)
                    childDsData = propertySerializeData.DsData.DataCollection.AddDsData(PropertyInfo.Name, TypeInfo.TypeAttr.Name);

                if (childDsData == null)
                    throw new Exception("Can't be null");

                ObjectSerializer.SaveObject(childDsData, value, deepSave, propertySerializeData.PaperId);
            }
            else
            {
                // A null value drops the child entry, so a later load finds nothing and leaves the
                // property untouched rather than clearing it.
                propertySerializeData.DsData.DataCollection.RemDsData(PropertyInfo.Name);
            }
        }
    }
}

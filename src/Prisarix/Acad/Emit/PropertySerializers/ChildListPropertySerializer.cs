/*
 * Stores a list property as nested records under the property's name in the record's data
 * collection, one per item. Each record is loaded and saved by the serializer's own
 * NetObjectSerializer. Load rebuilds the list from the nested records. Save writes into the
 * existing records when their count matches the list, and otherwise replaces them all.
 */
using Prisarix.Acad.Net;
using Prisarix.Cad.DataContainers;
using Prisarix.Platform.DbSyncronization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Prisarix.Acad.Emit.PropertySerializers;

internal sealed class ChildListPropertySerializer : PropertySerializerGetterBase<IList>, IPropertySerializer
{
    private PropertyInfo PropertyInfo { get; }

    private UgoTypeInfo TypeInfo { get; }

    private NetObjectSerializer ObjectSerializer { get; }

    public ChildListPropertySerializer(Type objectType, PropertyInfo propertyInfo, UgoTypeInfo typeInfo, 
        IUgoDataBankComponent ugoDataBankComponent, IWoFactory woFactory, 
        INetObjectInstanceFactory netObjectInstanceFactory, IWoDataSettings woDataSettings, IDbSyncStrategyManager strategyManager)
        : base(objectType, propertyInfo)
    {
        PropertyInfo = propertyInfo;
        TypeInfo = typeInfo;
        // Each instance builds its own NetObjectSerializer from the services passed in.
        ObjectSerializer = new NetObjectSerializer(ugoDataBankComponent, woFactory, netObjectInstanceFactory, woDataSettings, strategyManager);
    }
    
    public void LoadValue(PropertySerializeData propertySerializeData, IAcadNet net)
    {
        var list = Getter(propertySerializeData.Obj);
        if (list != null) {
            list.Clear();
            IReadOnlyList<IDsData> dsDataList = propertySerializeData.DsData.DataCollection.GetDsData(PropertyInfo.Name);
            // With no records under this name, the list stays empty after the clear.
            if (dsDataList == null) {
                return;
            }
            foreach (var item in dsDataList) {
                // Null records are skipped, so the list may be shorter than the record set.
                if (item == null) {
                    continue;
                }
                // Every item is loaded with AcadDataMock as the requested type and the owner's
                // paper.
                object test = ObjectSerializer.LoadObject(propertySerializeData.PaperId, item, typeof(AcadDataMock), net);
                list.Add(test);
            }
        } else {
            // A null list on the object is left as is; the nested records stored for it are kept.
            return;
        }
    }

    public void SaveValue(PropertySerializeData propertySerializeData, bool deepSave)
    {
        IList list = Getter(propertySerializeData.Obj);
        // A null list is left out, as on load; the nested records stored for it are kept.
        if (list == null) {
            return;
        }
        IReadOnlyList<IDsData> dataList = null;
        bool check = false;
        dataList = propertySerializeData.DsData.DataCollection.GetDsData(PropertyInfo.Name);
        // E.g. 3 records and 3 items: each record is overwritten in place; 3 records and 2 items:
        // all are removed and 2 new ones are added with the type name from TypeInfo.
        if (dataList != null && dataList.Count == list.Count) {
            check = true;
        }
        if (!check) {
            propertySerializeData.DsData.DataCollection.RemDsData(PropertyInfo.Name);
        }
        for (int i = 0; i < list.Count; i++) {
            IDsData data;
            if (check) {
                data = dataList[i];
            } else {
                data = propertySerializeData.DsData.DataCollection.AddDsData(PropertyInfo.Name, TypeInfo.TypeAttr.Name);
            }
            if(data == null) {
                // A null record, stored or just added, stops the save with an exception.
                throw new Exception("Data to save can't be null");
            }
            ObjectSerializer.SaveObject(data, list[i], deepSave, propertySerializeData.PaperId);
        }
    }
}

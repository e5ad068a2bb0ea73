/*
 * Base class for publishers that turn database objects into exchange products. Publish casts the
 * object to T and looks it up in a cache keyed by GetKey, so each key is exported once per publish
 * context. The default export creates a product, writes the common properties and the
 * attribute-driven properties, and then asks the subclass for graphics. Property export follows
 * IRefToDb links recursively, so a container also receives the properties of the object its source
 * refers to.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.Api.Model.PredefinedFamilies;
using Evos.CommonValueObjects;
using Evos.ModelsRepository.BasicData;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Caches;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.Reflection;
using static Prisarix.CAE.Db.Evos.Attributes.AttributeExtensions;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public abstract class DbObjectEvosProductPublisher<TK, T> : IEvosProductPublisher where T : class
{
    protected abstract TK GetKey(T dbObject);

    public INewExchangeProduct Publish(object publishObject, IPublishContext context)
    {
        ThrowIf.Argument.IsNull(context, nameof(context));
        ThrowIf.Argument.IsNull(publishObject, nameof(publishObject));

        // A publishObject that is not a T throws InvalidCastException.
        return PushDbObjectToModel((T)publishObject, context);
    }

    private INewExchangeProduct PushDbObjectToModel(T dbObject, IPublishContext publishContext)
    {
        ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));

        TK key = GetKey(dbObject);

        // The cache is fetched with this publisher as owner, and equal keys return the product
        // built first.
        Dictionary<TK, INewExchangeProduct> customCache = publishContext.ExportCache.GetOrAdd<TK, INewExchangeProduct>(this, "");

        if (customCache.TryGetValue(key, out INewExchangeProduct? existingProduct))
        {
            ThrowIf.Variable.IsNull(existingProduct, nameof(existingProduct));
            return existingProduct;
        }

        INewExchangeProduct product = ExportDbObject(dbObject, publishContext);

        // The product is stored only after ExportDbObject returns; if export throws, nothing is
        // cached and the next call tries again.
        customCache.Add(key, product);

        return product;
    }

    protected virtual INewExchangeProduct ExportDbObject(T dbObject, IPublishContext publishContext)
    {
        INewExchangeProduct product = publishContext.ProductRegistry.NewProduct(dbObject);
        // Both property passes read from the decorated object, which by default is dbObject
        // itself.
        SetCommonDbObjectProperties(GetDecoratedPropertiesObject(dbObject), product);
        ExportDbObjectPropertiesFromAttributes(GetDecoratedPropertiesObject(dbObject), product, publishContext);
        ExportGraphic(dbObject, publishContext, product);

        return product;
    }

    protected abstract void ExportGraphic(T dbObject, IPublishContext publishContext, INewExchangeProduct dbObjectProduct);

    protected void AddDbGraphic(Prisarix.Graphic.Interfaces.IDbGraphicProvider graphicProvider, INewExchangeProduct dbObjectProduct, IPublishContext publishContext)
    {
        DbGraphicExporter.ExportProductGraphic(graphicProvider, dbObjectProduct, publishContext);
    }

    protected virtual object GetDecoratedPropertiesObject(T dbObject)
    {
        return dbObject;
    }
    /// <summary>
    /// Writes the attribute-mapped properties of propertiesObject into the container, filtered by
    /// the two flags. Entries whose attribute is marked KeyValue go to KeyProperties and all others
    /// go to Properties. Results other than Success and OptionalSkipped are collected, and one
    /// ExportObjectPropertiesResult is recorded for a call that has any of them.
    /// </summary>
    protected void ExportDbObjectPropertiesFromAttributes(object? propertiesObject, IExchangePropertyContainer propertyContainer, IPublishContext publishContext, bool includeProperties = true, bool includeKeyProperties = true)
    {
        if (propertiesObject == null)
        {
            return;
        }

        if (!includeProperties && !includeKeyProperties)
        {
            return;
        }

        // Setter entries are looked up by the object's runtime type, not by T.
        ReadOnlyList<EvosPropertiesSettersCacheEntry> propertiesSettersCacheEntries = publishContext.PropertiesSettersCache.Get(propertiesObject.GetType());

        if (propertiesSettersCacheEntries.Count > 0)
        {
            List<Models.PropertyExportIssue> propertyExportIssues = new List<Models.PropertyExportIssue>();

            foreach (EvosPropertiesSettersCacheEntry propertiesSettersCacheEntry in propertiesSettersCacheEntries)
            {
                if ((propertiesSettersCacheEntry.Attribute.KeyValue && !includeKeyProperties) || (!propertiesSettersCacheEntry.Attribute.KeyValue && !includeProperties))
                {
                    continue;
                }

                IExchangePropertyValues targetPropertyValues = propertiesSettersCacheEntry.Attribute.KeyValue ? propertyContainer.KeyProperties : propertyContainer.Properties;

                Models.SettingPropertyResult settingPropertyResult = propertiesSettersCacheEntry.Setter.SetValue(targetPropertyValues, propertiesObject, propertiesSettersCacheEntry.Property);

                switch (settingPropertyResult)
                {
                    case Models.SettingPropertyResult.Success:
                    case Models.SettingPropertyResult.OptionalSkipped:
                        continue;
                    default:
                        propertyExportIssues.Add(new Models.PropertyExportIssue(propertiesSettersCacheEntry.Property, settingPropertyResult));
                        break;
                }
            }

            if (propertyExportIssues.Count > 0)
            {
                publishContext.PropertiesExportResults.Add(new Models.ExportObjectPropertiesResult(propertyContainer, propertyExportIssues));
            }
        }

        if (includeProperties)
        {
            ExportMeasurementUnit(propertiesObject, propertyContainer);
        }

        // The referenced object is exported with the same flags, so an IRefToDb chain is followed
        // until it reaches something that is not an IDbObject.
        if (GetRefToDb(propertiesObject) is IDbObject dbObject)
        {
            ExportDbObjectPropertiesFromAttributes(dbObject, propertyContainer, publishContext, includeProperties, includeKeyProperties);
        }
    }

    private static void ExportMeasurementUnit(object propertiesObject, IExchangePropertyContainer propertyContainer)
    {
        // An existing unit is kept, so in a RefToDb chain the first object that sets a unit
        // decides it.
        if (propertyContainer.Properties.HasValue(CommonFamilies.КаталогИзделие.ЕдиницаИзмерения))
        {
            return;
        }

        // Linear move strategies take the unit's valid value at index 1; everything else takes
        // index 0.
        int customEnumValuesIndex = IsLinearMoveStrategy(propertiesObject) ? 1 : 0;

        propertyContainer.Properties.SetValue(CommonFamilies.КаталогИзделие.ЕдиницаИзмерения, new CustomEnumValue(CommonFamilies.КаталогИзделие.ЕдиницаИзмерения.RangeValidValues[customEnumValuesIndex]));
    }

    private static bool IsLinearMoveStrategy(object propertiesObject)
    {
        if (propertiesObject == null)
        {
            return false;
        }

        Type? type = propertiesObject.GetType().GetCustomAttribute<Attributes.EvosProductAttribute>()?.MoveStrategy;
        // True only for a closed form such as DbDefaultLinearEvosProductPublisher<X>; a
        // non-generic strategy or a missing attribute gives false.
        return type is { IsGenericType: true } && type.GetGenericTypeDefinition() == typeof(DbDefaultLinearEvosProductPublisher<>);
    }

    protected void SetCommonDbObjectProperties(object? dbObject, IExchangePropertyContainer dbObjectProduct)
    {
        dbObjectProduct.Properties.SetValue(EvosFamilies.ProductCategorization.ProductKind, ProductKind.Самостоятельное);
        SetSpecificationObjectTypeMarkerDefinition(dbObject, dbObjectProduct);
    }

    /// <summary>
    /// Uses the first non-blank DataTypeAttribute text found along the RefToDb chain; if none has
    /// text, the marker is not set.
    /// </summary>
    private void SetSpecificationObjectTypeMarkerDefinition(object? propertiesObject, IExchangePropertyContainer dbObjectProduct)
    {
        string? dataTypeText = GetDataTypeText(propertiesObject);

        if (!string.IsNullOrWhiteSpace(dataTypeText))
        {
            dbObjectProduct.KeyProperties.SetValue(GraphicFamilies.SpecificationObjectTypeMarkerDefinition.ObjectType, dataTypeText);
        }
        else if (GetRefToDb(propertiesObject) is IDbObject refToDb)
        {
            SetSpecificationObjectTypeMarkerDefinition(refToDb, dbObjectProduct);
        }
    }

    private string? GetDataTypeText(object? dbObject)
    {
        // The text is read from the attribute on the runtime type, and a null object yields null.
        return dbObject?.GetType().GetLocalizedText<DataTypeAttribute>(a => a?.Text);
    }

    private IDbObject? GetRefToDb(object? propertiesObject)
    {
        if (propertiesObject is not IRefToDb refToDb)
        {
            return null;
        }

        return refToDb.RefToDb;
    }
}

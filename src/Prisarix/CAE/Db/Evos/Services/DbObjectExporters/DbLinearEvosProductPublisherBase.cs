/*
 * Base class for publishers of linear objects. A subclass supplies form parameters and a color,
 * and may also supply a length and extra configuration. ExportDbObject turns these into a linear
 * product with a profile, properties and a mesh instance. Lengths and section sizes arrive in
 * millimeters and are converted to meters for the product.
 */
using System;
using Evos.Api.Common.Families;
using Evos.Api.Model;
using Evos.Api.Model.Graphic;
using Evos.CommonValueObjects;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Model.Localization;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform.Localization;
using LinearCrossSection = Prisarix.CAE.Db.Evos.Models.CrossSectionShape;

namespace Prisarix.CAE.Db.Evos.Services.DbObjectExporters;

public abstract class DbLinearEvosProductPublisherBase<TKey, T> : DbObjectEvosProductPublisher<TKey, T> where T : class
{
    protected const int MillimeterInMeter = 1000;
    /// <summary>
    /// Used in millimeters when a subclass does not override GetSegmentLengthMm, which puts 3 m on
    /// the product.
    /// </summary>
    protected const double DefaultFallbackLength = 3000.0;

    /// <summary>
    /// This override reads properties from dbObject itself rather than from
    /// GetDecoratedPropertiesObject, and it adds the mesh here instead of through ExportGraphic.
    /// </summary>
    protected override INewExchangeProduct ExportDbObject(T dbObject, IPublishContext publishContext)
    {
        double length = GetSegmentLengthMm(dbObject);
        LinearFormParameters formParameters = GetFormParameters(dbObject);
        EntityColor entityColor = GetEntityColor(dbObject);
        MeshGraphic meshGraphic = MeshGraphicHelper.CreateLinearMeshGraphic(formParameters, length, entityColor);

        // CreateOrThrow rejects a length that Length does not accept, before any product is
        // registered.
        Length evosLength = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(length));
        IExchangeLinearProduct product = publishContext.ProductRegistry.NewLinearProduct(dbObject, evosLength, CreateProfile(dbObject, formParameters));
        ConfigureProduct(product, dbObject);
        SetCommonDbObjectProperties(dbObject, product);
        ExportDbObjectPropertiesFromAttributes(dbObject, product, publishContext);

        publishContext.ModelBuilder.GraphicsBuilder.AddGraphicToProductAsInstance(product, meshGraphic);
        return product;
    }

    protected abstract LinearFormParameters GetFormParameters(T dbObject);

    private LinearProfile CreateProfile(T dbObject, LinearFormParameters formParameters)
    {
        // Only Rectangle uses MaxX and MaxY; every other cross-section is exported as a circle of
        // Diameter.
        if (formParameters.CrossSection == LinearCrossSection.Rectangle)
        {
            return LinearProfile.Rectangle(CreateSectionSize(dbObject, formParameters.MaxX, nameof(LinearFormParameters.MaxX)), CreateSectionSize(dbObject, formParameters.MaxY, nameof(LinearFormParameters.MaxY)));
        }

        return LinearProfile.Circle(CreateSectionSize(dbObject, formParameters.Diameter, nameof(LinearFormParameters.Diameter)));
    }

    private Length CreateSectionSize(T dbObject, double millimeters, string sizeName)
    {
        // Converts millimeters to meters, so 250 mm becomes 0.25 m. A value that TryCreate rejects
        // throws with the object's key, the size name and the raw millimeters.
        if (Length.TryCreate(ValueObjectsAccess.Meter.FromMillimeter(millimeters), out Length length))
        {
            return length;
        }

        throw new InvalidOperationException(string.Format(CaeModelLocalizationDictionary.Эскиз_НеверныйРазмерШтриховки2.GetLocalizedString(), GetKey(dbObject), sizeName, millimeters));
    }

    protected virtual double GetSegmentLengthMm(T dbObject)
    {
        return DefaultFallbackLength;
    }

    protected abstract EntityColor GetEntityColor(T dbObject);

    protected virtual void ConfigureProduct(INewExchangeProduct product, T dbObject)
    {
    }
}

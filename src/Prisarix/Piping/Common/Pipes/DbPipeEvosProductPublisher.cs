/*
 * Publishes database pipe objects as linear Evos exchange products by supplying the pipe-specific
 * parts the base publisher asks for: key, segment length, circular cross-section, color and a
 * fallback product identity.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Evos.Ui;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Pipes;

public sealed class DbPipeEvosProductPublisher : DbLinearEvosProductPublisherBase<int, IHasDbPipe>
{
    protected override int GetKey(IHasDbPipe dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject);

        // DbKey is the pipe's DbId, or -1 when the pipe has no positive id.
        return dbObject.DbKey;
    }

    protected override double GetSegmentLengthMm(IHasDbPipe dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject);

        // Length is multiplied by 1000, so a length of 2.5 gives 2500, while a zero or negative
        // length falls back to 3000.
        return dbObject.Length > 0 ? dbObject.Length * 1000 : 3000;
    }

    protected override LinearFormParameters GetFormParameters(IHasDbPipe dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject);

        return new LinearFormParameters
        {
            Diameter = dbObject.Diameter,
            CrossSection = CrossSectionShape.Circle,
        };
    }

    protected override EntityColor GetEntityColor(IHasDbPipe dbObject)
    {
        // Uses the same fixed RGB color for every pipe, whatever dbObject holds.
        return new EntityColor(70, 130, 180);
    }

    private const string PipeFallbackManufacturer = "C450B7FB-5737-43D7-90DA-C320628433E3";
    private const string PipeFallbackCode = "3B8B1E39-34C8-4B4E-A936-0656CD1AA95F";

    protected override void ConfigureProduct(INewExchangeProduct product, IHasDbPipe dbObject)
    {
        Guard.ThrowIf.Argument.IsNull(dbObject);
        Guard.ThrowIf.Argument.IsNull(product);

        // Pipes with a positive DbId keep their own names and codes; only pipes without one get
        // the fallback identity.
        if (dbObject.DbPipe.DbId > 0)
        {
            return;
        }

        // The diameter is truncated, so 110.7 gives the suffix -110mm, which tells anonymous pipes
        // of different diameters apart.
        var diameter = $"-{(int)dbObject.Diameter}mm";

        // These assignments change the pipe object itself, not the product.
        dbObject.DbPipe.ShortName = GalmeriaEvosToolsLocalizationDictionary.Anonymous.GetLocalizedString() + diameter;
        dbObject.DbPipe.Manufacturer = PipeFallbackManufacturer + diameter;
        dbObject.DbPipe.Code = PipeFallbackCode + diameter;
    }

    protected override void ExportGraphic(
        IHasDbPipe dbObject,
        IPublishContext publishContext,
        INewExchangeProduct dbObjectProduct)
    {
    }
}

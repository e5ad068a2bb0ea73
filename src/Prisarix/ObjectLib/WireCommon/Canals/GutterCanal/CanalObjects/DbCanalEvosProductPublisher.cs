/*
 * Describes canal geometry info objects as linear products for the Evos exchange model, through
 * overrides that the linear publisher base calls for each object. Each override checks the object
 * and then switches on the concrete canal record behind it: cable, gutter or tube. Any other canal
 * kind throws NotSupportedException. The key, segment length, cross-section and colour are all
 * derived from that record.
 */
using Evos.Api.Model;
using Prisarix.CAE.Db.Evos.Interface;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using System;

namespace Prisarix.ObjectLib.WireCommon.Canals.GutterCanal.CanalObjects
{

    public sealed class DbCanalEvosProductPublisher<T> : DbLinearEvosProductPublisherBase<string, T>
        where T : ScsCanalGeomInfo
    {
        protected override string GetKey(T dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            // Combining the runtime type name with the canal's DbId keeps keys distinct when
            // different geometry info types refer to the same canal record.
            return dbObject.GetType().ToString() + dbObject.DBCanal.DbId;
        }

        protected override double GetSegmentLengthMm(T dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            // SegLength is multiplied by 1000 to give millimetres, so 2.5 becomes 2500. A zero or
            // negative length falls back to 3000.
            return dbObject.DBCanal.SegLength > 0 ? dbObject.DBCanal.SegLength * 1000 : 3000;
        }

        protected override LinearFormParameters GetFormParameters(T dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            var dbCanal = dbObject.DBCanal;
            switch (dbCanal)
            {
                case DbScsCabelCanal cableCanal:
                    // Cable canals map depth to MaxX and width to MaxY on a rectangular section.
                    return new LinearFormParameters
                    {
                        MaxX = cableCanal.CabelDepth,
                        MaxY = cableCanal.CabelWidth,
                        CrossSection = CrossSectionShape.Rectangle
                    };
                case DbScsGutterCanal trayCanal:
                    // Gutter canals use depth and height, not width, for the rectangle.
                    return new LinearFormParameters
                    {
                        MaxX = trayCanal.GutterDepth,
                        MaxY = trayCanal.GutterHeight,
                        CrossSection = CrossSectionShape.Rectangle
                    };
                case DbScsTubeCanal tubeCanal:
                    // Tubes are described only by their external diameter on a circular section;
                    // MaxX and MaxY are not assigned.
                    return new LinearFormParameters
                    {
                        Diameter = tubeCanal.ExternalDiameter,
                        CrossSection = CrossSectionShape.Circle
                    };
                default:
                    throw new NotSupportedException(
                        $"Unsupported canal type: {dbObject.DBCanal.GetType().Name}");
            }
        }

        protected override EntityColor GetEntityColor(T dbObject)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            // Colours are fixed RGB triples per canal kind, covering the same three kinds that
            // GetFormParameters accepts.
            switch (dbObject.DBCanal)
            {
                case DbScsCabelCanal:
                    return new EntityColor(255, 0, 255); // pink
                case DbScsGutterCanal:
                    return new EntityColor(0, 204, 204); // cyan
                case DbScsTubeCanal:
                    return new EntityColor(0, 204, 0); // green
                default:
                    throw new NotSupportedException(
                        $"Unsupported canal type: {dbObject.DBCanal.GetType().Name}");
            }
        }

        protected override void ExportGraphic(T dbObject, IPublishContext publishContext, INewExchangeProduct dbObjectProduct)
        {
        }
    }
}

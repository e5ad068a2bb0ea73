/*
 * Builds tooltip text for a SpatialKey. It reads the spatial product model and dispatches the key
 * through PlanContent.Visit to the nested Texts visitor, which formats localized lines for a plan
 * base point, a room or a place. Multi-line results are joined with Environment.NewLine, and
 * values are formatted in the current culture.
 */
using System;
using System.Globalization;
using Prisarix.ObjectLib.Spatial.Cad.Localization;
using Prisarix.Platform.Localization;
using JetBrains.Annotations;


using Prisarix.CAE.Localization;

using Prisarix.ObjectLib.Spatial.Cad.Objects;
using Prisarix.ObjectLib.Spatial.Cad.LineModel;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.ObjectLib.Spatial.Product;
using Prisarix.ObjectLib.Spatial.Plans;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Data;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Spatial.Cad.Tooltips
{
    [Component]
    public sealed class PlanTooltips : IPlanTooltips
    {
        private readonly ISpatialProduct _product;

        private readonly Texts _texts;

        public PlanTooltips([NotNull] ISpatialProduct product, IPlaceModelProperties properties)
        {
            Guard.ThrowIf.Argument.IsNull(product, nameof(product));
            Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));
            _product = product;
            _texts = new Texts(properties);
        }

        public string Of(SpatialKey key) =>
            _product.Read(model => PlanContent.Visit(model, key, _texts, string.Empty), string.Empty);

        /// <summary>
        /// Each visitor method returns the tooltip for one kind of key.
        /// </summary>
        private sealed class Texts : IPlanKeyVisitor<string>
        {
            private readonly IPlaceModelProperties _properties;

            public Texts(IPlaceModelProperties properties)
            {
                Guard.ThrowIf.Argument.IsNull(properties, nameof(properties));
                _properties = properties;
            }

            public string Base(DbSpatialPlan plan)
            {
                Guard.ThrowIf.Argument.IsNull(plan, nameof(plan));
                var basePoint = SpatialCadLocalizationDictionary.БазоваяТочкаПлана.GetLocalizedString();
                var level = plan.Level;
                // A plan with no level yields only the base-point line. With a level, a second
                // line is added that formats the level's name into the level template.
                return level is null
                    ? basePoint
                    : Lines(
                        basePoint,
                        Format(SpatialCadLocalizationDictionary.Уровень__0_.GetLocalizedString(),
                            level.Name));
            }

            public string Room(DbSpatialRoom room)
            {
                Guard.ThrowIf.Argument.IsNull(room, nameof(room));
                // The result always has two lines, number then name. A null value formats as an
                // empty string rather than throwing.
                return Lines(
                    Format(CaeProjectLocalizationDictionary.Номер__0_.GetLocalizedString(), room.Number),
                    Format(CaeProjectLocalizationDictionary.Наименование__0_.GetLocalizedString(), room.Name));
            }

            public string Place(IPlaceable placeable, DbSpatialPlace place)
            {
                Guard.ThrowIf.Argument.IsNull(placeable, nameof(placeable));
                Guard.ThrowIf.Argument.IsNull(place, nameof(place));
                // The database name is used only when the properties object implements IRefToDb
                // and has a RefToDb. In every other case, including an empty name, the tooltip is
                // just the label.
                var dbName = (_properties.Of(placeable, place) as IRefToDb)?.RefToDb?.DbName;
                if (!string.IsNullOrEmpty(dbName))
                    return Lines(
                        placeable.Label,
                        Format(WireCommonLocalizationDictionary.База__0_.GetLocalizedString(), dbName));
                return placeable.Label;
            }

            private static string Format(string format, string value) =>
                string.Format(CultureInfo.CurrentCulture, format, value);

            /// <summary>
            /// Joins the arguments with Environment.NewLine, so two arguments produce exactly one
            /// line break.
            /// </summary>
            private static string Lines(params string[] lines) =>
                string.Join(Environment.NewLine, lines);
        }
    }
}

/*
 * Turns arbitrary values into display strings and builds display names for building floors.
 * GetReadablePresentation handles values case by case: null, an exchange property description, a
 * built-in number, a struct with an implicit conversion to double, and finally plain ToString.
 * DisplayName picks the first non-blank of two floor texts, and otherwise falls back to a
 * localized label plus an optional order number.
 */
namespace Prisarix.CAE.Evos.Ui
{
    using System;
    using System.Linq;
    using Acad.BuildingModel;
    using Platform;
    using Platform.Localization;
    using global::Evos.Api.Model;

    internal static class EvosUiExtensions
    {
        private const string GeneralFormat = "G";

        /// <summary>
        /// The switch cases are tried top to bottom. A property description joins its non-blank
        /// CategoryName and Name with " / ", so ("Walls", "") gives "Walls". A double 1.5 gives
        /// "1.5" in every culture because of the "G" format and the invariant culture.
        /// </summary>
        public static string GetReadablePresentation(this object value)
        {
            // Значения со специальной оберткой представления — используем их.
            string result = value switch
            {
                null => string.Empty,
                IExchangePropertyDescription evosComponentPropDesc => string
                    .Join(" / ", new[] { evosComponentPropDesc.CategoryName, evosComponentPropDesc.Name }
                        .Where(s => !string.IsNullOrWhiteSpace(s))),

                IFormattable formattable when IsNumber(value) => 
                                        formattable.ToString(GeneralFormat, System.Globalization.CultureInfo.InvariantCulture),

                _ when TryGetPresentationAsImplicitDouble(value, out double numVal) =>
                                        numVal.ToString(GeneralFormat, System.Globalization.CultureInfo.InvariantCulture),

                _ => value.ToString() ?? string.Empty
            };

            // Other numeric types such as short or byte are not matched by IsNumber, so they end
            // in the last case and use their culture-dependent ToString.
            return result;
        }

        /// <summary>
        /// Accepts only value types that keep the inherited parameterless ToString and that declare
        /// a public static op_Implicit from their own type returning double. It then invokes that
        /// operator through reflection and reports the double.
        /// </summary>
        private static bool TryGetPresentationAsImplicitDouble(object value, out double result)
        {
            result = 0;

            Type type = value.GetType();

            if (!type.IsValueType)
                return false;

            // A struct that overrides ToString is left to the final case of the switch, so its own
            // text wins over any numeric conversion.
            if (type.GetMethod("ToString", Type.EmptyTypes)?.DeclaringType != typeof(object) &&
                type.GetMethod("ToString", Type.EmptyTypes)?.DeclaringType != typeof(ValueType))
                return false;

            var method = type.GetMethod(
                "op_Implicit",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static,
                null,
                new Type[]{type},
                null);

            if (method?.ReturnType != typeof(double))
                return false;

            result = (double)method.Invoke(null, new object[] { value })!;
            return true;
        }

        /// <summary>
        /// Covers only int, long, double, decimal and float.
        /// </summary>
        private static bool IsNumber(this object value) =>
            value is int or long or double or decimal or float;

        /// <summary>
        /// A null floor throws.
        /// </summary>
        public static string DisplayName(this IBuildingModelFloorContour floor, int order = -1)
        {
            Guard.ThrowIf.Argument.IsNull(floor, nameof(floor));

            // Описание этажа -> Имя схемы -> Этаж + n
            var floorName = floor.FloorDescription;
            if (string.IsNullOrWhiteSpace(floorName))
            {
                floorName = floor.ContourName;
            }

            if (string.IsNullOrWhiteSpace(floorName))
            {
                // With the default order of -1 no number is appended, but the space is still
                // added. Order 3 gives the label followed by " 3".
                var orderAsString = order > -1 ? order.ToString() : string.Empty;
                floorName = GalmeriaEvosToolsLocalizationDictionary.ЭтажБезОписания.GetLocalizedString() + " " + orderAsString;
            }

            return floorName;
        }
    }
}

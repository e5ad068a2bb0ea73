/*
 * Holds a dimensionless room index limited to the range above 0 up to 5, created by the public
 * constructor or by Parse. Every path that builds an index, including the subtraction operator,
 * goes through Validate, so no instance outside that range exists. Division returns a plain Double
 * instead of an index.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Extensions;
using Prisarix.ValueObjects.Common;
using ThrowIf = Guard.ThrowIf;

namespace Prisarix.ValueObjects.Electricity
{
    /// <summary>
    ///     Индекс помещения
    /// </summary>
    [PublicAPI]
    public sealed class IlluminationRoomIndex : ValueInInternationalSystemOfUnits
    {
        /// <summary>
        ///     Инициализация нового экземпляра структуры <see cref="IlluminationRoomIndex" />
        /// </summary>
        /// <param name="value"> Значение </param>
        public IlluminationRoomIndex(Double value)
        {
            // Validation comes before assignment, so an invalid value never lands in an instance.
            Validate(value);
            Value = value;
        }

        #region Public properties

        [PublicAPI]
        public Double Value { get; }

        #endregion

        #region ValueInInternationalSystemOfUnits members

        protected internal override Double ValueInSI => Value;

        #endregion

        #region Public methods

        public static IlluminationRoomIndex Parse(String strValue)
        {
            ThrowIf.Argument.IsNull(strValue, nameof(strValue));

            // DoubleParser turns the text into a Double, and the constructor then range-checks it.
            return new IlluminationRoomIndex(DoubleParser.Parse(strValue));
        }

        #endregion

        #region Auxillary methods

        private static void Validate(Double value)
        {
            // Written as a negated conjunction so that NaN, which fails both comparisons, is
            // rejected too. A value of 0 is rejected and 5 is accepted.
            if (!(value > 0 && value <= 5))
            {
                throw new ArgumentException($"Invalid room index value");
            }
        }

        #endregion

        #region Overrides of primitive operations

        /// <summary>
        /// Разница между двумя индексами.
        /// </summary>
        /// <param name="first">Первый индекс.</param>
        /// <param name="second">Второй индекс.</param>
        public static IlluminationRoomIndex operator -(IlluminationRoomIndex first, IlluminationRoomIndex second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // The difference must itself be a valid index. For example, 3 − 1 gives 2, but equal
            // indices give 0 and 1 − 3 gives −2, and both throw.
            return new IlluminationRoomIndex(first.Value - second.Value);
        }

        /// <summary>
        /// Возвращает значение, на сколько раз первый индекс больше второго.
        /// </summary>
        /// <param name="first">Первый индекс.</param>
        /// <param name="second">Второй индекс.</param>
        public static Double operator /(IlluminationRoomIndex first, IlluminationRoomIndex second)
        {
            ThrowIf.Argument.IsNull(second, nameof(second));
            ThrowIf.Argument.IsNull(first, nameof(first));

            // Returns a bare ratio, not an index, and it is not range-checked: 4 / 2 gives 2.0.
            return first.Value / second.Value;
        }

        #endregion
    }
}

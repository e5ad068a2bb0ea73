/*
 * Shows end heights as read-only properties rounded to two decimals, for example 2999.456
 * displayed as 2999.46. Only the getters are overridden, so assignments still go through the base
 * setters, which store the unrounded millimetre value.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.NetBuilder;
using Prisarix.Reflection;
using System;
using Prisarix.Extensions;

namespace Prisarix.Acad
{
    /// <summary>
    /// Вертикальный участок трассы
    /// </summary>
    public abstract class AcadVerticalTrace : AcadVerticalCanalTrace, IAcadVerticalTrace
    {
        #region Constants

        /// <summary>
        /// Hides the base Version constant with the same value when accessed through this type.
        /// </summary>
        public const int Version = 4;

        #endregion

        #region Constructors

        protected AcadVerticalTrace(IAcadNet net) : base(net) { }

        #endregion

        #region Properties

        /// <summary>
        /// Высота нижнего конца
        /// </summary>
        [Property(Text = PlatformLocalizationDictionary.ВысотаНижнегоКонца,
             Category = PlatformLocalizationDictionary.Общие,
            ReadOnly = true)]
        [PropertyOrder(102)]
        public override double DownHeight => Math.Round(LowEndHeightMm, 2);

        /// <summary>
        /// Высота верхнего концв
        /// </summary>
         [Property(Text = PlatformLocalizationDictionary.ВысотаВерхнегоКонца,
            Category = PlatformLocalizationDictionary.Общие,
            ReadOnly = true)]
        [PropertyOrder(101)]
        public override double UpHeight => Math.Round(UpEndHeightMm, 2);

        #endregion
    }
}

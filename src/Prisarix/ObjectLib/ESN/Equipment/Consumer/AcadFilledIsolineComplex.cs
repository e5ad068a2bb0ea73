/*
 * Defines a drawing complex that holds a hatch fill between isolines and controls the transparency
 * of its graphic sub-entities. AddHatchToComplex flattens contour loops into one point list with
 * end indices and passes them to the complex through a disposable data access object.
 * TransparencyPercent is clamped and stored. Outside serialization it is also turned into an alpha
 * value that is pushed to all sub-entities before the view refreshes.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Electrica.Calc.LightCalcPM.Isolines;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.ESN.Equipment.Consumer
{
    /// <summary>
    /// Базовый класс заливки линий одинаковой освещённости
    /// </summary>
    [UgoType(3118,
        Text = WireCommonLocalizationDictionary.AcadFilledIsolineComplex,
        Version = Version,
        IsVisibleInUgoEditor = false)]
    public class AcadFilledIsolineComplex : AcadComplex
    {
        /// <summary>
        /// The default is 65 percent, which ApplyTransparency maps to alpha round(255 × 0.35) =
        /// round(89.25) = 89.
        /// </summary>
        private double _transparencyPercent = 65.0;
        /// <summary>
        /// The UgoType attribute above reads this constant as the type's version.
        /// </summary>
        public const int Version = 4;

        #region Инициализация

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="net">Чистый Net</param>
        public AcadFilledIsolineComplex(IAcadNet net) : base(net)
        {
        }

        #endregion Инициализация

        #region Методы (public)

        /// <summary>
        /// Изменяет прозрачность дочерних графических объектов.
        /// </summary>
        public void ApplyTransparency()
        {
            // Maps percent to alpha, where 255 is opaque. For example, 0% gives 255, 100% gives 0,
            // and 50% gives 127.5, which Math.Round rounds to the even value 128.
            int transparency = (int)Math.Round(255 * (1.0 - TransparencyPercent / 100.0));
            SetSubEntitiesTransparency(transparency);
        }

        /// <summary>
        /// Добавляет в комплекс штриховку из контуров.
        /// </summary>
        /// <remarks>
        /// The points of all parts go in one flat array; each part end and each loop end is the
        /// index one past its last point in that array.
        /// </remarks>
        /// <param name="loops">Контуры штриховки</param>
        public void AddHatchToComplex(IReadOnlyList<ContourLoop> loops)
        {
            // Checked before any points are gathered, so nothing is sent to the complex on null.
            if (loops == null)
                throw new ArgumentNullException(nameof(loops));

            var points = new List<Point3d>();
            var partEnds = new List<int>();
            var loopEnds = new List<int>();
            foreach (var loop in loops)
            {
                foreach (var part in loop.Parts)
                {
                    points.AddRange(part);
                    // Records the running count, so each end is cumulative. For loops
                    // [[p0,p1],[p2]] and [[p3,p4,p5]], points holds six entries, partEnds is
                    // [2,3,6] and loopEnds is [3,6]. An empty part repeats the previous end.
                    partEnds.Add(points.Count);
                }
                loopEnds.Add(points.Count);
            }

            // The using block disposes the data access object after the call, even if the call
            // throws.
            using (var wo = GetDataAccess())
            {
                wo.WoComplex.AddHatchToComplex(points, partEnds.ToArray(), loopEnds.ToArray());
            }
        }

        #endregion Методы (public)

        #region Методы (private)

        /// <summary>
        /// Задаёт прозрачность (альфа, 255 — непрозрачно) всем графическим подобъектам комплекса.
        /// </summary>
        private void SetSubEntitiesTransparency(int alpha)
        {
            using (var wo = GetDataAccess())
            {
                wo.WoComplex.SetSubEntitiesTransparency(alpha);
            }
        }

        #endregion Методы (private)

        #region Свойства

        [UgoProperty]
        [Property(
             Text = WireCommonLocalizationDictionary.Transparency,
             Category = PlatformLocalizationDictionary.Parameters
            )]
        public double TransparencyPercent
        {
            [UsedImplicitly]
            get => _transparencyPercent;
            set
            {
                // Out-of-range input is clamped first, so the stored value can differ from the
                // value assigned.
                var newTransparencyPercent = ObjectLib.ESN.LumRoomData.IsolineFillTransparency.Clamp(value);

                // If the value equals the current one within epsilon, nothing is stored or
                // redrawn, so reassigning the same value costs nothing.
                if (newTransparencyPercent.EqualsWithEpsilon(_transparencyPercent))
                    return;

                _transparencyPercent = newTransparencyPercent;

                // While serializing, only the field changes. The graphics keep their old alpha
                // until ApplyTransparency is called later.
                if (SerializationInProgress)
                    return;

                // Alpha is applied before UpdateView so the refreshed view shows the new
                // transparency.
                ApplyTransparency();
                UpdateView();
            }
        }

        #endregion Свойства

        #region Методы (protected)

        /// <summary>
        /// The tooltip is just the localized type name and carries no value.
        /// </summary>
        protected override string GetTooltipString()
        {
            return LocalizationManager.Localize(WireCommonLocalizationDictionary.AcadFilledIsolineComplex);
        }

        #endregion Методы (protected)
    }
}

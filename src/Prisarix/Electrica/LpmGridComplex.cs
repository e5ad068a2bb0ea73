/*
 * Declares a complex object hidden from the symbol editor whose only own behaviour is a fixed
 * localized tooltip; everything else comes from AcadComplex.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Одна линия панели.
    /// </summary>
    [UgoType((int)ElDevices.LpmGridComplex, Text = ElsLocalizationDictionary.LpmGridComplex, Version = Version, IsVisibleInUgoEditor = false)]
    public sealed class LpmGridComplex : AcadComplex
    {
        /// <summary>
        /// Constant of the object version.
        /// </summary>
        public new const int Version = 3;

        public LpmGridComplex(IAcadNet net)
            : base(net)
        {
        }
        protected override string GetTooltipString()
        {
            // The tooltip ignores the object's state and always shows the same localized text as
            // the UgoType caption.
            return ElsLocalizationDictionary.LpmGridComplex.GetLocalizedString();
        }

    }
}

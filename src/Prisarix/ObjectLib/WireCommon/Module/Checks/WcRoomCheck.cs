/*
 * Parent room check that bundles four room-related child checks under one localized title. Text
 * and NameOfCheck use the same dictionary entry.
 */
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.WireCommon.Module.Checks
{
    public sealed class WcRoomCheck :
      CaeBaseCheck
    {
        public WcRoomCheck(IAcadNet net) :
          base(net)
        {
            Text = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_oohnnaaiqlrtipsfhwlhghkkotrrrdmazjjlazxeihxqeubpavjunggssvyyzfnksafysohpurtvggimjecizzqfzuealiwiozgohkamhxwf);
            NameOfCheck = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.LOCALIZATION_DICTIONARY_TEXT_oohnnaaiqlrtipsfhwlhghkkotrrrdmazjjlazxeihxqeubpavjunggssvyyzfnksafysohpurtvggimjecizzqfzuealiwiozgohkamhxwf);

            AddChildCheck(new WcCheckEquipmentConnectedToContour(net));
            AddChildCheck(new WcCheckRoomAndLevelNumbers(net));
            AddChildCheck(new WcCheckRoomConnectedToFloor(net));
            AddChildCheck(new WcCheckRoomName(net));
        }

        /// <summary>
        /// Chains to the first constructor, so the four built-in child checks are added before the
        /// supplied ones. The supplied checks are added in the order they are enumerated.
        /// </summary>
        public WcRoomCheck(IAcadNet net, IEnumerable<CaeBaseCheck> childChecks) : this(net)
        {
            childChecks.ForEach(AddChildCheck);
        }
    }
}

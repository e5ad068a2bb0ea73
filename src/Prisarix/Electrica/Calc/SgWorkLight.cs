/*
 * A load subgroup that picks its demand coefficient by the project's power calculation mode.
 * Unlike the other subgroups in these files, its Clear empties it.
 */
using System;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Освещение"
    /// </summary>
    public sealed class SgWorkLight : SgSubGroup
    {
        #region Конструктор

        public SgWorkLight()
        {
            Text = Sp130LocalizationDictionary.Освещение.GetLocalizedString();
        }

        #endregion

        #region Функции

        #region Общие

        /// <summary>
        /// Очистить подгруппу: the group scopes and the consumers in them are removed.
        /// </summary>
        internal void Clear()
        {
            Children.Clear();
            // Dropping the current scope as well means GetKc has no stale group until Calculate
            // selects a scope again.
            _currentGx = null;
        }

        #endregion

        #region Переопределяемые

        protected override double GetKc(int consumersCount, double pinst)
        {
            // The mode is read from project settings on each call. SP31_110 uses the group tables
            // of SgSubGroup, RTM uses the root's NtpKc (the root must be PcData), TEP uses the
            // project's TepLightCoef, and any other mode throws.
            switch (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode)
            {
                case PowerCalcModeEnum.SP31_110:
                    return base.GetKc(consumersCount, pinst);

                case PowerCalcModeEnum.RTM:
                    return ((PcData)RootResult).NtpKc;

                case PowerCalcModeEnum.TEP:
                    return _projectSettingService.ProjectSettings.ProjectMode.TepLightCoef;

                default:
                    throw new Exception("Unknown power calculation mode");
            }
        }

        #endregion

        #endregion
    }
}

/*
 * A load subgroup whose demand coefficient is chosen by power calculation mode. In SP31_110 mode a
 * socket table on the current group is read by building category. Any failure in that lookup is
 * caught and gives a coefficient of 1. On the first such failure a message naming the group's
 * table is logged and shown to the user.
 */
using System;
using Prisarix.CAE.Model.TableService;
using Prisarix.Electrica.Calc.Enums;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.ObjectLib.SP130.Localization;
using Prisarix.Platform.Localization;
using Prisarix.SP130;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Electrica.Calc
{
    /// <summary>
    /// Подгруппа нагрузок "Розеточная группа"
    /// </summary>
    public class SgWorkSocket : SgSubGroup
    {
        #region Конструктор
        public SgWorkSocket()
        {
            Text = ElectricaCalcLocalizationDictionary.РозеточнаяГруппа.GetLocalizedString();
        }
        #endregion

        #region Функции

        #region Общие

        /// <summary>
        /// Очистить подгруппу
        /// </summary>
        internal void Clear()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion
        #region Переопределяемые

        /// <summary>
        /// Табличное значение Kc для инвентарника
        /// </summary>
        protected override double GetKc(int consumersCount, double pinst)
        {
            // The RTM and TEP branches return the same values as SgWorkLight, so the TEP branch
            // reads TepLightCoef here too.
            switch (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode)
            {
                case PowerCalcModeEnum.RTM:
                    return ((PcData)RootResult).NtpKc;

                case PowerCalcModeEnum.TEP:
                    return _projectSettingService.ProjectSettings.ProjectMode.TepLightCoef;

                case PowerCalcModeEnum.SP31_110:
                {
                    return GetKcBySp(consumersCount, pinst);
                }
                default:
                    throw new Exception("Unknown power calculation mode");
            }
        }

        private double GetKcBySp(int consumersCount, double pinst)
        {
            // Every exception in this block, including the one for an unlisted building type, ends
            // in the catch below and yields 1 instead of stopping the calculation.
            try
            {
                // ручной ввод значения
                if (_currentGx.GxlGroup.UseKc)
                {
                    return _currentGx.GxlGroup.GetUserKc(consumersCount, pinst);
                }

                if (_currentGx.GxlGroup.KcTable is ISocketSpTable socketTable)
                {
                    // Quarter and flat building types read the first network category.
                    // Single-family, cottage, public and gas station types read the second.
                    switch (((PcData)RootResult).BuildingType)
                    {
                        case BuildingTypeEnum.QuarterBuilding:
                        case BuildingTypeEnum.Flat:
                        case BuildingTypeEnum.FlatInHousing:
                            return socketTable.GetValue(SpNetCategory.Первая);

                        case BuildingTypeEnum.SingleFamilyHousing:
                        case BuildingTypeEnum.CottageTownhouse:
                        case BuildingTypeEnum.SingleFamilyHousingAutonomous:
                        case BuildingTypeEnum.CottageTownhouseAutonomous:
                        case BuildingTypeEnum.Public:
                        case BuildingTypeEnum.GasStation:
                            return socketTable.GetValue(SpNetCategory.Вторая);

                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                }
                // Groups without a socket table use the general SgSubGroup selection, including
                // the T6_9 weight tables.
                return base.GetKc(consumersCount, pinst);
            } catch (Exception ex)
            {
                // The static flag is never reset, so only the first failure in the process, across
                // all instances, is logged and shown. Later failures return 1 with neither a log
                // entry nor a message.
                if (!_errorMsgIsShown)
                {
                    _errorMsgIsShown = true;
                    var message = string.Format(ElectricaCalcLocalizationDictionary.ВТаблице_0_НеНайденыДанные_БудетИспользованКоэффициентСпросаЕдиница_Возможно_УтеряныДанныеВТаблицеИТребуетсяПереустановкаПриложения_.GetLocalizedString(), _currentGx.GxlGroup.TableName);
                    ExceptionLogger.Log(ex, message, true);
                    CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(message, PlatformLocalizationDictionary.Ошибка, Platform.PlatformIfaces.MessageBoxButton.OK);
                }
                return 1;
            }
        }
        #endregion

        #endregion

        private static bool _errorMsgIsShown;
    }
}

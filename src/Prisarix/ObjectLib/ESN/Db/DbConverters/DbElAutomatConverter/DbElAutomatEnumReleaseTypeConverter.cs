/*
 * Converts the old release-characteristic enum of a breaker into its current fields. The enum
 * item's title from EnumManager becomes AutomatCharReleaseType. Types A to D also get a minimum
 * and maximum release coefficient, and types Z, L and K switch the breaker to a fixed one-value
 * multiplicity scale.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;
using System;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter
{
    /// <summary>
    /// Конветрер для перечисления "AutomatReleaseTypeEnum" (характеристика расцепителя) автоматического выключателя
    /// </summary>
    public sealed class DbElAutomatEnumReleaseTypeConverter : DbElAutomatEnumConverterBase<AutomatReleaseTypeEnum>
    {
        /// <summary>
        /// Rows that do not hold a DbElAutomat are left alone and are not saved.
        /// </summary>
        protected override void Convert(IDataObject automatDo, AutomatReleaseTypeEnum oldValue)
        {
            DbElAutomat automat = ((IItemObject)automatDo).Object as DbElAutomat;
            if (automat == null)
                return;
            
            automat.AutomatCharReleaseType = EnumManager.GetEnumManager(typeof(AutomatReleaseTypeEnum)).GetEnumItem(oldValue).Title;
            // Each case writes only the fields it names, so every other release field keeps its
            // current value.
            switch (oldValue)
            {
                case AutomatReleaseTypeEnum.TYPE_A :
                    automat.AutomatReleaseMinCoef = 2;
                    automat.AutomatReleaseMaxCoef = 3;
                    break;
                case AutomatReleaseTypeEnum.TYPE_B :
                    automat.AutomatReleaseMinCoef = 3;
                    automat.AutomatReleaseMaxCoef = 5;
                    break;
                case AutomatReleaseTypeEnum.TYPE_C :
                    automat.AutomatReleaseMinCoef = 5;
                    automat.AutomatReleaseMaxCoef = 10;
                    break;
                case AutomatReleaseTypeEnum.TYPE_D :
                    automat.AutomatReleaseMinCoef = 10;
                    automat.AutomatReleaseMaxCoef = 20;
                    break;
                case AutomatReleaseTypeEnum.TYPE_Z :
                    // Z, L and K set no coefficients; instead they select BY_MULTIPLICITY with a
                    // single-number scale string.
                    automat.CurrentChoice = ElCurrentChoiseEnum.BY_MULTIPLICITY;
                    automat.MultiplicityScale = "4";
                    break;
                case AutomatReleaseTypeEnum.TYPE_L :
                    automat.CurrentChoice = ElCurrentChoiseEnum.BY_MULTIPLICITY;
                    automat.MultiplicityScale = "8";
                    break;
                case AutomatReleaseTypeEnum.TYPE_K :
                    automat.CurrentChoice = ElCurrentChoiseEnum.BY_MULTIPLICITY;
                    automat.MultiplicityScale = "12";
                    break;
                // Any other enum value throws before the save, so this row stays unsaved and the
                // exception ends the calling pass.
                default :
                    throw new ArgumentOutOfRangeException(nameof(oldValue));
            }
            ((IItemObject)automatDo).SaveObject(automat);
        }
    }
}

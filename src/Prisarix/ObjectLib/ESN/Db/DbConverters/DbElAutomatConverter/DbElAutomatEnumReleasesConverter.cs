/*
 * Converts the old release-kind enum of a breaker into its two flags, IsHeatR and IsElMagR, and
 * saves the row.
 */
using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Reflection;
using System;

namespace Prisarix.ObjectLib.ESN.Db.DbConverters.DbElAutomatConverter
{
    /// <summary>
    /// Конвертер для перечисления "ElAutomatTypeEnum" (Типа расцепителя) автоматического выключателя
    /// </summary>
    public sealed class DbElAutomatEnumReleasesConverter : DbElAutomatEnumConverterBase<ElAutomatTypeEnum>
    {
        protected override void Convert(IDataObject automatDo, ElAutomatTypeEnum oldValue)
        {
            DbElAutomat automat = ((IItemObject)automatDo).Object as DbElAutomat;
            if (automat == null)
                return;

            // Flags are only ever set to true here, so RT, for example, leaves IsElMagR with
            // whatever value it already had.
            switch (oldValue)
            {
                case ElAutomatTypeEnum.RT_RE :
                    automat.IsHeatR = true;
                    automat.IsElMagR = true;
                    break;
                case ElAutomatTypeEnum.RT :
                    automat.IsHeatR = true;
                    break;
                case ElAutomatTypeEnum.RE :
                    automat.IsElMagR = true;
                    break;
                // Unrecognised values throw before the row is saved.
                default :
                    throw new ArgumentOutOfRangeException("oldValue");
            }
            ((IItemObject)automatDo).SaveObject(automat);
        }
    }
}

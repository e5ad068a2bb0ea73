/*
 * Holds the fittings picked for one tube route: one bend plus lists of triples and crosses.
 * DbTbMountSystem shows an instance in its check dialog, where every property is read-only.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem
{
    /// <summary>
    /// Both lists start empty rather than null, so code reading them needs no null check unless a
    /// caller assigns null.
    /// </summary>
    public sealed class TubeCanalFittings
    {
        /// <summary>
        /// Получить или задать значение - угол
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text: WireCommonLocalizationDictionary.Угол, Category: WireCommonLocalizationDictionary.ConnectionElements, ReadOnly=true)]
        public DbScsTubeFitting DbBend { get; set; }

        /// <summary>
        /// Получить или задать значение - список тройников
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text: WireCommonLocalizationDictionary.Triples, Category: WireCommonLocalizationDictionary.ConnectionElements, ReadOnly=true)]
        public List<DbScsTubeFitting> DbTriples { get; set; } = new List<DbScsTubeFitting>();

        /// <summary>
        /// Получить или задать значение - список крестовин
        /// </summary>
        [PropertyOrder(100)]
        [Property(Text: WireCommonLocalizationDictionary.Крестовины, Category: WireCommonLocalizationDictionary.ConnectionElements, ReadOnly=true)]
        public List<DbScsTubeFitting> DbCrosses { get; set; } = new List<DbScsTubeFitting>();
    }
}

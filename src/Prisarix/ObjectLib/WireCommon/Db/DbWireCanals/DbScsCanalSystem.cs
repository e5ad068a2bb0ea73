using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Platform.Localization;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals
{
    /// <summary>
    /// Класс системы технологических каналов.
    /// </summary>
    public sealed class DbScsCanalSystem : DbObject
    {
        /// <summary>
        /// Наименоваиние элемента.
        /// </summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Title, Main = true)]
        public override string DbName { get; set; } = string.Empty;

        /// <summary>
        /// Описание.
        /// </summary>
        [DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, MaxLength = 4096)]
        public string DbDescription { get; set; } = string.Empty;
    }
}

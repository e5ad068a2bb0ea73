using JetBrains.Annotations;
using Prisarix.Data;
using Prisarix.Electrica.AddIn.Localization;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Attributes;
using System.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// Документ - База данных электрики.
    /// </summary>
    [Document(Name = "Электрика", Text = PlatformLocalizationDictionary.Electrica, Category = Data.Localization.DataBaseLocalizationDictionary.Базы_Данных, Icon = AddIn.Images.db, 
        FileExt = new[] {"xml"}, Description = ElectricaAddInLocalizationDictionary.БазаДанных_Электрика_, Serializer = typeof(ElDbSerializer), 
        Creator = typeof(ElDbCreator), User = false, Visible = false)]
    public class ElDbDocument : DataBaseDocument
    {
        /// <inheritdoc />
        protected override Assembly DataBaseAssembly => typeof(DbElAutomat).Assembly;
    }

    /// <summary>
    /// Создатель документа "База данных электрики".
    /// </summary>
    public class ElDbCreator : DataBaseCreator
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ElDbCreator() : base(typeof(ElDbDocument)) { }
    }

    /// <summary>
    /// Сериализатор документа "База данных электрики".
    /// </summary>
    public class ElDbSerializer : DataBaseSerializer
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public ElDbSerializer() : base(typeof(ElDbDocument))
        {
        }
    }
}

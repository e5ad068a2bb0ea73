using Prisarix.Data;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
    /// <summary>
    /// Sets the order of the property-page groups: designations first and dimensions last.
    /// </summary>
    [CategoryOrders(PlatformLocalizationDictionary.Обозначения, 1,
                    PlatformLocalizationDictionary.Параметры, 2,
                    PlatformLocalizationDictionary.Расчетныепараметры, 3,
                    PlatformLocalizationDictionary.Условияэксплуатации, 4,
                    PlatformLocalizationDictionary.Динамичнаяемкость, 5,
                    PlatformLocalizationDictionary.Габаритныеразмеры, 6)]
    [DataType(Name = "DbElUzdp",                                                        // имя типа объекта
              Text = ElsLocalizationDictionary.УЗДП,                                     // текст
              Category = ElsLocalizationDictionary.КоммутационныеАппараты,
              MenuProvider = typeof(ElKnifeSwitchMenuProvider)                         // класс, возвращающий список пунктов меню для дополнительных действий
              )]
    public sealed class DbElUzdp : DbElKnifeSwitchBase
    {
        /// <summary>
        /// Установить объект пустышку
        /// </summary>
        /// <param name="emptyObject"> Объект пустышка</param>
        public override void SetEmptyObject(IDbObject emptyObject) { EmptyObjRef = emptyObject; }

        /// <summary> Объект пустышка </summary>
        public static IDbObject EmptyObjRef { get; private set; }


        /// <summary>
        /// Получить короткое наименование для УЗДП
        /// </summary>
        /// <returns>   Короткое наименование УЗДП. </returns>
        public override string GetDefaultShortName() { return LocalizationManagerExtension.GetLocalizedString(ElsLocalizationDictionary.УЗДП); }

        /// <summary>
        /// Uses LocalizationManager.Localize, while GetDefaultShortName uses the extension method.
        /// Both start from the same dictionary key.
        /// </summary>
        public override string FiderGadgetName
        {
            get
            {
                return LocalizationManager.Localize(ElsLocalizationDictionary.УЗДП);
            }
        }
    }
}

/*
 * Declares the sealed catalog type registered as "ElKnifeSwitch", which adds to
 * DbElKnifeSwitchBase its own static empty-object reference and localized short and feeder names.
 */
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Data.Forms;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Db.Model;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;

#pragma warning disable CS0618

namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

[CategoryOrders(PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Общее, 1, PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Технические, 2, PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_ОтключаемаяЦепь, 3, PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Размещение, 4, PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Мехсвойства, 5, PlatformLocalizationDictionary.ЗаголовокГруппыПараметров_Габариты, 6)]
[DataType(Name = "ElKnifeSwitch", Text = ElsLocalizationDictionary.Рубильники, Category = ElsLocalizationDictionary.КоммутационныеАппараты, MenuProvider = typeof(ElKnifeSwitchMenuProvider))]
public sealed class DbElKnifeSwitch : DbElKnifeSwitchBase
{
    /// <summary>
    /// This static is separate from the ones on the board types. It is shared by all
    /// DbElKnifeSwitch instances and stays null until SetEmptyObject runs.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public override string GetDefaultShortName()
    {
        // The name is localized on each call, so it follows the current language.
        return ElsLocalizationDictionary.Руб_к.GetLocalizedString();
    }

    public override string FiderGadgetName
    {
        get { return LocalizationManager.Localize<ElsLocalizationDictionary>(ElsLocalizationDictionary.KnifeSwitch); }
    }
}

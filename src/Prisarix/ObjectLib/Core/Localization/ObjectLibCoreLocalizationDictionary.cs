/*
 * Declares the localization keys for this library. Each enum member carries its default text, and
 * the LocalizationEnum attribute names the dictionary under which the keys are looked up.
 * InstallFittings reads four of them through LocalizationManagerExtension.GetLocalizedString.
 * Several defaults hold a {0} placeholder that the caller fills by formatting with one argument.
 */
namespace Prisarix.ObjectLib.Core.Localization;

using Platform.Localization;

[LocalizationEnum("ObjectLibCoreLocalizationDictionary")]
public enum ObjectLibCoreLocalizationDictionary
{
    [DefaultLocalizeValue("Укажите участок короба для исключения")]
    УкажитеУчастокКоробаДляИсключения,

    [DefaultLocalizeValue("Параметры прокладки короба")]
    ПараметрыПрокладкиКороба,
    
    [DefaultLocalizeValue("Высота прокладки, мм")]
    ВысотаПрокладки_Мм,
    
    [DefaultLocalizeValue("Проложить короб в помещении")]
    ПроложитьКоробВПомещении,
    
    [DefaultLocalizeValue("Параметры установки КНС")]
    ПараметрыУстановкиКНС,

    [DefaultLocalizeValue("УГО перепада высот ")]
    УГОПерепадаВысот,

    [DefaultLocalizeValue("КНС")]
    КНС,

    [DefaultLocalizeValue("Отображать только используемые в проекте")]
    ОтображатьТолькоИспользуемыеВПроекте,
    
    [DefaultLocalizeValue("Выбор каналов")]
    ВыборКаналов,
    
    /// <summary>
    /// Takes one argument for {0}. The member Этаж_0 near the end has the same default text but is
    /// a separate key.
    /// </summary>
    [DefaultLocalizeValue("Этаж {0}")]
    Этаж_0_,
    
    [DefaultLocalizeValue("Выбор трасс с одинаковым каналом")]
    ВыборТрассСОдинаковымКаналом,
    
    [DefaultLocalizeValue("Выбор объекта")]
    ВыборОбъекта,
    
    [DefaultLocalizeValue("Выполнить автоматический подбор соединительных элементов")]
    ВыполнитьАвтоматическийПодборСоединительныхЭлементов,
    
    [DefaultLocalizeValue("Подбор элементов")]
    ПодборЭлементов,
    
    [DefaultLocalizeValue("Автоматический подбор соединительных элементов завершен")]
    АвтоматическийПодборСоединительныхЭлементовЗавершен,
    
    [DefaultLocalizeValue("Автоматический подбор элементов")]
    АвтоматическийПодборЭлементов,
    
    [DefaultLocalizeValue("Настройки трассы")]
    НастройкиТрассы,
    
    [DefaultLocalizeValue("Выбрать из БД")]
    ВыбратьИзБД,
    
    [DefaultLocalizeValue("Получить параметры из существующей трассы")]
    ПолучитьПараметрыИзСуществующейТрассы,
    
    [DefaultLocalizeValue("Последние использовавшиеся конфигурации")]
    ПоследниеИспользуемыеКонфигурации,
    
    [DefaultLocalizeValue("КНС: {0}")]
    КНС__0_,
    
    /// <summary>
    /// The {0} value sits directly before мм with no space between them.
    /// </summary>
    [DefaultLocalizeValue("Высота: {0}мм")]
    Высота__0_мм,

    [DefaultLocalizeValue("Имя слоя: {0}")] 
    ИмяСлоя__0_,

    [DefaultLocalizeValue("Уго перепада высот: {0}")] 
    УгоПерепадаВысот__0_,

    [DefaultLocalizeValue("Устанавливать фитинг: {0}")]
    УстанавливатьФитинг__0_,
    /// <summary>
    /// Each of these last four members takes one {0} argument, and each is a separate key with its
    /// own default text.
    /// </summary>
    [DefaultLocalizeValue("Etaj {0}")]
    Etaj_0,
    [DefaultLocalizeValue("Level {0}")]
    Level_,
    [DefaultLocalizeValue("Уровень {0}")]
    Уровень_0,
    [DefaultLocalizeValue("Этаж {0}")]
    Этаж_0,
}

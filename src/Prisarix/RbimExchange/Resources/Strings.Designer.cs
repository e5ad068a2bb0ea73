namespace Prisarix.RbimExchange.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .resx и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Prisarix.RbimExchange.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ExportModelToPS {
            get {
                return ResourceManager.GetString("ExportModelToPS", resourceCulture);
            }
        }
        public static string ExportToPS {
            get {
                return ResourceManager.GetString("ExportToPS", resourceCulture);
            }
        }
        public static string ImportFromPSPipe {
            get {
                return ResourceManager.GetString("ImportFromPSPipe", resourceCulture);
            }
        }
        public static string ImportModelFromPSPipe {
            get {
                return ResourceManager.GetString("ImportModelFromPSPipe", resourceCulture);
            }
        }
        public static string RBim {
            get {
                return ResourceManager.GetString("RBim", resourceCulture);
            }
        }
        public static string RBimБд {
            get {
                return ResourceManager.GetString("RBimБд", resourceCulture);
            }
        }
        public static string ВыбранныйФайлПуст {
            get {
                return ResourceManager.GetString("ВыбранныйФайлПуст", resourceCulture);
            }
        }
        public static string Длина {
            get {
                return ResourceManager.GetString("Длина", resourceCulture);
            }
        }
        public static string Здание {
            get {
                return ResourceManager.GetString("Здание", resourceCulture);
            }
        }
        public static string ИмпортИзИнженерногоBim_а {
            get {
                return ResourceManager.GetString("ИмпортИзИнженерногоBim_а", resourceCulture);
            }
        }
        public static string ИмпортИзФайла {
            get {
                return ResourceManager.GetString("ИмпортИзФайла", resourceCulture);
            }
        }
        public static string ИмпортМогБытьНеВыполненИзЗаВысокойСложностиГеометрииЭлементаЛибоВRevitБылПереданНеПолныйМассивГранейЭлемента {
            get {
                return ResourceManager.GetString("ИмпортМогБытьНеВыполненИзЗаВысокойСложностиГеометрииЭлементаЛибоВRevitБылПереданНеПолныйМассивГранейЭлемента", resourceCulture);
            }
        }
        public static string ИмпортМоделиИзФайла {
            get {
                return ResourceManager.GetString("ИмпортМоделиИзФайла", resourceCulture);
            }
        }
        public static string ИмяСемейства_0_ПозицияЭлемента_1 {
            get {
                return ResourceManager.GetString("ИмяСемейства_0_ПозицияЭлемента_1", resourceCulture);
            }
        }
        public static string МетрическаяСистема_ТиповаяМодель {
            get {
                return ResourceManager.GetString("МетрическаяСистема_ТиповаяМодель", resourceCulture);
            }
        }
        public static string МетрическаяСистема_ТиповаяМодельНаОсновеЛиний {
            get {
                return ResourceManager.GetString("МетрическаяСистема_ТиповаяМодельНаОсновеЛиний", resourceCulture);
            }
        }
        public static string МодельНеБудетВыгруженаВПроектеНеОбнаруженыПодходящиеЭлементы {
            get {
                return ResourceManager.GetString("МодельНеБудетВыгруженаВПроектеНеОбнаруженыПодходящиеЭлементы", resourceCulture);
            }
        }
        public static string НастройкиЭкспорта {
            get {
                return ResourceManager.GetString("НастройкиЭкспорта", resourceCulture);
            }
        }
        public static string НеБылиИмпортированыСледующиеЭлементы {
            get {
                return ResourceManager.GetString("НеБылиИмпортированыСледующиеЭлементы", resourceCulture);
            }
        }
        public static string НевозможноПрочитатьДанные_ДанныеНеверныИлиПовреждены {
            get {
                return ResourceManager.GetString("НевозможноПрочитатьДанные_ДанныеНеверныИлиПовреждены", resourceCulture);
            }
        }
        public static string НевозможноПрочитатьДанные_ДанныеСохраненыВБолееНовойВерсии {
            get {
                return ResourceManager.GetString("НевозможноПрочитатьДанные_ДанныеСохраненыВБолееНовойВерсии", resourceCulture);
            }
        }
        public static string НеЗаданаПапкаДляСоздаваемыхСемейств_ВыберитеПапкуВПараметрахПроекта {
            get {
                return ResourceManager.GetString("НеЗаданаПапкаДляСоздаваемыхСемейств_ВыберитеПапкуВПараметрахПроекта", resourceCulture);
            }
        }
        public static string ОбъектRBIM {
            get {
                return ResourceManager.GetString("ОбъектRBIM", resourceCulture);
            }
        }
        public static string Ожидание {
            get {
                return ResourceManager.GetString("Ожидание", resourceCulture);
            }
        }
        public static string ОжиданиеСоенинения {
            get {
                return ResourceManager.GetString("ОжиданиеСоенинения", resourceCulture);
            }
        }
        public static string Отмена {
            get {
                return ResourceManager.GetString("Отмена", resourceCulture);
            }
        }
        public static string Ошибка {
            get {
                return ResourceManager.GetString("Ошибка", resourceCulture);
            }
        }
        public static string ОшибкаЗагрузкиПараметровПроекта {
            get {
                return ResourceManager.GetString("ОшибкаЗагрузкиПараметровПроекта", resourceCulture);
            }
        }
        public static string ОшибкаСозданияСемействаНаОсновеЛинии {
            get {
                return ResourceManager.GetString("ОшибкаСозданияСемействаНаОсновеЛинии", resourceCulture);
            }
        }
        public static string ПередачаМодели {
            get {
                return ResourceManager.GetString("ПередачаМодели", resourceCulture);
            }
        }
        public static string ПодготовкаМоделиКЭкспортированию {
            get {
                return ResourceManager.GetString("ПодготовкаМоделиКЭкспортированию", resourceCulture);
            }
        }
        public static string ПостроениеГруппы {
            get {
                return ResourceManager.GetString("ПостроениеГруппы", resourceCulture);
            }
        }
        public static string РазбитиеГруппы {
            get {
                return ResourceManager.GetString("РазбитиеГруппы", resourceCulture);
            }
        }
        public static string СемействоНеНайдено {
            get {
                return ResourceManager.GetString("СемействоНеНайдено", resourceCulture);
            }
        }
        public static string СозданиеСемейств {
            get {
                return ResourceManager.GetString("СозданиеСемейств", resourceCulture);
            }
        }
        public static string СозданиеСемейства {
            get {
                return ResourceManager.GetString("СозданиеСемейства", resourceCulture);
            }
        }
        public static string СозданиеЭлемента {
            get {
                return ResourceManager.GetString("СозданиеЭлемента", resourceCulture);
            }
        }
        public static string СохранениеСловаряСоответствийИдентификаторов {
            get {
                return ResourceManager.GetString("СохранениеСловаряСоответствийИдентификаторов", resourceCulture);
            }
        }
        public static string УдалениеОбъектов {
            get {
                return ResourceManager.GetString("УдалениеОбъектов", resourceCulture);
            }
        }
        public static string ФайлНеСодержитНеобходимыхДанных {
            get {
                return ResourceManager.GetString("ФайлНеСодержитНеобходимыхДанных", resourceCulture);
            }
        }
        public static string ЧтениеФайла {
            get {
                return ResourceManager.GetString("ЧтениеФайла", resourceCulture);
            }
        }
        public static string ЭкспортВФайл {
            get {
                return ResourceManager.GetString("ЭкспортВФайл", resourceCulture);
            }
        }
        public static string ЭкспортированиеМоделиВИнженерныйBim {
            get {
                return ResourceManager.GetString("ЭкспортированиеМоделиВИнженерныйBim", resourceCulture);
            }
        }
        public static string ЭкспортМоделиВФайл {
            get {
                return ResourceManager.GetString("ЭкспортМоделиВФайл", resourceCulture);
            }
        }
    }
}

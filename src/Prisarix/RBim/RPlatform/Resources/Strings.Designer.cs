namespace Prisarix.RBim.RPlatform.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Prisarix.RBim.RPlatform.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Антураж.
        /// </summary>
        public static string Антураж {
            get {
                return ResourceManager.GetString("Антураж", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В директории с семействами семейства коммутационных аппаратов отсутствуют..
        /// </summary>
        public static string ДиректорияССемействамиКоммутационныхАппаратовПустая {
            get {
                return ResourceManager.GetString("ДиректорияССемействамиКоммутационныхАппаратовПустая", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка семейства.
        /// </summary>
        public static string ЗагрузкаСемейства {
            get {
                return ResourceManager.GetString("ЗагрузкаСемейства", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заземлитель.
        /// </summary>
        public static string Заземлитель {
            get {
                return ResourceManager.GetString("Заземлитель", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мебель.
        /// </summary>
        public static string Мебель {
            get {
                return ResourceManager.GetString("Мебель", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось загрузить семейство..
        /// </summary>
        public static string НеУдалосьЗагрузитьСемейство {
            get {
                return ResourceManager.GetString("НеУдалосьЗагрузитьСемейство", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось создать рабочий вид для отображения элемента..
        /// </summary>
        public static string НеУдалосьСоздатьЧертежныйВид {
            get {
                return ResourceManager.GetString("НеУдалосьСоздатьЧертежныйВид", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обобщенные модели.
        /// </summary>
        public static string ОбобщенныеМодели {
            get {
                return ResourceManager.GetString("ОбобщенныеМодели", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оборудование.
        /// </summary>
        public static string Оборудование {
            get {
                return ResourceManager.GetString("Оборудование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ограждения лестниц.
        /// </summary>
        public static string ОгражденияЛестниц {
            get {
                return ResourceManager.GetString("ОгражденияЛестниц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка.
        /// </summary>
        public static string Ошибка {
            get {
                return ResourceManager.GetString("Ошибка", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Системы инженерных коммуникаций.
        /// </summary>
        public static string СистемыИнженерныхКоммуникаций {
            get {
                return ResourceManager.GetString("СистемыИнженерныхКоммуникаций", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удельное сопротивление должно быть положительным.
        /// </summary>
        public static string УдельноеСопротивлениеДолжноБытьПоложительным {
            get {
                return ResourceManager.GetString("УдельноеСопротивлениеДолжноБытьПоложительным", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Указанная поверхность не найдена в данном документе..
        /// </summary>
        public static string УказаннаяПоверхностьНеНайденаВДанномДокументе {
            get {
                return ResourceManager.GetString("УказаннаяПоверхностьНеНайденаВДанномДокументе", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В этом семействе не найдено ни одного типа. Возможно, он был удален из проекта. Попробуйте вручную добавить тип к данному семейству..
        /// </summary>
        public static string УСемействаНеНайденоНиОдногоТипаВозможноОнБылУдаленИзПроектаПопробуйтеВручнуюДобавитьТипКДанномуСемейству {
            get {
                return ResourceManager.GetString("УСемействаНеНайденоНиОдногоТипаВозможноОнБылУдаленИзПроектаПопробуйтеВручнуюДобавитьТипКДанномуСемейству", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Формообразующие элементы.
        /// </summary>
        public static string ФормообразующиеЭлементы {
            get {
                return ResourceManager.GetString("ФормообразующиеЭлементы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Экземпляр этого семейства детали уже размещен в данном документе.
        /// </summary>
        public static string ЭкземплярСемействаУжеРазмещенВДанномДокументе {
            get {
                return ResourceManager.GetString("ЭкземплярСемействаУжеРазмещенВДанномДокументе", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элементы базы данных производителя.
        /// </summary>
        public static string ЭлементыБазыДанныхПроизводителя {
            get {
                return ResourceManager.GetString("ЭлементыБазыДанныхПроизводителя", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Элементы стройплощадки.
        /// </summary>
        public static string ЭлементыСтройплощадки {
            get {
                return ResourceManager.GetString("ЭлементыСтройплощадки", resourceCulture);
            }
        }
    }
}

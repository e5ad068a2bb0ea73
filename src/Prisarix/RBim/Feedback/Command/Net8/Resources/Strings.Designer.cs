namespace Prisarix.RBim.Feedback.Command.Net8.Resources {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и т.д.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // класс с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Prisarix.RBim.Feedback.Command.Net8.Resources.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращения к ресурсу с помощью этого класса ресурса со строгой типизацией.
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
        ///   Ищет локализованную строку, похожую на Больше не показывать это сообщение.
        /// </summary>
        public static string БольшеНеПоказыватьэтоСообщение {
            get {
                return ResourceManager.GetString("БольшеНеПоказыватьэтоСообщение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Информация.
        /// </summary>
        public static string Информация {
            get {
                return ResourceManager.GetString("Информация", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось отправить отзыв.
        /// </summary>
        public static string НеУдалосьОтправитьОтзыв {
            get {
                return ResourceManager.GetString("НеУдалосьОтправитьОтзыв", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отзыв о программе от.
        /// </summary>
        public static string ОтзывОПрограммеОт {
            get {
                return ResourceManager.GetString("ОтзывОПрограммеОт", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} Отзыв о программе от.
        /// </summary>
        public static string ОтзывОПрограммеОт_0_ {
            get {
                return ResourceManager.GetString("ОтзывОПрограммеОт_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить.
        /// </summary>
        public static string Отправить {
            get {
                return ResourceManager.GetString("Отправить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить отзыв....
        /// </summary>
        public static string ОтправитьОтзыв {
            get {
                return ResourceManager.GetString("ОтправитьОтзыв", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить разработчикам отзыв или предложение.
        /// </summary>
        public static string ОтправитьОтзывИлиПредложениеРазработчикам {
            get {
                return ResourceManager.GetString("ОтправитьОтзывИлиПредложениеРазработчикам", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отправить отчет об ошибке.
        /// </summary>
        public static string ОтправитьОтчетОбОшибке {
            get {
                return ResourceManager.GetString("ОтправитьОтчетОбОшибке", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последовательность действий.
        /// </summary>
        public static string ПоследовательностьДействий {
            get {
                return ResourceManager.GetString("ПоследовательностьДействий", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спасибо Вам за помощь в выявлении ошибок и в улучшении работы приложения!
        ///Ваше сообщение будет рассмотрено в максимально короткие сроки..
        /// </summary>
        public static string СпасибоЗаПомощь {
            get {
                return ResourceManager.GetString("СпасибоЗаПомощь", resourceCulture);
            }
        }
    }
}

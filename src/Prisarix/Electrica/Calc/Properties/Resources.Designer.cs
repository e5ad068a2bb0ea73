namespace Prisarix.Electrica.Calc.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возврat кэшированный ResourceManager, использованный в этом классе.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Prisarix.Electrica.Calc.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap BasePower {
            get {
                object obj = ResourceManager.GetObject("BasePower", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap DefaultPcResult {
            get {
                object obj = ResourceManager.GetObject("DefaultPcResult", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap DistributionNet {
            get {
                object obj = ResourceManager.GetObject("DistributionNet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap dotfield {
            get {
                object obj = ResourceManager.GetObject("dotfield", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap Emergency {
            get {
                object obj = ResourceManager.GetObject("Emergency", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap Lighting {
            get {
                object obj = ResourceManager.GetObject("Lighting", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap PcData {
            get {
                object obj = ResourceManager.GetObject("PcData", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap Power {
            get {
                object obj = ResourceManager.GetObject("Power", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap Room {
            get {
                object obj = ResourceManager.GetObject("Room", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Поиск ресурса типа System.Drawing.Bitmap, локализованного для языка ru-RU.
        /// </summary>
        internal static System.Drawing.Bitmap SupplyNet {
            get {
                object obj = ResourceManager.GetObject("SupplyNet", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}

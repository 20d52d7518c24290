namespace Localization {
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Localization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Быстрый просмотр.
        /// </summary>
        public static string БыстрыйПросмотр {
            get {
                return ResourceManager.GetString("БыстрыйПросмотр", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Внимание.
        /// </summary>
        public static string Внимание {
            get {
                return ResourceManager.GetString("Внимание", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выборка.
        /// </summary>
        public static string Выборка {
            get {
                return ResourceManager.GetString("Выборка", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гц.
        /// </summary>
        public static string Гц {
            get {
                return ResourceManager.GetString("Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить.
        /// </summary>
        public static string Добавить {
            get {
                return ResourceManager.GetString("Добавить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменить.
        /// </summary>
        public static string Изменить {
            get {
                return ResourceManager.GetString("Изменить", resourceCulture);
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
        ///   Ищет локализованную строку, похожую на Ошибка загрузки выборки: .
        /// </summary>
        public static string ОшибкаЗагрузкиВыборки {
            get {
                return ResourceManager.GetString("ОшибкаЗагрузкиВыборки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка загрузки паспорта.
        /// </summary>
        public static string ОшибкаЗагрузкиПаспорта {
            get {
                return ResourceManager.GetString("ОшибкаЗагрузкиПаспорта", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение.
        /// </summary>
        public static string Перемещение {
            get {
                return ResourceManager.GetString("Перемещение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверьте подключение прибора TIK (PION).
        /// </summary>
        public static string ПроверьтеПодключениеПрибораTIKPION {
            get {
                return ResourceManager.GetString("ПроверьтеПодключениеПрибораTIKPION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Расчеты.
        /// </summary>
        public static string Расчеты {
            get {
                return ResourceManager.GetString("Расчеты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал.
        /// </summary>
        public static string Сигнал {
            get {
                return ResourceManager.GetString("Сигнал", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал (*.dat)|*.dat.
        /// </summary>
        public static string СигналDatDat {
            get {
                return ResourceManager.GetString("СигналDatDat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скольжения.
        /// </summary>
        public static string Скольжения {
            get {
                return ResourceManager.GetString("Скольжения", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Скорость.
        /// </summary>
        public static string Скорость {
            get {
                return ResourceManager.GetString("Скорость", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тренд сигналов.
        /// </summary>
        public static string ТрендСигналов {
            get {
                return ResourceManager.GetString("ТрендСигналов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тренд спектров.
        /// </summary>
        public static string ТрендСпектров {
            get {
                return ResourceManager.GetString("ТрендСпектров", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string Удалить {
            get {
                return ResourceManager.GetString("Удалить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ускорение.
        /// </summary>
        public static string Ускорение {
            get {
                return ResourceManager.GetString("Ускорение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота, Гц.
        /// </summary>
        public static string ЧастотаГц {
            get {
                return ResourceManager.GetString("ЧастотаГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Чтение данных.
        /// </summary>
        public static string ЧтениеДанных {
            get {
                return ResourceManager.GetString("ЧтениеДанных", resourceCulture);
            }
        }
    }
}

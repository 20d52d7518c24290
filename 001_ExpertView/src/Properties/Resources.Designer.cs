namespace ExpertView.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ExpertView.Properties.Resources", typeof(Resources).Assembly);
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
        ///   Ищет локализованную строку, похожую на 1000Гц.
        /// </summary>
        public static string _1000Гц {
            get {
                return ResourceManager.GetString("_1000Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1/2 октавы.
        /// </summary>
        public static string _12Октавы {
            get {
                return ResourceManager.GetString("_12Октавы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1/3 октавы.
        /// </summary>
        public static string _13Октавы {
            get {
                return ResourceManager.GetString("_13Октавы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1Октава.
        /// </summary>
        public static string _1Октава {
            get {
                return ResourceManager.GetString("_1Октава", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 3000Гц.
        /// </summary>
        public static string _3000Гц {
            get {
                return ResourceManager.GetString("_3000Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 300Гц.
        /// </summary>
        public static string _300Гц {
            get {
                return ResourceManager.GetString("_300Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 5000Гц.
        /// </summary>
        public static string _5000Гц {
            get {
                return ResourceManager.GetString("_5000Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 500Гц.
        /// </summary>
        public static string _500Гц {
            get {
                return ResourceManager.GetString("_500Гц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на µМкм.
        /// </summary>
        public static string µМкм {
            get {
                return ResourceManager.GetString("µМкм", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFI: Internal (Inner) Race (Внутреннее кольцо).
        /// </summary>
        public static string BPFIВнутренняяОбойма {
            get {
                return ResourceManager.GetString("BPFIВнутренняяОбойма", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFI: Внутреннее кольцо.
        /// </summary>
        public static string BPFIВнутренняяОбоймаГц {
            get {
                return ResourceManager.GetString("BPFIВнутренняяОбоймаГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFI: Внутреннее кольцо.
        /// </summary>
        public static string BPFIВнутрОбойма {
            get {
                return ResourceManager.GetString("BPFIВнутрОбойма", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFO: External (Outer) Race (Внешнее кольцо).
        /// </summary>
        public static string BPFOВнешняяОбойма {
            get {
                return ResourceManager.GetString("BPFOВнешняяОбойма", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFO: Внешнее кольцо.
        /// </summary>
        public static string BPFOВнешняяОбоймаГц {
            get {
                return ResourceManager.GetString("BPFOВнешняяОбоймаГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BPFO: Наружная обойма.
        /// </summary>
        public static string BPFOНарОбойма {
            get {
                return ResourceManager.GetString("BPFOНарОбойма", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BSF: Rolling Element (Тела качения).
        /// </summary>
        public static string BSFТелаКачения {
            get {
                return ResourceManager.GetString("BSFТелаКачения", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на BSF: Тела качения.
        /// </summary>
        public static string BSFТелаКаченияГц {
            get {
                return ResourceManager.GetString("BSFТелаКаченияГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FTF: Cage (Сепаратор).
        /// </summary>
        public static string FTFСепаратор {
            get {
                return ResourceManager.GetString("FTFСепаратор", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на FTF: Сепаратор.
        /// </summary>
        public static string FTFСепараторГц {
            get {
                return ResourceManager.GetString("FTFСепараторГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на g.
        /// </summary>
        public static string G {
            get {
                return ResourceManager.GetString("G", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без фильтра.
        /// </summary>
        public static string БезФильтра {
            get {
                return ResourceManager.GetString("БезФильтра", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Боковые гармоники.
        /// </summary>
        public static string БоковыеГармоники {
            get {
                return ResourceManager.GetString("БоковыеГармоники", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виброперемещение.
        /// </summary>
        public static string Виброперемещение {
            get {
                return ResourceManager.GetString("Виброперемещение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виброскорость.
        /// </summary>
        public static string Виброскорость {
            get {
                return ResourceManager.GetString("Виброскорость", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виброускорение.
        /// </summary>
        public static string Виброускорение {
            get {
                return ResourceManager.GetString("Виброускорение", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В паспорте агрегата не указано количество зубцов. Нажмите &quot;да&quot;, если указать.
        /// </summary>
        public static string ВПаспортеАгрегатаНеУказаноКоличествоЗубцов {
            get {
                return ResourceManager.GetString("ВПаспортеАгрегатаНеУказаноКоличествоЗубцов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В паспорте агрегата не указано количество лопаток. Нажмите &quot;да&quot;, если указать.
        /// </summary>
        public static string ВПаспортеАгрегатаНеУказаноКоличествоЛопаток {
            get {
                return ResourceManager.GetString("ВПаспортеАгрегатаНеУказаноКоличествоЛопаток", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на В паспорте агрегата не указаны параметры подшипников. Нажмите &quot;да&quot;, если указать..
        /// </summary>
        public static string ВПаспортеАгрегатаНеУказаныПараметрыПодшипников {
            get {
                return ResourceManager.GetString("ВПаспортеАгрегатаНеУказаныПараметрыПодшипников", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время, с.
        /// </summary>
        public static string ВремяС {
            get {
                return ResourceManager.GetString("ВремяС", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите сигнал.
        /// </summary>
        public static string ВыберитеСигнал {
            get {
                return ResourceManager.GetString("ВыберитеСигнал", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выборка от .
        /// </summary>
        public static string ВыборкаОт {
            get {
                return ResourceManager.GetString("ВыборкаОт", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гармоника.
        /// </summary>
        public static string Гармоника {
            get {
                return ResourceManager.GetString("Гармоника", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гармоники,.
        /// </summary>
        public static string Гармоники {
            get {
                return ResourceManager.GetString("Гармоники", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гармоники отсюда.
        /// </summary>
        public static string ГармоникиОтсюдаПоказать {
            get {
                return ResourceManager.GetString("ГармоникиОтсюдаПоказать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Глубина модуляции.
        /// </summary>
        public static string ГлубинаМодуляции {
            get {
                return ResourceManager.GetString("ГлубинаМодуляции", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа выборок.
        /// </summary>
        public static string ГруппаВыборок {
            get {
                return ResourceManager.GetString("ГруппаВыборок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гц (основная).
        /// </summary>
        public static string ГцГармоника {
            get {
                return ResourceManager.GetString("ГцГармоника", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Данные.
        /// </summary>
        public static string Данные {
            get {
                return ResourceManager.GetString("Данные", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на дБ.
        /// </summary>
        public static string ДБ {
            get {
                return ResourceManager.GetString("ДБ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Детектор.
        /// </summary>
        public static string Детектор {
            get {
                return ResourceManager.GetString("Детектор", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить гармонику.
        /// </summary>
        public static string ДобавитьГармонику {
            get {
                return ResourceManager.GetString("ДобавитьГармонику", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на До Гц.
        /// </summary>
        public static string ДоГц {
            get {
                return ResourceManager.GetString("ДоГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дюйм/с.
        /// </summary>
        public static string ДюймС {
            get {
                return ResourceManager.GetString("ДюймС", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Единицы.
        /// </summary>
        public static string Единицы {
            get {
                return ResourceManager.GetString("Единицы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка выборки.
        /// </summary>
        public static string ЗагрузкаВыборки {
            get {
                return ResourceManager.GetString("ЗагрузкаВыборки", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузка паспорта.
        /// </summary>
        public static string ЗагрузкаПаспорта {
            get {
                return ResourceManager.GetString("ЗагрузкаПаспорта", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зубчатая (основная).
        /// </summary>
        public static string Зубчатая {
            get {
                return ResourceManager.GetString("Зубчатая", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Идет загрузка...
        /// </summary>
        public static string ИдетЗагрузка {
            get {
                return ResourceManager.GetString("ИдетЗагрузка", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каналы.
        /// </summary>
        public static string Каналы {
            get {
                return ResourceManager.GetString("Каналы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Постоянная составляющая.
        /// </summary>
        public static string Константа {
            get {
                return ResourceManager.GetString("Константа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Постоянная:.
        /// </summary>
        public static string Константа_ {
            get {
                return ResourceManager.GetString("Константа_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать.
        /// </summary>
        public static string Копировать {
            get {
                return ResourceManager.GetString("Копировать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логарифмическая.
        /// </summary>
        public static string ЛогШкала {
            get {
                return ResourceManager.GetString("ЛогШкала", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лопаточная (основная).
        /// </summary>
        public static string Лопаточная {
            get {
                return ResourceManager.GetString("Лопаточная", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лопаточная, Гц.
        /// </summary>
        public static string ЛопаточнаяГц {
            get {
                return ResourceManager.GetString("ЛопаточнаяГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Гц (масляная).
        /// </summary>
        public static string Масляная {
            get {
                return ResourceManager.GetString("Масляная", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Масштаб.
        /// </summary>
        public static string Масштаб {
            get {
                return ResourceManager.GetString("Масштаб", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мил.
        /// </summary>
        public static string Мил {
            get {
                return ResourceManager.GetString("Мил", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на мм/с.
        /// </summary>
        public static string МмС {
            get {
                return ResourceManager.GetString("МмС", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Мощность в полосах.
        /// </summary>
        public static string МощностьВПолосах {
            get {
                return ResourceManager.GetString("МощностьВПолосах", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на м/с.
        /// </summary>
        public static string МС {
            get {
                return ResourceManager.GetString("МС", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Некоторые выборки не содержат данных для указанных точки и направления или частоты выборок не совпадают.
        /// </summary>
        public static string НекоторыеВыборкиНеСодержатДанныхДляУказанныхТочкиИНаправленияИлиЧастотыВыборокНеСовпадают {
            get {
                return ResourceManager.GetString("НекоторыеВыборкиНеСодержатДанныхДляУказанныхТочкиИНаправленияИлиЧастотыВыборокНеСовп" +
                        "адают", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет данных.
        /// </summary>
        public static string НетДанных {
            get {
                return ResourceManager.GetString("НетДанных", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оборотная (основная).
        /// </summary>
        public static string Оборотная {
            get {
                return ResourceManager.GetString("Оборотная", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оборотная, Гц.
        /// </summary>
        public static string ОборотнаяГц {
            get {
                return ResourceManager.GetString("ОборотнаяГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оборотная частота.
        /// </summary>
        public static string ОборотнаяЧастота {
            get {
                return ResourceManager.GetString("ОборотнаяЧастота", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Опорный спектр.
        /// </summary>
        public static string ОпорныйСпектр {
            get {
                return ResourceManager.GetString("ОпорныйСпектр", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на От УГц.
        /// </summary>
        public static string ОтГц {
            get {
                return ResourceManager.GetString("ОтГц", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открытие выборок.
        /// </summary>
        public static string ОткрытиеВыборок {
            get {
                return ResourceManager.GetString("ОткрытиеВыборок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить все масштабирование/панорамирование.
        /// </summary>
        public static string ОтменитьВсёМасштабированиеПанорамирование {
            get {
                return ResourceManager.GetString("ОтменитьВсёМасштабированиеПанорамирование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить последнее масштабирование.
        /// </summary>
        public static string ОтменитьПоследнееМасштабирование {
            get {
                return ResourceManager.GetString("ОтменитьПоследнееМасштабирование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить.
        /// </summary>
        public static string Очистить {
            get {
                return ResourceManager.GetString("Очистить", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка создания временных файлов.
        /// </summary>
        public static string ОшибкаСозданияВременныхФайлов {
            get {
                return ResourceManager.GetString("ОшибкаСозданияВременныхФайлов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметр.
        /// </summary>
        public static string Параметр {
            get {
                return ResourceManager.GetString("Параметр", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры страницы.
        /// </summary>
        public static string ПараметрыСтраницы {
            get {
                return ResourceManager.GetString("ПараметрыСтраницы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать.
        /// </summary>
        public static string Печать {
            get {
                return ResourceManager.GetString("Печать", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пик.
        /// </summary>
        public static string Пик {
            get {
                return ResourceManager.GetString("Пик", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пик-пик.
        /// </summary>
        public static string ПикПик {
            get {
                return ResourceManager.GetString("ПикПик", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подготовка элементов управления....
        /// </summary>
        public static string ПодготовкаЭлементовУправления {
            get {
                return ResourceManager.GetString("ПодготовкаЭлементовУправления", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Полосы частот.
        /// </summary>
        public static string ПолосыЧастот {
            get {
                return ResourceManager.GetString("ПолосыЧастот", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Построение графиков.
        /// </summary>
        public static string ПостроениеГрафиков {
            get {
                return ResourceManager.GetString("ПостроениеГрафиков", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предел.
        /// </summary>
        public static string Предел {
            get {
                return ResourceManager.GetString("Предел", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Преобразования.
        /// </summary>
        public static string Преобразования {
            get {
                return ResourceManager.GetString("Преобразования", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить рисунок как.
        /// </summary>
        public static string РисунокСохранитьКак {
            get {
                return ResourceManager.GetString("РисунокСохранитьКак", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на СКЗ.
        /// </summary>
        public static string СКЗ {
            get {
                return ResourceManager.GetString("СКЗ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спектр.
        /// </summary>
        public static string Спектр {
            get {
                return ResourceManager.GetString("Спектр", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спектр огибающей.
        /// </summary>
        public static string СпектрОгибающей {
            get {
                return ResourceManager.GetString("СпектрОгибающей", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Список частот.
        /// </summary>
        public static string СписокЧастот {
            get {
                return ResourceManager.GetString("СписокЧастот", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тренд.
        /// </summary>
        public static string Тренд {
            get {
                return ResourceManager.GetString("Тренд", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить масштаб по умолчанию.
        /// </summary>
        public static string УстановитьМасштабПоУмолчанию {
            get {
                return ResourceManager.GetString("УстановитьМасштабПоУмолчанию", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить опорный спектр по умолчанию.
        /// </summary>
        public static string УстановитьОпорныйСпектрПоУмолчанию {
            get {
                return ResourceManager.GetString("УстановитьОпорныйСпектрПоУмолчанию", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фаза.
        /// </summary>
        public static string Фаза {
            get {
                return ResourceManager.GetString("Фаза", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота.
        /// </summary>
        public static string Частота {
            get {
                return ResourceManager.GetString("Частота", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Частота:.
        /// </summary>
        public static string Частота_ {
            get {
                return ResourceManager.GetString("Частота_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Электромагн (основная).
        /// </summary>
        public static string Электромагн {
            get {
                return ResourceManager.GetString("Электромагн", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Электромагнитная, Гц.
        /// </summary>
        public static string ЭлектромагнитнаяГц {
            get {
                return ResourceManager.GetString("ЭлектромагнитнаяГц", resourceCulture);
            }
        }
    }
}

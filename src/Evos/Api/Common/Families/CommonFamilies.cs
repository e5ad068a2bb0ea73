using System.Collections.Generic;
using Evos.Api.Model;
using Evos.CommonValueObjects;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.Electricity;
using Prisarix.Common.ValueObjects.Lighting;

namespace Evos.Api.Common.Families;

/// <summary>
/// The catalog families every product may carry: its manufacturer, sizes, electrical ratings,
/// protection classes and so on. Each family is known by its name and lists its properties.
/// </summary>
public static class CommonFamilies
{
    /// <summary> The explosion protection of a catalog item. </summary>
    public static КаталогВзрывозащитаFamily КаталогВзрывозащита { get; } = new КаталогВзрывозащитаFamily();

    /// <summary> A switch of the catalog. </summary>
    public static КаталогВыключательFamily КаталогВыключатель { get; } = new КаталогВыключательFamily();

    /// <summary> A product of the catalog. </summary>
    public static КаталогИзделиеFamily КаталогИзделие { get; } = new КаталогИзделиеFamily();

    /// <summary> A light source with an emergency power unit. </summary>
    public static КаталогИсточникСветаСБапFamily КаталогИсточникСветаСБап { get; } = new КаталогИсточникСветаСБапFamily();

    /// <summary> A cable tray of the catalog. </summary>
    public static КаталогКабельныйЛотокFamily КаталогКабельныйЛоток { get; } = new КаталогКабельныйЛотокFamily();

    /// <summary> The climatic version of a catalog item. </summary>
    public static КаталогКлиматическоеИсполнениеFamily КаталогКлиматическоеИсполнение { get; } = new КаталогКлиматическоеИсполнениеFamily();

    /// <summary> The largest conductor a catalog item takes. </summary>
    public static КаталогМаксимальноеСечениеПроводникаFamily КаталогМаксимальноеСечениеПроводника { get; } = new КаталогМаксимальноеСечениеПроводникаFamily();

    /// <summary> A luminaire with an emergency power unit. </summary>
    public static КаталогОсветительныйПриборСБапFamily КаталогОсветительныйПриборСБап { get; } = new КаталогОсветительныйПриборСБапFamily();

    /// <summary> A changeover switch of the catalog. </summary>
    public static КаталогПереключательFamily КаталогПереключатель { get; } = new КаталогПереключательFamily();

    /// <summary> The manufacturer of a catalog item. </summary>
    public static КаталогПроизводительFamily КаталогПроизводитель { get; } = new КаталогПроизводительFamily();

    /// <summary> The height and width of a catalog item. </summary>
    public static КаталогРазмерыВысотаХШиринаFamily КаталогРазмерыВысотаХШирина { get; } = new КаталогРазмерыВысотаХШиринаFamily();

    /// <summary> The diameter of a catalog item. </summary>
    public static КаталогРазмерыДиаметрFamily КаталогРазмерыДиаметр { get; } = new КаталогРазмерыДиаметрFamily();

    /// <summary> The length (depth) of a catalog item. </summary>
    public static КаталогРазмерыДлинаГлубинаFamily КаталогРазмерыДлинаГлубина { get; } = new КаталогРазмерыДлинаГлубинаFamily();

    /// <summary> The angle of a catalog item. </summary>
    public static КаталогРазмерыУголFamily КаталогРазмерыУгол { get; } = new КаталогРазмерыУголFamily();

    /// <summary> A socket of the catalog. </summary>
    public static КаталогРозеткаFamily КаталогРозетка { get; } = new КаталогРозеткаFamily();

    /// <summary> How a catalog item appears in the specification. </summary>
    public static КаталогСпецификацияFamily КаталогСпецификация { get; } = new КаталогСпецификацияFamily();

    /// <summary> The impact protection (IK) of a catalog item. </summary>
    public static КаталогСтепеньЗащитыIkFamily КаталогСтепеньЗащитыIk { get; } = new КаталогСтепеньЗащитыIkFamily();

    /// <summary> The ingress protection (IP) of a catalog item. </summary>
    public static КаталогСтепеньЗащитыIpFamily КаталогСтепеньЗащитыIp { get; } = new КаталогСтепеньЗащитыIpFamily();

    /// <summary> An electric motor of the catalog. </summary>
    public static КаталогЭлектрическийДвигательFamily КаталогЭлектрическийДвигатель { get; } = new КаталогЭлектрическийДвигательFamily();

    /// <summary> AC electrical equipment of the catalog. </summary>
    public static КаталогЭлектрооборудованиеПеременногоТокаFamily КаталогЭлектрооборудованиеПеременногоТока { get; } = new КаталогЭлектрооборудованиеПеременногоТокаFamily();

    /// <summary> An AC electrical load of the catalog. </summary>
    public static КаталогЭлектроприемникПеременногоТокаFamily КаталогЭлектроприемникПеременногоТока { get; } = new КаталогЭлектроприемникПеременногоТокаFamily();

    /// <summary> A wiring device of the catalog. </summary>
    public static КаталогЭлектроустановочноеИзделиеFamily КаталогЭлектроустановочноеИзделие { get; } = new КаталогЭлектроустановочноеИзделиеFamily();

    /// <summary> The family: the explosion protection of a catalog item. </summary>
    public sealed class КаталогВзрывозащитаFamily : ExchangeFamilyDescription
    {
        internal КаталогВзрывозащитаFamily() : base(nameof(КаталогВзрывозащита))
        {
            ВидВзрывозащиты = CustomEnumProperty(nameof(ВидВзрывозащиты));
            ГруппаЭлектрооборудования = CustomEnumProperty(nameof(ГруппаЭлектрооборудования));
            МаркировкаВзрывозащиты = Property<string>(nameof(МаркировкаВзрывозащиты));
            ТемпературныйКласс = CustomEnumProperty(nameof(ТемпературныйКласс), "T1", "T2", "T3", "T4", "T5", "T6");
            УровеньВзрывозащиты = CustomEnumProperty(nameof(УровеньВзрывозащиты));
        }

        /// <summary> The kind of explosion protection. </summary>
        public IExchangeCustomEnumPropertyDescription ВидВзрывозащиты { get; }

        /// <summary> The group of the electrical equipment. </summary>
        public IExchangeCustomEnumPropertyDescription ГруппаЭлектрооборудования { get; }

        /// <summary> The marking of the explosion protection. </summary>
        public IExchangePropertyDescription<string> МаркировкаВзрывозащиты { get; }

        /// <summary> The temperature class. </summary>
        public IExchangeCustomEnumPropertyDescription ТемпературныйКласс { get; }

        /// <summary> The level of explosion protection. </summary>
        public IExchangeCustomEnumPropertyDescription УровеньВзрывозащиты { get; }
    }

    /// <summary> The family: a switch of the catalog. </summary>
    public sealed class КаталогВыключательFamily : ExchangeFamilyDescription
    {
        internal КаталогВыключательFamily() : base(nameof(КаталогВыключатель))
        {
            КоличествоКлавишВыключателя = Property<uint>(nameof(КоличествоКлавишВыключателя));
        }

        /// <summary> The number of keys of the switch. </summary>
        public IExchangePropertyDescription<uint> КоличествоКлавишВыключателя { get; }
    }

    /// <summary> The family: a product of the catalog. </summary>
    public sealed class КаталогИзделиеFamily : ExchangeFamilyDescription
    {
        internal КаталогИзделиеFamily() : base(nameof(КаталогИзделие))
        {
            ЕдиницаИзмерения = CustomEnumProperty(nameof(ЕдиницаИзмерения), "шт", "м");
            МассаЕдиницы = Property<Weight>(nameof(МассаЕдиницы));
            НаименованиеИзделия = Property<string>(nameof(НаименованиеИзделия));
            НормативныйДокумент = Property<string>(nameof(НормативныйДокумент));
            Серия = Property<string>(nameof(Серия));
        }

        /// <summary> The unit the product is counted in: pieces, or metres for a linear product. </summary>
        public IExchangeCustomEnumPropertyDescription ЕдиницаИзмерения { get; }

        /// <summary> The mass of one unit. </summary>
        public IExchangePropertyDescription<Weight> МассаЕдиницы { get; }

        /// <summary> The name of the product. </summary>
        public IExchangePropertyDescription<string> НаименованиеИзделия { get; }

        /// <summary> The standard the product complies with. </summary>
        public IExchangePropertyDescription<string> НормативныйДокумент { get; }

        /// <summary> The series of the product. </summary>
        public IExchangePropertyDescription<string> Серия { get; }
    }

    /// <summary> The family: a light source with an emergency power unit. </summary>
    public sealed class КаталогИсточникСветаСБапFamily : ExchangeFamilyDescription
    {
        internal КаталогИсточникСветаСБапFamily() : base(nameof(КаталогИсточникСветаСБап))
        {
            СветовойПотокВАварийномРежиме = Property<LuminousFlux>(nameof(СветовойПотокВАварийномРежиме));
        }

        /// <summary> The luminous flux in the emergency mode. </summary>
        public IExchangePropertyDescription<LuminousFlux> СветовойПотокВАварийномРежиме { get; }
    }

    /// <summary> The family: a cable tray of the catalog. </summary>
    public sealed class КаталогКабельныйЛотокFamily : ExchangeFamilyDescription
    {
        internal КаталогКабельныйЛотокFamily() : base(nameof(КаталогКабельныйЛоток))
        {
            ТипЛотка = CustomEnumProperty(nameof(ТипЛотка), "Неперфорированный", "Перфорированный", "Проволочный", "Лестничный", "Не определен");
        }

        /// <summary> The type of the tray. </summary>
        public IExchangeCustomEnumPropertyDescription ТипЛотка { get; }
    }

    /// <summary> The family: the climatic version of a catalog item. </summary>
    public sealed class КаталогКлиматическоеИсполнениеFamily : ExchangeFamilyDescription
    {
        internal КаталогКлиматическоеИсполнениеFamily() : base(nameof(КаталогКлиматическоеИсполнение))
        {
            КатегорияРазмещения = CustomEnumProperty(nameof(КатегорияРазмещения));
            КлиматическоеИсполнение = CustomEnumProperty(nameof(КлиматическоеИсполнение));
        }

        /// <summary> The placement category. </summary>
        public IExchangeCustomEnumPropertyDescription КатегорияРазмещения { get; }

        /// <summary> The climatic version. </summary>
        public IExchangeCustomEnumPropertyDescription КлиматическоеИсполнение { get; }
    }

    /// <summary> The family: the largest conductor a catalog item takes. </summary>
    public sealed class КаталогМаксимальноеСечениеПроводникаFamily : ExchangeFamilyDescription
    {
        internal КаталогМаксимальноеСечениеПроводникаFamily() : base(nameof(КаталогМаксимальноеСечениеПроводника))
        {
            МаксимальноеСечениеПодключаемогоПроводника = Property<Area>(nameof(МаксимальноеСечениеПодключаемогоПроводника));
        }

        /// <summary> The largest section of a conductor that can be connected. </summary>
        public IExchangePropertyDescription<Area> МаксимальноеСечениеПодключаемогоПроводника { get; }
    }

    /// <summary> The family: a luminaire with an emergency power unit. </summary>
    public sealed class КаталогОсветительныйПриборСБапFamily : ExchangeFamilyDescription
    {
        internal КаталогОсветительныйПриборСБапFamily() : base(nameof(КаталогОсветительныйПриборСБап))
        {
            ВремяРаботыВАварийномРежиме = Property<Time>(nameof(ВремяРаботыВАварийномРежиме));
        }

        /// <summary> How long it works in the emergency mode. </summary>
        public IExchangePropertyDescription<Time> ВремяРаботыВАварийномРежиме { get; }
    }

    /// <summary> The family: a changeover switch of the catalog. </summary>
    public sealed class КаталогПереключательFamily : ExchangeFamilyDescription
    {
        internal КаталогПереключательFamily() : base(nameof(КаталогПереключатель))
        {
            КоличествоКлавишПереключателя = Property<uint>(nameof(КоличествоКлавишПереключателя));
        }

        /// <summary> The number of keys of the switch. </summary>
        public IExchangePropertyDescription<uint> КоличествоКлавишПереключателя { get; }
    }

    /// <summary> The family: the manufacturer of a catalog item. </summary>
    public sealed class КаталогПроизводительFamily : ExchangeFamilyDescription
    {
        internal КаталогПроизводительFamily() : base(nameof(КаталогПроизводитель))
        {
            WebСсылкаНаСтраницуСОписанием = Property<UrlString>(nameof(WebСсылкаНаСтраницуСОписанием));
            АртикулПроизводителя = Property<string>(nameof(АртикулПроизводителя));
            Производитель = Property<string>(nameof(Производитель));
        }

        /// <summary> The web page that describes the item. </summary>
        public IExchangePropertyDescription<UrlString> WebСсылкаНаСтраницуСОписанием { get; }

        /// <summary> The manufacturer's article number. </summary>
        public IExchangePropertyDescription<string> АртикулПроизводителя { get; }

        /// <summary> The manufacturer. </summary>
        public IExchangePropertyDescription<string> Производитель { get; }
    }

    /// <summary> The family: the height and width of a catalog item. </summary>
    public sealed class КаталогРазмерыВысотаХШиринаFamily : ExchangeFamilyDescription
    {
        internal КаталогРазмерыВысотаХШиринаFamily() : base(nameof(КаталогРазмерыВысотаХШирина))
        {
            Высота = Property<Length>(nameof(Высота));
            Ширина = Property<Length>(nameof(Ширина));
        }

        /// <summary> The height. </summary>
        public IExchangePropertyDescription<Length> Высота { get; }

        /// <summary> The width. </summary>
        public IExchangePropertyDescription<Length> Ширина { get; }
    }

    /// <summary> The family: the diameter of a catalog item. </summary>
    public sealed class КаталогРазмерыДиаметрFamily : ExchangeFamilyDescription
    {
        internal КаталогРазмерыДиаметрFamily() : base(nameof(КаталогРазмерыДиаметр))
        {
            Диаметр = Property<Length>(nameof(Диаметр));
        }

        /// <summary> The diameter. </summary>
        public IExchangePropertyDescription<Length> Диаметр { get; }
    }

    /// <summary> The family: the length (depth) of a catalog item. </summary>
    public sealed class КаталогРазмерыДлинаГлубинаFamily : ExchangeFamilyDescription
    {
        internal КаталогРазмерыДлинаГлубинаFamily() : base(nameof(КаталогРазмерыДлинаГлубина))
        {
            ДлинаГлубина = Property<Length>(nameof(ДлинаГлубина));
        }

        /// <summary> The length or depth. </summary>
        public IExchangePropertyDescription<Length> ДлинаГлубина { get; }
    }

    /// <summary> The family: the angle of a catalog item. </summary>
    public sealed class КаталогРазмерыУголFamily : ExchangeFamilyDescription
    {
        internal КаталогРазмерыУголFamily() : base(nameof(КаталогРазмерыУгол))
        {
            Угол = Property<PrincipalAngle>(nameof(Угол));
        }

        /// <summary> The angle. </summary>
        public IExchangePropertyDescription<PrincipalAngle> Угол { get; }
    }

    /// <summary> The family: a socket of the catalog. </summary>
    public sealed class КаталогРозеткаFamily : ExchangeFamilyDescription
    {
        internal КаталогРозеткаFamily() : base(nameof(КаталогРозетка))
        {
            КоличествоРозеточныхЧастей = Property<uint>(nameof(КоличествоРозеточныхЧастей));
        }

        /// <summary> The number of socket outlets. </summary>
        public IExchangePropertyDescription<uint> КоличествоРозеточныхЧастей { get; }
    }

    /// <summary> The family: how a catalog item appears in the specification. </summary>
    public sealed class КаталогСпецификацияFamily : ExchangeFamilyDescription
    {
        internal КаталогСпецификацияFamily() : base(nameof(КаталогСпецификация))
        {
            ОписаниеВСпецификации = Property<string>(nameof(ОписаниеВСпецификации));
        }

        /// <summary> The description in the specification. </summary>
        public IExchangePropertyDescription<string> ОписаниеВСпецификации { get; }
    }

    /// <summary> The family: the impact protection (IK) of a catalog item. </summary>
    public sealed class КаталогСтепеньЗащитыIkFamily : ExchangeFamilyDescription
    {
        internal КаталогСтепеньЗащитыIkFamily() : base(nameof(КаталогСтепеньЗащитыIk))
        {
            СтепеньЗащитыIk = CustomEnumProperty(nameof(СтепеньЗащитыIk));
        }

        /// <summary> The IK code. </summary>
        public IExchangeCustomEnumPropertyDescription СтепеньЗащитыIk { get; }
    }

    /// <summary> The family: the ingress protection (IP) of a catalog item. </summary>
    public sealed class КаталогСтепеньЗащитыIpFamily : ExchangeFamilyDescription
    {
        internal КаталогСтепеньЗащитыIpFamily() : base(nameof(КаталогСтепеньЗащитыIp))
        {
            СтепеньЗащитыIp = CustomEnumProperty(nameof(СтепеньЗащитыIp));
        }

        /// <summary> The IP code. </summary>
        public IExchangeCustomEnumPropertyDescription СтепеньЗащитыIp { get; }
    }

    /// <summary> The family: an electric motor of the catalog. </summary>
    public sealed class КаталогЭлектрическийДвигательFamily : ExchangeFamilyDescription
    {
        internal КаталогЭлектрическийДвигательFamily() : base(nameof(КаталогЭлектрическийДвигатель))
        {
            Кпд = Property<ZeroToOneScalar>(nameof(Кпд));
        }

        /// <summary> The efficiency. </summary>
        public IExchangePropertyDescription<ZeroToOneScalar> Кпд { get; }
    }

    /// <summary> The family: aC electrical equipment of the catalog. </summary>
    public sealed class КаталогЭлектрооборудованиеПеременногоТокаFamily : ExchangeFamilyDescription
    {
        internal КаталогЭлектрооборудованиеПеременногоТокаFamily() : base(nameof(КаталогЭлектрооборудованиеПеременногоТока))
        {
            КоличествоПолюсов = CustomEnumProperty(nameof(КоличествоПолюсов));
            НоминальноеРабочееНапряжениеUn = Property<Voltage>(nameof(НоминальноеРабочееНапряжениеUn));
            НоминальныйТокIn = Property<Current>(nameof(НоминальныйТокIn));
        }

        /// <summary> The number of poles. </summary>
        public IExchangeCustomEnumPropertyDescription КоличествоПолюсов { get; }

        /// <summary> The rated operating voltage. </summary>
        public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; }

        /// <summary> The rated current. </summary>
        public IExchangePropertyDescription<Current> НоминальныйТокIn { get; }
    }

    /// <summary> The family: an AC electrical load of the catalog. </summary>
    public sealed class КаталогЭлектроприемникПеременногоТокаFamily : ExchangeFamilyDescription
    {
        internal КаталогЭлектроприемникПеременногоТокаFamily() : base(nameof(КаталогЭлектроприемникПеременногоТока))
        {
            КоличествоФаз = CustomEnumProperty(nameof(КоличествоФаз));
            КоэффициентМощностиCosϕ = Property<ZeroToOneScalar>(nameof(КоэффициентМощностиCosϕ));
            НоминальноеРабочееНапряжениеUn = Property<Voltage>(nameof(НоминальноеРабочееНапряжениеUn));
            ОтношениеПусковогоТокаКНоминальномуKstart = Property<NonNegativeScalar>(nameof(ОтношениеПусковогоТокаКНоминальномуKstart));
            УстановленнаяМощностьPinst = Property<Power>(nameof(УстановленнаяМощностьPinst));
        }

        /// <summary> The number of phases. </summary>
        public IExchangeCustomEnumPropertyDescription КоличествоФаз { get; }

        /// <summary> The power factor. </summary>
        public IExchangePropertyDescription<ZeroToOneScalar> КоэффициентМощностиCosϕ { get; }

        /// <summary> The rated operating voltage. </summary>
        public IExchangePropertyDescription<Voltage> НоминальноеРабочееНапряжениеUn { get; }

        /// <summary> The ratio of the starting current to the rated current. </summary>
        public IExchangePropertyDescription<NonNegativeScalar> ОтношениеПусковогоТокаКНоминальномуKstart { get; }

        /// <summary> The installed power. </summary>
        public IExchangePropertyDescription<Power> УстановленнаяМощностьPinst { get; }
    }

    /// <summary> The family: a wiring device of the catalog. </summary>
    public sealed class КаталогЭлектроустановочноеИзделиеFamily : ExchangeFamilyDescription
    {
        internal КаталогЭлектроустановочноеИзделиеFamily() : base(nameof(КаталогЭлектроустановочноеИзделие))
        {
            СпособУстановки = CustomEnumProperty(nameof(СпособУстановки));
        }

        /// <summary> The way it is installed. </summary>
        public IExchangeCustomEnumPropertyDescription СпособУстановки { get; }
    }
}

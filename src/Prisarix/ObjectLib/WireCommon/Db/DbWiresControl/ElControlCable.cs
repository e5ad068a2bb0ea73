/*
 * Database record for a control cable, hidden from the visible data types and marked obsolete.
 * Attributes on its properties drive property-page editing, catalog product export and
 * specification output. Most fields are plain settable properties. The specification text is
 * computed from the wire mark's spec comment, the thread type and ThreadLabel. Both WireMark and
 * CordCount feed the Category string, and both are stored through SetCategoryChangedValue rather
 * than by plain assignment. A single static EmptyObjRef is shared by the whole type.
 */
using Prisarix.CAE.Db.Evos;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using System.Drawing.Design;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data.UI;
using System;
using System.Collections.Generic;
using Prisarix.Extensions;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Platform.Localization;
using ComponentModel = System.ComponentModel;
using Prisarix.Data;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Controls.UI;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWiresControl
{    
    [DataType(
        Text = WireCommonLocalizationDictionary.КабелиИПроводаКонтрольные,
        Name = "ElControlCabel",
        Category = WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция,
        Visible = false)]
    [EvosProduct(typeof(DbDefaultLinearEvosProductPublisher<object>))]
    [DbConverter(typeof(OldControlWireTableConverter))]
    [Obsolete]
    sealed class ElControlCable : 
        DbObject, ICategoryProvider, ComponentModel.INotifyPropertyChanged, IDbCable, IDbSpecificationObject, IDbIdProvider, IUrlProvider
    {
        /// <summary>
        /// A null mark makes Category return "-" and DbMarkName return empty, and it makes the
        /// description fall back to the localized control-cable text.
        /// </summary>
        private ElControlWireMark _wireMark;
        private int _cordCount;
        /// <summary>
        /// Both fields start at 1.0, and this matches the DefaultValue given on CountPerBox.
        /// </summary>
        private double _minBendRadius = 1.0;
        private double _countPerBox = 1.0;

        /// <summary>
        /// Stores the object in the static EmptyObjRef, so every call from any instance overwrites
        /// the one reference shared by the type.
        /// </summary>
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        public static IDbObject EmptyObjRef { get; private set; }

        [Property(
            Text = PlatformLocalizationDictionary.Код,
            Category = PlatformLocalizationDictionary.БазаДанных,
            HasResetMenuItem = true,
            ReadOnly = false)]
        [PropPageButtonAttribute(
            Text = PlatformLocalizationDictionary.Код,
            Icon = Prisarix.Data.Images.DbEdit,
            HandlerType = typeof(DbIdEditorButtonHandler))]
        [ComponentModel.RefreshProperties(ComponentModel.RefreshProperties.All)]
        [ComponentModel.Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
        [ComponentModel.TypeConverter(typeof(DbIdConverter))]
        public new int DbId
        {
            get => base.DbId;
            set => base.DbId = value;
        }

        [PropertyOrder(101)]
        [DataFieldParent(
            Text = PlatformLocalizationDictionary.Маркировка,
            Name = "wireMark",
            Category = PlatformLocalizationDictionary.Идентификация)]
        public ElControlWireMark WireMark
        {
            get => _wireMark;
            set => SetCategoryChangedValue(ref _wireMark, value);
        }

        /// <summary>
        /// Both accessors pass through to AutoDbSpecDescription. Its setter discards the value, so
        /// reading always gives the computed text and assigning changes nothing.
        /// </summary>
        public string DbSpecDescription
        {
            get=>AutoDbSpecDescription;
            set =>AutoDbSpecDescription=value;
        }

        [PropertyOrder(103)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ОписаниеВСпецификаци,
            Name = "AutoDbSpecDescription",
            Category = PlatformLocalizationDictionary.Идентификация,
            ReadOnly = true,
            MaxLength = 4096)]
        public string AutoDbSpecDescription
        {
            // Builds the text as the spec comment (or the localized control-cable text when there
            // is none), then ", c ", then a single-wire or multi-wire phrase for those two thread
            // types, then ThreadLabel. For example, a mark with an empty SpecСomment,
            // SINGLE_THREAD and label "4x1.5" gives the localized cable text + ", c " + the
            // single-wire phrase + "4x1.5". The result always contains ", c ", so it is never
            // empty.
            get
            {
                string value = string.Empty;
                if (WireMark != null)
                {
                    value = WireMark.SpecСomment;
                }
                
                if (string.IsNullOrEmpty(value))
                {
                    value = LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.КабельКонтрольный);
                }

                value += ", c ";

                switch (ThreadType)
                {
                    case ElWireThreadType.SINGLE_THREAD:
                        value += LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.ОднопроволочнымиЖиламиСечением);
                        break;
                    case ElWireThreadType.MULTY_THREAD:
                        value += LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.МногопроволочнымиЖиламиСечением);
                        break;
                }

                
                value += ThreadLabel;

                return value;
            }
            // The value is thrown away because the text is always recomputed from WireMark,
            // ThreadType and ThreadLabel.
            set
            {
                return;
            }
        }

        [SpecField(Text = "DbSpecDescription/AutoDbSpecDescription/DbName [Empty]")]
        public string DbSpecDescriptionOrDbName
        {
            // Both description branches require a wire mark and a non-empty ThreadLabel, and both
            // return the computed description. If either is missing, DbName is used instead, so a
            // cable with a mark but an empty ThreadLabel reports its designation.
            get
            {
                if ((WireMark != null) && (!string.IsNullOrEmpty(ThreadLabel)) && (!string.IsNullOrEmpty(this.DbSpecDescription)))
                {
                    return this.DbSpecDescription;
                }
                else if ((WireMark != null)&&(!string.IsNullOrEmpty(ThreadLabel)))
                {
                    return this.AutoDbSpecDescription;
                }
                else
                {
                    return this.DbName;
                }
            }
        }

        [PropertyOrder(100)]
        [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter))]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.Обозначение,
            Name = "Name",
            Main = true,
            Category = PlatformLocalizationDictionary.Идентификация)]
        public override string DbName
        {
            // Starts as an empty string. ToString and the specification fallback both return it.
            get;
            set;
        } = string.Empty;

        [PropertyOrder(102)]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.Наименование,
            EditorType = (typeof(MultilineEditor)),
            Name = "Description",
            Category = PlatformLocalizationDictionary.Идентификация,
            MaxLength = 4096)]
        public string DbDescription
        {
            get;
            set;
        } = string.Empty;

        [PropertyOrder(105)]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.Артикул,
            Name = "Code",
            Category = PlatformLocalizationDictionary.Идентификация)]
        [EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
        public string DbCode
        {
            // DbCode, Manufacturer and Url have no initializer, so they start as null.
            get;
            set;
        }

        [PropertyOrder(106)]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.Производитель,
            Name = "Manufacturer",
            Category = PlatformLocalizationDictionary.Идентификация)]
        [EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
        public string Manufacturer
        {
            get;
            set;
        }

        [PropertyOrder(107)]
        [DataFieldPrimitive(
            Text = PlatformLocalizationDictionary.ВебСсылка,
            Description = PlatformLocalizationDictionary.УРЛИконке,
            Name = "Url",
            Category = PlatformLocalizationDictionary.Идентификация,
            EditorType = typeof(UrlEditor)
            )]
        [EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter))]
        public string Url
        {
            get;
            set;
        }

        #region Параметры кабеля

        [PropertyOrder(200)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.КоличествоЖил, 
            Name = "CordCount",
            Category = PlatformLocalizationDictionary.ЭлектрическиеПараметры)]
        public int CordCount
        {
            // Routed through SetCategoryChangedValue because the core count forms the second half
            // of the Category string.
            get => _cordCount;
            set => SetCategoryChangedValue(ref _cordCount, value);
        }

        [PropertyOrder(201)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.СечениеЖил,
            Name = "CordSection",
            Category = PlatformLocalizationDictionary.ЭлектрическиеПараметры)]
        public double CordSection
        {
            get;
            set;
        }

        [PropertyOrder(202)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ОбозначениеПроводников,
            Name = "ThreadLabel",
            Category = PlatformLocalizationDictionary.ЭлектрическиеПараметры)]
        public string ThreadLabel
        {
            // Appended unchanged to the computed description. When it is null or empty,
            // DbSpecDescriptionOrDbName falls back to DbName.
            get;
            set;
        }
        #endregion

        #region Технические характеристики кабеля

        [PropertyOrder(300)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.СтруктураЖилы,
            Category = PlatformLocalizationDictionary.МеханическиеПараметры,
            DefaultValue = ElWireThreadType.SINGLE_THREAD)]
        public ElWireThreadType ThreadType
        {
            get;
            set;
        }

        [PropertyOrder(301)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ДиаметрКабеля_Мм,
            Name = "CableDiameter",
            Category = PlatformLocalizationDictionary.МеханическиеПараметры)]
        public double Diameter
        {
            get;
            set;
        }

        [PropertyOrder(303)]
        public double IsolationThickness
        {
            get;
            set;
        }

        [PropertyOrder(304)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.ПогоннаяМасса_Кг_км,
            Name = "Mass",
            Category = PlatformLocalizationDictionary.МеханическиеПараметры)]
        [EvosProperty(typeof(EvosProductMassInKgPropertySetter))]
        public string Mass
        {
            // Kept as a string rather than a number. It is exported to the catalog through the
            // mass-in-kilograms property setter.
            get;
            set;
        }

        [PropertyOrder(302)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.Крат_Мин_РадиусаИзгибаКДиаметруКабеля_R_D__О_е_,
            Description = WireCommonLocalizationDictionary.КратностьМинимальногоРадиусаИзгибаКДиаметруКабеля_R_D__О_е_,
            Name = "minBendRadius",
            Category = PlatformLocalizationDictionary.МеханическиеПараметры)]
        public double MinBendRadius
        {
            get => _minBendRadius;
            set => _minBendRadius = value;
        }

        [PropertyOrder(305)]
        [DataFieldPrimitive(
            Text = WireCommonLocalizationDictionary.Кол_воВБухте_М,
            Category = PlatformLocalizationDictionary.МеханическиеПараметры,
            DefaultValue = 1.0)]
        public double CountPerBox
        {
            get => _countPerBox;
            set => _countPerBox = value;
        }

        #endregion

        /// <summary>
        /// With no mark it returns "-". With a mark whose name is empty it returns an empty string.
        /// Otherwise it returns the mark name, a backslash, then NumberToString's text for
        /// CordCount. The setter ignores any assigned value.
        /// </summary>
        string ICategoryProvider.Category
        {
            get
            {
                if (WireMark == null)
                {
                    return "-";
                }
                if (string.IsNullOrEmpty(WireMark.MarkName))
                {
                    return string.Empty;
                }
                return WireMark.MarkName + "\\" + NumberToString.GetStringOfNumber(CordCount);
            }

            set { }
        }

        /// <summary>
        /// Returns an empty string when there is no mark, never null.
        /// </summary>
        string IDbCable.DbMarkName
        {
            get
            {
                if (WireMark != null)
                {
                    return WireMark.MarkName;
                }

                return string.Empty;
            }
        }

        string IDbCable.DbSectionArea => DoubleParser.ToString(CordSection, null);

        /// <summary>
        /// Returns ThreadLabel as stored, which may be null.
        /// </summary>
        string IDbCable.DbConductsDesignation => ThreadLabel;

        public override string ToString()
        {
            return DbName;
        }

        /// <summary>
        /// Returns a new empty list on every call, so the cable contributes no child specification
        /// rows whatever filters are passed.
        /// </summary>
        List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo)
        {
            return new List<IDbSpecificationObject>();
        }


        /// <summary>
        /// Has no initializer, so it starts at 0 until set.
        /// </summary>
        [SpecField(Text = PlatformLocalizationDictionary.Количество)]
        public double SpecCount
        { get; set; }

        /// <summary>
        /// New cables take part in the specification unless this is set to false.
        /// </summary>
        public bool IsSpec { get; set; } = true;

    }
}

/*
 * A database record type for a circular or rectangular opening, where Form decides which
 * dimensions apply and how the opening is drawn. The property grid shows Depth, Width and Height
 * only for the rectangle form, and Length and Diameter only for the circle form, through the
 * PropertyVisible filters. Db3dView builds a new 3D shell on every read by passing the record to
 * OpeningFormHelper, which reads those same dimensions. The empty reference given to
 * SetEmptyObject is kept in a static property that every instance of the type shares.
 */
using System;
using System.Collections.Generic;
using Evos.ModelsRepository.BasicData;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix.CAE.Db.Evos.Models;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.Localization;
using Prisarix.Data;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.Reflection;
using Prisarix.Reflection;
using Prisarix.Wpf.PropertyGrid.Editors;

namespace Prisarix.CAE.Db.DbDevice.Opening;

/// <summary>
/// Прямоугольное или круглое отверстие
/// </summary>
[DataType(Name = "Perforation",
    Text = CaeModelLocalizationDictionary.PerforationFormC,
    Category = CaeModelLocalizationDictionary.OpeningsFolderS)]
[EvosProduct(typeof(DbGraphicProviderEvosProductPublisher<>), null)]
public sealed class DbOpening : DbObject, IDbGraphicProvider, IObjectWithDimensions, IDbOpeningElement
{
    /// <inheritdoc />
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        // An instance method writes a static value here, so the last call applies to all DbOpening
        // objects, not just to this one.
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Краткое наименование
    /// </summary>
    
    [PropertyOrder(110)]

    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.ShortNameC, 
        Category = PlatformLocalizationDictionary.BasicInformationS, 
        Main = true)]

    [EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
    public string ShortName { get; set; }
    
    #region Внутренний объект

    /// <summary>
    /// There is one value for the whole type, and it stays null until SetEmptyObject has run on
    /// some instance.
    /// </summary>
    public static IDbObject? EmptyObjRef { get; private set; }

    #endregion

    #region Форма отверстия

    /// <summary>
    /// Форма отверстия
    /// </summary>
    [PropertyOrder(100)]
    [DataFieldPrimitive(
        Text = CaeModelLocalizationDictionary.OpeningFormC,
        Category = PlatformLocalizationDictionary.DimensionsS)]

    [EvosProperty(typeof(EvosOpeningFormPropertySetter), true)]
    public OpeningForm Form { get; set; }

    #endregion

    #region Длина или глубина отверстия

    /// <summary>
    /// Длина или глубина отверстия
    /// </summary>
    [PropertyOrder(150)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.LengthOrDepthC,
        Category = PlatformLocalizationDictionary.DimensionsS)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsRectangleOpeningForm))]

    [EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), true)]
    public double Depth { get; set; }

    #endregion

    #region Ширина отверстия

    /// <summary>
    /// Ширина отверстия
    /// </summary>
    [PropertyOrder(130)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.WidthC,
        Category = PlatformLocalizationDictionary.DimensionsS)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsRectangleOpeningForm))]

    [EvosProperty(typeof(EvosDimensionsWidthPropertySetter), true)]
    public double Width { get; set; }

    #endregion

    #region Высота отверстия

    /// <summary>
    /// Высота отверстия
    /// </summary>
    [PropertyOrder(140)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.HeightC,
        Category = PlatformLocalizationDictionary.DimensionsS)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsRectangleOpeningForm))]

    [EvosProperty(typeof(EvosDimensionsHeightPropertySetter), true)]
    public double Height { get; set; }

    #endregion

    #region Длина отверстия

    /// <summary>
    /// Длина отверстия
    /// </summary>
    [PropertyOrder(150)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.LengthC,
        Category = PlatformLocalizationDictionary.DimensionsS)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsCircleOpeningForm))]
    public double Length { get; set; }

    #endregion

    #region Диаметр отверстия

    /// <summary>
    /// Диаметр отверстия
    /// </summary>
    [PropertyOrder(160)]
    [DataFieldPrimitive(
        Text = PlatformLocalizationDictionary.DiameterC,
        Category = PlatformLocalizationDictionary.DimensionsS)]
    [DynamicPropertyFilter(typeof(PropertyVisible.IsCircleOpeningForm))]

    [EvosProperty(typeof(EvosDimensionsDiameterPropertySetter), true)]
    public double Diameter { get; set; }

    #endregion

    /// <inheritdoc cref="IDbGraphicProvider" />
    public IDbGraphic Db3dView
    {
        // Nothing is cached, so each read builds a fresh shell from the current Form and
        // dimensions, and edits show up on the next read.
        get
        {
            var shellEntity = new List<IShellEntity>();
            // The branch matches the property filters: the circle shell uses Length and Diameter,
            // and the rectangle shell uses Depth, Width and Height.
            switch (Form)
            {
                case OpeningForm.Circle:
                    // For example, Diameter 100 and Length 300 give a 16-sided tube of radius 50
                    // running from x = -150 to x = 150.
                    shellEntity.Add(OpeningFormHelper.GetCircleForm(this));
                    break;
                case OpeningForm.Rectangle:
                    // For example, Depth 200, Width 100 and Height 50 give a box spanning x ±100,
                    // y ±50 and z ±25 around the origin.
                    shellEntity.Add(OpeningFormHelper.GetRectangleForm(this));
                    break;
                default:
                    // Any Form value other than Circle or Rectangle makes reading Db3dView throw,
                    // so Form must hold one of those two before the view is requested.
                    throw new ArgumentOutOfRangeException();
            }

            // At this point the list holds exactly one shell.
            return new DbSpaceGraphics(shellEntity);
        }
    }

    #region BasicData

    /// <summary>
    ///  Полное наименование в текстовом формате
    /// </summary>
    [PropertyOrder(140)]
    [DataFieldPrimitive(
        Name = "Name",
        Text = PlatformLocalizationDictionary.FullNameC,
        Category = PlatformLocalizationDictionary.BasicInformationS,
        EditorType = typeof(MultilineEditor),
        MaxLength = 4096)]
    
    public override string DbName { get; set; } = string.Empty;
    #endregion

}

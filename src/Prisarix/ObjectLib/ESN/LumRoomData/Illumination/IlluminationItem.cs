/*
 * Represents one level of an illumination scale: a non-negative illumination value paired with a
 * display colour. Items sort by value through IComparable and draw their colour as a 16×16 swatch
 * for the tree. The property-grid entry IlluminationPrp asks the parent IlluminationRootItem
 * whether a sibling already uses the value, and refuses duplicates.
 */
using System;
using System.Drawing;
using Prisarix.Kit.ImageContainer;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Studio.WPF.TreeControl.ViewModel;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid.Editors;
using Prisarix.Extensions;
using Prisarix.Platform.Localization;


namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

[ItemSerializable]
public sealed class IlluminationItem : Item, IComparable<IlluminationItem>, IItemImageProvider
{
    private double _illumination;
    private CwColor _illuminationColor = CwColors.White;

    public IlluminationItem()
    {
    }

    /// <summary>
    /// Copies only the value and the colour, through the setters, so the usual text and image
    /// change notifications are raised for the new item.
    /// </summary>
    public IlluminationItem(IlluminationItem item)
    {
        Illumination = item.Illumination;
        IlluminationColor = item.IlluminationColor;
    }

    /// <summary> Освещенность </summary>
    [ItemPropertySerializable]
    public double Illumination
    {
        get => _illumination;
        set
        {
            // The negated test rejects negative values and also NaN, because every comparison with
            // NaN is false. A rejected value leaves the old one in place and raises no text
            // change.
            if (!(value >= 0))
                return;

            _illumination = value;
            OnTextChanged();
        }
    }

    /// <summary> Освещенность </summary>
    [Property(Text = WireCommonLocalizationDictionary.WcIllumination)]
    public double IlluminationPrp
    {
        get => Illumination;
        set
        {
            // When a sibling already holds this value (within epsilon), nothing is stored and only
            // a property-changed notification is raised, so a bound editor can reread the
            // unchanged value. An item with no IlluminationRootItem parent stores the value
            // directly.
            if (Parent is IlluminationRootItem root && root.ContainsIllumination(value, this))
                InvokePropertyChanged(nameof(IlluminationPrp));
            else
                Illumination = value;
        }
    }

    /// <summary>Цвет, соответствующий освещенности </summary>
    [ItemPropertySerializable]
    [Property(Text = PlatformLocalizationDictionary.Color, EditorType = typeof(RgbColorEditor))]
    public CwColor IlluminationColor
    {
        get => _illuminationColor;
        set
        {
            _illuminationColor = value;
            // Image is built from this colour, so a colour change must signal an image change.
            OnImagesChanged();
        }
    }

    public override string Text => string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcDoubleLabeled), DoubleParser.ToString(Illumination, null));

    int IComparable<IlluminationItem>.CompareTo(IlluminationItem other)
    {
        // Orders items in ascending order of illumination value.
        return Illumination.CompareTo(other.Illumination);
    }

    public IImageSource Image
    {
        get
        {
            // A new bitmap is drawn on every read, filling all 16×16 pixels with the colour,
            // including its alpha.
            var bmp = new Bitmap(16, 16);

            using (var g = Graphics.FromImage(bmp))
            {
                var rect = new Rectangle(0, 0, 16, 16);
                g.FillRectangle(new SolidBrush(Color.FromArgb(IlluminationColor.A, IlluminationColor.R, IlluminationColor.G, IlluminationColor.B)), rect);
            }
            return Prisarix.Studio.ImageConverter.Convert(bmp);
        }
    }
}

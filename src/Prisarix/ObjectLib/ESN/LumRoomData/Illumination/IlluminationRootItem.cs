/*
 * One illumination colour scale in the settings tree: a composite whose IlluminationItem children
 * map illumination values to colours. SortChildren keeps the children in descending order.
 * GetColor and GetInterpolatedColor walk them in that order to choose a step colour, or a blended
 * colour, for an amplitude. The class also compares two scales, finds and removes duplicate values
 * within epsilon, and creates items with unused values. Text lists every value and is refreshed on
 * each change to the children.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Prisarix.CAE.DotFields;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Math = System.Math;

namespace Prisarix.ObjectLib.ESN.LumRoomData.Illumination;

[ItemSerializable]
public sealed class IlluminationRootItem : ItemComposite, IDotFieldColorForAmplitudeProvider
{
    /// <summary>
    /// Returned by GetColor for an empty scale and for amplitudes below the lowest level.
    /// </summary>
    private readonly CwColor _defaultColor = CwColors.Navy;

    public IlluminationRootItem()
    {
        // Any add, remove or move of a child refreshes the summary Text.
        Children.CollectionChanged += (_, _) => OnTextChanged();
    }

    public ReadOnlyCollection<IlluminationItem> Items => GetChildren<IlluminationItem>().AsReadOnly();

    /// <summary>
    /// Получить цвет, соответствующий освещённости
    /// </summary>
    /// <param name="amplitude">Освещённость</param>
    public CwColor GetColor(double amplitude)
    {
        if (Children.Count == 0)
            return _defaultColor;

        // In descending order the last item is the lowest level. Example with levels 500, 300 and
        // 100: amplitude 50 returns navy.
        var last = Items.LastOrDefault();
        if (last == null || amplitude < last.Illumination)
            return _defaultColor;

        var color = last.IlluminationColor;
        // The first item (highest first) strictly below the amplitude wins. Example: amplitude 350
        // skips 500 and takes 300's colour. Amplitude exactly 100 finds no item, so the colour of
        // the last item (100) is kept.
        foreach (var item in Items.Where(item => amplitude > item.Illumination))
        {
            color = item.IlluminationColor;
            break;
        }

        return color;
    }

    public CwColor GetInterpolatedColor(double amplitude)
    {
        if (Children.Count == 0)
            return CwColors.Black;

        // The pair starts at the two ends. The loop makes moreItem the first child whose value is
        // below the amplitude, and makes lessItem the child just before it, which has the higher
        // value.
        var lessItem = Children.First() as IlluminationItem;
        var moreItem = Children.Last() as IlluminationItem;

        for (var i = 0; i < Children.Count; i++)
        {
            if (Children[i] is not IlluminationItem item || !(amplitude > item.Illumination))
                continue;

            moreItem = item;
            // If the match is the first child, the amplitude lies above every level. lessItem then
            // stays that same child, and its colour is returned below.
            if (i <= 0)
                break;

            lessItem = Children[i - 1] as IlluminationItem;
            break;
        }

        // If no child is below the amplitude, moreItem is still the last (lowest) child, and an
        // amplitude below it gets that child's colour.
        if (amplitude < moreItem.Illumination)
            return moreItem.IlluminationColor;

        // The ratio is 0 at moreItem's value and 1 at lessItem's value. Example: with levels 100
        // and 300, amplitude 200 gives (200 − 100) / (300 − 100) = 0.5. When both are the same
        // item, the method returns before the ratio is used.
        var amplitudeRatio = (amplitude - moreItem.Illumination) / (lessItem.Illumination - moreItem.Illumination);
        if (ReferenceEquals(moreItem, lessItem))
            return moreItem.IlluminationColor;

        // moreItem's component goes in as less and lessItem's as more, so a ratio of 0 gives
        // moreItem's colour.
        var r = GetColorComponent(moreItem.IlluminationColor.R, lessItem.IlluminationColor.R, amplitudeRatio);
        var g = GetColorComponent(moreItem.IlluminationColor.G, lessItem.IlluminationColor.G, amplitudeRatio);
        var b = GetColorComponent(moreItem.IlluminationColor.B, lessItem.IlluminationColor.B, amplitudeRatio);
        return new CwColor((byte)r, (byte)g, (byte)b);
    }

    private int GetColorComponent(int less, int more, double ratio)
    {
        // Both branches compute the same linear blend, less + ratio × (more − less). Example: less
        // 0, more 200 and ratio 0.5 give 100, and the int cast truncates.
        if (less < more)
            return (int)(less + (ratio * (more - less)));
        return (int)(more + (1 - ratio) * (less - more));
    }

    public override string Text
    {
        get
        {
            var sb = new StringBuilder();
            foreach (var item in GetChildren<IlluminationItem>())
            {
                sb.AppendFormat(" {0}", item.Illumination);
                sb.Append(",");
            }

            // Each value is preceded by a space, and the trailing comma is trimmed, giving for
            // example " 500, 300, 100".
            var tokens = sb.ToString().TrimEnd(',');
            return string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcIlluminationSettingsLabelSettings), tokens);
        }
    }

    public bool EqualsSettings(IlluminationRootItem other)
    {
        Guard.ThrowIf.Argument.IsNull(other, nameof(other));

        // Text already covers the formatted values. The loop then compares each value within
        // epsilon and each colour, in child order, so the same levels in a different order do not
        // match.
        if (Text != other.Text || Children.Count != other.Children.Count)
            return false;

        for (var i = 0; i < Children.Count; i++)
        {
            if (Children[i] is not IlluminationItem item1
                || other.Children[i] is not IlluminationItem item2)
                return false;

            if (DoubleExtensions.EqualsWithEpsilon(item1.Illumination, item2.Illumination)
                && item1.IlluminationColor.Equals(item2.IlluminationColor)) continue;

            return false;
        }

        return true;
    }

    public bool ContainsIllumination(double illumination, IlluminationItem except = null)
    {
        var isContains = false;
        foreach (var item in Items)
        {
            // Lets an item skip itself when its own new value is checked.
            if (ReferenceEquals(item, except))
                continue;

            if (!DoubleExtensions.EqualsWithEpsilon(item.Illumination, illumination))
                continue;
            
            isContains = true;
            break;
        }

        return isContains;
    }

    public double GetUniqueIllumination()
    {
        // Returns 0 if 0 is unused, and otherwise one above the current maximum. Example: levels 0
        // and 250 give 251. When 0 is found the list is not empty, so Max has items.
        return ContainsIllumination(0)
            ? Items.Max(item => item.Illumination) + 1
            : 0;
    }

    public IlluminationItem AddUniqueIllumination()
    {
        var item = new IlluminationItem { Illumination = GetUniqueIllumination() };
        // A positive value is larger than every existing level, so it goes first to keep the
        // descending order. A value of 0 goes last.
        switch (item.Illumination > 0)
        {
            case true:
                Children.Insert(0, item);
                break;
            default:
                Children.Add(item);
                break;
        }

        return item;
    }

    public void RemoveDuplicateItems()
    {
        var newIlluminations = new List<double>();
        // Iterating over a copy allows children to be removed inside the loop. The first
        // occurrence in child order is kept, and later values equal within epsilon are removed
        // before sorting.
        foreach (var item in Items.ToList())
        {
            if (newIlluminations.Any(value => DoubleExtensions.EqualsWithEpsilon(value, item.Illumination)))
            {
                Children.Remove(item);
                continue;
            }

            newIlluminations.Add(item.Illumination);
        }

        SortChildren();
    }

    public void SortChildren()
    {
        Sort<IlluminationItem>(IlluminationItemComparison);
    }

    private static int IlluminationItemComparison(IlluminationItem x, IlluminationItem y)
    {
        // Negating the comparison sorts the highest illumination first.
        return -x.Illumination.CompareTo(y.Illumination);
    }

    public override IEnumerable<System.Enum> Images => new List<System.Enum> { Prisarix.ObjectLib.WireCommon.Db.Images.BulletElement };

    public override string ToString()
    {
        return string.Format(LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.WcIlluminationSettingsLabelRoot), Children.Count);
    }
}

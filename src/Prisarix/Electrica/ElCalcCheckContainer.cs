/*
 * Tree node that holds checks and nested containers and reports whether all of them pass. IsValid
 * walks the children recursively and stops at the first failing check or container. SetTextColor
 * has to be called after the children change to refresh the colour and icon, because nothing else
 * in this class updates them.
 */
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Et;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using CaeImages = Prisarix.CAE.Images;

namespace Prisarix.Electrica;

public class ElCalcCheckContainer : EtPowerCalcItem
{
    public ElCalcCheckContainer()
    {
        Text = CaeProjectLocalizationDictionary.Проверки.GetLocalizedString();
        _currentImage = CaeImages.PropertyGray;
    }

    private Enum _currentImage;

    public void ClearChecks() => Children.Clear();

    public bool IsValid()
    {
        var result = true;

        // Children that are neither checks nor containers are skipped, so an empty container
        // counts as valid.
        foreach (var item in Children)
        {
            if (item is ElCalcCheck && !(item as ElCalcCheck).IsValid)
            {
                result = false;
                break;
            }
            else if (item is ElCalcCheckContainer && !(item as ElCalcCheckContainer).IsValid())
            {
                result = false;
                break;
            }
        }
        return result;
    }


    public void SetTextColor()
    {
        if (IsValid())
        {
            TextColor = CwColors.Blue;
            _currentImage = CaeImages.PropertyBlue;
        }
        else
        {
            TextColor = CwColors.Red;
            _currentImage = CaeImages.PropertyRed;
        }
    }

    public override IEnumerable<Enum> Images => new List<Enum>() { _currentImage };
}

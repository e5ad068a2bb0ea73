/*
 * Base for a single calculation check shown as a tree node. A derived check fills in its inputs,
 * then Check sets IsValid, and the IsValid setter keeps the text colour and icon in step with the
 * verdict. A new check starts red with a gray icon until IsValid is first assigned. CheckName is
 * also used as the node's displayed text.
 */
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Et;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using CaeImages = Prisarix.CAE.Images;
using PropertyAttribute = Prisarix.Reflection.PropertyAttribute;


namespace Prisarix.Electrica;

public class ElCalcCheck : EtPowerCalcItem
{
    private bool _isValid;
    private Enum _currentImage;

    public ElCalcCheck()
    {
        TextColor = CwColors.Red;
        // Gray marks a check that has no verdict yet; the first IsValid assignment replaces it
        // with blue or red.
        _currentImage = CaeImages.PropertyGray;
    }

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.ИмяОбъекта,
        Category = ElectricaCalcLocalizationDictionary.Проверка,
        Description = ElectricaCalcLocalizationDictionary.ИмяОбъекта_ДляКоторогоПроизводитсяПроверка,
        ReadOnly = true)]
    public string ObjName { get; set; } = string.Empty;

    [PropertyAttribute(Text = PlatformLocalizationDictionary.Описание,
        Category = ElectricaCalcLocalizationDictionary.Проверка,
        Description = CaeProjectLocalizationDictionary.Описание_НазваниеПроверки,
        ReadOnly = true)]
    public string CheckDescription { get; set; } = String.Empty;

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.Корректность,
        Category = ElectricaCalcLocalizationDictionary.Проверка,
        Description = ElectricaCalcLocalizationDictionary.КорректностьПроверки, ReadOnly = true)]
    public bool IsValid
    {
        get => _isValid;
        set
        {
            _isValid = value;
            // Colour and icon change only here, so assigning _isValid directly would leave the
            // node showing its old state.
            if (value)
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
    }

    public override string ToString() =>
        IsValid ? LocalizationManager.Localize(PlatformLocalizationDictionary.Корректно) : LocalizationManager.Localize(PlatformLocalizationDictionary.НеКорректно);


    private string _checkName = string.Empty;

    [PropertyAttribute(Text = ElectricaCalcLocalizationDictionary.ИмяПроверки_условие,
        Category = ElectricaCalcLocalizationDictionary.Проверка,
        Description = ElectricaCalcLocalizationDictionary.ИмяПроверки_условие, ReadOnly = true)]
    public string CheckName
    {
        get => _checkName;
        set
        {
            // Text is set as well so that the tree label follows the check name.
            Text = value;
            _checkName = value;
        }
    }

    /// <summary>
    /// The base verdict is a failure; derived checks override this with their own comparison.
    /// </summary>
    public virtual void Check() => IsValid = false;

    /// <summary>
    /// Each read builds a new one-element list from the icon chosen by the constructor or the
    /// IsValid setter.
    /// </summary>
    public override IEnumerable<Enum> Images => new List<Enum>() { _currentImage };
}

/*
 * Load record in a tree, holding a name, a Ki factor and a cos φ, with the name mirrored to the
 * node's Text. The three-argument constructor first runs the name-only one, which sets both
 * factors to 1, and then parses the strings. A value that fails to convert falls back to 1.
 */
using System;
using System.Collections.Generic;
using Prisarix.CAE.Db;
using Prisarix.Electrica.Localization;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Utils;

namespace Prisarix.Electrica.RtmBase;

public class RtmRecordGx : RtmRecordBase
{
    #region Constructors

    internal RtmRecordGx(string name, string ki, string cosPhi) : this(name)
    {
        try
        {
            Ki = Converter.ToDouble(ki);
        }
        catch
        {
            Ki = 1;
        }

        try
        {
            CosPhi = Converter.ToDouble(cosPhi);
        }
        catch
        {
            CosPhi = 1;
        }

        // A cos φ of zero (within 0.00001) is replaced by 1, so a string such as "0" ends up as 1,
        // just like an unparsable one.
        if (CosPhi.EqualsWithEpsilon(0, 0.00001))
            CosPhi = 1;
    }

    internal RtmRecordGx(string name)
    {
        GxName = name;
        Text = name;
        CosPhi = 1;
        Ki = 1;
    }

    #endregion

    #region Fields

    private string _gxName;

    #endregion

    #region

    [PropertyOrder(100)]
    [PropertyAttribute(Text = WireCommonLocalizationDictionary.Нагрузка)]
    public string GxName
    {
        get => _gxName;
        set
        {
            _gxName = value;
            Text = value;
        }
    }

    [PropertyOrder(101)]
    [PropertyAttribute(Text = ElectricaCoreLocalizationDictionary.КИ)]
    public double Ki { get; set; }

    [PropertyOrder(102)]
    [PropertyAttribute(Text = "Cos φ")]
    public double CosPhi { get; set; }

    #endregion

    #region

    public override IEnumerable<Enum> Images => new[]
    {
        (Enum)ElectricaImages.GxLoad
    };

    #endregion
}

namespace Prisarix.Graphic.DrawStyles
{
    using Prisarix.Reflection;

    /// <summary>
    /// Pairs each value with its caption in order; a value added to the enum without a pair here
    /// gets no caption.
    /// </summary>
    [EnumAttribute(
        LineWeigh.Default, PrisarixGraphicLocalizationDictionary.ПоУмолчанию,
        LineWeigh.kLnWt000, "0,00",
        LineWeigh.kLnWt005, "0,05",
        LineWeigh.kLnWt009, "0,09",
        LineWeigh.kLnWt013, "0,13",
        LineWeigh.kLnWt015, "0,15",
        LineWeigh.kLnWt018, "0,18",
        LineWeigh.kLnWt020, "0,20",
        LineWeigh.kLnWt025, "0,25",
        LineWeigh.kLnWt030, "0,30",
        LineWeigh.kLnWt035, "0,35",
        LineWeigh.kLnWt040, "0,40",
        LineWeigh.kLnWt050, "0,50",
        LineWeigh.kLnWt053, "0,53",
        LineWeigh.kLnWt060, "0,60",
        LineWeigh.kLnWt070, "0,70",
        LineWeigh.kLnWt080, "0,80",
        LineWeigh.kLnWt090, "0,90",
        LineWeigh.kLnWt100, "1,00",
        LineWeigh.kLnWt106, "1,06",
        LineWeigh.kLnWt120, "1,20",
        LineWeigh.kLnWt140, "1,40",
        LineWeigh.kLnWt158, "1,58",
        LineWeigh.kLnWt200, "2,00",
        LineWeigh.kLnWt211, "2,11"
    )]
    public enum LineWeigh
    {
        /// <summary>
        /// The number is the weight in hundredths of a millimetre, e.g. kLnWt025 = 25 is shown as
        /// "0,25" mm.
        /// </summary>
        kLnWt000 = 0,
        kLnWt005 = 5,
        kLnWt009 = 9,
        kLnWt013 = 13,
        kLnWt015 = 15,
        kLnWt018 = 18,
        kLnWt020 = 20,
        kLnWt025 = 25,
        kLnWt030 = 30,
        kLnWt035 = 35,
        kLnWt040 = 40,
        kLnWt050 = 50,
        kLnWt053 = 53,
        kLnWt060 = 60,
        kLnWt070 = 70,
        kLnWt080 = 80,
        kLnWt090 = 90,
        kLnWt100 = 100,
        kLnWt106 = 106,
        kLnWt120 = 120,
        kLnWt140 = 140,
        kLnWt158 = 158,
        kLnWt200 = 200,
        kLnWt211 = 211,
        /// <summary>
        /// Negative so it cannot clash with any real weight; it shows the default caption instead
        /// of a number.
        /// </summary>
        Default = -1,

        /// <summary>
        /// The weight of the object's layer.
        /// </summary>
        ByLayer = -2,

        /// <summary>
        /// The callers' name for <see cref="Default"/>: no weight of its own, the host's default.
        /// </summary>
        Noen = Default,

        // Other names the callers give to the same weights.
        LineWeight030 = kLnWt030,
        LineWeight040 = kLnWt040,
        Weigh20 = kLnWt020,
        Weigh050 = kLnWt050,
        Ldw050 = kLnWt050,

        /// <summary>
        /// The callers' name for <see cref="Default"/>: no weight set for the layer.
        /// </summary>
        Weight_UNDEFINED = Default
    }
}

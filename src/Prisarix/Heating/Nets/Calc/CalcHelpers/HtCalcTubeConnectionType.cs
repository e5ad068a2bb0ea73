namespace Prisarix.Heating.Nets.Calc.CalcHelpers
{
    /// <summary>
    /// The kind of fitting at a junction of heating pipes, as the hydraulic calculation tells it
    /// from how many pipes meet there and the angle between them; a catalogue pipe's table of
    /// local resistance coefficients is keyed by it.
    /// </summary>
    public enum HtCalcTubeConnectionType
    {
        /// <summary>A junction the calculation could not classify.</summary>
        НеОпределен = 0,

        /// <summary>Two pipes in line, the next one wider.</summary>
        Расширение,

        /// <summary>Two pipes in line, the next one narrower.</summary>
        Сужение,

        /// <summary>Two pipes at an angle nearer to 45° than to 90°.</summary>
        Тройник_Колено_Угол_45,

        /// <summary>Two pipes at an angle nearer to 90°.</summary>
        Тройник_Колено_90,

        /// <summary>Three pipes, the flow passing straight through.</summary>
        Тройник_Промежуточный_Прямой,

        /// <summary>Three pipes at right angles, two of them feeding the junction.</summary>
        Тройник_Прямой_Поворот,

        /// <summary>Three pipes at right angles, the two outgoing ones opposite each other.</summary>
        Тройник_180,

        /// <summary>Three pipes at right angles otherwise.</summary>
        Тройник,

        /// <summary>More than three pipes at right angles.</summary>
        Крестовина,

        /// <summary>More than three pipes at other angles.</summary>
        КрестовинаПростая
    }
}

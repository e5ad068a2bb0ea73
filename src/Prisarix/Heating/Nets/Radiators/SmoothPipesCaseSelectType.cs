/*
 * Two ways of choosing a smooth pipes case, by pipes count or by pipe length, each paired by the
 * Enum attribute with a localization entry.
 */
using Prisarix.Heating.Nets.Localization;
using Prisarix.Reflection;
using static Prisarix.Heating.Nets.Localization.HtNetsLocalizationDictionary;

namespace Prisarix.Heating.Nets.Radiators
{
    [Enum(
        SmoothPipesCaseSelectType.PipesCount, _N_ЧислоТруб,
        SmoothPipesCaseSelectType.PipeLength, _L_ДлинаОсновнойТрубы_Мм)]
    public enum SmoothPipesCaseSelectType
    {
        PipesCount,
        PipeLength,
    }
}

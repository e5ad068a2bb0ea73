/*
 * Small builders that each return one localized caption for a pipe property. Four of them read the
 * thread count of a trace's thread properties, and one reads the count of the settings'
 * ThreadsProperties. Each picks one caption when that count is exactly one and the other caption
 * otherwise, including when the count is zero. The caption is chosen again on every read of Text,
 * so it follows the current count.
 */
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Piping.Common.Localization;
using Prisarix.Reflection;

namespace Prisarix.Piping.Common.Pipes.PropertyBuilder;

/// <summary>
/// Only a container for the nested builders; it has no members of its own.
/// </summary>
public class PropertyBuilder
{
    public sealed class DistanceBetweenTubesText : ITextPropertyBuilder
    {
        private readonly ITbTrace _trace;

        public DistanceBetweenTubesText(ITbTrace trace)
        {
            _trace = trace;
        }

        public string Text => PipingCommonLocalizationDictionary.РасстояниеМеждуТрубами_Мм.GetLocalizedString();
    }

    public sealed class FirstThreadText : ITextPropertyBuilder
    {
        private readonly IPipeSettings _settings;

        public FirstThreadText(IPipeSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Counts ThreadsProperties on the settings, not Threads. A count of 1 gives the first
        /// dictionary entry, while 0 or 2 gives the second.
        /// </summary>
        public string Text => _settings.ThreadsProperties.Count == 1
            ? PipingCommonLocalizationDictionary.КонфигурацииТрубопровода.GetLocalizedString()
            : PipingCommonLocalizationDictionary.КонфигурацияТрубопровода1_йТрубы.GetLocalizedString();
    }

    public sealed class FirstThreadSystemText : ITextPropertyBuilder
    {
        private readonly ITraceThreadsProperties _prop;

        public FirstThreadSystemText(ITraceThreadsProperties prop)
        {
            _prop = prop;
        }

        /// <summary>
        /// Count() is a LINQ call on Threads, so it may walk the sequence each time Text is read;
        /// with 3 threads the second entry is chosen.
        /// </summary>
        public string Text => _prop.Threads.Count() == 1
            ? PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода.GetLocalizedString()
            : PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода1_йТрубы.GetLocalizedString();
    }

    public sealed class FirstThreadDbIdText : ITextPropertyBuilder
    {
        private readonly ITraceThreadsProperties _prop;

        public FirstThreadDbIdText(ITraceThreadsProperties prop)
        {
            _prop = prop;
        }

        /// <summary>
        /// Unlike its siblings, the one-thread case takes its caption from
        /// PlatformLocalizationDictionary rather than the piping dictionary.
        /// </summary>
        public string Text => _prop.Threads.Count() == 1
            ? PlatformLocalizationDictionary.ИдентификаторБД.GetLocalizedString()
            : PipingCommonLocalizationDictionary.Привязка1_йТрубыКБД.GetLocalizedString();
    }

    public sealed class FirstThreadInsulationThicknessText : ITextPropertyBuilder
    {
        private readonly ITraceThreadsProperties _prop;

        public FirstThreadInsulationThicknessText(ITraceThreadsProperties prop)
        {
            _prop = prop;
        }

        /// <summary>
        /// Uses the same exactly-one-versus-other rule as the builders above, applied to insulation
        /// thickness.
        /// </summary>
        public string Text => _prop.Threads.Count() == 1
            ? PipingCommonLocalizationDictionary.ТолщинаИзоляционногоСлоя_Мм.GetLocalizedString()
            : PipingCommonLocalizationDictionary.ТолщинаИзоляции1_йТрубы.GetLocalizedString();
    }

    public sealed class FirstThreadInsulationDbIdText : ITextPropertyBuilder
    {
        private readonly ITraceThreadsProperties _prop;

        public FirstThreadInsulationDbIdText(ITraceThreadsProperties prop)
        {
            _prop = prop;
        }

        public string Text => _prop.Threads.Count() == 1
            ? PipingCommonLocalizationDictionary.ПривязкаКБД_Изоляция_.GetLocalizedString()
            : PipingCommonLocalizationDictionary.ПривязкаКБДИзоляции1_йТрубы.GetLocalizedString();
    }
}

/*
 * Exposes a run's pipe threads on a property grid as first-pipe and second-pipe fields. Each
 * getter and setter reads or writes the thread objects directly. The threads, an owner object and
 * a water system service come in through the constructor, and the service turns system names into
 * ids and back. Attributes on each property set its category, order, editor, converter and the
 * visibility, read-only and text providers the grid consults. When there are no threads, reads
 * return fallback values and writes are dropped.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad.Localization;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Piping.Common.Design;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.Piping.Common.Pipes.PropertyBuilder;
using Prisarix.Piping.Common.Pipes.PropertyReadOnly;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.Pipes
{
    /// <summary>
    /// Property sheet over a run's pipe threads: the first thread and the last one stand in for the
    /// first and second pipe.
    /// </summary>
    public sealed class TraceThreadsProperties : ITraceThreadsProperties, IThreadsProvider
    {
        public TraceThreadsProperties()
        {
        }

        /// <summary>
        /// Owner may be any object, but only a TbTrace owner gets its thread ids rebuilt by the
        /// system setters; any other owner is just held.
        /// </summary>
        public TraceThreadsProperties(
            [NotNull] IEnumerable<ITbTraceThread> threads,
            object owner,
            IWaterSystemService waterSystemService)
        {
            Owner = owner;
            WaterSystemService = waterSystemService;
            Threads = threads;
        }

        public object Owner { get; }

        private IWaterSystemService WaterSystemService { get; }

        /// <summary>
        /// Every access through Any and then First or Last enumerates this sequence again, so a
        /// lazy sequence shows whatever it yields at that moment.
        /// </summary>
        public IEnumerable<ITbTraceThread> Threads { get; }

        /// <summary>
        /// Null when there are no threads; every getter then falls back to an empty name, 0 or -1.
        /// </summary>
        private ITbTraceThread FirstThread => Threads.Any() ? Threads.First() : null;

        /// <summary>
        /// The -1 stands for no thread at all.
        /// </summary>
        private int FirstThreadSystemId => ((ISystemSegmentThread) FirstThread)?.SystemId ?? -1;

        /// <summary>
        /// Order 102, the same as FirstThreadDbId; the second pipe's fields follow at 103 and 104,
        /// and the insulation fields sit at 201 to 204.
        /// </summary>
        [PropertyOrder(102)]
        [Property(
            Category = PlatformLocalizationDictionary.Вентиляция)]
        [TypeConverter(typeof(SystemValuesProvider))]
        [DynamicPropertyText(typeof(PropertyBuilder.PropertyBuilder.FirstThreadSystemText))]
        public string FirstThreadSystem
        {
            // The cast throws if a thread does not implement ISystemSegmentThread, and an id the
            // service cannot resolve to a system reads as an empty name.
            get => FirstThread == null
                ? string.Empty
                : WaterSystemService.GetSystem(((ISystemSegmentThread) FirstThread).SystemId)?.Name ?? string.Empty;
            // Thread ids carry the system name, so they are rebuilt after the system changes, even
            // when there is no thread to change.
            set
            {
                // The service turns the name into an id before storing it, so the thread holds an
                // id rather than text, and the getter maps it back.
                if (FirstThread != null)
                    ((ISystemSegmentThread) FirstThread).SystemId = WaterSystemService.GetSystemIdByName(value);

                ((Owner as TbTrace))?.SetThreadIds();
            }
        }

        [PropertyOrder(102)]
        [Property(
            Category = PlatformLocalizationDictionary.Вентиляция,
            EditorType = typeof(DbIdEditorT<DbPipe>),
            HasResetMenuItem = true)]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [DynamicPropertyText(typeof(PropertyBuilder.PropertyBuilder.FirstThreadDbIdText))]
        public int FirstThreadDbId
        {
            // 0 here and -1 for insulation are the no-thread fallbacks the editors see.
            get => FirstThread?.DbId ?? 0;
            set
            {
                // Without a thread the value is dropped silently, and the next read shows 0 again.
                if (FirstThread != null)
                    FirstThread.DbId = value;
            }
        }

        /// <summary>
        /// The named filter provider shows or hides this field, and a builder supplies its text,
        /// while the second pipe's insulation field carries fixed text instead.
        /// </summary>
        [PropertyOrder(201)]
        [Property(
            Category = PipingDBLocalizationDictionary.Параметры_изоляции,
            EditorType = typeof(DbIdEditorT<Insulation>),
            HasResetMenuItem = true)]
        [TypeConverter(typeof(DbIdConverter<Insulation>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.FirstPipeHasNotStructureInsulationVisible))]
        [DynamicPropertyText(typeof(PropertyBuilder.PropertyBuilder.FirstThreadInsulationDbIdText))]
        public int FirstThreadInsulationDbId
        {
            // The empty value here is -1, not 0, so a missing thread reads differently from an
            // insulation id of 0.
            get => FirstThread?.InsulationId ?? -1;
            set
            {
                if (FirstThread != null)
                    FirstThread.InsulationId = value;
            }
        }

        /// <summary>
        /// Unlike the second pipe's thickness, this has a read-only provider but no visibility
        /// filter, so it stays listed even with no threads.
        /// </summary>
        [PropertyOrder(202)]
        [Property(
            Category = PipingDBLocalizationDictionary.Параметры_изоляции)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.FirstPipeHasStructureInsulationReadOnly))]
        [DynamicPropertyText(typeof(PropertyBuilder.PropertyBuilder.FirstThreadInsulationThicknessText))]
        public double FirstThreadInsulationThickness
        {
            get => FirstThread?.InsulationThickness ?? 0;
            set
            {
                if (FirstThread != null)
                    FirstThread.InsulationThickness = value;
            }
        }

        /// <summary>
        /// This is the last thread, so with a single thread it is the same object as the first one;
        /// the second pipe fields are hidden in that case.
        /// </summary>
        private ITbTraceThread SecondThread => Threads.Any() ? Threads.Last() : null;

        /// <summary>
        /// It is shown only through the ThreadsCountIsGreaterOne filter and uses fixed localized
        /// text instead of a dynamic text provider.
        /// </summary>
        [PropertyOrder(104)]
        [Property(
            Category = PlatformLocalizationDictionary.Вентиляция,
            Text = PipingCommonLocalizationDictionary.УсловноеОбозначениеТрубопровода2_йТрубы)]
        [TypeConverter(typeof(SystemValuesProvider))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        public string SecondThreadSystem
        {
            // Worked case: threads A, B and C give A as the first pipe and C as the second, and B
            // gets no field on this sheet.
            get => SecondThread == null
                ? string.Empty
                : WaterSystemService.GetSystem(((ISystemSegmentThread) SecondThread).SystemId)?.Name ?? string.Empty;
            // Same rule as the first system: the owner's thread ids are rebuilt after every edit.
            set
            {
                // With a single thread, writing here also changes the first pipe's system, because
                // both getters return the same object.
                if (SecondThread != null)
                    ((ISystemSegmentThread) SecondThread).SystemId = WaterSystemService.GetSystemIdByName(value);

                (Owner as TbTrace)?.SetThreadIds();
            }
        }

        [PropertyOrder(103)]
        [Property(
            Category = PlatformLocalizationDictionary.Вентиляция,
            EditorType = typeof(DbIdEditorT<DbPipe>),
            HasResetMenuItem = true,
            Text = PipingCommonLocalizationDictionary.Привязка2_йТрубыКБД)]
        [TypeConverter(typeof(DbIdConverter<DbPipe>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        public int SecondThreadDbId
        {
            get => SecondThread?.DbId ?? 0;
            set
            {
                if (SecondThread != null)
                    SecondThread.DbId = value;
            }
        }

        /// <summary>
        /// Unlike the other second-pipe fields, this is filtered by a second-pipe insulation
        /// provider rather than by ThreadsCountIsGreaterOne.
        /// </summary>
        [PropertyOrder(203)]
        [Property(
            Category = PipingDBLocalizationDictionary.Параметры_изоляции,
            EditorType = typeof(DbIdEditorT<Insulation>),
            HasResetMenuItem = true,
            Text = PipingCommonLocalizationDictionary.ПривязкаКБДИзоляции2_йТрубы)]
        [TypeConverter(typeof(DbIdConverter<Insulation>))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.SecondPipeHasNotStructureInsulationVisible))]
        public int SecondThreadInsulationDbId
        {
            get => SecondThread?.InsulationId ?? -1;
            set
            {
                // As with the system, a single thread means this write lands on the same thread
                // that FirstThreadInsulationDbId edits.
                if (SecondThread != null)
                    SecondThread.InsulationId = value;
            }
        }

        /// <summary>
        /// It has both a read-only provider and the thread-count filter, so it can be hidden, and
        /// when shown it can be locked.
        /// </summary>
        [PropertyOrder(204)]
        [Property(
            Category = PipingDBLocalizationDictionary.Параметры_изоляции,
            Text = PipingCommonLocalizationDictionary.ТолщинаИзоляции2_йТрубы)]
        [DynamicPropertyReadOnly(typeof(PropertyReadOnly.PropertyReadOnly.SecondPipeHasStructureInsulationReadOnly))]
        [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.ThreadsCountIsGreaterOne))]
        public double SecondThreadInsulationThickness
        {
            get => SecondThread?.InsulationThickness ?? 0;
            set
            {
                if (SecondThread != null)
                    SecondThread.InsulationThickness = value;
            }
        }

        /// <summary>
        /// There is no body because every getter reads the threads live, so there is no cached
        /// state to refresh.
        /// </summary>
        public void Update()
        {
        }
    }
}

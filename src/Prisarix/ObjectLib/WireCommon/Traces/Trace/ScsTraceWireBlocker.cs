/*
 * Stores references to ports whose wires are blocked at a point on a trace. The stored form is
 * BlockedOutIds. BlockedWires presents those references as display strings for a multi-select
 * editor. The strings are built by WiresValuesList.GetStringValue, and writing the property maps
 * them back to ports. The candidate set, AllPorts, joins two groups of ports. The first is the
 * ports that are already blocked. The second is the master ports of route cables on every trace
 * connected to this object's graph node. IsBlockedWire answers per port by comparing references.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Tree;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Extensions;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace
{
    [NoteTable(Text = WireCommonLocalizationDictionary.Ky_ScsWireBlocker)]
    [UgoType((int)ScsDevices.ScsTraceWireBlocker, Text = WireCommonLocalizationDictionary.Ky_ScsWireBlocker, Version = Version)]
    public sealed class ScsTraceWireBlocker : AcadNode, INameProvider
    {
        /// <summary> Версия </summary>
        public const int Version = 3;

        /// <summary> Заблокированные id </summary>
        [UgoProperty(PrpType = PropertyType.DataType)]
        public List<AcadObjectRef> BlockedOutIds { get; } = new List<AcadObjectRef>();

        /// <summary> Наименование </summary>
        private string _name = string.Empty;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Система</param>
        public ScsTraceWireBlocker(IAcadNet net) : base(net)
        {
            // The title uses the same localized trace string as ScsTraceBreak, not the
            // wire-blocker key.
            TitleName = WireCommonLocalizationDictionary.Sys_ScsTrace.GetLocalizedString();
            IsSlave = true;
        }

        /// <summary>
        /// Получить строку для тултипа
        /// </summary>
        protected override string GetTooltipString() => WireCommonLocalizationDictionary.SysScsWireBlockerFormat.GetLocalizedString().Fmt(Name);

        /// <inheritdoc />
        [PropertyOrder(101)]
        [UgoProperty]
        [Property(Category = PlatformLocalizationDictionary.Nd_Info, Text = PlatformLocalizationDictionary.Ky_Name)]
        public string Name
        {
            // Name is used by the tooltip. It is kept in a plain backing field.
            get => _name;
            set => _name = value;
        }

        /// <summary> Соединители </summary>
        [PropertyOrder(108)]
        [Property(Category = PlatformLocalizationDictionary.Nd_Info, Text = WireCommonLocalizationDictionary.Ky_ScsWireBlocker_BlockedWires, EditorType = typeof(FlagedComboBoxEditor), TypeConverter = typeof(WiresValuesList))]
        public List<string> BlockedWires
        {
            get
            {
                // References whose RefObject does not resolve are dropped. Only ports from
                // AllPorts whose object is among the resolved ones are shown.
                var outs = BlockedOutIds.SelectNotNull(outId => outId.RefObject).ToList();

                // Distinct after mapping to strings collapses ports that share a display string
                // into a single entry.
                return AllPorts
                    .Where(port => outs.Contains(port as IAcadObject))
                    .Select(WiresValuesList.GetStringValue)
                    .ToList()
                    .Distinct()
                    .ToList();
            }
            set
            {
                // A null value leaves the selection unchanged, while an empty list clears every
                // block.
                if (value == null)
                    return;

                // Ports are matched by display string, so all ports that render to the same text
                // are blocked together.
                var portsByName = AllPorts.Where(port => value.Contains(WiresValuesList.GetStringValue(port)));
                // AllPorts was already built on the previous line. Ports that were blocked before
                // therefore stay matchable even though this list is cleared here.
                BlockedOutIds.Clear();
                // Ports that are not IAcadObject turn into null here and are skipped, so they can
                // never be blocked.
                foreach (var port in portsByName.Select(x => x as IAcadObject).Distinct())
                {
                    if (port != null)
                    {
                        // The new reference is owned by this blocker and holds both the id and the
                        // resolved object.
                        var portRef = new AcadObjectRef(this)
                        {
                            AcId = port.AcId,
                            RefObject = port
                        };

                        BlockedOutIds.Add(portRef);
                    }
                }

                // Modify is called once, after the whole list has been rebuilt.
                Modify();
            }
        }

        /// <summary> Все порты </summary>
        public HashSet<IPort> AllPorts
        {
            get
            {
                // Ports that are already blocked are seeded first, so they stay selectable even
                // when no connected trace still routes a cable to them.
                var portsSet = new HashSet<IPort>(BlockedOutIds.SelectNotNull(blockedId => blockedId?.RefObject as IPort).Distinct());
                // The master ports of every route cable on every connected trace are added, and
                // cables without a master port are skipped.
                foreach (var port in GetConnectedTraces().SelectMany(t => t.RouteCables).SelectNotNull(x => x.MasterPort).Distinct())
                {
                    if (!portsSet.Contains(port))
                        portsSet.Add(port);
                }

                return portsSet;
            }
        }

        /// <summary>
        /// Возвращает присоединенные трассы
        /// </summary>
        public IReadOnlyList<IScsWireTraceSegment> GetConnectedTraces()
        {
            // An object without an AcId has no graph node, so the result is an empty list.
            if (AcId.IsNull)
                return new List<IScsWireTraceSegment>();

            // The object's main node is looked up in the graph. A null node also gives an empty
            // list.
            Net.WoHlGraphIterator.GetMainObjectNode(out GlobalId node, AcId);
            if (node.IsNull)
                return new List<IScsWireTraceSegment>();
            // Only the connectors are used. The second output array is discarded, and a null
            // connector array throws.
            Net.WoHlGraphIterator.GetNodeObjects(out GlobalId[] connectors, out GlobalId[] _, node);
            Guard.ThrowIf.Variable.IsNull(connectors, nameof(connectors));

            // Every connector id is opened, and only the objects that are trace segments are kept.
            return connectors.Select(OpenNetObject).OfType<IScsWireTraceSegment>().ToList();
        }

        /// <summary>
        /// Заблокирован ли соединитель?
        /// </summary>
        /// <param name="currentPort">Соединитель</param>
        public bool IsBlockedWire(IPort currentPort)
        {
            // Ports are compared by reference to the resolved RefObject, so an unresolved
            // reference never matches.
            return BlockedOutIds.Any(blockId => (blockId.RefObject == currentPort));
        }

        /// <summary>
        /// Вернуть объект по его id
        /// </summary>
        private IAcadObject OpenNetObject(GlobalId connId) => Net.OpenObject(connId);

        /// <inheritdoc />
        public class WiresValuesList : ValueListConverter<ScsTraceWireBlocker, string>
        {
            /// <inheritdoc />
            protected override List<string> GetValues(ScsTraceWireBlocker wireBlocker)
            {
                // This converter supplies the choices for the flagged combo box that edits
                // BlockedWires.
                Guard.ThrowIf.Variable.IsNull(wireBlocker, nameof(wireBlocker));

                // Empty strings are excluded and duplicates are removed, matching how the
                // BlockedWires getter builds its list.
                return wireBlocker.AllPorts
                    .Select(GetStringValue)
                    .Where(strValue => !string.IsNullOrEmpty(strValue))
                    .Distinct()
                    .ToList();
            }

            /// <summary> Получить строковое значение для носителя </summary>
            public static string GetStringValue(IPort port)
            {
                // The owner counts only when it is labelled and is not the port itself.
                var labeledOwner = (port as IAcadObject)?.MainAcadNodeOwner as ILabeledObject;

                if (labeledOwner != null && labeledOwner != port)
                {
                    // Control ports add their label and database name, for example "A1: X2 (L)
                    // DB". Other ports give "A1: X2". Without a usable owner, the bare port name
                    // is returned, or an empty string when that name is null.
                    if (port is ElControlPort contolPort)
                        return $"{labeledOwner.Marking}: {port.GetPortName()} ({contolPort.Label}) {contolPort.Db?.DbName}";
                    else
                        return $"{labeledOwner.Marking}: {port.GetPortName()}";
                }
                else
                    return port.GetPortName() ?? string.Empty;
            }
        }
    }
}

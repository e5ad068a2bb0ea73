using Prisarix.ASU.Core.ProjectModel.Signals;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Plans;
using System;
using System.Collections.Immutable;
using static System.Linq.ImmutableArrayExtensions;

namespace Prisarix.ASU.Core.ProjectModel.Cables
{
    /// <summary>
    /// Ключ участка линии связи, однозначно определяемый заказом, устройством и линий подключения.
    /// </summary>
    public readonly record struct CableSpanKey : IEquatable<CableSpanKey>
    {
        /// <summary>
        /// Инициализирует ключ участка линии связи.
        /// </summary>
        /// <param name="Owner">Ключ строки-владельца: соединителя записи подключения или устройства сигнала.</param>
        /// <param name="UnitId">Номер заказа уровня системы или ноль.</param>
        /// <param name="TrainId">Номер тралка устройства сигнала или ноль.</param>
        public CableSpanKey(ProjectRowKey Owner, int UnitId, int TrainId)
        {
            this.Owner = Owner;
            this.UnitId = UnitId;
            this.TrainId = TrainId;
        }

        /// <summary>
        /// Ключ строки-владельца: соединителя записи подключения или устройства сигнала.
        /// </summary>
        public ProjectRowKey Owner { get; init; }

        /// <summary>
        /// Номер заказа уровня системы или ноль.
        /// </summary>
        public int UnitId { get; init; }

        /// <summary>
        /// Номер тралка устройства сигнала или ноль.
        /// </summary>
        public int TrainId { get; init; }

        /// <summary>
        /// Разбирает ключ на составляющие.
        /// </summary>
        public void Deconstruct(out ProjectRowKey Owner, out int UnitId, out int TrainId)
            => (Owner, UnitId, TrainId) = (this.Owner, this.UnitId, this.TrainId);

        /// <summary>
        /// Создаёт ключ участка линии подключения устройства из дерева проекта.
        /// </summary>
        /// <param name="signal">Ключ устройства.</param>
        /// <returns>Ключ участка линии связи, начинающегося из соединителя <paramref name="signal"/>.</returns>
        public static CableSpanKey OfSignal(SignalKey signal)
            => new(new(typeof(DbAsuNodeInstance), signal.NodeId), signal.UnitId, signal.TrainId);

        /// <summary>
        /// Создаёт ключ участка линии межустройственной связи из дерева проекта.
        /// </summary>
        /// <param name="link">Запись межустройственного подключения из дерева проекта.</param>
        /// <returns>Ключ участка, определяемый записью подключения <paramref name="link"/>.</returns>
        public static CableSpanKey OfLink(DbAsuDeviceLink link)
        {
            // Link rows always carry zero unit and train numbers, so two keys for the same link
            // compare equal.
            Guard.ThrowIf.Argument.IsNull(link);
            return new(link.Key(), 0, 0);
        }

        /// <summary>
        /// Выводит из строки ключ участка, определяемый ею, если строка привязана к узлу или к соединителю записи подключения.
        /// </summary>
        /// <param name="row">Строка, ключ участка которой нужно узнать.</param>
        /// <returns>Ключ участка или пусто, если <paramref name="row"/> не привязана к участку.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="row"/> не задано.</exception>
        internal static CableSpanKey? Of(DbAsuCable row)
        {
            Guard.ThrowIf.Argument.IsNull(row);
            // Only a row with a link or a node yields a key; a row with neither gives null. The
            // link takes precedence when both are set, and its key carries zero unit and train
            // numbers.
            return row is null ? null :
                row.Link is { } link ? OfLink(link) :
                row.Node is { } node ? new(node.Key(), row.UnitId, row.TrainId) :
                null;
        }

        /// <summary>
        /// Returns a setter that binds a cable row to this key's owner, or null when the owner row
        /// is not found in the tree or its table is neither device links nor node instances.
        /// </summary>
        internal Action<DbAsuCable>? OwnerIn(ProjectTree tree)
        {
            Guard.ThrowIf.Argument.IsNull(tree);
            (int id, int unitId, int trainId) = (Owner.Id, UnitId, TrainId);
            // The owner's table type decides which tree collection is searched by database id.
            return Owner.Table == typeof(DbAsuDeviceLink) ?
                tree.DeviceLinks.FirstOrDefault(x => x.DbId == id) is { } link ?
                    row => row.Link = link : default :
                Owner.Table == typeof(DbAsuNodeInstance) ?
                tree.Nodes.FirstOrDefault(x => x.DbId == id) is { } node ?
                    row => (row.Node, row.UnitId, row.TrainId) = (node, unitId, trainId) : default :
                null;
        }
    }

    /// <summary>
    /// Участок линии связи: ключ, начальная и конечная точки, длина, заданная вручную,
    /// и запись кабеля в архиве.
    /// </summary>
    public sealed record CableSpan : IEquatable<CableSpan>
    {
        /// <summary>
        /// Explicit backing fields let the positional constructor and the init accessors share
        /// storage. Equality is derived from these fields.
        /// </summary>
        private readonly CableSpanKey key;
        private readonly CablePoint from;
        private readonly CablePoint to;
        private readonly ManualCableLength manual;
        private readonly DbAsuSystemElement element;

        /// <summary>
        /// Инициализирует экземпляр <see cref="CableSpan"/>.
        /// </summary>
        /// <param name="Key">Ключ участка линии связи, определяемый заказом, устройством и линией подключения.</param>
        /// <param name="From">Начальная точка линии.</param>
        /// <param name="To">Конечная точка линии.</param>
        /// <param name="Manual">Длина, заданная вручную.</param>
        /// <param name="Element">Запись кабеля в архиве или пусто.</param>
        public CableSpan(
            CableSpanKey Key,
            CablePoint From,
            CablePoint To,
            ManualCableLength Manual,
            DbAsuSystemElement Element)
        {
            key = Key;
            from = From;
            to = To;
            manual = Manual;
            element = Element;
        }

        /// <summary>
        /// Ключ участка линии связи.
        /// </summary>
        public CableSpanKey Key { get => key; init => key = value; }

        /// <summary>
        /// Начальная точка линии.
        /// </summary>
        public CablePoint From { get => from; init => from = value; }

        /// <summary>
        /// Конечная точка линии.
        /// </summary>
        public CablePoint To { get => to; init => to = value; }

        /// <summary>
        /// Длина, заданная вручную.
        /// </summary>
        public ManualCableLength Manual { get => manual; init => manual = value; }

        /// <summary>
        /// Запись кабеля в архиве или пусто.
        /// </summary>
        public DbAsuSystemElement Element { get => element; init => element = value; }

        /// <summary>
        /// Разбирает участок на составляющие.
        /// </summary>
        public void Deconstruct(
            out CableSpanKey Key,
            out CablePoint From,
            out CablePoint To,
            out ManualCableLength Manual,
            out DbAsuSystemElement Element)
            => (Key, From, To, Manual, Element) = (this.Key, this.From, this.To, this.Manual, this.Element);

        /// <summary>
        /// Выводит состояние участка по признакам: задана ли длина вручную,
        /// оценена ли длина и есть ли трасса в таблице путей.
        /// </summary>
        /// <param name="routes">Таблица путей или пусто.</param>
        /// <returns>Состояние участка.</returns>
        public CableSpanState StateIn(CableRoutes? routes) => Manual switch
        {
            { IsFixed: true } => CableSpanState.ManualOnly,
            var _ when routes?.LengthOf(Key) is { Estimated: true } => CableSpanState.Estimated,
            _ when routes?.Of(Key) is { } route => StateOf(route.State),
            _ => CableSpanState.NotCounted
        };

        /// <summary>
        /// Every route state maps to a span state of the same name. An undefined value throws
        /// instead of being treated as routed.
        /// </summary>
        private static CableSpanState StateOf(SpanRouteState state) => state switch
        {
            SpanRouteState.Routed => CableSpanState.Routed,
            SpanRouteState.NotPlaced => CableSpanState.NotPlaced,
            SpanRouteState.NoTraces => CableSpanState.NoTraces,
            SpanRouteState.NotJoined => CableSpanState.NotJoined,
            SpanRouteState.NoPath => CableSpanState.NoPath,
            _ => throw new ArgumentOutOfRangeException(nameof(state), state, default)
        };
    }

    /// <summary>
    /// Конец линии сигнала, размещённый в помещении на этаже здания.
    /// </summary>
    public sealed record PlacedEnd(DbSpatialPlace Place, PlanFloor Floor)
    {
        /// <summary>
        /// Оценка длины перемычки до другого конца или пусто, если концы находятся в разных зданиях.
        /// </summary>
        public double? EstimateTo(PlacedEnd other)
        {
            Guard.ThrowIf.Argument.IsNull(other);
            // Ends in different buildings give no estimate, because the sum below assumes one
            // shared vertical axis.
            return Floor.Building.Index != other.Floor.Building.Index
                ? null
                : DropFromCeiling() + Math.Abs(Place.X - other.Place.X) + Math.Abs(Place.Y - other.Place.Y)
                    + Math.Abs(Ceiling() - other.Ceiling()) + other.DropFromCeiling();
        }

        /// <summary>
        /// The absolute value keeps the drop non-negative when a place sits higher than its floor
        /// height.
        /// </summary>
        private double DropFromCeiling() => Math.Abs(Floor.Height - Place.Height);

        /// <summary>
        /// The ceiling is the floor's elevation plus its height, which puts ceilings of different
        /// floors on one scale.
        /// </summary>
        private double Ceiling() => Floor.Elevation + Floor.Height;
    }
}

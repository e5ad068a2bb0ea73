using System.Linq;
using Prisarix.Data;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Links;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.OPS.Impl.Services
{
    /// <summary>
    /// Gives the catalogue records that carry connections (<see cref="DbContactTrainProvider"/>) their
    /// connections: a connection is a <see cref="DbOpsTrainKitItem"/> child of the record that names its
    /// connection type (<see cref="DbOpsLink"/>). The records reach it through
    /// <see cref="DbContactTrainProvider.TrainResolver"/>, set while the component is initialised.
    /// </summary>
    [ComponentAttribute]
    public sealed class OpsTrainKitItemResolver : CwComponent, IOpsTrainKitItemResolver
    {
        /// <inheritdoc/>
        public override void Initialize()
        {
            DbContactTrainProvider.TrainResolver = this;
        }

        /// <inheritdoc/>
        public override void Deinitialize()
        {
            DbContactTrainProvider.TrainResolver = null;
        }

        /// <summary>
        /// Adds one connection of the type <paramref name="obj"/> (a <see cref="DbOpsLink"/>, or a
        /// selection that holds one) to <paramref name="kit"/>. The new connection gets an id no other
        /// connection of the record has and the next number; null when <paramref name="obj"/> is no
        /// connection type.
        /// </summary>
        public DbKitItem AddTrain(object obj, DbContactTrainProvider kit)
        {
            Guard.ThrowIf.Argument.IsNull(kit, nameof(kit));

            var link = obj as DbOpsLink ?? (obj as IItemObject)?.Object as DbOpsLink;
            if (link == null)
            {
                return null;
            }

            var trains = kit.GetChildren<DbOpsTrainKitItem>();
            var train = new DbOpsTrainKitItem
            {
                DbSlotSocket = link,
                TrainId = trains.Count == 0 ? 1 : trains.Max(t => t.TrainId) + 1,
                Number = trains.Count + 1,
                Count = 1
            };
            kit.Children.Add(train);
            return train;
        }

        /// <summary>
        /// Numbers the connections of <paramref name="kit"/> 1, 2, 3 ... in the order they stand in the
        /// record. Their ids stay as they are, so slot sockets made from them still match.
        /// </summary>
        public void RenumberLinks(DbContactTrainProvider kit)
        {
            Guard.ThrowIf.Argument.IsNull(kit, nameof(kit));

            var number = 1;
            foreach (var train in kit.GetChildren<DbOpsTrainKitItem>())
            {
                train.Number = number++;
            }
        }

        /// <summary>
        /// The record's add-connection menu item: the user picks a connection type from the record's
        /// catalogue; cancelling adds nothing.
        /// </summary>
        public void AddTrainClick(MenuItemClickEventArgs eventArgs, DbContactTrainProvider kit)
        {
            Guard.ThrowIf.Argument.IsNull(kit, nameof(kit));

            var selected = kit.DataSource?.UserSelect(typeof(DbOpsLink));
            if (AddTrain(selected, kit) != null)
            {
                RenumberLinks(kit);
            }
        }
    }
}

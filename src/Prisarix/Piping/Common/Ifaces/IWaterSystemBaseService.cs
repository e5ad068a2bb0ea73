/*
 * Manages a list of system settings: it creates items, removes them by id, saves and loads them
 * from file, and supplies dialog texts.
 */
using System.Collections.Generic;

namespace Prisarix.Piping.Common.Ifaces
{
    public interface IWaterSystemBaseService
    {
        string AddText { get; }

        string RemoveText { get; }

        string TitleText { get; }

        string ConfirmText { get; }

        List<IWsSystemBaseSettings> AllSettings { get; }

        void RemoveItem(int id);

        IWsSystemBaseSettings CreateItem();

        void Save();

        void LoadFromFile();
    }
}

using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels;

// Kind of active device mounted in the panel
[Enum(new object[]
{
   ActiveDeviceType.Commutator, WireCommonLocalizationDictionary.Коммутатор,
   ActiveDeviceType.Server, WireCommonLocalizationDictionary.Сервер,
   ActiveDeviceType.Other, WireCommonLocalizationDictionary.Другое
})]
public enum ActiveDeviceType
{
   // Each member is paired with its display text in the Enum attribute above; add new members
   // there as well.
   Commutator = 0,
   Server = 1,
   Other = 2
}

// Marks panels that expose port-owner property group toggling
public interface IShowPortOwnerPrpsProvider
{
   /// <summary>
   /// Read by the IsShowPortOwnerPrps visibility filter.
   /// </summary>
   bool IsShowPortOwnerPrps { get; set; }
}

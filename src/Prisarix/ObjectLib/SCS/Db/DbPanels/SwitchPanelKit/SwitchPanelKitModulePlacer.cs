using System.Collections.Generic;
using System.Linq;
using Prisarix.ObjectLib.SCS.Db.DbPorts;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Command that adds new socket modules to the switch panel kit via user dialogs.
Resolves the chosen slot policy, places modules from the template, and raises dialogs
through SwitchPanelDialogsProvider.
*/
internal sealed class SwitchPanelKitModulePlacer
{
   private readonly DbSwitchPanelKit _kit;

   public SwitchPanelKitModulePlacer(DbSwitchPanelKit kit)
   {
      Guard.ThrowIf.Argument.IsNull(kit);

      _kit = kit;
   }

   // Prompts for the module type and placement range, then inserts the required copies
   public void AddNewElements()
   {
      // With no slots there is no valid position, so return before showing any dialog.
      if (_kit.SlotsCount == 0)
         return;

      // TrySelectModule returns false exactly when socket is null; the extra null test only
      // informs nullable analysis.
      if (!TrySelectModule(out var socket) || socket == null)
         return;

      // The type id is resolved once from the socket's runtime type, so every copy shares it.
      var typedSourceName = _kit.DataSource.DataTypedSources[socket.GetType()].Name;

      var rangeAnswer = SwitchPanelDialogsProvider.AskToEnterSlotRange(_kit.SlotsCount);
      // A cancelled prompt also ends here and shows the failure box.
      if (rangeAnswer == null)
      {
         SwitchPanelDialogsProvider.ModulesRangeInsertionFailed();
         return;
      }

      if (rangeAnswer.Value.IsSingle)
      {
         PlaceSingleModule(socket, typedSourceName, rangeAnswer.Value);
         return;
      }

      PlaceModulesInRange(socket, typedSourceName, rangeAnswer.Value);
   }

   // One module at the requested slot position; overlapping modules are replaced on confirmation
   private void PlaceSingleModule(DbScsUtpSocket socket, string typedSourceName, SlotRange range)
   {
      // Every slot the new module will cover, from range.Start on, is checked for overlap.
      var footprintEnd = range.Start + SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(socket) - 1;
      // A module that runs past the last slot cannot be placed, so nothing is evicted for it.
      if (footprintEnd > _kit.SlotsCount)
      {
         SwitchPanelDialogsProvider.ModuleInsertionFailed(range.Start);
         return;
      }

      var occupied = FindWrappersIntersectingRange(new SlotRange(range.Start, footprintEnd));

      if (occupied.Any())
      {
         var allocator = BuildSlotAllocator();
         if (!TryEvictOccupied(allocator, occupied))
            return;
      }

      var newItem = CreateAndPlaceModule(socket, typedSourceName, range.Start);
      if (newItem == null)
         return;

      // The wrapper is attached only after successful placement; CreateAndPlaceModule returns it
      // detached.
      _kit.Children.Add(newItem);
      _kit.InsertionSortChildren();
   }

   // Tiles copies of the template across the range; every copy requires free slots at its position
   private void PlaceModulesInRange(DbScsUtpSocket socket, string typedSourceName, SlotRange range)
   {
      var occupiedSlotsCount = SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(socket);
      var totalModules = GetModulesCountForRange(range, occupiedSlotsCount);

      if (!TryPlaceModulesInRange(socket, typedSourceName, totalModules, range))
      {
         SwitchPanelDialogsProvider.ModulesRangeInsertionFailed();
      }
   }

   internal static int GetModulesCountForRange(SlotRange range, int occupiedSlotsCount)
   {
      // Example: range 3-10 with a 3-port module gives length 8, so 8 / 3 = 2 modules. The 2
      // leftover slots stay empty.
      var rangeLength = range.End - range.Start + 1;
      // A zero-size module or an empty range gives 0, which TryPlaceModulesInRange treats as
      // failure.
      if (occupiedSlotsCount <= 0 || rangeLength <= 0)
         return 0;

      return rangeLength / occupiedSlotsCount;
   }

   private bool TryPlaceModulesInRange(DbScsUtpSocket socket, string typedSourceName, int totalModules, SlotRange range)
   {
      if (totalModules <= 0)
         return false;

      var allocator = BuildSlotAllocator();
      var occupied = FindWrappersIntersectingRange(range);
      // Declining the replacement aborts the whole range and shows the failure box.
      if (occupied.Any() && !TryEvictOccupied(allocator, occupied))
         return false;

      return TryPlaceSequentially(socket, typedSourceName, totalModules, range.Start);
   }

   // Occupied wrappers that intersect the requested inclusive slot range
   private List<DbScsUtpSocketWrapper> FindWrappersIntersectingRange(SlotRange range)
   {
      return _kit.GetWrappers()
         .Where(w => {
            var start = w.SlotNumber;
            // Example: a 2-port wrapper at slot 4 covers 4-5 and intersects range 5-8.
            var end = w.SlotNumber + SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(w) - 1;
            return end >= range.Start && start <= range.End;
         }).ToList();
   }

   // User may overwrite existing modules; stale occupied children are removed before re-placement
   private bool TryEvictOccupied(SlotBitmapAllocator allocator, List<DbScsUtpSocketWrapper> occupied)
   {
      // Declining returns false with nothing removed.
      if (!SwitchPanelDialogsProvider.AskToReplaceExisting())
         return false;

      // Each intersecting wrapper is removed whole, including any part lying outside the requested
      // range.
      foreach (var item in occupied)
      {
         allocator.Free(item);
         _kit.Children.Remove(item);
      }

      return true;
   }

   // Copies are laid end to end; each iteration re-runs range checking against the forward-moving cursor
   private bool TryPlaceSequentially(DbScsUtpSocket socket, string typedSourceName, int totalModules, int startSlot)
   {
      // The cursor advances by each copy's size: start 3 with 4-port copies gives slots 3, 7 and
      // 11.
      var currentSlotIndex = startSlot;

      for (var i = 0; i < totalModules; i++)
      {
         var newItem = CreateAndPlaceModule(socket, typedSourceName, currentSlotIndex);
         if (newItem == null)
            return false;

         _kit.Children.Add(newItem);
         currentSlotIndex += SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(newItem);
      }

      // Sorting runs once after all copies are added, not per copy.
      _kit.InsertionSortChildren();
      return true;
   }

   // Allocator sync, bounds check and spatial placement of a new wrapper
   private DbScsUtpSocketWrapper? CreateAndPlaceModule(DbScsUtpSocket socket, string typedSourceName, int slotIndex)
   {
      // The allocator is rebuilt on every call, so it sees copies added earlier in the same loop.
      var allocator = BuildSlotAllocator();
      var newItem = CreateWrapper(socket, typedSourceName);

      if (!allocator.CanPlace(slotIndex, SwitchPanelKitModuleSizeProvider.GetOccupiedSlotsCount(newItem)))
      {
         SwitchPanelDialogsProvider.ModuleInsertionFailed(slotIndex);
         return null;
      }

      // UpdateModulePosition reads wrapper.SlotNumber, so it runs after MoveTo.
      allocator.MoveTo(newItem, slotIndex);
      SwitchPanelKitModuleUpdater.UpdateModulePosition(_kit, newItem);

      return newItem;
   }

   // Rebuilds occupancy from the current kit state
   private SlotBitmapAllocator BuildSlotAllocator()
   {
      var allocator = new SlotBitmapAllocator(_kit.SlotsCount);

      foreach (var item in _kit.GetWrappers())
      {
         allocator.MoveTo(item, item.SlotNumber);
      }

      return allocator;
   }

   // Kit wrapper shares DB identity with the source socket but is not yet attached in the panel kit tree
   private static DbScsUtpSocketWrapper CreateWrapper(DbScsUtpSocket socket, string typeId)
   {
      // Every copy carries the source socket's DbId and links back to that same socket object.
      return new DbScsUtpSocketWrapper
      {
         ObjectTypeId = typeId,
         DbId = socket.DbId,
         LinkedDbObject = socket
      };
   }

   // Type-filtered pick from the data source matching the switch panel port category
   private bool TrySelectModule(out DbScsUtpSocket? socket)
   {
      socket = null;

      var types = new[] { typeof(DbScsUtpSocket) };
      var module = _kit.DataSource.UserSelect(types);
      socket = module?.Object as DbScsUtpSocket;

      return socket != null;
   }
}

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Keeps placed module wrappers aligned with the switch panel kit geometry.
*/
internal sealed class SwitchPanelKitSynchronizer
{
   private readonly DbSwitchPanelKit _panelKit;
   private bool                      _isSyncing;

   public SwitchPanelKitSynchronizer(DbSwitchPanelKit panelKit)
   {
      Guard.ThrowIf.Argument.IsNull(panelKit);

      _panelKit = panelKit;
   }

   // Runs a full pass before the kit is accessed; no-op during active sync
   public void SynchronizeBeforeAccess()
   {
      // Set during a pass, so a re-entrant call made while the children are updated returns at
      // once.
      if (_isSyncing)
         return;

      Synchronize();
   }

   // Defers collection-changed events while wrapper positions are refreshed
   private void Synchronize()
   {
      _isSyncing = true;
      // Events are deferred during the pass; EndUpdate runs in finally so they resume even if an
      // update throws.
      _panelKit.Children.BeginUpdate();

      try
      {
         foreach (var item in _panelKit.Children)
         {
            // Only socket wrappers have slot-based geometry.
            if (item is not DbScsUtpSocketWrapper wrapper)
               continue;

            SwitchPanelKitModuleUpdater.UpdateModulePosition(_panelKit, wrapper);
         }
      }
      finally
      {
         _panelKit.Children.EndUpdate();
         _isSyncing = false;
      }
   }
}

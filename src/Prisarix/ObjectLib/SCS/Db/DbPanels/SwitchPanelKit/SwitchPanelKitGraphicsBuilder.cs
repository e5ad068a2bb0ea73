using System.Collections.Generic;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.ObjectLib.SCS.Db.DbPanels.SwitchPanelKit;

/*
Builds a single space-graphics snapshot for the switch panel kit visual model.
Centralizes Db3dView availability and module wrapper traversal so callers avoid
repeated null checks and graphics concatenation branches.
*/
internal sealed class SwitchPanelKitGraphicsBuilder
{
   private readonly DbSwitchPanelKit     _kit;

   public SwitchPanelKitGraphicsBuilder(DbSwitchPanelKit kit)
   {
      Guard.ThrowIf.Argument.IsNull(kit);

      _kit = kit;
   }

   // Materializes the panel kit 3D graphics in one pass
   public IDbGraphic Build()
   {
      // Panel entities are added first, then module entities.
      var entities = new List<IShellEntity>();
      AddPanelEntities(entities);
      AddModuleEntities(entities);

      return new DbSpaceGraphics(entities);
   }

   // Switch panel 3D view base geometry; empty when the reference is not wired yet
   private void AddPanelEntities(List<IShellEntity> entities)
   {
      // Any null link in this chain leaves the panel part empty instead of throwing.
      var panelEntities = _kit.SwitchPanel?.Db3dView?.GraphicView?.Entities;
      if (panelEntities != null)
      {
         entities.AddRange(panelEntities);
      }
   }

   // Each placed wrapper contributes its own 3D entities
   private void AddModuleEntities(List<IShellEntity> entities)
   {
      foreach (var item in _kit.Children)
      {
         // Only socket wrappers carry module graphics; other children are skipped.
         if (item is DbScsUtpSocketWrapper wrapper)
         {
            entities.AddRange(wrapper.GetGraphics());
         }
      }
   }
}

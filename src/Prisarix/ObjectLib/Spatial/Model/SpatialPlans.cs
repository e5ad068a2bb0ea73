using System;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>Подложки – привязка пергамента к этажу.</summary>
public sealed class SpatialPlans
{
   private readonly ISpatialStore _store;

   internal SpatialPlans(ISpatialStore store)
   {
      Guard.ThrowIf.Argument.IsNull(store);
      _store = store;
   }

   /// <summary>Все подложки по возрастанию id.</summary>
   public ImmutableArray<DbSpatialPlan> All => _store.Plans.OrderBy(plan => plan.DbId).ToImmutableArray();

   /// <summary>Подложка, к которой привязан пергамент, – если привязан.</summary>
   public DbSpatialPlan OfPaper(int paperId)
      => All.FirstOrDefault(plan => plan.PaperId == paperId);

   /// <summary>Подложки этажа.</summary>
   public ImmutableArray<DbSpatialPlan> Of(DbSpatialLevel level)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      // Plans with no level compare as null and never match, so unbound rows are left out.
      return All.Where(plan => plan.Level?.DbId == level.DbId).ToImmutableArray();
   }

   /// <summary>Первая подложка этажа среди заданных пергаментов, если есть.</summary>
   public DbSpatialPlan FirstOf(DbSpatialLevel level, ImmutableArray<int> papers)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      return All.FirstOrDefault(plan => plan.Level?.DbId == level.DbId && papers.Contains(plan.PaperId));
   }

   /// <summary>Привязывает пергамент к этажу с заданной базой – новой подложкой или переносом существующей.</summary>
   /// <remarks>Привязка одна: лишние подложки пергамента уходят, остаётся первая.</remarks>
   public DbSpatialPlan Bind(int paperId, DbSpatialLevel level, PlanTransform transform)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      // An invalid transform is rejected before anything is added or removed, so a bad call leaves
      // the existing bindings untouched.
      if(!transform.IsValid)
         throw new ArgumentOutOfRangeException(nameof(transform), transform, "A plan needs a finite base and a positive scale");

      // Every plan of this sheet is collected so that at most one survives; with none, a new plan
      // is created instead of moving one.
      var plans = All.Where(plan => plan.PaperId == paperId).ToList();
      if(plans.Count == 0)
         return _store.AddPlan(plan =>
            {
               plan.PaperId = paperId;
               plan.Level = level;
               transform.WriteTo(plan);
            });

      // All plans past the first are removed, so a sheet left with several bindings ends with
      // exactly one, the one with the lowest id, since All is ordered by id.
      foreach(var extra in plans.Skip(1))
         _store.Remove(extra);

      // The kept plan is rewritten in place, so its id stays the same while level, base and scale
      // are replaced.
      var kept = plans[0];
      kept.Level = level;
      transform.WriteTo(kept);
      _store.Save(kept);
      return kept;
   }

   /// <summary>Отвязывает пергамент.</summary>
   public bool Unbind(DbSpatialPlan plan)
   {
      Guard.ThrowIf.Argument.IsNull(plan);
      return _store.Remove(plan);
   }

   /// <summary>Задаёт подложке новую базу, если она верна и отличается от прежней.</summary>
   public bool MoveBase(DbSpatialPlan plan, PlanTransform transform)
   {
      Guard.ThrowIf.Argument.IsNull(plan);
      // Returning false for an invalid or unchanged transform skips the save; callers can use the
      // result to tell whether anything was written.
      if(!transform.IsValid || PlanTransform.Of(plan) == transform)
         return false;

      transform.WriteTo(plan);
      _store.Save(plan);
      return true;
   }

   /// <summary>Сносит подложки пергаментов, которых больше нет в таблице.</summary>
   /// <param name="paperExists">Пергамент с таким id ещё есть.</param>
   public bool RemoveGone(Func<int, bool> paperExists)
   {
      Guard.ThrowIf.Argument.IsNull(paperExists);
      var removed = false;
      // All is a snapshot array, so removing plans while iterating does not disturb the loop.
      foreach(var plan in All.Where(plan => !paperExists(plan.PaperId)))
         removed |= _store.Remove(plan);

      return removed;
   }
}

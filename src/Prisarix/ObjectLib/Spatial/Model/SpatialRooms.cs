using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Store;

namespace Prisarix.ObjectLib.Spatial.Model;

/// <summary>Помещения – триада этажа.</summary>
/// <remarks>Якорь кладут в точку подписи контура без поворота; описательные поля трогают лишь с заданным значением,
/// чтобы обход источника не сносил вручную введённое.</remarks>
public sealed class SpatialRooms
{
   /// <summary>Таблица помещений в триадах загруженного указателя.</summary>
   public const string Table = "SpatialRoom";

   /// <summary>Допуск сравнения высот – иначе пересчёт той же высоты сохранял бы строку заново.</summary>
   private const double HeightTolerance = 0.001;

   private readonly ISpatialStore _store;

   internal SpatialRooms(ISpatialStore store)
   {
      Guard.ThrowIf.Argument.IsNull(store);
      _store = store;
   }

   /// <summary>Триада помещения – таблица и id.</summary>
   public static SpatialKey KeyOf(DbSpatialRoom room)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      return new SpatialKey(Table, room.DbId, 0);
   }

   /// <summary>Положение контура локально к якорю.</summary>
   public static PlanPose AnchorOf(DbSpatialRoom room)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      return new PlanPose(room.X, room.Y, room.Rotation);
   }

   /// <summary>Контур помещения в координатах этажа – якорь пребывает в нуле локальной геометрии.</summary>
   public static RoomContour? ContourOf(DbSpatialRoom room)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      return RoomContour.Parse(room.Contour)?.ToLevel(AnchorOf(room));
   }

   /// <summary>Образ помещения – снимок для отката удаления, без родительской связки.</summary>
   public static RoomImage ImageOf(DbSpatialRoom room)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      return new RoomImage(room.DbId, room.Level?.DbId ?? 0, room.Number, room.Name, room.Height,
         AnchorOf(room), room.Contour, RowRef.TerritoryOf(room), room.SourceId);
   }

   /// <summary>Помещение по id.</summary>
   public DbSpatialRoom Find(int id)
      => _store.Rooms.FirstOrDefault(room => room.DbId == id);

   /// <summary>Помещение по триаде – если она ведёт к помещению.</summary>
   public DbSpatialRoom Of(SpatialKey key)
      => key.Table == Table ? Find(key.Id) : null;

   /// <summary>Помещения этажа – сначала с числовыми номерами по возрастанию, затем прочие.</summary>
   public ImmutableArray<DbSpatialRoom> On(DbSpatialLevel level)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      return _store.Rooms
         .Where(room => room.Level?.DbId == level.DbId)
         .OrderBy(room => IntegerOf(room) is null)
         .ThenBy(room => IntegerOf(room) ?? 0)
         .ThenBy(room => room.Number, StringComparer.Ordinal)
         .ThenBy(room => room.DbId)
         .ToImmutableArray();
   }

   /// <summary>Следующий номер этажа – больший уже занятого, чтобы новое помещение не вошло в коллизию.</summary>
   public string NextNumber(DbSpatialLevel level)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      // Non-numeric numbers give null and are ignored by Max; with no numeric rooms the next
      // number is "1", otherwise max+1, e.g. 3, 7 and "A1" give "8".
      return ((On(level).Select(IntegerOf).Max() ?? 0) + 1).ToString(CultureInfo.InvariantCulture);
   }

   /// <summary>Создаёт помещение по контуру в координатах этажа – номер – следующий, высота – этажная.</summary>
   public DbSpatialRoom Add(DbSpatialLevel level, RoomContour levelContour)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      Guard.ThrowIf.Argument.IsNull(levelContour);
      var number = NextNumber(level);
      var anchor = AnchorAt(levelContour);
      return _store.AddRoom(room =>
         {
            room.Level = level;
            room.Number = number;
            room.Height = level.Height;
            room.X = anchor.X;
            room.Y = anchor.Y;
            room.Rotation = anchor.Rotation;
            // The contour is stored relative to the anchor at its label point, so moving the
            // anchor later moves the whole room without rewriting the outline.
            room.Contour = levelContour.ToLocal(anchor).Text;
         });
   }

   /// <summary>Создаёт помещение из источника – пустой номер берётся следующим, неверная высота – этажной.</summary>
   public DbSpatialRoom Load(DbSpatialLevel level, SourceRoom source, RoomContour levelContour)
   {
      Guard.ThrowIf.Argument.IsNull(level);
      Guard.ThrowIf.Argument.IsNull(source);
      Guard.ThrowIf.Argument.IsNull(levelContour);
      // A blank source number falls back to the next free number, so an imported room always gets
      // one.
      var number = source.Number.Trim();
      if(number.Length == 0)
         number = NextNumber(level);

      var anchor = AnchorAt(levelContour);
      return _store.AddRoom(room =>
         {
            room.Level = level;
            room.Number = number;
            room.Name = source.Name.Trim();
            // A missing, zero, negative or non-finite source height is replaced by the storey
            // height.
            room.Height = IsHeight(source.Height) ? source.Height : level.Height;
            room.X = anchor.X;
            room.Y = anchor.Y;
            room.Rotation = anchor.Rotation;
            room.Contour = levelContour.ToLocal(anchor).Text;
            room.SourceId = source.SourceId;
         });
   }

   /// <summary>Перезагружает помещение свежим контуром и описательными полями источника.</summary>
   /// <remarks>Пустые номер и имя источника и неверная высота прежних значений не затирают.</remarks>
   public bool Reload(DbSpatialRoom room, DbSpatialLevel level, SourceRoom source, RoomContour levelContour)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      Guard.ThrowIf.Argument.IsNull(level);
      Guard.ThrowIf.Argument.IsNull(source);
      Guard.ThrowIf.Argument.IsNull(levelContour);
      var changed = false;

      if(room.Level?.DbId != level.DbId)
      {
         room.Level = level;
         changed = true;
      }

      // Blank number or name from the source keeps the existing value, so a reload never erases
      // manual edits.
      var number = source.Number.Trim();
      if(number.Length > 0 && number != room.Number)
      {
         room.Number = number;
         changed = true;
      }

      var name = source.Name.Trim();
      if(name.Length > 0 && name != room.Name)
      {
         room.Name = name;
         changed = true;
      }

      // Heights within the tolerance count as equal, so a recomputed height of 2.7004 against 2.7
      // causes no save.
      if(IsHeight(source.Height) && Math.Abs(room.Height - source.Height) > HeightTolerance)
      {
         room.Height = source.Height;
         changed = true;
      }

      var anchor = AnchorAt(levelContour);
      var contour = levelContour.ToLocal(anchor).Text;
      // Both the anchor and the local text are compared, because the same outline at a new place
      // changes only the anchor.
      if(!AnchorOf(room).IsNear(anchor) || contour != room.Contour)
      {
         room.X = anchor.X;
         room.Y = anchor.Y;
         room.Rotation = anchor.Rotation;
         room.Contour = contour;
         changed = true;
      }

      // The row is saved once, and only when some field actually changed.
      if(changed)
         _store.Save(room);

      return changed;
   }

   /// <summary>Переносит якорь.</summary>
   /// <remarks>Локальный контур неподвижен.</remarks>
   public bool Move(DbSpatialRoom room, PlanPose anchor)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      // A non-finite pose or one near the current anchor is ignored and nothing is saved.
      if(!anchor.IsFinite || AnchorOf(room).IsNear(anchor))
         return false;

      room.X = anchor.X;
      room.Y = anchor.Y;
      // Only rotation is normalized; X and Y are stored as given.
      room.Rotation = PlanPose.Normalize(anchor.Rotation);
      _store.Save(room);
      return true;
   }

   /// <summary>Переименовывает помещение – пробелы по краям уходят.</summary>
   public bool SetNumber(DbSpatialRoom room, string number)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      Guard.ThrowIf.Argument.IsNull(number);
      var value = number.Trim();
      // Comparison is after trimming, so " 12 " against "12" counts as no change.
      if(value == room.Number)
         return false;

      room.Number = value;
      _store.Save(room);
      return true;
   }

   /// <summary>Переименовывает помещение.</summary>
   public bool SetName(DbSpatialRoom room, string name)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      Guard.ThrowIf.Argument.IsNull(name);
      var value = name.Trim();
      if(value == room.Name)
         return false;

      room.Name = value;
      _store.Save(room);
      return true;
   }

   /// <summary>Меняет высоту.</summary>
   public bool SetHeight(DbSpatialRoom room, double height)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      // Non-finite, zero or negative heights are refused, and changes within the tolerance are not
      // saved.
      if(!double.IsFinite(height) || height <= 0 || Math.Abs(room.Height - height) <= HeightTolerance)
         return false;

      room.Height = height;
      _store.Save(room);
      return true;
   }

   /// <summary>Кладёт или снимает террит.</summary>
   public bool SetTerritory(DbSpatialRoom room, RowRef? territory)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      // Equals handles a null territory on either side, so clearing an already empty territory is
      // a no-op.
      if(Equals(RowRef.TerritoryOf(room), territory))
         return false;

      RowRef.WriteTerritory(room, territory);
      _store.Save(room);
      return true;
   }

   /// <summary>Копирует помещение на этаж – номер тот же, он лишь привязан к другому этажу.</summary>
   public DbSpatialRoom CopyTo(DbSpatialRoom room, DbSpatialLevel level)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      Guard.ThrowIf.Argument.IsNull(level);
      // The copy keeps the same number and local contour and anchor but gets a new id, and its
      // source id is not copied.
      return _store.AddRoom(copy =>
         {
            copy.Level = level;
            copy.Number = room.Number;
            copy.Name = room.Name;
            copy.Height = room.Height;
            copy.X = room.X;
            copy.Y = room.Y;
            copy.Rotation = room.Rotation;
            copy.Contour = room.Contour;
            RowRef.WriteTerritory(copy, RowRef.TerritoryOf(room));
         });
   }

   /// <summary>Переносит помещение на другой этаж.</summary>
   public bool SetLevel(DbSpatialRoom room, DbSpatialLevel level)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      Guard.ThrowIf.Argument.IsNull(level);
      if(room.Level?.DbId == level.DbId)
         return false;

      room.Level = level;
      _store.Save(room);
      return true;
   }

   /// <summary>Удаляет помещение.</summary>
   public bool Remove(DbSpatialRoom room)
   {
      Guard.ThrowIf.Argument.IsNull(room);
      return _store.Remove(room);
   }

   /// <summary>Восстанавливает помещение из образа отката – null, если его этаж пропал или его id занят.</summary>
   /// <remarks>Образ ложится как был: этажные поля, террит и источник прежние.</remarks>
   public DbSpatialRoom Restore(RoomImage image)
   {
      Guard.ThrowIf.Argument.IsNull(image);
      // Restore needs the storey to still exist and the old id to be free; otherwise it returns
      // null and writes nothing.
      var level = _store.Levels.FirstOrDefault(row => row.DbId == image.LevelId);
      if(level is null || Find(image.Id) is not null)
         return null;

      // The room is recreated under its old id, so keys taken from the image keep pointing at it.
      return _store.RestoreRoom(image.Id, room =>
         {
            room.Level = level;
            room.Number = image.Number;
            room.Name = image.Name;
            room.Height = image.Height;
            room.X = image.Anchor.X;
            room.Y = image.Anchor.Y;
            room.Rotation = image.Anchor.Rotation;
            room.Contour = image.Contour;
            RowRef.WriteTerritory(room, image.Territory);
            room.SourceId = image.SourceId;
         });
   }

   /// <summary>Поиск по всем помещениям.</summary>
   public RoomLocator Locate()
      => new(_store.Rooms);

   /// <summary>Якорь в точке подписи контура без поворота.</summary>
   private static PlanPose AnchorAt(RoomContour levelContour)
      => new(levelContour.LabelPoint.X, levelContour.LabelPoint.Y, 0);

   /// <summary>Верная высота из источника – положительная и конечная.</summary>
   private static bool IsHeight(double height)
      => double.IsFinite(height) && height > 0;

   /// <summary>Номер помещения числом, если он разбирается как целое.</summary>
   private static int? IntegerOf(DbSpatialRoom room)
      => int.TryParse(room.Number, NumberStyles.Integer, CultureInfo.InvariantCulture, out var integer) ? integer : null;
}

using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.Data.Forms.Design;

/// <summary>
///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
/// </summary>
public sealed class DbEditorExistObject<T> : DbEditorNewObject<T>
  where T : IDbEditorNewObject
{
  /// <summary>
  ///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
  /// </summary>
  public DbEditorExistObject() : this(CwPlatform.ResolveNotNull<IEditorNewObjectControl>()) { }

  /// <summary>
  ///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
  /// </summary>
  public DbEditorExistObject(IEditorNewObjectControl objectFiltredControl) : base(objectFiltredControl) { }

  /// <returns>false</returns>
  protected override bool NewObject() => false;
}

/// <summary>
///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
/// </summary>
public sealed class DbEditorExistObjectFiltred<T> : DbEditorNewObjectFiltred<T>
  where T : IDbEditorNewObjectFiltred
{
  /// <summary>
  ///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
  /// </summary>
  public DbEditorExistObjectFiltred() : this(CwPlatform.ResolveNotNull<IObjectFiltredControl>()) { }

  /// <summary>
  ///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
  /// </summary>
  public DbEditorExistObjectFiltred(IObjectFiltredControl objectFiltredControl) : base(objectFiltredControl) { }

  /// <returns>false</returns>
  protected override bool NewObject() => false;
}

/// <summary>
///   Редактор, предназначенный для выбора существующих объектов с возможностью фильтровать объекты по связанным данным
/// </summary>
public sealed class DbEditorExistObjectNotFiltred : DbEditorNewObjectNotFiltred
{
  /// <returns>false</returns>
  protected override bool NewObject() => false;
}

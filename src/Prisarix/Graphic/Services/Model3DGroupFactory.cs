/*
 * Builds a Model3DGroup from a graphic view by feeding every entity to a drawer and returning the
 * drawer's result. The drawer comes from an injected delegate that is called once per Create. That
 * lets each call obtain its own drawer instead of sharing one, which matters because a drawer
 * accumulates entities across Append calls.
 */
using System;
using Guard;
using JetBrains.Annotations;
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using Prisarix.Utils;
using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Services
{
  /// <summary>
  /// Фабрика для модели GroupModel3D на основании IGraphicView
  /// </summary>
  [Component]
  public sealed class Model3DGroupFactory : IModel3DGroupFactory
  {
    [NotNull]
    private readonly Func<IModel3DGroupDrawer> _drawerFactory;

    /// <inheritdoc cref="Model3DGroupFactory"/>
    public Model3DGroupFactory([NotNull] Func<IModel3DGroupDrawer> drawerFactory)
    {
      ThrowIf.Argument.IsNull(drawerFactory);

      _drawerFactory = drawerFactory;
    }

    /// <inheritdoc cref="IModel3DGroupFactory.Create"/>
    public Model3DGroup Create(IGraphicView graphicView)
    {
      ThrowIf.Argument.IsNull(graphicView);

      var drawer = _drawerFactory.Invoke();
      foreach (var entity in graphicView.Entities)
      {
        drawer.Append(entity);
      }
      return drawer.Build();
    }
  }
}

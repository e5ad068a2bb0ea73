/*
 * Holds a graphic view in serializable form so it can be passed elsewhere and rebuilt. The
 * constructor copies every entity of a view into a ShellEntityDataTransferObject, and
 * ToGraphicView rebuilds a GraphicView from them in the same order.
 */
using Prisarix.Graphic.EntityGraphics;
using Prisarix.Graphic.Interfaces;
using System;
using System.Collections.Generic;

namespace Prisarix.Graphic.Services
{
    /// <summary>
    /// Объект для передачи графических данных
    /// </summary>
    [Serializable]
    public sealed class GraphicViewDataTransferObject
    {
        /// <summary>
        /// The list is filled only by the constructor, but callers can still modify it.
        /// </summary>
        public List<ShellEntityDataTransferObject> Entities { get; } = new();

        public GraphicViewDataTransferObject(IGraphicView view)
        {
            foreach (IShellEntity entity in view.Entities)
            {
                Entities.Add(new ShellEntityDataTransferObject(entity));
            }
        }

        /// <summary>
        /// Преобразует в графическую модель
        /// </summary>
        public IGraphicView ToGraphicView()
        {
            var list = new List<IShellEntity>();
            foreach (ShellEntityDataTransferObject dto in Entities)
            {
                list.Add(dto.ToShellEntity());
            }
            return new GraphicView(list);
        }
    }
}

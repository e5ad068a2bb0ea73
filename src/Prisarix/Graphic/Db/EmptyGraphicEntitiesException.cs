/*
 * Exception thrown by SetGraphic when a graphic has no entities.
 */
using System;

namespace Prisarix.Graphic.Db;

public class EmptyGraphicEntitiesException : Exception
{
    public EmptyGraphicEntitiesException() : base()
    { }
}

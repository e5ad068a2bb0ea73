/*
 * Two cross-section shapes, rectangle and circle; Rectangle is the default value 0.
 */
namespace Prisarix.CAE.Db.Evos.Models;

public enum CrossSectionShape
{
    Rectangle,
    Circle,
}

/*
 * Binds an object to a Te position. It exposes the Te sub slave and position strings that can be
 * set, and resolves a position or a Te object from a list of marks.
 */
using Prisarix.Acad;
using System.Collections.Generic;

namespace Prisarix.Electrica
{
   //Объект, имеющий позицию привязки к ТЕ.
   public interface ITeInfoMark
   {
      IAcadObject TeSubSlave
      {
         get;
      }

      string TePosition
      {
         get;
         set;
      }

      string TePositionNumber
      {
         get;
         set;
      }

      string GetTePosition(List<ITeInfoMark> list);

      IAcadObject GetTeObject(List<ITeInfoMark> list);
   }
}

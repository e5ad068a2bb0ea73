/*
 * Holds the valid input–output pairs of one building. Puts builds a fresh HeatingPut for each
 * tuple lazily on every enumeration, exposing named Input and Output accessors over the tuple
 * items.
 */
namespace Prisarix.Heating.Nets.Calc {
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using IFaces;

   internal sealed class HeatingPuts : List<Tuple<IHeatingInput, IHeatingOutput>> {
      /// <summary>
      /// Lets callers add a pair without building the tuple themselves.
      /// </summary>
      public void Add(IHeatingInput input, IHeatingOutput output) => Add(new Tuple<IHeatingInput, IHeatingOutput>(input, output));
      public IEnumerable<HeatingPut> Puts => this.Select(tuple => new HeatingPut(tuple.Item1, tuple.Item2));

      public sealed class HeatingPut : Tuple<IHeatingInput, IHeatingOutput> {
         public HeatingPut(IHeatingInput i, IHeatingOutput o) : base(i, o) { }
         public IHeatingInput Input => Item1;
         public IHeatingOutput Output => Item2;
      }
   }
}

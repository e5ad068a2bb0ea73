/*
 * Node for a switch, exposing a mutable list of its switch sections.
 */
using System.Collections.Generic;
using Prisarix.Acad;

namespace Prisarix.ObjectLib.ESN.Equipment.Switches
{
    public interface IElSwitcher : IAcadNode
    {
        List<Electrica.ElSwitchSection> SwitchSections { get; }
    }
}

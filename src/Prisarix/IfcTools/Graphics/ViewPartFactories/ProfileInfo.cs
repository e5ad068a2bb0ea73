/*
 * Holds a single IFC profile definition, set only through the constructor or left null by default.
 */
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories
{
    public struct ProfileInfo
    {
        public ProfileInfo(IIfcProfileDef profile)
        {
            Profile = profile;
        }

        public IIfcProfileDef Profile { get; private set; }
    }
}

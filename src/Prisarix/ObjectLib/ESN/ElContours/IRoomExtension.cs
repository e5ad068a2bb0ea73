/*
 * IElRoomExtension adds ScsLumRoomData to the settable EnvExplCategory that IEnvExplCategory
 * supplies.
 */
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.ESN.ElContours
{
    public interface IElRoomExtension : IEnvExplCategory
    {
        ScsLumRoomData LumRoomData { get; set; }
    }
    
    public interface IEnvExplCategory
    {
        EnvExplCategoryEnum EnvExplCategory { get; set; }
    }
}

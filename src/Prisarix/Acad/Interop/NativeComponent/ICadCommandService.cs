/*
 * Declares a native component whose one call registers a CAD command from a group name, command
 * name, command type flag and native function pointer.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.CadCommand;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICadCommandService : IWlAppModuleComponent
    {
        /// <summary>
        /// The group name uses default string marshalling, while the command name is explicitly
        /// marshalled as UTF-8.
        /// </summary>
        [Function(Name = "AddCommand", Type = FunctionType.MANAGED)]
        void AddCommand([Ref][MarshalAsPrisarixString]string groupName, [Ref][MarshalAsPrisarixString(NativeStringType.UTF8)]string commandName, CadCommandTypeEnum flag, nint functionPointer);
    }
}

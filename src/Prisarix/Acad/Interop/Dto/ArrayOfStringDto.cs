using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Dto
{
    /// <summary>
    /// Передаём N количество строк
    /// </summary>
    [NativeAPI]
    public struct ArrayOfStringDto
    {
        /// <summary>
        /// Массив строк
        /// </summary>
        [MarshalAsPrisarixArray(NativeArrayType.Cstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
        public string[] Rows;
    }
}

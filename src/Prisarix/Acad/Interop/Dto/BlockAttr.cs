using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Dto
{
    /// <summary>
    /// Пара tag-text для AutoCAD
    /// </summary>
    [NativeAPI]
    public struct BlockAttr
    {
        /// <summary>
        /// Тег
        /// </summary>
        [MarshalAsPrisarixString(NativeStringType.Cstr)]
        public string Tag;

        /// <summary>
        /// Текст
        /// </summary>
        [MarshalAsPrisarixString(NativeStringType.Cstr)]
        public string Text;
    }
}

namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// How a managed array crosses to the native side. The generator knows two layouts: a native
    /// array of values or structures (<see cref="ArxArray"/>) and a native array of string objects
    /// (<see cref="StringArxArray"/>). The other members are names the native contracts use for
    /// one of these two layouts, so the generator reads them as that layout.
    /// </summary>
    public enum NativeArrayType
    {
        /// <summary>
        /// A native array of values or structures, made and freed by the library functions named
        /// in <see cref="MarshalAsPrisarixArrayAttribute"/>.
        /// </summary>
        ArxArray = 0,

        /// <summary>
        /// A native array of native string objects, made and freed by the library functions named
        /// in <see cref="MarshalAsPrisarixArrayAttribute"/>.
        /// </summary>
        StringArxArray = 1,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Common = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Default = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Struct = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Blittable = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        C = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Cpp = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Wl = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        ARRAY2_STRUCT = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        STD_ARRAY_CLASS = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        PrisarixNativeArray = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Std_Vector_ObjectId = ArxArray,

        /// <summary>Same as <see cref="ArxArray"/>.</summary>
        Std_Vector_WlAcadUgoData = ArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        ArxStrArray = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        ArxStringArray = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        String = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        Cstr = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        CStr = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        WlCstr = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        CrClsArray = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        STD_POINTER_ARRAY = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        PrisarixStringArray = StringArxArray,

        /// <summary>Same as <see cref="StringArxArray"/>.</summary>
        Std_Vector_String2_Utf8 = StringArxArray,
    }
}

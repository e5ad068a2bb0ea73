namespace Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute
{
    /// <summary>
    /// How a managed string crosses to the native side. The generator knows two layouts: a native
    /// string object (<see cref="ArxString"/>) and a raw null-terminated UTF-16 pointer
    /// (<see cref="LpwStr"/>). The other members are names the native contracts use for one of
    /// these two layouts, so the generator reads them as that layout.
    /// </summary>
    public enum NativeStringType
    {
        /// <summary>
        /// A native string object made and freed by the core library; passed only out or by
        /// <see cref="RefAttribute"/>, never by value.
        /// </summary>
        ArxString = 0,

        /// <summary>
        /// A raw null-terminated UTF-16 character pointer; passed only by value, never out or by
        /// <see cref="RefAttribute"/>.
        /// </summary>
        LpwStr = 1,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        LpWStr = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        Unicode = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        Utf16 = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        NullTerminatedVChar = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        WCHAR = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        Wchar = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        WcharPtr = LpwStr,

        /// <summary>Same as <see cref="LpwStr"/>.</summary>
        ANSI = LpwStr,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        Cstr = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        CStr = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        CWCHAR = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        HandleString = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        String = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        UTF8 = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        Std_UTF8 = ArxString,

        /// <summary>Same as <see cref="ArxString"/>.</summary>
        Std_String2_Utf8 = ArxString,
    }
}

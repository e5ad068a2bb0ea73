/*
 * Keeps a getter and a setter delegate and applies them to the managed object that
 * ObjectFromAddress.GetT resolves from a GCHandle address.
 */
using System;


namespace Prisarix.Cad.Impl.Interop
{
    public sealed class FieldDelegat<T, FT>
        where T : class
    {
        private readonly Func<T, FT> _getFunc;
        private readonly Action<T, FT> _setFunc;

        public FieldDelegat(Func<T, FT> getFunc, Action<T, FT> setFunc)
        {
            _getFunc = getFunc;
            _setFunc = setFunc;
        }

        /// <summary>
        /// Throws ArgumentException when the address does not lead to a T.
        /// </summary>
        private static T GetT(IntPtr addr) => ObjectFromAddress.GetT<T>(addr);

        public FT GetField(IntPtr addr) => _getFunc(GetT(addr));

        public void SetField(IntPtr addr, FT val) => _setFunc(GetT(addr), val);
    }
}

/*
 * An assembly-level attribute that can be applied several times to one assembly. Each use records
 * one enum type in EnumType, which the constructor stores as given.
 */
using System;
using Prisarix.Platform.Localization;

namespace Prisarix.Platform.AutoTest
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AutoTestImageEnum : Attribute
    {
        public AutoTestImageEnum(Type type)
        {
            EnumType = type;
        }

        public Type EnumType { get; private set; }
    }
}

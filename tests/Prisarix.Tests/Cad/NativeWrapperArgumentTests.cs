using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using Prisarix.NativeWrappersGenerator.Generators;
using Prisarix.NativeWrappersGenerator.InteropTypesWrappers.Argument.In;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Xunit;

namespace Prisarix.Tests.Cad
{
    /// <summary>
    /// A structure passed by value to a native component through the add-in's wrapper generator
    /// (NotBlittableStructArgument): its null-terminated string fields are copied to native memory for the call and
    /// released after it. The native call is left out (the wrapper's code takes the structure off the stack); the native
    /// heap in use (glibc's mallinfo2) tells whether the copies are released. Runs alone, so no other test's allocations
    /// count.
    /// </summary>
    [Collection(nameof(NativeWrapperArgumentTests))]
    public sealed class NativeWrapperArgumentTests
    {
        public struct Named
        {
            [MarshalAsPrisarixString(NativeStringType.NullTerminatedVChar)]
            public string Name;
            public int Id;
        }

        [Fact]
        public void The_string_fields_of_a_structure_passed_by_value_are_released_after_the_call()
        {
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("WrapperArguments"), AssemblyBuilderAccess.Run)
                .DefineDynamicModule("WrapperArguments");
            var argument = new NotBlittableStructArgument(0, typeof(Named), new InternalStructGenerator("WrapperArguments", module));
            var method = new DynamicMethod("Call", null, new[] { typeof(Named) }, typeof(NativeWrapperArgumentTests).Module, true);
            var il = method.GetILGenerator();
            argument.PutArgumentOnStack(il);
            il.Emit(OpCodes.Pop);
            argument.PickUpArgumentFromStackIfNeed(il);
            il.Emit(OpCodes.Ret);
            var call = (Action<Named>)method.CreateDelegate(typeof(Action<Named>));
            var named = new Named { Name = new string('x', 30_000), Id = 1 };

            call(named);
            long before = InUse();
            for (int i = 0; i < 2000; i++)
            {
                call(named);
            }

            // 2000 copies of 60 kB each would be 120 MB
            Assert.True(InUse() - before < 30_000_000, $"{InUse() - before} bytes more in use");
        }

        private static long InUse() => (long)(ulong)mallinfo2().uordblks;

        [DllImport("libc")]
        private static extern MallInfo2 mallinfo2();

        [StructLayout(LayoutKind.Sequential)]
        private struct MallInfo2
        {
            public UIntPtr arena, ordblks, smblks, hblks, hblkhd, usmblks, fsmblks, uordblks, fordblks, keepcost;
        }
    }

    [CollectionDefinition(nameof(NativeWrapperArgumentTests), DisableParallelization = true)]
    public sealed class NativeWrapperArgumentCollection
    {
    }
}

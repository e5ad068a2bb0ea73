/*
 * Automated test that checks whether the symbol base contains the two canal symbol names listed
 * here. The constructor hands these names to the shared existence test through ListUgo.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Platform.AutoTest;

namespace Prisarix.ObjectLib.WireCommon.Canals.Tests
{
    [CwTestClass(Text = @"Проверка наличия УГО каналов в базе УГО")]
    public sealed class TestCanalsUgoIsExist : TestUgoExistInBase
    {
        public TestCanalsUgoIsExist(IUgoBaseComponent ugoBaseComponent) : base(ugoBaseComponent)
        {
            ListUgo = new List<string>
            {
                "SCS_GC_CORK",
                "SCS_CC_CORK",
            };
        }
    }
}

using Prisarix.Tests.Cad;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating toolbar's riser command (HT_ADD_POST, AddPost) typed at the CAD program's command line in an open
    /// project, through the CAD host stand-in (ncad --project --dump; `bash build/test.sh` builds it): the command table
    /// reaches it by name, and it asks the symbol base for a stand pipe's symbol (TbStandPipe, the single riser, whose
    /// symbol type the host's symbol types know) to place in a new net. The symbol picker is a WPF window
    /// (UgoBaseWindow), which Mono does not build, so the command stops there and the drawing stays empty.
    /// </summary>
    [Collection("CAD host")]
    public sealed class HostAddRiserCommandTests
    {
        [Fact]
        public void The_riser_command_is_registered_and_stops_at_the_symbol_picker()
        {
            var (lines, errors, _) = Ncad.Run("--product Heating --project proj --dump HT_ADD_POST");

            Assert.Matches(@"command HT_ADD_POST: failed .*System\.Windows\.Window\.get_DialogResult.*"
                + @"AcadNodeFromUgoCreator\.SelectUgoFromUgoBase.*AcadNodeFromUgoCreator\.CreateFromUgoBase.*AddPost\.Invoke", lines);
            Assert.Contains("\nobjects: 0\n", lines);
            Assert.DoesNotContain("is not in the CAD host stand-in", errors);
        }
    }
}

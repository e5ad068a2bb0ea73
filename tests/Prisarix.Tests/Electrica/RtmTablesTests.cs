using Prisarix.RTM;
using Xunit;

namespace Prisarix.Tests.Electrica
{
    /// <summary>
    /// The design load factor Kp that the RTM load calculation (RtmData) reads from table 1 of the standard by the
    /// utilisation factor Ki and the effective number of consumers: interpolated along Ki within a row and between the rows
    /// around the effective number, the last row's values above the table and none below it, whatever the rows' order.
    /// </summary>
    public sealed class RtmTablesTests
    {
        [Fact]
        public void Kp_is_interpolated_along_Ki_and_between_the_rows_around_the_effective_number_whatever_their_order()
        {
            var table = new RTM_T_1();
            table.RecordList.Add(Row(6, ki03: 1.6, ki04: 1.4));
            table.RecordList.Add(Row(4, ki03: 2.0, ki04: 1.8));

            Assert.Equal(2.0, table.GetValue(new T_1Arg { Ki = 0.3, Neff = 4 }), 9);
            Assert.Equal(1.9, table.GetValue(new T_1Arg { Ki = 0.35, Neff = 4 }), 9);
            Assert.Equal(1.8, table.GetValue(new T_1Arg { Ki = 0.3, Neff = 5 }), 9);
            Assert.Equal(1.5, table.GetValue(new T_1Arg { Ki = 0.35, Neff = 9 }), 9);
            Assert.Equal(0, table.GetValue(new T_1Arg { Ki = 0.3, Neff = 3 }));

            var oneRow = new RTM_T_2();
            oneRow.RecordList.Add(new T_2Record { EffectiveCountReceiver = 10, Ki03 = 1.2 });
            Assert.Equal(1.2, oneRow.GetValue(new T_2Arg { Ki = 0.3, Neff = 20 }), 9);
        }

        private static T_1Record Row(int neff, double ki03, double ki04) =>
            new T_1Record { EffectiveCountReceiver = neff, Ki03 = ki03, Ki04 = ki04 };
    }
}

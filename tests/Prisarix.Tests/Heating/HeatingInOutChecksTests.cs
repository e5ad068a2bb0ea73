using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.Heating.AddIn.Checks;
using Prisarix.Heating.Nets.Calc.IFaces;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The heating project checks of a net's system inputs and outputs, the first three children of the "heating
    /// systems" group (its fourth child, the boiler check, asks the platform container, so the three are made as the
    /// group makes them): inputs and outputs are paired by system name through the input/output matchmaker.
    /// </summary>
    public sealed class HeatingInOutChecksTests
    {
        [Fact]
        public void A_doubled_system_name_an_input_without_output_and_a_feed_below_its_return_are_one_error_each()
        {
            var doubled1 = Input("T1", 95);
            var doubled2 = Input("T1", 95);
            var cold = Input("T2", 60);
            var lonely = Input("T3", 95);
            var net = new Mock<IAcadNet>();
            net.SetupGet(n => n.Nodes).Returns(new INode[]
            {
                doubled1, doubled2, cold, lonely, Output("T1", 70), Output("T2", 70),
            });

            var names = Run(new HeatingInOutNameCheck(net.Object));
            var outputs = Run(new HeatingInOutNoOutputCheck(net.Object));
            var temperatures = Run(new HeatingInOutTemperatureCheck(net.Object));

            // three system names, one of them given to two inputs
            var doubled = Assert.Single(names.ErrorList);
            Assert.Equal(new IAcadObject[] { doubled1, doubled2 }, doubled.ErrorObject);
            Assert.Contains("T1", doubled.ErrorMsg);
            Assert.Equal((1, 2), (names.CountErrorObject, names.CountSuccObject));
            // three input names and two output names: only T3 has no partner
            Assert.Same(lonely, Assert.Single(Assert.Single(outputs.ErrorList).ErrorObject));
            Assert.Equal((1, 4), (outputs.CountErrorObject, outputs.CountSuccObject));
            // T2's feed (60) is below its return (70); T1's 95 over 70 passes
            var invalid = Assert.Single(temperatures.ErrorList);
            Assert.Contains("T2", invalid.ErrorMsg);
            Assert.Same(cold, invalid.ErrorObject.First());
            Assert.Equal((1, 2), (temperatures.CountErrorObject, temperatures.CountSuccObject));
        }

        [Fact]
        public void Equal_feed_and_return_is_its_own_error_and_errors_never_give_a_negative_success_count()
        {
            var net = new Mock<IAcadNet>();
            net.SetupGet(n => n.Nodes).Returns(new INode[]
            {
                Input("A", 70), Output("A", 70), Output("B", 60), Output("C", 60),
            });

            var temperatures = Run(new HeatingInOutTemperatureCheck(net.Object));
            var below = Run(new HeatingInOutTemperatureCheck(NetOf(Input("A", 60), Output("A", 70))));
            var outputs = Run(new HeatingInOutNoOutputCheck(net.Object));

            Assert.NotEqual(Assert.Single(below.ErrorList).ErrorMsg, Assert.Single(temperatures.ErrorList).ErrorMsg);
            // outputs B and C have no input: two errors against 1 input + 3 outputs
            Assert.Equal((2, 2), (outputs.CountErrorObject, outputs.CountSuccObject));
            // one system name doubled among the inputs and among the outputs: two errors against one name
            var names = Run(new HeatingInOutNameCheck(NetOf(Input("X", 90), Input("X", 90), Output("X", 70), Output("X", 70))));
            Assert.Equal((2, 0), (names.CountErrorObject, names.CountSuccObject));
        }

        private static CaeBaseCheck Run(CaeBaseCheck check)
        {
            check.DoCheck();
            return check;
        }

        private static IAcadNet NetOf(params INode[] nodes)
        {
            var net = new Mock<IAcadNet>();
            net.SetupGet(n => n.Nodes).Returns(nodes);
            return net.Object;
        }

        private static IHeatingInput Input(string name, double feed)
        {
            // on the plan a system's input and output are nodes, which a check's error points at
            var input = new Mock<IHeatingInput>();
            input.As<IAcadNode>();
            input.As<INameProvider>().SetupGet(i => i.Name).Returns(name);
            input.SetupGet(i => i.FeedTemperature).Returns(feed);
            input.SetupGet(i => i.BuildingIndex).Returns(1);
            return input.Object;
        }

        private static IHeatingOutput Output(string name, double returnTemperature)
        {
            var output = new Mock<IHeatingOutput>();
            output.As<IAcadNode>();
            output.As<INameProvider>().SetupGet(o => o.Name).Returns(name);
            output.SetupGet(o => o.ReturnTemperature).Returns(returnTemperature);
            output.SetupGet(o => o.BuildingIndex).Returns(1);
            return output.Object;
        }
    }
}

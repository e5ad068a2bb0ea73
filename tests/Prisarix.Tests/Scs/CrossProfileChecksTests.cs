/*
 * Builds one phone cross with four profiles, each breaking a different layout rule or none, under
 * a mocked drawing net, then runs four child checks of the SCS check on it and asserts each
 * check's success and error counts and what its error names. Every profile shares catalogue record
 * 8, which allows two plints. The profile class's shared empty object is swapped for the test and
 * restored afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.Common.Nets;
using Prisarix.CAE.ChecksLib;
using Prisarix.ObjectLib.SCS.Db.DbPhone;
using Prisarix.ObjectLib.WireCommon.Traces.Trace;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.SCS.CheckModule.Checks;
using Xunit;

namespace Prisarix.Tests.Scs
{
    /// <summary>
    /// The SCS cabinet layout check's children on the phone crosses' profiles (ScsCheck, which the SCS add-in's check group
    /// lists): a profile holds no more plints than its catalogue record allows (CheckModuleCount13); a profile with
    /// plints names the plint module it uses (CheckIDbObjects07); a mounting profile that goes into the specification
    /// has a module from the catalogue (CheckProfileUsingModule05); and no plint of a profile is taken by two of its
    /// connections (CheckDoubleUsageGp16). Each fault is an error against the cross.
    /// </summary>
    [Collection(nameof(AdmissibilityCheckTests))]
    public sealed class CrossProfileChecksTests
    {
        private readonly Mock<IAcadNet> _net = new Mock<IAcadNet> { DefaultValue = DefaultValue.Mock };

        [Fact]
        public void Profiles_over_their_plints_without_a_module_or_with_a_plint_taken_twice_are_errors_against_the_cross()
        {
            // The empty object is static state shared with other tests, so it is saved here and
            // put back in the finally block.
            var empty = DbScsPhoneProfile.EmptyObjRef;
            new DbScsPhoneProfile().SetEmptyObject(new DbScsPhoneProfile { DbId = -1 });
            try
            {
                // Every profile gets DbId 8 (see Profile), so all of them read this record's limit
                // of two plints.
                var record = new DbScsPhoneProfile { DbId = 8, NumOfMaxModules = 2 };
                _net.Setup(n => n.DatabaseObjects.GetDataObject(typeof(DbScsPhoneProfile), 8))
                    .Returns(Mock.Of<Prisarix.Data.IDataObject>(o => o.Object == record));
                var cross = new ScsPhoneCross(_net.Object, new Mock<IContainer> { DefaultValue = DefaultValue.Mock }.Object)
                {
                    TitleName = "КРТ1", SerializationInProgress = true
                };
                // (plints, module, in the specification, plint ranges of its connections)
                var over = Profile(cross, 3, -1, false, (1, 2), (3, 2));
                // Has no plints, so it needs no module, but it is in the specification without
                // one.
                var bare = Profile(cross, 0, -1, true);
                // Its connections cover plints 1–3 and plint 3, so plint 3 is taken twice.
                var twice = Profile(cross, 1, 4, true, (1, 3), (3, 1));
                // Two plints, a module, and connections on plints 1–2 and 3–4 that do not overlap;
                // this profile passes every check.
                Profile(cross, 2, 4, false, (1, 2), (3, 2));
                cross.SerializationInProgress = false;
                _net.Setup(n => n.GetNodes<ScsBaseCross>()).Returns(new List<ScsBaseCross> { cross });
                _net.Setup(n => n.GetNodes<ScsPhoneCross>()).Returns(new List<ScsPhoneCross> { cross });
                _net.SetupGet(n => n.Nodes).Returns(new List<INode> { cross });
                var children = new ScsCheck(_net.Object, Mock.Of<IEmptyTraceCanalCreatorService>()).GetChildren<CaeBaseCheck>();

                // Only `over` breaks the limit: 3 plints against the record's 2.
                var count = Run(children, "CheckModuleCount13");
                Assert.Equal((3, 1), (count.CountSuccObject, count.CountErrorObject));
                Assert.Contains(over.DescriptionName, count.ErrorList.Single().ErrorMsg);
                // `bare` is not reported here because it has no plints.
                var module = Run(children, "CheckIDbObjects07");
                Assert.Contains(over.TitleName, module.ErrorList.Single().ErrorMsg);
                var specified = Run(children, "CheckProfileUsingModule05");
                Assert.Equal((3, 1), (specified.CountSuccObject, specified.CountErrorObject));
                Assert.Contains(bare.TitleName, specified.ErrorList.Single().ErrorMsg);
                var doubled = Run(children, "CheckDoubleUsageGp16");
                Assert.Equal((3, 1), (doubled.CountSuccObject, doubled.CountErrorObject));
                Assert.Contains(twice.TitleName, doubled.ErrorList.Single().ErrorMsg);
                // Whichever profile is at fault, each error points at the cross alone.
                Assert.All(new[] { count, module, specified, doubled }.SelectMany(c => c.ErrorList),
                    e => Assert.Same(cross, Assert.Single(e.ErrorObject)));
            }
            finally
            {
                new DbScsPhoneProfile().SetEmptyObject(empty);
            }
        }

        private static CaeBaseCheck Run(IEnumerable<CaeBaseCheck> children, string name)
        {
            // Picks the child by its class name; Single throws if there is no such child or more
            // than one.
            var check = children.Single(c => c.GetType().Name == name);
            // DoCheck stores the counts and the error list on the check itself, so the check is
            // returned for the asserts.
            check.DoCheck();
            return check;
        }

        private ScsPhoneProfile Profile(ScsPhoneCross cross, int plints, int module, bool specified, params (int Start, int Count)[] connections)
        {
            // The name takes the cross's profile count at the time, so profiles built in turn get
            // different names.
            var profile = new ScsPhoneProfile(_net.Object) { DbId = 8, DescriptionName = "Профиль " + cross.ProfileList.Count, SerializationInProgress = true };
            // DbId -1 stands for no module, the same id given to the empty object.
            profile.UsingModule.DbId = module;
            profile.IsSpec = specified;
            profile.PlintList.AddRange(Enumerable.Range(0, plints).Select(_ => new ScsPlint()));
            foreach (var (start, count) in connections)
            {
                // A connection takes UsingPlints plints starting at StartPlint.
                profile.AddChild(new ScsGroupPort(_net.Object) { StartPlint = start, UsingPlints = count });
            }

            // Serialization is switched off only after the plints and connections are in place.
            profile.SerializationInProgress = false;
            cross.AddChild(profile);
            return profile;
        }
    }
}

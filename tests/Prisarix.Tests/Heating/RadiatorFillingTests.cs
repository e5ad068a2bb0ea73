/*
 * The first two tests drive the real template service over a temporary user data folder after
 * setting the OS type to Linux. The third mocks the service interface to count when the user is
 * asked, and the fourth calls CheckTemplate and the config's properties directly. Every template
 * comes from the Template helper, which names a config and sets its stubs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Moq;
using Prisarix.Heating.DB.DbObjects;
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Module;
using Prisarix.Heating.Nets.Module.Ifaces;
using Prisarix.Heating.Nets.Radiators;
using Prisarix.Platform.FormExtension;
using Prisarix.Tests.Host;
using Xunit;

namespace Prisarix.Tests.Heating
{
    /// <summary>
    /// The filling of a radiator placed on a plan (the radiator filling service): the user's filling templates are
    /// kept in a file of the user data folder, and a radiator takes by itself the one template whose stubs suit its
    /// connection; with none or several, or for a device of another kind, the user is asked.
    /// </summary>
    public sealed class RadiatorFillingTests
    {
        [Fact]
        public void A_radiator_takes_the_one_saved_template_that_suits_its_connection()
        {
            Prisarix.OS.SetOsType("Linux");
            var folder = Path.Combine(Path.GetTempPath(), "ht-fill-" + Guid.NewGuid().ToString("N"));
            // The templates subfolder is created up front here; the second test leaves it out to
            // show that the first save creates it.
            Directory.CreateDirectory(Path.Combine(folder, "RadiatorTemplates"));
            try
            {
                var service = new HtRadiatorFillingTemplateService(new HostServices.UserData(folder), Mock.Of<IDialogStack>());
                // Left has both left stubs, bottom has both bottom stubs, and cross has a first
                // top stub with a second bottom stub.
                service.SaveTemplates(new List<RadiatorFillingConfig>
                {
                    Template("left", c => { c.IsPresentFirstLeftChoke = true; c.IsPresentSecondLeftChoke = true; }),
                    Template("bottom", c => { c.IsPresentFirstBottomChoke = true; c.IsPresentSecondBottomChoke = true; }),
                    Template("cross", c => { c.IsPresentFirstTopChoke = true; c.IsPresentSecondBottomChoke = true; }),
                });

                // A Left connection suits only "left". For DownAndSide2, "bottom" is the only
                // template with both bottom stubs, and that choice holds for a convector too.
                var left = RadiatorFillingService.SelectRadiatorFillingConfig(
                    new DbRadiator { RadiatorType = RadiatorType.Radiator, RadiatorConnectionType = RadiatorConnectionType.Left }, service);
                var bottom = RadiatorFillingService.SelectRadiatorFillingConfig(
                    new DbRadiator { RadiatorType = RadiatorType.Convector, RadiatorConnectionType = RadiatorConnectionType.DownAndSide2 }, service);

                Assert.Equal("left", left.ConfigName);
                // The returned template carries exactly the stubs that were saved for it.
                Assert.True(left.IsPresentSecondLeftChoke && !left.IsPresentFirstBottomChoke);
                Assert.Equal("bottom", bottom.ConfigName);
                Assert.Equal(new[] { "cross" }, service.GetSuitableTemplates(RadiatorConnectionType.CrossScheme).Select(t => t.ConfigName));
                // An Unknown connection suits all three templates.
                Assert.Equal(3, service.GetSuitableTemplates(RadiatorConnectionType.Unknown).Count);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_first_save_of_a_new_user_creates_the_templates_folder()
        {
            Prisarix.OS.SetOsType("Linux");
            var folder = Path.Combine(Path.GetTempPath(), "ht-fill-" + Guid.NewGuid().ToString("N"));
            // Only the user folder exists, with no templates subfolder.
            Directory.CreateDirectory(folder);
            try
            {
                var service = new HtRadiatorFillingTemplateService(new HostServices.UserData(folder), Mock.Of<IDialogStack>());
                service.SaveTemplates(new List<RadiatorFillingConfig> { Template("left", c => c.IsPresentFirstLeftChoke = true) });

                // Reading back the file shows the save went through.
                Assert.Equal(new[] { "left" }, service.LoadTemplates().Select(t => t.ConfigName));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void The_user_is_asked_when_several_templates_suit_and_for_a_sectional_radiator_or_no_catalogue_entry()
        {
            // This is the config that asking the user returns; the assertions compare by
            // reference.
            var asked = new RadiatorFillingConfig();
            var service = new Mock<IHtRadiatorFillingTemplateService>();
            // Two templates suit a Side connection, so none can be taken by itself.
            service.Setup(s => s.GetSuitableTemplates(RadiatorConnectionType.Side))
                .Returns(new List<RadiatorFillingConfig> { new RadiatorFillingConfig(), new RadiatorFillingConfig() });
            service.Setup(s => s.SelectFillingConfig(It.IsAny<RadiatorConnectionType>())).Returns(asked);

            Assert.Same(asked, RadiatorFillingService.SelectRadiatorFillingConfig(
                new DbRadiator { RadiatorType = RadiatorType.Radiator, RadiatorConnectionType = RadiatorConnectionType.Side }, service.Object));
            // A sectional radiator goes straight to asking with its Up connection, and its
            // suitable templates are never looked up.
            Assert.Same(asked, RadiatorFillingService.SelectRadiatorFillingConfig(
                new DbRadiator { RadiatorType = RadiatorType.SectionRadiator, RadiatorConnectionType = RadiatorConnectionType.Up }, service.Object));
            // With no catalogue entry the user is asked with the Unknown connection.
            Assert.Same(asked, RadiatorFillingService.SelectRadiatorFillingConfig(null, service.Object));

            service.Verify(s => s.SelectFillingConfig(RadiatorConnectionType.Side), Times.Once);
            service.Verify(s => s.SelectFillingConfig(RadiatorConnectionType.Up), Times.Once);
            service.Verify(s => s.SelectFillingConfig(RadiatorConnectionType.Unknown), Times.Once);
            service.Verify(s => s.GetSuitableTemplates(RadiatorConnectionType.Up), Times.Never);
        }

        [Fact]
        public void A_templates_stubs_decide_the_connections_it_suits_and_the_side_of_its_air_vent()
        {
            // The path is never read or written, because only CheckTemplate and config properties
            // are used.
            var service = new HtRadiatorFillingTemplateService(new HostServices.UserData("/nowhere"), Mock.Of<IDialogStack>());
            var right = Template("right", c => { c.IsPresentFirstRightChoke = true; c.IsPresentSecondRightChoke = true; });
            var across = Template("across", c => { c.IsPresentFirstLeftChoke = true; c.IsPresentSecondRightChoke = true; });
            var single = Template("single", c => { c.IsPresentSecondTopChoke = true; c.IsPresentFirstBottomChoke = true; });

            // Both stubs on the right suit Side and Right but not Left.
            Assert.True(service.CheckTemplate(right, RadiatorConnectionType.Side));
            Assert.True(service.CheckTemplate(right, RadiatorConnectionType.Right));
            Assert.False(service.CheckTemplate(right, RadiatorConnectionType.Left));
            // a top connection wants a stub on each side and none on top
            Assert.True(service.CheckTemplate(across, RadiatorConnectionType.Up));
            // Right has no stub on the left side, so it fails Up.
            Assert.False(service.CheckTemplate(right, RadiatorConnectionType.Up));
            // One top stub with one bottom stub suits SingleScheme but neither CrossScheme nor
            // DownAndSide2.
            Assert.True(service.CheckTemplate(single, RadiatorConnectionType.SingleScheme));
            Assert.False(service.CheckTemplate(single, RadiatorConnectionType.CrossScheme));
            Assert.False(service.CheckTemplate(single, RadiatorConnectionType.DownAndSide2));

            // stubs on one side put the air vent on the other; otherwise the chosen side stands
            across.MaevskiTapSide = MaevskiTapSide.Right;
            // Right reads Straight although its side was never set.
            Assert.Equal(MaevskiTapSide.Straight, right.MaevskiTapSide);
            // Across has stubs on both sides, so the Right set on it stands.
            Assert.Equal(MaevskiTapSide.Right, across.MaevskiTapSide);

            // a bypass's stubs count only while there is a bypass
            var a = Template("a", c => c.FirstChokeId = ChokeIds.FirstLeft);
            var b = Template("b", c => c.FirstChokeId = ChokeIds.SecondLeft);
            // Without a bypass the differing FirstChokeId is ignored and the configs count as
            // equal.
            Assert.True(RadiatorFillingConfig.IsEquals(a, b));
            a.IsPresentBypass = b.IsPresentBypass = true;
            Assert.False(RadiatorFillingConfig.IsEquals(a, b));
            // A config never equals null.
            Assert.False(RadiatorFillingConfig.IsEquals(a, null));
        }

        private static RadiatorFillingConfig Template(string name, Action<RadiatorFillingConfig> stubs)
        {
            // The name is set first; the action then turns on the stubs the caller asks for.
            var config = new RadiatorFillingConfig { ConfigName = name };
            stubs(config);
            return config;
        }
    }
}

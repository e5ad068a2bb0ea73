/*
 * Checks the current drawing's paper data through two routes: whole-record reads and writes via
 * the project service, and per-field getters and setters on the database info service. Each test
 * that writes first captures the original record, changes values, asserts that both routes report
 * the same result, and writes the original back in finally. The checks cover the derived
 * scale-to-unit value, which is scale divided by unit. They also cover input that is zero or
 * negative: through SetPaperData, unit and scale fall back to 1 and 100, while the individual
 * setters leave the previous value in place.
 */
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Platform.AutoTest;
using Prisarix.Studio.AutoTest;

namespace Prisarix.Acad.Module.Tests
{
    [CwTestClass(Text = "Test of PaperData")]
    public sealed class TestPaperData
    {
        /// <summary>
        /// Per-field access to the paper data, also used to read the derived scale-to-unit value.
        /// </summary>
        private readonly ICwDatabaseInfo _cwDatabaseInfo;
        /// <summary>
        /// Whole-record access through PaperData; the tests expect it to read and write the same
        /// storage as the per-field service.
        /// </summary>
        private readonly IEngProjectService _engProjectService;

        public TestPaperData(ICwDatabaseInfo cwDatabaseInfo, IEngProjectService engProjectService)
        {
            _cwDatabaseInfo = cwDatabaseInfo;
            _engProjectService = engProjectService;
        }

        /// <summary>
        /// Compares the aggregate GetPaperData result with each individual getter, so both paths
        /// must read the same drawing storage.
        /// </summary>
        [CwTest]
        public void CheckValuesOfPersonalGettersIsSameOfGetPaperData()
        {
            // The default value is overwritten by the out parameter. The same string.Empty
            // argument is used in every GetPaperData and SetPaperData call in this class, so every
            // check targets one paper record.
            var result = default(PaperData);
            _engProjectService.GetPaperData(string.Empty, out result);
            var paperId = _cwDatabaseInfo.GetPaperId();
            var paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
            var paperScale = _cwDatabaseInfo.GetPaperScale();
            _cwDatabaseInfo.GetPaperName(out string paperName);
            var paperViewId = _cwDatabaseInfo.GetPaperViewId();
            // Unit and scale are doubles, so they are compared within a tolerance of 0.001; id,
            // name and view are compared exactly.
            Assert.AreEqual(paperId, result.PaperId);
            Assert.AreEqual(paperCadUnit, result.AcadUnit, 0.001);
            Assert.AreEqual(paperScale, result.PaperScale, 0.001);
            // C# string == compares text, not references, but a failing Assert.True does not show
            // either value.
            Assert.True(paperName == result.PaperName);
            Assert.True(paperViewId == result.PaperViewId);
        }

        [CwTest]
        public void CheckSetPaperDataToDwgBySetPaperData()
        {
            // Every write test saves the current paper data first and restores it in finally, so
            // the drawing is left as it was even when an assert fails.
            var origResult = default(PaperData);
            _engProjectService.GetPaperData(string.Empty, out origResult);
            try
            {
                // Non-default values for every field, so a field that is not written or not read
                // back shows up as a mismatch.
                var testData = new PaperData
                {
                    PaperId = 111,
                    AcadUnit = 2.0,
                    PaperScale = 50.0,
                    PaperName = "Test",
                    PaperViewId = ViewsEnum.OTHER_VIEW,
                };
                // All five fields are written in a single call, so each getter below also proves
                // that this one call reached that field.
                _engProjectService.SetPaperData(string.Empty, testData);
                var result = default(PaperData);
                _engProjectService.GetPaperData(string.Empty, out result);
                Assert.AreEqual(111, result.PaperId);
                Assert.AreEqual(2.0, result.AcadUnit, 0.001);
                Assert.AreEqual(50.0, result.PaperScale, 0.001);
                Assert.True("Test" == result.PaperName);
                Assert.True(ViewsEnum.OTHER_VIEW == result.PaperViewId);

                // Reading back through the per-field getters shows that SetPaperData wrote to the
                // storage those getters read, not just to state that GetPaperData returns.
                var paperId = _cwDatabaseInfo.GetPaperId();
                var paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                var paperScale = _cwDatabaseInfo.GetPaperScale();
                _cwDatabaseInfo.GetPaperName(out string paperName);
                var paperViewId = _cwDatabaseInfo.GetPaperViewId();
                var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
                Assert.AreEqual(111, paperId);
                Assert.AreEqual(2.0, paperCadUnit, 0.001);
                Assert.AreEqual(50.0, paperScale, 0.001);
                // Scale-to-unit is scale divided by unit: 50 / 2 = 25.
                Assert.AreEqual(25.0, paperScaleToUnit, 0.001);
                Assert.True("Test" == paperName);
                Assert.True(ViewsEnum.OTHER_VIEW == paperViewId);

            }
            finally
            {
                // Runs even after a failed assert. If this restore throws, its exception replaces
                // the assert's failure.
                _engProjectService.SetPaperData(string.Empty, origResult);
            }
        }

        [CwTest]
        public void CheckSetPaperDataToDwgByPropertySetters()
        {
            var origResult = default(PaperData);
            _engProjectService.GetPaperData(string.Empty, out origResult);
            try
            {
                // PaperId has no setter call here, so this test leaves the id as it was and checks
                // only unit, scale, name and view.
                _cwDatabaseInfo.SetPaperCadUnit(3.0);
                _cwDatabaseInfo.SetPaperScale(12.0);
                _cwDatabaseInfo.SetPaperName("Test2");
                _cwDatabaseInfo.SetPaperViewId(ViewsEnum.FACE_VIEW);

                var paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                var paperScale = _cwDatabaseInfo.GetPaperScale();
                _cwDatabaseInfo.GetPaperName(out string paperName);
                var paperViewId = _cwDatabaseInfo.GetPaperViewId();
                var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();

                Assert.AreEqual(3.0, paperCadUnit, 0.001);
                Assert.AreEqual(12.0, paperScale, 0.001);
                // 12 / 3 = 4, checking that the derived value follows the individual setters as
                // well.
                Assert.AreEqual(4.0, paperScaleToUnit, 0.001);
                Assert.True("Test2" == paperName);
                Assert.True(ViewsEnum.FACE_VIEW == paperViewId);


                // A second round with different values shows that the setters overwrite and that
                // the derived value is recalculated each time.
                _cwDatabaseInfo.SetPaperCadUnit(5.0);
                _cwDatabaseInfo.SetPaperScale(200.0);
                _cwDatabaseInfo.SetPaperName("Test3");
                _cwDatabaseInfo.SetPaperViewId(ViewsEnum.PLAN_VIEW);

                paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                paperScale = _cwDatabaseInfo.GetPaperScale();
                _cwDatabaseInfo.GetPaperName(out paperName);
                paperViewId = _cwDatabaseInfo.GetPaperViewId();
                paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();

                Assert.AreEqual(5.0, paperCadUnit, 0.001);
                Assert.AreEqual(200.0, paperScale, 0.001);
                // 200 / 5 = 40 after overwriting the previous values.
                Assert.AreEqual(40.0, paperScaleToUnit, 0.001);
                Assert.True("Test3" == paperName);
                Assert.True(ViewsEnum.PLAN_VIEW == paperViewId);
            }
            finally
            {
                // Writes back the record captured before the per-field setters ran.
                _engProjectService.SetPaperData(string.Empty, origResult);
            }
        }

        [CwTest]
        public void CheckNegativeCadUnitAndPaperScaleValues()
        {
            var origResult = default(PaperData);
            _engProjectService.GetPaperData(string.Empty, out origResult);
            try
            {
                // Positive values are set first so the later check can tell whether invalid input
                // was ignored or replaced.
                _cwDatabaseInfo.SetPaperCadUnit(5);
                _cwDatabaseInfo.SetPaperScale(30);
                // Through SetPaperData, negative unit and scale are expected to fall back to the
                // defaults 1 and 100, not keep the earlier 5 and 30.
                var testData = new PaperData { AcadUnit = -2.0, PaperScale = -50 };
                // Only AcadUnit and PaperScale are set, so the other fields are written with their
                // default values; the finally block restores them.
                _engProjectService.SetPaperData(string.Empty, testData);
                var result = default(PaperData);
                _engProjectService.GetPaperData(string.Empty, out result);

                var paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                var paperScale = _cwDatabaseInfo.GetPaperScale();
                var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();

                Assert.True(paperCadUnit > 0.0);
                Assert.True(paperScale > 0.0);
                Assert.AreEqual(1.0, paperCadUnit, 0.001);
                Assert.AreEqual(100.0, paperScale, 0.001);
                // With the fallback unit 1 and scale 100, scale-to-unit is 100 / 1 = 100.
                Assert.AreEqual(100.0, paperScaleToUnit, 0.001);


                _cwDatabaseInfo.SetPaperCadUnit(10);
                _cwDatabaseInfo.SetPaperScale(60);

                // Through the individual setters, negative values are expected to be ignored,
                // keeping 10 and 60, so 60 / 10 = 6.
                _cwDatabaseInfo.SetPaperCadUnit(-10.0);
                _cwDatabaseInfo.SetPaperScale(-200.0);

                paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                paperScale = _cwDatabaseInfo.GetPaperScale();
                paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
                Assert.True(paperCadUnit > 0.0);
                Assert.True(paperScale > 0.0);
                Assert.AreEqual(10.0, paperCadUnit, 0.001);
                Assert.AreEqual(60.0, paperScale, 0.001);
                Assert.AreEqual(6.0, paperScaleToUnit, 0.001);
            }
            finally
            {
                // Restores the original record, which also undoes the default id, name and view
                // written by SetPaperData above.
                _engProjectService.SetPaperData(string.Empty, origResult);
            }
        }

        [CwTest]
        public void CheckZeroCadUnitAndPaperScaleValues()
        {
            var origResult = default(PaperData);
            _engProjectService.GetPaperData(string.Empty, out origResult);
            try
            {
                // Uses the same starting values as the negative test, so the two tests differ only
                // in passing zero instead of a negative number.
                _cwDatabaseInfo.SetPaperCadUnit(5);
                _cwDatabaseInfo.SetPaperScale(30);
                // Zero behaves like a negative value: SetPaperData falls back to 1 and 100, giving
                // 100 / 1 = 100.
                var testData = new PaperData { AcadUnit = 0.0, PaperScale = 0 };
                // As in the negative test, the fields left unset are written with their default
                // values.
                _engProjectService.SetPaperData(string.Empty, testData);
                var result = default(PaperData);
                _engProjectService.GetPaperData(string.Empty, out result);

                var paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                var paperScale = _cwDatabaseInfo.GetPaperScale();
                var paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();

                Assert.True(paperCadUnit > 0.0);
                Assert.True(paperScale > 0.0);
                Assert.AreEqual(1.0, paperCadUnit, 0.001);
                Assert.AreEqual(100.0, paperScale, 0.001);
                Assert.AreEqual(100.0, paperScaleToUnit, 0.001);


                _cwDatabaseInfo.SetPaperCadUnit(10);
                _cwDatabaseInfo.SetPaperScale(60);

                // Zero passed to the individual setters leaves the earlier 10 and 60 unchanged.
                _cwDatabaseInfo.SetPaperCadUnit(0);
                _cwDatabaseInfo.SetPaperScale(0);

                paperCadUnit = _cwDatabaseInfo.GetPaperCadUnit();
                paperScale = _cwDatabaseInfo.GetPaperScale();
                paperScaleToUnit = _cwDatabaseInfo.GetPaperScaleToUnit();
                Assert.True(paperCadUnit > 0.0);
                Assert.True(paperScale > 0.0);
                Assert.AreEqual(10.0, paperCadUnit, 0.001);
                Assert.AreEqual(60.0, paperScale, 0.001);
                // Still 60 / 10 = 6. Dividing by the rejected zero could not give this result, so
                // the derived value keeps using the stored unit.
                Assert.AreEqual(6.0, paperScaleToUnit, 0.001);
            }
            finally
            {
                // Restores the captured record after the zero checks.
                _engProjectService.SetPaperData(string.Empty, origResult);
            }
        }
    }
}

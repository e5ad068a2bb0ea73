/*
 * Holds two reflection and file checks. The first goes over the types of every assembly the
 * provider returns. For each type with UgoTypeAttribute and an int field named Version, it
 * compares that field with the attribute's version and with the base type's Version field. Each
 * mismatch is reported through Assert.Message, and a single assertion at the end fails the test if
 * any type failed. The second check compares two version files byte for byte.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using Prisarix.Acad.Localization;
using Prisarix.Extensions;
using static Prisarix.OS;
using Prisarix.Platform.AutoTest;
using Prisarix.Platform.Localization;
using Prisarix.Studio.AutoTest;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.Acad.Module.Tests
{
    /// <summary> Тесты методов приложения </summary>
    [CwTestClass]
    public sealed class TestUgoVersion
    {
        private readonly IGlobVarsService _globVarsService;

        /// <summary> Конструктор тестов методов приложения </summary>
        public TestUgoVersion(IGlobVarsService globVarsService) 
        {
            Guard.ThrowIf.Argument.IsNull(globVarsService, nameof(globVarsService));
            _globVarsService = globVarsService;
        }

        /// <summary> Проверка типов классов, входящих в сборку на соответствие версий </summary>
        [CwTest]
        public void CheckUgoVersions()
        {
            // The count is passed into ProcessAssembly and returned, and fullSuccess goes by ref,
            // so results add up across all assemblies.
            var checkedTypes = 0;
            bool fullSuccess = true;
            var assemblies = PrisarixTypesProvider.GetPrisarixAssemblies();
            foreach (var assembly in assemblies)
            {
                try
                {
                    checkedTypes = ProcessAssembly(assembly, checkedTypes, ref fullSuccess);
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // When GetTypes cannot load some types, every loader exception is joined into
                    // one message and rethrown. The test then fails with the details, and the
                    // remaining assemblies are not checked.
                    var message = new StringBuilder();
                    message.AppendLine(ex.Message);
                    foreach (var exSub in ex.LoaderExceptions)
                    {
                        message.AppendLine("--------LoaderException:---------");
                        message.AppendLine(exSub.ToString());
                    }
                    throw new Exception(message.ToString());
                }
            }
            Assert.Message(new TestMessage(("\n" + string.Format(LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.Проверено_0_Типов), checkedTypes) + "\n"), TestMessageType.Info));
            // This asserts only after all types have been reported, so one run lists every
            // mismatch.
            Assert.True(fullSuccess);
        }

        /// <summary> Проверка соответствия файлов версий УГО и УГО_Enabler. Иначе выдача прав в УГО не произойдет </summary>
        [CwTest, CwNotRunTestOnCi]
        public void CheckEnablers()
        {
            // Both paths are relative to the user data folder; the enabler file name comes from
            // application information.
            var ugoVersionFileName = PathCombiner.Combine(_globVarsService.UserDataPath, @"VersionInfo\version_bank.xml");
            var ugoEnablerFileName = PathCombiner.Combine(_globVarsService.UserDataPath, @"VersionInfo\Enablers", ApplicationInformation.EnablerFileName);
            Assert.True(FilesEquals(ugoVersionFileName, ugoEnablerFileName), string.Format(LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary.СоответствиеФайловВерсийУГО_), ugoVersionFileName, ugoEnablerFileName));
        }

        private static bool FilesEquals(string ugoVersionFileName, string ugoEnablerFileName)
        {
            using (var fs1 = File.OpenRead(ugoVersionFileName))
            using (var fs2 = File.OpenRead(ugoEnablerFileName))
            {
                // Different lengths fail at once. Otherwise, since the lengths match, ReadByte
                // never reaches end of stream inside the loop, and two empty files count as equal.
                if (fs1.Length != fs2.Length) return false;
                for (var i = 0; i < fs1.Length; i++)
                    if (fs1.ReadByte() != fs2.ReadByte())
                        return false;
            }
            return true;
        }

        private int ProcessAssembly(Assembly assembly, int checkedTypes, ref bool fullSuccess)
        {
            foreach (var type in assembly.GetTypes())
            {
                bool localSuccess = true;
                // With inherit set to true, an attribute declared on a base class also counts;
                // only the first attribute found is used.
                var cAttr = (UgoTypeAttribute[])type.GetCustomAttributes(typeof(UgoTypeAttribute), true);
                if (cAttr.Length != 0)
                {
                    var attr = cAttr[0];
                    int attrVer = attr.Version;
                    // GetValue(null) below reads the field statically, so Version must be a static
                    // int. Types without a matching field are neither checked nor counted.
                    var typeField = type.GetField("Version");
                    if (typeField != null && typeField.FieldType == typeof(int))
                    {
                        var typeVer = (int)typeField.GetValue(null);
                        if (typeVer != attrVer)
                        {
                            Assert.Message(new TestMessage((string.Format(LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary._0__НеСовпадаютВерсииВТипеИВАтрибуте), type.FullName)), TestMessageType.Error));
                            localSuccess = false;
                        }
                        var baseType = type.BaseType;
                        var baseTypeField = baseType?.GetField("Version");
                        if (baseTypeField != null && baseTypeField.FieldType == typeof(int))
                        {
                            var baseTypeVer = (int)baseTypeField.GetValue(null);
                            // Only a lower version than the base is an error: type 2 with base 3
                            // fails, while 3 with base 3 or 4 with base 3 passes.
                            if (typeVer < baseTypeVer)
                            {
                                Assert.Message(new TestMessage((string.Format(LocalizationManagerExtension.GetLocalizedString<CadToolwareLocalizationDictionary>(CadToolwareLocalizationDictionary._0__ВерсияВышеВерсииВБазовомКлассе), type.FullName)), TestMessageType.Error));
                                localSuccess = false;
                            }
                        }
                        if (!localSuccess)
                            fullSuccess = false;
                        // A type is counted once all its checks have run, whether it passed or
                        // failed.
                        checkedTypes++;
                    }
                }
            }
            return checkedTypes;
        }
    }
}

/*
 * Compares each registered layout with the layout stored under the same name and version in the
 * version bank, and builds a text report of the differences. A layout with no stored counterpart
 * is reported as not saved. A layout whose fields differ is reported with both layouts printed.
 * Two layouts match when they have the same field count and, position by position, the same field
 * names and types. An empty result means every registered layout matched.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Text;
using Cad.Impl.DataContainers;
using Prisarix.Acad;
using Prisarix.Utils;

#pragma warning disable 1591
namespace Prisarix.Cad.Impl.DataContainers.DataStruct.VersionNames
{
    [Component]
    public sealed class DataFieldsVersionValidator : IDataFieldsVersionValidator
    {
        private readonly IMngDataFieldRegisterService _registerFieldsService;
        private readonly IDataFieldVersionService _versionFieldsService;

        public DataFieldsVersionValidator(IMngDataFieldRegisterService registerFieldsService,
            IDataFieldVersionService versionFieldsService)
        {
            //Проверка входных параметров
            Guard.ThrowIf.Argument.IsNull(registerFieldsService, nameof(registerFieldsService));
            Guard.ThrowIf.Argument.IsNull(versionFieldsService, nameof(versionFieldsService));
            _registerFieldsService = registerFieldsService;
            _versionFieldsService = versionFieldsService;
        }

        [ExcludeFromCodeCoverage]
        public void ValidateRegisterDataReport(string fileName)
        {
            // The report is written as UTF-8; when nothing differs, its text is empty.
            File.WriteAllText(fileName, ValidateRegisteredData(), Encoding.UTF8);
        }

        public string ValidateRegisteredData()
        {
            var res = string.Empty;
            var registeredFields = _registerFieldsService.GetRegisteredDsFields();
            foreach (var reg in registeredFields)
            {
                // The lookup uses the registered version id. A registered version that is absent
                // from the bank is reported as not saved rather than compared with some other
                // version.
                var ver = _versionFieldsService.GetDsFields(reg.DataName, reg.VersionId);
                if (ver == null)
                {
                    res += $"Data: {reg.DataName}: Registered Version: {(int)reg.VersionId}\n: Not save in version.doi\n";
                }
                else
                {
                    if (!CompareData(reg, ver))
                    {
                        res += $"Data: {reg.DataName}: Registered Version: {(int)reg.VersionId}\n";
                        // Both layouts are printed through their ToString, so the report shows
                        // whatever DsFields renders.
                        res += $"{reg}";
                        res += $"\nData: {ver.DataName}: Cashed Version: {(int)ver.VersionId}\n";
                        res += $"{ver}";
                        res += "\n";
                    }
                }
            }
            return res;
        }

        private bool CompareData(DsFields regFields, DsFields verFields)
        {
            if (regFields.Fields.Count != verFields.Fields.Count)
            {
                return false;
            }
            // Order matters: the same fields in a different order count as a mismatch. For
            // example, [A:int, B:double] against [B:double, A:int] fails at index 0 on the name.
            for (var i = 0; i < regFields.Fields.Count; i++)
            {
                if (regFields.Fields[i].Name != verFields.Fields[i].Name)
                {
                    return false;
                }
                if (regFields.Fields[i].Type != verFields.Fields[i].Type)
                {
                    return false;
                }
            }
            return true;
        }
    }
}

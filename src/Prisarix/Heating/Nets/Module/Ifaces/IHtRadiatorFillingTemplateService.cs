/*
 * Contract for radiator filling templates: loading and saving the whole list, filtering templates
 * by connection type, choosing one config for a type, and checking whether a given config fits a
 * connection type.
 */
using Prisarix.Heating.DbObjects;
using Prisarix.Heating.Nets.Radiators;
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Module.Ifaces {
    public interface IHtRadiatorFillingTemplateService {

        List<RadiatorFillingConfig> GetSuitableTemplates(RadiatorConnectionType radiatorConnectionType);
        RadiatorFillingConfig SelectFillingConfig(RadiatorConnectionType radiatorConnectionType);

        List<RadiatorFillingConfig> LoadTemplates();

        void SaveTemplates(List<RadiatorFillingConfig> templates);

        bool CheckTemplate(RadiatorFillingConfig radiatorFillingConfig, RadiatorConnectionType radiatorConnectionType);
    }
}

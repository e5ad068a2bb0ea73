/*
 * Contract whose only method asks the implementer to refresh a view.
 */
namespace Prisarix.Heating.Nets.Module.Ifaces {
    public interface ITbUpdateViewService {
        void UpdateView();
    }
}

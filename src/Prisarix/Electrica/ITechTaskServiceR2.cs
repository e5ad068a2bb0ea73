/*
 * Component service over a TeContainerR2. It loads from a project path, closes, shows the
 * technical task form, and selects TechnicalEquip or looks it up by name or id.
 */
using Prisarix.ModuleBase;
using Prisarix.Studio.Forms;

namespace Prisarix.Electrica
{
    public interface ITechTaskServiceR2 : ICwComponent, ITechnicalEquipService
    {
        TeContainerR2 TeContainer { get; set; }

        ISortTableItem TeExpand { get; set; }

        void Load(string prjPath);

        void Close();

        void ShowTechnicalTaskForm();

        TechnicalEquip SelectTechnicalEquip(LoadingCategory? loadingCategory, TechnicalEquip currentEquip);

        TechnicalEquip GetEquip(string name);

        TechnicalEquip GetEquip(int id);
    }
}

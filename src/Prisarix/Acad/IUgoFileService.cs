/*
 * Loads the Ugo files, shows a wizard, edits category order and holds a sorter.
 */
using Prisarix.Acad.UgoBase;

namespace Prisarix.Acad;

public interface IUgoFileService
{
    void Load();
    void ShowWizard();
    void EditUgoCategoriesOrder();

    UgoSorter UgoSorter { get; set; }
}

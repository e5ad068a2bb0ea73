/*
 * Exposes one read-write FiderTypeEnum value, and ICaeFider inherits it.
 */
namespace Prisarix.ObjectLib.WireCommon.CaeFider.Model {
    using Prisarix.ObjectLib.WireCommon.Db.DbFider;

    public interface IFiderTypeProvider {

        FiderTypeEnum FiderType { get; set; }
    }

}

namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// Where the control fitting of a bypass stands: at the bypass's first choke or at its second one.
    /// </summary>
    public enum ChokeOnBypass
    {
        /// <summary>At the first choke of the bypass.</summary>
        ФЛ = 0,

        /// <summary>At the second choke of the bypass.</summary>
        ВЛ = 1
    }
}

/*
 * Two tax kinds valued 1 and 2; an unset TaxType is 0 and matches neither.
 */
namespace CoreDomain
{
    public enum TaxType
    {
        CGST = 1,
        IGST = 2
    }
}

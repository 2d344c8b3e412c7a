/*
 * Holds a conversion between two unit ids with a decimal ConversionFactor; nothing here applies
 * the factor or checks that it is non-zero.
 */
namespace CoreDomain
{
    public class UnitConversionDTO
    {
        public int Id { get; set; }
        public int Fromunit { get; set; }
        public int Tounit { get; set; }
        public decimal ConversionFactor { get; set; }
        public string description { get; set; }
        public int HospitalId { get; set; }
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
    }
}

/*
 * Lists one numbering template per type, hospital and branch: prefix, suffix, digit count, start
 * value and current value.
 */
namespace CoreDomain
{
    public class CodeTemplateListDTO
    {
        public int Id { get; set; }
        public int EntityId { get; set; }
        public string TypeName { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int NoOfDigits { get; set; }
        public int StartValue { get; set; }
        public int CurrentValue { get; set; }
        /// <summary>
        /// IsYearWise and IsActive are ints, not bools, so any whole number can be stored in them,
        /// not just 0 and 1.
        /// </summary>
        public int IsYearWise { get; set; }
        public int IsActive { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
    }
}

/*
 * Holds one tax master record: code, names, type and sub-type codes, percentages, formula text,
 * dependency flags, audit data and hospital, branch and entity ids.
 */
using System;

namespace CoreDomain
{
    public class TaxMASDTO
    {
        public int Id { get; set; }
        public string TaxCode { get; set; }
        public string TaxName { get; set; }
        public int TaxType { get; set; }
        /// <summary>
        /// TaxPercentage, FormCTax and TotalTaxPer are doubles, and Formula and Taxes are plain
        /// strings that nothing here parses or applies.
        /// </summary>
        public double TaxPercentage { get; set; }
        public string Formula { get; set; }
        public bool TaxEncExc { get; set; }
        public string Taxes { get; set; }
        public string TaxPrintname { get; set; }
        public int TaxSubType { get; set; }
        public double FormCTax { get; set; }
        public bool IsDependent { get; set; }
        public double TotalTaxPer { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int EntityId { get; set; }
    }
}

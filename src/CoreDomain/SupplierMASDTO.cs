/*
 * Holds one supplier master record: code, name, address parts, contact details, tax and licence
 * numbers, bank details, credit and payment settings, category, terms ids, audit data and
 * hospital, branch and entity ids. It only stores values and validates or derives none of them.
 */
using System;

namespace CoreDomain
{
    public class SupplierMASDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>
        /// City, State, Village and Country are int ids, while Address, StreetName and Landmark are
        /// free text, so nothing checks the two against each other.
        /// </summary>
        public int City { get; set; }
        public int State { get; set; }
        public string Pin { get; set; }
        public string ContactPerson { get; set; }
        public string ContactDesignation { get; set; }
        public int CreditPeriod { get; set; }
        /// <summary>
        /// DateOfAssociation is a string, not a DateTime, so its format is not fixed here.
        /// </summary>
        public string DateOfAssociation { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Web { get; set; }
        public string CST { get; set; }
        public string MSME { get; set; }
        public string TDS { get; set; }
        public string ExciseCode { get; set; }
        public string VATNo { get; set; }
        public string ServiceTaxNo { get; set; }
        public string BankName { get; set; }
        public string BankBranch { get; set; }
        public string BankAcNo { get; set; }
        public string DrugLicence { get; set; }
        public string Note { get; set; }
        public string IncomeTaxNo { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public string StreetName { get; set; }
        public string Landmark { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int AccountNo { get; set; }
        public int Village { get; set; }
        public int PayTermsId { get; set; }
        public string RTGSCODE { get; set; }
        public int SupplierCategory { get; set; }
        public string SupplierCatName { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int Country { get; set; }
        /// <summary>
        /// DiscountPer is a double, unlike the decimal amounts used by the other classes in this
        /// namespace.
        /// </summary>
        public double DiscountPer { get; set; }
        public string IFSC { get; set; }
        public string GSTNO { get; set; }
        /// <summary>
        /// ReBankAcNo is a separate string, and nothing here compares it with BankAcNo.
        /// </summary>
        public string ReBankAcNo { get; set; }
        public int DeliveryTermsId { get; set; }
        public int OtherTermsId { get; set; }
        public int EntityId { get; set; }
    }
}

/*
 * Describes a package: codes and names, price with discount and discount type, and validity as a
 * date range, a period and a never-expiry flag. It also holds category, department and subcategory
 * ids, marketing text, a base amount with a min and max range, and scope by hospital, branch and
 * store.
 */
namespace CoreDomain
{
    public class PackageItemMASDTO
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public string PackageId { get; set; }
        public DateTime PackageValidityDate { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Discount, ValidityPeriodDays, BaseAmount, RangeMin and RangeMax are strings and must be
        /// parsed before any arithmetic, while Price is already a decimal.
        /// </summary>
        public string Discount { get; set; }
        public string PackageStatus { get; set; }
        public string PackageName { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public string ValidityPeriodDays { get; set; }
        public string PackageImageUrl { get; set; }
        public int DiscountType { get; set; }
        public int CreatedBy { get; set; }
        /// <summary>
        /// The creation time is CreatedOn here, not CreatedAt as on most other types.
        /// </summary>
        public DateTime CreatedOn { get; set; }
        public int ModifiedBy { get; set; }
        public DateTime ModifiedAt { get; set; }
        public int PackageType { get; set; }
        public string PackageCategory { get; set; }
        /// <summary>
        /// NeverExpiry, DisplayOnMobile, Isvalid, IsSurgical, IsActivate and IsConsumable are ints.
        /// They are separate from the bool IsActive and IsDeleted near the end.
        /// </summary>
        public int NeverExpiry { get; set; }
        public string ValidityPeriodDate { get; set; }
        public int MasterCategoryId { get; set; }
        public int MasterSubCategoryId { get; set; }
        public int MasterDepartmentId { get; set; }
        public int SubDepartmentId { get; set; }
        public int DisplayOnMobile { get; set; }
        public string Remarks { get; set; }
        /// <summary>
        /// ValidityFromDate and ValidityToDate are DateTimes while ValidityPeriodDate is a string.
        /// Nothing here keeps them consistent.
        /// </summary>
        public DateTime ValidityFromDate { get; set; }
        public DateTime ValidityToDate { get; set; }
        public int Isvalid { get; set; }
        public string Highlights { get; set; }
        public string SalesText { get; set; }
        public string HighlightsDescription { get; set; }
        public string TermsAndCondition { get; set; }
        public int IsSurgical { get; set; }
        public int IsActivate { get; set; }
        public int IsConsumable { get; set; }
        public string PkgShortName { get; set; }
        public int BaseAmountType { get; set; }
        public string BaseAmount { get; set; }
        public string RangeMin { get; set; }
        public string RangeMax { get; set; }
        public bool IsActive { get; set; }
        public bool IsDeleted { get; set; }
        public int EntityId { get; set; }
        public int HospitalId { get; set; }
        public int BranchId { get; set; }
        public int StoreId { get; set; }
        public int EntityOperationId { get; set; }
        public int Service_id { get; set; }
    }
}

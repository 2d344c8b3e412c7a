/*
 * Describes one stock item: its code and name, prices, classification ids, many boolean handling
 * flags, and HSN and GST settings. A lazily created ObjItemMAS companion object is attached to it.
 */
using System.ComponentModel.DataAnnotations;

namespace CoreDomain
{
    public class ItemMASBO
    {
        #region "CoreMapping"
        public ItemMASBO()
        {
        }

        public int Id{ get; set; }
        [Required]
        public string Code{ get; set; }
        [Required]
        public string Name{ get; set; }
        /// <summary>
        /// Required on a double never fails. A rate of 0 or a negative value passes, because no
        /// Range rule is applied to any of the prices.
        /// </summary>
        [Required]
        public double StandardRate{ get; set; }
        [Required]
        public int ItemTypeId{ get; set; }
        [Required]
        public int UnitId{ get; set; }
        [Required]
        public int ItemGroupId{ get; set; }
        [Required]
        public int SubGroupId{ get; set; }
        [Required]
        public bool BatchRequired{ get; set; }
        [Required]
        public bool ExpiryDtRequired{ get; set; }
        [Required]
        public double SalesPrice{ get; set; }
        [Required]
        public int PackSizeId{ get; set; }
        [Required]
        public int GenericId{ get; set; }
        [Required]
        public int ManufatureId{ get; set; }
        [Required]
        public string VatOn{ get; set; }
        /// <summary>
        /// The property is spelled Hospitald, unlike HospitalId in the other classes, so anything
        /// that binds by property name must use this exact spelling.
        /// </summary>
        [Required]
        public int Hospitald{ get; set; }
        [Required]
        public int BranchId{ get; set; }
        [Required]
        public bool IsConsignee{ get; set; }
        /// <summary>
        /// IsNonChargable is an int while the other flags are bools. Any integer value passes
        /// validation.
        /// </summary>
        [Required]
        public int IsNonChargable{ get; set; }
        /// <summary>
        /// MarkupPercentage is an int, so fractional percentages cannot be stored. No range is
        /// enforced.
        /// </summary>
        [Required]
        public int MarkupPercentage{ get; set; }
        [Required]
        public bool NoMrp{ get; set; }
        [Required]
        public bool AutoConsumed{ get; set; }
        [Required]
        public bool Asset{ get; set; }
        [Required]
        public bool HighValueFlag{ get; set; }
        [Required]
        public bool ScheduledItem{ get; set; }
        [Required]
        public bool NarcoticItem{ get; set; }
        [Required]
        public bool CriticalMedicine{ get; set; }
        [Required]
        public bool DrugFormulary{ get; set; }
        [Required]
        public int OrderUnitId{ get; set; }
        [Required]
        public bool IsxrayFilm{ get; set; }
        [Required]
        public bool DispenseInNumber{ get; set; }
        [Required]
        public bool IsNoBarcode{ get; set; }
        [Required]
        public int ScheduledInvItemId{ get; set; }
        [Required]
        public int HSNId{ get; set; }
        [Required]
        public bool IsGSTExempt{ get; set; }
        [Required]
        public bool IsCAPEX{ get; set; }
        [Required]
        public double PurchasePrice{ get; set; }
        [Required]
        public double MRP{ get; set; }
        [Required]
        public bool Alike{ get; set; }
        /// <summary>
        /// ProductId is a string, unlike the numeric ids above, so it must hold non-whitespace text
        /// to pass Required.
        /// </summary>
        [Required]
        public string ProductId{ get; set; }
        #endregion
        #region "BusinessObjectCoreEntities"
        /// <summary>
        /// The getter creates an ItemMASDTO on first read and caches it in this field. The setter
        /// can swap it or clear it, and a clear is refilled on the next read.
        /// </summary>
        private ItemMASDTO _objItemMAS;
        public ItemMASDTO ObjItemMAS
        {
            get
            { 
                if (_objItemMAS == null)
                {
                    _objItemMAS = new ItemMASDTO();
                }
                return _objItemMAS;
            }
            set { _objItemMAS = value; }
        }
        #endregion
    }
}

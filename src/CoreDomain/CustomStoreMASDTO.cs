/*
 * Summarises a store for display: its name, code, manager and remarks, the sub, department and
 * main store it belongs to, and stock counts and totals.
 */
namespace CoreDomain
{
    public class CustomStoreMASDTO
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public int ManagedBy { get; set; }
        public string Remarks { get; set; }
        public string SubStore { get; set; }
        public string DepStore { get; set; }
        public string MainStore { get; set; }
        /// <summary>
        /// These three store ids are strings, unlike the int ids used on most other types.
        /// </summary>
        public string SubStoreId { get; set; }
        public string DepStoreId { get; set; }
        public string MainStoreId { get; set; }
        public int TotalQuantity { get; set; }
        public int TotalValue { get; set; }
        /// <summary>
        /// Each expiry and non-moving bucket is its own int property, so adding a bucket means
        /// adding a property.
        /// </summary>
        public int Expiry60 { get; set; }
        public int Expiry45 { get; set; }
        public int Expiry30 { get; set; }
        public int Expiry14 { get; set; }
        public int Expiry7 { get; set; }
        public int NonMoving200 { get; set; }
        public int NonMoving100 { get; set; }
        public int NonMoving50 { get; set; }
        public int LowStock { get; set; }
    }
}

/*
 * Holds quantity, unit rate, rate and their totals as decimals. No code here derives Rate or the
 * totals from the other values.
 */
namespace CoreDomain
{
    public class QtyRate
    {
        public decimal Qty { get; set; }
        public decimal UnitRate { get; set; }
        public decimal Rate { get; set; }
        public decimal TotalQty { get; set; }
        public decimal Totalrate { get; set; }
    }
}

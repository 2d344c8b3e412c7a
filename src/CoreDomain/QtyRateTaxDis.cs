/*
 * Holds a flat set of decimal quantity, rate, tax, discount and charge figures plus two integer
 * type codes, with no methods, so nothing here computes or cross-checks any value. Each property
 * is set on its own: assigning a per-line figure does not update its Total-prefixed or net
 * counterpart, so whoever fills the object must keep them consistent.
 */
namespace CoreDomain
{
    public class QtyRateTaxDis
    {
        public decimal Qty { get; set; }
        public decimal unitrate { get; set; }
        public decimal rate { get; set; }
        public decimal TotalQty { get; set; }
        public decimal Totalrate { get; set; }
        public decimal TaxPercentage { get; set; }
        public decimal Taxamount { get; set; }
        /// <summary>
        /// SalesType and PurchaseType are plain ints, so this class does not fix what their values
        /// mean, and an unset one reads 0.
        /// </summary>
        public int SalesType { get; set; }
        public decimal Salesrate { get; set; }
        public decimal Salestaxpercentage { get; set; }
        public decimal Salestaxamount { get; set; }
        public decimal Discountpercentage { get; set; }
        public decimal Discountamount { get; set; }
        public int PurchaseType { get; set; }
        public decimal Purchasetaxpercentage { get; set; }
        public decimal Purchasetaxamount { get; set; }
        public decimal Toatltaxamount { get; set; }
        public decimal Totaldiscountamount { get; set; }
        public decimal Othercharges { get; set; }
        public decimal Servicecharges { get; set; }
        public decimal Transportcharges { get; set; }
        public decimal Totalvalue { get; set; }
        public decimal Totalothercharges { get; set; }
        public decimal Totalservicecharges { get; set; }
        public decimal Totaltransportcharges { get; set; }
        public decimal grossamount { get; set; }
        public decimal Netvalue { get; set; }
    }
}

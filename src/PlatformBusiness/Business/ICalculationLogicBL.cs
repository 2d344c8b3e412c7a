/*
 * Declares internal decimal helpers for quantity, rate, total, discount and tax figures. It also
 * has two methods that take a QtyRate or QtyRateTaxDis object and return the same type.
 */
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface ICalculationLogicBL
    {

        QtyRate Qtyrate(QtyRate objQtyRate);
        decimal QtyrateCalculation(decimal Qty, decimal rate);
        decimal TotalQty(decimal TotalQty, decimal Qty);
        decimal Totalrate(decimal Totalrate, decimal rate);
        decimal Discountcalculation(decimal TotalQty, decimal Qty);
        decimal Taxcalculation(decimal amount, decimal taxpercenatge);
        QtyRateTaxDis QtyRateTaxDis(QtyRateTaxDis objQtyRate);
    }
}

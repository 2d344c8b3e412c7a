/*
 * Computes line amounts and running totals for quantity and rate entries, working in decimal. The
 * two public entry methods, Qtyrate and QtyRateTaxDis, fill a DTO from small helper methods and
 * add each line onto totals the caller sends in. The caller therefore has to pass back the totals
 * from the previous call to keep them accumulating. Every helper writes the shared value field and
 * returns it.
 */
using PlatformDataAccess.DataAccessMgr;
using System;

namespace PlatformBusiness.Business
{
    public class CaculationLogicBL : ICalculationLogicBL
    {
        #region Variable
        /// <summary>
        /// Scratch result shared by all helpers; each call overwrites it just before returning it.
        /// </summary>
        decimal value;
        #endregion
        #region Methods
        /// <summary>
        /// This method used for  Calculation  BL 30-09-2022
        /// </summary>
        /// <param name="objQtyRate"></param>
        /// <returns></returns>
        public CoreDomain.QtyRate Qtyrate(CoreDomain.QtyRate objQtyRate)
        {
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("Qtyrate: calulation", () => objQtyRate))
                {
                    // Rate is worked out first, so the running total below adds this line's new
                    // rate.
                    objQtyRate.Rate = QtyrateCalculation(objQtyRate.Qty, objQtyRate.UnitRate);

                    // Example: Qty 2 and UnitRate 50 give Rate 100; TotalQty 3 becomes 5 and
                    // Totalrate 100 becomes 200.
                    objQtyRate.TotalQty = TotalQty(objQtyRate.TotalQty, objQtyRate.Qty);

                    objQtyRate.Totalrate = Totalrate(objQtyRate.Totalrate, objQtyRate.Rate);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objQtyRate;
        }
        /// <summary>
        /// This method used for  Calculation  BL 30-09-2022
        /// </summary>
        /// <param name="objQtyRate"></param>
        /// <returns></returns>
        public CoreDomain.QtyRateTaxDis QtyRateTaxDis(CoreDomain.QtyRateTaxDis objQtyRate)
        {
            try
            {
                using (var audit = Audit.Core.AuditScope.Create("QtyRateTaxDis: calulation", () => objQtyRate))
                {
                    objQtyRate.rate = QtyrateCalculation(objQtyRate.Qty, objQtyRate.unitrate);

                    objQtyRate.TotalQty = TotalQty(objQtyRate.TotalQty, objQtyRate.Qty);

                    objQtyRate.Totalrate = Totalrate(objQtyRate.Totalrate, objQtyRate.rate);

                    // Tax is taken on the running Totalrate, including earlier lines, not on this
                    // line alone.
                    objQtyRate.Taxamount = Taxcalculation(objQtyRate.Totalrate , objQtyRate.TaxPercentage);
                    // When SalesType is 1 the percentage is applied to Salesrate; for any other
                    // type, Salestaxpercentage is copied as the amount itself.
                    objQtyRate.Salestaxamount = objQtyRate.SalesType == 1 ? SalesTaxcalculation(objQtyRate.Salesrate, objQtyRate.Salestaxpercentage) : objQtyRate.Salestaxpercentage;

                    // The discount is taken on this line's rate: 10 percent of 100 gives 10.
                    objQtyRate.Discountamount = Discountcalculation(objQtyRate.rate, objQtyRate.Discountpercentage);

                    // Same choice as sales tax, using PurchaseType and this line's rate: 5 percent
                    // of 100 gives 5.
                    objQtyRate.Purchasetaxamount = objQtyRate.PurchaseType == 1 ? SalesTaxcalculation(objQtyRate.rate, objQtyRate.Purchasetaxpercentage) : objQtyRate.Purchasetaxpercentage;

                    // Only purchase tax is added into Toatltaxamount; Taxamount and Salestaxamount
                    // stay out of it.
                    objQtyRate.Toatltaxamount = objQtyRate.Toatltaxamount + objQtyRate.Purchasetaxamount;

                    objQtyRate.Totaldiscountamount = objQtyRate.Totaldiscountamount + objQtyRate.Discountamount;

                    // Line value example: rate 100 plus purchase tax 5, with no charges, minus
                    // discount 10 gives 95.
                    objQtyRate.Totalvalue = objQtyRate.rate + objQtyRate.Purchasetaxamount + objQtyRate.Othercharges
                        + objQtyRate.Servicecharges + objQtyRate.Transportcharges - objQtyRate.Discountamount;

                    objQtyRate.Totalothercharges = objQtyRate.Totalothercharges + objQtyRate.Othercharges;

                    objQtyRate.Totalservicecharges = objQtyRate.Totalservicecharges + objQtyRate.Servicecharges;

                    objQtyRate.Totaltransportcharges = objQtyRate.Totaltransportcharges + objQtyRate.Transportcharges;

                    // Gross grows by this line's rate, so it is updated before Netvalue reads it.
                    objQtyRate.grossamount = objQtyRate.grossamount + objQtyRate.rate;

                    // Built only from running totals; with zero totals before the line above, it
                    // gives 100 + 5 - 10 = 95.
                    objQtyRate.Netvalue = objQtyRate.grossamount + objQtyRate.Totaltransportcharges + 
                        objQtyRate.Totalservicecharges + objQtyRate.Totalothercharges + objQtyRate.Toatltaxamount - objQtyRate.Totaldiscountamount;
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objQtyRate;
        }


        /// <summary>
        /// This method used for quantity times rate
        /// </summary>
        /// <param name="Qty,rate"></param>
        /// <returns></returns>
        public decimal QtyrateCalculation(decimal Qty, decimal rate)
        {
            try
            {
                // Decimal arithmetic throws OverflowException when the result is out of range, and
                // the catch wraps it.
                value = Qty * rate;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }
        /// <summary>
        /// This method used for total quantity
        /// </summary>
        /// <param name="TotalQty,Qty"></param>
        /// <returns></returns>
        public decimal TotalQty(decimal TotalQty, decimal Qty)
        {
            try
            {
                value = TotalQty + Qty;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }
        /// <summary>
        /// This method used for total rate
        /// </summary>
        /// <param name="Totalrate,rate"></param>
        /// <returns></returns>
        public decimal Totalrate(decimal Totalrate, decimal rate)
        {
            try
            {
                value = Totalrate + rate;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }
        /// <summary>
        /// This method used for discount amount
        /// </summary>
        /// <param name="Totalrate,Discountpercentage"></param>
        /// <returns></returns>
        public decimal Discountcalculation(decimal Totalrate, decimal Discountpercentage)
        {
            try
            {
                // The percentage is divided by 100 first: 200 * (5 / 100) = 10.
                value = Totalrate * (Discountpercentage / 100);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }
        /// <summary>
        /// This method used for tax amount
        /// </summary>
        /// <param name="amount,taxpercenatge"></param>
        /// <returns></returns>
        public decimal Taxcalculation(decimal amount, decimal taxpercenatge)
        {
            try
            {
                value = amount * (taxpercenatge / 100);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }

        /// <summary>
        /// This method used for finding sales taxpercentage
        /// </summary>
        /// <param name="amount,taxpercenatge"></param>
        /// <returns></returns>
        public decimal SalesTaxcalculation(decimal amount, decimal salestaxpercenatge)
        {
            try
            {
                // Same formula as Taxcalculation, so a zero percentage gives zero.
                value = amount * (salestaxpercenatge / 100);
            }
            catch(Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return value;
        }
        #endregion
    }
}

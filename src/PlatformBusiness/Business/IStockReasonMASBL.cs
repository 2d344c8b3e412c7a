/*
 * Internal contract for stock reasons: create and update return strings, and besides delete an
 * Active call takes the id and a status bool.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IStockReasonMASBL
    {
        string CreateCustom(StockReasonMASDTO objStockReasonMAS);
        string UpdateCustom(StockReasonMASDTO objStockReasonMAS);
        List<StockReasonMASDTO> ListCustom();
        StockReasonMASDTO GetByIdCustom(int id);
        bool DeleteCustom(int id);
        bool Active(int id, bool Status);
    }
}

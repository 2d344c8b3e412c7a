/*
 * Declares internal operations on StockInMasterTMDTO. Beyond CRUD, it covers a searchable list, a
 * lookup by PI id, a status change and two approval-status updates.
 */
using System.Collections.Generic;
using CoreDomain;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IStockInMasterTMBL
    {
        int Create(StockInMasterTMDTO objStockInMasterTM);
        bool Update(StockInMasterTMDTO objStockInMasterTM);
        StockInMasterTMDTO GetById(int Id);
        /// <summary>
        /// Dates are passed as strings, and up to four column name and value pairs act as filters,
        /// along with Flag and SearchOption.
        /// </summary>
        List<StockInMasterTMDTO> List(string startDate, string endDate, string DocType, int pageNum, int pageSize, string columnName, string columnValue, string columnName1, string columnValue1, string columnName2, string columnValue2, string columnName3, string columnValue3, int Flag, string SearchOption);
        List<StockInMasterTMDTO> GetListByPIId(int Id);

        bool Delete(int id);
        bool StockInStatusChanged(int Id, string Status);
        /// <summary>
        /// Both approval updates take a transaction id and an int IsApproved value, and return a
        /// string result.
        /// </summary>
        string UpdateApprovalStatus(int EntityTransactionId, int IsApproved);
        string UpdateStockInDetailApprovalStatus(int EntityTransactionId, int IsApproved);
    }
}

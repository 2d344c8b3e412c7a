/*
 * Read-only business calls for reports. Each method builds a new ReportsDBMgr, returns its list,
 * and rewraps any failure as a plain Exception with the original as InnerException. Unlike the
 * audited classes, these calls open no audit scope and run no rules.
 */
using CoreDomain;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;

namespace PlatformBusiness.Business
{
    public class ReportsBL : IReportsBL
    {
        public List<ReportsDTO> GetReportList()
        {
            List<ReportsDTO> RurnResult = null;
            ReportsDBMgr obj = null;
            
            string objStringBuilder = null;
            try
            {
                obj = new ReportsDBMgr();
                RurnResult = new List<ReportsDTO>();
                RurnResult = obj.GetReportList();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RurnResult;
        }

        /// <summary>
        /// ParamID goes to the data manager unchanged; no range or existence check is made here.
        /// </summary>
        public List<ReportsFieldDTO> GetFieldsList(int ParamID)
        {
            List<ReportsFieldDTO> RurnResult = null;
            ReportsDBMgr obj = null;

            string objStringBuilder = null;
            try
            {
                obj = new ReportsDBMgr();
                RurnResult = new List<ReportsFieldDTO>();
                RurnResult = obj.GetFieldsList(ParamID);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return RurnResult;
        }
    }
}

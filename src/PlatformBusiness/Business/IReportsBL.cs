/*
 * Declares internal report lookups: the report list and the fields for one parameter id.
 */
using System.Collections.Generic;
using CoreDomain;

namespace PlatformBusiness.Business
{
    interface IReportsBL
    {
        List<ReportsDTO> GetReportList();
        List<ReportsFieldDTO> GetFieldsList(int ParamID);
    }
}

/*
 * Declares internal CRUD over the ErrorInfo type from PlatformBaseLibrary rather than a CoreDomain
 * DTO.
 */
using System.Collections.Generic;
using PlatformBaseLibrary;

namespace PlatformBusiness.Business
{
    interface IErrorInfoBL
    {
        int Create(ErrorInfo objErrorInfo);
        bool Update(ErrorInfo objErrorInfo);
        ErrorInfo GetById(int Id);
        List<PlatformBaseLibrary.ErrorInfo> List();
        bool Delete(int id);

    }
}

/*
 * Handles create, update, read, list and delete for page records by passing PagesDTO objects to
 * PagesDBMgr. PagesRules must accept a DTO before it is inserted or updated. Each operation is
 * recorded in an Audit.NET scope named "Pages: …". Any exception, including a failed validation,
 * is rethrown as a new Exception that keeps the message and wraps the original.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{

    public class PagesBL : IPagesBL
    {
        public int Create(PagesDTO objPages)
        {
            string ErrorMessage = null;
            PagesDBMgr objPagesDBGateway = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Pages: Create", () => objPages, null))
                {
                    string ErrorInfo = string.Empty;

                    // IsValid reports the failure through ErrorInfo. That text becomes the message
                    // of the thrown exception and survives the rewrap in the catch.
                    if (PagesRules.IsValid(objPages, out ErrorInfo))
                    {
                        //Database
                        objPagesDBGateway = new PagesDBMgr();
                        // The DTO's ID is set from the insert and then returned, so the caller's
                        // object and the return value agree.
                        objPages.ID = objPagesDBGateway.Create(objPages);

                    }
                    else
                    {
                        throw new Exception(ErrorInfo);
                    }
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objPages.ID;
        }

        public bool Update(PagesDTO objPages)
        {
            string ErrorMessage = null;
            bool result = false;
            PagesDBMgr objPagesDBGateway = null;
            try
            {
                // The scope is disposed on leaving the using block, including when validation
                // throws, so a failed update is still audited.
                using (AuditScope auditScope = AuditScope.Create("Pages: Update", () => objPages, null))
                {
                    string ErrorInfo = string.Empty;

                    if (PagesRules.IsValid(objPages, out ErrorInfo))
                    {
                        //Database
                        objPagesDBGateway = new PagesDBMgr();
                        result = objPagesDBGateway.Update(objPages);

                    }
                    else
                    {
                        throw new Exception(ErrorInfo);
                    }
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }

        public PagesDTO GetById(int id)
        {
            PagesDTO objPages = null;
            // Built outside the try block, so constructor errors are neither audited nor wrapped.
            PagesDBMgr objPagesDBGateway = new PagesDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Pages: GetById", () => id, null))
                {
                    objPages = objPagesDBGateway.GetByID(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objPages;
        }

        public List<PagesDTO> List()
        {
            List<PagesDTO> PagesList = null;
            PagesDBMgr objPagesDBGateway = null;
            string ErrorMessage = null;
            try
            {
                // The captured variable is reassigned inside the scope, so the audit end snapshot
                // holds the fetched pages.
                using (AuditScope auditScope = AuditScope.Create("Pages: List", () => PagesList, null))
                {
                    ErrorMessage = auditScope.EventType;
                    objPagesDBGateway = new PagesDBMgr();
                    PagesList = new List<PagesDTO>();
                    PagesList = objPagesDBGateway.List();
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return PagesList;
        }

        public bool Delete(int id)
        {
            PagesDBMgr objPagesDBGateway = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("Pages: Delete", () => id, null))
                {
                    objPagesDBGateway = new PagesDBMgr();
                    // No validation runs before a delete; the id goes straight to the data layer.
                    result = objPagesDBGateway.Delete(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return result;
        }
    }
}

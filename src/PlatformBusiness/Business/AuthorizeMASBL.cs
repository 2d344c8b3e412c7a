/*
 * Provides create, read, update, list and delete for AuthorizeMAS records through
 * AuthorizeMASDBMgr. Each operation runs inside an Audit.NET scope with its own event type. Create
 * and Update first run CoreRules.AuthorizeMASRules.IsValid and reach the database only when it
 * passes. Reads and deletes pass the id straight to the data manager. Every method rethrows any
 * exception as a new Exception that keeps the original message and inner exception.
 */
using PlatformCoreServices;
using CoreDomain;
using PlatformDataAccess;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{
    public class AuthorizeMASBL : IAuthorizeMASBL
    {
        public int Create(AuthorizeMASDTO objAuthorizeMAS)
        {
            AuthorizeMASDBMgr objDataAccess = null;
            try
            {               
                // The audit target is a lambda over the DTO, so the audit can see the Id assigned
                // inside the block.
                using (var MLogAudit = Audit.Core.AuditScope.Create("AuthorizeMAS: Create", () => objAuthorizeMAS))
                {
                   
                        string strReturn = string.Empty;
                        // On failure, strReturn holds the rules' message, which becomes the text
                        // of the thrown exception.
                        if (CoreRules.AuthorizeMASRules.IsValid(objAuthorizeMAS, out strReturn))
                        {
                            objDataAccess = new AuthorizeMASDBMgr();
                            // Writes the new Id onto the caller's DTO, so the passed object
                            // changes as well as being the source of the return value.
                            objAuthorizeMAS.Id = objDataAccess.Create(objAuthorizeMAS);                          
                        }
                        else
                            throw new Exception(strReturn);              

                }
            }
            catch (Exception ex)
            {
                // A validation failure thrown above also lands here, so callers receive an outer
                // Exception whose message is the rules' text.
                throw new Exception(ex.Message, ex);
            }
            return objAuthorizeMAS.Id;
        }

        public bool Update(AuthorizeMASDTO objAuthorizeMAS)
        {
            bool isSuccess = false;
            AuthorizeMASDBMgr objDataAccess = null;         
            try
            {
                using (var MLogAudit = Audit.Core.AuditScope.Create("AuthorizeMAS: Update", () => objAuthorizeMAS))
                {
                 
                        string strReturn = string.Empty;
                        if (CoreRules.AuthorizeMASRules.IsValid(objAuthorizeMAS, out strReturn))
                        {
                            objDataAccess = new AuthorizeMASDBMgr();
                            // isSuccess reflects only the data manager's result, since an invalid
                            // DTO throws before this point.
                            isSuccess = objDataAccess.Update(objAuthorizeMAS);                          
                        }
                        else
                            throw new Exception(strReturn);
                   
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return isSuccess;
        }

        public AuthorizeMASDTO GetById(int id)
        {
            AuthorizeMASDTO _AuthorizeMASDTO = null;
            // The data manager is built outside the try, so an exception from its constructor is
            // neither audited nor rewrapped.
            AuthorizeMASDBMgr objAccess = new AuthorizeMASDBMgr();
            try
            {
                using (var MLogAudit = Audit.Core.AuditScope.Create("AuthorizeMAS: GetById", () => id))
                {
                    _AuthorizeMASDTO = objAccess.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return _AuthorizeMASDTO;
        }

        public List<AuthorizeMASDTO> List()
        {
            List<AuthorizeMASDTO> AuthorizeMASList = null;
            AuthorizeMASDBMgr objDataAccess = null;
            string EventType = null;
            try
            {
                // The target lambda reads the local list, so the audit scope can observe the list
                // assigned later in the block.
                using (var MLogAudit = Audit.Core.AuditScope.Create("AuthorizeMAS: List", () => AuthorizeMASList))
                {                   
                    EventType = MLogAudit.EventType;
                        objDataAccess = new AuthorizeMASDBMgr();
                        AuthorizeMASList = new List<AuthorizeMASDTO>();
                        // Replaces the empty list created on the previous line with whatever the
                        // data manager returns.
                        AuthorizeMASList = objDataAccess.List();                     
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return AuthorizeMASList;
        }

        public bool Delete(int id)
        {
            AuthorizeMASDBMgr objDataAccess = null;
            bool isSuccess = false;
            try
            {
                // The audit target is the id being deleted, not the record itself.
                using (var MLogAudit = Audit.Core.AuditScope.Create("AuthorizeMAS: Delete", () => id))
                {
                    objDataAccess = new AuthorizeMASDBMgr();
                    // Returns the data manager's success flag, which stays false if the call
                    // throws.
                    isSuccess = objDataAccess.Delete(id);                    
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return isSuccess;
        }
    }
}

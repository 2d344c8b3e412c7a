/*
 * Handles create, update, read, delete and listing for product image records by passing
 * ProductImagesMASDTO objects to ProductImagesMASDBMgr. ProductImagesMASRules must accept a DTO
 * before it is written. Besides the full list, one method returns records filtered by an Id, a
 * date range and a page. Each call runs inside an Audit.NET scope, and any exception reaches the
 * caller rewrapped with the same message.
 */
using Audit.Core;
using CoreDomain;
using CoreRules;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business
{

    public class ProductImagesMASBL : IProductImagesMASBL
    {
        public int Create(ProductImagesMASDTO objProductImagesMAS)
        {
            string ErrorMessage = null;
            ProductImagesMASDBMgr objProductImagesMASDBGateway = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: Create", () => objProductImagesMAS, null))
                {
                    string ErrorInfo = string.Empty;

                    // Validation gates the write. On failure ErrorInfo becomes the exception
                    // message, which the catch below keeps when it wraps the exception.
                    if (ProductImagesMASRules.IsValid(objProductImagesMAS, out ErrorInfo))
                    {
                        //Database
                        objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
                        // The key from the insert replaces the DTO's Id in place. The caller's
                        // object therefore holds the same value that the method returns.
                        objProductImagesMAS.Id = objProductImagesMASDBGateway.Create(objProductImagesMAS);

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
            return objProductImagesMAS.Id;
        }

        public bool Update(ProductImagesMASDTO objProductImagesMAS)
        {
            string ErrorMessage = null;
            bool result = false;
            ProductImagesMASDBMgr objProductImagesMASDBGateway = null;
            try
            {
                // Audit.NET reads the target at the start and end of the scope, so changes the
                // data layer makes to the DTO show up in the end snapshot.
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: Update", () => objProductImagesMAS, null))
                {
                    string ErrorInfo = string.Empty;

                    if (ProductImagesMASRules.IsValid(objProductImagesMAS, out ErrorInfo))
                    {
                        //Database
                        objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
                        result = objProductImagesMASDBGateway.Update(objProductImagesMAS);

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

        public ProductImagesMASDTO GetById(int id)
        {
            ProductImagesMASDTO objProductImagesMAS = null;
            // Created ahead of the try, so a constructor exception is not wrapped and no audit
            // scope is opened.
            ProductImagesMASDBMgr objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: GetById", () => id, null))
                {
                    objProductImagesMAS = objProductImagesMASDBGateway.GetByID(id);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return objProductImagesMAS;
        }


        public List<ProductImagesMASDTO> List()
        {
            List<ProductImagesMASDTO> ProductImagesMASList = null;
            ProductImagesMASDBMgr objProductImagesMASDBGateway = null;
            string ErrorMessage = null;
            try
            {
                // The audit target starts null and holds the fetched list when the scope closes.
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: List", () => ProductImagesMASList, null))
                {
                    ErrorMessage = auditScope.EventType;
                    objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
                    ProductImagesMASList = new List<ProductImagesMASDTO>();
                    ProductImagesMASList = objProductImagesMASDBGateway.List();
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return ProductImagesMASList;
        }

        /// <summary>
        /// Passes the Id, date range, page number and page size through unchanged. Range and paging
        /// rules, such as whether pages count from 0 or 1, belong to the data layer.
        /// </summary>
        public List<ProductImagesMASDTO> ListProductImagesMASByItemMASId(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            List<ProductImagesMASDTO> ProductImagesMASList = null;
            ProductImagesMASDBMgr objProductImagesMASDBGateway = null;
            string ErrorMessage = null;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: List", () => ProductImagesMASList, null))
                {
                    ErrorMessage = auditScope.EventType;
                    objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
                    ProductImagesMASList = new List<ProductImagesMASDTO>();
                    // The list allocated on the line above is replaced by the data layer's result,
                    // which may be null if that layer returns null.
                    ProductImagesMASList = objProductImagesMASDBGateway.ListProductImagesMASByItemMASID(Id, startDate, endDate,pageNum,pageSize);
                }
            }
            catch (Exception bl)
            {
                throw new Exception(bl.Message, bl);
            }
            return ProductImagesMASList;
        }

        public bool Delete(int id)
        {
            ProductImagesMASDBMgr objProductImagesMASDBGateway = null;
            bool result = false;
            try
            {
                using (AuditScope auditScope = AuditScope.Create("ProductImagesMAS: Delete", () => id, null))
                {
                    objProductImagesMASDBGateway = new ProductImagesMASDBMgr();
                    // Deletes by id with no validation step and returns the data layer's result
                    // as-is.
                    result = objProductImagesMASDBGateway.Delete(id);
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

/*
 * Business layer for product type master records: it checks input, blocks duplicates and removals
 * that still have linked records, writes through ProductTypeMASDBMgr, and records each call in an
 * Audit.NET scope. Lookups first read lists from the shared cache service and fall back to
 * AppCache's static lists when a cache key returns null. Methods that change data clear
 * AppCache.ProductTypeMASList afterwards. The Custom methods return status strings for callers.
 * Create, Update, GetById and List call the data manager directly and skip the cache. Every method
 * wraps any failure in a new Exception that keeps the message and carries the original as its
 * inner exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;

namespace PlatformBusiness.Business;

public class ProductTypeMASBL : IProductTypeMASBL
{
    /// <summary>
    /// Static, so all instances share it, and each constructor call replaces it with a service
    /// built from this instance's connection string.
    /// </summary>
    public static CacheService cache;
    /// <summary>
    /// Static handle to the last AppCache built; methods rebuild it before reading AppCache's
    /// static lists.
    /// </summary>
    public static AppCache obj;
    /// <summary>
    /// Field initializers run before the constructor body, so the connection string is already set
    /// when the constructor builds the cache service.
    /// </summary>
    string redisCacheURL = DataFactory.GetCacheConnectionstring();

    public ProductTypeMASBL()
    {
        cache = new CacheService(redisCacheURL);
    }

    //Business Logic for Save
    public string CreateCustom(ProductTypeMASDTO objProductTypeMAS)
    {
        string Result = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Create", () => objProductTypeMAS))
            {
                string messages = string.Empty;

                // IsValid fills messages on failure; they are thrown below, so the caller sees the
                // validation text as the exception message.
                if (ProductTypeMASRules.IsValid(objProductTypeMAS, out messages))
                {
                    // Reads the cached list under the "ProductTypeMAS" key; when that returns
                    // null, the list comes from AppCache's static property, built after a new
                    // AppCache instance.
                    List<ProductTypeMASDTO> ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    obj = new AppCache(redisCacheURL);
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;

                    // Counts rows with the same name, ignoring case, and the same HospitalId and
                    // BranchId among rows whose IsDeleted flag is true; e.g. an existing "Tablet"
                    // blocks a new "tablet" for the same hospital and branch.
                    int Exists = ProductTypeMASList.Where(ptm => ptm.Name.ToLower() == objProductTypeMAS.Name.ToLower() && ptm.IsDeleted == true && ptm.HospitalId == objProductTypeMAS.HospitalId && ptm.BranchId == objProductTypeMAS.BranchId).Select(ptm => ptm.Name).Count();

                    if (Exists > 0)
                    {
                        // The string "Already" is returned to the caller instead of throwing, so
                        // callers must compare the result with it.
                        Result = "Already";
                    }
                    else
                    {
                        objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                        // Create returns the new id as an int (see Create below), so on success
                        // the result is that id in string form.
                        Result = Convert.ToString(objProductTypeMASDBMgr.Create(objProductTypeMAS));
                        obj = new AppCache(redisCacheURL);
                        // Clears AppCache's static product type list and reads the property back,
                        // so later AppCache reads do not reuse the list held before this write.
                        AppCache.ProductTypeMASList = null;
                        ProductTypeMASList = AppCache.ProductTypeMASList;
                    }
                }
                else
                {
                    throw new Exception(messages);
                }
            }
        }
        catch (Exception ex)
        {
            // Validation errors and data errors both end up here, re-wrapped with the same
            // message.
            throw new Exception(ex.Message, ex);
        }
        return Result;
    }

    //Business Logic for Update
    public string UpdateCustom(ProductTypeMASDTO objProductTypeMAS)
    {
        string Result = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Update", () => objProductTypeMAS))
            {
                string messages = string.Empty;

                if (ProductTypeMASRules.IsValid(objProductTypeMAS, out messages))
                {
                    List<ProductTypeMASDTO> ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                    obj = new AppCache(redisCacheURL);
                    ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;

                    // Same duplicate rule as CreateCustom, but rows with the record's own Id are
                    // excluded, so saving a record under its unchanged name is not counted as a
                    // duplicate.
                    int Exists = ProductTypeMASList.Where(ptm => ptm.Name.ToLower() == objProductTypeMAS.Name.ToLower() && ptm.Id != objProductTypeMAS.Id && ptm.IsDeleted == true && ptm.HospitalId == objProductTypeMAS.HospitalId && ptm.BranchId == objProductTypeMAS.BranchId).Select(ptm => ptm.Name).Count();

                    if (Exists > 0)
                    {
                        Result = "Already";
                    }
                    else
                    {
                        objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                        // Update returns a bool, so a successful call gives "True" and a failed
                        // one "False".
                        Result = Convert.ToString(objProductTypeMASDBMgr.Update(objProductTypeMAS));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ProductTypeMASList = null;
                        ProductTypeMASList = AppCache.ProductTypeMASList;
                    }
                }
                else
                {
                    throw new Exception(messages);
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return Result;
    }

    //Business Logic for GetById
    public ProductTypeMASDTO GetByIdCustom(int id)
    {
        ProductTypeMASDTO ProductTypeMASDTO = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = new ProductTypeMASDBMgr();

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: GetById", () => id))
            {
                ProductTypeMASDTO = objProductTypeMASDBMgr.GetByID(id);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return ProductTypeMASDTO;
    }

    /// <summary>
    /// Asks the data manager for the start value record; no input is involved, so the audit scope
    /// records an empty string as its target.
    /// </summary>
    public ProductTypeMASDTO GetProductStartValue()
    {
        ProductTypeMASDTO ProductTypeMASDTO = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = new ProductTypeMASDBMgr();

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: GetProductStartValue", () => ""))
            {
                ProductTypeMASDTO = objProductTypeMASDBMgr.GetProductStartValue();
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return ProductTypeMASDTO;
    }

    //Business Logic for List
    public IEnumerable<object> ListCustom()
    {
        List<ProductTypeMASDTO> ProductTypeMASList = null;
        List<GroupMASDTO> GroupMASList = null;
        List<SubGroupMASDTO> SubGroupMASList = null;
        IEnumerable<object> ReturnValue = null;

        string _eventType = null;

        try
        {
            // The audit target lambda captures the local list, so the scope sees whatever the list
            // holds when it reads it, not the value at creation.
            using (Audit.Core.AuditScope objAudit = Audit.Core.AuditScope.Create("ProductTypeMAS: List", () => ProductTypeMASList))
            {
                _eventType = objAudit.EventType;

                ProductTypeMASList = cache.GetData<List<ProductTypeMASDTO>>("ProductTypeMAS");
                GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                SubGroupMASList = cache.GetData<List<SubGroupMASDTO>>("SubGroupMAS");
                obj = new AppCache(redisCacheURL);
                ProductTypeMASList = ProductTypeMASList == null ? AppCache.ProductTypeMASList : ProductTypeMASList;
                GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;
                SubGroupMASList = SubGroupMASList == null ? AppCache.SubGroupMASList : SubGroupMASList;

                int count = 1;
                // The query is deferred, so SNo is numbered from 1 as rows are enumerated.
                // ChildCount counts GroupMAS rows whose ParentId equals the product type Id, with
                // no flag filter. GRNRequired maps NoDuration true to 1 and false to 0. Rows with
                // IsDeleted false are left out.
                ReturnValue = ProductTypeMASList.Where(ptm => ptm.IsDeleted == true).Select(ptm => new { SNo = count++, ptm.Id, ptm.Name, ptm.Code, ptm.Prefix, ptm.StartValue, ptm.CurrentValue, ptm.IsActive, ChildCount = GroupMASList.Where(gm => gm.ParentId == ptm.Id).Count(), ptm.HospitalId, ptm.BranchId, GRNRequired = ptm.NoDuration ? 1 : 0 });
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return ReturnValue;
    }

    //Business Logic for Delete
    public string DeleteCustom(int id)
    {
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;
        List<ItemMASDTO> ItemMASList = null;
        List<GroupMASDTO> GroupMASList = null;
        string Result = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Delete", () => id))
            {
                // Both child lists come from the cache with the same null fallback to AppCache's
                // static lists as the other methods.
                ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                obj = new AppCache(redisCacheURL);
                ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;

                // Child rows count only when both their IsActive and IsDeleted flags are true;
                // items link through ItemTypeId and groups through ParentId.
                int ChildItemCount = ItemMASList.Where(IM => IM.ItemTypeId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                int ChildGroupCount = GroupMASList.Where(GM => GM.ParentId == id && GM.IsActive == true && GM.IsDeleted == true).Select(GM => GM.Id).Count();

                // Items are checked first, so a type with both kinds of children reports "Item
                // Master"; the returned string names the master that blocks the delete.
                if (ChildItemCount > 0)
                {
                    Result = "Item Master";
                }
                else if (ChildGroupCount > 0)
                {
                    Result = "Group Master";
                }
                else
                {
                    objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                    // The delete runs only when neither count is above zero.
                    Result = Convert.ToString(objProductTypeMASDBMgr.Delete(id));
                    obj = new AppCache(redisCacheURL);
                    AppCache.ProductTypeMASList = null;
                    List<ProductTypeMASDTO> ProductTypeMASList = AppCache.ProductTypeMASList;
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return Result;
    }

    /// <summary>
    /// Applies the same child checks as DeleteCustom before changing the status, and is audited
    /// under the same "ProductTypeMAS: Delete" event name.
    /// </summary>
    public string Active(int id, bool Status)
    {
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;
        List<ItemMASDTO> ItemMASList = null;
        List<GroupMASDTO> GroupMASList = null;
        string Result = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Delete", () => id))
            {
                ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                GroupMASList = cache.GetData<List<GroupMASDTO>>("GroupMAS");
                obj = new AppCache(redisCacheURL);
                ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                GroupMASList = GroupMASList == null ? AppCache.GroupMASList : GroupMASList;

                int ChildItemCount = ItemMASList.Where(IM => IM.ItemTypeId == id && IM.IsActive == true && IM.IsDeleted == true).Select(IM => IM.Id).Count();
                int ChildGroupCount = GroupMASList.Where(GM => GM.ParentId == id && GM.IsActive == true && GM.IsDeleted == true).Select(GM => GM.Id).Count();

                if (ChildItemCount > 0)
                {
                    Result = "Item Master";
                }
                else if (ChildGroupCount > 0)
                {
                    Result = "Group Master";
                }
                else
                {
                    objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                    // The Status flag goes to the data manager unchanged; the child check runs the
                    // same way whether Status is true or false.
                    Result = Convert.ToString(objProductTypeMASDBMgr.Active(id, Status));
                    obj = new AppCache(redisCacheURL);
                    AppCache.ProductTypeMASList = null;
                    List<ProductTypeMASDTO> ProductTypeMASList = AppCache.ProductTypeMASList;
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return Result;
    }

    /// <summary>
    /// Filters ListCustom's anonymous rows to one hospital, whose internal ID is looked up from a
    /// hospital code.
    /// </summary>
    public IEnumerable<object> HMSProductTypeList(string hospital_id)
    {
        IEnumerable<object> objIenmu = null;
        CommonBL objCommonBL = new CommonBL();
        List<OrganizationMasterDTO> OrganizationList = new List<OrganizationMasterDTO>();
        try
        {
            OrganizationList = cache.GetData<List<OrganizationMasterDTO>>("InventoryOrganizationList");
            // Organizations come from the "InventoryOrganizationList" cache key, or from CommonBL
            // when that key returns null.
            OrganizationList = OrganizationList == null ? objCommonBL.OrganizationList() : OrganizationList;
            OrganizationList = OrganizationList.Where(item => item.HospitalCode == hospital_id).ToList();
            objIenmu = ListCustom();
            // Anonymous types print as "{ SNo = 1, Id = 5, ..., HospitalId = 3, BranchId = 2, ...
            // }", so the text is matched against the ID of the first matching organization. The
            // trailing comma stops ID 3 from matching "HospitalId = 30,". If no organization has
            // the code, indexing [0] throws and the error is re-wrapped below. ToList enumerates
            // the rows once, so SNo keeps its original numbering before the filter.
            objIenmu = objIenmu.Where(x => x.ToString().Contains($"HospitalId = {OrganizationList[0].ID},")).ToList();
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return objIenmu;
    }


    //Business Logic for Save
    public int Create(ProductTypeMASDTO objProductTypeMAS)
    {
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Create", () => objProductTypeMAS))
            {
                string messages = string.Empty;

                if (ProductTypeMASRules.IsValid(objProductTypeMAS, out messages))
                {
                    objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                    // The id from the data manager is written back into the caller's DTO and then
                    // returned.
                    objProductTypeMAS.Id = objProductTypeMASDBMgr.Create(objProductTypeMAS);
                }
                else
                {
                    throw new Exception(messages);
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return objProductTypeMAS.Id;
    }

    //Business Logic for Update
    public bool Update(ProductTypeMASDTO objProductTypeMAS)
    {
        bool IsResult = false;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Update", () => objProductTypeMAS))
            {
                string messages = string.Empty;

                // Same validation as UpdateCustom, but with no duplicate check and no cache
                // clearing.
                if (ProductTypeMASRules.IsValid(objProductTypeMAS, out messages))
                {
                    objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
                    IsResult = objProductTypeMASDBMgr.Update(objProductTypeMAS);
                }
                else
                {
                    throw new Exception(messages);
                }
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return IsResult;
    }

    //Business Logic for GetById
    public ProductTypeMASDTO GetById(int id)
    {
        ProductTypeMASDTO ProductTypeMASDTO = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = new ProductTypeMASDBMgr();

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: GetById", () => id))
            {
                ProductTypeMASDTO = objProductTypeMASDBMgr.GetByID(id);
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return ProductTypeMASDTO;
    }

    //Business Logic for List
    public List<ProductTypeMASDTO> List()
    {
        List<ProductTypeMASDTO> ProductTypeMASList = null;
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;

        string _eventType = null;

        try
        {
            using (Audit.Core.AuditScope objAudit = Audit.Core.AuditScope.Create("ProductTypeMAS: List", () => ProductTypeMASList))
            {
                _eventType = objAudit.EventType;
                objProductTypeMASDBMgr = new ProductTypeMASDBMgr();

                ProductTypeMASList = new List<ProductTypeMASDTO>();

                // Reads straight from the database through the data manager, so the result does
                // not depend on the cache service or AppCache.
                ProductTypeMASList = objProductTypeMASDBMgr.List();
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return ProductTypeMASList;
    }

    //Business Logic for Delete
    public bool Delete(int id)
    {
        ProductTypeMASDBMgr objProductTypeMASDBMgr = null;
        bool IsResult = false;

        try
        {
            using (Audit.Core.AuditScope.Create("ProductTypeMAS: Delete", () => id))
            {
                objProductTypeMASDBMgr = new ProductTypeMASDBMgr();
            }
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message, ex);
        }
        return IsResult;
    }
}

/*
 * Business layer for item generic master records: it validates them with ItemGenericMASRules,
 * checks cached lists for conflicts, and passes writes and reads to ItemGenericMASDBMgr, wrapping
 * each call in an AuditScope. The Custom methods read the generic and item lists from the
 * CacheService under the keys "ItemGenericMAS" and "ItemMAS", falling back to the static lists on
 * AppCache when the cache returns null. They return string codes, either a conflict marker or the
 * database manager's result converted to a string. After a successful write they set
 * AppCache.ItemGenericList to null and read it once. Create, Update, GetById and List call the
 * database manager directly, with neither the cache lookup nor the reset.
 */
using CoreDomain;
using CoreRules;
using GarvenorOnePlatform;
using PlatformBaseLibrary;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Linq;
using Audit.Core;
using Newtonsoft.Json;
using System.Data;

namespace PlatformBusiness.Business
{
    /// <summary>
    /// Implements IItemGenericMASBL; every public method catches any exception and throws a new
    /// Exception carrying the same message, with the original kept as InnerException.
    /// </summary>
    public class ItemGenericMASBL : IItemGenericMASBL
    {
        /// <summary>
        /// Static, so it is shared by all instances and threads; each constructor call replaces it
        /// with a new CacheService built from that instance's connection string.
        /// </summary>
        public static CacheService cache;
        /// <summary>
        /// Initialised from DataFactory before the constructor body runs, so the cache built in the
        /// constructor always gets this value.
        /// </summary>
        private string redisCacheURL = PlatformBaseLibrary.DataFactory.GetCacheConnectionstring();
        /// <summary>
        /// Static AppCache instance that the methods replace before reading AppCache's static
        /// lists; the methods themselves read those lists through the type, not through this field.
        /// </summary>
        public static AppCache obj;

        /// <summary>
        /// This is ItemGenericMAS Constructor
        /// </summary>
        public ItemGenericMASBL()
        {
             // Reassigns the shared static cache, so whichever instance was constructed last
             // decides the client that all instances use.
             cache =new CacheService(redisCacheURL);
        }

        /// <summary>
        /// This method is to Create ItemGenericMAS using parameters.
        /// </summary>
        /// <param name="ItemGenericMAS">Here ItemGenericMAS is Model to Communicate with Database.</param>
        /// <returns>This method returns created id.</returns>
        public string CreateCustom(ItemGenericMASDTO objItemGenericMAS)
        {
            string CreateId = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            List<ItemGenericMASDTO> ItemGenericMASList = null;
            string ReturnCode = null;
            try
            {
                // The lambda hands the DTO to Audit.NET as the audit target; the scope is disposed
                // when the using block ends, including when an exception leaves it.
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Create", () => objItemGenericMAS))
                {
                    //this is to check weather corerules are valid or not
                    string strValue = string.Empty;
                    // When the rules reject the DTO, strValue holds their message, which becomes
                    // the Message of the exception thrown in the else branch.
                    if (ItemGenericMASRules.IsValid(objItemGenericMAS, out strValue))
                    {
                        // The Redis-backed cache is asked first; a null result, such as a missing
                        // key, makes the next line use AppCache's static list instead.
                        ItemGenericMASList = cache.GetData<List<ItemGenericMASDTO>>("ItemGenericMAS");
                        obj = new AppCache(redisCacheURL);
                        ItemGenericMASList = ItemGenericMASList == null ? AppCache.ItemGenericList : ItemGenericMASList;
                        // Counts entries with the same name compared in lower case, with IsDeleted
                        // equal to true, and with the same HospitalId and BranchId. For example,
                        // with a cached "PARACETAMOL" in hospital 1, branch 2, a new "Paracetamol"
                        // for hospital 1, branch 2 gives count 1. A null GenericName on either
                        // side makes ToLower throw.
                        int count = ItemGenericMASList.Where(rl =>
                                    (rl.GenericName.ToLower() == objItemGenericMAS.GenericName.ToLower()) &&
                                    (rl.IsDeleted == true) && (rl.HospitalId == objItemGenericMAS.HospitalId) && (rl.BranchId == objItemGenericMAS.BranchId))
                                    .Select(rl => rl.GenericName).Count();
                        if (count > 0)
                        {
                            // The "Already" code goes back to the caller and nothing is written.
                            ReturnCode = "Already";
                        }
                        else
                        {
                            //if valid pass the corerules to ItemGenericMAS DB Manager
                            _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                            // Whatever the database manager's Create returns is passed on through
                            // Convert.ToString, so the caller receives it as text.
                            ReturnCode = Convert.ToString(_ItemGenericMASDBMgr.Create(objItemGenericMAS));
                            obj = new AppCache(redisCacheURL);
                            // The write changed the data behind the static generic list, so the
                            // list is set to null and then read once through its getter; the value
                            // read is kept only in an unused local.
                            AppCache.ItemGenericList = null;
                            var _AppCache = AppCache.ItemGenericList;
                        }

                    }
                    else
                    {
                        // Thrown inside the try, so the catch below wraps it once more, and
                        // callers see the rules message as the outer Message.
                        throw new Exception(strValue);
                        //if not valid throw exceptions
                    }

                }
            }
            catch (Exception ex)
            {
                // Rethrowing as a plain Exception loses the original exception type for callers,
                // who must look at InnerException to tell failures apart.
                throw new Exception(ex.Message, ex);
            }
            return ReturnCode;
        }


        /// <summary>
        /// This method is to Update ItemGenericMAS using parameters.
        /// </summary>
        /// <param name="ItemGenericMAS">Here ItemGenericMAS is Model to Communicate with Database.</param>
        /// <returns>This method returns true or false.</returns>

        public string UpdateCustom(ItemGenericMASDTO objItemGenericMAS)
        {
            string ReturnCode = null;
            bool UpdateId = false;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            List<ItemGenericMASDTO> ItemGenericMASList = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Update", () => objItemGenericMAS))
                {
                    //this is to check weather corerules are valid or not 
                    string strValue = string.Empty;
                    if (ItemGenericMASRules.IsValid(objItemGenericMAS, out strValue))
                    {
                        ItemGenericMASList = cache.GetData<List<ItemGenericMASDTO>>("ItemGenericMAS");
                        obj = new AppCache(redisCacheURL);
                        ItemGenericMASList = ItemGenericMASList == null ? AppCache.ItemGenericList : ItemGenericMASList;
                        // Same duplicate test as on create, plus rl.Id != objItemGenericMAS.Id, so
                        // the record being updated never matches itself. Saving record 5 with its
                        // own unchanged name gives count 0.
                        int count = ItemGenericMASList.Where(rl =>
                                    (rl.GenericName.ToLower() == objItemGenericMAS.GenericName.ToLower()) && (rl.Id != objItemGenericMAS.Id) &&
                                    (rl.IsDeleted == true) && (rl.HospitalId == objItemGenericMAS.HospitalId) && (rl.BranchId == objItemGenericMAS.BranchId))
                                    .Select(rl => rl.GenericName).Count();
                        if (count > 0)
                        {
                            ReturnCode = "Already";
                        }
                        else
                        {
                            //if valid pass the corerules to ItemGenericMAS DB Manager

                            _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                            //assigning updated id 
                            ReturnCode = Convert.ToString(_ItemGenericMASDBMgr.Update(objItemGenericMAS));
                            // As after a create, the static generic list is set to null and read
                            // once, so that later fallbacks don't keep the list held before the
                            // update.
                            obj = new AppCache(redisCacheURL);
                            AppCache.ItemGenericList = null;
                            var _AppCache = AppCache.ItemGenericList;
                        }

                    }
                    else
                    {
                        throw new Exception(strValue);
                        //if not valid throw exceptions
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ReturnCode;
        }


        /// <summary>
        /// This method is to get ItemGenericMAS by id. 
        /// </summary>
        /// <returns>This method returns the ItemGenericMAS.</returns>

        public ItemGenericMASDTO GetByIdCustom(int id)
        {
            ItemGenericMASDTO ItemGenericMAS = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
            try
            {
                // Only the id is audited; a missing record comes back as whatever GetByID returns,
                // and this method passes that on unchanged.
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: GetById", () => id))
                {
                    //passing Id to ItemGenericMAS DB Manager to get Detail
                    ItemGenericMAS = _ItemGenericMASDBMgr.GetByID(id);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemGenericMAS;
        }

        /// <summary>
        /// This method is to list ItemGenericMAS. 
        /// </summary>
        /// <returns>This method returns List of ItemGenericMAS.</returns>
        public IEnumerable<object> ListCustom()
        {
            List<ItemGenericMASDTO> ItemGenericMASList = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            List<ItemMASDTO> ItemMASList = null;
            IEnumerable<object> ItemGenericMAS = null;
            string Status = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: List", () => ItemGenericMASList))
                {
                    Status = audit.EventType;

                    // Both lists come from the cache, and each falls back to AppCache on its own,
                    // so one can come from Redis and the other from the static store.
                    ItemGenericMASList = cache.GetData<List<ItemGenericMASDTO>>("ItemGenericMAS");
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemGenericMASList = ItemGenericMASList == null ? AppCache.ItemGenericList : ItemGenericMASList;
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;
                    // The Select below runs lazily, so SNO numbers starting at 1 are assigned only
                    // when the caller enumerates the result, in the order of the filtered list.
                    int count = 1;
                    // Keeps only generics with IsDeleted equal to true, then builds an anonymous
                    // row for each. TotalnoofItemMAS counts every item whose GenericId equals the
                    // generic's Id, whatever its flags. For a generic with Id 7 and three items
                    // with GenericId 7, the value is 3.
                    ItemGenericMAS = ItemGenericMASList.Where(igl => igl.IsDeleted == true)
                                    .Select(igl => new
                                    {
                                        SNO = count++,
                                        igl.GenericName,
                                        igl.GenericCode,
                                        TotalnoofItemMAS = ItemMASList.Where(il1 => il1.GenericId ==  igl.Id).Count(),
                                        igl.Id, igl.IsActive, igl.HospitalId, igl.BranchId
                                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemGenericMAS;
        }

        /// <summary>
        /// This method is to Delete ItemGenericMAS using parameters.
        /// </summary>
        /// <param name="id">Here id is the ItemGenericMAS to delete.</param>
        /// <returns>This method returns the result of the delete.</returns>
        public string DeleteCustom(int id)
        {
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            bool DeleteId = false;
             List<ItemMASDTO> ItemMASList  = null;
           
            string ReturnCode = null; ;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Delete", () => id))
                {
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;

                    // A generic is treated as in use when some item has GenericId equal to id with
                    // both IsActive and IsDeleted true; the HSNId projection does not change the
                    // count.
                    int count = ItemMASList.Where(IM =>
                                (IM.GenericId  == id) &&
                                (IM.IsActive == true) && (IM.IsDeleted == true))
                                .Select(IM => IM.HSNId).Count(); 

                    if (count > 0)
                    {
                        // "Item Master" tells the caller that items still refer to this generic,
                        // and the database is not touched.
                        ReturnCode = "Item Master";
                    }
                    else
                    {
                        //if valid pass the corerules to ItemGenericMAS DB Manager
                        _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                        // Only reached when no item refers to the generic; the manager's result is
                        // returned as a string and the static generic list is then reset.
                        ReturnCode = Convert.ToString(_ItemGenericMASDBMgr.Delete(id));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ItemGenericList = null;
                        var _AppCache = AppCache.ItemGenericList;
                    }


                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ReturnCode;
        }
        /// <summary>
        /// Sets the active status of a generic to Status, with the same in-use check as
        /// DeleteCustom: when an item with both flags true refers to the generic, it returns "Item
        /// Master" and nothing changes.
        /// </summary>
        public string Active(int id, bool Status)
        {
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            bool DeleteId = false;
            List<ItemMASDTO> ItemMASList = null;

            string ReturnCode = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Delete", () => id))
                {
                    ItemMASList = cache.GetData<List<ItemMASDTO>>("ItemMAS");
                    obj = new AppCache(redisCacheURL);
                    ItemMASList = ItemMASList == null ? AppCache.ItemMASList : ItemMASList;

                    int count = ItemMASList.Where(IM =>
                                (IM.GenericId == id) &&
                                (IM.IsActive == true) && (IM.IsDeleted == true))
                                .Select(IM => IM.HSNId).Count();

                    if (count > 0)
                    {
                        ReturnCode = "Item Master";
                    }
                    else
                    {
                        //if valid pass the corerules to ItemGenericMAS DB Manager
                        _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                        // Whatever the manager's Active returns for id and Status is converted to
                        // a string and returned; the static generic list is then cleared and read
                        // as after other writes.
                        ReturnCode = Convert.ToString(_ItemGenericMASDBMgr.Active(id, Status));
                        obj = new AppCache(redisCacheURL);
                        AppCache.ItemGenericList = null;
                        var _AppCache = AppCache.ItemGenericList;
                    }


                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ReturnCode;
        }

        /// <summary>
        /// Validates and inserts with no duplicate check and no cache reset, unlike CreateCustom.
        /// </summary>
        public int Create(ItemGenericMASDTO objItemGenericMAS)
        {
            string CreateId = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Create", () => objItemGenericMAS))
                {
                    //this is to check weather corerules are valid or not
                    string strValue = string.Empty;
                    if (ItemGenericMASRules.IsValid(objItemGenericMAS, out strValue))
                    {
                        //if valid pass the corerules to ItemGenericMAS DB Manager
                        _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                        // The new id from the database manager is written back into the caller's
                        // DTO, so the object passed in is changed and also gives the return value.
                        objItemGenericMAS.Id = _ItemGenericMASDBMgr.Create(objItemGenericMAS);
                    }
                    else
                    {
                        throw new Exception(strValue);
                        //if not valid throw exceptions
                    }

                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return objItemGenericMAS.Id;
        }

        /// <summary>
        /// Validates, then returns the database manager's Update result directly as a bool, with no
        /// duplicate check or cache reset.
        /// </summary>
        public bool Update(ItemGenericMASDTO objItemGenericMAS)
        {
            string ReturnCode = null;
            bool UpdateId = false;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Update", () => objItemGenericMAS))
                {
                    //this is to check weather corerules are valid or not 
                    string strValue = string.Empty;
                    if (ItemGenericMASRules.IsValid(objItemGenericMAS, out strValue))
                    {
                        _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                        UpdateId = _ItemGenericMASDBMgr.Update(objItemGenericMAS);

                    }
                    else
                    {
                        throw new Exception(strValue);
                        //if not valid throw exceptions
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return UpdateId;
        }

        /// <summary>
        /// Reads from the database through the manager, never from either cache.
        /// </summary>
        public ItemGenericMASDTO GetById(int id)
        {
            ItemGenericMASDTO ItemGenericMAS = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: GetById", () => id))
                {

                    ItemGenericMAS = _ItemGenericMASDBMgr.GetByID(id);

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemGenericMAS;
        }

        /// <summary>
        /// Returns the database manager's full list without the IsDeleted filter or the item counts
        /// that ListCustom applies.
        /// </summary>
        public List<ItemGenericMASDTO> List()
        {
            List<ItemGenericMASDTO> ItemGenericMASList = null;
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            string Status = null;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: List", () => ItemGenericMASList))
                {
                    Status = audit.EventType;
                    _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();
                    ItemGenericMASList = new List<ItemGenericMASDTO>();
                    // The empty list made on the line before is replaced by the manager's result,
                    // so the method returns exactly what List returns.
                    ItemGenericMASList = _ItemGenericMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return ItemGenericMASList;
        }

        public bool Delete(int id)
        {
            ItemGenericMASDBMgr _ItemGenericMASDBMgr = null;
            bool DeleteId = false;
            try
            {
                using (AuditScope audit = AuditScope.Create("ItemGenericMAS: Delete", () => id))
                {

                    _ItemGenericMASDBMgr = new ItemGenericMASDBMgr();

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }
            return DeleteId;

        }
    }
}

/*
 * Validates, stores and reads manufacture image records through ManufactureImagesMASDBMgr. One
 * listing also adds the configured upload path to every image row. Each public method wraps its
 * work in an Audit.NET scope and turns any exception into a plain Exception carrying the same
 * message, with the original as inner exception. Create and Update check
 * ManufactureImagesMASRules.IsValid first and throw the rule's error text when it fails. Images
 * for one manufacture id can be fetched either as DTOs or as projected anonymous objects.
 */
using CoreRules;
using PlatformDataAccess.DataAccessMgr;
using CoreDomain;
using PlatformBaseLibrary;
using System.Data.SqlClient;
using GarvenorOnePlatform;
using PlatformDataAccess;
using StackExchange.Redis;
using Audit.Core;
using System.Linq;

namespace PlatformBusiness.Business
{
    public class ManufactureImagesMASBL: IManufactureImagesMASBL
    {
     

        /// <summary>
        /// Static, so it is read once from the AppSettings:UploadPath configuration key when the
        /// type is first used, and every instance shares that value.
        /// </summary>
        public static string UploadPath = DataFactory.GetConfiguration()["AppSettings:UploadPath"];

        /// <summary>
        /// Fetches the images for one manufacture and maps each to an anonymous object holding the
        /// row's fields plus the shared UploadPath. The projection is a deferred LINQ Select, so it
        /// runs only when the caller enumerates the result, after the audit scope and this try
        /// block have ended. An error raised during that enumeration is therefore not wrapped by
        /// the catch here.
        /// </summary>
        public IEnumerable<object> ListManufactureImagesMASByManufactureMASIdCustom(int ManufactureId)
        {
            List<ManufactureImagesMASDTO> ManufactureImagesMASList = null;
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            String eventype;
            IEnumerable<object> object1 = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: List", () => ManufactureImagesMASList))
                {
                    eventype = audit.EventType;
                    objManufactureImagesMASDBMgr =
                        new ManufactureImagesMASDBMgr();
                    ManufactureImagesMASList = new List<ManufactureImagesMASDTO>();
                    ManufactureImagesMASList =
                                   objManufactureImagesMASDBMgr.ListManufactureImagesMASByManufactureMASID(ManufactureId);
                    // If the data access call returned null, Select throws ArgumentNullException
                    // at this point, inside the try, so that case is wrapped. Each enumeration of
                    // the result builds fresh objects from the same list.
                    object1 = ManufactureImagesMASList.Select(mil => new
                    {

                        mil.Id,
                        mil.ManufactureId,
                        mil.ImageFile,
                        UploadPath,
                        mil.CreatedBy,
                        mil.CreatedAt,
                        mil.ModifiedBy,
                        mil.ModifiedAt,
                        mil.IsActive,
                        mil.IsDeleted
                    });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return object1;
        }

        /// <summary>
        /// Validates the image record, inserts it, stores the new Id on the DTO and returns that
        /// Id.
        /// </summary>
        public int Create(ManufactureImagesMASDTO objManufactureImagesMAS)
        {
            string strCacheKey = "";
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: Create", () => objManufactureImagesMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureImagesMASRules.IsValid(objManufactureImagesMAS, out strErr))
                    {
                        objManufactureImagesMASDBMgr =
                                    new ManufactureImagesMASDBMgr();
                        objManufactureImagesMAS.Id =
                                   objManufactureImagesMASDBMgr.Create(objManufactureImagesMAS);
                    }
                    else
                    {
                        // Raised inside the try, so the caller receives it wrapped by the catch
                        // below with the same message.
                        throw new Exception(strErr);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureImagesMAS.Id;
        }

        /// <summary>
        /// Validates and updates one image record and returns the bool from
        /// ManufactureImagesMASDBMgr.Update. A validation failure throws instead of returning
        /// false.
        /// </summary>
        public bool Update(ManufactureImagesMASDTO objManufactureImagesMAS)
        {
            string strCacheKey = "";
            bool blResult = false;
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: Update", () => objManufactureImagesMAS))
                {
                    string strErr = string.Empty;
                    if (ManufactureImagesMASRules.IsValid(objManufactureImagesMAS, out strErr))
                    {

                        objManufactureImagesMASDBMgr =
                                    new ManufactureImagesMASDBMgr();
                        blResult =
                                   objManufactureImagesMASDBMgr.Update(objManufactureImagesMAS);
                    }
                    else
                    {
                        throw new Exception(strErr);
                    }

                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return blResult;
        }

        /// <summary>
        /// Returns the single DTO that ManufactureImagesMASDBMgr.GetByID yields for the id.
        /// </summary>
        public ManufactureImagesMASDTO GetById(int id)
        {
            ManufactureImagesMASDTO objManufactureImagesMAS = null;
            // The manager is created before the try, so an exception from its constructor reaches
            // the caller unwrapped.
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = new ManufactureImagesMASDBMgr();

            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: GetById", () => id))
                {
                    objManufactureImagesMAS =
                                   objManufactureImagesMASDBMgr.GetByID(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return objManufactureImagesMAS;
        }

        /// <summary>
        /// Returns the image records from the data access List. The audit lambda reads the local,
        /// which is null at scope start and holds the result when the scope closes.
        /// </summary>
        public List<ManufactureImagesMASDTO> List()
        {
            List<ManufactureImagesMASDTO> ManufactureImagesMASList = null;
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: List", () => ManufactureImagesMASList))
                {
                    eventype = audit.EventType;
                    objManufactureImagesMASDBMgr =
                        new ManufactureImagesMASDBMgr();
                    ManufactureImagesMASList = new List<ManufactureImagesMASDTO>();
                    ManufactureImagesMASList =
                                   objManufactureImagesMASDBMgr.List();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return ManufactureImagesMASList;
        }

        /// <summary>
        /// Runs the same query as ListManufactureImagesMASByManufactureMASIdCustom but returns the
        /// DTOs themselves, without projection and without UploadPath.
        /// </summary>
        public List<ManufactureImagesMASDTO> ListManufactureImagesMASByManufactureMASId(int ManufactureId)
        {
            List<ManufactureImagesMASDTO> ManufactureImagesMASList = null;
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            String eventype;
            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: List", () => ManufactureImagesMASList))
                {
                    eventype = audit.EventType;
                    objManufactureImagesMASDBMgr =
                        new ManufactureImagesMASDBMgr();
                    ManufactureImagesMASList = new List<ManufactureImagesMASDTO>();
                    ManufactureImagesMASList =
                                   objManufactureImagesMASDBMgr.ListManufactureImagesMASByManufactureMASID(ManufactureId);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }


            return ManufactureImagesMASList;
        }

        /// <summary>
        /// Deletes by id and returns the data access result; nothing is validated first.
        /// </summary>
        public bool Delete(int id)
        {
            ManufactureImagesMASDBMgr objManufactureImagesMASDBMgr = null;
            bool blResult = false;

            try
            {
                using (var audit = AuditScope.Create("ManufactureImagesMAS: Delete", () => id))
                {

                    objManufactureImagesMASDBMgr =
                        new ManufactureImagesMASDBMgr();
                    blResult =
                                    objManufactureImagesMASDBMgr.Delete(id);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message, ex);
            }

            return blResult;
        }


    }
}

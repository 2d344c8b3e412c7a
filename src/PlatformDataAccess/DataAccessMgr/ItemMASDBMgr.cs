/*
 * Runs the item master's stored procedures and maps their rows to ItemMASDTO or small lookup DTOs.
 * Each internal method names a procedure and builds its parameters with P, Paged or
 * ItemParameters; Scalar hands back a single value, Read turns rows into items through List, and
 * the two lookup readers pass their own row callback. Every path ends in Execute, which opens its
 * own connection per call, runs the procedure and turns failures during the call into a plain
 * Exception, so no connection or state outlives a call.
 */
#region NameSpaces

using CoreDomain;
using PlatformBaseLibrary;
using System.Data;
using System.Data.SqlClient;

#endregion NameSpaces

namespace PlatformDataAccess.DataAccessMgr
{
    /// <summary>
    /// Holds no fields: every call builds its own connection and parameters, so instances share
    /// nothing and the internal methods can be called in any order.
    /// </summary>
    public class ItemMASDBMgr
    {
        #region CRUD

        /// <summary>
        /// function is used to Create Record
        /// </summary>
        internal int Create(ItemMASDTO objItemMAS)
        {
            // ExecuteScalar yields the first column of the first row; Convert.ToInt32 turns a null
            // (no rows) into 0, and the result is written back so the caller's object carries it.
            // ItemParameters also sends the Id the object already has.
            objItemMAS.Id = Convert.ToInt32(Scalar("CREATEItemMAS", ItemParameters(objItemMAS)));
            return objItemMAS.Id;
        }

        /// <summary>
        /// function is used to Create an item sent by the HMS; gives back its Id and ItemTypeId
        /// </summary>
        internal ItemMASDTO CreateHMSItemMAS(ItemMASDTO objItemMAS)
        {
            // Uses Read rather than Scalar because the procedure returns rows; List sets only the
            // columns it sends, leaving the rest as a new object holds them. With no rows an empty
            // ItemMASDTO comes back, never null, unlike GetByID.
            List<ItemMASDTO> created = Read("CreateHMSItemMAS", ItemParameters(objItemMAS));
            return created.Count > 0 ? created[0] : new ItemMASDTO();
        }

        /// <summary>
        /// function is used to Update the record
        /// </summary>
        internal bool Update(ItemMASDTO objItemMAS)
        {
            // True only when the procedure's first value converts to a number above 0; no row
            // (null, so 0) or 0 gives false.
            return Convert.ToInt32(Scalar("UPDATEItemMAS", ItemParameters(objItemMAS))) > 0;
        }

        /// <summary>
        /// Function is used to get record by id
        /// </summary>
        internal ItemMASDTO GetByID(int Id)
        {
            // FirstOrDefault returns null when no row matches and only the first row when several
            // do.
            return Read("GETItemMASByID", P("Id", Id)).FirstOrDefault();
        }

        /// <summary>
        /// Function is used to get all the records
        /// </summary>
        internal List<ItemMASDTO> List()
        {
            return Read("ListItemMAS");
        }

        internal bool Delete(int Id)
        {
            // Same rule as Update: the first returned value must be above 0 for true.
            return Convert.ToInt32(Scalar("DELETEItemMASByID", P("Id", Id))) > 0;
        }

        internal bool Active(int Id, bool Status)
        {
            // Status goes to the procedure as a bool under the name Status; the result reads as in
            // Delete.
            return Convert.ToInt32(Scalar("ActiveItemMASByID", P("Id", Id), P("Status", Status))) > 0;
        }

        #endregion CRUD

        #region Lists by master

        /// <summary>
        /// All eight lists by master send the same five parameters through Paged and differ only in
        /// procedure name; the Id argument is passed under the name ID, and dates and paging go
        /// through unchanged.
        /// </summary>
        internal List<ItemMASDTO> ListItemMASByProductTypeMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByProductTypeMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByUnitMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByUnitMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByGroupMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByGroupMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASBySubGroupMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASBySubGroupMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByPackSizeMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByPackSizeMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByItemGenericMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByItemGenericMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByManufactureMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByManufactureMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        internal List<ItemMASDTO> ListItemMASByHSNMASID(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            return Read("ListItemMASByHSNMAS", Paged(Id, startDate, endDate, pageNum, pageSize));
        }

        #endregion Lists by master

        #region Items in stores

        internal List<ItemMASDTO> GetItemInStoreById(int ItemId, int StoreId)
        {
            // Rows go through List, so if the procedure returns stock columns such as StoreId or
            // Quantity they land on the item, and absent ones are left unset.
            return Read("GetItemInStoreById", P("ItemId", ItemId), P("StoreId", StoreId));
        }

        internal List<ItemMASDTO> GetItemByStoreId(int FromStoreId, int ToStoreId, string ItemName, int Type, int SupplierId)
        {
            // Arguments go to the procedure unchecked; ItemName is sent as given, so how it is
            // matched is up to the procedure.
            return Read("GetItemByStoreId", P("FromStoreId", FromStoreId), P("ToStoreId", ToStoreId), P("ItemName", ItemName), P("Type", Type), P("SupplierId", SupplierId));
        }

        internal List<ItemMASDTO> ListItemByStoreId(int StoreId)
        {
            return Read("ListItemByStoreId", P("StoreId", StoreId));
        }

        internal List<ItemMASDTO> ListCustomByStoreId(string StoreId)
        {
            // StoreId is a string here, unlike ListItemByStoreId's int, and is sent without
            // parsing.
            return Read("ListCustomItemMASByStoreId", P("StoreId", StoreId));
        }

        internal List<ItemMASDTO> GetByItemId(int ItemId, int StoreId, int BarCodeNo, int BrandId, int ModelNumberId, int SizeId)
        {
            return Read("GetItemMASByItemId", P("ItemId", ItemId), P("StoreId", StoreId), P("BarCodeNo", BarCodeNo), P("BrandId", BrandId), P("ModelNumberId", ModelNumberId), P("SizeId", SizeId));
        }

        internal List<ItemMASDTO> GetItemStockDetails(string ItemId, string BarCodeNo, int StoreId)
        {
            // ItemId and BarCodeNo arrive as strings and are passed through as text.
            return Read("GetItemStockDetails", P("ItemId", ItemId), P("BarCodeNo", BarCodeNo), P("StoreId", StoreId));
        }

        internal List<ItemMASDTO> GetBarCodeNoByItemId(int ItemId, int Quantity, int StoreId, int Brand, int ModelNumber, int Size)
        {
            return Read("GetBarCodeNoByItemId", P("ItemId", ItemId), P("Quantity", Quantity), P("StoreId", StoreId), P("Brand", Brand), P("ModelNumber", ModelNumber), P("Size", Size));
        }

        internal List<ItemMASDTO> CheckItemAvailability(int ItemId, string FromDate, string ToDate)
        {
            // The dates stay strings; this layer neither parses nor checks them.
            return Read("CheckItemAvailability", P("ItemId", ItemId), P("FromDate", FromDate), P("ToDate", ToDate));
        }

        internal List<ItemMASDTO> GetByItemIdHMS(int ItemId, int BrandId, int ModelNumberId, int SizeId, string HospitalId, string BranchId)
        {
            // HospitalId and BranchId go as strings while the variant ids go as ints.
            return Read("GetItemMASByItemIdHMS", P("ItemId", ItemId), P("BrandId", BrandId), P("ModelNumberId", ModelNumberId), P("SizeId", SizeId), P("HospitalId", HospitalId), P("BranchId", BranchId));
        }

        internal List<MedicineDTO> GetItemByMedicineName(string ItemName, string Hospitalid, int BranchId, int StoreId)
        {
            List<MedicineDTO> lstMedicine = new List<MedicineDTO>();
            // Reads its rows itself instead of through List, and checks no column for DBNull: a
            // null Code or Name becomes an empty string through Convert.ToString, while a null Id,
            // MRP or StockInHand throws inside Execute and comes back as its wrapped Exception.
            Execute("GetItemByMedicineName", reader =>
            {
                while (reader.Read())
                {
                    lstMedicine.Add(new MedicineDTO
                    {
                        Id = Convert.ToInt32(reader["Id"]),
                        Code = Convert.ToString(reader["Code"]),
                        Name = Convert.ToString(reader["Name"]),
                        MRP = Convert.ToDouble(reader["MRP"]),
                        StockInHand = Convert.ToInt32(reader["StockInHand"])
                    });
                }
            }, P("ItemName", ItemName), P("HospitalId", Hospitalid), P("BranchId", BranchId), P("StoreId", StoreId));
            // The list is filled inside the callback before Execute returns, so callers get an
            // empty list when nothing matches, not null.
            return lstMedicine;
        }

        internal List<MedicineProductTypeDTO> GetProductType(string ItemName, string Hospitalid)
        {
            List<MedicineProductTypeDTO> lstProductType = new List<MedicineProductTypeDTO>();
            // Only ProductTypeName is checked for DBNull and becomes null; Id, Name and
            // ProductTypeId follow the same conversion rules as in GetItemByMedicineName.
            Execute("GetItemProductType", reader =>
            {
                while (reader.Read())
                {
                    lstProductType.Add(new MedicineProductTypeDTO
                    {
                        Id = Convert.ToInt32(reader["Id"]),
                        Name = Convert.ToString(reader["Name"]),
                        ProductTypeId = Convert.ToInt32(reader["ProductTypeId"]),
                        ProductTypeName = reader["ProductTypeName"] == DBNull.Value ? null : Convert.ToString(reader["ProductTypeName"])
                    });
                }
            }, P("ItemName", ItemName), P("HospitalId", Hospitalid));
            return lstProductType;
        }

        #endregion Items in stores

        #region Helpers

        private static IDbDataParameter P(string name, object value)
        {
            // Every parameter in this class is made here, so the naming and value handling of
            // DataFactory.CreateParameter apply to all of them.
            return DataFactory.CreateParameter(name, value);
        }

        private static IDbDataParameter[] Paged(int Id, DateTime startDate, DateTime endDate, int pageNum, int pageSize)
        {
            // The order is ID, StartDate, EndDate, PageNum, PageSize, and it is also the order the
            // parameters are added to the command.
            return new[] { P("ID", Id), P("StartDate", startDate), P("EndDate", endDate), P("PageNum", pageNum), P("PageSize", pageSize) };
        }

        private static IDbDataParameter[] ItemParameters(ItemMASDTO objItemMAS)
        {
            // Create, CreateHMSItemMAS and Update all send this same set, so a new item field must
            // be added here and in List to round-trip. IsDeleted and the stock columns are read by
            // List but never sent. A fresh array is built per call, so no parameter object is
            // shared between commands.
            return new[]
            {
                P("Id", objItemMAS.Id), P("Code", objItemMAS.Code), P("Name", objItemMAS.Name), P("StandardRate", objItemMAS.StandardRate),
                P("ItemTypeId", objItemMAS.ItemTypeId), P("UnitId", objItemMAS.UnitId), P("ItemGroupId", objItemMAS.ItemGroupId), P("SubGroupId", objItemMAS.SubGroupId),
                P("BatchRequired", objItemMAS.BatchRequired), P("ExpiryDtRequired", objItemMAS.ExpiryDtRequired), P("SalesPrice", objItemMAS.SalesPrice),
                P("PackSizeId", objItemMAS.PackSizeId), P("GenericId", objItemMAS.GenericId), P("ManufatureId", objItemMAS.ManufatureId), P("VatOn", objItemMAS.VatOn),
                P("HospitalId", objItemMAS.HospitalId), P("BranchId", objItemMAS.BranchId), P("IsConsignee", objItemMAS.IsConsignee), P("IsNonChargable", objItemMAS.IsNonChargable),
                P("MarkupPercentage", objItemMAS.MarkupPercentage), P("NoMrp", objItemMAS.NoMrp), P("AutoConsumed", objItemMAS.AutoConsumed), P("Asset", objItemMAS.Asset),
                P("HighValueFlag", objItemMAS.HighValueFlag), P("ScheduledItem", objItemMAS.ScheduledItem), P("NarcoticItem", objItemMAS.NarcoticItem),
                P("CriticalMedicine", objItemMAS.CriticalMedicine), P("DrugFormulary", objItemMAS.DrugFormulary), P("OrderUnitId", objItemMAS.OrderUnitId),
                P("IsxrayFilm", objItemMAS.IsxrayFilm), P("DispenseInNumber", objItemMAS.DispenseInNumber), P("IsNoBarcode", objItemMAS.IsNoBarcode),
                P("ScheduledInvItemId", objItemMAS.ScheduledInvItemId), P("HSNId", objItemMAS.HSNId), P("IsGSTExempt", objItemMAS.IsGSTExempt), P("IsCAPEX", objItemMAS.IsCAPEX),
                P("PurchasePrice", objItemMAS.PurchasePrice), P("MRP", objItemMAS.MRP), P("Alike", objItemMAS.Alike), P("ProductId", objItemMAS.ProductId),
                P("AvgLandingCost", objItemMAS.AvgLandingCost), P("IsActive", objItemMAS.IsActive)
            };
        }

        private static object Scalar(string procName, params IDbDataParameter[] parameters)
        {
            // Captured by the run callback below so the value survives the command's disposal; it
            // stays null when there is no result row.
            object value = null;
            // Passing a run callback makes Execute skip the reader and hand it the command
            // instead.
            Execute(procName, null, parameters, command => value = command.ExecuteScalar());
            return value;
        }

        private static List<ItemMASDTO> Read(string procName, params IDbDataParameter[] parameters)
        {
            List<ItemMASDTO> lstItemMAS = null;
            // The callback stores the mapped list, so Read never returns null once Execute
            // completes; a failure surfaces as an exception instead.
            Execute(procName, reader => lstItemMAS = List(reader), parameters);
            return lstItemMAS;
        }

        private static void Execute(string procName, Action<IDataReader> read, params IDbDataParameter[] parameters)
        {
            // Passes no run callback, so Execute always takes the reader branch.
            Execute(procName, read, parameters, null);
        }

        private static void Execute(string procName, Action<IDataReader> read, IDbDataParameter[] parameters, Action<IDbCommand> run)
        {
            // Declared before the try so finally can still see the connection after an error.
            IDbConnection objDBConnection = null;
            IDbCommand objDBCommand = null;
            try
            {
                using (objDBConnection = DataFactory.CreateConnection())
                {
                    objDBConnection.Open();
                    using (objDBCommand = DataFactory.CreateCommand(procName, objDBConnection))
                    {
                        // The name is taken as a stored procedure name, not SQL text, and
                        // parameters are added in array order.
                        objDBCommand.CommandType = CommandType.StoredProcedure;
                        foreach (IDbDataParameter parameter in parameters)
                            objDBCommand.Parameters.Add(parameter);
                        // run wins when both are given; otherwise the reader is opened and
                        // disposed within this call, so read must consume every row before it
                        // returns and cannot keep the reader.
                        if (run != null)
                            run(objDBCommand);
                        else
                            using (IDataReader reader = objDBCommand.ExecuteReader())
                                read(reader);
                    }
                }
            }
            catch (SqlException)
            {
                // Callers get only the shared ERPExceptionlog.DbException message; the
                // SqlException itself is not attached, so database error details stop here.
                throw new Exception(ERPExceptionlog.DbException);
            }
            catch (Exception expErr)
            {
                // Any other failure, including a conversion error inside a read callback, is
                // rewrapped with the same message and the original kept as inner exception.
                throw new Exception(expErr.Message, expErr);
            }
            finally
            {
                if (objDBConnection != null && objDBConnection.State != ConnectionState.Closed) objDBConnection.Close();
            }
        }

        /// <summary>
        /// Reads the item rows; a procedure gives the item's columns it has (stock lists add StoreId, Quantity, Brand, ModelNumber, Size, BarCodeNo)
        /// </summary>
        private static List<ItemMASDTO> List(IDataReader reader)
        {
            List<ItemMASDTO> lstItemMAS = new List<ItemMASDTO>();
            // Column names are gathered once from the schema before the first row,
            // case-insensitively, so a procedure returning ID still matches Id.
            HashSet<string> columns = new HashSet<string>(Enumerable.Range(0, reader.FieldCount).Select(reader.GetName), StringComparer.OrdinalIgnoreCase);
            // A property is set only when its column exists and the current row's value is not
            // DBNull; otherwise it keeps what a new ItemMASDTO holds, and columns this method does
            // not name are ignored.
            Func<string, bool> has = name => columns.Contains(name) && reader[name] != DBNull.Value;
            while (reader.Read())
            {
                ItemMASDTO objItemMAS = new ItemMASDTO();
                if (has("Id")) objItemMAS.Id = Convert.ToInt32(reader["Id"]);
                if (has("Code")) objItemMAS.Code = Convert.ToString(reader["Code"]);
                if (has("Name")) objItemMAS.Name = Convert.ToString(reader["Name"]);
                // StandardRate, SalesPrice, PurchasePrice and MRP are read as double; only
                // AvgLandingCost is read as decimal.
                if (has("StandardRate")) objItemMAS.StandardRate = Convert.ToDouble(reader["StandardRate"]);
                if (has("ItemTypeId")) objItemMAS.ItemTypeId = Convert.ToInt32(reader["ItemTypeId"]);
                if (has("UnitId")) objItemMAS.UnitId = Convert.ToInt32(reader["UnitId"]);
                if (has("ItemGroupId")) objItemMAS.ItemGroupId = Convert.ToInt32(reader["ItemGroupId"]);
                if (has("SubGroupId")) objItemMAS.SubGroupId = Convert.ToInt32(reader["SubGroupId"]);
                // Convert.ToBoolean takes a bit or any number (nonzero is true) or the text True
                // or False; text such as 1 throws and reaches the caller wrapped by Execute.
                if (has("BatchRequired")) objItemMAS.BatchRequired = Convert.ToBoolean(reader["BatchRequired"]);
                if (has("ExpiryDtRequired")) objItemMAS.ExpiryDtRequired = Convert.ToBoolean(reader["ExpiryDtRequired"]);
                if (has("SalesPrice")) objItemMAS.SalesPrice = Convert.ToDouble(reader["SalesPrice"]);
                if (has("PackSizeId")) objItemMAS.PackSizeId = Convert.ToInt32(reader["PackSizeId"]);
                if (has("GenericId")) objItemMAS.GenericId = Convert.ToInt32(reader["GenericId"]);
                if (has("ManufatureId")) objItemMAS.ManufatureId = Convert.ToInt32(reader["ManufatureId"]);
                if (has("VatOn")) objItemMAS.VatOn = Convert.ToString(reader["VatOn"]);
                if (has("HospitalId")) objItemMAS.HospitalId = Convert.ToInt32(reader["HospitalId"]);
                if (has("BranchId")) objItemMAS.BranchId = Convert.ToInt32(reader["BranchId"]);
                if (has("IsConsignee")) objItemMAS.IsConsignee = Convert.ToBoolean(reader["IsConsignee"]);
                // IsNonChargable and MarkupPercentage are read as ints; a fractional value is
                // rounded half to even, so 12.5 becomes 12 and 13.5 becomes 14.
                if (has("IsNonChargable")) objItemMAS.IsNonChargable = Convert.ToInt32(reader["IsNonChargable"]);
                if (has("MarkupPercentage")) objItemMAS.MarkupPercentage = Convert.ToInt32(reader["MarkupPercentage"]);
                if (has("NoMrp")) objItemMAS.NoMrp = Convert.ToBoolean(reader["NoMrp"]);
                if (has("AutoConsumed")) objItemMAS.AutoConsumed = Convert.ToBoolean(reader["AutoConsumed"]);
                if (has("Asset")) objItemMAS.Asset = Convert.ToBoolean(reader["Asset"]);
                if (has("HighValueFlag")) objItemMAS.HighValueFlag = Convert.ToBoolean(reader["HighValueFlag"]);
                if (has("ScheduledItem")) objItemMAS.ScheduledItem = Convert.ToBoolean(reader["ScheduledItem"]);
                if (has("NarcoticItem")) objItemMAS.NarcoticItem = Convert.ToBoolean(reader["NarcoticItem"]);
                if (has("CriticalMedicine")) objItemMAS.CriticalMedicine = Convert.ToBoolean(reader["CriticalMedicine"]);
                if (has("DrugFormulary")) objItemMAS.DrugFormulary = Convert.ToBoolean(reader["DrugFormulary"]);
                if (has("OrderUnitId")) objItemMAS.OrderUnitId = Convert.ToInt32(reader["OrderUnitId"]);
                if (has("IsxrayFilm")) objItemMAS.IsxrayFilm = Convert.ToBoolean(reader["IsxrayFilm"]);
                if (has("DispenseInNumber")) objItemMAS.DispenseInNumber = Convert.ToBoolean(reader["DispenseInNumber"]);
                if (has("IsNoBarcode")) objItemMAS.IsNoBarcode = Convert.ToBoolean(reader["IsNoBarcode"]);
                if (has("ScheduledInvItemId")) objItemMAS.ScheduledInvItemId = Convert.ToInt32(reader["ScheduledInvItemId"]);
                if (has("HSNId")) objItemMAS.HSNId = Convert.ToInt32(reader["HSNId"]);
                if (has("IsGSTExempt")) objItemMAS.IsGSTExempt = Convert.ToBoolean(reader["IsGSTExempt"]);
                if (has("IsCAPEX")) objItemMAS.IsCAPEX = Convert.ToBoolean(reader["IsCAPEX"]);
                if (has("PurchasePrice")) objItemMAS.PurchasePrice = Convert.ToDouble(reader["PurchasePrice"]);
                if (has("MRP")) objItemMAS.MRP = Convert.ToDouble(reader["MRP"]);
                if (has("Alike")) objItemMAS.Alike = Convert.ToBoolean(reader["Alike"]);
                if (has("ProductId")) objItemMAS.ProductId = Convert.ToString(reader["ProductId"]);
                if (has("AvgLandingCost")) objItemMAS.AvgLandingCost = Convert.ToDecimal(reader["AvgLandingCost"]);
                if (has("IsActive")) objItemMAS.IsActive = Convert.ToBoolean(reader["IsActive"]);
                if (has("IsDeleted")) objItemMAS.IsDeleted = Convert.ToBoolean(reader["IsDeleted"]);
                if (has("StoreId")) objItemMAS.StoreId = Convert.ToInt32(reader["StoreId"]);
                if (has("Quantity")) objItemMAS.Quantity = Convert.ToInt32(reader["Quantity"]);
                if (has("Brand")) objItemMAS.Brand = Convert.ToInt32(reader["Brand"]);
                if (has("ModelNumber")) objItemMAS.ModelNumber = Convert.ToInt32(reader["ModelNumber"]);
                if (has("Size")) objItemMAS.Size = Convert.ToInt32(reader["Size"]);
                if (has("BarCodeNo")) objItemMAS.BarCodeNo = Convert.ToInt32(reader["BarCodeNo"]);
                lstItemMAS.Add(objItemMAS);
            }
            // An empty list when the reader has no rows, never null.
            return lstItemMAS;
        }

        #endregion Helpers
    }
}

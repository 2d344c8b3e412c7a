/*
 * Keeps process-wide copies of lookup lists loaded from business-layer and data-access List()
 * calls, and pushes each loaded list into a shared CacheService under a fixed string key. The
 * static cache field is set by the constructor, so an AppCache must be built before any getter
 * reaches the cache. Most list getters load once, store the result in a static field and return
 * that field on later reads without asking the cache again. SessionList instead reads from and
 * writes to the cache on every access, and PackageItemList reloads from the data layer on every
 * read.
 */
using CoreDomain;
using GarvenorOnePlatform;
using PlatformBusiness.Business;
using PlatformDataAccess.DataAccessMgr;
using System;
using System.Collections.Generic;
using System.Web;

namespace PlatformBusiness
{
    public class AppCache
    {
        /// <summary>
        /// Shared by every static member and null until the constructor runs; each new AppCache
        /// replaces it for all callers, so later cache writes go to the newest service while lists
        /// already held in static fields keep their data.
        /// </summary>
        public static CacheService cache = null;

        /// <summary>
        /// Only sets the static cache and keeps no instance state, so the URL from the most recent
        /// construction decides which CacheService all later reads and writes use.
        /// </summary>
        public AppCache(String redisCacheURL)
        {
            cache = new CacheService(redisCacheURL);
        }
        /// <summary>
        /// Fixed key that Logut passes to the cache's Clear call; no list in this class is stored
        /// under it.
        /// </summary>
        public const String _key = "key";

        /// <summary>
        /// Reading this property is the action: every get calls cache.Clear with the value of _key
        /// and returns whatever Clear returns, so evaluating it in a debugger or logging it also
        /// triggers the clear. It throws if the constructor has not yet set cache.
        /// </summary>
        public static string Logut { get { return cache.Clear(_key); } }

        /// <summary>
        /// Cache key for ProductList; ItemMASList loads the same business-layer data under ItemMAS,
        /// so the two keys hold separate copies.
        /// </summary>
        public const String Products = "Products";

        public const String Suppliers = "Suppliers";

        /// <summary>
        /// Null means not loaded yet; ProductList fills it on the first read and keeps it for the
        /// life of the process unless the setter replaces it.
        /// </summary>
        private static List<CoreDomain.ItemMASDTO> _products = null;

        /// <summary>
        /// Lazy loader whose shape most list properties below share. On a null field it runs the
        /// business-layer List(), writes the result to the cache under Products, and returns the
        /// field. Later reads return the same list object, so a caller that modifies it changes
        /// what other callers see.
        /// </summary>
        public static List<CoreDomain.ItemMASDTO> ProductList
        {
            get
            {
                if(_products == null)
                {
                    // The field is assigned before the cache write. If cache is still null,
                    // SetData throws, but the next read finds the field set and returns the list
                    // without retrying the cache write.
                    _products = new ItemMASBL().List(); 
                    cache.SetData<List<CoreDomain.ItemMASDTO>>(Products, _products, new DateTimeOffset().AddDays(1));
                }
                return _products;
            }
            // Replaces only the in-process field and leaves the cache entry under Products as it
            // was. Assigning null makes the next read reload from the business layer and write to
            // the cache again.
            set { _products = value; }

        }
        public const String Room = "Room";

        /// <summary>
        /// Same lazy pattern as _products, keyed by Room; stays null until RoomList is first read.
        /// </summary>
        private static List<RoomMASDTO> _room = null;

        public static List<RoomMASDTO> RoomList
        {
            get
            {
                if (_room == null)
                {
                    _room = new RoomMASBL().List();
                    // Stores the same list just placed in _room. Later reads return the field even
                    // if the Room cache entry has since been changed or removed, because this
                    // getter never reads the cache.
                    cache.SetData<List<RoomMASDTO>>(Room, _room, new DateTimeOffset().AddDays(1));
                }
                return _room;
            }
            // Setting a list here does not update the Room entry in the cache, so the field and
            // the cache entry can differ until the field is set to null and reloaded.
            set { _room = value; }
        }

        /// <summary>
        /// Key for the only list in this class whose getter reads the cache rather than a static
        /// field.
        /// </summary>
        public const String Session = "Session";

        /// <summary>
        /// Holds only the value from the latest get or set; SessionList does not consult it before
        /// calling the cache.
        /// </summary>
        private static List<SessionDTO> _session = null;

        /// <summary>
        /// Unlike the lazy lists, session data lives in the cache: the getter fetches it on every
        /// read and the setter writes through, so the result reflects whatever the cache holds at
        /// the time of the call.
        /// </summary>
        public static List<SessionDTO> SessionList
        {
            get
            {
                // There is no null check here: the field is overwritten with whatever GetData
                // returns for Session, including when nothing has been stored yet.
                _session = cache.GetData<List<SessionDTO>>(Session); 
                return _session;
            }
            set { 
                _session = value;
                // Writes the assigned list to the cache under Session, making SessionList the one
                // setter that stores its value in the cache.
                cache.SetData<List<SessionDTO>>(Session, _session, new DateTimeOffset().AddDays(1));
            }
        }
        public const String Row = "Row";

        private static List<RowMASDTO> _row = null;

        /// <summary>
        /// Loaded once from RowMASBL and cached under Row; assigning null is what forces the next
        /// read to query again.
        /// </summary>
        public static List<RowMASDTO> RowList
        {
            get
            {
                if (_row == null)
                {
                    _row = new RowMASBL().List();
                    cache.SetData<List<RowMASDTO>>(Row, _row, new DateTimeOffset().AddDays(1));
                }
                return _row;
            }
            set { _row = value; }
        }
        public const String Rack = "Rack";

        private static List<RackMASDTO> _rack = null;

        public static List<RackMASDTO> RackList
        {
            get
            {
                if (_rack == null)
                {
                    _rack = new RackMASBL().List();
                    cache.SetData<List<RackMASDTO>>(Rack, _rack, new DateTimeOffset().AddDays(1));
                }
                return _rack;
            }
            set { _rack = value; }
        }
        public const String PackageItemMappingMAP = "PackageItemMappingMAP";

        private static List<PackageItemMappingMAPDTO> _packageItemMappingMAP = null;

        /// <summary>
        /// Reads straight from a data-access manager instead of a business-layer class, otherwise
        /// following the same load-once pattern under PackageItemMappingMAP.
        /// </summary>
        public static List<PackageItemMappingMAPDTO> PackageItemMappingMAPList
        {
            get
            {
                if (_packageItemMappingMAP == null)
                {
                    var dbmgr = new PackageItemMappingMAPDBMgr();
                    _packageItemMappingMAP = dbmgr.List();
                    cache.SetData<List<PackageItemMappingMAPDTO>>(PackageItemMappingMAP, _packageItemMappingMAP, new DateTimeOffset().AddDays(1));
                }
                return _packageItemMappingMAP;
            }
            set { _packageItemMappingMAP = value; }
        }

        public const String Package = "Package";

        /// <summary>
        /// Overwritten on every read of PackageItemList, so a value given to the setter lasts only
        /// until the next get.
        /// </summary>
        private static List<PackageItemMASDTO> _packageMAS = null;

        /// <summary>
        /// Has no null check. Every read creates a PackageItemMASDBMgr, reloads the full list,
        /// rewrites the Package cache entry and returns what that List() call produced, so callers
        /// that read it inside a loop repeat the load each time.
        /// </summary>
        public static List<PackageItemMASDTO> PackageItemList
        {
            get
            {
                var dbMgr = new PackageItemMASDBMgr();
                _packageMAS = dbMgr.List();
                cache.SetData<List<PackageItemMASDTO>>(Package, _packageMAS, new DateTimeOffset().AddDays(1));
                
                return _packageMAS;
            }
            set { _packageMAS = value; }
        }
        public const String Box = "Box";

        private static List<BoxMASDTO> _box = null;

        /// <summary>
        /// Like PackageItemMappingMAPList, this loads through a data-access manager, BoxMASDBMgr,
        /// and only on the first read.
        /// </summary>
        public static List<BoxMASDTO> BoxList
        {
            get
            {
                if (_box == null)
                {
                    var dbmgr = new BoxMASDBMgr();
                    _box = dbmgr.List();
                    cache.SetData<List<BoxMASDTO>>(Box, _box, new DateTimeOffset().AddDays(1));
                }
                return _box;
            }
            set { _box = value; }
        }
        public const String Store = "Store";

        private static List<StoreMASDTO> _store = null;

        /// <summary>
        /// The store list and the mapping lists below (StoreMapping, ItemStoreMapping,
        /// StoreCategoryMapping) load independently. Setting one to null reloads only that one and
        /// leaves the others holding their earlier data.
        /// </summary>
        public static List<StoreMASDTO> StoreList
        {
            get
            {
                if (_store == null)
                {
                    _store = new StoreMASBL().List();
                    cache.SetData<List<StoreMASDTO>>(Store, _store, new DateTimeOffset().AddDays(1));
                }
                return _store;
            }
            set { _store = value; }
        }
        public const String StoreMapping = "StoreMapping";

        private static List<StoreMappingMAPDTO> _storeMapping = null;

        public static List<StoreMappingMAPDTO> StoreMappingList
        {
            get
            {
                if (_storeMapping == null)
                {
                    _storeMapping = new StoreMappingMAPBL().List();
                    cache.SetData<List<StoreMappingMAPDTO>>(StoreMapping, _storeMapping, new DateTimeOffset().AddDays(1));
                }
                return _storeMapping;
            }
            set { _storeMapping = value; }
        }
        public const String ItemStoreMapping = "ItemStoreMapping";

        private static List<ItemStoreMappingMAPDTO> _itemstoreMapping = null;

        public static List<ItemStoreMappingMAPDTO> ItemStoreMappingList
        {
            get
            {
                if (_itemstoreMapping == null)
                {
                    _itemstoreMapping = new ItemStoreMappingMAPBL().List();
                    cache.SetData<List<ItemStoreMappingMAPDTO>>(ItemStoreMapping, _itemstoreMapping, new DateTimeOffset().AddDays(1));
                }
                return _itemstoreMapping;
            }
            set { _itemstoreMapping = value; }
        }
        public const String ItemGenericMAS = "ItemGenericMAS";

        private static List<ItemGenericMASDTO> _itemGeneric = null;

        public static List<ItemGenericMASDTO> ItemGenericList
        {
            get
            {
                if (_itemGeneric == null)
                {
                    _itemGeneric = new ItemGenericMASBL().List();
                    cache.SetData<List<ItemGenericMASDTO>>(ItemGenericMAS, _itemGeneric, new DateTimeOffset().AddDays(1));
                }
                return _itemGeneric;
            }
            set { _itemGeneric = value; }
        }
        public const String Manufactures = "Manufactures";

        private static List<ManufactureMASDTO> _manufactures = null;

        public static List<ManufactureMASDTO> ManufactureList
        {
            get
            {
                if (_manufactures == null)
                {
                    _manufactures = new ManufactureMASBL().List();
                    cache.SetData<List<ManufactureMASDTO>>(Manufactures, _manufactures, new DateTimeOffset().AddDays(1));
                }
                return _manufactures;
            }
            set { _manufactures = value; }
        }
        public const String UnitMaster = "UnitMaster";

        private static List<UnitMASDTO> _unitmaster = null;

        /// <summary>
        /// Loaded separately from UnitConversionList, so resetting this list does not make the
        /// conversion list reload.
        /// </summary>
        public static List<UnitMASDTO> UnitMasterList
        {
            get
            {
                if (_unitmaster == null)
                {
                    _unitmaster = new UnitMASBL().List();
                    cache.SetData<List<UnitMASDTO>>(UnitMaster, _unitmaster, new DateTimeOffset().AddDays(1));
                }
                return _unitmaster;
            }
            set { _unitmaster = value; }
        }
        public const String UnitConversion = "UnitConversion";

        private static List<UnitConversionDTO> _UnitConversion = null;

        public static List<UnitConversionDTO> UnitConversionList
        {
            get
            {
                if (_UnitConversion == null)
                {
                    _UnitConversion = new UnitConversionBL().List();
                    cache.SetData<List<UnitConversionDTO>>(UnitConversion, _UnitConversion, new DateTimeOffset().AddDays(1));
                }
                return _UnitConversion;
            }
            set { _UnitConversion = value; }
        }
        public const String ItemConfiguration = "ItemConfiguration";

        private static List<ItemConfigurationDTO> _ItemConfiguration = null;

        public static List<ItemConfigurationDTO> ItemConfigurationList
        {
            get
            {
                if (_ItemConfiguration == null)
                {
                    _ItemConfiguration = new ItemConfigurationBL().List();
                    cache.SetData<List<ItemConfigurationDTO>>(ItemConfiguration, _ItemConfiguration, new DateTimeOffset().AddDays(1));
                }
                return _ItemConfiguration;
            }
            set { _ItemConfiguration = value; }
        }
        public const String DeliveryModeMAS = "DeliveryModeMAS";

        private static List<DeliveryModeMASDTO> _deliverymodemas = null;

        public static List<DeliveryModeMASDTO> DeliveryModeMASList
        {
            get
            {
                if (_deliverymodemas == null)
                {
                    _deliverymodemas = new DeliveryModeMASBL().List();
                    cache.SetData<List<DeliveryModeMASDTO>>(DeliveryModeMAS, _deliverymodemas, new DateTimeOffset().AddDays(1));
                }
                return _deliverymodemas;
            }
            set { _deliverymodemas = value; }
        }
        public const String OtherTermsMAS = "OtherTermsMAS";

        private static List<OtherTermsMASDTO> _othertermsmas = null;

        public static List<OtherTermsMASDTO> OtherTermsMASList
        {
            get
            {
                if (_othertermsmas == null)
                {
                    _othertermsmas = new OtherTermsMASBL().List();
                    cache.SetData<List<OtherTermsMASDTO>>(OtherTermsMAS, _othertermsmas, new DateTimeOffset().AddDays(1));
                }
                return _othertermsmas;
            }
            set { _othertermsmas = value; }
        }
        public const String PackSizeMAS = "PackSizeMAS";

        private static List<PackSizeMASDTO> _packsize = null;

        public static List<PackSizeMASDTO> PackSizeList
        {
            get
            {
                if (_packsize == null)
                {
                    _packsize = new PackSizeMASBL().List();
                    cache.SetData<List<PackSizeMASDTO>>(PackSizeMAS, _packsize, new DateTimeOffset().AddDays(1));
                }
                return _packsize;
            }
            set { _packsize = value; }
        }
        public const String StockReasonMAS = "StockReasonMAS";

        private static List<StockReasonMASDTO> _stockreason = null;

        public static List<StockReasonMASDTO> StockReasonList
        {
            get
            {
                if (_stockreason == null)
                {
                    _stockreason = new StockReasonMASBL().List();
                    cache.SetData<List<StockReasonMASDTO>>(StockReasonMAS, _stockreason, new DateTimeOffset().AddDays(1));
                }
                return _stockreason;
            }
            set { _stockreason = value; }
        }
        public const String SubTaxMasterMAS = "SubTaxMasterMAS";

        private static List<SubTaxMasterMASDTO> _subtaxmaster = null;
        /// <summary>
        /// Loaded independently of TaxMASList and HSNTaxLinkMASList, so resetting one leaves the
        /// others holding what they loaded before.
        /// </summary>
        public static List<SubTaxMasterMASDTO> SubTaxMasterList
        {
            get
            {
                if (_subtaxmaster == null)
                {
                    _subtaxmaster = new SubTaxMasterMASBL().List();
                    cache.SetData<List<SubTaxMasterMASDTO>>(SubTaxMasterMAS, _subtaxmaster, new DateTimeOffset().AddDays(1));
                }
                return _subtaxmaster;
            }
            set { _subtaxmaster = value; }
        }

        public const String ItemMAS = "ItemMAS";

        private static List<ItemMASDTO> itemmas = null;
        /// <summary>
        /// Loads from ItemMASBL just as ProductList does, but into its own field and under key
        /// ItemMAS. The first read of each runs the query separately, and setting one leaves the
        /// other unchanged.
        /// </summary>
        public static List<ItemMASDTO> ItemMASList
        {
            get
            {
                if (itemmas == null)
                {
                    itemmas = new ItemMASBL().List();
                    cache.SetData<List<ItemMASDTO>>(ItemMAS, itemmas, new DateTimeOffset().AddDays(1));
                }
                return itemmas;
            }
            set { itemmas = value; }
        }

        public const String SupplierMAS = "SupplierMAS";

        private static List<SupplierMASDTO> suppliermas = null;

        /// <summary>
        /// Cached under the key SupplierMAS, not under the Suppliers constant declared near the top
        /// of the class.
        /// </summary>
        public static List<SupplierMASDTO> SupplierMASList
        {
            get
            {
                if (suppliermas == null)
                {
                    suppliermas = new SupplierMASBL().List();
                    cache.SetData<List<SupplierMASDTO>>(SupplierMAS, suppliermas, new DateTimeOffset().AddDays(1));
                }
                return suppliermas;
            }
            set { suppliermas = value; }
        }
        public const String GroupMAS = "GroupMAS";

        private static List<GroupMASDTO> groupmas = null;

        public static List<GroupMASDTO> GroupMASList
        {
            get
            {
                if (groupmas == null)
                {
                    groupmas = new GroupMASBL().List();
                    cache.SetData<List<GroupMASDTO>>(GroupMAS, groupmas, new DateTimeOffset().AddDays(1));
                }
                return groupmas;
            }
            set { groupmas = value; }
        }
        public const String HSNMAS = "HSNMAS";

        private static List<HSNMASDTO> hsnmas = null;

        public static List<HSNMASDTO> HSNMASList
        {
            get
            {
                if (hsnmas == null)
                {
                    hsnmas = new HSNMASBL().List();
                    cache.SetData<List<HSNMASDTO>>(HSNMAS, hsnmas, new DateTimeOffset().AddDays(1));
                }
                return hsnmas;
            }
            set { hsnmas = value; }
        }
        public const String HSNTaxLinkMAS = "HSNTaxLinkMAS";

        private static List<HSNTaxLinkMASDTO> hsntaxlinkmas = null;

        public static List<HSNTaxLinkMASDTO> HSNTaxLinkMASList
        {
            get
            {
                if (hsntaxlinkmas == null)
                {
                    hsntaxlinkmas = new HSNTaxLinkMASBL().List();
                    cache.SetData<List<HSNTaxLinkMASDTO>>(HSNTaxLinkMAS, hsntaxlinkmas, new DateTimeOffset().AddDays(1));
                }
                return hsntaxlinkmas;
            }
            set { hsntaxlinkmas = value; }
        }
        public const String PaymentTermsMAS = "PaymentTermsMAS";

        private static List<PaymentTermsMASDTO> paymenttermsmas = null;

        public static List<PaymentTermsMASDTO> PaymentTermsMASList
        {
            get
            {
                if (paymenttermsmas == null)
                {
                    paymenttermsmas = new PaymentTermsMASBL().List();
                    cache.SetData<List<PaymentTermsMASDTO>>(PaymentTermsMAS, paymenttermsmas, new DateTimeOffset().AddDays(1));
                }
                return paymenttermsmas;
            }
            set { paymenttermsmas = value; }
        }
        public const String DeliveryTermsMAS = "DeliveryTermsMAS";

        private static List<DeliveryTermsMASDTO> deliverytermsmas = null;

        public static List<DeliveryTermsMASDTO> DeliveryTermsMASList
        {
            get
            {
                if (deliverytermsmas == null)
                {
                    deliverytermsmas = new DeliveryTermsMASBL().List();
                    cache.SetData<List<DeliveryTermsMASDTO>>(DeliveryTermsMAS, deliverytermsmas, new DateTimeOffset().AddDays(1));
                }
                return deliverytermsmas;
            }
            set { deliverytermsmas = value; }
        }
        public const String ProductTypeMAS = "ProductTypeMAS";

        private static List<ProductTypeMASDTO> producttypemas = null;

        public static List<ProductTypeMASDTO> ProductTypeMASList
        {
            get
            {
                if (producttypemas == null)
                {
                    producttypemas = new ProductTypeMASBL().List();
                    cache.SetData<List<ProductTypeMASDTO>>(ProductTypeMAS, producttypemas, new DateTimeOffset().AddDays(1));
                }
                return producttypemas;
            }
            set { producttypemas = value; }
        }
        public const String SubGroupMAS = "SubGroupMAS";

        private static List<SubGroupMASDTO> subgroupmas = null;

        public static List<SubGroupMASDTO> SubGroupMASList
        {
            get
            {
                if (subgroupmas == null)
                {
                    subgroupmas = new SubGroupMASBL().List();
                    cache.SetData<List<SubGroupMASDTO>>(SubGroupMAS, subgroupmas, new DateTimeOffset().AddDays(1));
                }
                return subgroupmas;
            }
            set { subgroupmas = value; }
        }
        public const String TaxMAS = "TaxMAS";

        private static List<TaxMASDTO> taxmas = null;

        public static List<TaxMASDTO> TaxMASList
        {
            get
            {
                if (taxmas == null)
                {
                    taxmas = new TaxMASBL().List();
                    cache.SetData<List<TaxMASDTO>>(TaxMAS, taxmas, new DateTimeOffset().AddDays(1));
                }
                return taxmas;
            }
            set { taxmas = value; }
        }

        public const String StoreType = "StoreType";

        private static List<StoreTypeMASDTO> _storeType = null;

        public static List<StoreTypeMASDTO> StoreTypeList
        {
            get
            {
                if (_storeType == null)
                {
                    _storeType = new StoreTypeMASBL().List();
                    cache.SetData<List<StoreTypeMASDTO>>(StoreType, _storeType, new DateTimeOffset().AddDays(1));
                }
                return _storeType;
            }
            set { _storeType = value; }
        }

        public const String SupplierCategory = "SupplierCategory";

        private static List<SupplierCategoryMASDTO> _supplierCategory = null;

        /// <summary>
        /// The property name ends in MASList while its cache key is SupplierCategory; code that
        /// reads the cache directly must use the key constant.
        /// </summary>
        public static List<SupplierCategoryMASDTO> SupplierCategoryMASList
        {
            get
            {
                if (_supplierCategory == null)
                {
                    _supplierCategory = new SupplierCategoryMASBL().List();
                    cache.SetData<List<SupplierCategoryMASDTO>>(SupplierCategory, _supplierCategory, new DateTimeOffset().AddDays(1));
                }
                return _supplierCategory;
            }
            set { _supplierCategory = value; }
        }

        public const String StoreCategoryMapping = "StoreCategoryMapping";

        private static List<StoreCategoryMappingDTO> _StoreCategoryMapping = null;

        public static List<StoreCategoryMappingDTO> StoreCategoryMappingList
        {
            get
            {
                if (_StoreCategoryMapping == null)
                {
                    _StoreCategoryMapping = new StoreCategoryMappingBL().List();
                    cache.SetData<List<StoreCategoryMappingDTO>>(StoreCategoryMapping, _StoreCategoryMapping, new DateTimeOffset().AddDays(1));
                }
                return _StoreCategoryMapping;
            }
            set { _StoreCategoryMapping = value; }
        }

        public const String Menu = "Menu";

        private static List<MenuDTO> _Menu = null;

        /// <summary>
        /// Menu and SubMenu load through data-access managers into separate fields, so resetting
        /// MenuList leaves SubMenuList as it was loaded.
        /// </summary>
        public static List<MenuDTO> MenuList
        {
            get
            {
                if (_Menu == null)
                {
                    _Menu = new MenuDBMgr().List();
                    cache.SetData<List<MenuDTO>>(Menu, _Menu, new DateTimeOffset().AddDays(1));
                }
                return _Menu;
            }
            set { _Menu = value; }
        }

        public const String SubMenu = "SubMenu";

        private static List<SubMenuDTO> _SubMenu = null;

        public static List<SubMenuDTO> SubMenuList
        {
            get
            {
                if (_SubMenu == null)
                {
                    _SubMenu = new SubMenuDBMgr().List();
                    cache.SetData<List<SubMenuDTO>>(SubMenu, _SubMenu, new DateTimeOffset().AddDays(1));
                }
                return _SubMenu;
            }
            set { _SubMenu = value; }
        }

        /// <summary>
        /// The stored key value is CodeTemplateList, not the constant's name, so anything reading
        /// this entry from the cache with the string CodeTemplate would not find it.
        /// </summary>
        public const String CodeTemplate = "CodeTemplateList";
        
        private static List<CodeTemplateListDTO> _CodeTemplate = null;

        public static List<CodeTemplateListDTO> CodeTemplateList
        {
            get
            {
                if (_CodeTemplate == null)
                {
                    _CodeTemplate = new CodeDBMgr().List();
                    cache.SetData<List<CodeTemplateListDTO>>(CodeTemplate, _CodeTemplate, new DateTimeOffset().AddDays(1));
                }
                return _CodeTemplate;
            }
            // As with the other lazy lists, assigning null is the only way this class forces a
            // reload, and the cache entry is rewritten only on that reload.
            set { _CodeTemplate = value; }
        }
    }
}

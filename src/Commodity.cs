/*
 * Reads and writes commodity records for a scan-to-buy shop catalogue in the COOP_MERCHANT schema
 * and for service-area commodities, and pushes changed commodities to other systems. The query
 * methods start from a fixed Oracle statement and append optional AND conditions. Free text goes
 * through EscapeSql and id lists through FilterIdList, and stored icon and image paths are
 * prefixed with the base URL in _CoopMerchantUrl. Saving runs SaveCommodity, then Update or
 * AddCommodity, with ChangCommodity copying a CommodityModel onto a COMMODITY row and filling
 * defaults. Syncing runs SynchroData, then GetCommodityTypeName, then SynchroUniformData or
 * SynchroServerpartData, which bump data versions and post the JSON built by ChangeObjectToJson.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;

namespace AlsaRen.Common
{
    /// <summary>
    /// 掌上服务区/扫码购商品管理
    /// </summary>
    public class Commodity
    {
        /// <summary>
        /// Read once when the type is first used and spliced into SQL as the '{0}' prefix, so
        /// stored relative icon and image paths come back as full URLs. If the CoopMerchantUrls key
        /// is absent, ToString on null throws during static initialisation, and every member of
        /// this class then fails with a TypeInitializationException.
        /// </summary>
        protected static string _CoopMerchantUrl = ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
        /// <summary>
        /// 获取商品类别信息
        /// </summary>
        public static DataTable GetShopUserDefinedType(Transaction transaction, int serverpartShopId, string provinceCode, int pageSize = 10, int pageIndex = 1)
        {
            // Each filter below is appended as its own " AND ..." fragment and lands inside the
            // EXISTS subquery through the {1} placeholder.
            string strWhere = "";
            // A shop id of 0 means no shop filter, so categories from every shop are returned.
            if (serverpartShopId != 0)
            {
                strWhere += " AND C.SERVERPARTSHOP_ID like '" + serverpartShopId.ToString() + "'";
            }
            // The province code is escaped because it is placed inside a quoted SQL literal.
            if (!string.IsNullOrEmpty(provinceCode))
            {
                strWhere += " AND B.PROVINCE_CODE = '" + EscapeSql(provinceCode) + "'";
            }

            // Keeps only categories with GOODSTYPE 3000 and SCANCODE_ORDER 1, and only when at
            // least one commodity links the category to a shop row in T_SERVERPARTSHOP@MSPB on
            // both province code and shop id. Categories with no icon get an empty string rather
            // than the bare URL prefix. Results are sorted by parent id, then by index.
            string strSql = string.Format(@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.SCANCODE_ORDER,
                            CASE WHEN USERDEFINEDTYPE_ICO IS NULL THEN '' ELSE '{0}' || USERDEFINEDTYPE_ICO END AS USERDEFINEDTYPE_ICO,
                            A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_DESC 
                        FROM COOP_MERCHANT.T_USERDEFINEDTYPE A 
                        WHERE GOODSTYPE = 3000 AND EXISTS (SELECT 1 FROM COOP_MERCHANT.T_COMMODITY B,T_SERVERPARTSHOP@MSPB C 
                            WHERE A.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
                                B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND A.SCANCODE_ORDER = 1 {1}) 
                        ORDER BY USERDEFINEDTYPE_PID,USERDEFINEDTYPE_INDEX", _CoopMerchantUrl, strWhere);
            // For pageSize 10 and pageIndex 2, iBegin is 20 and iEnd is 10. GetPageSql receives 10
            // first and then 20, so the earlier argument is the row count to skip and the later
            // one is the end of the page.
            int iBegin = pageSize * pageIndex;
            int iEnd = (pageIndex - 1) * pageSize;
            strSql = CommonHelper.GetPageSql(strSql, iEnd, iBegin);
            // The statement is already paged, so the trailing 0, 0 arguments add no further
            // paging.
            return new SuperMap.RealEstate.Coop.Merchant.Business.USERDEFINEDTYPE(transaction).ExecuteDataTable(strSql, null, 0, 0);
        }

        /// <summary>
        /// 获取商品列表
        /// </summary>
        public static List<CommodityInfo> GetShopCommdityList(Transaction transaction, int serverpartShopId, string provinceCode, string userDefindTypeId = "")
        {
            // An int's text is never empty, so the shop condition is always added here. A shop id
            // of 0 therefore matches only rows stored with shop id 0.
            string strWhere = "";
            if (!string.IsNullOrEmpty(serverpartShopId.ToString()))
            {
                strWhere += " AND B.SERVERPARTSHOP_ID = '" + serverpartShopId.ToString() + "'";
            }
            if (!string.IsNullOrEmpty(provinceCode))
            {
                strWhere += " AND B.PROVINCE_CODE = '" + EscapeSql(provinceCode) + "'";
            }
            if (!string.IsNullOrEmpty(userDefindTypeId))
            {
                strWhere += " AND B.USERDEFINEDTYPE_ID = '" + EscapeSql(userDefindTypeId) + "'";
            }
            // Only listed products (UPPER_STATE = 1) are returned. When a commodity belongs to a
            // multi-spec group, the name comes from T_COMMODITY_MULTI, so every spec in the group
            // shares one name. ISMULTI is 1 only when a multi link row exists. The image subquery
            // joins all type-1000 images of a commodity into one comma-separated URL string. Rows
            // are sorted by category index, then commodity index, then rule, and that order
            // decides which row comes first in each group below.
            string strSql = string.Format(@"
                SELECT nvl(B.USERDEFINEDTYPE_ID , 0) as USERDEFINEDTYPE_ID,B.COMMODITY_ID ,NVL(N.COMMODITY_NAME,B.COMMODITY_NAME) AS COMMODITY_NAME ,
                    COMMODITY_RULE,COMMODITY_UNIT,
                    nvl(M.COMMODITY_MULTI_ID ,0) as COMMODITY_MULTI_ID,CASE WHEN M.COMMODITY_MULTI_ID IS NULL THEN 0 ELSE 1 END AS ISMULTI,
                    B.COMMODITY_RETAILPRICE,nvl(D.IMAGE_PATH,'') as IMAGE_PATH
                FROM COOP_MERCHANT.T_COMMODITY B 
                LEFT JOIN COOP_MERCHANT.T_USERDEFINEDTYPE C on C.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID   
                LEFT JOIN COOP_MERCHANT.T_RTCOMMODITY_MULTI M ON B.COMMODITY_ID = M.COMMODITY_ID
			    LEFT JOIN COOP_MERCHANT.T_COMMODITY_MULTI N ON M.COMMODITY_MULTI_ID = N.COMMODITY_MULTI_ID 
                LEFT JOIN 
	                (SELECT IMAGE_CONTENT,TABLE_ID,
		                WM_CONCAT(CASE WHEN IMAGE_TYPE = 1000 THEN '{0}' || to_char(IMAGE_PATH) END) AS IMAGE_PATH
		            FROM COOP_MERCHANT.T_IMAGE
		            WHERE TABLE_NAME = 'T_COMMODITY' 
                        AND IMAGE_TYPE = '1000'
                    GROUP BY IMAGE_CONTENT,TABLE_ID
	                ) D 
                ON B.COMMODITY_ID = D.TABLE_ID 
                WHERE B.UPPER_STATE = 1 {1}
                ORDER BY C.USERDEFINEDTYPE_INDEX ,B.COMMODITY_INDEX,COMMODITY_RULE", _CoopMerchantUrl, strWhere);
            // The 0, 0 arguments mean the query runs unpaged, so the whole matching catalogue for
            // the shop is loaded into memory.
            DataTable dt = new SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY(transaction).ExecuteDataTable(strSql, null, 0, 0);
            // The projection flattens each DataRow into an anonymous record. Its numeric columns
            // are decimal because Oracle NUMBER arrives as decimal through Field<decimal>.
            var ReList = dt.AsEnumerable().Select(o => new
            {
                USERDEFINEDTYPE_ID = o.Field<decimal>("USERDEFINEDTYPE_ID").TryParseToDecimal(),
                Commodity_Id = o.Field<decimal>("COMMODITY_ID").TryParseToDecimal(),
                Commodity_Name = o.Field<string>("COMMODITY_NAME").TryParseToString(),
                Commodity_Rule = o.Field<string>("COMMODITY_RULE").TryParseToString(),
                Commodity_Unit = o.Field<string>("COMMODITY_UNIT").TryParseToString(),
                Commodity_MultiId = o.Field<decimal>("COMMODITY_MULTI_ID").TryParseToDecimal(),
                IsMulti = o.Field<decimal>("ISMULTI").TryParseToDecimal(),
                Commodity_RetailPrice = o.Field<decimal>("COMMODITY_RETAILPRICE").TryParseToDecimal(),
                Image_Path = o.Field<string>("IMAGE_PATH").TryParseToString()
            });
            // Grouping by name, multi id and multi flag merges the specs of one multi-spec product
            // into one entry. Rows with multi id 0 and the same name also merge into one entry.
            // The first row of each group, in SQL order, supplies the id, rule, unit, price and
            // image. For example, two rows with multi id 5, name "Tea" and rules "350ml" and
            // "500ml" become one CommodityInfo whose id and rule come from the first row and whose
            // CommodityMultiList holds both specs. ReList is a lazy query that is scanned again
            // for every group, and a group with multi id 0 gets an empty list.
            return ReList.GroupBy(x => new
            {
                CommondityName = x.Commodity_Name,
                CommodityMultiId = x.Commodity_MultiId,
                IsMultis = x.IsMulti
            }).Select(y => new CommodityInfo
            {
                CommodityId = y.FirstOrDefault().Commodity_Id.TryParseToInt(),
                CommodityName = y.Key.CommondityName.TryParseToString(),
                CommodityRule = y.FirstOrDefault().Commodity_Rule.TryParseToString(),
                CommodityUnit = y.FirstOrDefault().Commodity_Unit.TryParseToString(),
                RetailPrice = y.FirstOrDefault().Commodity_RetailPrice.TryParseToDouble(),
                ImagePath = y.FirstOrDefault().Image_Path.TryParseToString(),
                IsMulti = y.Key.IsMultis.TryParseToInt(),
                CommodityMultiId = y.FirstOrDefault().Commodity_MultiId.TryParseToInt(),
                CommodityMultiList = ReList.Where(o => o.Commodity_MultiId == y.Key.CommodityMultiId && y.Key.CommodityMultiId != 0).Select(CommodityInfo => new CommodityMulti
                {
                    CommodityId = CommodityInfo.Commodity_Id.TryParseToInt(),
                    CommodityName = CommodityInfo.Commodity_Name.TryParseToString(),
                    CommodityRule = CommodityInfo.Commodity_Rule.TryParseToString(),
                    CommodityUnit = CommodityInfo.Commodity_Unit.TryParseToString(),
                    RetailPrice = CommodityInfo.Commodity_RetailPrice.TryParseToDouble(),
                    ImagePath = CommodityInfo.Image_Path.TryParseToString()
                }).ToList()
            }).ToList();
        }

        /// <summary>
        /// 转换服务区商品信息为Json格式
        /// </summary>
        /// <param name="CommodityObject">服务区商品信息对象</param>
        /// <param name="ServerpartCode"></param>
        /// <param name="CommodityTypeCode"></param>
        /// <param name="CommodityTypeName"></param>
        /// <returns></returns>
        public static string ChangeObjectToJson(COMMODITY CommodityObject, string ServerpartCode, string CommodityTypeCode, string CommodityTypeName)
        {
            // A flat model is built so the JSON carries the field names CommodityModel declares
            // rather than the database object's own members.
            CommodityModel BaseCommodity = new CommodityModel();

            // Callers pass a province-level value or a service-area code as ServerpartCode, and in
            // this document they always pass an empty type code.
            BaseCommodity.COMMODITY_ID = CommodityObject.COMMODITY_ID;
            BaseCommodity.SERVERPART_ID = CommodityObject.SERVERPART_ID;
            BaseCommodity.SERVERPARTCODE = ServerpartCode;
            BaseCommodity.COMMODITY_TYPECODE = CommodityTypeCode;
            BaseCommodity.COMMODITY_TYPENAME = CommodityTypeName;
            BaseCommodity.COMMODITY_CODE = CommodityObject.COMMODITY_CODE;
            BaseCommodity.COMMODITY_NAME = CommodityObject.COMMODITY_NAME;
            BaseCommodity.COMMODITY_BARCODE = CommodityObject.COMMODITY_BARCODE;
            BaseCommodity.COMMODITY_UNIT = CommodityObject.COMMODITY_UNIT;
            BaseCommodity.COMMODITY_RULE = CommodityObject.COMMODITY_RULE;
            BaseCommodity.COMMODITY_EN = CommodityObject.COMMODITY_EN;
            BaseCommodity.COMMODITY_ORI = CommodityObject.COMMODITY_ORI;
            // The grade is stored as text on COMMODITY but is an int on the model, so it is parsed
            // only when non-blank and otherwise left at the model's default.
            if (!string.IsNullOrWhiteSpace(CommodityObject.COMMODITY_GRADE))
                BaseCommodity.COMMODITY_GRADE = TypeParseExtenions.TryParseToInt(CommodityObject.COMMODITY_GRADE);

            BaseCommodity.COMMODITY_RETAILPRICE = CommodityObject.COMMODITY_RETAILPRICE;
            BaseCommodity.COMMODITY_PURCHASEPRICE = CommodityObject.COMMODITY_PURCHASEPRICE;
            BaseCommodity.COMMODITY_MEMBERPRICE = CommodityObject.COMMODITY_MEMBERPRICE;
            BaseCommodity.BUSINESSTYPE = CommodityObject.BUSINESSTYPE;
            BaseCommodity.COMMODITY_BRAND = CommodityObject.COMMODITY_BRAND;
            BaseCommodity.ISBULK = CommodityObject.ISBULK;
            BaseCommodity.METERINGMETHOD = CommodityObject.METERINGMETHOD;
            // The model's CANCHANGEPRICE is filled from the row's CANSALE column. ChangCommodity
            // maps the same pair in the other direction, so both directions stay consistent.
            BaseCommodity.CANCHANGEPRICE = CommodityObject.CANSALE;
            BaseCommodity.COMMODITY_HOTKEY = CommodityObject.COMMODITY_HOTKEY;
            BaseCommodity.USERDEFINEDTYPE_ID = CommodityObject.USERDEFINEDTYPE_ID;
            BaseCommodity.COMMODITY_SYMBOL = CommodityObject.COMMODITY_SYMBOL;
            BaseCommodity.COMMODITY_ADDTIME = CommodityObject.ADDTIME;
            BaseCommodity.OPERATE_DATE = CommodityObject.OPERATE_DATE;
            BaseCommodity.COMMODITY_DESC = CommodityObject.COMMODITY_DESC;

            // Newtonsoft serialises the model with its default settings, so null members appear as
            // null in the JSON.
            return JsonConvert.SerializeObject(BaseCommodity);
        }

        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="_Transaction">事务对象</param>
        /// <param name="_COMMODITY">商品信息对象</param>
        /// <param name="WholeServerpartID"></param>
        public static void SynchroData(Transaction _Transaction, COMMODITY _COMMODITY, string WholeServerpartID)
        {
            // The type name is resolved once before branching, because both sync paths put it into
            // the posted JSON.
            string CommodityTypeName = GetCommodityTypeName(_Transaction, _COMMODITY);
            // The id is compared as text. A commodity whose SERVERPART_ID equals WholeServerpartID
            // is treated as a uniform, province-wide item, and all others go to the
            // per-service-area path.
            if (_COMMODITY.SERVERPART_ID.ToString() == WholeServerpartID)
                SynchroUniformData(_Transaction, _COMMODITY, CommodityTypeName);
            else
                SynchroServerpartData(_Transaction, _COMMODITY, CommodityTypeName);
        }

        /// <summary>
        /// 获取服务区商品类别名称
        /// </summary>
        /// <param name="_Transaction">事务对象</param>
        /// <param name="_COMMODITY">商品信息对象</param>
        /// <returns></returns>
        public static string GetCommodityTypeName(Transaction _Transaction, COMMODITY _COMMODITY)
        {
            // The raw COMMODITY_TYPE text is the fallback and is returned unchanged when no lookup
            // succeeds.
            string CommodityTypeName = _COMMODITY.COMMODITY_TYPE;
            // A user-defined category takes precedence. When USERDEFINEDTYPE_ID is set, the
            // numeric COMMODITY_TYPE branch is never tried, even if the user-defined lookup finds
            // no row.
            if (_COMMODITY.USERDEFINEDTYPE_ID.HasValue)
            {
                USERDEFINEDTYPE UserDefinedType = new USERDEFINEDTYPE(_Transaction);
                UserDefinedType.USERDEFINEDTYPE_ID = _COMMODITY.USERDEFINEDTYPE_ID;
                // Select loads the row by the id set just above, and the name is taken only when a
                // row was found.
                if (UserDefinedType.Select()) CommodityTypeName = UserDefinedType.USERDEFINEDTYPE_NAME;
            }
            else if (Utils.IsNumeric(CommodityTypeName))
            {
                // A numeric COMMODITY_TYPE is read as a commodity-type id and looked up through
                // its encrypted-id property. A non-numeric value is taken to be a name already and
                // is returned as is.
                COMMODITYTYPE CommodityType = new COMMODITYTYPE(_Transaction);
                CommodityType.COMMODITYTYPE_ID_Encrypt = _COMMODITY.COMMODITY_TYPE.ToEncrypt();
                if (CommodityType.Select()) CommodityTypeName = CommodityType.COMMODITYTYPE_NAME;
            }
            return CommodityTypeName;
        }

        /// <summary>
        /// 服务区数据同步到省中心，供应链平台以及传输公司
        /// </summary>
        /// <param name="_Transaction">事务对象</param>
        /// <param name="_COMMODITY">商品信息对象</param>
        /// <param name="CommodityTypeName"></param>
        /// <param name="_FieldEnum">系统参数列表对象</param>
        public static void SynchroUniformData(Transaction _Transaction, COMMODITY _COMMODITY, string CommodityTypeName, FieldEnum _FieldEnum = null)
        {
            // The province's FieldEnum is looked up only when the caller did not pass one. Its
            // FieldEnum_Value serves as the version key, as the sync code, and as the code inside
            // the JSON.
            if (_FieldEnum == null) _FieldEnum = Serverpart.GetFieldEnumByID(_Transaction, _COMMODITY.PROVINCE_CODE);

            // The three steps run in order. The local data version of T_COMMODITYEX_UNIT is
            // stamped with the current time, then the uniform table's sync version is recorded
            // using the commodity's OPERATE_DATE, and then the JSON is posted.
            DataTransfer.UpdateDataVersion(_Transaction, _FieldEnum.FieldEnum_Value, "T_COMMODITYEX_UNIT", DateTime.Now);
            // OPERATE_DATE.Value requires a non-null operate date; a null date throws
            // InvalidOperationException after the version update above has already run.
            HZQR.Common.Common.CommonHelper.SynchroUniformDataVersion("T_COMMODITYUNIFIED", _COMMODITY.OPERATE_DATE.Value.ToString(), _FieldEnum.FieldEnum_Value, _COMMODITY.BUSINESSTYPE.ToString());
            // The SERVERPART_ID passed here is the whole-province id that SynchroData matched on.
            HZQR.Common.Common.CommonHelper.PostCommodityToWebAPI(ChangeObjectToJson(_COMMODITY, _FieldEnum.FieldEnum_Value, "", CommodityTypeName), _FieldEnum.FieldEnum_Value, _COMMODITY.SERVERPART_ID.ToString());
        }

        /// <summary>
        /// 服务区数据同步到省中心，供应链平台以及传输公司
        /// </summary>
        /// <param name="_Transaction">事务对象</param>
        /// <param name="_COMMODITY">商品信息对象</param>
        /// <param name="CommodityTypeName"></param>
        /// <param name="_SERVERPART">服务区信息对象</param>
        public static void SynchroServerpartData(Transaction _Transaction, COMMODITY _COMMODITY, string CommodityTypeName, SERVERPART _SERVERPART = null)
        {
            // The service area is fetched by the commodity's SERVERPART_ID only when the caller
            // did not supply it. Its SERVERPART_CODE then keys every step below.
            if (_SERVERPART == null) _SERVERPART = Serverpart.GetServerpartByID(_Transaction, _COMMODITY.SERVERPART_ID);

            // This mirrors SynchroUniformData but targets T_COMMODITY and passes two empty strings
            // to SynchroDataVersion in place of the uniform variant's arguments.
            DataTransfer.UpdateDataVersion(_Transaction, _SERVERPART.SERVERPART_CODE, "T_COMMODITYEX_UNIT", DateTime.Now);
            // As in the uniform path, a null OPERATE_DATE throws here, after the data version has
            // been updated.
            HZQR.Common.Common.CommonHelper.SynchroDataVersion("T_COMMODITY", _COMMODITY.OPERATE_DATE.Value.ToString(), _SERVERPART.SERVERPART_CODE, "", "", _COMMODITY.BUSINESSTYPE.ToString());
            HZQR.Common.Common.CommonHelper.PostCommodityToWebAPI(ChangeObjectToJson(_COMMODITY, _SERVERPART.SERVERPART_CODE, "", CommodityTypeName), _SERVERPART.SERVERPART_CODE, _COMMODITY.SERVERPART_ID.ToString());
        }

        /// <summary>
        /// 获取商品信息列表
        /// </summary>
        public static List<CommodityModel> GetCommodityList(Transaction transaction, int ServerpartID, int? BusinessType = null)
        {
            List<CommodityModel> Commoditylist = new List<CommodityModel> { };
            string strWhere = "";
            // A null BusinessType returns every business type for the service area.
            if (BusinessType != null)
            {
                strWhere += " AND BUSINESSTYPE =" + BusinessType;
            }
            // The WHERE text is built from ints only, so no escaping is needed. FillCollection
            // returns one COMMODITY per matching row.
            var CommodityList = new COMMODITY(transaction).FillCollection("WHERE SERVERPART_ID =" + ServerpartID + strWhere, null);
            foreach (COMMODITY _Goods in CommodityList)
            {
                CommodityModel Commodity = new CommodityModel();
                Commodity.COMMODITY_ID = _Goods.COMMODITY_ID;
                Commodity.SERVERPART_ID = _Goods.SERVERPART_ID;
                Commodity.COMMODITY_CODE = _Goods.COMMODITY_CODE;
                Commodity.COMMODITY_NAME = _Goods.COMMODITY_NAME;
                Commodity.COMMODITY_BARCODE = _Goods.COMMODITY_BARCODE;
                Commodity.COMMODITY_UNIT = _Goods.COMMODITY_UNIT;
                Commodity.COMMODITY_RULE = _Goods.COMMODITY_RULE;
                Commodity.COMMODITY_EN = _Goods.COMMODITY_EN;
                Commodity.COMMODITY_ORI = _Goods.COMMODITY_ORI;
                // The stored text grade is parsed to int through TryParseToInt.
                Commodity.COMMODITY_GRADE = _Goods.COMMODITY_GRADE.TryParseToInt();
                Commodity.COMMODITY_RETAILPRICE = _Goods.COMMODITY_RETAILPRICE;
                Commodity.COMMODITY_PURCHASEPRICE = _Goods.COMMODITY_PURCHASEPRICE;
                Commodity.COMMODITY_MEMBERPRICE = _Goods.COMMODITY_MEMBERPRICE;
                Commodity.BUSINESSTYPE = _Goods.BUSINESSTYPE;
                Commodity.COMMODITY_BRAND = _Goods.COMMODITY_BRAND;
                Commodity.ISBULK = _Goods.ISBULK;
                Commodity.METERINGMETHOD = _Goods.METERINGMETHOD;
                // As in ChangeObjectToJson, CANSALE feeds CANCHANGEPRICE.
                Commodity.CANCHANGEPRICE = _Goods.CANSALE;
                Commodity.USERDEFINEDTYPE_ID = _Goods.USERDEFINEDTYPE_ID;
                Commodity.COMMODITY_HOTKEY = _Goods.COMMODITY_HOTKEY;
                Commodity.COMMODITY_SYMBOL = _Goods.COMMODITY_SYMBOL;
                // Unlike ChangeObjectToJson, this list also carries COMMODITY_STATE.
                Commodity.COMMODITY_STATE = _Goods.COMMODITY_STATE;
                Commodity.COMMODITY_ADDTIME = _Goods.ADDTIME;
                Commodity.OPERATE_DATE = _Goods.OPERATE_DATE;
                Commodity.COMMODITY_DESC = _Goods.COMMODITY_DESC;
                Commoditylist.Add(Commodity);
            }
            return Commoditylist;
        }

        /// <summary>
        /// 根据ID获取商品基础信息
        /// </summary>
        public static DataTable GetShopGoodsInfoByID(Transaction transaction, string ServerpartShopCode = "", string Commodity_ID = "", string UserDefinedType_Id = "", string Commodity_Name = "", string Upper_State = "")
        {
            // This reads the same base URL as _CoopMerchantUrl, but fresh on each call.
            string coopMerchantUrls = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
            string strWhere = "";
            SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY _Commodity = new SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY(transaction);

            if (!string.IsNullOrWhiteSpace(ServerpartShopCode))
            {
                // Each code in a comma-separated list is matched against the service-area code and
                // shop code joined together. Quotes are doubled before the commas are expanded, so
                // "A01S1,A01S2" becomes IN ('A01S1','A01S2').
                strWhere += " AND B.SERVERPARTCODE || B.SHOPCODE IN ('" + EscapeSql(ServerpartShopCode).Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(Commodity_ID))
            {
                // FilterIdList drops everything except digits, dots and commas, so "12, 34"
                // becomes "12,34" inside the IN list.
                strWhere += " AND B.COMMODITY_ID IN (" + FilterIdList(Commodity_ID) + ")";
            }
            if (!string.IsNullOrWhiteSpace(UserDefinedType_Id))
            {
                strWhere += " AND B.USERDEFINEDTYPE_ID IN (" + FilterIdList(UserDefinedType_Id) + ")";
            }
            if (!string.IsNullOrWhiteSpace(Commodity_Name))
            {
                // This is a substring match, with % on both sides of the escaped name.
                strWhere += " AND B.COMMODITY_NAME LIKE '%" + EscapeSql(Commodity_Name) + "%'";
            }
            if (!string.IsNullOrWhiteSpace(Upper_State))
            {
                // A row whose UPPER_STATE is null matches no filter value here, even though the
                // select reports such rows as state 1.
                strWhere += " AND B.UPPER_STATE = '" + EscapeSql(Upper_State) + "'";
            }
            // Results are grouped on the product's descriptive columns, so the same product sold
            // in several shops collapses into one row. That row carries comma-joined shop keys
            // (province code followed by shop id) and comma-joined commodity ids. ISLIMITED is 1
            // when COMMODITY_STOCK is set. COMMODITY_NATURE is reported as the surplus stock, and
            // STOCK minus NATURE as the quantity sold; for stock 50 and nature 42, SALESTOCK is 8.
            // IMAGE_PATH picks the smallest image URL, and IMAGE_PATHS joins them all. Only
            // scan-order categories, state-1 commodities and type '3000' rows are included.
            string strSql = string.Format(@"SELECT 
                    WM_CONCAT(DISTINCT C.PROVINCE_CODE || C.SERVERPARTSHOP_ID) AS SERVERPARTSHOP_IDS,C.SHOPSHORTNAME,
	                A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.USERDEFINEDTYPE_INDEX,
	                B.COMMODITY_BARCODE,WM_CONCAT(DISTINCT B.COMMODITY_ID) AS COMMODITY_ID,
	                B.COMMODITY_NAME,B.COMMODITY_UNIT,B.COMMODITY_RULE,B.COMMODITY_STATE,
	                B.COMMODITY_RETAILPRICE,B.COMMODITY_PURCHASEPRICE,B.COMMODITY_MEMBERPRICE,
                    CASE WHEN B.COMMODITY_STOCK IS NULL THEN 0 ELSE 1 END AS ISLIMITED,
	                B.COMMODITY_STOCK,B.COMMODITY_STOCK - B.COMMODITY_NATURE AS COMMODITY_SALESTOCK,
                    B.COMMODITY_NATURE AS COMMODITY_SURPLUSSTOCK,B.UPPER_DATE,B.OFF_DATE,
                    NVL(B.UPPER_STATE,1) AS UPPER_STATE,D.IMAGE_CONTENT,D.TABLE_ID,
	                MIN(CASE WHEN D.IMAGE_PATH IS NOT NULL THEN '{0}' || TO_CHAR(D.IMAGE_PATH) ELSE '' END) AS IMAGE_PATH,
                    WM_CONCAT(CASE WHEN D.IMAGE_PATH IS NOT NULL THEN '{0}' || TO_CHAR(D.IMAGE_PATH) ELSE '' END) AS IMAGE_PATHS 
                FROM 
	                COOP_MERCHANT.T_USERDEFINEDTYPE A,
	                COOP_MERCHANT.T_COMMODITY B
                LEFT JOIN 
	                COOP_MERCHANT.T_IMAGE D 
                ON 
	                D.TABLE_NAME = 'T_COMMODITY' AND B.COMMODITY_ID = D.TABLE_ID,
	                T_SERVERPARTSHOP@MSPB C 
                WHERE A.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
	                B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND A.SCANCODE_ORDER = 1 AND 
	                B.COMMODITY_STATE = 1 AND B.COMMODITY_TYPE = '3000'{1} 
                GROUP BY 
	                A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_NAME,A.USERDEFINEDTYPE_INDEX,C.SHOPSHORTNAME,
	                B.COMMODITY_NAME,B.COMMODITY_BARCODE,B.COMMODITY_UNIT,B.COMMODITY_RULE,
	                B.COMMODITY_RETAILPRICE,B.COMMODITY_PURCHASEPRICE,B.COMMODITY_MEMBERPRICE,
	                B.COMMODITY_STATE,B.COMMODITY_STOCK,B.COMMODITY_NATURE,
	                B.UPPER_DATE,B.OFF_DATE,NVL(B.UPPER_STATE,1),D.IMAGE_CONTENT,D.TABLE_ID", coopMerchantUrls, strWhere);
            // The query runs unpaged, with the 0, 0 arguments.
            return _Commodity.ExecuteDataTable(strSql, null, 0, 0);
        }

        /// <summary>
        /// 根据ID获取商品类别基础信息
        /// </summary>
        public static DataTable GetUserDefinedTypeInfoByID(Transaction transaction, string ServerpartShopCodes = "", string Commodity_ID = "")
        {
            string coopMerchantUrls = System.Configuration.ConfigurationManager.AppSettings["CoopMerchantUrls"].ToString();
            string strWhere = "";

            // The shop-code and commodity-id filters are built exactly as in GetShopGoodsInfoByID
            // and end up inside the EXISTS subquery.
            if (!string.IsNullOrWhiteSpace(ServerpartShopCodes))
            {
                strWhere += " AND B.SERVERPARTCODE || B.SHOPCODE IN ('" + EscapeSql(ServerpartShopCodes).Replace(",", "','") + "')";
            }
            if (!string.IsNullOrWhiteSpace(Commodity_ID))
            {
                strWhere += " AND B.COMMODITY_ID IN (" + FilterIdList(Commodity_ID) + ")";
            }

            // This is the same category query as GetShopUserDefinedType, with the parent id added
            // and no ordering or paging.
            string strSql = string.Format(@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,A.SCANCODE_ORDER,
                    CASE WHEN USERDEFINEDTYPE_ICO IS NULL THEN '' ELSE '{0}' || USERDEFINEDTYPE_ICO END AS USERDEFINEDTYPE_ICO,
                    A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_DESC 
                FROM COOP_MERCHANT.T_USERDEFINEDTYPE A 
                WHERE GOODSTYPE = 3000 AND EXISTS (SELECT 1 FROM COOP_MERCHANT.T_COMMODITY B,T_SERVERPARTSHOP@MSPB C 
                    WHERE A.USERDEFINEDTYPE_ID = B.USERDEFINEDTYPE_ID AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
                        B.SERVERPARTSHOP_ID = C.SERVERPARTSHOP_ID AND A.SCANCODE_ORDER = 1 {1})", coopMerchantUrls, strWhere);
            // An AUTOTYPE object is used only to execute the SQL; the statement itself reads
            // T_USERDEFINEDTYPE.
            return new SuperMap.RealEstate.Coop.Merchant.Business.AUTOTYPE(transaction).ExecuteDataTable(strSql, null, 0, 0);
        }

        /// <summary>
        /// 更新商品基础信息
        /// </summary>
        public static bool UpdateShopGoodsInfoByMobile(Transaction transaction, string commodity_id, string usedefinedtype_id, string commodity_name, string commodity_retailprice,
            string commodity_purchaseprice, string commodity_memberprice, string commodity_stock, string upper_date, string off_date, string upper_state, string operate_staff, string img_Arr, string islimited)
        {
            // The SET clause is built only from non-blank arguments, so a blank argument leaves
            // its column unchanged. Each fragment is prefixed with a comma except the first.
            SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY _Goods = new SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY(transaction);
            string strSet = "";
            if (!string.IsNullOrWhiteSpace(usedefinedtype_id))
            {
                // The category id and the stock values pass through FilterIdList and are written
                // unquoted as numbers. Text and price values are escaped and quoted.
                strSet += (strSet == "" ? "" : ",") + "USERDEFINEDTYPE_ID = " + FilterIdList(usedefinedtype_id);
            }
            if (!string.IsNullOrWhiteSpace(commodity_name))
            {
                strSet += (strSet == "" ? "" : ",") + "COMMODITY_NAME = '" + EscapeSql(commodity_name) + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_retailprice))
            {
                strSet += (strSet == "" ? "" : ",") + "COMMODITY_RETAILPRICE = '" + EscapeSql(commodity_retailprice) + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_purchaseprice))
            {
                strSet += (strSet == "" ? "" : ",") + "COMMODITY_PURCHASEPRICE = '" + EscapeSql(commodity_purchaseprice) + "'";
            }
            if (!string.IsNullOrWhiteSpace(commodity_memberprice))
            {
                strSet += (strSet == "" ? "" : ",") + "COMMODITY_MEMBERPRICE = '" + EscapeSql(commodity_memberprice) + "'";
            }
            // A blank islimited leaves the stock columns alone.
            if (!string.IsNullOrWhiteSpace(islimited))
            {
                // A limited item with a stock gets both STOCK and NATURE set to that value, so the
                // stock read by GetShopGoodsInfoByID as sold (STOCK minus NATURE) restarts at 0.
                // Any other islimited value, or a missing stock, clears both columns, which that
                // query reports as ISLIMITED 0.
                if (islimited.TryParseToInt() == 1 && !string.IsNullOrWhiteSpace(commodity_stock))
                {
                    strSet += (strSet == "" ? "" : ",") + "COMMODITY_STOCK = " + FilterIdList(commodity_stock) + ",COMMODITY_NATURE = " + FilterIdList(commodity_stock);
                }
                else
                {
                    strSet += (strSet == "" ? "" : ",") + "COMMODITY_STOCK = NULL,COMMODITY_NATURE = NULL";
                }
            }

            if (!string.IsNullOrWhiteSpace(upper_date))
            {
                // Dates must match the Oracle mask YYYY/MM/DD HH24:MI:SS, for example 2000/01/31
                // 08:00:00.
                strSet += (strSet == "" ? "" : ",") + "UPPER_DATE = TO_DATE('" + EscapeSql(upper_date) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(off_date))
            {
                strSet += (strSet == "" ? "" : ",") + "OFF_DATE = TO_DATE('" + EscapeSql(off_date) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(upper_state))
            {
                strSet += (strSet == "" ? "" : ",") + "UPPER_STATE = '" + EscapeSql(upper_state) + "'";
            }
            if (!string.IsNullOrWhiteSpace(operate_staff))
            {
                strSet += (strSet == "" ? "" : ",") + "OPERATE_PERSON = '" + EscapeSql(operate_staff) + "'";
            }
            // commodity_id may list several ids, and every listed commodity receives the same SET
            // values.
            string strSql = string.Format(@"Update T_COMMODITY set " + strSet + " where Commodity_ID IN (" + FilterIdList(commodity_id) + ")");

            // Image upload and commit happen only when at least one row changed. When no row
            // matches, the method returns false without committing, and the transaction is left to
            // the caller.
            if (_Goods.ExecuteNonQuery(strSql, null) > 0)
            {
                if (!string.IsNullOrWhiteSpace(img_Arr))
                {
                    // The same image list is attached to each commodity id in the comma-separated
                    // input, and empty entries are skipped.
                    string[] ArrID = commodity_id.Split(',');
                    foreach (string s in ArrID)
                    {
                        if (!string.IsNullOrEmpty(s) && !string.IsNullOrEmpty(img_Arr))
                        {
                            // Each upload runs in the same transaction, so the uploads and the
                            // update are committed together by the call below.
                            Base.AppletUploadImage(transaction, img_Arr, s.TryParseToInt(), "T_COMMODITY", "/UploadImageDir/Commodity/");
                        }
                    }
                }
                // This is the one method in the class that calls Commit itself; the other methods
                // leave committing to their callers.
                transaction.Commit();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 商品保存（批量同步）
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="Commoditylist">商品列表</param>
        public static COMMODITY SaveCommodity(Transaction transaction, List<Model.CommodityModel> Commoditylist)
        {
            // A single COMMODITY instance is reused across the loop. The method returns whichever
            // object was saved last, or this fresh unsaved instance when the list is empty or
            // every item is skipped.
            COMMODITY _Goods = new COMMODITY(transaction);
            int updatecount = 0, insertcount = 0;
            foreach (var item in Commoditylist)
            {
                // The checks run in order and the first failure decides: service area, then name,
                // then barcode, then retail price. A failing item is logged with its full JSON and
                // skipped, and the rest of the batch continues.
                if (item.SERVERPART_ID == null)
                {
                    LogUtil.WriteLog("数据保存失败，服务区内码为空！\r\n 提交的信息：" + JsonConvert.SerializeObject(item));
                    continue;
                }
                else if (string.IsNullOrEmpty(item.COMMODITY_NAME))
                {
                    LogUtil.WriteLog("数据保存失败，商品名称为空！\r\n 提交的信息：" + JsonConvert.SerializeObject(item));
                    continue;
                }
                else if (string.IsNullOrEmpty(item.COMMODITY_BARCODE))
                {
                    LogUtil.WriteLog("数据保存失败，商品条码为空！\r\n 提交的信息：" + JsonConvert.SerializeObject(item));
                    continue;
                }
                else if (item.COMMODITY_RETAILPRICE == null)
                {
                    LogUtil.WriteLog("数据保存失败，零售价格为空！\r\n 提交的信息：" + JsonConvert.SerializeObject(item));
                    continue;
                }
                else if (item.COMMODITY_ID != null)///当有内码时，先查询数据库，查看是否有数据存在，有则修改，无则新增
                {
                    // An item with an id is an upsert. It is updated when that id exists and
                    // inserted as a new row when it does not.
                    _Goods.COMMODITY_ID = item.COMMODITY_ID;
                    if (_Goods.Select())
                    {
                        // ChangCommodity overwrites every mapped column, including optional ones
                        // that come in null, so an update replaces the whole record rather than
                        // merging it.
                        _Goods = ChangCommodity(_Goods, item);
                        _Goods.Update();
                        updatecount++;////更新数据量
                    }
                    else
                    {
                        _Goods = AddCommodity(transaction, item);///新增一条数据
                        insertcount++;////插入数据量
                    }

                }
                else
                {
                    // Items without an id are always inserted, so sending the same item twice
                    // without an id creates two rows.
                    _Goods = AddCommodity(transaction, item);
                    insertcount++;////插入数据量
                }
            }
            // The summary counts only items that were saved; skipped items appear only in their
            // own log lines.
            LogUtil.WriteLog("数据同步完成，数据更新" + updatecount.ToString() + "条,数据插入" + insertcount.ToString() + "条");
            return _Goods;
        }

        /// <summary>
        /// 保存的商品(新增)
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="Commodity">需要保存的商品数据</param>
        public static COMMODITY AddCommodity(Transaction transaction, CommodityModel Commodity)
        {
            // ChangCommodity copies no COMMODITY_ID, so the new row's id is not taken from the
            // model.
            COMMODITY commoditymodel = ChangCommodity(new COMMODITY(transaction), Commodity);
            commoditymodel.Insert();// 新增插入数据
            return commoditymodel;

        }
        /// <summary>
        /// 补全commoditymodel数据
        /// </summary>
        /// <param name="commoditymodel">commoditymodel数据库对象</param>
        /// <param name="Commodity">需要保存的商品数据</param>
        public static COMMODITY ChangCommodity(COMMODITY commoditymodel, CommodityModel Commodity)
        {
            // Fills a COMMODITY from the model and returns the same instance it was given. Blank
            // or null optional values get defaults: type 零售类, unit 个, rule 1*1, purchase price 1,
            // ISBULK 0, METERINGMETHOD 1, CANSALE 1, state 1, and the current time for both
            // timestamps. All other fields are copied as given, nulls included.
            commoditymodel.SERVERPART_ID = Commodity.SERVERPART_ID;
            if (string.IsNullOrEmpty(Commodity.COMMODITY_TYPENAME))
            {
                commoditymodel.COMMODITY_TYPE = "零售类";////默认值
            }
            else
            {
                commoditymodel.COMMODITY_TYPE = Commodity.COMMODITY_TYPENAME;
            }
            commoditymodel.COMMODITY_CODE = Commodity.COMMODITY_CODE;
            commoditymodel.COMMODITY_NAME = Commodity.COMMODITY_NAME;
            commoditymodel.COMMODITY_BARCODE = Commodity.COMMODITY_BARCODE;
            if (string.IsNullOrEmpty(Commodity.COMMODITY_UNIT))
            {
                commoditymodel.COMMODITY_UNIT = "个";////默认值
            }
            else
            {
                commoditymodel.COMMODITY_UNIT = Commodity.COMMODITY_UNIT;
            }
            if (string.IsNullOrEmpty(Commodity.COMMODITY_RULE))
            {
                commoditymodel.COMMODITY_RULE = "1*1";////默认值
            }
            else
            {
                commoditymodel.COMMODITY_RULE = Commodity.COMMODITY_RULE;
            }
            commoditymodel.COMMODITY_EN = Commodity.COMMODITY_EN;
            commoditymodel.COMMODITY_ORI = Commodity.COMMODITY_ORI;
            // The int grade is stored as text, the reverse of the parsing done in
            // GetCommodityList.
            commoditymodel.COMMODITY_GRADE = Commodity.COMMODITY_GRADE.TryParseToString();
            commoditymodel.COMMODITY_RETAILPRICE = Commodity.COMMODITY_RETAILPRICE;
            if (Commodity.COMMODITY_PURCHASEPRICE == null)
            {
                commoditymodel.COMMODITY_PURCHASEPRICE = 1;///默认值
            }
            else
            {
                commoditymodel.COMMODITY_PURCHASEPRICE = Commodity.COMMODITY_PURCHASEPRICE;
            }

            commoditymodel.COMMODITY_MEMBERPRICE = Commodity.COMMODITY_MEMBERPRICE;
            commoditymodel.BUSINESSTYPE = Commodity.BUSINESSTYPE;
            if (Commodity.ISBULK == null)
            {
                commoditymodel.ISBULK = 0;///默认值
            }
            else
            {
                commoditymodel.ISBULK = Commodity.ISBULK;
            }

            if (Commodity.METERINGMETHOD == null)
            {
                commoditymodel.METERINGMETHOD = 1;///默认值
            }
            else
            {
                commoditymodel.METERINGMETHOD = Commodity.METERINGMETHOD;
            }
            if (Commodity.CANCHANGEPRICE == null)
            {
                commoditymodel.CANSALE = 1;///默认值
            }
            else
            {
                // The model's CANCHANGEPRICE is written to the CANSALE column, the reverse of the
                // mapping used when reading.
                commoditymodel.CANSALE = Commodity.CANCHANGEPRICE;
            }
            commoditymodel.USERDEFINEDTYPE_ID = Commodity.USERDEFINEDTYPE_ID;
            commoditymodel.COMMODITY_HOTKEY = Commodity.COMMODITY_HOTKEY;
            commoditymodel.COMMODITY_SYMBOL = Commodity.COMMODITY_SYMBOL;
            if (Commodity.COMMODITY_STATE == null)
            {
                commoditymodel.COMMODITY_STATE = 1;///默认值
            }
            else
            {
                commoditymodel.COMMODITY_STATE = Commodity.COMMODITY_STATE;
            }


            if (Commodity.COMMODITY_ADDTIME == null)
            {
                commoditymodel.ADDTIME = DateTime.Now;///默认值
            }
            else
            {
                commoditymodel.ADDTIME = Commodity.COMMODITY_ADDTIME;
            }


            if (Commodity.OPERATE_DATE == null)
            {
                // A missing operate date becomes the current time. This matters because both sync
                // methods read OPERATE_DATE.Value and throw when it is null.
                commoditymodel.OPERATE_DATE = DateTime.Now;////默认值
            }
            else
            {
                commoditymodel.OPERATE_DATE = Commodity.OPERATE_DATE;
            }
            commoditymodel.COMMODITY_DESC = Commodity.COMMODITY_DESC;
            return commoditymodel;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles single quotes so a value stays inside one SQL literal; for example, O'Neil
            // becomes O''Neil. Null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 只保留数字、小数点和逗号
        /// </summary>
        private static string FilterIdList(string value)
        {
            // Keeps only digits, dots and commas, for use in numeric IN lists and unquoted
            // numbers. For example, "7,8;x" becomes "7,8", and null stays null.
            return value == null ? null : new string(value.Where(c => (c >= '0' && c <= '9') || c == '.' || c == ',').ToArray());
        }
    }


}

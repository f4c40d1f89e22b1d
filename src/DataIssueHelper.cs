/*
 * Builds the data a shop terminal downloads from its owning unit: the shop profile, commodity
 * categories, commodities, cashiers, audit tasks, promotions, mobile payment settings, machine
 * settings, member data and a single sale bill with its details. Most query methods build a WHERE
 * fragment by appending " AND ..." clauses for non-blank arguments only. They format that fragment
 * into a fixed SELECT, run it through a business object bound to the caller's Transaction, and map
 * each DataRow into a model with the TryParse helpers. Quoted string values pass through
 * EscapeSql, and comma lists pass through ToSqlInList, before being embedded. Where LastTime is
 * given, only rows whose date column is later than it are returned, which lets callers download
 * incrementally. IsFromNewServer reads application settings rather than the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model;
using AlsaRen.Common.GeneralMethod;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using SuperMap.RealEstate.Finance.Running.Model;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.Personnel.Storage.Model;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.HighWay.SellData.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.HighWay.SellData.References;
using SuperMap.RealEstate.MemberShip.Storage.References;
using SuperMap.RealEstate.Coop.Merchant.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Interface;
using SuperMap.RealEstate.Coop.Merchant.References;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.SellData.Interface;
using SuperMap.RealEstate.MobileServicePlatform.Interface;
using SuperMap.RealEstate.MemberShip.Storage.Interface;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;
using USERDEFINEDTYPE = SuperMap.RealEstate.HighWay.Storage.Business.USERDEFINEDTYPE;
using CASHWORKER = SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER;
using AUTOTYPE = SuperMap.RealEstate.MobileServicePlatform.Business.AUTOTYPE;

namespace AlsaRen.Common
{
    /// <summary>
    /// 系统数据下载业务信息类
    /// </summary>
    public class DataIssueHelper
    {
        #region 单位与门店之间数据下载

        /// <summary>
        /// 返回登录门店的信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="ServerepartShopCode"></param>
        /// <returns></returns>
        public static ShopMessageModel DownloadServerpartShopByCode(Transaction _Transaction, string ServerepartCode, string ServerepartShopCode)
        {
            // Model stays null when no shop row matches, so callers must test for null before
            // reading any field.
            ShopMessageModel Model = null;
            // With both codes blank, Condition stays empty and the query matches every shop that
            // has a trade and a code; only the first row is then used.
            string Condition = "";
            SERVERPARTSHOP Bll = new SERVERPARTSHOP(_Transaction);
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The code is wrapped in single quotes after EscapeSql doubles any embedded quote,
                // so A'B is sent as 'A''B'.
                Condition += " AND A.SERVERPART_CODE = '" + EscapeSql(ServerepartCode) + "'";
            }
            if (!string.IsNullOrWhiteSpace(ServerepartShopCode))
            {
                Condition += " AND A.SHOPCODE = '" + EscapeSql(ServerepartShopCode) + "'";
            }

            // {0} receives Condition, which always begins with " AND ", so it joins straight onto
            // the fixed predicates. The NVL calls replace null settings with the defaults noted
            // beside them, so the mapped fields below are filled even for shops with unset
            // columns.
            string sql = string.Format(@"SELECT 
                        A.SERVERPARTSHOP_ID,A.SHOPNAME,A.SHOPTRADE,A.SHOPSHORTNAME,
                        A.OPERATE_DATE,A.SERVERPART_ID,A.SERVERPART_NAME,
                        --门店无效【ISVALID=0】或者门店停业【BUSINESS_STATE>=2000】，则门店状态为关闭；否则为开业
                        CASE WHEN A.ISVALID = 0 OR BUSINESS_STATE >= 2000 THEN 0 ELSE 1 END AS SERVERPARTSHOP_STATE,
                        NVL(INSALES_TYPE,0) AS INSALES_TYPE,                --默认值0，不做综管平台-进销存
                        NVL(STOREHOUSE_TYPE,0) AS STOREHOUSE_TYPE,          --默认值0，不做合作商户平台-仓储物资
                        NVL(UNIFORMMANAGE_TYPE,0) AS UNIFORMMANAGE_TYPE,    --默认值0，不接受统一定价管理
                        NVL(AUDIT_UPLOADSTATE,1) AS AUDIT_UPLOADSTATE,      --默认值1，上传稽核数据
                        NVL(REVENUE_UPLOADSTATE,1) AS REVENUE_UPLOADSTATE,  --默认值1，上传营收数据
                        NVL(SALECOUNT_LIMIT,20) AS SALECOUNT_LIMIT,         --默认值20，异常稽核中销售数量上限的数量
                        NVL(SALEAMOUNT_LIMIT,200) AS SALEAMOUNT_LIMIT,      --默认值200，异常稽核中销售金额上限的金额
                        NVL(RECORD_DISCOUNT,1) AS RECORD_DISCOUNT,          --默认值1，优惠折扣记录异常稽核
                        OWNERUNIT_ID,OWNERUNIT_NAME 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP A 
                    WHERE 
                        SHOPTRADE IS NOT NULL AND SHOPCODE IS NOT NULL{0}", Condition);
            // Bll is used only to run SQL inside the caller's transaction; none of its own
            // properties are loaded here.
            DataTable dtShopMessage = Bll.ExecuteDataTable(sql);
            // Any row count above zero is accepted, but only the first row is mapped, in whatever
            // order the database returns the rows.
            if (dtShopMessage.Rows.Count > 0)
            {
                Model = new ShopMessageModel();
                // The same row supplies SHOPTRADE to the payment-code lookup further down.
                DataRow row = dtShopMessage.Rows[0];
                Model.ShopMessage_ID = row["SERVERPARTSHOP_ID"].TryParseToInt();
                Model.ShopMessage_Name = row["SHOPNAME"].ToString();
                Model.BusinessType = row["SHOPTRADE"].ToString();
                Model.ShopShortName = row["SHOPSHORTNAME"].ToString();
                // OPERATE_DATE and the numeric columns go through the TryParse helpers, so an
                // unparsable value does not stop the mapping.
                Model.Operate_Date = row["OPERATE_DATE"].TryParseToDateTime();
                Model.Serverpart_ID = row["SERVERPART_ID"].ToString();
                Model.Serverpart_Name = row["SERVERPART_NAME"].ToString();
                Model.ShopMessage_State = row["SERVERPARTSHOP_STATE"].TryParseToInt();
                Model.InSales_Type = row["INSALES_TYPE"].TryParseToInt();
                Model.StoreHouse_Type = row["STOREHOUSE_TYPE"].TryParseToInt();
                Model.UniformManage_Type = row["UNIFORMMANAGE_TYPE"].TryParseToInt();
                Model.Audit_UploadState = row["AUDIT_UPLOADSTATE"].TryParseToInt();
                Model.Revenue_UploadState = row["REVENUE_UPLOADSTATE"].TryParseToInt();
                Model.SaleCount_Limit = row["SALECOUNT_LIMIT"].TryParseToInt();
                Model.SaleAmount_Limit = row["SALEAMOUNT_LIMIT"].TryParseToInt();
                Model.Record_Discount = row["RECORD_DISCOUNT"].TryParseToInt();
                // OwnerUnit_ID is nullable, as the HasValue test below shows, so a shop without an
                // owner unit skips both owner lookups.
                Model.OwnerUnit_ID = row["OWNERUNIT_ID"].TryParseToInt();
                Model.OwnerUnit_Name = row["OWNERUNIT_NAME"].ToString();
                // When there is no owner unit id, OwnerUnit_Guid, SoftWare_Name, Endaccount_Url
                // and CommoditySale_Url keep their defaults.
                if (Model.OwnerUnit_ID.HasValue)
                {
                    OWNERUNIT OwnerUnitBll = new OWNERUNIT(_Transaction);
                    // Select reports whether the owner unit record was found; the Guid is copied
                    // only when it was.
                    if (OwnerUnitBll.Select(Model.OwnerUnit_ID))
                    {
                        Model.OwnerUnit_Guid = OwnerUnitBll.OWNERUNIT_GUID;
                    }
                    // 查询单位的系统类型
                    DataTable dtSoftWare = GetSoftWareConfig(_Transaction, Model.OwnerUnit_ID.ToString());
                    // Only the first software configuration row of the owner unit is read; an
                    // owner with no configuration leaves the three fields unset.
                    if (dtSoftWare.Rows.Count > 0)
                    {
                        // ToString on a database null yields an empty string, so these fields are
                        // never null once a configuration row exists.
                        Model.SoftWare_Name = dtSoftWare.Rows[0]["SOFTWARE_NAME"].ToString();
                        Model.Endaccount_Url = dtSoftWare.Rows[0]["ENDACCOUNTURL"].ToString();
                        Model.CommoditySale_Url = dtSoftWare.Rows[0]["COMMODITYSALEURL"].ToString();
                    }
                }

                // 查询当前门店的支付方式
                MOBILEPAYCODE mOBILEPAYCODE = GetShopMobilepayCode(_Transaction, ServerepartCode, row["SHOPTRADE"].ToString());
                // PropertyObject is tested as the sign that Search found a payment record; without
                // a match, Payment_Channel is left unset. The lookup uses the ServerepartCode
                // argument together with the row's SHOPTRADE.
                if (mOBILEPAYCODE.PropertyObject != null)
                {
                    Model.Payment_Channel = mOBILEPAYCODE.PAYMENT_CHANNEL;
                }
            }
            // The result is either null or a model with at least the shop columns filled.
            return Model;
        }

        /// <summary>
        /// 查询系统类型
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="OwnerUnitID"></param>
        /// <returns></returns>
        public static DataTable GetSoftWareConfig(Transaction _Transaction, string OwnerUnitID)
        {
            // OwnerUnitID is appended as a bare numeric literal, without quotes or escaping, so
            // callers must pass a numeric id string. DownloadServerpartShopByCode does this by
            // calling ToString on an id that has a value.
            string sql = @"
                SELECT SOFTWARE_NAME,ENDACCOUNTURL,COMMODITYSALEURL 
                FROM MOBILESERVICE_PLATFORM.T_SOFTWARECONFIG 
                WHERE OWNERUNIT_ID = " + OwnerUnitID;
            // AUTOTYPE is only the executor for this query in the caller's transaction.
            AUTOTYPE bll = new AUTOTYPE(_Transaction);
            // The table can be empty; the caller checks Rows.Count before reading.
            return bll.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 查询门店支付方式
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="BusinessType"></param>
        /// <returns></returns>
        public static MOBILEPAYCODE GetShopMobilepayCode(Transaction _Transaction, string ServerepartCode, string BusinessType)
        {
            // Both search parameters are added before Search runs, and the match is combined on
            // service area code and business type.
            MOBILEPAYCODE mOBILEPAYCODE = new MOBILEPAYCODE(_Transaction);
            mOBILEPAYCODE.AddSearchParameter("SERVERPART_CODE", ServerepartCode);
            mOBILEPAYCODE.AddSearchParameter("BUSINESSTYPE", BusinessType);
            // The boolean result of Search is not used here; callers test PropertyObject on the
            // returned object instead.
            mOBILEPAYCODE.Search();
            return mOBILEPAYCODE;
        }

        /// <summary>
        /// 下载自定义商品类别
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <returns></returns>
        public static List<CommodityTypeExModel> GetCommodityTypeByCode(Transaction _Transaction, string ServerepartCode, string LastTime = "")
        {
            // An empty list is returned when nothing matches.
            List<CommodityTypeExModel> List = new List<CommodityTypeExModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The categories are tied to a service area through A.PROVINCE_ID =
                // B.PROVINCE_CODE. Filtering on the service area code therefore yields the
                // categories of that area's province.
                Condition += " AND B.SERVERPART_CODE = '" + EscapeSql(ServerepartCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // LastTime must parse with the year/month/day 24-hour mask; only categories
                // changed after that moment are returned.
                Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // {0} receives Condition; with no arguments, the query returns the join of every
            // category with every service area in the same province.
            string sql = string.Format(@"SELECT 
                        A.COMMODITYTYPE_ID,A.COMMODITYTYPE_NAME,A.COMMODITYTYPE_CODE,
                        A.COMMODITYTYPE_PID,A.OPERATE_DATE,A.COMMODITYTYPE_VALID,A.COMMODITYTYPE_INDEX 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.PROVINCE_ID = B.PROVINCE_CODE{0}", Condition);
            // USERDEFINEDTYPE only supplies the transactional executor, even though the query
            // reads T_COMMODITYTYPE.
            USERDEFINEDTYPE Bll = new USERDEFINEDTYPE(_Transaction);
            DataRowCollection dtUserDefindType = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtUserDefindType)
            {
                CommodityTypeExModel Model = new CommodityTypeExModel();
                Model.CommodityType_ID = item["COMMODITYTYPE_ID"].TryParseToInt();
                Model.CommodityType_PID = item["COMMODITYTYPE_PID"].TryParseToInt();
                Model.CommodityType_Name = item["COMMODITYTYPE_NAME"].ToString();
                Model.CommodityType_Code = item["COMMODITYTYPE_CODE"].ToString();
                Model.CommodityType_Index = item["COMMODITYTYPE_INDEX"].TryParseToInt();
                Model.CommodityType_State = item["COMMODITYTYPE_VALID"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                // DataType 1 marks rows that come from the standard category table.
                // DownloadUserdefindTypeFromUnit sets 2, so both kinds can share
                // CommodityTypeExModel and still be told apart.
                Model.DataType = 1;
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 从单位端下载门店类别
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="BusinessType"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static List<CommodityTypeExModel> DownloadUserdefindTypeFromUnit(Transaction _Transaction, string ServerepartCode, string BusinessType, string LastTime)
        {
            List<CommodityTypeExModel> List = new List<CommodityTypeExModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // This table names the column SERVERPARTCODE, without the underscore used in
                // T_SERVERPART.
                Condition += " AND A.SERVERPARTCODE = '" + EscapeSql(ServerepartCode) + "'";
            }
            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                // BusinessType may list several values; for example, "1, 2" becomes IN ('1','2').
                Condition += " AND A.BUSINESSTYPE IN (" + ToSqlInList(BusinessType) + ")";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // When LastTime is present, only user-defined types changed after it are returned.
                Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The fixed predicate A.BUSINESSTYPE IS NOT NULL always holds, so the type rows
            // without a business type are never sent.
            string sql = string.Format(@"SELECT 
                        A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        A.OPERATE_DATE,A.USERDEFINEDTYPE_STATE,A.USERDEFINEDTYPE_INDEX 
                    FROM 
                        HIGHWAY_STORAGE.T_USERDEFINEDTYPE A 
                    WHERE 
                        A.BUSINESSTYPE IS NOT NULL{0}", Condition);
            USERDEFINEDTYPE Bll = new USERDEFINEDTYPE(_Transaction);
            DataRowCollection dtUserDefindType = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtUserDefindType)
            {
                CommodityTypeExModel Model = new CommodityTypeExModel();
                // The user-defined columns fill the same fields as the standard categories;
                // CommodityType_Code is left unset because this table supplies no code column
                // here.
                Model.CommodityType_ID = item["USERDEFINEDTYPE_ID"].TryParseToInt();
                Model.CommodityType_PID = item["USERDEFINEDTYPE_PID"].TryParseToInt();
                Model.CommodityType_Name = item["USERDEFINEDTYPE_NAME"].ToString();
                Model.CommodityType_Index = item["USERDEFINEDTYPE_INDEX"].TryParseToInt();
                Model.CommodityType_State = item["USERDEFINEDTYPE_STATE"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                // DataType 2 marks user-defined shop categories, in contrast to the 1 set by
                // GetCommodityTypeByCode.
                Model.DataType = 2;
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 下载商品信息，统一处理
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="BusinessType"></param>
        /// <param name="LastTime"></param>
        /// <param name="UniformManageType"></param>
        /// <returns></returns>
        public static List<CommodityExModel> GetCommodityFromUnit(Transaction _Transaction, string ServerepartCode, string BusinessType, string LastTime, int UniformManageType = 0)
        {
            // The list stays empty when the service area cannot be found or has no id.
            List<CommodityExModel> List = new List<CommodityExModel>();
            // The service area is resolved by code first, because the commodity query filters on
            // its numeric SERVERPART_ID and its PROVINCE_CODE.
            SERVERPART ServerpartBll = Serverpart.GetServerpartByCode(_Transaction, ServerepartCode);
            if (ServerpartBll.PropertyObject != null)
            {
                if (ServerpartBll.SERVERPART_ID.HasValue)
                {
                    // 非默认省份使用带省份编码后缀的商品表
                    string provinceCode = CoreDictionaryHelper.GetFieldEnum(_Transaction, ServerpartBll.PROVINCE_CODE).FieldEnum_Value;
                    // The enum value picks the commodity table. 620000 selects the base
                    // HIGHWAY_STORAGE.T_COMMODITY, while any other value adds a suffix, so a value
                    // of 123 reads T_COMMODITY_123.
                    if (provinceCode != "620000")
                    {
                        provinceCode = "_" + provinceCode;
                    }
                    else
                    {
                        provinceCode = "";
                    }

                    // Unlike the other methods, no service-area clause goes into Condition,
                    // because the area id is placed directly into {0} of the query.
                    string Condition = "";
                    if (!string.IsNullOrWhiteSpace(BusinessType))
                    {
                        Condition += " AND A.BUSINESSTYPE IN (" + ToSqlInList(BusinessType) + ")";
                    }
                    if (!string.IsNullOrWhiteSpace(LastTime))
                    {
                        // An incremental download, with the same date mask as the other methods.
                        Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
                    }
                    // 查询服务区的商品信息
                    string sql = string.Format(@"SELECT A.COMMODITY_ID,
                        NVL(B.COMMODITYTYPE_NAME,A.COMMODITY_TYPE) AS COMMODITY_TYPE,A.COMMODITY_CODE,
                        A.COMMODITY_BARCODE,A.COMMODITY_NAME,A.COMMODITY_RULE,A.COMMODITY_UNIT,
                        A.COMMODITY_EN,NVL(A.METERINGMETHOD,1) AS METERINGMETHOD,
                        NVL(A.CANSALE,1) AS CANCHANGEPRICE,A.COMMODITY_RETAILPRICE,
                        NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE) AS COMMODITY_MEMBERPRICE,
                        A.BUSINESSTYPE,A.COMMODITY_SYMBOL,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,
                        B.COMMODITYTYPE_CODE,A.COMMODITY_STATE,A.OPERATE_DATE 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY{2} A 
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE B 
                    ON 
                        A.COMMODITY_TYPE = TO_CHAR(B.COMMODITYTYPE_ID) 
                    WHERE 
                        A.COMMODITY_BARCODE IS NOT NULL AND 
                        A.BUSINESSTYPE NOT IN (9032,9990) AND 
                        A.COMMODITY_STATE <= 1 AND A.SERVERPART_ID = {0}{1}", ServerpartBll.SERVERPART_ID, Condition, provinceCode);

                    // Placeholders are {0} area id, {1} Condition and {2} table suffix. Member
                    // price falls back to retail price, CANSALE is exposed as CANCHANGEPRICE with
                    // a default of 1, and the category name replaces COMMODITY_TYPE when the join
                    // matches.
                    DataTable dtCommoditym = ServerpartBll.ExecuteDataTable(sql);
                    // 处理统一价格门店的情况
                    if (UniformManageType == 1)
                    {
                        // 统一价的门店
                        SERVERPART UniformServerpart = Serverpart.GetUniformServerpart(_Transaction, ServerpartBll.PROVINCE_CODE);
                        // The uniform-pricing service area is looked up by the same province code;
                        // if none exists or it has no id, the shop's own rows are returned
                        // unchanged.
                        if (UniformServerpart.PropertyObject != null)
                        {
                            if (UniformServerpart.SERVERPART_ID.HasValue)
                            {
                                // This uses the same query text, filters and table suffix as the
                                // shop query, but reads the uniform area's commodities instead.
                                sql = string.Format(@"SELECT 
                                A.COMMODITY_ID,NVL(B.COMMODITYTYPE_NAME,A.COMMODITY_TYPE) AS COMMODITY_TYPE,
                                A.COMMODITY_CODE,A.COMMODITY_BARCODE,
                                A.COMMODITY_NAME,A.COMMODITY_RULE,A.COMMODITY_UNIT,
                                A.COMMODITY_EN,NVL(A.METERINGMETHOD,1) AS METERINGMETHOD,
                                NVL(A.CANSALE,1) AS CANCHANGEPRICE,A.COMMODITY_RETAILPRICE,
                                NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE) AS COMMODITY_MEMBERPRICE,
                                A.BUSINESSTYPE,A.COMMODITY_SYMBOL,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,
                                B.COMMODITYTYPE_CODE,A.COMMODITY_STATE,A.OPERATE_DATE 
                            FROM 
                                HIGHWAY_STORAGE.T_COMMODITY{2} A 
                            LEFT JOIN 
                                HIGHWAY_STORAGE.T_COMMODITYTYPE B 
                            ON 
                                A.COMMODITY_TYPE = TO_CHAR(B.COMMODITYTYPE_ID) 
                            WHERE 
                                A.COMMODITY_BARCODE IS NOT NULL AND 
                                A.BUSINESSTYPE NOT IN (9032,9990) AND   --排除仓储和物业设备的商品
                                A.COMMODITY_STATE <= 1 AND A.SERVERPART_ID = {0}{1}", UniformServerpart.SERVERPART_ID, Condition, provinceCode);
                                // ServerpartBll again serves only as the executor; the uniform
                                // area's id is already embedded in the SQL.
                                DataTable dtUniformCommodity = ServerpartBll.ExecuteDataTable(sql);
                                // Merge folds the uniform rows into dtCommoditym, so the single
                                // loop below maps both sets into one list.
                                dtCommoditym.Merge(dtUniformCommodity);
                            }
                        }
                    }

                    // Each remaining row becomes one CommodityExModel, in table order: the shop
                    // rows first, then any merged rows.
                    foreach (DataRow item in dtCommoditym.Rows)
                    {
                        CommodityExModel Model = new CommodityExModel();
                        Model.Commodity_ID = item["COMMODITY_ID"].TryParseToInt();
                        Model.Commodity_Type = item["COMMODITY_TYPE"].ToString();
                        Model.Commodity_Code = item["COMMODITY_CODE"].ToString();
                        Model.Commodity_Barcode = item["COMMODITY_BARCODE"].ToString();
                        Model.Commodity_Name = item["COMMODITY_NAME"].ToString();
                        Model.Commodity_Rule = item["COMMODITY_RULE"].ToString();
                        Model.Commodity_Unit = item["COMMODITY_UNIT"].ToString();
                        Model.Commodity_EN = item["COMMODITY_EN"].ToString();
                        Model.MeteringMethod = item["METERINGMETHOD"].TryParseToInt();
                        Model.CanchangePrice = item["CANCHANGEPRICE"].TryParseToInt();
                        // Prices are parsed as decimals, while counts and flags are parsed as
                        // ints.
                        Model.Commodity_RetailPrice = item["COMMODITY_RETAILPRICE"].TryParseToDecimal();
                        Model.Commodity_MemberPrice = item["COMMODITY_MEMBERPRICE"].TryParseToDecimal();
                        Model.Businesstype = item["BUSINESSTYPE"].TryParseToInt();
                        Model.Commodity_Symbol = item["COMMODITY_SYMBOL"].ToString();
                        Model.Commodity_Hotkey = item["COMMODITY_HOTKEY"].ToString();
                        // A database null turns into an empty string through ToString, so this
                        // test leaves UserdefinedType_ID unset for commodities with no
                        // user-defined category.
                        if (item["USERDEFINEDTYPE_ID"].ToString() != "")
                        {
                            Model.UserdefinedType_ID = item["USERDEFINEDTYPE_ID"].TryParseToInt();
                        }
                        // CommodityType_Code comes from the joined category row and is empty when
                        // the left join finds no category.
                        Model.CommodityType_Code = item["COMMODITYTYPE_CODE"].ToString();
                        Model.Commodity_State = item["COMMODITY_STATE"].TryParseToInt();
                        Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();

                        List.Add(Model);
                    }
                }
            }
            return List;
        }

        /// <summary>
        /// 下载收银员信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static List<SellWorkerExModel> DownloadSellWorkerFromUnit(Transaction _Transaction, string ServerepartCode, string LastTime)
        {
            // An empty list is returned when no cashier matches.
            List<SellWorkerExModel> List = new List<SellWorkerExModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // A single quoted value inside IN behaves like an equality test on the service
                // area code.
                Condition += " AND A.SERVERPART_CODE IN ('" + EscapeSql(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // LastTime limits the result to cashiers changed after it, so a sync sends only
                // the changes.
                Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The "1 = 1" predicate lets Condition always start with AND; with no arguments, every
            // cashier row is returned.
            string sql = string.Format(@"SELECT 
                        A.CASHWORKER_ID,A.CASHWORKER_LOGINNAME,A.CASHWORKER_NAME,
                        A.CASHWORKER_LOGINPWD,A.WORKER_OTHER,A.OPERATE_DATE,A.WORKER_VALID 
                    FROM 
                        HIGHWAY_STORAGE.T_CASHWORKER A 
                    WHERE 
                        1 = 1{0}", Condition);
            // The CASHWORKER instance exists only to run the query in the caller's transaction.
            DataRowCollection dtSellWorker = new CASHWORKER(_Transaction).ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtSellWorker)
            {
                SellWorkerExModel Model = new SellWorkerExModel();
                Model.SellWorker_ID = item["CASHWORKER_ID"].TryParseToInt();
                // The login name becomes SellWorker_Code, and the stored login password column is
                // copied as it is.
                Model.SellWorker_Code = item["CASHWORKER_LOGINNAME"].ToString();
                Model.SellWorker_Name = item["CASHWORKER_NAME"].ToString();
                Model.SellWorker_Password = item["CASHWORKER_LOGINPWD"].ToString();
                // WORKER_OTHER is passed on unparsed as the PowerRight string.
                Model.PowerRight = item["WORKER_OTHER"].ToString();
                Model.SellWorker_State = item["WORKER_VALID"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 查询稽核任务
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="BusinessType">模块类别，多个用逗号隔开，通过IN的方式查询；为空则不限制</param>
        /// <returns></returns>
        public static List<AudiTaskModel> GetAuditTask(Transaction _Transaction, string ServerepartCode, string BusinessType, string LastTime = "")
        {
            // One model is produced per audit task detail row.
            List<AudiTaskModel> List = new List<AudiTaskModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The audit header table names its column SERVERPARTCODE.
                Condition += " AND A.SERVERPARTCODE = '" + EscapeSql(ServerepartCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(BusinessType))
            {
                Condition += " AND A.BUSINESSTYPE IN (" + ToSqlInList(BusinessType) + ")";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // The change filter applies to the detail table B, since each returned model is a
                // detail row.
                Condition += " AND B.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The join repeats the header's start and end dates on every detail row. The detail id
            // becomes AuditTask_ID, and the detail's ISVALID becomes the state.
            string sql = string.Format(@"SELECT 
                    B.AUDITTASKSDETILS_ID,A.AUDITTASKS_STARTDATE,A.AUDITTASKS_ENDDATE,
                    B.STRATTIME,B.ENDTIME,B.ISVALID AS AUDITTASKS_ISVALID,B.OPERATE_DATE 
                FROM 
                    HIGHWAY_SELLDATA.T_AUDITTASKS A,
                    HIGHWAY_SELLDATA.T_AUDITTASKSDETILS B
                WHERE 
                    A.AUDITTASKS_ID = B.AUDITTASKS_ID{0}", Condition);
            // AUDITTASKS is only the executor for this joined query.
            AUDITTASKS Bll = new AUDITTASKS(_Transaction);
            DataRowCollection dtAuditTask = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtAuditTask)
            {
                AudiTaskModel Model = new AudiTaskModel();
                Model.AuditTask_ID = item["AUDITTASKSDETILS_ID"].TryParseToInt();
                Model.AuditTask_StartDate = item["AUDITTASKS_STARTDATE"].TryParseToDateTime();
                Model.AuditTask_EndDate = item["AUDITTASKS_ENDDATE"].TryParseToDateTime();
                // STRATTIME is parsed unconditionally; ENDTIME is parsed only when it has a value.
                Model.AuditTask_StartTime = item["STRATTIME"].TryParseToInt();
                // A null ENDTIME leaves AuditTask_EndTime unset instead of passing an empty string
                // to the parser.
                if (!string.IsNullOrWhiteSpace(item["ENDTIME"].ToString()))
                {
                    Model.AuditTask_EndTime = item["ENDTIME"].TryParseToInt();
                }
                Model.AuditTask_State = item["AUDITTASKS_ISVALID"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 查询促销信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <returns></returns>
        public static List<PromotionExModel> GetPromotion(Transaction _Transaction, string ServerepartCode, string ServerepartShopCode, string LastTime = "")
        {
            // An empty list is returned when no released promotion matches.
            List<PromotionExModel> List = new List<PromotionExModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The service area and shop filters apply to T_RTPROMOTION, the per-shop release
                // rows. A promotion can therefore appear once for each matching release row.
                Condition += " AND B.SERVERPART_CODE = '" + EscapeSql(ServerepartCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(ServerepartShopCode))
            {
                Condition += " AND B.SHOPCODE = '" + EscapeSql(ServerepartShopCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // The change filter uses the promotion header's OPERATE_DATE, not the release
                // row's.
                Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Header state 0 is sent as 0. Any other header state sends the shop-level
            // RTPROMOTION_STATE instead, so a header of 1 with a release state of 0 is sent as 0.
            string sql = string.Format(@"SELECT 
                    A.PROMOTION_ID,A.SALESPROMOTE_TYPE,A.SALESPROMOTE_NAME,
                    A.TICKET_PREFIX,A.SALESPROMOTE_STARTDATE,A.SALESPROMOTE_ENDDATE,
                    A.COMMODITY_CODE,A.CONDITION_SKUCODE,A.COMMODITY_IDS,A.CONDITION_SKU,
                    CASE WHEN A.SALESPROMOTE_STATE = 0 THEN A.SALESPROMOTE_STATE 
                        ELSE B.RTPROMOTION_STATE END AS SALESPROMOTE_STATE,
                    A.OPERATE_DATE,A.SALESPROMOTE_DESC 
                FROM 
                    MEMBERSHIP_STORAGE.T_PROMOTION A,
                    MEMBERSHIP_STORAGE.T_RTPROMOTION B 
                WHERE 
                    --SALESPROMOTE_STATE：0【无效】；1【有效】；2【审核中】，只查询有效和无效的数据
                    A.PROMOTION_ID = B.PROMOTION_ID AND A.SALESPROMOTE_STATE IN (0,1){0}", Condition);
            // PROMOTION is only the executor for this joined query.
            PROMOTION Bll = new PROMOTION(_Transaction);
            DataRowCollection dtPromotion = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtPromotion)
            {
                PromotionExModel Model = new PromotionExModel();
                Model.Promotion_ID = item["PROMOTION_ID"].TryParseToInt();
                Model.Promotion_Type = item["SALESPROMOTE_TYPE"].TryParseToInt();
                Model.Promotion_Name = item["SALESPROMOTE_NAME"].ToString();
                Model.Ticket_Prefix = item["TICKET_PREFIX"].ToString();
                Model.Promotion_StartDate = item["SALESPROMOTE_STARTDATE"].TryParseToDateTime();
                Model.Promotion_EndDate = item["SALESPROMOTE_ENDDATE"].TryParseToDateTime();
                // The fields follow the model's names rather than the columns: COMMODITY_IDS fills
                // Commodity_MainAmount, and CONDITION_SKU fills Commodity_AuxiliaryAmount.
                Model.Commodity_Main = item["COMMODITY_CODE"].ToString();
                Model.Commodity_Auxiliary = item["CONDITION_SKUCODE"].ToString();
                Model.Commodity_MainAmount = item["COMMODITY_IDS"].ToString();
                Model.Commodity_AuxiliaryAmount = item["CONDITION_SKU"].ToString();
                // The state taken here is the computed SALESPROMOTE_STATE from the CASE
                // expression.
                Model.Promotion_State = item["SALESPROMOTE_STATE"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                Model.Promotion_Explain = item["SALESPROMOTE_DESC"].ToString();
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 查询移动付款方式配置信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <returns></returns>
        public static List<MobileConfigModel> GetMobileConfig(Transaction _Transaction, string ServerepartCode, string ServerepartShopCode, string LastTime = "")
        {
            // One model is returned per merchant payment configuration row.
            List<MobileConfigModel> List = new List<MobileConfigModel>();
            string Condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                Condition += " AND A.SERVERPART_CODE = '" + EscapeSql(ServerepartCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(ServerepartShopCode))
            {
                // This table names the shop column SERVERPARTSHOP_CODE.
                Condition += " AND A.SERVERPARTSHOP_CODE = '" + EscapeSql(ServerepartShopCode) + "'";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND A.OPERATE_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The state is not filtered, so invalid configurations are also sent along with their
            // BUSINESSSHOPCODE_STATE.
            string sql = string.Format(@"SELECT 
                    A.BUSINESSSHOPCODE_ID,A.PAYMENT_CHANNEL,A.BUSINESS_CODE,
                    A.BUSINESS_KEY,A.BUSINESS_BRANCHNO,A.BUSINESS_COUNTERNUM,
                    A.BUSINESS_APPID,A.BUSINESS_SPARECODE,A.CHANNEL_URL,
                    A.BUSINESSSHOPCODE_STATE,A.OPERATE_DATE 
                FROM 
                    COOP_MERCHANT.T_BUSINESSSHOPCODE A 
                WHERE 
                    1 = 1{0}", Condition);
            // BUSINESSSHOPCODE only runs the query in the caller's transaction.
            BUSINESSSHOPCODE Bll = new BUSINESSSHOPCODE(_Transaction);
            DataRowCollection dtSellWorker = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtSellWorker)
            {
                MobileConfigModel Model = new MobileConfigModel();
                Model.MobileConfig_Id = item["BUSINESSSHOPCODE_ID"].TryParseToInt();
                // Payment_Channel is parsed to an int, while the merchant codes and keys stay as
                // strings.
                Model.Payment_Channel = item["PAYMENT_CHANNEL"].TryParseToInt();
                Model.Business_Code = item["BUSINESS_CODE"].ToString();
                Model.Business_Key = item["BUSINESS_KEY"].ToString();
                Model.Business_BranchNo = item["BUSINESS_BRANCHNO"].ToString();
                Model.Business_CounterNum = item["BUSINESS_COUNTERNUM"].ToString();
                Model.Business_AppId = item["BUSINESS_APPID"].ToString();
                Model.Business_SpareCode = item["BUSINESS_SPARECODE"].ToString();
                Model.Channel_Url = item["CHANNEL_URL"].ToString();
                Model.MobileConfig_State = item["BUSINESSSHOPCODE_STATE"].TryParseToInt();
                Model.Operate_Date = item["OPERATE_DATE"].TryParseToDateTime();
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 查询配置信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="MachineMacAddress"></param>
        /// <returns></returns>
        public static List<ConfigurationModel> GetConfiguration(Transaction _Transaction, string MachineMacAddress)
        {
            // An empty list is returned for an address with no configuration.
            List<ConfigurationModel> List = new List<ConfigurationModel>();
            // The only filter is the machine's MAC address; there is no LastTime, so every call
            // returns that machine's full set.
            string sql = string.Format(@"SELECT 
                    MACHINECONFIGURATION_ID,CONFIGURATION_NAME,CONFIGURATION_VALUES,CONFIGURATION_DATE 
                FROM 
                    HIGHWAY_EXCHANGE.T_MACHINECONFIGURATION 
                WHERE 
                    MACHINE_MACADDRESS = '{0}'", EscapeSql(MachineMacAddress));
            CONFIGURATION Bll = new CONFIGURATION(_Transaction);
            // CONFIGURATION executes the query inside the caller's transaction.
            DataRowCollection dtSellWorker = Bll.ExecuteDataTable(sql).Rows;
            foreach (DataRow item in dtSellWorker)
            {
                ConfigurationModel Model = new ConfigurationModel();
                Model.Configuration_ID = item["MACHINECONFIGURATION_ID"].TryParseToInt();
                Model.Configuration_Name = item["CONFIGURATION_NAME"].ToString();
                Model.Configuration_Values = item["CONFIGURATION_VALUES"].ToString();
                // CONFIGURATION_DATE is what fills Operate_Date for configuration entries.
                Model.Operate_Date = item["CONFIGURATION_DATE"].TryParseToDateTime();
                List.Add(Model);
            }
            return List;
        }

        /// <summary>
        /// 查询IC卡消费信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetICCardInfo(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            string Condition = "";
            // The service area clause is always added here, unlike the optional filters elsewhere;
            // a null code is concatenated as an empty literal ''.
            Condition += " AND SERVERPARTCODE = '" + EscapeSql(ServerepartCode) + "'";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // An optional change filter, with the same date mask as the other methods.
                Condition += " AND CONFIGURATION_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Rows are returned as a raw DataTable instead of a mapped model list.
            string sql = string.Format(@"SELECT 
                    A.ICCARDINFO_ID,A.MEMBERSHIP_ID,A.ICCARD_CODE,
                    A.MEMBERSHIP_CARD,A.ICCART_STATUE,A.ICCART_PWD,
                    A.SENDCARD_DATE,A.OPERATE_DATE,A.ICCARD_DESC 
                FROM 
                    MEMBERSHIP_STORAGE.T_ICCARDINFO A 
                WHERE 
                    1 = 1{0}", Condition);
            // ORDER BY is appended only when both bounds are given, so that paging works on a
            // fixed order.
            if (StartNum != null && EndNum != null)
            {
                sql += " ORDER BY CONFIGURATION_DATE,CONFIGURATION_ID";
            }
            // GetPageSql receives the bounds in every case, including when they are null.
            sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);
            // CONFIGURATION serves only as the executor, even though the table belongs to the
            // membership schema.
            CONFIGURATION Bll = new CONFIGURATION(_Transaction);
            return Bll.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 查询会员信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetMemberShipInfo(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            string Condition = "";
            // The service area clause is mandatory here as well, so a call always targets one
            // code.
            Condition += " AND SERVERPARTCODE = '" + EscapeSql(ServerepartCode) + "'";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // An optional change filter, built in the same way as in GetICCardInfo.
                Condition += " AND CONFIGURATION_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            string sql = string.Format(@"SELECT 
                    A.MEMBERSHIP_ID,A.MEMBERSHIP_TYPE,A.MEMBERSHIP_CODE,
                    A.MEMBERSHIP_NAME,A.MEMBERSHIP_CARD,A.MEMBERSHIP_LEVEL,
                    A.MEMBERSHIP_PASSWORD,A.MEMBERSHIP_POINT,A.ACCOUNT_BALANCE,
                    A.MEMBERSHIP_SEX,A.MEMBERSHIP_BIRTHDAY,A.MEMBERSHIP_MOBILEPHONE,
                    A.MEMBERSHIP_TELEPHONE,A.CERTIFICATE_NUMBER,A.MEMBERSHIP_EMAIL,
                    A.MEMBERSHIP_ADDRESS,A.RECOMMEND_ID,A.RECOMMEND_NAME,
                    A.MEMBERSHIP_STATE,A.OPERATE_DATE,A.MEMBERSHIP_DESC,
                    A.MEMBERSHIP_COMPANY,A.EXTERNALMEMBER_ID 
                FROM 
                    MEMBERSHIP_STORAGE.T_MEMBERSHIP A
                WHERE 
                    1 = 1{0}", Condition);
            // Ordering is added only for paged calls, for the same reason as in GetICCardInfo.
            if (StartNum != null && EndNum != null)
            {
                sql += " ORDER BY CONFIGURATION_DATE,CONFIGURATION_ID";
            }
            // The paging wrapper is applied after the optional ORDER BY, so the ordering sits
            // inside the paged query.
            sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);
            CONFIGURATION Bll = new CONFIGURATION(_Transaction);
            return Bll.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 套卡权限明细表
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetCompanyAuthority(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            string Condition = "";
            // The mandatory service area clause matches the other two paged membership queries.
            Condition += " AND SERVERPARTCODE = '" + EscapeSql(ServerepartCode) + "'";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Condition += " AND CONFIGURATION_DATE > TO_DATE('" + EscapeSql(LastTime) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            string sql = string.Format(@"SELECT 
                    A.COMPANYAUTHORIZE_ID,A.COMPANY_ID,
                    A.PROVINCE_CODE,A.SERVERPART_ID,A.SERVERPART_CODE,
                    A.SERVERPART_NAME,A.SERVERPARTSHOP_ID,A.SHOPCODE,
                    A.SHOPNAME,A.OPERATE_DATE
                FROM 
                    MEMBERSHIP_STORAGE.T_COMPANYAUTHORIZE A 
                WHERE 
                    1 = 1{0}", Condition);
            // The paged path is handled the same way as in the two methods above.
            if (StartNum != null && EndNum != null)
            {
                sql += " ORDER BY CONFIGURATION_DATE,CONFIGURATION_ID";
            }
            // The result comes back unmapped, one DataTable row per authorization record.
            sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);
            CONFIGURATION Bll = new CONFIGURATION(_Transaction);
            return Bll.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获取订单及其明细
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SaleBillCode"></param>
        /// <returns></returns>
        public static SaleBillModel GetSaleBillList(Transaction transaction, string SaleBillCode)
        {
            // A new model is returned even when no bill matches, so callers cannot rely on null;
            // an unmatched bill leaves SaleBill_ID unset and SaleDetailList null.
            SaleBillModel saleBillModel = new SaleBillModel();
            SALEBILL _SALEBILL = new SALEBILL(transaction);
            _SALEBILL.AddSearchParameter("SALEBILL_CODE", SaleBillCode);
            // Search returns whether a bill with this code was found; all the copying below runs
            // only in that case.
            if (_SALEBILL.Search())
            {
                saleBillModel.SaleBill_ID = _SALEBILL.SALEBILL_ID;
                saleBillModel.SaleBill_Code = _SALEBILL.SALEBILL_CODE;
                saleBillModel.Membership_ID = _SALEBILL.MEMBERSHIP_ID;
                // Pay_Method starts as the bill's own value and may be replaced below by the
                // method mapped from the payment record's channel.
                saleBillModel.Pay_Method = _SALEBILL.PAY_METHOD;
                PAYRECORD _PAYRECORD = new PAYRECORD(transaction);
                _PAYRECORD.AddSearchParameter("SALEBILL_CODE", SaleBillCode);
                // The payment record is looked up by the same bill code; if none is found, the
                // bill's method stands.
                if (_PAYRECORD.Search())
                {
                    // Each pair of channel names maps to one method code: the first pair to 1, the
                    // second to 2, the third to 3. Any other name keeps the bill's value.
                    switch (_PAYRECORD.CHANNEL_TYPE)
                    {
                        case "微信":
                        case "微信支付":
                            saleBillModel.Pay_Method = 1;
                            break;
                        case "支付宝":
                        case "支付宝支付":
                            saleBillModel.Pay_Method = 2;
                            break;
                        case "实业饭卡":
                        case "余额支付":
                            saleBillModel.Pay_Method = 3;
                            break;
                        default:
                            break;
                    }
                }
                // The remaining header fields are copied one by one from the loaded SALEBILL
                // record.
                saleBillModel.Table_Number = _SALEBILL.TABLE_NUMBER;
                saleBillModel.Take_Type = _SALEBILL.TAKE_TYPE;
                saleBillModel.Pack_Type = _SALEBILL.PACK_TYPE;
                saleBillModel.Order_Person = _SALEBILL.ORDER_PERSON;
                saleBillModel.Order_PersonTel = _SALEBILL.ORDER_PERSONTEL;
                saleBillModel.Order_Date = _SALEBILL.ORDER_DATE;
                saleBillModel.Reservation_Date = _SALEBILL.RESERVATION_DATE;
                saleBillModel.Reservation_EndDate = _SALEBILL.RESERVATION_ENDDATE;
                saleBillModel.Record_Count = _SALEBILL.RECORD_COUNT;
                saleBillModel.Total_Count = _SALEBILL.TOTAL_COUNT;
                saleBillModel.Order_Amount = _SALEBILL.ORDER_AMOUNT;
                saleBillModel.Pack_Amount = _SALEBILL.PAY_AMOUNT;
                saleBillModel.Consume_Score = _SALEBILL.CONSUME_SCORE;
                saleBillModel.Coupon_Amount = _SALEBILL.COUPON_AMOUNT;
                saleBillModel.Pay_Amount = _SALEBILL.PAY_AMOUNT;
                saleBillModel.Take_Number = _SALEBILL.TAKE_NUMBER;
                saleBillModel.SaleBill_State = _SALEBILL.SALEBILL_STATE;
                saleBillModel.SaleBill_Desc = _SALEBILL.SALEBILL_DESC;
                // The detail list is created only for a found bill, so it is never null once
                // SaleBill_ID is set.
                saleBillModel.SaleDetailList = new List<SaleDetailModel>();
                // The bill id is appended as a number, taken from the record found above, to load
                // its detail rows.
                DataTable dt = new SALEDETAIL(transaction).FillDataTable(
                    "WHERE SALEBILL_ID = " + saleBillModel.SaleBill_ID.ToString()
                    );
                // Sorting the default view by SALEDETAIL_ID, then calling ToTable, puts the
                // details in id order whatever order the database returns.
                dt.DefaultView.Sort = "SALEDETAIL_ID";
                foreach (DataRow item in dt.DefaultView.ToTable().Rows)
                {
                    SaleDetailModel saleDetailModel = new SaleDetailModel();

                    saleDetailModel.SaleDetail_ID = item["SALEDETAIL_ID"].TryParseToInt();
                    saleDetailModel.SaleBill_ID = item["SALEBILL_ID"].TryParseToInt();
                    saleDetailModel.Commodity_ID = item["COMMODITY_ID"].TryParseToInt();
                    saleDetailModel.Commodity_Code = item["COMMODITY_CODE"].ToString();
                    saleDetailModel.Commodity_Name = item["COMMODITY_NAME"].ToString();
                    saleDetailModel.Commodity_BarCode = item["COMMODITY_BARCODE"].ToString();
                    saleDetailModel.Commodity_Unit = item["COMMODITY_UNIT"].ToString();
                    saleDetailModel.Commodity_Rule = item["COMMODITY_RULE"].ToString();
                    // Quantities, prices and amounts are parsed as doubles, unlike the decimal
                    // prices in the commodity download.
                    saleDetailModel.Order_Count = item["ORDER_COUNT"].TryParseToDouble();
                    saleDetailModel.Average_Price = item["AVERAGE_PRICE"].TryParseToDouble();
                    saleDetailModel.Discount_Amount = item["DISCOUNT_AMOUNT"].TryParseToDouble();
                    saleDetailModel.Order_Amount = item["ORDER_AMOUNT"].TryParseToDouble();
                    saleDetailModel.SaleDetail_Desc = item["SALEDETAIL_DESC"].ToString();

                    saleBillModel.SaleDetailList.Add(saleDetailModel);
                }
            }
            return saleBillModel;
        }

        #endregion

        /// <summary>
        /// 判断当前门店是否在转发配置中，是则进行数据转发上传操作
        /// </summary>
        /// <param name="ServerpartCode"></param>
        /// <param name="TransmitUrl"></param>
        /// <returns></returns>
        public static bool IsFromNewServer(string ServerpartCode, ref string TransmitUrl)
        {
            // TransmitUrl is assigned through ref before any test, so the caller receives the
            // setting even when false is returned.
            TransmitUrl = System.Configuration.ConfigurationManager.AppSettings["TransmitUrl"];
            string TransmitCode = System.Configuration.ConfigurationManager.AppSettings["TransmitCode"];
            // Forwarding needs both settings to be non-blank; if either is missing, the method
            // returns false.
            if (!string.IsNullOrWhiteSpace(TransmitUrl) && !string.IsNullOrWhiteSpace(TransmitCode))
            {
                // Contains tests the raw TransmitCode setting as a substring, so with "1001,1002"
                // configured, the code "1001" returns true.
                if (TransmitCode.Contains(ServerpartCode))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Null is passed through, and each single quote is doubled, so it's becomes it''s
            // inside a quoted SQL literal.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的值转换为SQL IN子句中的字符串常量列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string ToSqlInList(string value)
        {
            // The value is split on commas, each item is trimmed and re-quoted, and the items are
            // joined back with commas; " 1, '2' " becomes '1','2'. Callers only pass non-blank
            // strings, so the null case is not reached from this class.
            return string.Join(",", value.Split(',').Select(item =>
            {
                string text = item.Trim();
                // Requiring a length of at least 2 keeps a lone quote from being read as an
                // opening and closing pair.
                if (text.Length >= 2 && text.StartsWith("'") && text.EndsWith("'"))
                {
                    // The outer quotes are stripped and doubled quotes restored before
                    // re-escaping, so input already quoted as 'a''b' comes out as 'a''b' again
                    // instead of being doubled twice.
                    text = text.Substring(1, text.Length - 2).Replace("''", "'");
                }
                // Every item ends up as an escaped string literal, including numeric codes and
                // empty items, which become ''.
                return "'" + EscapeSql(text) + "'";
            }));
        }

    }
}

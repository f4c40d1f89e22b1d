/*
 * Reads service-area shop records from the database and turns them into model objects or a raw
 * DataTable. GetShopInfoByCode finds one shop by serverpart code and shop code through the
 * entity's own search, copies its fields and, when a brand id is set, reads the brand to build an
 * icon address. GetMSPBShopByCode runs a hand-written join on another schema and returns the rows
 * unmapped. The list query builds a SQL WHERE from the search model, loads every match in one
 * read, then filters by keyword, sorts and pages in memory before handing each row to
 * BindDataRowToModel. The caller's Transaction is passed to every entity object, so all reads in
 * one call share it.
 */
using HZQR.Common;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.HighWay.Running.Business;
using Newtonsoft.Json;
using System.Linq;
using AlsaRen.Common.Config;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 服务区专卖点公共方法类
    /// </summary>
    public partial class ServerpartShopHelper
    {
        /// <summary>
        /// 通过ShopCode获取专卖点信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCode">服务区Code</param>
        /// <param name="ShopCode">专卖点Code</param>
        /// <returns></returns>
        public static AlsaRen.Common.Model.ServerpartShopModel GetShopInfoByCode(Transaction transaction, string ServerpartCode, string ShopCode)
        {
            // The model is created before the search and returned either way, so a shop that is
            // not found gives a non-null model whose fields all keep their defaults.
            var model = new AlsaRen.Common.Model.ServerpartShopModel();
            var shop = new SERVERPARTSHOP(transaction);
            // Both codes are set as search conditions before Search() runs; when Search() returns
            // false the block is skipped and the empty model goes back.
            shop.AddSearchParameter("SERVERPART_CODE", ServerpartCode);
            shop.AddSearchParameter("SHOPCODE", ShopCode);
            if (shop.Search())
            {
                model.ServerpartShopId = shop.SERVERPARTSHOP_ID;
                model.ServerpartShop_Code = shop.SHOPCODE;
                model.ServerpartShop_Name = shop.SHOPNAME;
                model.Serverpart_Id = shop.SERVERPART_ID;
                model.Serverpart_Code = shop.SERVERPART_CODE;
                model.Serverpart_Name = shop.SERVERPART_NAME;
                model.OwnerUnit_Id = shop.OWNERUNIT_ID;
                model.OwnerUnit_Name = shop.OWNERUNIT_NAME;
                model.Business_TradeName = shop.BUSINESS_TRADENAME;
                model.Business_BrandName = shop.BRAND_NAME;
                //查询专卖点品牌
                if (shop.BUSINESS_BRAND != null)
                {
                    var brand = new BRAND(transaction);
                    brand.BRAND_ID = shop.BUSINESS_BRAND == null ? null : (int?)shop.BUSINESS_BRAND;
                    if (brand.Select())
                    {
                        // The icon address is the configured base string followed directly by
                        // BRAND_INTRO, with no separator added, so the setting and the stored
                        // value must join into a usable address.
                        model.Business_BrandIcon = AppSettings.CoopMerchantUrls + brand.BRAND_INTRO;
                    }
                }
                // Each nullable source value is checked before the cast, so a missing value stays
                // null in the model rather than failing the conversion.
                model.Business_Type = shop.BUSINESS_TYPE == null ? null : (int?)shop.BUSINESS_TYPE;
                model.Business_State = shop.BUSINESS_STATE == null ? null : (int?)shop.BUSINESS_STATE;
                model.Transfer_Type = shop.TRANSFER_TYPE == null ? null : (int?)shop.TRANSFER_TYPE;
                model.InSalesType = shop.INSALES_TYPE == null ? null : (int?)shop.INSALES_TYPE;
                // The shop's ISVALID flag is what the model exposes as ServerpartShop_State.
                model.ServerpartShop_State = shop.ISVALID;
            }
            return model;
        }
        /// <summary>
        /// 通过ShopCode获取专卖点信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ShopCode"></param>
        /// <returns></returns>
        public static DataTable GetMSPBShopByCode(Transaction transaction, string ServerpartCode, string ShopCode)
        {
            // Serverpart and shop rows are joined on both province code and serverpart id. Single
            // quotes in each code are doubled so they stay inside the string literal, and a null
            // code formats as an empty string, giving a comparison with ''.
            string sql = string.Format(@"SELECT 
                    A.PROVINCE_CODE,A.SPREGIONTYPE_ID,A.SPREGIONTYPE_NAME,A.SPREGIONTYPE_INDEX,A.STATISTICS_TYPE,
                    A.SERVERPART_CODE,A.SERVERPART_ID,A.SERVERPART_CODE,A.SERVERPART_NAME,A.SERVERPART_INDEX,
                    B.SERVERPARTSHOP_ID,B.SHOPTRADE,B.SHOPREGION,B.SHOPCODE,B.SHOPNAME,B.SHOPSHORTNAME,
                    B.ISVALID,B.BUSINESS_STATE,B.BUSINESS_TYPE,B.BUSINESS_STARTDATE,B.BUSINESS_ENDDATE
                FROM 
                    MOBILESERVICE_PLATFORM.T_SERVERPART A,
                    MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP B 
                WHERE 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND A.SERVERPART_ID = B.SERVERPART_ID AND 
                    A.SERVERPART_CODE = '{0}' AND B.SHOPCODE = '{1}'", ServerpartCode?.Replace("'", "''"), ShopCode?.Replace("'", "''"));
            // This shop entity is used only to run the hand-built SQL on the caller's transaction;
            // the table returned has exactly the columns listed in the SELECT.
            var shop = new SuperMap.RealEstate.MobileServicePlatform.Business.SERVERPARTSHOP(transaction);
            return shop.ExecuteDataTable(sql, null, 0, 0);
        }
        #region 专卖点列表查询
        /// <summary>
        /// 根据条件查询专卖点集合
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<AlsaRen.Common.Model.SERVERPARTSHOPModel> GetSERVERPARTSHOPList(Transaction transaction, AlsaRen.Common.Model.SearchModel<AlsaRen.Common.Model.SERVERPARTSHOPModel> searchModel)
        {
            // Overload for callers that don't need the match count: a local counter is passed by
            // ref to the full version and then dropped.
            int TotalCount = 0;
            return GetSERVERPARTSHOPList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 根据条件查询专卖点集合
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="TotalCount">查询数量</param>
        /// <param name="searchModel">查询条件</param>
        /// <returns></returns>
        public static List<Model.SERVERPARTSHOPModel> GetSERVERPARTSHOPList(Transaction transaction, ref int TotalCount, Model.SearchModel<Model.SERVERPARTSHOPModel> searchModel)
        {
            List<Model.SERVERPARTSHOPModel> SERVERPARTSHOPModelList = new List<Model.SERVERPARTSHOPModel>();
            // strWhere holds the SQL condition sent to the database; whereOrKeyWord holds a
            // DataView RowFilter expression applied to the loaded rows afterwards.
            string strWhere = "";
            string whereOrKeyWord = "";
            // With no SearchParameter both strings stay empty, so every shop row is loaded and
            // only the keyword, sort and paging steps narrow the result.
            if (searchModel.SearchParameter != null)
            {
                // The four names passed here are the fields this method turns into conditions by
                // hand below, as IN lists or a province subquery.
                strWhere = OperationDataHelper<Model.SERVERPARTSHOPModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPARTSHOP_IDS", "SERVERPART_CODE", "PROVINCE_CODE", "SERVERPART_IDS" });
                // The keyword is added only when a condition was built, which lets each later
                // clause test strWhere == "" to choose between starting with "WHERE " and
                // appending " AND ".
                if (strWhere != "")
                {
                    strWhere = "WHERE " + strWhere;
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPARTSHOP_IDS))
                {
                    // Only all-digit entries survive: " 12, ,7a,30" splits and trims to "12", "",
                    // "7a", "30", and the empty and non-digit entries are dropped, leaving "12,30"
                    // for the IN list.
                    string shopIds = string.Join(",", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').Select(id => id.Trim()).Where(id => id != "" && id.All(char.IsDigit)));
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SERVERPARTSHOP_ID IN (" + shopIds + ")";
                }
                // Serverpart scope follows a fixed priority: SERVERPART_IDS, else SERVERPART_CODE,
                // else PROVINCE_CODE, else only shops with a serverpart id. Just one of these
                // branches adds a clause.
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_IDS))
                {
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Select(id => id.Trim()).Where(id => id != "" && id.All(char.IsDigit)));
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SERVERPART_ID IN (" + serverpartIds + ")";
                }
                else if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SERVERPART_CODE))
                {
                    // A comma-separated code list becomes a quoted IN list, e.g. "A01,B02" gives
                    // SERVERPART_CODE IN ('A01','B02'). Quotes are doubled before the commas are
                    // expanded, so a quote inside a code stays part of its literal.
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SERVERPART_CODE IN ('" + searchModel.SearchParameter.SERVERPART_CODE.Replace("'", "''").Replace(",", "','") + "')";
                }
                else if (searchModel.SearchParameter.PROVINCE_CODE.HasValue)
                {
                    // The numeric province code is looked up in the DIVISION_CODE dictionary, and
                    // the entry's KeyID, not the code itself, is compared with
                    // T_SERVERPART.PROVINCE_CODE through a correlated EXISTS on the shop's
                    // serverpart id.
                    var fieldEnum = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnum("DIVISION_CODE", searchModel.SearchParameter.PROVINCE_CODE.ToString(), transaction);
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "EXISTS (SELECT 1 FROM T_SERVERPART WHERE T_SERVERPART.SERVERPART_ID = T_SERVERPARTSHOP.SERVERPART_ID AND PROVINCE_CODE = " + fieldEnum.KeyID + ")";
                }
                else
                {
                    // With no serverpart or province scope given, shops that have no serverpart id
                    // are still left out.
                    strWhere += (strWhere == "" ? "WHERE " : " AND ") + "SERVERPART_ID IS NOT NULL";
                }
            }

            // All rows matching the SQL condition are read at once; keyword filtering, sorting,
            // counting and paging below all run on this in-memory table.
            System.Data.DataTable dt = new SERVERPARTSHOP(transaction).FillDataTable(strWhere, null, 0, 0);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Each comma-separated column name in Key is ORed with the same LIKE pattern: Key
                // "SHOPNAME,SHOPCODE" with Value "ab" yields "SHOPNAME like '%ab%' or SHOPCODE
                // like '%ab%'". Names are used as given, so each must be a column of the loaded
                // table or setting RowFilter throws.
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    whereOrKeyWord += (whereOrKeyWord == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }
            if (whereOrKeyWord != "")
            {
                dt.DefaultView.RowFilter = whereOrKeyWord;
            }
            // SortStr goes straight into DataView.Sort, so it must be a sort expression over the
            // table's columns, such as "SHOPNAME DESC".
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted view into a new table, so the count and the
            // paging see only matching rows, in the new order.
            dt = dt.DefaultView.ToTable();
            // The count is taken before paging, so TotalCount is the number of matches across all
            // pages, not the size of the returned page.
            TotalCount = dt.Rows.Count;
            // Only the requested page of rows is kept; the loop below maps those rows in their
            // sorted order.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (System.Data.DataRow row in dt.Rows)
            {
                Model.SERVERPARTSHOPModel model = new Model.SERVERPARTSHOPModel();
                // Each row becomes a fresh model, so values never carry over from one row to the
                // next.
                BindDataRowToModel(row, model);
                SERVERPARTSHOPModelList.Add(model);
            }
            return SERVERPARTSHOPModelList;
        }
        #endregion 专卖点列表查询

        #region 绑定DataRow到Model
        /// <summary>
        /// 绑定DataRow到Model
        /// </summary>
        /// <param name="drSERVERPARTSHOP"></param>
        /// <param name="serverpartshopModel"></param>
        public static void BindDataRowToModel(DataRow drSERVERPARTSHOP, Model.SERVERPARTSHOPModel serverpartshopModel)
        {
            // Every field is guarded by Columns.Contains, so the same method can map rows from
            // queries with different column sets; a missing column leaves that model property
            // untouched. Numeric and date fields also skip DBNull, leaving the property at its
            // prior value.
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPARTSHOP_ID") && !drSERVERPARTSHOP.IsNull("SERVERPARTSHOP_ID"))
            {
                serverpartshopModel.SERVERPARTSHOP_ID = drSERVERPARTSHOP["SERVERPARTSHOP_ID"].TryParseToInt();
            }

            if (drSERVERPARTSHOP.Table.Columns.Contains("SHOPTRADE"))
            {
                // Text fields are guarded only by the column check: a DBNull value goes through
                // ToString and becomes an empty string, not null.
                serverpartshopModel.SHOPTRADE = drSERVERPARTSHOP["SHOPTRADE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SHOPNAME"))
            {
                serverpartshopModel.SHOPNAME = drSERVERPARTSHOP["SHOPNAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SHOPSHORTNAME"))
            {
                serverpartshopModel.SHOPSHORTNAME = drSERVERPARTSHOP["SHOPSHORTNAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("ISVALID") && !drSERVERPARTSHOP.IsNull("ISVALID"))
            {
                serverpartshopModel.ISVALID = drSERVERPARTSHOP["ISVALID"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPARTSHOP_INDEX") && !drSERVERPARTSHOP.IsNull("SERVERPARTSHOP_INDEX"))
            {
                // The index is parsed as a decimal, while most other numeric columns use int or
                // short.
                serverpartshopModel.SERVERPARTSHOP_INDEX = drSERVERPARTSHOP["SERVERPARTSHOP_INDEX"].TryParseToDecimal();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("TOPPERSON"))
            {
                serverpartshopModel.TOPPERSON = drSERVERPARTSHOP["TOPPERSON"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("TOPPERSON_MOBILE"))
            {
                serverpartshopModel.TOPPERSON_MOBILE = drSERVERPARTSHOP["TOPPERSON_MOBILE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("LINKMAN"))
            {
                serverpartshopModel.LINKMAN = drSERVERPARTSHOP["LINKMAN"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("LINKMAN_MOBILE"))
            {
                serverpartshopModel.LINKMAN_MOBILE = drSERVERPARTSHOP["LINKMAN_MOBILE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPART_ID") && !drSERVERPARTSHOP.IsNull("SERVERPART_ID"))
            {
                serverpartshopModel.SERVERPART_ID = drSERVERPARTSHOP["SERVERPART_ID"].TryParseToInt();
            }

            if (drSERVERPARTSHOP.Table.Columns.Contains("SHOPREGION") && !drSERVERPARTSHOP.IsNull("SHOPREGION"))
            {
                serverpartshopModel.SHOPREGION = drSERVERPARTSHOP["SHOPREGION"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SHOPCODE"))
            {
                serverpartshopModel.SHOPCODE = drSERVERPARTSHOP["SHOPCODE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("ROYALTYRATE") && !drSERVERPARTSHOP.IsNull("ROYALTYRATE"))
            {
                // The rate is parsed as a double, as BUSINESSAREA is below.
                serverpartshopModel.ROYALTYRATE = drSERVERPARTSHOP["ROYALTYRATE"].TryParseToDouble();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_UNIT"))
            {
                serverpartshopModel.BUSINESS_UNIT = drSERVERPARTSHOP["BUSINESS_UNIT"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_DATE") && !drSERVERPARTSHOP.IsNull("BUSINESS_DATE"))
            {
                // BUSINESS_DATE is parsed into a DateTime, whereas BUS_STARTDATE below is copied
                // as text in whatever form the column value's ToString produces.
                serverpartshopModel.BUSINESS_DATE = drSERVERPARTSHOP["BUSINESS_DATE"].TryParseToDateTime();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUS_STARTDATE"))
            {
                serverpartshopModel.BUS_STARTDATE = drSERVERPARTSHOP["BUS_STARTDATE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESSAREA") && !drSERVERPARTSHOP.IsNull("BUSINESSAREA"))
            {
                serverpartshopModel.BUSINESSAREA = drSERVERPARTSHOP["BUSINESSAREA"].TryParseToDouble();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SETTLINGACCOUNTS") && !drSERVERPARTSHOP.IsNull("SETTLINGACCOUNTS"))
            {
                // Code-like columns such as this one and the type and state fields below are
                // parsed as short.
                serverpartshopModel.SETTLINGACCOUNTS = drSERVERPARTSHOP["SETTLINGACCOUNTS"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SELLER_ID") && !drSERVERPARTSHOP.IsNull("SELLER_ID"))
            {
                serverpartshopModel.SELLER_ID = drSERVERPARTSHOP["SELLER_ID"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_TYPE") && !drSERVERPARTSHOP.IsNull("BUSINESS_TYPE"))
            {
                serverpartshopModel.BUSINESS_TYPE = drSERVERPARTSHOP["BUSINESS_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_BRAND") && !drSERVERPARTSHOP.IsNull("BUSINESS_BRAND"))
            {
                serverpartshopModel.BUSINESS_BRAND = drSERVERPARTSHOP["BUSINESS_BRAND"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_TRADE"))
            {
                serverpartshopModel.BUSINESS_TRADE = drSERVERPARTSHOP["BUSINESS_TRADE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("STATISTICS_TYPE"))
            {
                serverpartshopModel.STATISTICS_TYPE = drSERVERPARTSHOP["STATISTICS_TYPE"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("OWNERUNIT_ID") && !drSERVERPARTSHOP.IsNull("OWNERUNIT_ID"))
            {
                serverpartshopModel.OWNERUNIT_ID = drSERVERPARTSHOP["OWNERUNIT_ID"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("OWNERUNIT_NAME"))
            {
                serverpartshopModel.OWNERUNIT_NAME = drSERVERPARTSHOP["OWNERUNIT_NAME"].ToString();
            }

            if (drSERVERPARTSHOP.Table.Columns.Contains("RECORD_DISCOUNT") && !drSERVERPARTSHOP.IsNull("RECORD_DISCOUNT"))
            {
                serverpartshopModel.RECORD_DISCOUNT = drSERVERPARTSHOP["RECORD_DISCOUNT"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPART_CODE"))
            {
                serverpartshopModel.SERVERPART_CODE = drSERVERPARTSHOP["SERVERPART_CODE"].ToString();
            }

            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_REGION") && !drSERVERPARTSHOP.IsNull("BUSINESS_REGION"))
            {
                serverpartshopModel.BUSINESS_REGION = drSERVERPARTSHOP["BUSINESS_REGION"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_NATURE") && !drSERVERPARTSHOP.IsNull("BUSINESS_NATURE"))
            {
                serverpartshopModel.BUSINESS_NATURE = drSERVERPARTSHOP["BUSINESS_NATURE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_STATE") && !drSERVERPARTSHOP.IsNull("BUSINESS_STATE"))
            {
                serverpartshopModel.BUSINESS_STATE = drSERVERPARTSHOP["BUSINESS_STATE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("STAFF_ID") && !drSERVERPARTSHOP.IsNull("STAFF_ID"))
            {
                // STAFF_ID is parsed as a double, unlike the other id columns, which are parsed as
                // int.
                serverpartshopModel.STAFF_ID = drSERVERPARTSHOP["STAFF_ID"].TryParseToDouble();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("STAFF_NAME"))
            {
                serverpartshopModel.STAFF_NAME = drSERVERPARTSHOP["STAFF_NAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("OPERATE_DATE") && !drSERVERPARTSHOP.IsNull("OPERATE_DATE"))
            {
                serverpartshopModel.OPERATE_DATE = drSERVERPARTSHOP["OPERATE_DATE"].TryParseToDateTime();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPARTSHOP_DESC"))
            {
                serverpartshopModel.SERVERPARTSHOP_DESC = drSERVERPARTSHOP["SERVERPARTSHOP_DESC"].ToString();
            }
            //商户名称
            if (drSERVERPARTSHOP.Table.Columns.Contains("SELLER_NAME"))
            {
                serverpartshopModel.SELLER_NAME = drSERVERPARTSHOP["SELLER_NAME"].ToString();
            }
            //服务区开店合同编号
            if (drSERVERPARTSHOP.Table.Columns.Contains("REGISTERCOMPACT_NAME"))
            {
                serverpartshopModel.REGISTERCOMPACT_NAME = drSERVERPARTSHOP["REGISTERCOMPACT_NAME"].ToString();
            }
            //经营品类
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_TRADENAME"))
            {
                serverpartshopModel.BUSINESS_TRADENAME = drSERVERPARTSHOP["BUSINESS_TRADENAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BRAND_NAME"))                              //品牌名称
            {
                serverpartshopModel.BRAND_NAME = drSERVERPARTSHOP["BRAND_NAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("REGISTERCOMPACT_ID") && !drSERVERPARTSHOP.IsNull("REGISTERCOMPACT_ID"))    //服务区开店合同ID
            {
                serverpartshopModel.REGISTERCOMPACT_ID = drSERVERPARTSHOP["REGISTERCOMPACT_ID"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("STATISTIC_TYPE") && !drSERVERPARTSHOP.IsNull("STATISTIC_TYPE"))            //专卖点统计类型
            {
                // STATISTIC_TYPE is a separate column from STATISTICS_TYPE above: this one becomes
                // a short, that one is copied as text. The join in GetMSPBShopByCode returns only
                // STATISTICS_TYPE.
                serverpartshopModel.STATISTIC_TYPE = drSERVERPARTSHOP["STATISTIC_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("BUSINESS_ENDDATE") && !drSERVERPARTSHOP.IsNull("BUSINESS_ENDDATE"))
            {
                // The parsed end date is moved one day later before it is stored; if parsing
                // yields null, the ?. leaves the property null instead of throwing.
                serverpartshopModel.BUSINESS_ENDDATE = drSERVERPARTSHOP["BUSINESS_ENDDATE"].TryParseToDateTime()?.AddDays(1);
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("REVENUE_INCLUDE") && !drSERVERPARTSHOP.IsNull("REVENUE_INCLUDE"))
            {
                serverpartshopModel.REVENUE_INCLUDE = drSERVERPARTSHOP["REVENUE_INCLUDE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SERVERPART_NAME"))
            {
                serverpartshopModel.SERVERPART_NAME = drSERVERPARTSHOP["SERVERPART_NAME"].ToString();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("TRANSFER_TYPE") && !drSERVERPARTSHOP.IsNull("TRANSFER_TYPE"))
            {
                // Transfer, approval, in-sales, storehouse and uniform-management types are each
                // read as short when their column is present and not null.
                serverpartshopModel.TRANSFER_TYPE = drSERVERPARTSHOP["TRANSFER_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("APPROVAL_TYPE") && !drSERVERPARTSHOP.IsNull("APPROVAL_TYPE"))
            {
                serverpartshopModel.APPROVAL_TYPE = drSERVERPARTSHOP["APPROVAL_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("INSALES_TYPE") && !drSERVERPARTSHOP.IsNull("INSALES_TYPE"))
            {
                serverpartshopModel.INSALES_TYPE = drSERVERPARTSHOP["INSALES_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("STOREHOUSE_TYPE") && !drSERVERPARTSHOP.IsNull("STOREHOUSE_TYPE"))
            {
                serverpartshopModel.STOREHOUSE_TYPE = drSERVERPARTSHOP["STOREHOUSE_TYPE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("UNIFORMMANAGE_TYPE") && !drSERVERPARTSHOP.IsNull("UNIFORMMANAGE_TYPE"))
            {
                serverpartshopModel.UNIFORMMANAGE_TYPE = drSERVERPARTSHOP["UNIFORMMANAGE_TYPE"].TryParseToShort();
            }
            
            if (drSERVERPARTSHOP.Table.Columns.Contains("AUDIT_UPLOADSTATE") && !drSERVERPARTSHOP.IsNull("AUDIT_UPLOADSTATE"))
            {
                // The audit and revenue upload states are mapped with the same column-present and
                // non-null guard as the other short fields.
                serverpartshopModel.AUDIT_UPLOADSTATE = drSERVERPARTSHOP["AUDIT_UPLOADSTATE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("REVENUE_UPLOADSTATE") && !drSERVERPARTSHOP.IsNull("REVENUE_UPLOADSTATE"))
            {
                serverpartshopModel.REVENUE_UPLOADSTATE = drSERVERPARTSHOP["REVENUE_UPLOADSTATE"].TryParseToShort();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SALECOUNT_LIMIT") && !drSERVERPARTSHOP.IsNull("SALECOUNT_LIMIT"))
            {
                // Both sale limits are parsed as int; a row without these columns, such as one
                // from GetMSPBShopByCode, leaves them unset.
                serverpartshopModel.SALECOUNT_LIMIT = drSERVERPARTSHOP["SALECOUNT_LIMIT"].TryParseToInt();
            }
            if (drSERVERPARTSHOP.Table.Columns.Contains("SALEAMOUNT_LIMIT") && !drSERVERPARTSHOP.IsNull("SALEAMOUNT_LIMIT"))
            {
                serverpartshopModel.SALEAMOUNT_LIMIT = drSERVERPARTSHOP["SALEAMOUNT_LIMIT"].TryParseToInt();
            }
            
        }
        #endregion 绑定DataRow到Model
    }
}

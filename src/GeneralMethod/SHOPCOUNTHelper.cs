/*
 * Reads shop-count records, with total, business and revenue counts per service area and operating
 * date, and maps them to SHOPCOUNTModel. One overload takes a SearchModel: it loads rows through
 * SHOPCOUNT.FillDataTable, applies a keyword filter in memory, then sorts and pages. The other
 * joins T_SHOPCOUNT with T_SERVERPART, filters by area, region type, province and date, and
 * returns every row unpaged. Both pass each row to BindDataRowToModel, and GetSafeIdList strips ID
 * lists before they enter SQL.
 */
using AlsaRen.Common.Config;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.CoreFrameWork.Dictionary.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class SHOPCOUNTHelper
    {
        /// <summary>
        /// 查询服务区营业数据列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<SHOPCOUNTModel> GetSHOPCOUNTList(Transaction transaction, ref int TotalCount, SearchModel<SHOPCOUNTModel> searchModel)
        {
            List<SHOPCOUNTModel> rtnList = new List<SHOPCOUNTModel>();
            string subWhere = "";
            string keyWhere = "";
            DataTable dtSHOPCOUNT;
            if (searchModel.SearchParameter != null)
            {
                // The WHERE keyword is added only when GetWhereSQL returns text, so an empty
                // condition loads the table without a filter.
                subWhere = OperationDataHelper<SHOPCOUNTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (subWhere != "")
                {
                    subWhere = "WHERE " + subWhere;
                }
            }

            SHOPCOUNT shopBusiness = new SHOPCOUNT(transaction);
            dtSHOPCOUNT = shopBusiness.FillDataTable(subWhere);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] strKeyNames = searchModel.keyWord.Key.Split(',');
                foreach (string keyName in strKeyNames)
                {
                    // Each comma-separated column name becomes one LIKE term, and the terms are
                    // joined with OR. Keys "A,B" and value x give A like '%x%' or B like '%x%'.
                    keyWhere += (keyWhere == "" ? "" : " or ") + keyName + " like '%" + searchModel.keyWord.Value?.ToString().Replace("'", "''") + "%'";
                }
            }
            if (keyWhere != "")
            {
                // The keyword filter runs on the DataView in memory, after the database query has
                // returned.
                dtSHOPCOUNT.DefaultView.RowFilter = keyWhere;
            }
            dtSHOPCOUNT.DefaultView.Sort = searchModel.SortStr;
            dtSHOPCOUNT = dtSHOPCOUNT.DefaultView.ToTable();
            // Counted before paging, so TotalCount covers all filtered rows; paging below is
            // always applied with the model's PageSize and PageIndex.
            TotalCount = dtSHOPCOUNT.Rows.Count;
            //根据Index,Size读取数据
            dtSHOPCOUNT = CommonHelper.GetDataTableWithPageSize(dtSHOPCOUNT, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in dtSHOPCOUNT.Rows)
            {
                //将datarow 转换成model
                SHOPCOUNTModel shopcountModel = new SHOPCOUNTModel();
                BindDataRowToModel(row, shopcountModel);
                rtnList.Add(shopcountModel);
            }
            return rtnList;
        }

        /// <summary>
        /// 查询服务区营业数据列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="pushProvinceCode"></param>
        /// <param name="StartDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="Serverpart_ID"></param>
        /// <returns></returns>
        public static List<SHOPCOUNTModel> GetSHOPCOUNTList(Transaction transaction, ref int TotalCount, string pushProvinceCode,
            string StartDate, string EndDate, string Serverpart_ID, int? SPRegionType_ID = null)
        {
            List<SHOPCOUNTModel> rtnList = new List<SHOPCOUNTModel>();
            string subWhere = "";
            // The area filters are exclusive in this order: an ID list takes precedence over
            // SPRegionType_ID, which takes precedence over pushProvinceCode.
            if (!string.IsNullOrWhiteSpace(Serverpart_ID))
            {
                subWhere += " AND B.SERVERPART_ID IN (" + GetSafeIdList(Serverpart_ID) + ")";
            }
            else if (SPRegionType_ID != null)
            {
                SERVERPART serverpart = new SERVERPART(transaction);
                serverpart.SERVERPART_ID = SPRegionType_ID;
                // The ID is looked up as a SERVERPART record, and that record's SPREGIONTYPE_ID
                // becomes the filter.
                if (serverpart.Select())
                {
                    subWhere += " AND B.SPREGIONTYPE_ID = " + serverpart.SPREGIONTYPE_ID;
                }
                else
                {
                    // Assignment, not append, replaces subWhere with an always-false condition, so
                    // the query returns no rows when the lookup fails.
                    subWhere = " AND 1 = 2";
                }
            }
            else if (!string.IsNullOrWhiteSpace(pushProvinceCode))
            {
                // For this code, the KeyIDs of two dictionary entries are joined into one IN list;
                // any other code maps to a single FieldEnum_ID.
                if (pushProvinceCode == "451200")
                {
                    var field = DictionaryHelper.GetFieldEnum("DIVISION_CODE", "451200", transaction);
                    string provinceIdStr = field.KeyID;
                    field = DictionaryHelper.GetFieldEnum("DIVISION_CODE", "650000", transaction);
                    provinceIdStr += "," + field.KeyID;
                    subWhere += " AND B.PROVINCE_CODE IN (" + provinceIdStr + ")";
                }
                else
                {
                    var field = DictionaryHelper.GetFieldEnum("DIVISION_CODE", pushProvinceCode, transaction);
                    subWhere += " AND B.PROVINCE_CODE = " + field.FieldEnum_ID;
                }

                // Codes listed in AppSettings.TestServerpartCode are excluded only in this
                // province branch.
                subWhere += " AND B.SERVERPART_CODE NOT IN (" + AlsaRen.Common.Config.AppSettings.TestServerpartCode + ")";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                subWhere += " AND A.OPERATE_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMdd");
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                subWhere += " AND A.OPERATE_DATE <= " + DateTime.Parse(EndDate).ToString("yyyyMMdd");
            }
            // Applied whichever branch ran above: for these two codes, only days with
            // SHOP_REVENUECOUNT above zero are kept.
            if (pushProvinceCode == "620000" || pushProvinceCode == "451200")
            {
                subWhere += " AND A.SHOP_REVENUECOUNT > 0";
            }
            //按照条件先查询有记录的
            string strSQL = string.Format(@"SELECT 
	                A.SHOPCOUNT_ID,B.SERVERPART_ID,B.SERVERPART_NAME,B.SPREGIONTYPE_NAME,
                    A.SHOP_TOTALCOUNT,A.SHOP_BUSINESSCOUNT,A.SHOP_REVENUECOUNT,A.OPERATE_DATE 
                FROM 
	                HIGHWAY_STORAGE.T_SHOPCOUNT A,
	                HIGHWAY_STORAGE.T_SERVERPART B 
                WHERE 
	                A.SERVERPART_ID = B.SERVERPART_ID{0}", subWhere);
            SHOPCOUNT shopBusiness = new SHOPCOUNT(transaction);
            var dt = shopBusiness.ExecuteDataTable(strSQL);
            // No sorting or paging happens in this overload, so TotalCount equals the number of
            // models returned.
            TotalCount = dt.Rows.Count;
            foreach (DataRow row in dt.Rows)
            {
                //将datarow 转换成model
                SHOPCOUNTModel shopcountModel = new SHOPCOUNTModel();
                BindDataRowToModel(row, shopcountModel);
                rtnList.Add(shopcountModel);
            }
            return rtnList;
        }
        /// <summary>
        /// 将datarow 转换成model
        /// </summary>
        /// <param name="drShopCount"></param>
        /// <param name="shopcountModel"></param>
        public static void BindDataRowToModel(DataRow drShopCount, SHOPCOUNTModel shopcountModel)
        {
            // Each numeric field is parsed with a default of 0. OPERATE_DATE stays a yyyyMMdd
            // number, matching the numeric comparisons in the date filters.
            shopcountModel.SHOPCOUNT_ID = TypeParseExtenions.TryParseToInt(drShopCount["SHOPCOUNT_ID"],0);
            shopcountModel.SERVERPART_ID = TypeParseExtenions.TryParseToInt(drShopCount["SERVERPART_ID"],0);
            shopcountModel.SPREGIONTYPE_NAME = drShopCount["SPREGIONTYPE_NAME"].ToString();
            shopcountModel.SHOP_TOTALCOUNT = TypeParseExtenions.TryParseToShort(drShopCount["SHOP_TOTALCOUNT"],0);
            shopcountModel.SHOP_BUSINESSCOUNT =TypeParseExtenions.TryParseToShort(drShopCount["SHOP_BUSINESSCOUNT"],0);
            shopcountModel.SHOP_REVENUECOUNT = TypeParseExtenions.TryParseToShort(drShopCount["SHOP_REVENUECOUNT"],0);
            shopcountModel.OPERATE_DATE = TypeParseExtenions.TryParseToLong(drShopCount["OPERATE_DATE"],0);
        }

        /// <summary>
        /// 只保留数字和逗号，防止拼接SQL时注入
        /// </summary>
        /// <param name="idList"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string idList)
        {
            // Same filter as in the bayonet helper: only digits and commas survive, so "5, 7x"
            // becomes 5,7.
            return new string(idList.Where(c => (c >= '0' && c <= '9') || c == ',').ToArray());
        }
    }
}

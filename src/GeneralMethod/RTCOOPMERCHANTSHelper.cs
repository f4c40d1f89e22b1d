/*
 * Reads, saves and deletes rows that link a cooperating merchant to a business trade and a brand,
 * converting between the data-layer RTCOOPMERCHANTS object and RTCOOPMERCHANTSModel. Every method
 * passes the caller's Transaction to each business object it creates, so all reads and writes run
 * inside that transaction. The list methods load a DataTable, sort (and optionally filter) it
 * through its DefaultView, then map each row to a model, resolving names from ids.
 * SynchroRTCOOPMERCHANTS picks update or insert by whether the model carries an id, and uses
 * SynchroModelToObject for the field copy.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Config;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 加盟商商圈帮助类
    /// </summary>
    public class RTCOOPMERCHANTSHelper
    {
        /// <summary>
        /// 获取加盟商商圈列表
        /// </summary>
        /// <param name="transaction">事物处理</param>
        /// <param name="TotalCount">分页总数</param>
        /// <param name="SortStr">排序条件</param>
        /// <returns></returns>
        public static List<RTCOOPMERCHANTSModel> GetRTCOOPMERCHANTSList(Transaction transaction, ref int TotalCount, int CoopMerchantsId, string SortStr = "")
        {
            List<RTCOOPMERCHANTSModel> rtcoopmerchantsModelList = new List<RTCOOPMERCHANTSModel>();

            // Limits the rows to the links of the single merchant whose id is passed in.
            string whereSql = "WHERE COOPMERCHANTS_ID = " + CoopMerchantsId;
            var rtcoopmerchants = new SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS(transaction).FillDataTable(whereSql);
            // Setting Sort alone does not reorder Rows; ToTable on the next line copies the rows
            // in view order. An empty SortStr keeps load order.
            rtcoopmerchants.DefaultView.Sort = SortStr;
            rtcoopmerchants = rtcoopmerchants.DefaultView.ToTable();

            // There is no paging here, so TotalCount always equals the length of the returned
            // list.
            TotalCount = rtcoopmerchants.Rows.Count;

            foreach (DataRow drrtcoopmerchants in rtcoopmerchants.Rows)
            {
                RTCOOPMERCHANTSModel rtcoopmerchantsModel = new RTCOOPMERCHANTSModel();
                rtcoopmerchantsModel.RTCOOPMERCHANTS_ID = drrtcoopmerchants["RTCOOPMERCHANTS_ID"].TryParseToInt();
                rtcoopmerchantsModel.COOPMERCHANTS_ID = drrtcoopmerchants["COOPMERCHANTS_ID"].TryParseToInt();

                // A DBNull cell turns into an empty string through ToString, so rows without a
                // trade leave BUSINESS_TRADE and BUSINESSTRADE_NAME unset.
                if (!string.IsNullOrWhiteSpace(drrtcoopmerchants["BUSINESS_TRADE"].ToString()))
                {
                    rtcoopmerchantsModel.BUSINESS_TRADE = drrtcoopmerchants["BUSINESS_TRADE"].TryParseToInt();
                    // This lookup runs one extra Select per row that has a trade.
                    SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _autoStatistics = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
                    _autoStatistics.AUTOSTATISTICS_ID = rtcoopmerchantsModel.BUSINESS_TRADE;
                    // If no statistics row matches the id, BUSINESSTRADE_NAME stays null.
                    if (_autoStatistics.Select())
                    {
                        rtcoopmerchantsModel.BUSINESSTRADE_NAME = _autoStatistics.AUTOSTATISTICS_NAME;
                    }
                }
                if (!string.IsNullOrWhiteSpace(drrtcoopmerchants["BUSINESS_BRAND"].ToString()))
                {
                    rtcoopmerchantsModel.BUSINESS_BRAND = drrtcoopmerchants["BUSINESS_BRAND"].TryParseToInt();
                    SuperMap.RealEstate.Coop.Merchant.Business.BRAND _brand = new SuperMap.RealEstate.Coop.Merchant.Business.BRAND(transaction);
                    _brand.BRAND_ID = rtcoopmerchantsModel.BUSINESS_BRAND;
                    if (_brand.Select())
                    {
                        rtcoopmerchantsModel.BRAND_NAME = _brand.BRAND_NAME;
                        rtcoopmerchantsModel.BRAND_ICO = _brand.BRAND_INTRO;
                        // The icon comes from BRAND_INTRO. Only values starting with "/" get the
                        // configured base prefix. For example, "/img/a.png" becomes
                        // CoopMerchantUrls + "/img/a.png". Other values are left as they are.
                        if (!string.IsNullOrWhiteSpace(rtcoopmerchantsModel.BRAND_ICO) && rtcoopmerchantsModel.BRAND_ICO.StartsWith("/"))
                        {
                            rtcoopmerchantsModel.BRAND_ICO = AppSettings.CoopMerchantUrls + rtcoopmerchantsModel.BRAND_ICO;
                        }
                    }
                }
                rtcoopmerchantsModel.OPERATE_DATE = drrtcoopmerchants["OPERATE_DATE"].TryParseToDateTime();

                rtcoopmerchantsModelList.Add(rtcoopmerchantsModel);
            }
            return rtcoopmerchantsModelList;
        }
        /// <summary>
        /// 获取加盟商品牌列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <returns></returns>
        public static List<BrandMerchantsModel> GetTradeBrandMerchantsList(Transaction transaction, ref int TotalCount, SearchModel<BrandMerchantsModel> searchModel)
        {
            List<BrandMerchantsModel> BrandMerchantsModelList = new List<BrandMerchantsModel>();

            string whereSql = "";
            string whereSql1 = "";
            if (searchModel.SearchParameter != null)
            {
                // An empty result means no condition, so no WHERE keyword is added and {0} in the
                // query below becomes empty.
                whereSql = OperationDataHelper<BrandMerchantsModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if(whereSql != "")
                    whereSql = "WHERE " + whereSql;
            }
            // The union has two parts. The first gives one row per trade and brand link of each
            // active merchant (state 1). The second gives active merchants in the requested
            // province that have no link at all. In that part the trade and brand columns are NULL
            // and RTCOOPMERCHANTS_ID is filled with the merchant's own id. The province filter
            // applies only to the second part; the outer {0} condition applies to both.
            string strsql = string.Format(@"SELECT * FROM (SELECT 
	                A.COOPMERCHANTS_ID,A.COOPMERCHANTS_NAME,A.OWNERUNIT_ID,A.OWNERUNIT_NAME,A.PROVINCE_CODE,
	                A.COOPMERCHANTS_LINKMAN,A.COOPMERCHANTS_TELEPHONE,A.COOPMERCHANTS_MOBILEPHONE,
	                B.BUSINESS_TRADE AS BUSINESSTRADE_ID,D.AUTOSTATISTICS_NAME AS BUSINESSTRADE_NAME,
                    B.BUSINESS_BRAND AS BRAND_ID,C.BRAND_NAME,B.RTCOOPMERCHANTS_ID 
                FROM 
	                COOP_MERCHANT.T_COOPMERCHANTS A,
	                COOP_MERCHANT.T_RTCOOPMERCHANTS B,
                    COOP_MERCHANT.T_BRAND C,
                    COOP_MERCHANT.T_AUTOSTATISTICS D 
                WHERE
	                A.COOPMERCHANTS_ID = B.COOPMERCHANTS_ID AND 
                    B.BUSINESS_TRADE = D.AUTOSTATISTICS_ID AND 
                    B.BUSINESS_BRAND = C.BRAND_ID AND A.COOPMERCHANTS_STATE = 1 
                UNION ALL 
                SELECT 
                    A.COOPMERCHANTS_ID,A.COOPMERCHANTS_NAME,A.OWNERUNIT_ID,A.OWNERUNIT_NAME,A.PROVINCE_CODE,
	                A.COOPMERCHANTS_LINKMAN,A.COOPMERCHANTS_TELEPHONE,A.COOPMERCHANTS_MOBILEPHONE,
	                NULL,NULL,NULL,NULL,A.COOPMERCHANTS_ID 
                FROM 
                    COOP_MERCHANT.T_COOPMERCHANTS A 
                WHERE 
                    NOT EXISTS (SELECT 1 FROM COOP_MERCHANT.T_RTCOOPMERCHANTS B 
                        WHERE A.COOPMERCHANTS_ID = B.COOPMERCHANTS_ID) AND 
                    A.PROVINCE_CODE = {1} AND A.COOPMERCHANTS_STATE = 1){0}", whereSql, searchModel.SearchParameter.PROVINCE_CODE);
            var BrandMerchants = new SuperMap.RealEstate.Coop.Merchant.Business.COOPMERCHANTS(transaction).ExecuteDataTable(strsql);
            // Keyword search runs in memory on the loaded table. Key is a comma-separated list of
            // column names, and each one becomes a LIKE term, joined with OR. For example, Key
            // "COOPMERCHANTS_NAME,BRAND_NAME" with Value "tea" gives "COOPMERCHANTS_NAME like
            // '%tea%' or BRAND_NAME like '%tea%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Doubling single quotes keeps the value a single string literal in DataView
                // RowFilter syntax; a null Value searches for an empty string.
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");
                foreach (var item in searchModel.keyWord.Key.Split(new char[] { ',' }))
                {
                    whereSql1 = whereSql1 + (whereSql1 == "" ? "" : " or ") + item + " like '%" + keyWordValue + "%'";
                }
            }
            if (whereSql1 != "")
            {
                BrandMerchants.DefaultView.RowFilter = whereSql1;
            }
            // The filter and the sort both take effect when ToTable copies the view on the next
            // line.
            BrandMerchants.DefaultView.Sort = searchModel.SortStr;
            BrandMerchants = BrandMerchants.DefaultView.ToTable();
            // TotalCount is taken after the keyword filter but before paging, so it counts every
            // matching row, not just the current page.
            TotalCount = BrandMerchants.Rows.Count;
            BrandMerchants = CommonHelper.GetDataTableWithPageSize(BrandMerchants, searchModel.PageSize, searchModel.PageIndex);
            // All linker rows are loaded once with an empty condition, then searched in memory per
            // merchant rather than queried for each row.
            var coopmerchantsLinker = new SuperMap.RealEstate.Coop.Merchant.Business.COOPMERCHANTS_LINKER(transaction).FillDataTable("");
            foreach (DataRow drBrandMerchants in BrandMerchants.Rows)
            {
                BrandMerchantsModel BrandMerchant = new BrandMerchantsModel();
                BrandMerchant.RTCOOPMERCHANTS_ID = drBrandMerchants["RTCOOPMERCHANTS_ID"].TryParseToInt();
                BrandMerchant.COOPMERCHANTS_ID = drBrandMerchants["COOPMERCHANTS_ID"].TryParseToInt();
                BrandMerchant.COOPMERCHANTS_NAME = drBrandMerchants["COOPMERCHANTS_NAME"].ToString();
                BrandMerchant.OWNERUNIT_ID = drBrandMerchants["OWNERUNIT_ID"].TryParseToInt();
                BrandMerchant.OWNERUNIT_NAME = drBrandMerchants["OWNERUNIT_NAME"].ToString();
                BrandMerchant.PROVINCE_CODE = drBrandMerchants["PROVINCE_CODE"].TryParseToInt();
                // When the merchant's own linkman is blank, contact details come from the linker
                // rows. The loop overwrites on each match, so the last matching row wins; no match
                // leaves both fields null.
                if (string.IsNullOrWhiteSpace(drBrandMerchants["COOPMERCHANTS_LINKMAN"].ToString()))
                {
                    var drArr = coopmerchantsLinker.Select("COOPMERCHANTS_ID = " + BrandMerchant.COOPMERCHANTS_ID);
                    foreach (DataRow linker in drArr)
                    {
                        BrandMerchant.COOPMERCHANTS_LINKMAN = linker["LINKER_NAME"].ToString();
                        BrandMerchant.COOPMERCHANTS_MOBILEPHONE = linker["LINKER_MOBILEPHONE"].ToString();
                    }
                }
                else
                {
                    BrandMerchant.COOPMERCHANTS_LINKMAN = drBrandMerchants["COOPMERCHANTS_LINKMAN"].ToString();
                    BrandMerchant.COOPMERCHANTS_MOBILEPHONE = drBrandMerchants["COOPMERCHANTS_MOBILEPHONE"].ToString();
                }

                // For rows from the union's second part these cells are DBNull, so the two name
                // fields become empty strings through ToString.
                BrandMerchant.BUSINESSTRADE_ID = drBrandMerchants["BUSINESSTRADE_ID"].TryParseToInt();
                BrandMerchant.BUSINESSTRADE_NAME = drBrandMerchants["BUSINESSTRADE_NAME"].ToString();
                BrandMerchant.BRAND_ID = drBrandMerchants["BRAND_ID"].TryParseToInt();
                BrandMerchant.BRAND_NAME = drBrandMerchants["BRAND_NAME"].ToString();

                BrandMerchantsModelList.Add(BrandMerchant);
            }
            return BrandMerchantsModelList;
        }
        /// <summary>
        /// 获取加盟商商圈详细信息
        /// </summary>
        /// <param name="transaction">事物处理</param>
        /// <param name="RTCOOPMERCHANTSId"></param>
        /// <returns></returns>
        public static RTCOOPMERCHANTSModel GetRTCOOPMERCHANTSDetail(Transaction transaction, int RTCOOPMERCHANTSId)
        {
            // A new model is always returned, never null; if no row matches, all its fields stay
            // at their defaults, so callers can test RTCOOPMERCHANTS_ID.
            RTCOOPMERCHANTSModel RtCoopMerchantsModel = new RTCOOPMERCHANTSModel();
            SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS _RTCOOPMERCHANTS = new SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS(transaction);
            _RTCOOPMERCHANTS.RTCOOPMERCHANTS_ID = RTCOOPMERCHANTSId;
            if (_RTCOOPMERCHANTS.Select())
            {
                RtCoopMerchantsModel.RTCOOPMERCHANTS_ID = _RTCOOPMERCHANTS.RTCOOPMERCHANTS_ID;
                RtCoopMerchantsModel.COOPMERCHANTS_ID = _RTCOOPMERCHANTS.COOPMERCHANTS_ID;

                RtCoopMerchantsModel.BUSINESS_TRADE = _RTCOOPMERCHANTS.BUSINESS_TRADE;
                RtCoopMerchantsModel.BUSINESS_BRAND = _RTCOOPMERCHANTS.BUSINESS_BRAND;
                RtCoopMerchantsModel.OPERATE_DATE = _RTCOOPMERCHANTS.OPERATE_DATE;
            }
            return RtCoopMerchantsModel;
        }

        /// <summary>
        /// 同步加盟商商圈信息
        /// </summary>
        /// <param name="transaction">事物处理</param>
        /// <param name="rtcoopmerchantsModel"></param>
        /// <returns></returns>
        public static bool SynchroRTCOOPMERCHANTS(Transaction transaction, RTCOOPMERCHANTSModel rtcoopmerchantsModel)
        {
            bool isSuccess = true;
            SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS _RTCOOPMERCHANTS = new SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS(transaction);
            // A null id means a new record to insert; a non-null id must match an existing row to
            // be updated.
            if (rtcoopmerchantsModel.RTCOOPMERCHANTS_ID != null)
            {
                _RTCOOPMERCHANTS.RTCOOPMERCHANTS_ID = rtcoopmerchantsModel.RTCOOPMERCHANTS_ID;
                if (_RTCOOPMERCHANTS.Select())
                {
                    // Select loads the stored row first, so any column that SynchroModelToObject
                    // does not copy keeps its saved value when Update writes it back.
                    SynchroModelToObject(_RTCOOPMERCHANTS, rtcoopmerchantsModel);
                    _RTCOOPMERCHANTS.Update();
                }
                else
                {
                    // This is the only path that returns false: an id was supplied but no row
                    // matched it.
                    isSuccess = false;
                }
            }
            else
            {
                SynchroModelToObject(_RTCOOPMERCHANTS, rtcoopmerchantsModel);
                _RTCOOPMERCHANTS.Insert();
            }
            return isSuccess;
        }

        /// <summary>
        /// 客户端传入对象数值赋值
        /// </summary>
        /// <param name="_RTCOOPMERCHANTS"></param>
        /// <param name="rtcoopmerchantsModel"></param>
        public static void SynchroModelToObject(SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS _RTCOOPMERCHANTS, RTCOOPMERCHANTSModel rtcoopmerchantsModel)
        {
            // Only these four fields are copied. The id is not, because the update path sets it
            // before Select and the insert path leaves it to Insert.
            _RTCOOPMERCHANTS.COOPMERCHANTS_ID = rtcoopmerchantsModel.COOPMERCHANTS_ID;
            _RTCOOPMERCHANTS.BUSINESS_TRADE = rtcoopmerchantsModel.BUSINESS_TRADE;
            _RTCOOPMERCHANTS.BUSINESS_BRAND = rtcoopmerchantsModel.BUSINESS_BRAND;
            _RTCOOPMERCHANTS.OPERATE_DATE = rtcoopmerchantsModel.OPERATE_DATE;
        }

        /// <summary>
        /// 删除加盟商商圈
        /// </summary>
        /// <param name="transaction">事物处理</param>
        /// <param name="RTCOOPMERCHANTSId">加盟商商圈ID</param>
        public static bool DeleteRTCOOPMERCHANTS(Transaction transaction, int? RTCOOPMERCHANTSId)
        {
            // A null id or an id with no matching row is a no-op, and the method returns true in
            // every case.
            if (RTCOOPMERCHANTSId != null)
            {
                SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS _RTCOOPMERCHANTS = new SuperMap.RealEstate.Coop.Merchant.Business.RTCOOPMERCHANTS(transaction);
                _RTCOOPMERCHANTS.RTCOOPMERCHANTS_ID = RTCOOPMERCHANTSId;
                if (_RTCOOPMERCHANTS.Select())
                {
                    _RTCOOPMERCHANTS.Delete();
                }
            }
            return true;
        }
    }
}

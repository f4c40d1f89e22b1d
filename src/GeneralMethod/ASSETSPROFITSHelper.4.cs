/*
 * Reads asset profit statistics from the PLATFORM_DASHBOARD.T_ASSETSPROFITS table in two ways.
 * GetASSETSPROFITSDateDetailList loads the rows for one service area and asset over a date range,
 * unpacks each row's JSON detail array and merges the entries into one per date.
 * GetASSETSPROFITSViewList joins assets, profits and shops under optional filters, then sorts and
 * pages the result in memory before mapping each row to a model. ToIdList keeps only the numeric
 * entries of comma-separated id strings before they are placed in IN clauses.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Permission.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Running.Interface;
using SuperMap.RealEstate.HighWay.Running.Model;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class ASSETSPROFITSHelper
    {
        /// <summary>
        /// 获取资产周流水数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="serverPartId"></param>
        /// <param name="assetsId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="shopId"></param>
        /// <returns></returns>
        public static List<ASSETSPROFITSDetailExtendModel> GetASSETSPROFITSDateDetailList(Transaction transaction, int serverPartId, int assetsId, int startDate, int endDate, string shopId)
        {
            List<ASSETSPROFITSDetailExtendModel> dataList = new List<ASSETSPROFITSDetailExtendModel>();
            List<ASSETSPROFITSDetailExtendModel> allDate = new List<ASSETSPROFITSDetailExtendModel>();
            // Both date bounds are inclusive, and the integer parameters are concatenated without
            // quotes.
            string extendsql = "WHERE SERVERPART_ID = " + serverPartId + " AND PROPERTYASSETS_ID=" + assetsId + " AND STATISTICS_DATE>=" + startDate + " AND STATISTICS_DATE<=" + endDate;
            if (!string.IsNullOrWhiteSpace(shopId))
            {
                // Doubling each single quote keeps the shop id inside one SQL string literal, so a
                // value like O'Brien becomes 'O''Brien'.
                extendsql = extendsql + " AND SERVERPARTSHOP_ID = '" + shopId.Replace("'", "''") + "'";
            }
            DataTable resultTable = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable($"SELECT * FROM PLATFORM_DASHBOARD.T_ASSETSPROFITS {extendsql}", null);
            if (resultTable.Rows.Count > 0)
            {
                foreach (System.Data.DataRow dr in resultTable.Rows)
                {
                    string HolidayTypeName = "";
                    // A row with an empty HOLIDAY_TYPE keeps an empty holiday name, which is then
                    // passed on to every week name built from that row.
                    if (dr["HOLIDAY_TYPE"].ToString() != "")
                    {
                        HolidayTypeName = ASSETSPROFITSHelper.GetHOLIDAY_TYPEName(dr["HOLIDAY_TYPE"].TryParseToInt(0));
                    }
                    List<ASSETSPROFITSDetailExtendModel> detailList = new List<ASSETSPROFITSDetailExtendModel>();
                    if (dr["DETAIL_DATA"].ToString() != "")
                    {
                        // DETAIL_DATA holds a JSON array of detail entries. Deserializing the text
                        // "null" yields null, which is why the check below tests for null as well
                        // as for an empty list.
                        detailList = Newtonsoft.Json.JsonConvert.DeserializeObject<List<ASSETSPROFITSDetailExtendModel>>(dr["DETAIL_DATA"].ToString());
                    }
                    if (detailList != null && detailList.Count > 0)
                    {
                        //整理详细表，给name赋值
                        foreach (ASSETSPROFITSDetailExtendModel item in detailList)
                        {
                            // Each entry's week name combines its WEEK number with the row's
                            // holiday name. The shop id and area are copied from the parent row,
                            // so every flattened entry in allDate still carries them.
                            int i = item.WEEK;
                            item.WEEK_NAME = ASSETSPROFITSHelper.GetDateWeekName(i, HolidayTypeName);
                            item.SERVERPARTSHOP_ID = dr["SERVERPARTSHOP_ID"].ToString();
                            item.PROPERTYASSETS_AREA = (double)dr["PROPERTYASSETS_AREA"].TryParseToDecimal(0);
                            allDate.Add(item);
                        }
                    }
                }
                if (allDate != null && allDate.Count > 0)
                {
                    // The distinct dates are ordered as strings, so this order is chronological
                    // only when DATE uses a fixed-width format.
                    List<string> dis_date = allDate.Select(p => p.DATE).Distinct().OrderBy(p => p).ToList();
                    foreach (string date in dis_date)
                    {
                        List<ASSETSPROFITSDetailExtendModel> detailList = allDate.Where(p => p.DATE == date).ToList();
                        // The first entry for the date is reused as the merged result and changed
                        // in place, so all fields except AMOUNT and LOSS come from whichever
                        // shop's entry appeared first.
                        ASSETSPROFITSDetailExtendModel model = detailList.FirstOrDefault();
                        if (model != null)
                        {
                            // Amounts from all shops on the date are summed. Example: with shop A
                            // at amount 0 and loss 30, and shop B at amount 50 and loss 10, the
                            // merged amount is 50 and the loss is 0. If both amounts were 0, the
                            // loss would be the maximum, 30.
                            model.AMOUNT = detailList.Sum(p => p.AMOUNT);
                            if (model.AMOUNT > 0)
                            {
                                model.LOSS = 0;
                            }
                            else
                            {
                                model.LOSS = detailList.Max(p => p.LOSS);
                            }
                           
                            dataList.Add(model);
                        }
                    }
                    dataList = dataList.OrderBy(p => p.DATE).ToList();
                }
            }
            // Returns an empty list when no rows match or when no row has detail entries.
            return dataList;
        }
        /// <summary>
        /// 获取资产收益列表
        /// </summary>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<ASSETSPROFITSExtendModel> GetASSETSPROFITSViewList(Transaction transaction, ref int TotalCount, SearchModel<ASSETSPROFITSExtendModel> searchModel)
        {
            List<ASSETSPROFITSExtendModel> dataList = new List<ASSETSPROFITSExtendModel>();
            // These two conditions on t0 always apply, and each optional filter below is added
            // with AND.
            string extendsql = "WHERE t0.PROPERTYASSETS_STATE=1 AND t0.PROPERTYASSETS_TYPE=1000 ";
            if (searchModel.SearchParameter != null)
            {
                // Each id list is passed through ToIdList, so only entries that parse as numbers
                // reach the IN clause.
                if (searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString() != "")
                {
                    extendsql = extendsql + " AND t1.SPREGIONTYPE_ID IN (" + ToIdList(searchModel.SearchParameter.SPREGIONTYPE_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    extendsql = extendsql + " AND t1.SERVERPART_ID IN (" + ToIdList(searchModel.SearchParameter.SERVERPART_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString() != "")
                {
                    extendsql = extendsql + " AND t1.PROPERTYASSETS_ID IN (" + ToIdList(searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString()) + ")";
                }
                if (searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TryParseToString() != "")
                {
                    extendsql = extendsql + " AND t1.HOLIDAY_TYPE IN (" + ToIdList(searchModel.SearchParameter.HOLIDAY_TYPE_IDS.TryParseToString()) + ")";
                }
                if (!string.IsNullOrEmpty(searchModel.SearchParameter.PROPERTYASSETS_CODE))
                {
                    extendsql = extendsql + " AND t0.PROPERTYASSETS_CODE='" + searchModel.SearchParameter.PROPERTYASSETS_CODE.Replace("'", "''") + "'";
                }
                if (searchModel.SearchParameter.Start_DATE.HasValue)
                {
                    // Start_DATE and End_DATE are inclusive bounds on t1.STATISTICS_DATE, appended
                    // using their numeric text.
                    extendsql = extendsql + " AND t1.STATISTICS_DATE >=" + searchModel.SearchParameter.Start_DATE.Value.ToString();
                }
                if (searchModel.SearchParameter.End_DATE.HasValue)
                {
                    extendsql = extendsql + " AND t1.STATISTICS_DATE<=" + searchModel.SearchParameter.End_DATE.Value.ToString();
                }
            }
            string sql = $@"SELECT t0.PROPERTYASSETS_CODE,t0.PROPERTYASSETS_NAME,t0.PROPERTYASSETS_AMOUNT,t2.SHOPSHORTNAME,t2.BUSINESS_TRADENAME,t1.* 
                                FROM  HIGHWAY_STORAGE.T_PROPERTYASSETS t0
                                INNER JOIN PLATFORM_DASHBOARD.T_ASSETSPROFITS t1 on t0.PROPERTYASSETS_ID=t1.PROPERTYASSETS_ID
                                INNER JOIN HIGHWAY_STORAGE.T_SERVERPARTSHOP t2 on  t1.SERVERPARTSHOP_ID=t2.SERVERPARTSHOP_ID {extendsql}";
            DataTable resultTable = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable(sql, null);
            // The sort string is applied by the DataView, and ToTable then copies the rows in that
            // sorted order. Because of this, paging works on sorted data.
            resultTable.DefaultView.Sort = searchModel.SortStr;
            resultTable = resultTable.DefaultView.ToTable();
            // TotalCount is taken before paging, so it counts every matching row and not just the
            // rows on the returned page.
            TotalCount = resultTable.Rows.Count;

            // Only the requested page is kept. PageSize and PageIndex are handed to CommonHelper
            // as given.
            resultTable = CommonHelper.GetDataTableWithPageSize(resultTable, searchModel.PageSize, searchModel.PageIndex);

            foreach (System.Data.DataRow dr in resultTable.Rows)
            {
                ASSETSPROFITSExtendModel model = new ASSETSPROFITSExtendModel();
                // Each row of the page is mapped to a new model by BindDataRowToModel.
                BindDataRowToModel(dr, model, true);
                dataList.Add(model);
            }

            return dataList;
        }

        /// <summary>
        /// 只保留逗号分隔的数字ID
        /// </summary>
        private static string ToIdList(string ids)
        {
            if (string.IsNullOrEmpty(ids))
            {
                return "";
            }
            // Entries are trimmed and kept only if long.TryParse accepts them. For example, "12,
            // ab, 7 ,3.5" becomes "12,7". A signed value such as "-4" is kept.
            return string.Join(",", ids.Split(',').Select(p => p.Trim()).Where(p =>
            {
                long number;
                return long.TryParse(p, out number);
            }));
        }
    }
}

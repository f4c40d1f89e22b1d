/*
 * Assigns promotion IDs to consumption records that lack one, and marks the promotion records
 * involved as handled. It loads every promotion once, then groups the consumption records that
 * have a promotion ID and a platform code and are still in state 0, by promotion, shop and
 * platform. For each distinct shop and platform pair, it loads that pair's records that have no
 * promotion ID. If there are none, it only sets the groups to state 1. Otherwise each group, taken
 * in LINE_NUMBER order, claims the unassigned records whose barcode appears in its promotion's
 * code lists. Progress is written to a log named by the current day.
 */
using SuperMap.RealEstate.ExchangeData.Business;
using System;
using System.Data;
using System.Linq;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    public class PromotionHelper
    {
        public static void CorrectPromotionId(SuperMap.RealEstate.ServiceModel.Transaction transaction)
        {           
            SuperMap.RealEstate.ExchangeData.Business.SELLDATA _sellData = new SuperMap.RealEstate.ExchangeData.Business.SELLDATA(transaction);

            // All promotions are read once per run and searched in memory by PROMOTION_ID for
            // every group, so no query is made per group.
            DataTable promotionAll = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction).ExecuteDataTable("SELECT * FROM MEMBERSHIP_STORAGE.T_PROMOTION");

            // Each result row is one (promotion, shop, platform) group. LINE_NUMBER is its
            // earliest line and sets the order the groups are handled in. CONSUMPTIONRECORD_ID
            // holds the group's record IDs joined with commas, which the later UPDATE statements
            // put straight into an IN list.
            string sql = @"SELECT 
					A.PROMOTION_ID,A.SERVERPARTSHOP_ID,A.PLATFORM_CODE,
                    MIN(LINE_NUMBER) AS LINE_NUMBER,
                    WM_CONCAT(CONSUMPTIONRECORD_ID) AS CONSUMPTIONRECORD_ID 
				FROM 
					HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD A 
				WHERE 
					A.PROMOTION_ID IS NOT NULL AND 
					A.PLATFORM_CODE IS NOT NULL AND 
                    A.CONSUMPTIONRECORD_STATE = 0 
                GROUP BY 
                    A.PROMOTION_ID,A.SERVERPARTSHOP_ID,A.PLATFORM_CODE";
            DataTable promotionRecord = _sellData.ExecuteDataTable(sql);

            LogUtil.WriteLog(null, "本次获取促销记录" + promotionRecord.Rows.Count + "条", DateTime.Now.ToString("yyyyMMdd") + "_CorrectPromotionId");
            // Counts groups across all shops, so each log entry for an update gets its own running
            // number.
            int index = 1;
            //循环修正各个应用站店铺的促销记录 
            foreach (DataRow dr in promotionRecord.DefaultView.ToTable(true, new string[] { "SERVERPARTSHOP_ID", "PLATFORM_CODE" }).Rows)
            {
                // Doubling single quotes keeps the platform code valid inside the quoted literal,
                // both in the SQL below and in the DataTable.Select filters.
                string platformCode = dr["PLATFORM_CODE"].ToString().Replace("'", "''");
                // Records without a promotion are taken whatever their state, and only from the
                // same shop and platform as the current pair.
                DataTable orderData = _sellData.ExecuteDataTable("SELECT * FROM HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD WHERE PROMOTION_ID IS NULL AND SERVERPARTSHOP_ID = " + dr["SERVERPARTSHOP_ID"] + " AND PLATFORM_CODE = '" + platformCode + "'");

                LogUtil.WriteLog(null, "本次获取订单【" + dr["PLATFORM_CODE"] + "】促销记录" + orderData.Rows.Count + "条", DateTime.Now.ToString("yyyyMMdd") + "_CorrectPromotionId");
                //直接设置状态为已统计
                if (orderData.Rows.Count == 0)
                {                    
                    // With no unassigned records, each group is only set to state 1. The state-0
                    // query then leaves it out on the next run.
                    foreach (DataRow promotionRecordItem in promotionRecord.Select("SERVERPARTSHOP_ID = " + dr["SERVERPARTSHOP_ID"] + " and PLATFORM_CODE = '" + platformCode + "'", "LINE_NUMBER"))
                    {
                        int nw = 0;
                        sql = "UPDATE HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD SET CONSUMPTIONRECORD_STATE = 1 WHERE CONSUMPTIONRECORD_ID IN (" + promotionRecordItem["CONSUMPTIONRECORD_ID"] + ")";
                        nw += _sellData.ExecuteNonQuery(sql);
                        LogUtil.WriteLog(null, "本次更新促销记录【" + index + "】" + nw + "条", DateTime.Now.ToString("yyyyMMdd") + "_CorrectPromotionId");
                        index++;
                    }
                }
                else
                {
                    foreach (DataRow promotionRecordItem in promotionRecord.Select("SERVERPARTSHOP_ID = " + dr["SERVERPARTSHOP_ID"] + " and PLATFORM_CODE = '" + platformCode + "'", "LINE_NUMBER"))
                    {
                        string vq = "";
                        // Takes the first promotion row with this ID. If the ID is not in
                        // promotionAll, indexing the empty result with [0] throws.
                        DataRow promotionItem = promotionAll.Select("PROMOTION_ID = " + promotionRecordItem["PROMOTION_ID"])[0];
                        foreach (DataRow item in orderData.Select("", "LINE_NUMBER"))
                        {
                            // This reads the in-memory row as it was loaded. Assignments made by
                            // earlier groups in this loop are not written back to orderData.
                            if(item["PROMOTION_ID"].ToString() == "")
                            {
                                // Both code lists are pipe-delimited, and wrapping them in pipes
                                // gives a whole-code match: "A1|B2" becomes "|A1|B2|", which
                                // contains "|B2|" but not "|B|". A record matching neither list is
                                // skipped.
                                if (!("|" + promotionItem["CONDITION_SKUCODE"] + "|").Contains("|" + item["COMMODITY_BARCODE"] + "|") && !("|" + promotionItem["COMMODITY_CODE"] + "|").Contains("|" + item["COMMODITY_BARCODE"] + "|"))
                                {
                                    continue;
                                }
                                vq = vq + (vq == "" ? "" : ",") + item["CONSUMPTIONRECORD_ID"];
                            }
                        }
                        int cnt = 0;
                        if (vq != "")
                        {
                            // Matched records get this promotion's ID and state 1 in one
                            // statement. The UPDATE is skipped when nothing matched, because an
                            // empty IN list would be invalid.
                            sql = "UPDATE HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD SET CONSUMPTIONRECORD_STATE = 1,PROMOTION_ID = " + promotionItem["PROMOTION_ID"] + " WHERE CONSUMPTIONRECORD_ID IN (" + vq + ")";
                            cnt = _sellData.ExecuteNonQuery(sql);
                        }
                        // The group's own records are set to state 1 whether or not any record
                        // matched, so cnt logs both updates together.
                        sql = "UPDATE HIGHWAY_SELLDATA.T_CONSUMPTIONRECORD SET CONSUMPTIONRECORD_STATE = 1 WHERE CONSUMPTIONRECORD_ID IN (" + promotionRecordItem["CONSUMPTIONRECORD_ID"] + ")";
                        cnt += _sellData.ExecuteNonQuery(sql);
                        LogUtil.WriteLog(null, "本次更新促销记录【" + index + "】" + cnt + "条", DateTime.Now.ToString("yyyyMMdd") + "_CorrectPromotionId");
                        index++;
                    }
                }

                // The per-pair table is released before the next pair loads its own.
                orderData.Clear();
                orderData.Dispose();
            }

            promotionAll.Clear();
            promotionAll.Dispose();
            promotionRecord.Clear();
            promotionRecord.Dispose();
        }

    }
}

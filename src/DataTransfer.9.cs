/*
 * Moves promotion, commodity, service-point and shop data between the Oracle schemas and the
 * callers that upload or download it. UploadPromotionRecord parses a JSON batch and loads the
 * matching shop lookup. It also loads the promotion records already stored for the batch's date
 * span, then inserts only the codes not yet present. Each download method builds one SELECT from
 * optional service-point code and last-change-time filters, adds an ORDER BY only when both paging
 * bounds are given, passes the text through CommonHelper.GetPageSql and returns the first table of
 * the result. None of them keeps state of its own between calls.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Interface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using SuperMap.RealEstate.MemberShip.Storage.Model;
using HttpHelper = System.Web.HttpServerUtility;
using System.Web;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.Model.Transfer;
using HZQR.Common;
using System.Web.UI;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using Newtonsoft.Json.Converters;
using System.Data.OracleClient;
using String = System.String;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {



        /// <summary>
        /// 推送促销活动数据 --- 
        /// 时间：2020/04/16
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="JsonString"></param>
        /// <returns></returns>
        public static bool UploadPromotionRecord(Transaction _Transaction, string JsonString)
        {
            // flag is never reassigned, so the method returns true whenever it returns normally; a
            // blank string or an empty parse result simply inserts nothing.
            bool flag = true;

            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                List<PromotionRecord> listPromotionRecordDatas = JsonHelper.JSONStringToListUTC<PromotionRecord>(JsonString);

                if (listPromotionRecordDatas != null && listPromotionRecordDatas.Count > 0)
                {
                    // The batch's earliest and latest record times bound the query for
                    // already-stored records. A null or DateTime.MinValue bound is replaced by the
                    // current time, so a batch with no usable dates queries a window around now.
                    DateTime? minDate = listPromotionRecordDatas.Min(p=>p.PromotionRecord_Date);
                    if(minDate == null || minDate == DateTime.MinValue)
                    {
                        minDate = System.DateTime.Now;
                    }
                    DateTime? maxDate = listPromotionRecordDatas.Max(p => p.PromotionRecord_Date);
                    if (maxDate == null || maxDate == DateTime.MinValue)
                    {
                        maxDate = System.DateTime.Now;
                    }

                    // Distinct service-point codes from the batch are combined by
                    // GetServerpartCodeList into the single value that both lookups below filter
                    // on. One query therefore fetches the shops and one fetches the existing
                    // records for the whole batch.
                    string ServerpartCode = GetServerpartCodeList(listPromotionRecordDatas.Select(p=>p.ServerpartCode).Distinct().ToArray());

                    //服务点门店数据
                    DataTable dtServerpartData = Serverpart.GetServerpartShopByCode(_Transaction, ServerpartCode);
                    //已有促销记录
                    DataTable dtConsumptionRecordData = GetPromotionRecord(_Transaction, ServerpartCode, minDate.Value.ToString("yyyy/MM/dd HH:mm:ss"), maxDate.Value.ToString("yyyy/MM/dd HH:mm:ss"));

                    foreach (PromotionRecord item in listPromotionRecordDatas)
                    {
                        // A record is inserted only when no row with the same PROMOTIONRECORD_CODE
                        // is in the stored set; when that set is null or empty, every record
                        // qualifies.
                        if (dtConsumptionRecordData == null || dtConsumptionRecordData.Rows.Count == 0 || dtConsumptionRecordData.Select("PROMOTIONRECORD_CODE = '" + item.PromotionRecord_Code + "'").Length == 0)
                        {
                            //促销记录编号
                            string PromotionRecord_Code = item.PromotionRecord_Code?.Replace("'", "''");
                            string Promotion_ID = item.Promotion_ID.ToString();
                            // Text values bound for SQL string literals have each single quote
                            // doubled, so a'b is written as 'a''b' and stored as a'b. A null value
                            // interpolates as nothing, giving '' in the statement.
                            string Promotion_Name = item.Promotion_Name?.Replace("'", "''");
                            // The service-point and shop ids and names start empty and are filled
                            // only from a shop row whose SERVERPART_CODE and SHOPCODE both match
                            // the record.
                            string ServerpartID = ""; string ServerpartName = "";
                            string ServerpartShopID = ""; string ShopctName = "";

                            //服务点ID等
                            if (dtServerpartData.Rows.Count > 0 && dtServerpartData.Select("SERVERPART_CODE = '" + item.ServerpartCode + "' AND SHOPCODE = '" + item.ShopCode + "'").Length > 0)
                            {
                                // When several shop rows share the code pair, the first one
                                // returned by Select is used.
                                DataRow dr_ServerpartData = dtServerpartData.Select("SERVERPART_CODE = '" + item.ServerpartCode + "' AND SHOPCODE = '" + item.ShopCode + "'")[0];
                                ServerpartID = dr_ServerpartData["SERVERPART_ID"].ToString();
                                ServerpartName = dr_ServerpartData["SERVERPART_NAME"].ToString();
                                ServerpartShopID = dr_ServerpartData["SERVERPARTSHOP_ID"].ToString();
                                ShopctName = dr_ServerpartData["SHOPNAME"].ToString();
                            }

                            // The new row's key comes from SEQ_PROMOTIONRECORD.NEXTVAL. Ids, count
                            // and amounts are written unquoted, and the record date is read by
                            // TO_DATE with the YYYY/MM/DD HH24:MI:SS mask, so its text form has to
                            // fit that mask.
                            string excutesql = $@"INSERT INTO MEMBERSHIP_STORAGE.T_PROMOTIONRECORD (
		                            PROMOTIONRECORD_ID,PROMOTIONRECORD_CODE,PROMOTION_ID,PROMOTION_NAME,
                                    SERVERPART_ID,SERVERPART_CODE,SERVERPART_NAME,SERVERPARTSHOP_ID,SHOPCODE,SHOPNAME,
                                    MACHINECODE,PROMOTIONRECORD_DATE,PROMOTIONRECORD_COMMODITY,PROMOTIONRECORD_COUNT,
                                    PROMOTIONRECORD_AMOUNT,PROMOTIONRECORD_OFFAMOUNT,PROMOTIONRECORD_DESC) 
							VALUES (MEMBERSHIP_STORAGE.SEQ_PROMOTIONRECORD.NEXTVAL,'{PromotionRecord_Code}',{Promotion_ID},'{Promotion_Name}',
                                    {ServerpartID},'{item.ServerpartCode?.Replace("'", "''")}','{ServerpartName}',{ServerpartShopID},'{item.ShopCode?.Replace("'", "''")}','{ShopctName}','{item.MachineCode?.Replace("'", "''")}',
                                    TO_DATE('{item.PromotionRecord_Date}','YYYY/MM/DD HH24:MI:SS'),'{item.PromotionRecord_Commodity?.Replace("'", "''")}',{item.PromotionRecord_Count},{item.PromotionRecord_Amount},{item.PromotionRecord_OffAmount},'{item.PromotionRecord_Desc?.Replace("'", "''")}')";

                              // The statement runs on the caller's Transaction through a
                              // CONSUMPTIONRECORD business object; no commit or rollback happens
                              // in this method.
                              new SuperMap.RealEstate.MemberShip.Storage.Business.CONSUMPTIONRECORD(_Transaction).ExecuteNonQuery(excutesql, null);

								// Adding the inserted code to the in-memory set makes a later
								// record in the same batch with that code fail the check above.
								// For example, codes X, Y, X produce two inserts, not three.
								DataRow dr = dtConsumptionRecordData.NewRow();
								dr["PROMOTIONRECORD_CODE"] = item.PromotionRecord_Code;

								dtConsumptionRecordData.Rows.Add(dr);
							}
                    }
                }
            }
            return flag;
        }

        #region 导入-商品/自定义分类



        /// <summary>
        /// 获取三表商品数据 --- 
        /// 时间：2018/12/27
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="ServerepartCodeSQL"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetCommodityFromUnit(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, string ServerepartCodeSQL, int? StartNum = null, int? EndNum = null)
        {
            // An empty table with no columns is returned when the code matches no service point or
            // the first match has a blank SERVERPART_ID.
            DataTable dt = new System.Data.DataTable();

            DataTable dtServerpart = Serverpart.GetServerpartByCode(_OracleHelper, ServerepartCode);

            if (dtServerpart.Rows.Count > 0 && !string.IsNullOrWhiteSpace(dtServerpart.Rows[0]["SERVERPART_ID"].ToString()))
            {
                string sqlCommodity = "";
                string condition = "";

                // Rows are filtered by the resolved numeric service-point id rather than by code.
                // LastTime, when given, keeps only rows changed strictly after it, read with the
                // YYYY/MM/DD HH24:MI:SS mask.
                condition += " AND A.SERVERPART_ID = " + dtServerpart.Rows[0]["SERVERPART_ID"].ToString();
                if (!string.IsNullOrWhiteSpace(LastTime))
                {
                    condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
                }
                // ServerepartCodeSQL is echoed as a constant SERVERPARTCODE column, and
                // DATA_SOURCE is fixed at 0 for HIGHWAY_STORAGE rows. The left join on the text
                // form of COMMODITYTYPE_ID keeps commodities with no type row, whose type name
                // then falls back to the raw COMMODITY_TYPE. NVL supplies defaults such as '1*1'
                // for the rule and the retail price for a missing member price. Business types
                // 9032 and 9990 and states above 1 are excluded.
                sqlCommodity = $@"SELECT A.COMMODITY_ID,'{ServerepartCodeSQL}' AS SERVERPARTCODE,
                        B.COMMODITYTYPE_CODE AS COMMODITY_TYPECODE,NVL(B.COMMODITYTYPE_NAME,A.COMMODITY_TYPE) AS COMMODITY_TYPENAME,
                        A.COMMODITY_CODE,A.COMMODITY_BARCODE,A.COMMODITY_NAME,NVL(A.COMMODITY_RULE,'1*1') AS COMMODITY_RULE,
                        NVL(A.COMMODITY_UNIT,'1') AS COMMODITY_UNIT,A.COMMODITY_EN,
                        NVL(A.CANSALE,1) AS CANCHANGEPRICE,NVL(A.METERINGMETHOD,1) AS METERINGMETHOD,
                        A.COMMODITY_RETAILPRICE,NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE) AS COMMODITY_MEMBERPRICE,
                        A.BUSINESSTYPE,A.COMMODITY_SYMBOL,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,
                        A.COMMODITY_STATE,A.OPERATE_DATE,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.T_COMMODITY A 
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE B 
                    ON 
                        A.COMMODITY_TYPE = TO_CHAR(B.COMMODITYTYPE_ID) 
                    WHERE 
                        A.BUSINESSTYPE NOT IN (9032,9990) AND A.COMMODITY_STATE <= 1{condition}";

                // Ordering by change time, then id, is added only when both paging bounds are
                // present, so the window GetPageSql cuts comes from a repeatable order. With
                // either bound null, the order is left to the database.
                if (StartNum != null && EndNum != null)
                {
                    sqlCommodity += " ORDER BY A.OPERATE_DATE,A.COMMODITY_ID";
                }

                sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

                // Only the first table of the returned DataSet is used; the same holds for every
                // query method here.
                dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];
            }
            return dt;
        }


        /// <summary>
        /// 获取云端商品数据 --- 
        /// 时间：2018/12/28
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable GetCommodityFromCloud(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            // A blank ServerepartCode skips the query entirely and returns an empty table with no
            // columns.
            DataTable dt = new System.Data.DataTable();
            string sqlCommodity = "";
            string condition = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The code text is placed between one pair of quotes as it is, so a list must
                // already carry its inner separators: A','B yields IN ('A','B').
                condition += " AND A.SERVERPARTCODE IN ('" + ServerepartCode + "')";

                if (!string.IsNullOrWhiteSpace(LastTime))
                {
                    condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
                }

                // Rows with COMMODITY_TYPE '3000' are grouped on every descriptive column, so
                // entries that differ only in id or change time collapse into one row. That row
                // takes the smallest id, a symbol of CM plus that id, and the latest change time;
                // for example, ids 7 and 9 with identical fields become one row with id 7 and
                // symbol CM7. The type code is always NULL, a missing type name defaults to 零售类,
                // CANCHANGEPRICE is always 1 and DATA_SOURCE 1 marks these rows.
                sqlCommodity = $@"SELECT MIN(A.COMMODITY_ID) AS COMMODITY_ID,A.SERVERPARTCODE,
                        NULL AS COMMODITY_TYPECODE,NVL(USERDEFINEDTYPE_NAME,'零售类') AS COMMODITY_TYPENAME,
                        A.COMMODITY_CODE,A.COMMODITY_BARCODE,A.COMMODITY_NAME,NVL(A.COMMODITY_RULE,'1*1') AS COMMODITY_RULE,
                        NVL(A.COMMODITY_UNIT,'1') AS COMMODITY_UNIT,A.COMMODITY_EN,1 AS CANCHANGEPRICE,
                        NVL(A.METERINGMETHOD,1) AS METERINGMETHOD,A.COMMODITY_RETAILPRICE,
                        NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE) AS COMMODITY_MEMBERPRICE,
                        A.BUSINESSTYPE,'CM' || MIN(A.COMMODITY_ID) AS COMMODITY_SYMBOL,
                        A.GUARANTEE_DAY,A.REMINDER_DAY,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,
                        A.COMMODITY_STATE,MAX(A.OPERATE_DATE) AS OPERATE_DATE,1 AS DATA_SOURCE 
                    FROM 
                        COOP_MERCHANT.T_COMMODITY A 
                    WHERE 
                        A.COMMODITY_TYPE = '3000' AND A.BUSINESSTYPE NOT IN (9032,9990) AND A.COMMODITY_STATE <= 1{condition} 
                    GROUP BY 
                        A.SERVERPARTCODE,USERDEFINEDTYPE_NAME,A.COMMODITY_CODE,A.COMMODITY_BARCODE,
                        A.COMMODITY_NAME,NVL(A.COMMODITY_RULE,'1*1'),NVL(A.COMMODITY_UNIT,'1'),
                        A.COMMODITY_EN,NVL(A.METERINGMETHOD,1),A.COMMODITY_RETAILPRICE,
                        NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE),A.BUSINESSTYPE,
                        A.GUARANTEE_DAY,A.REMINDER_DAY,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,A.COMMODITY_STATE";

                if (StartNum != null && EndNum != null)
                {
                    // The grouped query is wrapped so the paging order can use its output columns,
                    // the aggregated OPERATE_DATE and the minimum COMMODITY_ID.
                    sqlCommodity = "SELECT * FROM (" + sqlCommodity + ") ORDER BY OPERATE_DATE,COMMODITY_ID";
                }

                sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

                dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];
            }
            return dt;
        }
        #endregion
        #region 下载机柜信息

        /// <summary>
        /// 下载服务点信息
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadServerpart(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sql = "";

            string condition = "";
            // Both filters are optional; with neither, every service point that meets the fixed
            // conditions is returned.
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                condition += " AND A.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The comma join to T_FIELDENUM is an inner join, so a service point whose
            // PROVINCE_CODE has no dictionary entry is dropped; PROVINCE_ID carries the raw code
            // and PROVINCE_CODE the dictionary value. UNIFORM_TYPE is 1 when the left join finds a
            // service point in the same province with STATISTIC_TYPE 4000, and 0 otherwise. Only
            // rows with STATISTICS_TYPE 1000 are kept.
            sql = $@"SELECT A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_CODE,A.SERVERPART_INDEX,
                        A.PROVINCE_CODE AS PROVINCE_ID,B.FIELDENUM_VALUE AS PROVINCE_CODE,A.STATISTIC_TYPE,
                        A.SPREGIONTYPE_ID AS REGIONTYPE_ID,A.SPREGIONTYPE_NAME AS REGIONTYPE_NAME,
                        CASE WHEN C.SERVERPART_ID IS NULL THEN 0 ELSE 1 END AS UNIFORM_TYPE,A.OPERATE_DATE AS DOWNLOADDATE 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPART A 
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_SERVERPART C 
                    ON 
                        A.PROVINCE_CODE = C.PROVINCE_CODE AND C.STATISTIC_TYPE = 4000,
                        PLATFORM_DICTIONARY.T_FIELDENUM B 
                    WHERE 
                        A.PROVINCE_CODE = B.FIELDENUM_ID AND A.STATISTICS_TYPE IN (1000){condition}";

            if (StartNum != null && EndNum != null)
            {
                // Change time comes first in the paging order; index and code break ties between
                // rows changed at the same moment.
                sql += " ORDER BY A.OPERATE_DATE,A.SERVERPART_INDEX,A.SERVERPART_CODE";
            }
            sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);
            dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];

            return dt;
        }

        /// <summary>
        /// 下载门店信息
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadServerpartShopByCode(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sql = "";
            string condition = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The code filter applies to the joined service point, while LastTime applies to
                // the shop's own change time.
                condition += " AND B.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // SERVERPARTSHOP_ID is returned twice, once as SHOPMESSAGE_EX_ID. SERVERPARTSHOP_STATE
            // is 0 when ISVALID is 0; otherwise it is 0 when BUSINESS_STATE is 2000 or more, and 1
            // in every other case, so ISVALID 1 with BUSINESS_STATE 1000 gives 1. Shop trades 9032
            // and 9999 are excluded, compared as text.
            sql = $@"SELECT A.SERVERPARTSHOP_ID AS SHOPMESSAGE_EX_ID,
                        A.SERVERPARTSHOP_ID,B.SERVERPART_CODE,A.SHOPCODE,A.SHOPNAME,
                        A.SHOPTRADE AS BUSINESSTYPE,A.SHOPSHORTNAME AS BUSINESSTYPE_NAME,
                        A.OPERATE_DATE AS DOWNLOADDATE, CASE WHEN A.ISVALID = 0 THEN A.ISVALID 
                            WHEN A.BUSINESS_STATE >= 2000 THEN 0 ELSE 1 END AS SERVERPARTSHOP_STATE 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE NOT IN ('9032','9999'){condition}";

            if (StartNum != null && EndNum != null)
            {
                sql += " ORDER BY A.OPERATE_DATE,B.SERVERPART_CODE,A.SERVERPARTSHOP_ID";
            }
            sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);
            dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];

            return dt;
        }



        #endregion

    }
}

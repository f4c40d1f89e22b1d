/*
 * Reads sales-worker, custom-category and transfer-sale rows from Oracle for download, each method
 * building one SELECT and returning the first table of its result. The worker and category methods
 * come in pairs: one reads HIGHWAY_STORAGE and tags rows with DATA_SOURCE 0, the other reads
 * COOP_MERCHANT and tags them with 1, so merged output still shows where each row came from. Each
 * pair takes optional service-point code and last-change-time filters, plus optional paging bounds
 * passed through CommonHelper.GetPageSql. GetTransferSaleData instead filters by an end-date range
 * and does not page.
 */
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.MemberShip.Storage.Business;
using SuperMap.RealEstate.MemberShip.Storage.Interface;
using System;
using System.Data;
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
        #region 导入-销售员

        /// <summary>
        /// 获取三表销售员数据 --- 
        /// 时间：2018/12/28
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable DownloadSellWorkerFromUnit(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sqlCommodity = "";
            string condition = "";

            // Both filters are optional. The code text goes between one pair of quotes as it is,
            // so several codes must be passed as A','B to give IN ('A','B').
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                condition += " AND B.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Cash-worker columns are renamed to sales-worker names, including the login password
            // as SELLWORKERPASSWORD and WORKER_OTHER as PROWERRIGHT. The inner join drops workers
            // whose SERVERPART_ID has no service point.
            sqlCommodity = $@"SELECT A.CASHWORKER_ID AS SELLWORKER_EX_ID,B.SERVERPART_CODE AS SERVERPARTCODE,
                        A.CASHWORKER_LOGINNAME AS SELLWORKERCODE,A.CASHWORKER_NAME AS SELLWORKERNAME,
                        A.CASHWORKER_LOGINPWD AS SELLWORKERPASSWORD,A.DISCOUNT_RATE,A.WORKER_OTHER AS PROWERRIGHT,
                        A.OPERATE_DATE AS DOWNLOADDATE,A.WORKER_VALID AS VALID,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.T_CASHWORKER A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID{condition}";

            if (StartNum != null && EndNum != null)
            {
                // Change time, then login name, gives a repeatable order for the window GetPageSql
                // takes; it is added only when both bounds are given.
                sqlCommodity += " ORDER BY A.OPERATE_DATE,A.CASHWORKER_LOGINNAME";
            }

            sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

            dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];

            return dt;
        }

        /// <summary>
        /// 获取云端销售员数据 --- 
        /// 时间：2019-12-10
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable DownloadSellWorkerFromCloud(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sqlCommodity = "";
            string condition = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                condition += " AND B.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The columns match the HIGHWAY_STORAGE version, but here a worker is tied to a
            // service point only when both SERVERPART_ID and PROVINCE_CODE agree.
            sqlCommodity = $@"SELECT A.CASHWORKER_ID AS SELLWORKER_EX_ID,B.SERVERPART_CODE AS SERVERPARTCODE,
                        A.CASHWORKER_LOGINNAME AS SELLWORKERCODE,A.CASHWORKER_NAME AS SELLWORKERNAME,
                        A.CASHWORKER_LOGINPWD AS SELLWORKERPASSWORD,A.DISCOUNT_RATE,A.WORKER_OTHER AS PROWERRIGHT,
                        A.OPERATE_DATE AS DOWNLOADDATE,A.WORKER_VALID AS VALID,1 AS DATA_SOURCE 
                    FROM 
                        COOP_MERCHANT.T_CASHWORKER A,
                        COOP_MERCHANT.T_SERVERPART B 
                    WHERE 
                        A.PROVINCE_CODE = B.PROVINCE_CODE AND A.SERVERPART_ID = B.SERVERPART_ID{condition}";

            if (StartNum != null && EndNum != null)
            {
                sqlCommodity += " ORDER BY A.OPERATE_DATE,A.CASHWORKER_LOGINNAME";
            }

            sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

            dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];

            return dt;
        }
        #endregion
        #region 下载机柜信息

        #region 自定义分类
        /// <summary>
        /// 下载自定义分类数据(三表) --- 
        /// 描述：改用新方法
        /// 时间：2018/12/28
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable DownloadUserdefindTypeFromUnit(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sqlCommodity = "";
            string condition = "";
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The code filter applies to the joined service point and LastTime to the
                // category's own change time; either may be omitted.
                condition += " AND B.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // SERVERPARTSHOP_ID and BUSINESSTYPE come straight from the category row, and
            // OPERATE_DATE is returned under the name USERDEFINEDTYPE_DATE.
            sqlCommodity = $@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE AS SERVERPARTCODE,A.SERVERPARTSHOP_ID,A.BUSINESSTYPE,
                        A.OPERATE_DATE AS USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.T_USERDEFINEDTYPE A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID{condition}";

            if (StartNum != null && EndNum != null)
            {
                sqlCommodity += " ORDER BY A.USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_ID";
            }

            sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

            dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];

            return dt;
        }

        /// <summary>
        /// 获取云端自定义分类数据 --- 
        /// 时间：2018/12/28
        /// </summary>
        /// <param name="_OracleHelper"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <param name="StartNum"></param>
        /// <param name="EndNum"></param>
        /// <returns></returns>
        public static DataTable DownloadUserdefindTypeFromCloud(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dt = new System.Data.DataTable();
            string sqlCommodity = "";
            string condition = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                condition += " AND B.SERVERPART_CODE IN ('" + ServerepartCode + "')";
            }
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                condition += " AND A.OPERATE_DATE > TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Categories are linked to service points and shops by text matching within one
            // province. A.SERVERPARTCODE only has to contain the service-point code as a
            // substring, while the shop id list is wrapped in commas first, so 12,34 becomes
            // ,12,34, and matches shop 34 but not shop 3. After GROUP BY, a category that lists
            // several shops yields one row per service point and shop trade, with BUSINESSTYPE
            // taken from the shop.
            sqlCommodity = $@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE AS SERVERPARTCODE,C.SHOPTRADE AS BUSINESSTYPE,
                        A.OPERATE_DATE AS USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,1 AS DATA_SOURCE 
                    FROM 
                        COOP_MERCHANT.T_USERDEFINEDTYPE A,
                        COOP_MERCHANT.T_SERVERPART B,
                        COOP_MERCHANT.T_SERVERPARTSHOP C 
                    WHERE 
                        A.PROVINCE_CODE = B.PROVINCE_CODE AND A.PROVINCE_CODE = C.PROVINCE_CODE AND 
			            A.SERVERPARTCODE LIKE '%' || B.SERVERPART_CODE || '%' AND 
			            ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || C.SERVERPARTSHOP_ID || ',%'{condition}
		            GROUP BY
			            A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE,C.SHOPTRADE,A.OPERATE_DATE,A.USERDEFINEDTYPE_INDEX";

            if (StartNum != null && EndNum != null)
            {
                sqlCommodity += " ORDER BY A.OPERATE_DATE,A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_ID";
            }

            sqlCommodity = CommonHelper.GetPageSql(sqlCommodity, StartNum, EndNum);

            dt = _OracleHelper.ExcuteSqlGetDataSet(sqlCommodity, "Template").Tables[0];

            return dt;
        }
        #endregion

        /// <summary>
        /// 获取档期数据
        /// </summary>
        /// <returns></returns>
        public static DataTable GetTransferSaleData(OracleHelper _OracleHelper, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable dt = new System.Data.DataTable();
            string sql = "";

            string condition = "";

            // ServerepartCode is inserted without added quotes, so the caller must pass a ready
            // SQL list such as 'A','B'. Unlike the other methods, this filter is always applied.
            condition += " AND SERVERPARTCODE IN (" + ServerepartCode + ")";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                // Both end-date bounds are inclusive, and single quotes in them are doubled; a
                // blank bound is not applied.
                condition += " AND ENDDATE >= TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                condition += " AND ENDDATE <= TO_DATE('" + EndTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // The 1 = 1 predicate lets every condition start with AND. No paging or ordering is
            // applied, so all matching rows come back in the database's order.
            sql = $@"SELECT TRANSFER_ID,STARTDATE,ENDDATE,
                    SERVERPARTCODE,SHOPCODE,MACHINECODE,TRANSFER_FIRSTDATAS 
                FROM 
                    HIGHWAY_EXCHANGE.T_TRANSFER_SALE 
                WHERE 
                    1 = 1{condition}";

            dt = _OracleHelper.ExcuteSqlGetDataSet(sql, "Template").Tables[0];

            return dt;
        }
        #endregion

    }
}

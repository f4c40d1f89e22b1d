/*
 * Builds Oracle SQL text for incremental downloads of commodities, serverparts, shops, cash
 * workers, user-defined types, promotions and machine records, runs it on the caller's Transaction
 * and returns the rows as a DataTable. Each public method puts its optional filters into a
 * strWhere suffix that starts with " AND", splices that suffix into a fixed query through
 * string.Format, adds an ORDER BY only when both StartNum and EndNum are given, and passes the
 * text through CommonHelper.GetPageSql before running it. The methods keep no shared state.
 * ToSqlInList is the one shared helper and turns a comma-separated code string into the body of a
 * quoted IN list. FromUnit queries tag their rows DATA_SOURCE 0 and FromCloud queries tag theirs
 * 1, so merged rows can be told apart by that column.
 */
using System;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        /// <summary>
        /// 下载门店商品（单位）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetCommodityFromUnit(Transaction _Transaction, string ServerepartCode, string LastTime, string ServerepartCodeSQL, int? StartNum = null, int? EndNum = null)
        {
            // Starts empty, so a failed serverpart lookup gives the caller a table with no columns
            // and no rows instead of null.
            DataTable dtb = new DataTable();
            string sql = "";
            string strWhere = "";

            // Resolves ServerepartCode to a serverpart record. Its numeric SERVERPART_ID, not the
            // code itself, filters the commodity query, and the same object runs the query later.
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART objServerpart = Serverpart.GetServerpartByCode(_Transaction, ServerepartCode);
            // Both guards must pass before any SQL runs; a missing record or a null id falls
            // through to the empty table.
            if (objServerpart.PropertyObject != null)
            {
                if (objServerpart.SERVERPART_ID.HasValue)
                {
                    sql = "";
                    strWhere = "";
                    // The id is a number, so it goes into the SQL unquoted.
                    strWhere += " AND A.SERVERPART_ID = " + objServerpart.SERVERPART_ID.ToString();

                    if (!string.IsNullOrWhiteSpace(LastTime))
                    {
                        // A row counts as changed only when OPERATE_DATE is strictly later than
                        // LastTime, so a row stamped exactly at the cutoff is not sent again.
                        // Quotes are doubled, and the text must match YYYY/MM/DD HH24:MI:SS or
                        // Oracle's TO_DATE raises an error.
                        strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                    }

                    // ServerepartCodeSQL is not a filter: it is written into every row as the
                    // constant SERVERPARTCODE column, with quotes doubled and null turned into an
                    // empty literal. Text columns are cut to 25 characters (Oracle treats SUBSTR
                    // position 0 as 1), and '--' in names becomes a space. NVL supplies defaults:
                    // for example, a null member price copies the retail price and a null rule
                    // becomes '1*1'. The LEFT JOIN keeps commodities whose type has no match and
                    // names them by the raw COMMODITY_TYPE.
                    sql = string.Format(@"SELECT A.COMMODITY_ID,'{0}' AS SERVERPARTCODE,
                        B.COMMODITYTYPE_CODE AS COMMODITY_TYPECODE,
                        NVL(B.COMMODITYTYPE_NAME,A.COMMODITY_TYPE) AS COMMODITY_TYPENAME,A.COMMODITY_CODE,
                        A.COMMODITY_BARCODE,SUBSTR(REPLACE(A.COMMODITY_NAME,'--',' '),0,25) AS COMMODITY_NAME,
                        SUBSTR(NVL(A.COMMODITY_RULE,'1*1'),0,25) AS COMMODITY_RULE,
                        SUBSTR(NVL(A.COMMODITY_UNIT,'1'),0,25) AS COMMODITY_UNIT,A.COMMODITY_EN,
                        NVL(A.CANSALE,1) AS CANCHANGEPRICE,NVL(A.METERINGMETHOD,1) AS METERINGMETHOD,
                        A.COMMODITY_RETAILPRICE,NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE) AS COMMODITY_MEMBERPRICE,
                        A.BUSINESSTYPE,A.COMMODITY_SYMBOL,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,
                        A.COMMODITY_STATE,A.OPERATE_DATE,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.V_WHOLE_COMMODITY A 
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE B 
                    ON 
                        A.COMMODITY_TYPE = TO_CHAR(B.COMMODITYTYPE_ID) 
                    WHERE 
                        A.COMMODITY_BARCODE IS NOT NULL AND 
                        A.BUSINESSTYPE NOT IN (9032,9990) AND A.COMMODITY_STATE <= 1{1}", (ServerepartCodeSQL ?? "").Replace("'", "''"), strWhere);

                    // The fixed order by OPERATE_DATE then COMMODITY_ID is added only for paged
                    // calls; an unpaged call leaves row order to the database.
                    if (StartNum != null && EndNum != null)
                        sql += " ORDER BY A.OPERATE_DATE,A.COMMODITY_ID";

                    // Runs through the serverpart object found above rather than a new business
                    // object.
                    dtb = objServerpart.ExecuteDataTable(CommonHelper.GetPageSql(sql, StartNum, EndNum), null);
                }
            }
            return dtb;
        }

        /// <summary>
        /// 下载门店商品（总部）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetCommodityFromCloud(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable dtb = new DataTable();
            string sql = "";
            string strWhere = "";

            // Without a code this method runs no query and returns the empty table, unlike
            // DownloadServerpart, which then returns every row.
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // ToSqlInList turns "A01, B02" into A01','B02, and the quotes added here complete
                // it to IN ('A01','B02').
                strWhere += " AND A.SERVERPARTCODE IN ('" + ToSqlInList(ServerepartCode) + "')";
                if (!string.IsNullOrWhiteSpace(LastTime))
                {
                    strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
                }

                // Rows that agree on every grouped column collapse into one, keeping the smallest
                // COMMODITY_ID and the latest OPERATE_DATE. For example, duplicates with ids 15
                // and 12 become COMMODITY_ID 12 and COMMODITY_SYMBOL CM12. Because the LastTime
                // test sits in WHERE, MIN and MAX see only rows newer than the cutoff. The EXISTS
                // clause keeps commodities whose shop in the same province has a STATISTICS_TYPE
                // containing 2040 anywhere in its text.
                sql = string.Format(@"SELECT MIN(A.COMMODITY_ID) AS COMMODITY_ID,A.SERVERPARTCODE,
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
                        A.COMMODITY_TYPE = '3000' AND A.BUSINESSTYPE NOT IN (9032,9990) AND 
                        A.COMMODITY_CODE IS NOT NULL AND A.COMMODITY_BARCODE IS NOT NULL AND 
                        A.COMMODITY_STATE <= 1 AND EXISTS (SELECT 1 FROM COOP_MERCHANT.T_SERVERPARTSHOP B 
                            WHERE A.PROVINCE_CODE = B.PROVINCE_CODE AND A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                                B.STATISTICS_TYPE LIKE '%2040%'){0} 
                    GROUP BY 
                        A.SERVERPARTCODE,USERDEFINEDTYPE_NAME,A.COMMODITY_CODE,A.COMMODITY_BARCODE,
                        A.COMMODITY_NAME,NVL(A.COMMODITY_RULE,'1*1'),NVL(A.COMMODITY_UNIT,'1'),
                        A.COMMODITY_EN,NVL(A.METERINGMETHOD,1),A.COMMODITY_RETAILPRICE,
                        NVL(A.COMMODITY_MEMBERPRICE,A.COMMODITY_RETAILPRICE),A.BUSINESSTYPE,
                        A.GUARANTEE_DAY,A.REMINDER_DAY,A.COMMODITY_HOTKEY,A.USERDEFINEDTYPE_ID,A.COMMODITY_STATE", strWhere);

                // The grouped query exposes COMMODITY_ID and OPERATE_DATE only as aggregate
                // aliases, so the order is applied in an outer SELECT over those output columns.
                if (StartNum != null && EndNum != null)
                    sql = "SELECT * FROM (" + sql + ") ORDER BY OPERATE_DATE,COMMODITY_ID";

                sql = CommonHelper.GetPageSql(sql, StartNum, EndNum);

                // The query runs on a new COMMODITY business object bound to the caller's
                // transaction.
                SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY obj = new SuperMap.RealEstate.Coop.Merchant.Business.COMMODITY(_Transaction);

                dtb = obj.ExecuteDataTable(sql, null);
            }
            return dtb;
        }

        /// <summary>
        /// 下载门店
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadServerpart(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            // Both filters are optional here; with neither, every row that passes the fixed
            // conditions is returned.
            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                strWhere += " AND A.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // PROVINCE_ID carries A's own PROVINCE_CODE, while PROVINCE_CODE is replaced by
            // B.FIELDENUM_VALUE through the inner comma join, so a serverpart with no matching
            // dictionary row is left out. UNIFORM_TYPE is 1 when some serverpart in the same
            // province has STATISTIC_TYPE 4000, else 0. Each matching row of C yields its own
            // output row.
            strSQL = string.Format(@"SELECT A.SERVERPART_ID,A.SERVERPART_NAME,A.SERVERPART_CODE,A.SERVERPART_INDEX,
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
                        A.PROVINCE_CODE = B.FIELDENUM_ID AND A.STATISTICS_TYPE IN (1000){0}", strWhere);

            // Paged calls get a fixed order, with SERVERPART_CODE breaking ties on date and index.
            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,A.SERVERPART_INDEX,A.SERVERPART_CODE";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART obj = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// 下载门店分支机构
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadServerpartShopByCode(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null, string shopcode = "")
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                // The code filter applies to the joined serverpart B, since the shop table A is
                // matched to it by SERVERPART_ID.
                strWhere += " AND B.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            if (!string.IsNullOrWhiteSpace(shopcode))
            {
                // shopcode narrows the result to one exact shop code; a blank value leaves this
                // filter out.
                strWhere += " AND A.SHOPCODE = '" + shopcode.Replace("'", "''") + "'";
            }

            // SERVERPARTSHOP_STATE is 0 when ISVALID is 0, otherwise 0 when BUSINESS_STATE is 2000
            // or more, else 1. For example, ISVALID 1 with BUSINESS_STATE 1000 gives 1, and nulls
            // in both give 1 because neither comparison is true. SERVERPARTSHOP_ID is returned
            // twice, once as SHOPMESSAGE_EX_ID, and SHOPTRADE is compared as text against '9032'
            // and '9999'.
            strSQL = string.Format(@"SELECT A.SERVERPARTSHOP_ID AS SHOPMESSAGE_EX_ID,
                        A.SERVERPARTSHOP_ID,B.SERVERPART_CODE,A.SHOPCODE,A.SHOPNAME,
                        A.SHOPTRADE AS BUSINESSTYPE,A.SHOPSHORTNAME AS BUSINESSTYPE_NAME,
                        A.OPERATE_DATE AS DOWNLOADDATE, CASE WHEN A.ISVALID = 0 THEN A.ISVALID 
                            WHEN A.BUSINESS_STATE >= 2000 THEN 0 ELSE 1 END AS SERVERPARTSHOP_STATE,
                        NVL(A.UNIFORMMANAGE_TYPE,0) AS UNIFORMMANAGE_TYPE,
                        NVL(A.AUDIT_UPLOADSTATE,1) AS AUDIT_UPLOADSTATE,
                        NVL(A.REVENUE_UPLOADSTATE,1) AS REVENUE_UPLOADSTATE,
                        NVL(A.SALECOUNT_LIMIT,0) AS SALECOUNT_LIMIT,
                        NVL(A.SALEAMOUNT_LIMIT,0) AS SALEAMOUNT_LIMIT,
                        NVL(A.RECORD_DISCOUNT,1) AS RECORD_DISCOUNT,
                        A.OWNERUNIT_ID,A.OWNERUNIT_NAME 
                    FROM 
                        HIGHWAY_STORAGE.T_SERVERPARTSHOP A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID AND A.SHOPTRADE NOT IN ('9032','9999') AND 
                        A.SHOPCODE IS NOT NULL{0}", strWhere);

            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,B.SERVERPART_CODE,A.SERVERPARTSHOP_ID";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP obj = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// 下载收银员（单位）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadSellWorkerFromUnit(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                strWhere += " AND B.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Cash worker columns are renamed to the SELLWORKER names the cloud variant also
            // produces, so both results share one shape apart from DATA_SOURCE.
            strSQL = string.Format(@"SELECT A.CASHWORKER_ID AS SELLWORKER_EX_ID,B.SERVERPART_CODE AS SERVERPARTCODE,
                        A.CASHWORKER_LOGINNAME AS SELLWORKERCODE,A.CASHWORKER_NAME AS SELLWORKERNAME,
                        A.CASHWORKER_LOGINPWD AS SELLWORKERPASSWORD,A.DISCOUNT_RATE,A.WORKER_OTHER AS PROWERRIGHT,
                        A.OPERATE_DATE AS DOWNLOADDATE,A.WORKER_VALID AS VALID,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.T_CASHWORKER A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID{0}", strWhere);

            // Workers changed at the same moment are ordered by login name.
            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,A.CASHWORKER_LOGINNAME";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER obj = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// 下载收银员（总部）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadSellWorkerFromCloud(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                strWhere += " AND B.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Unlike the unit version, worker and serverpart must share PROVINCE_CODE as well as
            // SERVERPART_ID, and workers with CASHWORKER_TYPE 99 are excluded.
            strSQL = string.Format(@"SELECT A.CASHWORKER_ID AS SELLWORKER_EX_ID,B.SERVERPART_CODE AS SERVERPARTCODE,
                        A.CASHWORKER_LOGINNAME AS SELLWORKERCODE,A.CASHWORKER_NAME AS SELLWORKERNAME,
                        A.CASHWORKER_LOGINPWD AS SELLWORKERPASSWORD,A.DISCOUNT_RATE,A.WORKER_OTHER AS PROWERRIGHT,
                        A.OPERATE_DATE AS DOWNLOADDATE,A.WORKER_VALID AS VALID,1 AS DATA_SOURCE 
                    FROM 
                        COOP_MERCHANT.T_CASHWORKER A,
                        COOP_MERCHANT.T_SERVERPART B 
                    WHERE 
                        A.PROVINCE_CODE = B.PROVINCE_CODE AND CASHWORKER_TYPE <> 99 AND 
                        A.SERVERPART_ID = B.SERVERPART_ID{0}", strWhere);

            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,A.CASHWORKER_LOGINNAME";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.Coop.Merchant.Business.CASHWORKER obj = new SuperMap.RealEstate.Coop.Merchant.Business.CASHWORKER(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// 下载商品分类（单位）
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable DownloadUserdefindTypeFromUnit(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                strWhere += " AND B.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Each type row comes out once per serverpart it is joined to, with its date renamed
            // USERDEFINEDTYPE_DATE and tagged DATA_SOURCE 0.
            strSQL = string.Format(@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE AS SERVERPARTCODE,A.SERVERPARTSHOP_ID,A.BUSINESSTYPE,
                        A.OPERATE_DATE AS USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,0 AS DATA_SOURCE 
                    FROM 
                        HIGHWAY_STORAGE.T_USERDEFINEDTYPE A,
                        HIGHWAY_STORAGE.T_SERVERPART B 
                    WHERE 
                        A.SERVERPART_ID = B.SERVERPART_ID{0}", strWhere);

            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_ID";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            // The query runs through a storage business object bound to the caller's transaction;
            // only its ExecuteDataTable is used.
            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER obj = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// Cloud counterpart of DownloadUserdefindTypeFromUnit, with the same filters and paging.
        /// Here the type's serverpart and shop links are stored as text on the type row and
        /// resolved by pattern matching.
        /// </summary>
        public static DataTable DownloadUserdefindTypeFromCloud(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(ServerepartCode))
            {
                strWhere += " AND B.SERVERPART_CODE IN ('" + ToSqlInList(ServerepartCode) + "')";
            }

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // A type matches a serverpart when its SERVERPARTCODE text contains the code anywhere,
            // so a code contained in a longer one also matches. The shop list is wrapped in commas
            // on both sides so only whole ids match: the list 5,12 becomes ,5,12, which matches
            // shop 12 but not shop 1. BUSINESSTYPE comes from the shop's SHOPTRADE, and GROUP BY
            // merges the rows of several shops that share a serverpart and trade.
            strSQL = string.Format(@"SELECT A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE AS SERVERPARTCODE,C.SHOPTRADE AS BUSINESSTYPE,
                        A.OPERATE_DATE AS USERDEFINEDTYPE_DATE,A.USERDEFINEDTYPE_INDEX,1 AS DATA_SOURCE 
                    FROM 
                        COOP_MERCHANT.T_USERDEFINEDTYPE A,
                        COOP_MERCHANT.T_SERVERPART B,
                        COOP_MERCHANT.T_SERVERPARTSHOP C 
                    WHERE 
                        A.PROVINCE_CODE = B.PROVINCE_CODE AND A.PROVINCE_CODE = C.PROVINCE_CODE AND 
			            A.SERVERPARTCODE LIKE '%' || B.SERVERPART_CODE || '%' AND 
			            ',' || A.SERVERPARTSHOP_ID || ',' LIKE '%,' || C.SERVERPARTSHOP_ID || ',%'{0}
		            GROUP BY
			            A.USERDEFINEDTYPE_ID,A.USERDEFINEDTYPE_PID,A.USERDEFINEDTYPE_NAME,
                        B.SERVERPART_CODE,C.SHOPTRADE,A.OPERATE_DATE,A.USERDEFINEDTYPE_INDEX", strWhere);

            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,A.USERDEFINEDTYPE_INDEX,A.USERDEFINEDTYPE_ID";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.Coop.Merchant.Business.USERDEFINEDTYPE obj = new SuperMap.RealEstate.Coop.Merchant.Business.USERDEFINEDTYPE(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// 下载促销单
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetPromotion(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            // Unlike the list-based methods, this filter is always applied and compares one exact
            // code; null becomes an empty literal instead of dropping the filter.
            strWhere += " AND B.SERVERPART_CODE = '" + (ServerepartCode ?? "").Replace("'", "''") + "'";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND A.OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // Each T_RTMEMBERSHIP row tied to the promotion yields its own row, whose
            // PROMOTION_PRICE and COMMODITY_CODE replace the promotion's DISCOUNT_RATE and
            // COMMODITY_CODE; a promotion with no such rows keeps its own values.
            // SERVERPARTSHOP_IDS is matched as a comma list, giving one row per listed shop that
            // has a SHOPCODE. Only states 0 and 1 are kept.
            strSQL = string.Format(@"SELECT A.PROMOTION_ID AS SALESPROMOTE_EX_ID,A.PROMOTION_ID,D.RTMEMBERSHIP_ID,
                    B.SERVERPART_CODE AS SERVERPARTCODE,C.SHOPCODE,A.SALESPROMOTE_STARTDATE,A.SALESPROMOTE_ENDDATE,
                    A.SALESPROMOTE_TYPE,A.SALESPROMOTE_NAME,A.THRESHOLD_AMOUNT,NVL(D.PROMOTION_PRICE,A.DISCOUNT_RATE) AS DISCOUNT_RATE,
                    NVL(D.COMMODITY_CODE,A.COMMODITY_CODE) AS COMMODITY_CODE,A.CONDITION_SKUCODE AS CONDITION_SKU,
                    A.SALESPROMOTE_VIP,A.SALESPROMOTE_STATE,A.TICKET_PREFIX,
                    A.OPERATE_DATE AS SALESPROMOTE_DATE,A.SALESPROMOTE_DESC 
                FROM 
                    MEMBERSHIP_STORAGE.T_PROMOTION A 
                LEFT JOIN 
                    MEMBERSHIP_STORAGE.T_RTMEMBERSHIP D 
                ON 
                    A.PROMOTION_ID = D.PROMOTION_ID,
                    MOBILESERVICE_PLATFORM.T_SERVERPART B,
                    MOBILESERVICE_PLATFORM.T_SERVERPARTSHOP C 
                WHERE 
                    A.PROVINCE_CODE = B.PROVINCE_CODE AND B.PROVINCE_CODE = C.PROVINCE_CODE AND 
                    ',' || A.SERVERPARTSHOP_IDS || ',' LIKE '%,' || C.SERVERPARTSHOP_ID || ',%' AND 
                    B.SERVERPART_ID = C.SERVERPART_ID AND C.SHOPCODE IS NOT NULL AND 
                    A.SALESPROMOTE_STATE IN (0,1){0}", strWhere);

            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY A.OPERATE_DATE,A.PROMOTION_ID";

            // Tables from three schemas are joined in one statement, which runs through the
            // PROMOTION business object on the caller's transaction.
            SuperMap.RealEstate.MemberShip.Storage.Business.PROMOTION obj = new SuperMap.RealEstate.MemberShip.Storage.Business.PROMOTION(_Transaction);

            objtable = obj.ExecuteDataTable(CommonHelper.GetPageSql(strSQL, StartNum, EndNum), null);

            return objtable;
        }

        /// <summary>
        /// 下载机器信息
        /// </summary>
        /// <param name="_Transaction"></param>
        /// <param name="ServerepartCode"></param>
        /// <param name="LastTime"></param>
        /// <returns></returns>
        public static DataTable GetMachineInfo(Transaction _Transaction, string ServerepartCode, string LastTime, int? StartNum = null, int? EndNum = null)
        {
            DataTable objtable = new DataTable();
            string strSQL = "";
            string strWhere = "";

            // As in GetPromotion, this exact SERVERPARTCODE filter is always applied. The columns
            // are unqualified because the query reads a single table.
            strWhere += " AND SERVERPARTCODE = '" + (ServerepartCode ?? "").Replace("'", "''") + "'";

            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                strWhere += " AND OPERATE_DATE > TO_DATE('" + LastTime.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')";
            }

            // WHERE 1 = 1 lets every appended condition start with AND, so strWhere can be spliced
            // in unchanged.
            strSQL = string.Format(@"SELECT MACHINEMANAGE_ID AS MACHINEINFO_ID,SERVERPARTCODE,SHOPCODE,
                    MACHINECODE,MACHINENAME,MACHINE_MACADDRESS,SERVER_IP,MACHINE_IP,OPERATE_DATE AS ADDDATE 
                FROM 
                    HIGHWAY_EXCHANGE.T_MACHINEMANAGE 
                WHERE 
                    1 = 1{0}", strWhere);

            // MACHINE_MACADDRESS breaks ties between machines changed at the same OPERATE_DATE.
            if (StartNum != null && EndNum != null)
                strSQL += " ORDER BY OPERATE_DATE,MACHINE_MACADDRESS";

            strSQL = CommonHelper.GetPageSql(strSQL, StartNum, EndNum);

            SuperMap.RealEstate.ExchangeData.Business.MACHINEINFO obj = new SuperMap.RealEstate.ExchangeData.Business.MACHINEINFO(_Transaction);

            objtable = obj.ExecuteDataTable(strSQL, null);

            return objtable;
        }

        /// <summary>
        /// Turns a comma-separated code string into the inside of a quoted SQL IN list. Callers add
        /// the outer quotes and parentheses and only call it with a non-blank string.
        /// </summary>
        private static string ToSqlInList(string codes)
        {
            // Empty entries survive the split, so A01,,B02 gives A01','','B02, with an empty code
            // in the list.
            string[] items = codes.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                // Whitespace is trimmed first, then any run of single quotes at either end, and
                // quotes left inside are doubled: the entry 'O'K' with spaces around it becomes
                // O''K.
                items[i] = items[i].Trim().Trim('\'').Replace("'", "''");
            }
            // Joining with ',' places quotes only between entries, so the first opening quote and
            // the last closing quote are left to the caller.
            return string.Join("','", items);
        }
    }
}

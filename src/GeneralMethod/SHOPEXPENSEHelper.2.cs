/*
 * Saves a shop expense into HIGHWAY_STORAGE.T_SHOPEXPENSE and mirrors it as a daily split row in
 * PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT, and can also void one. SynchroSHOPEXPENSE first turns
 * STATISTICS_MONTH into a date window. It then either updates an existing row after copying it to
 * history, or inserts a new row with a sequence ID. When PAY_STATUS is 0 or 1 it adjusts the
 * active split row, or finds a business project through up to four fallback queries and passes a
 * new split model to BUSINESSPROJECTSPLITHelper. DeleteSHOPEXPENSE deactivates the splits, copies
 * the row to history and sets its state to 0. Every statement runs through HIGHWAYPROINST objects
 * built on the one transaction passed in by the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using GARNETO.Common;
using SuperMap.RealEstate.CoreFrameWork;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    public partial class SHOPEXPENSEHelper
    {
        #region 门店费用维护
        
        /// <summary>
        /// 门店费用维护
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="shopexpenseModel">门店费用Model</param>
        /// <returns>bool</returns>
        public static bool SynchroSHOPEXPENSE(Transaction transaction, SHOPEXPENSEModel shopexpenseModel)
        {
            // flag starts true to mean a split row must be created. The update path sets it false,
            // and it becomes true again when that record has no active split row. IsSuccess never
            // changes, so the method returns true unless the ID is not found (false) or an
            // exception is thrown.
            bool flag = true, IsSuccess = true;
            string strSql;
            // Both collections go to GetTableExcuteSQL. dicExtend only ever gets a
            // STATISTICS_MONTH entry, holding either the normalized month text or the literal
            // NULL.
            List<string> selectNormList = new List<string>();
            Dictionary<string, string> dicExtend = new Dictionary<string, string>();

            #region 基本信息
            // The table, key column and sequence names are used both to build the SQL and to fetch
            // the next ID from the sequence.
            string tableName = "HIGHWAY_STORAGE.T_SHOPEXPENSE";
            string columnTableKey = "SHOPEXPENSE_ID";
            string elementSeq = "SEQ_SHOPEXPENSE";
            HIGHWAYPROINST common_Highwayproinst = new HIGHWAYPROINST(transaction);
            #endregion

            #region 字段处理
            // These property names are passed as the skip list, so they are left out of the
            // generated SQL.
            selectNormList.Add("SERVERPART_IDS");       // 跳过字段，服务区Id串
            selectNormList.Add("SPREGIONTYPE_IDS");     // 跳过字段，门店分类Id串
            selectNormList.Add("SERVERPARTSHOP_IDS");   // 跳过字段，门店Id串
            selectNormList.Add("STATISTICS_MONTH_Start");   // 跳过字段，月份范围查询用，查询值放到STATISTICS_MONTH展示
            selectNormList.Add("STATISTICS_MONTH_End");     // 跳过字段，月份范围查询用，查询值放到STATISTICS_MONTH展示
            selectNormList.Add("PREPAID_AMOUNT");       // 跳过待摊信息
            selectNormList.Add("PREPAIDLAST_AMOUNT");   // 跳过待摊信息
            selectNormList.Add("notExist");   // 跳过月份是否存在
            selectNormList.Add("ShowRevenue");   // 跳过显示费用信息
            selectNormList.Add("RevenueAmount");   // 跳过历史总费用
            selectNormList.Add("ApprovalProcess");   // 跳过是否来自审批
            selectNormList.Add("ChangeFlag"); // 跳过是否调账
            selectNormList.Add("ImageFlag");  // 跳过价格指数上下标
            #endregion

            #region 统计月份
            string firstTime, lastTime;
            // The format is chosen by text length. firstTime and lastTime bound the window later
            // matched against contract periods, and lastTime also becomes the split's statistics
            // date.
            if (!string.IsNullOrWhiteSpace(shopexpenseModel.STATISTICS_MONTH))
            {
                switch (shopexpenseModel.STATISTICS_MONTH.Length)
                {
                    // Length 6, e.g. "202403", gets "01" appended to give the first day. Month end
                    // is then that day plus one month minus one day: 2024/03/01 gives 2024/04/01,
                    // then 2024/03/31.
                    case 6:
                        //开始时间
                        firstTime = GARNETO.Common.Common.Common.TranslateDateTime(shopexpenseModel.STATISTICS_MONTH + "01");
                        //所在月份的月末
                        lastTime = DateTime.Parse(firstTime).AddMonths(1).AddDays(-1).ToShortDateString();
                        break;
                    // Length 7, e.g. "2024-03", is parsed by DateTime.Parse and gives the same
                    // month window as length 6. The stored value is rewritten as "202403".
                    case 7:
                        //开始时间
                        firstTime = CommonHelper.GetFirstDayOfMonth(DateTime.Parse(shopexpenseModel.STATISTICS_MONTH).ToString("yyyyMM"));
                        //月末
                        lastTime = DateTime.Parse(firstTime).AddMonths(1).AddDays(-1).ToShortDateString();
                        dicExtend.Add("STATISTICS_MONTH", DateTime.Parse(shopexpenseModel.STATISTICS_MONTH).ToString("yyyyMM"));
                        break;
                    // Length 8, e.g. "20240315", gives a single-day window. No dicExtend entry is
                    // added, so the model's own value is saved.
                    case 8:
                        //开始时间
                        firstTime = GARNETO.Common.Common.Common.TranslateDateTime(shopexpenseModel.STATISTICS_MONTH);
                        lastTime = firstTime;
                        break;
                    // Lengths 9 and 10, e.g. "2024-3-15" or "2024-03-15", give a single-day
                    // window. The stored value is rewritten as yyyyMMdd, e.g. "20240315".
                    case 9:
                    case 10:
                        firstTime = DateTime.Parse(shopexpenseModel.STATISTICS_MONTH).ToShortDateString();
                        lastTime = firstTime;
                        dicExtend.Add("STATISTICS_MONTH", DateTime.Parse(shopexpenseModel.STATISTICS_MONTH).ToString("yyyyMMdd"));
                        break;
                    // Any other length keeps only the first four characters as a year and uses
                    // December of that year. For example "2024" gives 2024/12/01 to 2024/12/31 and
                    // stores "2024". Text shorter than four characters makes Substring throw.
                    default:
                        firstTime = shopexpenseModel.STATISTICS_MONTH.Substring(0, 4) + "/12/01";
                        lastTime = shopexpenseModel.STATISTICS_MONTH.Substring(0, 4) + "/12/31";
                        dicExtend.Add("STATISTICS_MONTH", shopexpenseModel.STATISTICS_MONTH.Substring(0, 4));
                        break;
                }
            }
            else
            {
                // With no month given, the window is today only and the column is written as NULL
                // through dicExtend.
                firstTime = DateTime.Now.ToShortDateString();
                lastTime = firstTime;
                dicExtend.Add("STATISTICS_MONTH", "NULL");
            }
            #endregion

            #region 状态
            // The state must be set before the SQL is generated so that a new expense is saved as
            // active (1).
            if (shopexpenseModel.SHOPEXPENSE_STATE == null)//判为新门店费用
            {
                shopexpenseModel.SHOPEXPENSE_STATE = 1;
            }
            #endregion

            #region 修改
            // A non-null ID selects the update path, which requires the row to exist already.
            if (shopexpenseModel.SHOPEXPENSE_ID != null)
            {
                flag = false;

                string strWhere;
                strWhere = " WHERE SHOPEXPENSE_ID = " + shopexpenseModel.SHOPEXPENSE_ID;
                DataTable dbTal = common_Highwayproinst.ExecuteDataTable("SELECT * FROM " + tableName + strWhere);
                // When no row has this ID, the method returns false before any write is made.
                if (dbTal.Rows.Count > 0)
                {
                    // For saves coming from the approval process, the amount must equal the stored
                    // amount. Otherwise the exception aborts the save before anything is written.
                    if (shopexpenseModel.ApprovalProcess == true && TypeParseExtenions.TryParseToDecimal(shopexpenseModel.SHOPEXPENSE_AMOUNT) != TypeParseExtenions.TryParseToDecimal(dbTal.Rows[0]["SHOPEXPENSE_AMOUNT"]))
                    {
                        throw new Exception("费用差异与实际情况不符，请联系中心财务进行修改调整！");
                    }
                    // Mode 1 is used with the WHERE clause. The history copy that follows runs
                    // before the update executes, so history keeps the values from before the
                    // change.
                    strSql = OperationDataHelper<SHOPEXPENSEModel>.GetTableExcuteSQL(shopexpenseModel, 1, tableName, columnTableKey, elementSeq, dicExtend, selectNormList, strWhere);
                }
                else
                {
                    return false;
                }

                // 备份表数据
                common_Highwayproinst.ExecuteNonQuery("INSERT INTO HIGHWAY_HISTORY.T_SHOPEXPENSE SELECT * FROM " + tableName + strWhere);
            }
            #endregion

            #region 新增
            else
            {
                // A new expense coming from the approval process must have an amount of zero.
                if (shopexpenseModel.ApprovalProcess == true && shopexpenseModel.SHOPEXPENSE_AMOUNT != 0)
                {
                    throw new Exception("费用差异与实际情况不符，请联系中心财务进行修改调整！");
                }

                // 没有Id获取序列
                DataTable dbTalSeq = common_Highwayproinst.ExecuteDataTable("SELECT " + elementSeq + ".NEXTVAL FROM DUAL");
                // The ID is taken from the sequence before the SQL is built. The inserted row and
                // any later split row then share it.
                shopexpenseModel.SHOPEXPENSE_ID = TypeParseExtenions.TryParseToInt(dbTalSeq.Rows[0][0]);
                strSql = OperationDataHelper<SHOPEXPENSEModel>.GetTableExcuteSQL(shopexpenseModel, 0, tableName, columnTableKey, elementSeq, dicExtend, selectNormList);
            }
            #endregion

            // Runs either the update or the insert built above. Split handling below reads the
            // same model values.
            common_Highwayproinst.ExecuteNonQuery(strSql);

            #region 生成日统计金额信息：收益为正 支出为负
            // Split rows are only written for PAY_STATUS 0 or 1. A null or other status leaves the
            // split table untouched.
            if (shopexpenseModel.PAY_STATUS != null && (shopexpenseModel.PAY_STATUS == 0 || shopexpenseModel.PAY_STATUS == 1))
            {
                // The description joins the month with its "-" and "/" removed, the dictionary
                // name of the expense type, the staff name and the operate date.
                string strShowDate = shopexpenseModel.STATISTICS_MONTH.Replace("-", "").Replace("/", "") + "，" + DictionaryHelper.GetFieldEnumName("SHOPEXPENSE_TYPE", shopexpenseModel.SHOPEXPENSE_TYPE.TryParseToString(), transaction) + "，记录人：" + shopexpenseModel.STAFF_NAME + "[" + shopexpenseModel.OPERATE_DATE + "]";
                // On the update path, only an active split row (state 1) for this expense is
                // looked for.
                if (!flag)
                {
                    string sqlOLD = "SELECT * FROM PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT WHERE BUSINESSPROJECTSPLIT_STATE = 1 AND SHOPEXPENSE_ID = " + shopexpenseModel.SHOPEXPENSE_ID;
                    DataTable dtTableOLD = common_Highwayproinst.ExecuteDataTable(sqlOLD);
                    if (dtTableOLD.Rows.Count > 0)
                    {
                        // The split row is rewritten only when the amount changed. An equal amount
                        // leaves it as it is.
                        if (TypeParseExtenions.TryParseToDecimal(dtTableOLD.Rows[0]["ROYALTY_PRICE"]) != TypeParseExtenions.TryParseToDecimal(shopexpenseModel.SHOPEXPENSE_AMOUNT))
                        {
                            // Types below 9000, and type 9999, also carry the amount negated as
                            // REVENUEDAILY_AMOUNT, e.g. amount 500 gives -500. Other types update
                            // only ROYALTY_PRICE. This matches the split rule used on creation.
                            if (shopexpenseModel.SHOPEXPENSE_TYPE < 9000 || shopexpenseModel.SHOPEXPENSE_TYPE == 9999)
                            {
                                strSql = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                                    SET REVENUEDAILY_AMOUNT = -{0},ROYALTY_PRICE = {0},
                                        BUSINESSPROJECTSPLIT_DESC = '{2}',RECORD_DATE = SYSDATE 
                                    WHERE BUSINESSPROJECTSPLIT_ID = {1}", shopexpenseModel.SHOPEXPENSE_AMOUNT, dtTableOLD.Rows[0]["BUSINESSPROJECTSPLIT_ID"], strShowDate.Replace("'", "''"));
                            }
                            else
                            {
                                strSql = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT 
                                    SET ROYALTY_PRICE = {0},BUSINESSPROJECTSPLIT_DESC = '{2}',RECORD_DATE = SYSDATE 
                                    WHERE BUSINESSPROJECTSPLIT_ID = {1}", shopexpenseModel.SHOPEXPENSE_AMOUNT, dtTableOLD.Rows[0]["BUSINESSPROJECTSPLIT_ID"], strShowDate.Replace("'", "''"));
                            }
                            common_Highwayproinst.ExecuteNonQuery(strSql);
                        }
                    }
                    else
                    {
                        // An updated expense with no active split row falls through to creation,
                        // as a new one does.
                        flag = true;
                    }
                }
                if (flag)
                {
                    // Quotes in the shop ID are doubled because it is placed inside a SQL literal.
                    string strServerpartShopId = (Convert.ToString(shopexpenseModel.SERVERPARTSHOP_ID) ?? string.Empty).Replace("'", "''");
                    // Wrapping the ID list in commas keeps "12" from matching "112". Royalty
                    // periods overlapping the window match: start on or before lastTime and end on
                    // or after firstTime.
                    string sqlGetBusinessprojectsplit = string.Format(@"SELECT 
                            C.SHOPROYALTY_ID,B.REGISTERCOMPACT_ID,B.BUSINESSPROJECT_ID,
	                        B.MERCHANTS_ID,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
	                        B.BUSINESS_TYPE,C.STARTDATE,C.ENDDATE 
                        FROM 
	                        CONTRACT_STORAGE.T_BUSINESSPROJECT B,
	                        CONTRACT_STORAGE.T_SHOPROYALTY C 
                        WHERE 
                            ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,{0},%' AND 
	                        C.STARTDATE <= TO_DATE('{1}','YYYY/MM/DD') AND 
                            C.ENDDATE >= TO_DATE('{2}','YYYY/MM/DD') AND 
	                        B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND B.PROJECT_VALID = 1", strServerpartShopId, lastTime, firstTime);
                    DataTable dtTable = common_Highwayproinst.ExecuteDataTable(sqlGetBusinessprojectsplit);
                    if (dtTable.Rows.Count == 0)
                    {
                        // First fallback: royalty periods that ended before firstTime.
                        sqlGetBusinessprojectsplit = string.Format(@"SELECT 
                                C.SHOPROYALTY_ID,B.REGISTERCOMPACT_ID,B.BUSINESSPROJECT_ID,
	                            B.MERCHANTS_ID,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
	                            B.BUSINESS_TYPE,C.STARTDATE,C.ENDDATE 
                            FROM 
	                            CONTRACT_STORAGE.T_BUSINESSPROJECT B,
	                            CONTRACT_STORAGE.T_SHOPROYALTY C 
                            WHERE 
                                ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,{0},%' AND 
                                C.ENDDATE < TO_DATE('{1}','YYYY/MM/DD') AND 
	                            B.BUSINESSPROJECT_ID = C.BUSINESSPROJECT_ID AND B.PROJECT_VALID = 1", strServerpartShopId, firstTime);
                        dtTable = common_Highwayproinst.ExecuteDataTable(sqlGetBusinessprojectsplit);
                        if (dtTable.Rows.Count == 0)
                        {
                            // Second fallback: compact decoration periods starting on or before
                            // firstTime and ending on or after the first of firstTime's month,
                            // e.g. 2024/03/15 gives 2024/03/01. SHOPROYALTY_ID is set to 0.
                            sqlGetBusinessprojectsplit = string.Format(@"SELECT 
                                    0 AS SHOPROYALTY_ID,B.REGISTERCOMPACT_ID,B.BUSINESSPROJECT_ID,
	                                B.MERCHANTS_ID,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
	                                B.BUSINESS_TYPE,C.DECORATE_STARTDATE AS STARTDATE,C.DECORATE_ENDDATE AS ENDDATE 
                                FROM 
	                                CONTRACT_STORAGE.T_RTBUSINESSPROJECT A,
	                                CONTRACT_STORAGE.T_BUSINESSPROJECT B,
	                                CONTRACT_STORAGE.T_REGISTERCOMPACTSUB C 
                                WHERE 
                                    A.BUSINESSPROJECT_ID = B.BUSINESSPROJECT_ID AND 
                                    A.REGISTERCOMPACT_ID = C.REGISTERCOMPACT_ID AND 
                                    ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,{0},%' AND 
                                    C.DECORATE_STARTDATE <= TO_DATE('{1}','YYYY/MM/DD') AND 
                                    C.DECORATE_ENDDATE >= TO_DATE('{2}','YYYY/MM/DD') AND 
	                                B.PROJECT_VALID = 1", strServerpartShopId, firstTime, DateTime.Parse(firstTime).ToString("yyyy/MM/01"));
                            dtTable = common_Highwayproinst.ExecuteDataTable(sqlGetBusinessprojectsplit);
                            if (dtTable.Rows.Count == 0)
                            {
                                // Last fallback: projects starting after firstTime. The period
                                // runs from firstTime to the day before the project start, with
                                // SHOPROYALTY_ID -1.
                                sqlGetBusinessprojectsplit = string.Format(@"SELECT 
                                        -1 AS SHOPROYALTY_ID,B.REGISTERCOMPACT_ID,B.BUSINESSPROJECT_ID,
	                                    B.MERCHANTS_ID,B.SERVERPARTSHOP_ID,B.SERVERPARTSHOP_NAME,
	                                    B.BUSINESS_TYPE,TO_DATE('{1}','YYYY/MM/DD') AS STARTDATE,
                                        B.PROJECT_STARTDATE - 1 AS ENDDATE 
                                    FROM 
	                                    CONTRACT_STORAGE.T_BUSINESSPROJECT B 
                                    WHERE 
                                        ',' || B.SERVERPARTSHOP_ID || ',' LIKE '%,{0},%' AND 
                                        B.PROJECT_STARTDATE > TO_DATE('{1}','YYYY/MM/DD') AND 
	                                    B.PROJECT_VALID = 1", strServerpartShopId, firstTime);
                                dtTable = common_Highwayproinst.ExecuteDataTable(sqlGetBusinessprojectsplit);
                            }
                        }
                    }
                    // If all four queries come back empty, no split row is written and the expense
                    // save still returns true.
                    if (dtTable.Rows.Count > 0)
                    {
                        // An empty filter sorted by ENDDATE picks the row that ends earliest.
                        DataRow drSHOPROYALTY = dtTable.Select(string.Empty, "ENDDATE")[0];
                        // The statistics date is capped at that period's end. With lastTime
                        // 2024/03/31 and ENDDATE 2024/03/20, the date part before the space
                        // becomes the new lastTime.
                        if (DateTime.Parse(lastTime) > TypeParseExtenions.TryParseToDateTime(drSHOPROYALTY["ENDDATE"]))
                        {
                            string[] enddate = drSHOPROYALTY["ENDDATE"].ToString().Split(' ');
                            lastTime = enddate[0];
                        }
                        BUSINESSPROJECTSPLITModel businessprojectsplitModel = new BUSINESSPROJECTSPLITModel
                        {
                            STATISTICS_DATE = lastTime,
                            SHOPROYALTY_ID = TypeParseExtenions.TryParseToInt(drSHOPROYALTY["SHOPROYALTY_ID"]),
                            REGISTERCOMPACT_ID = TypeParseExtenions.TryParseToInt(drSHOPROYALTY["REGISTERCOMPACT_ID"]),
                            BUSINESSPROJECT_ID = TypeParseExtenions.TryParseToInt(drSHOPROYALTY["BUSINESSPROJECT_ID"]),
                            MERCHANTS_ID = TypeParseExtenions.TryParseToInt(drSHOPROYALTY["MERCHANTS_ID"]),
                            SERVERPART_ID = shopexpenseModel.SERVERPART_ID,
                            SERVERPART_NAME = shopexpenseModel.SERVERPART_NAME,
                            SERVERPARTSHOP_ID = drSHOPROYALTY["SERVERPARTSHOP_ID"].ToString(),
                            SERVERPARTSHOP_NAME = drSHOPROYALTY["SERVERPARTSHOP_NAME"].ToString(),
                            BUSINESS_TYPE = TypeParseExtenions.TryParseToInt(drSHOPROYALTY["BUSINESS_TYPE"]),
                            STARTDATE = drSHOPROYALTY["STARTDATE"].ToString(),
                            ENDDATE = drSHOPROYALTY["ENDDATE"].ToString(),
                            ROYALTY_PRICE = (decimal?)shopexpenseModel.SHOPEXPENSE_AMOUNT,
                            RECORD_DATE = DateTime.Now,
                            BUSINESSPROJECTSPLIT_STATE = 1,
                            BUSINESSPROJECTSPLIT_DESC = strShowDate,
                            SHOPEXPENSE_ID = shopexpenseModel.SHOPEXPENSE_ID
                        };
                        // Types 1000 and 2000 map to account type 3000, 3000 to 4000, 4000 to 5000
                        // and 5000 to 2000, all with the amount negated. Type 9000 keeps 9000 with
                        // no daily amount.
                        switch (shopexpenseModel.SHOPEXPENSE_TYPE)
                        {
                            case 1000:
                            case 2000:
                                businessprojectsplitModel.REVENUEDAILY_AMOUNT = (decimal?)(-shopexpenseModel.SHOPEXPENSE_AMOUNT);
                                businessprojectsplitModel.ACCOUNT_TYPE = 3000;
                                break;
                            case 3000:
                                businessprojectsplitModel.REVENUEDAILY_AMOUNT = (decimal?)(-shopexpenseModel.SHOPEXPENSE_AMOUNT);
                                businessprojectsplitModel.ACCOUNT_TYPE = 4000;
                                break;
                            case 4000:
                                businessprojectsplitModel.REVENUEDAILY_AMOUNT = (decimal?)(-shopexpenseModel.SHOPEXPENSE_AMOUNT);
                                businessprojectsplitModel.ACCOUNT_TYPE = 5000;
                                break;
                            case 5000:
                                businessprojectsplitModel.REVENUEDAILY_AMOUNT = (decimal?)(-shopexpenseModel.SHOPEXPENSE_AMOUNT);
                                businessprojectsplitModel.ACCOUNT_TYPE = 2000;
                                break;
                            case 9000:
                                businessprojectsplitModel.ACCOUNT_TYPE = shopexpenseModel.SHOPEXPENSE_TYPE;
                                break;
                            default:
                                // Other types below 9000, and 9999, keep their own type with the
                                // amount negated. All remaining types become 9000 without a daily
                                // amount.
                                if (shopexpenseModel.SHOPEXPENSE_TYPE < 9000 || shopexpenseModel.SHOPEXPENSE_TYPE == 9999)
                                {
                                    businessprojectsplitModel.REVENUEDAILY_AMOUNT = (decimal?)(-shopexpenseModel.SHOPEXPENSE_AMOUNT);
                                    businessprojectsplitModel.ACCOUNT_TYPE = shopexpenseModel.SHOPEXPENSE_TYPE;
                                }
                                else
                                {
                                    businessprojectsplitModel.ACCOUNT_TYPE = 9000;
                                }
                                break;
                        }
                        // The split model is saved inside the same transaction as the expense row.
                        BUSINESSPROJECTSPLITHelper.SynchroBUSINESSPROJECTSPLIT(transaction, businessprojectsplitModel);
                    }
                }
            }

            #endregion

            // Reaching this point means the expense row was written.
            return IsSuccess;
        }

        /// <summary>
        /// 删除门店费用
        /// </summary>
        /// <param name="transaction">事务</param>
        /// <param name="SHOPEXPENSEId">门店费用表Id</param>
        /// <param name="StaffId">操作人Id</param>
        /// <param name="StaffName">操作人姓名</param>
        /// <returns>bool</returns>
        public static bool DeleteSHOPEXPENSE(Transaction transaction, int? SHOPEXPENSEId, int? StaffId, string StaffName)
        {
            bool flag = false;
            // A null ID does nothing and returns false.
            if (SHOPEXPENSEId != null)
            {
                string strSql;
                // Split rows are deactivated first, so the lookup for an active split row no
                // longer finds them.
                strSql = "UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET BUSINESSPROJECTSPLIT_STATE = 0 WHERE SHOPEXPENSE_ID = " + SHOPEXPENSEId;
                HIGHWAYPROINST common_BusinessprojectsplitPlatformdashboard = new HIGHWAYPROINST(transaction);
                common_BusinessprojectsplitPlatformdashboard.ExecuteNonQuery(strSql);

                HIGHWAYPROINST common_ShopexpenseHigh = new HIGHWAYPROINST(transaction);
                // The current row is copied to history before the void update changes its state
                // and description.
                common_ShopexpenseHigh.ExecuteNonQuery("INSERT INTO HIGHWAY_HISTORY.T_SHOPEXPENSE SELECT * FROM HIGHWAY_STORAGE.T_SHOPEXPENSE WHERE SHOPEXPENSE_ID = " + SHOPEXPENSEId);

                // The note records the staff name, the staff ID and the current local time. It is
                // appended to the description.
                string time = StaffName + "[" + StaffId + "]于" + DateTime.Now + "作废门店费用";
                // CHR(10) separates the note from an existing description, and a null description
                // becomes just the note. Quotes in the name and note are doubled for the SQL
                // literals.
                strSql =string.Format("UPDATE HIGHWAY_STORAGE.T_SHOPEXPENSE \r\n                    SET SHOPEXPENSE_STATE = 0,STAFF_ID = {0},STAFF_NAME = '{1}',OPERATE_DATE = SYSDATE,\r\n                        SHOPEXPENSE_DESC = CASE WHEN SHOPEXPENSE_DESC IS NOT NULL THEN SHOPEXPENSE_DESC || CHR(10) END || '{2}' \r\n                    WHERE SHOPEXPENSE_ID = {3}", CommonHelper.GetNumberIntoOra(StaffId), (StaffName ?? string.Empty).Replace("'", "''"), time.Replace("'", "''"), SHOPEXPENSEId);
                int num = new HIGHWAYPROINST(transaction).ExecuteNonQuery(strSql);
                // Returns true only if the expense row was updated. The split deactivation and
                // history copy have already run either way.
                if (num > 0)
                {
                    flag = true;
                }
            }
            return flag;
        }

        #endregion
    }
}

/*
 * Reads remote audit task summaries and per-detail check results from database views, and creates
 * new audit task records for selected shops. Each query method appends " AND ..." fragments to a
 * "1 = 1" base clause, runs the SQL through a SERVERPART instance bound to the caller's
 * transaction, and maps the DataTable rows into model lists. Comma-separated ID inputs first pass
 * through ToSafeIdList, which keeps only numeric entries for the IN lists. The detail query
 * rewrites each row's description into readable text through shop lookups. IssueAuditTasks inserts
 * tasks and their details, commits the caller's transaction, then sends one download command per
 * task.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
// 通用业务辅助方法 审计任务核查相关方法类

namespace AlsaRen.Common.GeneralMethod
{
    public partial class AuditHelper
    {
        /// <summary>
        /// 获取核查任务总计
        /// </summary>
        /// <param name="serverpartIds"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="SearchKeyName">搜索字段</param>
        /// <param name="SearchKeyValue">搜索值</param>
        public static List<RemoteAuditModel> GetAuditTasksReport(Transaction transaction, string ServerpartIds, string startDate, string endDate, string SearchKeyName = "", string SearchKeyValue = "")
        {
            string where = string.Empty;

            // The view's SERVERPART_ID holds a comma-separated list, so both sides are wrapped in
            // commas to match whole IDs. For "12,5", the pattern '%,5,%' matches ",12,5," but
            // '%,1,%' does not.
            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                where += " AND EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_SERVERPART B WHERE ',' || A.SERVERPART_ID || ',' LIKE '%,' || B.SERVERPART_ID || ',%' AND B.SERVERPART_ID IN (" + ToSafeIdList(ServerpartIds) + ")) ";
            }

            // Dates are expected as YYYY-MM-DD text, and any single quote is doubled before the
            // value is placed in the literal.
            if (!string.IsNullOrWhiteSpace(startDate))
            {
                where += " AND AUDITTASKS_STARTDATE >= TO_DATE('" + startDate.Trim().Replace("'", "''") + "','YYYY-MM-DD')";
            }

            // Comparing with "less than endDate + 1 day" includes tasks at any time of day on
            // endDate itself.
            if (!string.IsNullOrWhiteSpace(endDate))
            {
                where += " AND AUDITTASKS_STARTDATE < TO_DATE('" + endDate.Trim().Replace("'", "''") + "','YYYY-MM-DD') + 1";
            }

            string str = @"
						SELECT
							A.BUSINESSTYPE_COUNT,A.AUDITTASKS_ID,A.SERVERPART_ID,
							A.AUDITTASKS_STARTDATE,A.STAFF_ID,A.STAFF_NAME,A.AUDITTASKS_DESC,
							A.STRATTIME,A.OPERATE_DATE 
						FROM 
							HIGHWAY_SELLDATA.V_AUDITTASKSDETILS A
						WHERE 
							1 = 1 " + where;

            DataTable table = new SERVERPART(transaction).ExecuteDataTable(str);

            // The keyword search runs in memory after the query. Each comma-separated column name
            // becomes a LIKE term, and the terms are joined with OR. For example,
            // "STAFF_NAME,AUDITTASKS_DESC" with value "ab" gives "STAFF_NAME like '%ab%' or
            // AUDITTASKS_DESC like '%ab%'".
            if (!string.IsNullOrWhiteSpace(SearchKeyName) && !string.IsNullOrWhiteSpace(SearchKeyValue))
            {
                string strKey = "";
                foreach (var name in SearchKeyName.Split(','))
                {
                    strKey += (strKey == "" ? "" : " or ") + name + " like '%" + SearchKeyValue.Replace("'", "''") + "%'";
                }
                if (strKey != "")
                {
                    // ToTable copies only the rows that pass the RowFilter, so the mapping loop
                    // below sees only the matching rows.
                    table.DefaultView.RowFilter = strKey;
                    table = table.DefaultView.ToTable();
                }
            }

            List<RemoteAuditModel> list = new List<RemoteAuditModel>();
            foreach (DataRow row in table.Rows)
            {
                RemoteAuditModel RemoteAuditList = new RemoteAuditModel
                {
                    BusinessTypeCount = row.Field<decimal?>("BUSINESSTYPE_COUNT"),
                    AuditTasksStartDate = row.Field<DateTime?>("AUDITTASKS_STARTDATE"),
                    StratTime = row.Field<decimal?>("STRATTIME"),
                    StaffName = row.Field<string>("STAFF_NAME"),
                    OperateDate = row.Field<DateTime?>("OPERATE_DATE"),
                    AuditTasksDesc = row.Field<string>("AUDITTASKS_DESC"),
                    AuditTasksId = row.Field<string>("AUDITTASKS_ID")
                };
                list.Add(RemoteAuditList);
            }
            // The newest start date comes first, and rows with a null start date sort last because
            // the default comparer treats null as smallest.
            return list.OrderByDescending(s => s.AuditTasksStartDate).ToList();
        }

        /// <summary>
        /// 获取核查任务明细
        /// </summary>
        /// <param name="AuditTasksIds"></param>
        /// <param name="ServerpartIds"></param>
        /// <param name="SortStr"></param>
        public static List<RemoteAuditDetailModel> GetAuditTasksDetailList(Transaction transaction, string AuditTasksIds, string ServerpartIds, string SortStr)
        {
            string where = string.Empty;

            // Both ID filters are combined with AND. If no entry in an ID list is numeric, the
            // clause becomes "IN (NULL)" and matches no rows.
            if (!string.IsNullOrWhiteSpace(AuditTasksIds))
            {
                where += " AND AUDITTASKS_ID IN (" + ToSafeIdList(AuditTasksIds) + ")";
            }

            if (!string.IsNullOrWhiteSpace(ServerpartIds))
            {
                where += " AND SERVERPART_ID IN (" + ToSafeIdList(ServerpartIds) + ")";
            }

            string str = @"
				SELECT
					A.STRATTIME,A.CHECK_ENDDATE,A.SERVERPART_ID,A.AUDITTASKSDETILS_ID,
					A.CASH,A.DIFFERENT_PRICE,A.ERRORRATE,A.AUDITTASKS_STARTDATE,
					A.SERVERPARTCODE,A.SHOPCODE,A.MACHINECODE,
                    A.SERVERPART_NAME,A.SHOPNAME,A.AUDITTASKS_DESC 
				FROM 
					HIGHWAY_SELLDATA.V_AUDITTASKSCHECKLIST A
				WHERE 
					1 = 1" + where;

            DataTable table = new SERVERPART(transaction).ExecuteDataTable(str);
            List<RemoteAuditDetailModel> list = new List<RemoteAuditDetailModel>();

            // An empty result skips all lookups and returns an empty list.
            if (table.Rows.Count > 0)
            {
                if (string.IsNullOrWhiteSpace(SortStr))
                {
                    // SortStr uses DataView.Sort syntax. The default sort puts the highest error
                    // rate first, then the latest check end and the largest price difference, then
                    // ascending codes.
                    SortStr = "ERRORRATE desc,CHECK_ENDDATE desc,DIFFERENT_PRICE desc,SERVERPARTCODE,SHOPCODE";
                }

                table.DefaultView.Sort = SortStr;
                table = table.DefaultView.ToTable();

                // A non-null description holds entries of the form "shopId:status" separated by
                // '|', and each entry must contain ':'. The status becomes text as follows: 1
                // means fetched and pending, 2 means executed, and a negative n means cancelled
                // |n| times. Any other status leaves only the shop name. For example, "7:-2"
                // becomes the shop's name followed by "取消2次任务".
                foreach (DataRow row in table.Select("AUDITTASKS_DESC is not null"))
                {
                    string str2 = "";

                    string[] itemSplit = row["AUDITTASKS_DESC"].ToString().Split('|');
                    foreach (string strItem in itemSplit)
                    {
                        decimal auditTasksDesc2 = TypeParseExtenions.TryParseToDecimal(strItem.Split(':')[1]);
                        SERVERPARTSHOP pARTSHOP = new SERVERPARTSHOP(transaction)
                        {
                            SERVERPARTSHOP_ID_Encrypt = strItem.Split(':')[0].ToEncrypt()
                        };
        
                        // If a shop cannot be found, its entry is dropped, so the rebuilt
                        // description can end up as an empty string.
                        if (pARTSHOP.Select())
                        {
                            str2 = str2 + ((str2 == "") ? "" : "，") + pARTSHOP.SHOPNAME + ((auditTasksDesc2 == 1) ? "已获取任务待执行" : ((auditTasksDesc2 == 2) ? "已执行任务" : ((auditTasksDesc2 < 0) ? ("取消" + (auditTasksDesc2 * -1) + "次任务") : "")));
                        }
                    }
                    // The rewritten value is non-null even when empty, so these rows are left out
                    // of the error-log pass below, which selects only null descriptions.
                    row["AUDITTASKS_DESC"] = str2;
                }

                // Detail IDs of rows with no description are collected, without duplicates, to
                // find matching error-log entries by SOCKETMSGGUID.
                List<string> socketMsgGuids = table.Select("AUDITTASKS_DESC is null").AsEnumerable().Select(o => o.Field<decimal?>("AUDITTASKSDETILS_ID").ToString()).Distinct().ToList();
                // Only log rows with the fixed table name, type and content pattern are fetched.
                // LOG_CONTENT is comma-separated, and its fourth field is read below as the cancel
                // count.
                str = "SELECT * FROM HIGHWAY_STORAGE.T_ERRORLOG WHERE TABLE_NAME = '3106' AND ERRORLOG_TYPE = 0 AND LOG_CONTENT LIKE '%,%,1000,%' AND " + HZQR.Common.Common.Common.GetInString("SOCKETMSGGUID", socketMsgGuids);

                DataTable table2 = new ABNORMALITY(transaction).ExecuteDataTable(str);
                foreach (DataRow row3 in table.Select("AUDITTASKS_DESC is null"))
                {
                    string str3 = "";
                    List<string> list2 = new List<string>();
                    // Matching logs are ordered by service area, shop and machine code, newest
                    // first within each group.
                    foreach (DataRow row4 in table2.Select("SOCKETMSGGUID = '" + row3["AUDITTASKSDETILS_ID"] + "'", "SERVERPARTCODE,SHOPCODE,MACHINECODE,OPERATE_DATE desc"))
                    {
                        // The key of service area code plus shop code keeps only the first
                        // (newest) log per shop. For two logs of one shop with counts 3 (newest)
                        // and 1, only "取消3次任务" appears.
                        if (!list2.Contains(row4["SERVERPARTCODE"].ToString() + row4["SHOPCODE"]))
                        {
                            SERVERPARTSHOP pARTSHOP2 = new SERVERPARTSHOP(transaction);
                            pARTSHOP2.AddSearchParameter("SERVERPART_CODE", row4["SERVERPARTCODE"]);
                            pARTSHOP2.AddSearchParameter("SHOPCODE", row4["SHOPCODE"]);
                            if (pARTSHOP2.Search())
                            {
                                str3 = str3 + ((str3 == "") ? "" : "，") + pARTSHOP2.SHOPNAME + "取消" + row4["LOG_CONTENT"].ToString().Split(',')[3] + "次任务";
                            }
                            // The key is recorded even when the shop lookup fails, so older logs
                            // for that shop are still skipped.
                            list2.Add(row4["SERVERPARTCODE"].ToString() + row4["SHOPCODE"]);
                        }
                    }
                    // A row with no matching log gets an empty string rather than null.
                    row3["AUDITTASKS_DESC"] = str3;
                }


                // Every row, whichever way its description was built, is mapped in the sorted
                // table order.
                foreach (DataRow rowd in table.Rows)
                {
                    RemoteAuditDetailModel RemoteAuditItem = new RemoteAuditDetailModel
                    {
                        StratTime = rowd.Field<decimal?>("STRATTIME"),
                        Cash = rowd.Field<decimal?>("CASH"),
                        CheckEndDate = rowd.Field<DateTime?>("CHECK_ENDDATE"),
                        DifferentPrice = rowd.Field<decimal?>("DIFFERENT_PRICE"),
                        ErrorRate = rowd.Field<decimal?>("ERRORRATE"),
                        AuditTasksStartDate = rowd.Field<DateTime?>("AUDITTASKS_STARTDATE"),
                        ServerpartName = rowd.Field<string>("SERVERPART_NAME"),
                        ShopName = rowd.Field<string>("SHOPNAME"),
                        AuditTasksDesc = rowd.Field<string>("AUDITTASKS_DESC")
                    };
                    list.Add(RemoteAuditItem);
                }
            }
            // OrderByDescending is stable, so rows with equal error rates keep the DataView order.
            // This final sort makes ErrorRate the primary key even when a custom SortStr was
            // given.
            return list.OrderByDescending(s => s.ErrorRate).ToList();
        }

        /// <summary>
        /// 下发审计任务
        /// </summary>
        /// <param name="issueAuditTasksModel"></param>
        public static void IssueAuditTasks(Transaction transaction, IssueAuditTasksModel issueAuditTasksModel)
        {
            SERVERPART SERVERPART = new SERVERPART(transaction);
            // A blank shop ID list throws before anything is inserted. A list with no numeric IDs
            // matches no shops, so nothing is inserted, but the transaction is still committed.
            if (string.IsNullOrWhiteSpace(issueAuditTasksModel.SERVERPARTSHOP_IDS))
            {
                throw new Exception("入参异常");
            }

            // GROUP BY merges shops that share trade, short name and service area. Three such
            // shops in one service area therefore produce a single AUDITTASKS row.
            string SqlStr = @"SELECT 
                                    SHOPTRADE,SHOPSHORTNAME,SERVERPART_ID,
                                    SERVERPART_NAME,SERVERPART_CODE
                                FROM 
                                    HIGHWAY_STORAGE.T_SERVERPARTSHOP
                                WHERE 
                                    SERVERPARTSHOP_ID IN (" + ToSafeIdList(issueAuditTasksModel.SERVERPARTSHOP_IDS) + @")
                                GROUP BY
                                    SHOPTRADE,SHOPSHORTNAME,SERVERPART_ID,
                                    SERVERPART_NAME,SERVERPART_CODE
                                    ";
            
            DataTable dt = SERVERPART.ExecuteDataTable(SqlStr);

            // The inserted tasks are kept so the detail loop can read each AUDITTASKS_ID and the
            // notification loop can read each task's codes.
            List<AUDITTASKS> auditTasksAll = new List<AUDITTASKS>();

            foreach (DataRow dr in dt.Rows)
            {
                AUDITTASKS AUDITTASKS = new AUDITTASKS(transaction)
                {
                    STAFF_ID = issueAuditTasksModel.STAFF_ID,
                    STAFF_NAME = issueAuditTasksModel.STAFF_NAME,
                    AUDITTASKS_DESC = issueAuditTasksModel.AUDITTASKS_DESC,
                    AUDITTASKS_STARTDATE = issueAuditTasksModel.AUDITTASKS_STARTDATE,
                    BUSINESSTYPE = dr.Field<string>("SHOPTRADE"),
                    BUSINESSTYPE_NAME = dr.Field<string>("SHOPSHORTNAME"),
                    // 添加服务厅信息
                    SERVERPART_ID = (int?)dr.Field<decimal>("SERVERPART_ID"),
                    SERVERPARTCODE = dr.Field<string>("SERVERPART_CODE"),
                    SERVERPART_NAME = dr.Field<string>("SERVERPART_NAME"),
                    OPERATE_DATE = DateTime.Now,
                    AUDITTASKS_ISVALID = 1
                };
                AUDITTASKS.Insert();
                auditTasksAll.Add(AUDITTASKS);
            }

            // STRATTIMES is comma-separated, and each value adds one detail row per task: 2 tasks
            // with times "8,12,16" give 6 detail rows. A blank STRATTIMES inserts tasks without
            // details.
            bool isStratTimes = !string.IsNullOrWhiteSpace(issueAuditTasksModel.STRATTIMES);
            foreach (var item in auditTasksAll)
            {
                if (isStratTimes)
                {
                    foreach (var strtime in issueAuditTasksModel.STRATTIMES.Split(","))
                    {
                        AUDITTASKSDETILS AUDITTASKSDETILS = new AUDITTASKSDETILS(transaction)
                        {
                            AUDITTASKS_ID = item.AUDITTASKS_ID,
                            STAFF_ID = item.STAFF_ID,
                            STAFF_NAME = item.STAFF_NAME,
                            OPERATE_DATE = DateTime.Now,
                            STRATTIME = strtime.TryParseToInt(),
                            ISVALID = 1
                        };
                        AUDITTASKSDETILS.Insert();
                    }
                }
            }
            // The commit comes before notification, so commands go out only after the inserts are
            // persisted. The same transaction object is still passed to the shop-code lookup
            // afterwards.
            transaction.Commit();

            // 推送下载指令
            foreach (var item in auditTasksAll)
            {
                // The target code comes from the task's service area code and business type, and
                // each command names the T6202 download table with the task's operate time.
                string BusinessStaffCode = SERVERPARTSHOP.GetSPShopCodeSBySPCode(transaction, item.SERVERPARTCODE, item.BUSINESSTYPE.TryParseToString());
                int downloadTable = WebSocketEnum.DownloadTable.T6202.ToInt32();
                CommonHelper.PostCommandToSocketService(BusinessStaffCode, downloadTable.ToString(), item.OPERATE_DATE.ToString());
            }
        }

        /// <summary>
        /// 过滤ID列表，仅保留数字
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        private static string ToSafeIdList(string ids)
        {
            // Entries are trimmed and kept only if decimal.TryParse accepts them, so " 12, ab,3 "
            // becomes "12,3".
            string result = string.Join(",", ids.Split(',').Select(id => id.Trim()).Where(id => decimal.TryParse(id, out decimal value)));
            // An empty result is replaced with NULL so that "IN (NULL)" stays valid SQL while
            // matching nothing.
            return result == "" ? "NULL" : result;
        }
    }
}

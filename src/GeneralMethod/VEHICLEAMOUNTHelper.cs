/*
 * Reads, saves, soft-deletes and reports on rows of PLATFORM_DASHBOARD.T_VEHICLEAMOUNT. Each row
 * is a monthly vehicle count and revenue figure for a serverpart, optionally split by province and
 * vehicle type. The list query builds a SQL WHERE from the search model and loads the rows, then
 * filters, sorts and pages them in memory before mapping each one to a model through
 * BindDataRowToModel, which the detail lookup also uses. Saving either updates the row with the
 * given id or takes a new id from a sequence and inserts. GetRevenueEstimateList joins the
 * serverpart list with the vehicle rows into a region, serverpart, province and vehicle tree with
 * summed revenue and differences.
 */
using AlsaRen.Common.GeneralMethod;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.PlatForm.Dashboard.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Every member is static and no fields are shared. Database work goes through a
    /// CATERINGGROSSMARGIN built on the caller's transaction, so calls see each other's uncommitted
    /// changes within that transaction.
    /// </summary>
    public class VEHICLEAMOUNTHelper
    {
        /// <summary>
        /// @description 获取人车规模List
        /// @param   transaction  事务对象
        /// @param   searchModel  检索条件
        /// @return  人车规模集合
        /// @date    2023/07/19
        /// </summary> 
        public static List<VEHICLEAMOUNTModel> GetVEHICLEAMOUNTList(Transaction transaction,
                                                                      SearchModel<VEHICLEAMOUNTModel> searchModel)
        {
            // Delegates to the paged overload and drops the total count. Paging still applies, so
            // the PageSize and PageIndex of the search model decide how many rows come back.
            int TotalCount = 0;
            return GetVEHICLEAMOUNTList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// @description 分页获取人车规模List
        /// @param   transaction  事务对象
        /// @param   TotalCount  总记录数
        /// @param   searchModel  检索条件
        /// @return  人车规模集合
        /// @date    2023/07/19
        /// </summary> 
        public static List<VEHICLEAMOUNTModel> GetVEHICLEAMOUNTList(Transaction transaction, ref int TotalCount,
                                                                     SearchModel<VEHICLEAMOUNTModel> searchModel)
        {
            List<VEHICLEAMOUNTModel> VEHICLEAMOUNTList = new List<VEHICLEAMOUNTModel>();
            // strWhere stays empty when there is no search parameter, which gives a plain SELECT
            // of every row. keyWord collects the in-memory filter built further down.
            string strWhere = "", keyWord = "";
            if (searchModel.SearchParameter != null)
            {
                //生成通用条件Model的WhereSQL（检索通用项除了STATISTICS_MONTH，其它条件字段都不能为日期）
                //STATISTICS_MONTH_Start 统计月份_开始
                //STATISTICS_MONTH_End   统计月份_结束
                //SERVERPART_IDS 网点Id列表
                //SERVERPART_REGIONS 网点区域列表
                //VEHICLE_TYPES 车辆类型列表
                //PROVINCE_NAMES 省份名称列表
                string[] exceptParaWhereSQL = new string[6] { "STATISTICS_MONTH_Start", "STATISTICS_MONTH_End",
                    "SERVERPART_IDS","SERVERPART_REGIONS","VEHICLE_TYPES","PROVINCE_NAMES" };
                // The generic builder gets the six range and list names as exceptions, and each is
                // turned into its own clause below. Their names differ from the columns they
                // filter, such as STATISTICS_MONTH_Start for STATISTICS_MONTH or SERVERPART_IDS
                // for SERVERPART_ID.
                strWhere = OperationDataHelper<VEHICLEAMOUNTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", exceptParaWhereSQL);
                // The builder returns a bare condition, so the keyword is added here. Every later
                // clause checks strWhere to choose between WHERE and AND, so the order of the
                // clauses does not matter.
                if (strWhere != "")
                {
                    strWhere = " WHERE " + strWhere;
                }

                if (searchModel.SearchParameter.STATISTICS_MONTH_Start.TryParseToString() != "")
                {
                    // DateTime.Parse turns the start value into yyyyMM, a six-digit year-month
                    // number that is compared numerically against STATISTICS_MONTH. Text that
                    // DateTime.Parse cannot read throws FormatException.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH >= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_Start).ToString("yyyyMM");
                }

                if (searchModel.SearchParameter.STATISTICS_MONTH_End.TryParseToString() != "")
                {
                    // Works like the start bound, but uses <= so the end month itself is included.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "STATISTICS_MONTH <= " + DateTime.Parse(searchModel.SearchParameter.STATISTICS_MONTH_End).ToString("yyyyMM");
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Every character other than a digit or comma is removed, so an input of '12,
                    // 34x' becomes IN (12,34).
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + Regex.Replace(searchModel.SearchParameter.SERVERPART_IDS, "[^0-9,]", "") + ")";
                }

                if (searchModel.SearchParameter.SERVERPART_REGIONS.TryParseToString() != "")
                {
                    // Single quotes are doubled before each comma becomes quote-comma-quote, so
                    // 'East,West' becomes IN ('East','West') and a quote inside a name stays
                    // within its literal. Spaces after commas are kept as part of the value.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "SERVERPART_REGION IN ('" + searchModel.SearchParameter.SERVERPART_REGIONS.Replace("'", "''").Replace(",", "','") + "')";
                }

                if (searchModel.SearchParameter.VEHICLE_TYPES.TryParseToString() != "")
                {
                    // Same list handling as the regions, applied to VEHICLE_TYPE.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "VEHICLE_TYPE IN ('" + searchModel.SearchParameter.VEHICLE_TYPES.Replace("'", "''").Replace(",", "','") + "')";
                }

                if (searchModel.SearchParameter.PROVINCE_NAMES.TryParseToString() != "")
                {
                    // Same list handling again, for PROVINCE_NAME. GetRevenueEstimateList relies
                    // on this when a province is given.
                    strWhere += (strWhere == "" ? " WHERE " : " AND ") + "PROVINCE_NAME IN ('" + searchModel.SearchParameter.PROVINCE_NAMES.Replace("'", "''").Replace(",", "','") + "')";
                }
            }

            // Every row matching the WHERE is loaded at once. Keyword filtering, sorting and
            // paging below all happen in memory on this table.
            DataTable dtVEHICLEAMOUNT = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_VEHICLEAMOUNT" + strWhere, null);

            #region 关键字检索处理
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    // Key is a comma-separated list of column names and Value is the text to find.
                    // With Key 'SERVERPART_NAME,PROVINCE_NAME' and Value 'ab', the filter becomes
                    // SERVERPART_NAME like '%ab%' or PROVINCE_NAME like '%ab%'. A null Value gives
                    // '%%'.
                    keyWord += (keyWord == "" ? "" : " or ") + item + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }

            if (keyWord != "")
            {
                // RowFilter uses DataColumn expression syntax, so each key must be a column of the
                // loaded table or setting the filter throws.
                dtVEHICLEAMOUNT.DefaultView.RowFilter = keyWord;
            }
            #endregion

            // Sorting uses the same view as the filter. ToTable then copies only the filtered,
            // sorted rows into a new table, so the count and the paging both work on that result.
            dtVEHICLEAMOUNT.DefaultView.Sort = searchModel.SortStr;
            dtVEHICLEAMOUNT = dtVEHICLEAMOUNT.DefaultView.ToTable();
            // TotalCount is taken after filtering but before GetDataTableWithPageSize cuts out the
            // page, so it reports every match rather than the rows on this page.
            TotalCount = dtVEHICLEAMOUNT.Rows.Count;
            dtVEHICLEAMOUNT = CommonHelper.GetDataTableWithPageSize(dtVEHICLEAMOUNT, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtVEHICLEAMOUNT.Rows)
            {
                VEHICLEAMOUNTModel VEHICLEAMOUNTModel = new VEHICLEAMOUNTModel();
                // Each row gets its own fresh model, so any column skipped during binding leaves
                // that property at the model's default.
                BindDataRowToModel(dr, VEHICLEAMOUNTModel);
                VEHICLEAMOUNTList.Add(VEHICLEAMOUNTModel);
            }
            return VEHICLEAMOUNTList;
        }

        /// <summary>
        /// @description 绑定DataRow数据到Model
        /// @param   drVEHICLEAMOUNT  人车规模 DataRow
        /// @param   vehicleamountModel  人车规模 Model
        /// @return  无
        /// @date    2023/07/19
        /// </summary>  
        public static void BindDataRowToModel(DataRow drVEHICLEAMOUNT, VEHICLEAMOUNTModel vehicleamountModel)
        {
            // A numeric column is only assigned when its text is non-empty; a DBNull value gives
            // an empty string, so the property keeps its default instead of being parsed. Every
            // column read here must exist in the row, or the DataRow indexer throws.
            if (drVEHICLEAMOUNT["VEHICLEAMOUNT_ID"].ToString() != "")
            {
                vehicleamountModel.VEHICLEAMOUNT_ID = drVEHICLEAMOUNT["VEHICLEAMOUNT_ID"].TryParseToInt();
            }
            if (!String.IsNullOrWhiteSpace(drVEHICLEAMOUNT["STATISTICS_MONTH"].ToString()))
            {
                // STATISTICS_MONTH is written as yyyyMM by the save method and passed through
                // TranslateDateTime here. This field uses a whitespace check, while the other
                // columns use an empty-string check.
                vehicleamountModel.STATISTICS_MONTH = HZQR.Common.Common.Common.TranslateDateTime(drVEHICLEAMOUNT["STATISTICS_MONTH"].ToString());
            }
            if (drVEHICLEAMOUNT["SERVERPART_ID"].ToString() != "")
            {
                vehicleamountModel.SERVERPART_ID = drVEHICLEAMOUNT["SERVERPART_ID"].TryParseToInt();
            }
            // Text columns are copied as they are, so a DBNull becomes an empty string rather than
            // null.
            vehicleamountModel.SERVERPART_NAME = drVEHICLEAMOUNT["SERVERPART_NAME"].ToString();
            vehicleamountModel.SERVERPART_REGION = drVEHICLEAMOUNT["SERVERPART_REGION"].ToString();
            vehicleamountModel.VEHICLE_TYPE = drVEHICLEAMOUNT["VEHICLE_TYPE"].ToString();
            if (drVEHICLEAMOUNT["VEHICLE_COUNT"].ToString() != "")
            {
                vehicleamountModel.VEHICLE_COUNT = drVEHICLEAMOUNT["VEHICLE_COUNT"].TryParseToInt();
            }
            vehicleamountModel.PROVINCE_NAME = drVEHICLEAMOUNT["PROVINCE_NAME"].ToString();
            if (drVEHICLEAMOUNT["PERCAPITA_INCOME"].ToString() != "")
            {
                vehicleamountModel.PERCAPITA_INCOME = drVEHICLEAMOUNT["PERCAPITA_INCOME"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["CONSUMPTION_COEFFICIENT"].ToString() != "")
            {
                vehicleamountModel.CONSUMPTION_COEFFICIENT = drVEHICLEAMOUNT["CONSUMPTION_COEFFICIENT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["VEHICLE_AMOUNT"].ToString() != "")
            {
                vehicleamountModel.VEHICLE_AMOUNT = drVEHICLEAMOUNT["VEHICLE_AMOUNT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["ADJUST_COUNT"].ToString() != "")
            {
                vehicleamountModel.ADJUST_COUNT = drVEHICLEAMOUNT["ADJUST_COUNT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["VEHICLE_ADJAMOUNT"].ToString() != "")
            {
                vehicleamountModel.VEHICLE_ADJAMOUNT = drVEHICLEAMOUNT["VEHICLE_ADJAMOUNT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["REVENUE_ADJAMOUNT"].ToString() != "")
            {
                vehicleamountModel.REVENUE_ADJAMOUNT = drVEHICLEAMOUNT["REVENUE_ADJAMOUNT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["REVENUE_ACTAMOUNT"].ToString() != "")
            {
                vehicleamountModel.REVENUE_ACTAMOUNT = drVEHICLEAMOUNT["REVENUE_ACTAMOUNT"].TryParseToDouble();
            }
            if (drVEHICLEAMOUNT["VEHICLE_TOTALCOUNT"].ToString() != "")
            {
                vehicleamountModel.VEHICLE_TOTALCOUNT = drVEHICLEAMOUNT["VEHICLE_TOTALCOUNT"].TryParseToInt();
            }
            if (drVEHICLEAMOUNT["VEHICLEAMOUNT_STATE"].ToString() != "")
            {
                // Parsed as a short. DeleteVEHICLEAMOUNT sets this state to 0, and the revenue
                // report asks only for rows with state 1.
                vehicleamountModel.VEHICLEAMOUNT_STATE = drVEHICLEAMOUNT["VEHICLEAMOUNT_STATE"].TryParseToShort();
            }
            if (drVEHICLEAMOUNT["RECORD_DATE"].ToString() != "")
            {
                vehicleamountModel.RECORD_DATE = drVEHICLEAMOUNT["RECORD_DATE"].TryParseToDateTime();
            }
        }

        /// <summary>
        /// @description 获取人车规模Model
        /// @param   transaction  事务对象
        /// @param   VEHICLEAMOUNTId  人车规模ID
        /// @return  人车规模Model对象
        /// @date    2023/07/19
        /// </summary> 
        public static VEHICLEAMOUNTModel GetVEHICLEAMOUNTDetail(Transaction transaction, int VEHICLEAMOUNTId)
        {
            VEHICLEAMOUNTModel vehicleamountModel = new VEHICLEAMOUNTModel();
            // The id is an int, so the text placed into the SQL can only hold digits and a sign.
            string strWhere = "WHERE VEHICLEAMOUNT_ID = " + VEHICLEAMOUNTId;

            DataTable dtVEHICLEAMOUNT = new CATERINGGROSSMARGIN(transaction).ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_VEHICLEAMOUNT " + strWhere, null);
            // With no row, a new empty model is returned rather than null, so callers must check
            // its id. With several rows, only the first is bound.
            if (dtVEHICLEAMOUNT.Rows.Count > 0)
            {
                BindDataRowToModel(dtVEHICLEAMOUNT.Rows[0], vehicleamountModel);
            }
            return vehicleamountModel;
        }

        /// <summary>
        /// @description 人车规模同步（不存在时新增，存在时更新）
        /// @param   transaction  事务对象
        /// @param   vehicleamountModel  人车规模Model
        /// @return  执行结果
        /// @date    2023/07/19
        /// </summary> 
        public static bool SynchroVEHICLEAMOUNT(Transaction transaction, VEHICLEAMOUNTModel vehicleamountModel)
        {
            // Stays true. The method returns false only through the early exit when an id is given
            // that no row has.
            bool execResult = true;
            string sqlText;
            List<string> queryPara = new List<string>();
            Dictionary<string, string> dicData = new Dictionary<string, string>();
            string tableName = "PLATFORM_DASHBOARD.T_VEHICLEAMOUNT", primaryKey = "VEHICLEAMOUNT_ID", seqName = "SEQ_VEHICLEAMOUNT";
            CATERINGGROSSMARGIN cateringgrossmargion = new CATERINGGROSSMARGIN(transaction);

            // These are the six search-only property names, the same ones kept out of the generic
            // WHERE in the list query. They are handed to the SQL builder along with the model.
            queryPara.Add("STATISTICS_MONTH_Start");
            queryPara.Add("STATISTICS_MONTH_End");
            queryPara.Add("SERVERPART_IDS");
            queryPara.Add("SERVERPART_REGIONS");
            queryPara.Add("VEHICLE_TYPES");
            queryPara.Add("PROVINCE_NAMES");

            //待新增或编辑的数据库变量列表
            if (!String.IsNullOrWhiteSpace(vehicleamountModel.STATISTICS_MONTH))
            {
                // The month is written as yyyyMM text, the format the list query compares against.
                // An empty month writes the text NULL instead.
                dicData.Add("STATISTICS_MONTH", DateTime.Parse(vehicleamountModel.STATISTICS_MONTH).ToString("yyyyMM"));
            }
            else
            {
                dicData.Add("STATISTICS_MONTH", "NULL");
            }

            // A set id means an update: the row is looked up first, and an id that matches no row
            // is refused rather than inserted.
            if (vehicleamountModel.VEHICLEAMOUNT_ID != null)
            {
                //检查是否已经存在相同的记录，存在就更新，否则就创建新的
                string strWhere = " WHERE VEHICLEAMOUNT_ID = " + vehicleamountModel.VEHICLEAMOUNT_ID;
                DataTable dtVEHICLEAMOUNT = cateringgrossmargion.ExecuteDataTable("SELECT * FROM PLATFORM_DASHBOARD.T_VEHICLEAMOUNT" + strWhere, null);
                if (dtVEHICLEAMOUNT.Rows.Count > 0)
                {
                    //执行数据表DML（Insert、Update）的SQL脚本
                    sqlText = OperationDataHelper<VEHICLEAMOUNTModel>.GetTableExcuteSQL(vehicleamountModel, 1, tableName, primaryKey, seqName, dicData, queryPara, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //创建人车规模的ID
                DataTable dtPrimaryKey = cateringgrossmargion.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                vehicleamountModel.VEHICLEAMOUNT_ID = dtPrimaryKey.Rows[0][0].TryParseToInt();
                // The insert call passes 0 and no WHERE clause, while the update call above passes
                // 1 with the id condition.
                sqlText = OperationDataHelper<VEHICLEAMOUNTModel>.GetTableExcuteSQL(vehicleamountModel, 0, tableName, primaryKey, seqName, dicData, queryPara);
            }

            // The statement runs in the caller's transaction. No commit or rollback happens here.
            cateringgrossmargion.ExecuteNonQuery(sqlText, null);
            return execResult;
        }

        /// <summary>
        /// @description 删除人车规模Model
        /// @param   transaction  事务对象
        /// @param   VEHICLEAMOUNTId  人车规模ID
        /// @return  删除成功标志
        /// @date    2023/07/19
        /// </summary> 
        public static bool DeleteVEHICLEAMOUNT(Transaction transaction, int? VEHICLEAMOUNTId)
        {
            bool execResult = false;

            if (VEHICLEAMOUNTId != null)
            {
                // Nothing is removed: the row's state is set to 0. The revenue report's state 1
                // filter then leaves the row out.
                string strSQL = @"UPDATE PLATFORM_DASHBOARD.T_VEHICLEAMOUNT SET VEHICLEAMOUNT_STATE = 0 WHERE VEHICLEAMOUNT_ID = " + VEHICLEAMOUNTId;
                // Returns true only when at least one row changed. A null id and an unknown id
                // both give false.
                if (new CATERINGGROSSMARGIN(transaction).ExecuteNonQuery(strSQL, null) > 0)
                {
                    execResult = true;
                }
            }

            return execResult;
        }

        /// <summary>
        /// @description 获取收入测算数目
        /// @param  transaction  事务对象
        /// @param  ServerpartId 网点id
        /// @param  StatisticsMonth 统计月份
        /// @param  ProvinceName 省份名称
        /// @return 收入测算数目
        /// @date    2023/07/19
        /// </summary>
        public static List<NestingModel<RevenueEstimateModel>> GetRevenueEstimateList(Transaction transaction,
                                                                                     string ServerpartId,
                                                                                     string StatisticsMonth,
                                                                                     string ProvinceName) 
        {
            //网点列表
            List<SERVERPARTModel> serverpartList = ServerpartHelper.GetSERVERPARTList(transaction, new SearchModel<SERVERPARTModel>
                                                                                             {
                                                                                                 SearchParameter = new SERVERPARTModel { SERVERPART_IDS = ServerpartId },
                                                                                                 PageIndex = 1,
                                                                                                 PageSize = 9999,
                                                                                                 SortStr = "SPREGIONTYPE_INDEX,SPREGIONTYPE_ID,SERVERPART_INDEX,SERVERPART_CODE"
                                                                                             });
            //人车规模列表
            List<VEHICLEAMOUNTModel> vehicleamountList = GetVEHICLEAMOUNTList(transaction, new SearchModel<VEHICLEAMOUNTModel>
                                                                                            {
                                                                                                SearchParameter = new VEHICLEAMOUNTModel 
                                                                                                { 
                                                                                                    STATISTICS_MONTH = StatisticsMonth, 
                                                                                                    SERVERPART_IDS = ServerpartId ,
                                                                                                    PROVINCE_NAMES = ProvinceName,
                                                                                                    VEHICLEAMOUNT_STATE = 1
                                                                                                },
                                                                                                PageIndex = 1,
                                                                                                PageSize = 999999
                                                                                            });

            // Both lists are loaded once, each as a single large page of 9999 or 999999 rows, and
            // all grouping below is done in memory. The vehicle query filters STATISTICS_MONTH and
            // VEHICLE AMOUNT_STATE = 1 through the generic WHERE builder, and serverparts and
            // provinces through the IN clauses.
            List<NestingModel<RevenueEstimateModel>> result = new List<NestingModel<RevenueEstimateModel>>();

            //找出区域Ids
            foreach (int? region in serverpartList.Where(o => o.SPREGIONTYPE_ID != 89).Select(o => o.SPREGIONTYPE_ID).Distinct())
            {
                // Each distinct region type id in the serverpart list, except 89, becomes a top
                // node. Its name comes from the first serverpart in that region, which always
                // exists because the id was taken from that same list.
                NestingModel<RevenueEstimateModel> regionResult = new NestingModel<RevenueEstimateModel>
                { 
                    node = new RevenueEstimateModel
                    {
                        SPREGIONTYPE_ID = region,
                        SPREGIONTYPE_NAME = serverpartList.Find(o => o.SPREGIONTYPE_ID == region).SPREGIONTYPE_NAME
                    }, 
                    children = new List<NestingModel<RevenueEstimateModel>>()
                };

                //找出网点id
                foreach (SERVERPARTModel serverpart in serverpartList.FindAll(o => o.SPREGIONTYPE_ID == region))
                {
                    // The serverpart node takes adjusted revenue, actual revenue and total vehicle
                    // count from the first vehicle row of that serverpart whose PROVINCE_NAME is
                    // blank. When a ProvinceName is passed, the query's PROVINCE_NAME filter
                    // removes those blank rows, so all three start as null.
                    NestingModel<RevenueEstimateModel> serverpartResult = new NestingModel<RevenueEstimateModel> { 
                        node = new RevenueEstimateModel 
                        {
                            SPREGIONTYPE_ID = serverpart.SPREGIONTYPE_ID,
                            SPREGIONTYPE_NAME = serverpart.SPREGIONTYPE_NAME,
                            SERVERPART_ID = serverpart.SERVERPART_ID, 
                            SERVERPART_NAME = serverpart.SERVERPART_NAME,
                            REVENUE_ADJAMOUNT = vehicleamountList.Find(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && string.IsNullOrWhiteSpace(o.PROVINCE_NAME))?.REVENUE_ADJAMOUNT,
                            REVENUE_ACTAMOUNT = vehicleamountList.Find(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && string.IsNullOrWhiteSpace(o.PROVINCE_NAME))?.REVENUE_ACTAMOUNT,
                            VEHICLE_TOTALCOUNT = vehicleamountList.Find(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && string.IsNullOrWhiteSpace(o.PROVINCE_NAME))?.VEHICLE_TOTALCOUNT
                        }, 
                        children = new List<NestingModel<RevenueEstimateModel>>()
                    };

                    // Province rows need a non-blank province and a VEHICLE_COUNT above 0; a null
                    // count fails the comparison and drops the row. Ordering by id decides which
                    // row comes last in each province below.
                    List<VEHICLEAMOUNTModel> provinceVehicleList = vehicleamountList.FindAll(o => o.SERVERPART_ID == serverpart.SERVERPART_ID && !string.IsNullOrWhiteSpace(o.PROVINCE_NAME) && o.VEHICLE_COUNT > 0).OrderBy(o => o.VEHICLEAMOUNT_ID).ToList();

                    //找出省份名称
                    foreach (string provinceObj in provinceVehicleList.Select(o => o.PROVINCE_NAME).Distinct())
                    {
                        // The province node sums VEHICLE_COUNT and REVENUE_ADJAMOUNT over that
                        // province's rows. For example, rows with counts 30 and 20 give 50.
                        NestingModel<RevenueEstimateModel> provinceResult = new NestingModel<RevenueEstimateModel> 
                        {
                            node = new RevenueEstimateModel 
                            {
                                SPREGIONTYPE_ID = serverpart.SPREGIONTYPE_ID,
                                SPREGIONTYPE_NAME = serverpart.SPREGIONTYPE_NAME,
                                SERVERPART_ID = serverpart.SERVERPART_ID,
                                SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                PROVINCE_NAME = provinceObj,
                                VEHICLE_COUNT = provinceVehicleList.Where(o => o.PROVINCE_NAME == provinceObj).Sum(o => o.VEHICLE_COUNT),
                                REVENUE_ADJAMOUNT = provinceVehicleList.Where(o => o.PROVINCE_NAME == provinceObj).Sum(o => o.REVENUE_ADJAMOUNT)
                            },
                            children = new List<NestingModel<RevenueEstimateModel>>()
                        };
                        foreach (VEHICLEAMOUNTModel vehicle in provinceVehicleList.FindAll(o => o.PROVINCE_NAME == provinceObj))
                        {
                            // Each vehicle row becomes a leaf that copies its own figures. Leaves
                            // get no children list, so their children stay unset.
                            NestingModel<RevenueEstimateModel> serverpartRevenueEstimate = new NestingModel<RevenueEstimateModel>
                            {
                                node = new RevenueEstimateModel
                                {
                                    SPREGIONTYPE_ID = serverpart.SPREGIONTYPE_ID,
                                    SPREGIONTYPE_NAME = serverpart.SPREGIONTYPE_NAME,
                                    SERVERPART_ID = serverpart.SERVERPART_ID,
                                    SERVERPART_NAME = serverpart.SERVERPART_NAME,
                                    PROVINCE_NAME = provinceObj,
                                    VEHICLE_TYPE = vehicle.VEHICLE_TYPE,
                                    VEHICLE_COUNT = vehicle.VEHICLE_COUNT,
                                    PERCAPITA_INCOME = vehicle.PERCAPITA_INCOME,
                                    CONSUMPTION_COEFFICIENT = vehicle.CONSUMPTION_COEFFICIENT,
                                    VEHICLE_AMOUNT = vehicle.VEHICLE_AMOUNT,
                                    ADJUST_COUNT = vehicle.ADJUST_COUNT,
                                    VEHICLE_ADJAMOUNT = vehicle.VEHICLE_ADJAMOUNT,
                                    REVENUE_ADJAMOUNT = vehicle.REVENUE_ADJAMOUNT,
                                }
                            };
                            // These five fields are overwritten on every pass, so the province
                            // node ends up with the values of its last row, the one with the
                            // highest VEHICLEAMOUNT_ID.
                            provinceResult.node.PERCAPITA_INCOME = vehicle.PERCAPITA_INCOME;
                            provinceResult.node.CONSUMPTION_COEFFICIENT = vehicle.CONSUMPTION_COEFFICIENT;
                            provinceResult.node.VEHICLE_AMOUNT = vehicle.VEHICLE_AMOUNT;
                            provinceResult.node.ADJUST_COUNT = vehicle.ADJUST_COUNT;
                            provinceResult.node.VEHICLE_ADJAMOUNT = vehicle.VEHICLE_ADJAMOUNT;

                            provinceResult.children.Add(serverpartRevenueEstimate);
                        }
                        serverpartResult.children.Add(provinceResult);
                    }

                    // Serverpart totals are filled only when the serverpart has at least one
                    // province child and either actual revenue above 0 or a province filter.
                    // Otherwise VEHICLE_COUNT stays unset and no difference is computed, though
                    // the node is still added below.
                    if (serverpartResult.children.Count > 0)
                        if (serverpartResult.node.REVENUE_ACTAMOUNT > 0 || !string.IsNullOrWhiteSpace(ProvinceName))
                        {
                            serverpartResult.node.VEHICLE_COUNT = serverpartResult.children.Sum(o => o.node.VEHICLE_COUNT);
                            if (!string.IsNullOrWhiteSpace(ProvinceName))
                            {
                                // With a province filter, the serverpart's adjusted revenue and
                                // total vehicle count are rebuilt from its province children,
                                // because the blank-province row was filtered out.
                                serverpartResult.node.REVENUE_ADJAMOUNT = serverpartResult.children.Sum(o => o.node.REVENUE_ADJAMOUNT);
                                serverpartResult.node.VEHICLE_TOTALCOUNT = serverpartResult.children.Sum(o => o.node.VEHICLE_COUNT);
                            }
                            else
                            {
                                //对比差额默认不带具体省份赋值
                                if (serverpartResult.node.REVENUE_ACTAMOUNT > 0)
                                {
                                    // The difference is adjusted minus actual, rounded to two
                                    // places, and the rate is that difference over actual as a
                                    // percentage. Adjusted 110 and actual 100 give 10 and 10. A
                                    // null adjusted revenue makes the whole subtraction null,
                                    // which GetValueOrDefault turns into a difference of 0.
                                    serverpartResult.node.REVENUE_DIFF = (serverpartResult.node.REVENUE_ADJAMOUNT - serverpartResult.node.REVENUE_ACTAMOUNT).GetValueOrDefault().Round(2);
                                    serverpartResult.node.DIFFERENCE_RATE = ((serverpartResult.node.REVENUE_DIFF / serverpartResult.node.REVENUE_ACTAMOUNT) * 100).Value.Round(2);
                                }
                            }
                        }

                    // Every serverpart of the region is added, including ones with no province
                    // children and no totals.
                    regionResult.children.Add(serverpartResult);
                }

                //区域调整后收入合计
                regionResult.node.REVENUE_ADJAMOUNT = regionResult.children.Sum(o => o.node.REVENUE_ADJAMOUNT).GetValueOrDefault().Round(2);
                //区域实际收入合计
                regionResult.node.REVENUE_ACTAMOUNT = regionResult.children.Sum(o => o.node.REVENUE_ACTAMOUNT).GetValueOrDefault().Round(2);
                //区域车辆数汇总
                regionResult.node.VEHICLE_COUNT = regionResult.children.Sum(o => o.node.VEHICLE_COUNT);
                //区域车辆总数合计
                regionResult.node.VEHICLE_TOTALCOUNT = regionResult.children.Sum(o => o.node.VEHICLE_TOTALCOUNT);
                // The region totals above sum the serverpart nodes, skipping nulls. The difference
                // and rate are computed only when some serverpart has province children and actual
                // revenue above 0, and they use the rounded region totals. Adjusted 205.5 and
                // actual 200 give 5.5 and 2.75.
                if (regionResult.children.Exists(o => o.children.Count > 0 && o.node.REVENUE_ACTAMOUNT > 0))
                {
                    //区域对比差额
                    regionResult.node.REVENUE_DIFF = TypeParseExtenions.TryParseToDouble(regionResult.node.REVENUE_ADJAMOUNT - regionResult.node.REVENUE_ACTAMOUNT, 0).Round(2);
                    regionResult.node.DIFFERENCE_RATE = ((regionResult.node.REVENUE_DIFF / regionResult.node.REVENUE_ACTAMOUNT) * 100).Value.Round(2);
                }

                // Regions appear in the order their ids first occur in the serverpart list, which
                // was sorted by region index, region id, serverpart index and code.
                result.Add(regionResult);
            }

            return result;
        }
    }
}

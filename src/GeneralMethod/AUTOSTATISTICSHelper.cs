/*
 * Reads and writes AUTOSTATISTICS records through the Coop.Merchant business object, turning
 * DataTable rows into AUTOSTATISTICSModel instances for flat paged lists, single-record detail and
 * nested trees. Inserts and updates both copy fields through SynchroModelToObject, and deletion
 * only sets AUTOSTATISTICS_STATE to 0. The tree builders load one filtered DataTable, pick the top
 * level by parent ID and let the recursive BindData attach descendants from that same table; the
 * business-trade tree also loads active brand rows and rolls per-node brand counts up into
 * STATISTICS_TYPE. Icon paths starting with "/" are prefixed with AppSettings.CoopMerchantUrls on
 * each AUTOSTATISTICS read. The last methods list business types from V_BUSINESSTYPE_OLD, filtered
 * by an optional province found in the DIVISION_CODE dictionary and by a filtered trade ID list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.Coop.Merchant.Business;
using SuperMap.RealEstate.Coop.Merchant.Model;
using HZQR.Common;
using AlsaRen.Common.Config;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 内容简介：交易统计功能辅助方法
    /// </summary>
    public class AUTOSTATISTICSHelper
    {

        /// <summary>
        /// 获得交易统计名称集合
        /// </summary>
        /// <returns></returns>
        public static List<AUTOSTATISTICSModel> GetAUTOSTATISTICSList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<AUTOSTATISTICSModel> searchModel)
        {
            // Filters are built in two stages: sqlWhere goes to the database, while
            // sqlKeyWordWhere is applied afterwards to the loaded DataTable in memory.
            List<AUTOSTATISTICSModel> _oList = new List<AUTOSTATISTICSModel>();
            string sqlWhere = "";
            string sqlKeyWordWhere = "";
            DataTable _dtTmp;

            if (searchModel.SearchParameter != null)
            {
                // AUTOSTATISTICS_ID and INELASTIC_DEMAND are passed as names to leave out of the
                // generic WHERE builder, because both are turned into SQL by hand just below.
                sqlWhere = OperationDataHelper<AUTOSTATISTICSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "AUTOSTATISTICS_ID", "INELASTIC_DEMAND" });

                // The generic builder returns the bare condition text, so the WHERE keyword is
                // added here only when it produced something; the later clauses check for an empty
                // string again to choose between "WHERE " and " AND ".
                if (sqlWhere != "") { sqlWhere = "WHERE " + sqlWhere; }

                // A given ID is not matched on its own: its string is handed by ref to GetSubType
                // with type "2000", and whatever comma list comes back in strSubIDS becomes the IN
                // list.
                if (searchModel.SearchParameter.AUTOSTATISTICS_ID != null)
                {
                    SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS_Manager = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
                    string strSubIDS = searchModel.SearchParameter.AUTOSTATISTICS_ID.ToString();
                    _AUTOSTATISTICS_Manager.GetSubType(ref strSubIDS, strSubIDS, "", false, "2000", "", "", null);

                    ///SQL生成
                    sqlWhere += (sqlWhere == "" ? "WHERE " : " AND ") + "AUTOSTATISTICS_ID IN ("+strSubIDS+")";
                }
                // The model's INELASTIC_DEMAND is stored in the STATISTICS_TYPE column, so
                // filtering on it compares against that column.
                if (searchModel.SearchParameter.INELASTIC_DEMAND != null)
                {
                    sqlWhere += (sqlWhere == "" ? "WHERE " : " AND ") + "STATISTICS_TYPE = " + searchModel.SearchParameter.INELASTIC_DEMAND.ToString();
                }
            }

            SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _tabBus = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
            _dtTmp = _tabBus.FillDataTable(sqlWhere);

            // Key holds one or more column names separated by commas, and each one is matched
            // against the same Value.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string sKey in searchModel.keyWord.Key.Split(','))
                {
                    // The column conditions are joined with OR, so a row passes if any column
                    // contains the value; for example Key
                    // "AUTOSTATISTICS_NAME,AUTOSTATISTICS_DESC" and Value "car" give
                    // "AUTOSTATISTICS_NAME like '%car%' or AUTOSTATISTICS_DESC like '%car%'".
                    sqlKeyWordWhere += (sqlKeyWordWhere == "" ? "" : " or ") + sKey + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            
            if (sqlKeyWordWhere != "")
            {
                // The keyword filter runs through DataView.RowFilter, so it uses DataColumn
                // expression syntax rather than the database's SQL dialect.
                _dtTmp.DefaultView.RowFilter = sqlKeyWordWhere;
            }

            // Sorting and filtering only take effect once the view is copied out with ToTable,
            // which produces a new table holding only the visible rows in sort order.
            _dtTmp.DefaultView.Sort = searchModel.SortStr;
            _dtTmp = _dtTmp.DefaultView.ToTable();
            // TotalCount is taken after the keyword filter but before paging, so it reports all
            // matching rows and not just the current page.
            TotalCount = _dtTmp.Rows.Count;
            _dtTmp = CommonHelper.GetDataTableWithPageSize(_dtTmp, searchModel.PageSize, searchModel.PageIndex);
            
            foreach (DataRow dr in _dtTmp.Rows)
            {
                AUTOSTATISTICSModel amodel = new AUTOSTATISTICSModel();
                // Numeric columns go through ToString and TryParseToInt(0), so a DBNull or text
                // that does not parse becomes 0 instead of throwing.
                amodel.AUTOSTATISTICS_ID = dr["AUTOSTATISTICS_ID"].ToString().TryParseToInt(0);
                amodel.AUTOSTATISTICS_PID = dr["AUTOSTATISTICS_PID"].ToString().TryParseToInt(0);
                amodel.AUTOSTATISTICS_NAME = dr["AUTOSTATISTICS_NAME"].ToString();
                amodel.AUTOSTATISTICS_VALUE = dr["AUTOSTATISTICS_VALUE"].ToString();
                amodel.AUTOSTATISTICS_INDEX = dr["AUTOSTATISTICS_INDEX"].ToString().TryParseToInt(0);
                amodel.AUTOSTATISTICS_TYPE = dr["AUTOSTATISTICS_TYPE"].ToString().TryParseToInt(0);
                amodel.STATISTICS_TYPE = dr["STATISTICS_TYPE"].ToString().TryParseToInt(0);

                // Only rows with AUTOSTATISTICS_TYPE 2000 expose STATISTICS_TYPE again as
                // INELASTIC_DEMAND; for any other type it stays at the model's default.
                if (amodel.AUTOSTATISTICS_TYPE == 2000)
                {
                    amodel.INELASTIC_DEMAND = dr["STATISTICS_TYPE"].ToString().TryParseToInt(0);
                }

                amodel.AUTOSTATISTICS_ICO = dr["AUTOSTATISTICS_ICO"].ToString();

                // Only relative paths beginning with "/" get the configured base URL in front;
                // absolute URLs and empty values are returned unchanged, e.g. "/img/a.png" becomes
                // CoopMerchantUrls + "/img/a.png".
                if (!string.IsNullOrWhiteSpace(amodel.AUTOSTATISTICS_ICO) && amodel.AUTOSTATISTICS_ICO.StartsWith("/"))
                {
                    amodel.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + amodel.AUTOSTATISTICS_ICO;
                }

                amodel.OWNERUNIT_ID = dr["OWNERUNIT_ID"].ToString().TryParseToInt(0);
                amodel.OWNERUNIT_NAME = dr["OWNERUNIT_NAME"].ToString();
                amodel.PROVINCE_CODE = dr["PROVINCE_CODE"].ToString().TryParseToInt(0);
                amodel.AUTOSTATISTICS_STATE = dr["AUTOSTATISTICS_STATE"].ToString().TryParseToInt(0);
                amodel.STAFF_ID = dr["STAFF_ID"].ToString().TryParseToInt(0);
                amodel.STAF_NAME = dr["STAF_NAME"].ToString();
                amodel.OPERATE_DATE = dr["OPERATE_DATE"].ToString().TryParseToDateTime();
                amodel.AUTOSTATISTICS_DESC = dr["AUTOSTATISTICS_DESC"].ToString();

                _oList.Add(amodel);
            }
            return _oList;
        }

        /// <summary>
        /// 获取交易统计信息
        /// </summary>
        /// <param name="AUTOSTATISTICSId"></param>
        /// <returns></returns>
        public static AUTOSTATISTICSModel GetAUTOSTATISTICSDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int AUTOSTATISTICSId)
        {
            // The model is created before the lookup, so an ID with no matching row yields an
            // empty model with default fields rather than null.
            AUTOSTATISTICSModel amodel = new AUTOSTATISTICSModel();
            SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _businessTmp = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
            // Select looks up the record by the ID set on the business object and reports whether
            // a row was found; only then are its fields copied.
            _businessTmp.AUTOSTATISTICS_ID = AUTOSTATISTICSId;

            if (_businessTmp.Select())
            {
                amodel.AUTOSTATISTICS_ID = _businessTmp.AUTOSTATISTICS_ID;
                amodel.AUTOSTATISTICS_PID = _businessTmp.AUTOSTATISTICS_PID;
                amodel.AUTOSTATISTICS_NAME = _businessTmp.AUTOSTATISTICS_NAME;
                amodel.AUTOSTATISTICS_VALUE = _businessTmp.AUTOSTATISTICS_VALUE;
                amodel.AUTOSTATISTICS_INDEX = _businessTmp.AUTOSTATISTICS_INDEX;
                amodel.AUTOSTATISTICS_TYPE = _businessTmp.AUTOSTATISTICS_TYPE;
                amodel.STATISTICS_TYPE = _businessTmp.STATISTICS_TYPE;
                amodel.AUTOSTATISTICS_ICO = _businessTmp.AUTOSTATISTICS_ICO;

                // Icon paths are given the same base-URL prefix as in the list method, so both
                // endpoints return comparable values.
                if (!string.IsNullOrWhiteSpace(amodel.AUTOSTATISTICS_ICO) && amodel.AUTOSTATISTICS_ICO.StartsWith("/"))
                {
                    amodel.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + amodel.AUTOSTATISTICS_ICO;
                }

                amodel.OWNERUNIT_ID = _businessTmp.OWNERUNIT_ID;
                amodel.OWNERUNIT_NAME = _businessTmp.OWNERUNIT_NAME;
                amodel.PROVINCE_CODE = _businessTmp.PROVINCE_CODE;
                amodel.AUTOSTATISTICS_STATE = _businessTmp.AUTOSTATISTICS_STATE;
                amodel.STAFF_ID = _businessTmp.STAFF_ID;
                amodel.STAF_NAME = _businessTmp.STAF_NAME;
                amodel.OPERATE_DATE = _businessTmp.OPERATE_DATE;
                amodel.AUTOSTATISTICS_DESC = _businessTmp.AUTOSTATISTICS_DESC;
            }
            return amodel;
        }

        /// <summary>
        /// 更新交易统计
        /// </summary>
        /// <returns></returns>
        public static bool SynchroAUTOSTATISTICS(SuperMap.RealEstate.ServiceModel.Transaction transaction, AUTOSTATISTICSModel autostatisticsModel)
        {
            // Returns false only when an ID is supplied but no such record exists; the results of
            // Update and Insert are not checked.
            bool IsSuccess = true;
            SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);

            // A non-null ID means edit an existing row, and a null ID means create a new one; an
            // unknown ID is never turned into an insert.
            if (autostatisticsModel.AUTOSTATISTICS_ID != null)
            {
                _AUTOSTATISTICS.AUTOSTATISTICS_ID = autostatisticsModel.AUTOSTATISTICS_ID;
                // Select must come first so the business object holds the stored row;
                // SynchroModelToObject then overwrites its fields before Update writes them back.
                if (_AUTOSTATISTICS.Select())
                {
                    SynchroModelToObject(_AUTOSTATISTICS, autostatisticsModel);
                    _AUTOSTATISTICS.Update();
                }
                else
                {
                    IsSuccess = false;
                }
            }
            else
            {
                // The ID is not copied by SynchroModelToObject, so a new record leaves its ID to
                // whatever Insert assigns.
                SynchroModelToObject(_AUTOSTATISTICS, autostatisticsModel);
                _AUTOSTATISTICS.Insert();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 将交易统计模型与交易统计对象交互
        /// </summary>
        public static void SynchroModelToObject(SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS, AUTOSTATISTICSModel autostatisticsModel)
        {
            // Copies every editable field except AUTOSTATISTICS_ID, which callers set themselves
            // before Select or leave empty for Insert.
            _AUTOSTATISTICS.AUTOSTATISTICS_PID = autostatisticsModel.AUTOSTATISTICS_PID;
            _AUTOSTATISTICS.AUTOSTATISTICS_NAME = autostatisticsModel.AUTOSTATISTICS_NAME;
            _AUTOSTATISTICS.AUTOSTATISTICS_VALUE = autostatisticsModel.AUTOSTATISTICS_VALUE;
            _AUTOSTATISTICS.AUTOSTATISTICS_INDEX = autostatisticsModel.AUTOSTATISTICS_INDEX;
            _AUTOSTATISTICS.AUTOSTATISTICS_TYPE = autostatisticsModel.AUTOSTATISTICS_TYPE;

            // This mirrors the read side: for type 2000 a given INELASTIC_DEMAND is stored in
            // STATISTICS_TYPE; otherwise, including type 2000 with no INELASTIC_DEMAND, the
            // model's own STATISTICS_TYPE is written.
            if (_AUTOSTATISTICS.AUTOSTATISTICS_TYPE == 2000 && autostatisticsModel.INELASTIC_DEMAND != null)
            {
                _AUTOSTATISTICS.STATISTICS_TYPE = autostatisticsModel.INELASTIC_DEMAND;
            }
            else
            {
                _AUTOSTATISTICS.STATISTICS_TYPE = autostatisticsModel.STATISTICS_TYPE;
            }

            _AUTOSTATISTICS.AUTOSTATISTICS_ICO = autostatisticsModel.AUTOSTATISTICS_ICO;

            _AUTOSTATISTICS.OWNERUNIT_ID = autostatisticsModel.OWNERUNIT_ID;
            _AUTOSTATISTICS.OWNERUNIT_NAME = autostatisticsModel.OWNERUNIT_NAME;
            _AUTOSTATISTICS.PROVINCE_CODE = autostatisticsModel.PROVINCE_CODE;
            // A missing state defaults to 1, which DeleteAUTOSTATISTICS's use of 0 contrasts with.
            if (autostatisticsModel.AUTOSTATISTICS_STATE == null)
            {
                _AUTOSTATISTICS.AUTOSTATISTICS_STATE = 1;
            }
            else
            {
                _AUTOSTATISTICS.AUTOSTATISTICS_STATE = autostatisticsModel.AUTOSTATISTICS_STATE;
            }

            _AUTOSTATISTICS.STAFF_ID = autostatisticsModel.STAFF_ID;
            _AUTOSTATISTICS.STAF_NAME = autostatisticsModel.STAF_NAME;
            // A missing operate date is filled with the server's local current time.
            if (autostatisticsModel.OPERATE_DATE == null)
            {
                _AUTOSTATISTICS.OPERATE_DATE = DateTime.Now;
            }
            else
            {
                _AUTOSTATISTICS.OPERATE_DATE = autostatisticsModel.OPERATE_DATE;
            }
            _AUTOSTATISTICS.AUTOSTATISTICS_DESC = autostatisticsModel.AUTOSTATISTICS_DESC;
        }

        /// <summary>
        /// 删除交易统计
        /// </summary>
        /// <returns></returns>
        public static bool DeleteAUTOSTATISTICS(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? AUTOSTATISTICSId)
        {
            // Returns false for a null ID, for an ID with no row, or when Update itself reports
            // failure.
            bool bResult = false;
            if (AUTOSTATISTICSId != null)
            {
                SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
                _AUTOSTATISTICS.AUTOSTATISTICS_ID = AUTOSTATISTICSId;
                if (_AUTOSTATISTICS.Select())
                {
                    // The row is kept and only its state is set to 0, so readers that filter on
                    // AUTOSTATISTICS_STATE stop showing it.
                    _AUTOSTATISTICS.AUTOSTATISTICS_STATE = 0;
                    bResult = _AUTOSTATISTICS.Update();
                }
            }
            return bResult;
        }

        /// <summary>
        /// 获取交易统计 NestingModel
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="AutoStatistics_PID"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="OWNERUNIT_ID"></param>
        /// <param name="AutoStatistics_Type"></param>
        /// <param name="AutoStatistics_State"></param>
        /// <returns></returns>
        public static List<NestingModel<AUTOSTATISTICSModel>> GetAutoStatisticsTreeList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, int AutoStatistics_PID, int? ProvinceCode, int? OWNERUNIT_ID, int? AutoStatistics_Type, int? AutoStatistics_State)
        {
            List<NestingModel<AUTOSTATISTICSModel>> AutoStatisticsList = new List<NestingModel<AUTOSTATISTICSModel>>();

            // The province condition is always part of the query, and the other three filters are
            // appended only when they have a value.
            string sqlWhere = "WHERE PROVINCE_CODE = " + ProvinceCode;

            if (AutoStatistics_Type != null)
            {
                sqlWhere += " AND AUTOSTATISTICS_TYPE = " + AutoStatistics_Type;
            }

            if (OWNERUNIT_ID != null)
            {
                sqlWhere += " AND OWNERUNIT_ID = " + OWNERUNIT_ID;
            }

            if (AutoStatistics_State != null)
            {
                sqlWhere += " AND AUTOSTATISTICS_STATE = " + AutoStatistics_State;
            }

            SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS_manager = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
            DataTable dtAUTOSTATISTICS = _AUTOSTATISTICS_manager.FillDataTable(sqlWhere);

            // TotalCount counts only rows directly under AutoStatistics_PID, not the descendants
            // that BindData adds below.
            TotalCount = dtAUTOSTATISTICS.Select("AUTOSTATISTICS_PID = " + AutoStatistics_PID.ToString()).Length;

            // The top level is sorted by AUTOSTATISTICS_INDEX and then by AUTOSTATISTICS_ID, the
            // same order BindData uses for each deeper level.
            foreach (DataRow dr in dtAUTOSTATISTICS.Select("AUTOSTATISTICS_PID = " + AutoStatistics_PID.ToString(), "AUTOSTATISTICS_INDEX,AUTOSTATISTICS_ID"))
            {
                NestingModel<AUTOSTATISTICSModel> _nestingModelAUTOSTATISTICSModel = new NestingModel<AUTOSTATISTICSModel>
                {
                    node = new AUTOSTATISTICSModel()
                    {
                        AUTOSTATISTICS_ID = dr["AUTOSTATISTICS_ID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_PID = dr["AUTOSTATISTICS_PID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_NAME = dr["AUTOSTATISTICS_NAME"].ToString(),
                        AUTOSTATISTICS_VALUE = dr["AUTOSTATISTICS_VALUE"].ToString(),
                        AUTOSTATISTICS_INDEX = dr["AUTOSTATISTICS_INDEX"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_TYPE = dr["AUTOSTATISTICS_TYPE"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_ICO = dr["AUTOSTATISTICS_ICO"].ToString(),

                        OWNERUNIT_ID = dr["OWNERUNIT_ID"].ToString().TryParseToInt(0),
                        OWNERUNIT_NAME = dr["OWNERUNIT_NAME"].ToString(),
                        PROVINCE_CODE = dr["PROVINCE_CODE"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_STATE = dr["AUTOSTATISTICS_STATE"].ToString().TryParseToInt(0),
                        STAFF_ID = dr["STAFF_ID"].ToString().TryParseToInt(0),
                        STAF_NAME = dr["STAF_NAME"].ToString(),
                        OPERATE_DATE = dr["OPERATE_DATE"].ToString().TryParseToDateTime(),
                        AUTOSTATISTICS_DESC = dr["AUTOSTATISTICS_DESC"].ToString()
                    },
                    children = new List<NestingModel<AUTOSTATISTICSModel>>()
                };

                if (!string.IsNullOrWhiteSpace(_nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO) && _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO.StartsWith("/"))
                {
                    _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO;
                }
                // Passing null as the brand table means BindData neither counts brands nor sums
                // children, so child nodes carry STATISTICS_TYPE only as the model's default.
                BindData(_nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ID, dtAUTOSTATISTICS, _nestingModelAUTOSTATISTICSModel.children, null);
                AutoStatisticsList.Add(_nestingModelAUTOSTATISTICSModel);
            }
            // The nodes hold values already converted from the rows, so the DataTable can be
            // cleared and disposed once the tree is built.
            dtAUTOSTATISTICS.Clear();
            dtAUTOSTATISTICS.Dispose();
            return AutoStatisticsList;
        }

        /// <summary>
        /// Overload for callers that do not need the count: it passes a local counter to the full
        /// version and discards it.
        /// </summary>
        public static List<NestingModel<AUTOSTATISTICSModel>> GetNestingBusinessTradeTree(SuperMap.RealEstate.ServiceModel.Transaction transaction, int BusinessTrade_PID, int? ProvinceCode, int? OwnerUnitId, int? BusinessTradeState)
        {
            int _totalCount = 0;
            return GetNestingBusinessTradeTree(transaction, ref _totalCount, BusinessTrade_PID, ProvinceCode, OwnerUnitId, BusinessTradeState);
        }
        /// <summary>
        /// 获取业态 NestingModel
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BusinessTrade_PID"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static List<NestingModel<AUTOSTATISTICSModel>> GetNestingBusinessTradeTree(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, int BusinessTrade_PID, int? ProvinceCode, int? OwnerUnitId, int? BusinessTradeState)
        {
            List<NestingModel<AUTOSTATISTICSModel>> AutoStatisticsList = new List<NestingModel<AUTOSTATISTICSModel>>();

            // Only rows of type 2000 make up this tree, whatever the other filters are.
            string sqlWhere = "WHERE AUTOSTATISTICS_TYPE = 2000";
            string sqlWhereBrand = "";
            if (ProvinceCode != null)
            {
                sqlWhere += " AND PROVINCE_CODE = " + ProvinceCode;
                // The brand query gets the same province and owner-unit conditions, without the
                // state filter, so counts come from the same scope as the tree.
                sqlWhereBrand += " AND PROVINCE_CODE = " + ProvinceCode;
            }

            if (OwnerUnitId != null)
            {
                sqlWhere += " AND OWNERUNIT_ID = " + OwnerUnitId;
                sqlWhereBrand += " AND OWNERUNIT_ID = " + OwnerUnitId;
            }

            if (BusinessTradeState != null)
            {
                sqlWhere += " AND AUTOSTATISTICS_STATE = " + BusinessTradeState;
            }

            SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS _AUTOSTATISTICS_manager = new SuperMap.RealEstate.Coop.Merchant.Business.AUTOSTATISTICS(transaction);
            DataTable dtAUTOSTATISTICS = _AUTOSTATISTICS_manager.FillDataTable(sqlWhere);

            // TotalCount counts only the direct children of BusinessTrade_PID.
            TotalCount = dtAUTOSTATISTICS.Select("AUTOSTATISTICS_PID = '" + BusinessTrade_PID.ToString() + "'").Length;

            #region 修改按业态统计品牌数量DataTable
            // Loads every active brand with BRAND_CATEGORY 1000 in scope once, so counting brands
            // per node happens in memory instead of one query per node.
            string sqlWhereBrandNum = string.Format(@"SELECT 
	                BRAND_ID,BRAND_INDUSTRY 
                FROM 
	                COOP_MERCHANT.T_BRAND 
                WHERE 
	                BRAND_CATEGORY = 1000 AND BRAND_STATE = 1{0}",
                     sqlWhereBrand);
            DataTable dtBrand = new SuperMap.RealEstate.Coop.Merchant.Business.BRAND(transaction).ExecuteDataTable(sqlWhereBrandNum);
            #endregion

            foreach (DataRow dr in dtAUTOSTATISTICS.Select("AUTOSTATISTICS_PID = '" + BusinessTrade_PID.ToString() + "'", "AUTOSTATISTICS_INDEX,AUTOSTATISTICS_ID"))
            {
                NestingModel<AUTOSTATISTICSModel> _nestingModelAUTOSTATISTICSModel = new NestingModel<AUTOSTATISTICSModel>
                {
                    node = new AUTOSTATISTICSModel()
                    {
                        AUTOSTATISTICS_ID = dr["AUTOSTATISTICS_ID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_PID = dr["AUTOSTATISTICS_PID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_NAME = dr["AUTOSTATISTICS_NAME"].ToString(),
                        AUTOSTATISTICS_VALUE = dr["AUTOSTATISTICS_VALUE"].ToString(),
                        AUTOSTATISTICS_INDEX = dr["AUTOSTATISTICS_INDEX"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_TYPE = dr["AUTOSTATISTICS_TYPE"].ToString().TryParseToInt(0),
                        STATISTICS_TYPE = dtBrand.Select("BRAND_INDUSTRY = " + dr["AUTOSTATISTICS_ID"] + "").Length,
                        AUTOSTATISTICS_ICO = dr["AUTOSTATISTICS_ICO"].ToString(),

                        OWNERUNIT_ID = dr["OWNERUNIT_ID"].ToString().TryParseToInt(0),
                        OWNERUNIT_NAME = dr["OWNERUNIT_NAME"].ToString(),
                        PROVINCE_CODE = dr["PROVINCE_CODE"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_STATE = dr["AUTOSTATISTICS_STATE"].ToString().TryParseToInt(0),
                        STAFF_ID = dr["STAFF_ID"].ToString().TryParseToInt(0),
                        STAF_NAME = dr["STAF_NAME"].ToString(),
                        OPERATE_DATE = dr["OPERATE_DATE"].ToString().TryParseToDateTime(),
                        AUTOSTATISTICS_DESC = dr["AUTOSTATISTICS_DESC"].ToString()
                    },
                    children = new List<NestingModel<AUTOSTATISTICSModel>>()
                };

                // Since STATISTICS_TYPE now holds the brand count, the stored column value is kept
                // in INELASTIC_DEMAND; an empty column leaves INELASTIC_DEMAND unset.
                if (dr["STATISTICS_TYPE"].ToString() != "")
                {
                    _nestingModelAUTOSTATISTICSModel.node.INELASTIC_DEMAND = dr["STATISTICS_TYPE"].ToString().TryParseToInt(0);
                }

                if (!string.IsNullOrWhiteSpace(_nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO) && _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO.StartsWith("/"))
                {
                    _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + _nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ICO;
                }
                // The brand table is passed down so each descendant gets its own count, already
                // summed with its own subtree.
                BindData(_nestingModelAUTOSTATISTICSModel.node.AUTOSTATISTICS_ID, dtAUTOSTATISTICS, _nestingModelAUTOSTATISTICSModel.children, dtBrand);
                foreach (NestingModel<AUTOSTATISTICSModel> itemModel in _nestingModelAUTOSTATISTICSModel.children)
                {
                    // Adds the children's subtree totals to this node's own count; e.g. 2 brands
                    // on the node and children totalling 3 and 4 give 9.
                    _nestingModelAUTOSTATISTICSModel.node.STATISTICS_TYPE += itemModel.node.STATISTICS_TYPE;
                }
                AutoStatisticsList.Add(_nestingModelAUTOSTATISTICSModel);
            }
            dtAUTOSTATISTICS.Clear();
            dtAUTOSTATISTICS.Dispose();
            return AutoStatisticsList;
        }

        /// <summary>
        /// 递归绑定交易统计模型
        /// </summary>
        /// <param name="BusinessTrade_PID">交易统计父ID</param>
        /// <param name="dataTable">交易统计DataTable</param>
        /// <param name="nestingModelList">交易统计NestingModel集合</param>
        public static void BindData(int? BusinessTrade_PID, DataTable dataTable, List<NestingModel<AUTOSTATISTICSModel>> nestingModelList, DataTable dtBrandCount)
        {
            // Finds the rows whose parent is the given ID, ordered by index then ID, and recurses
            // into each; the parent links must form a tree, because a row that is its own ancestor
            // would make the recursion never end.
            foreach (DataRow dr in dataTable.Select("AUTOSTATISTICS_PID = '" + BusinessTrade_PID + "'", "AUTOSTATISTICS_INDEX,AUTOSTATISTICS_ID"))
            {
                NestingModel<AUTOSTATISTICSModel> _nestingModel = new NestingModel<AUTOSTATISTICSModel>
                {
                    node = new AUTOSTATISTICSModel
                    {
                        AUTOSTATISTICS_ID = dr["AUTOSTATISTICS_ID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_PID = dr["AUTOSTATISTICS_PID"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_NAME = dr["AUTOSTATISTICS_NAME"].ToString(),
                        AUTOSTATISTICS_VALUE = dr["AUTOSTATISTICS_VALUE"].ToString(),
                        AUTOSTATISTICS_INDEX = dr["AUTOSTATISTICS_INDEX"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_TYPE = dr["AUTOSTATISTICS_TYPE"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_ICO = dr["AUTOSTATISTICS_ICO"].ToString(),

                        OWNERUNIT_ID = dr["OWNERUNIT_ID"].ToString().TryParseToInt(0),
                        OWNERUNIT_NAME = dr["OWNERUNIT_NAME"].ToString(),
                        PROVINCE_CODE = dr["PROVINCE_CODE"].ToString().TryParseToInt(0),
                        AUTOSTATISTICS_STATE = dr["AUTOSTATISTICS_STATE"].ToString().TryParseToInt(0),
                        STAFF_ID = dr["STAFF_ID"].ToString().TryParseToInt(0),
                        STAF_NAME = dr["STAF_NAME"].ToString(),
                        OPERATE_DATE = dr["OPERATE_DATE"].ToString().TryParseToDateTime(),
                        AUTOSTATISTICS_DESC = dr["AUTOSTATISTICS_DESC"].ToString()
                    }
                };
                

                // INELASTIC_DEMAND takes the stored STATISTICS_TYPE whenever the column is not
                // empty, independent of the node type.
                if (dr["STATISTICS_TYPE"].ToString() != "")
                {
                    _nestingModel.node.INELASTIC_DEMAND = dr["STATISTICS_TYPE"].ToString().TryParseToInt(0);
                }

                // STATISTICS_TYPE is set only when a non-empty brand table is given; otherwise the
                // node initializer leaves it at its default, since it is not copied from the row.
                if (dtBrandCount != null && dtBrandCount.Rows.Count > 0)
                {
                    _nestingModel.node.STATISTICS_TYPE = dtBrandCount.Select("BRAND_INDUSTRY = " + dr["AUTOSTATISTICS_ID"] + "").Length;
                }

                if (!string.IsNullOrWhiteSpace(_nestingModel.node.AUTOSTATISTICS_ICO) && _nestingModel.node.AUTOSTATISTICS_ICO.StartsWith("/"))
                {
                    _nestingModel.node.AUTOSTATISTICS_ICO = AppSettings.CoopMerchantUrls + _nestingModel.node.AUTOSTATISTICS_ICO;
                }

                // A row count can never be negative, so each matched row gets a children list,
                // possibly empty, and is added to nestingModelList.
                if (dataTable.Select("AUTOSTATISTICS_PID = '" + _nestingModel.node.AUTOSTATISTICS_ID + "'").Length >= 0)
                {
                    _nestingModel.children = new List<NestingModel<AUTOSTATISTICSModel>>();
                    // Recursing before the sum below means each child's STATISTICS_TYPE already
                    // holds its full subtree total when it is added here.
                    BindData(_nestingModel.node.AUTOSTATISTICS_ID, dataTable, _nestingModel.children, dtBrandCount);
                    
                    if (dtBrandCount != null && dtBrandCount.Rows.Count > 0)
                    {
                        foreach (NestingModel<AUTOSTATISTICSModel> itemModel in _nestingModel.children)
                        {
                            _nestingModel.node.STATISTICS_TYPE += itemModel.node.STATISTICS_TYPE;
                        }
                    }
                    nestingModelList.Add(_nestingModel);
                }
            }
        }

        /// <summary>
        /// 获取行业分类
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ProvinceCode"></param>
        /// <param name="BUSINESS_TRADE"></param>
        /// <returns></returns>
        public static List<CommonModel> GetBusinessTrades(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ProvinceCode, string BUSINESS_TRADE = "", bool _bFalse = true)
        {
            // The SERVERPART business object is only used to run the raw SQL built below.
            SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART _SERVERPART_manager = new SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART(transaction);
            // An empty province ID, whether from no code or a failed lookup, leads to the query
            // without a province condition.
            string _provinceId = GetProvinceID(transaction, ProvinceCode);
            string _tradeList = GetTradeIdList(BUSINESS_TRADE);
            string _strSql = "";

            if (string.IsNullOrWhiteSpace(_provinceId))
            {
                // With _bFalse true no business types are left out; with false, BUSINESSTYPE 9032
                // and 9999 are excluded.
                _strSql = "SELECT A.BUSINESSTYPE,A.FIELDENUM_NAME " +
                          "FROM V_BUSINESSTYPE_OLD A " +
                          "WHERE 1 = 1 " + (_bFalse ? "" : " AND BUSINESSTYPE NOT IN ('9032','9999')") + (!string.IsNullOrEmpty(_tradeList) ? " AND BUSINESS_TRADE IN (" + _tradeList + ")" : "") + " " +
                          "GROUP BY A.BUSINESSTYPE,A.FIELDENUM_NAME";
            }else
            {
                _strSql = "SELECT A.BUSINESSTYPE,A.FIELDENUM_NAME " +
                          "FROM V_BUSINESSTYPE_OLD A " +
                          "WHERE PROVINCE_CODE = " + _provinceId +
                          (_bFalse ? "" : " AND BUSINESSTYPE NOT IN ('9032','9999')") +
                          (!string.IsNullOrEmpty(_tradeList) ? " AND BUSINESS_TRADE IN (" + _tradeList + ")" : "") +
                          " GROUP BY A.BUSINESSTYPE,A.FIELDENUM_NAME";
            }
            
            // GROUP BY returns each BUSINESSTYPE and name pair once, and the list is then ordered
            // by the type code as text, so "10" comes before "9".
            var _reslut = (from s in _SERVERPART_manager.ExecuteDataTable(_strSql).AsEnumerable()
                           select new CommonModel
                           {
                               label = s.Field<string>("FIELDENUM_NAME"),
                               value = s.Field<string>("BUSINESSTYPE")
                           }).OrderBy(s => s.value).ToList();

            return _reslut;
        }

        private static string GetTradeIdList(string BUSINESS_TRADE)
        {
            // Returns an empty list for null or empty input, the text "null" in any letter case,
            // or any input containing "1=1"; the caller then adds no trade condition.
            if (string.IsNullOrEmpty(BUSINESS_TRADE) || BUSINESS_TRADE.ToLower() == "null" || BUSINESS_TRADE.Contains("1=1"))
            {
                return "";
            }
            List<string> _ids = new List<string>();
            foreach (string _item in BUSINESS_TRADE.Split(','))
            {
                string _id = _item.Trim();
                // An item counts as quoted only if it has at least two characters and both starts
                // and ends with a single quote; the quotes are stripped before checking.
                bool _quoted = _id.Length >= 2 && _id.StartsWith("'") && _id.EndsWith("'");
                string _value = _quoted ? _id.Substring(1, _id.Length - 2).Trim() : _id;
                // Only items made entirely of digits are kept, and quoted ones get their quotes
                // back; e.g. "'12', 7, abc, ''" becomes "'12',7", since "abc" has non-digits and
                // "''" is empty after stripping.
                if (_value.Length > 0 && _value.All(c => c >= '0' && c <= '9'))
                {
                    _ids.Add(_quoted ? "'" + _value + "'" : _value);
                }
            }
            return string.Join(",", _ids);
        }

        /// <summary>
        /// Looks up the DIVISION_CODE dictionary entry for the given code and returns its KeyID; a
        /// blank code, or any exception during the lookup, gives an empty string.
        /// </summary>
        public static string GetProvinceID(SuperMap.RealEstate.ServiceModel.Transaction transaction, string ProvinceCode)
        {
            string _result = "";
            try
            {
                if (!string.IsNullOrWhiteSpace(ProvinceCode))
                {
                    _result = SuperMap.RealEstate.CoreFrameWork.DictionaryHelper.GetFieldEnum("DIVISION_CODE", ProvinceCode, transaction).KeyID;
                }
            }
            catch { }
            return _result;
        }
                        
    }
}

/*
 * Reads, maps, saves and retires rows of HIGHWAY_STORAGE.T_PROPERTYSHOP, each linking a property
 * asset to a service-area shop, and writes change records into T_PROPERTYASSETSLOG. Every query is
 * built as SQL text and run through HIGHWAYPROINST on the caller's Transaction, so all reads and
 * writes in one call share that transaction. BindDataRowToModel is the row-to-model mapper used by
 * each reader. SynchroPROPERTYSHOP checks its input, fills missing dates from business projects,
 * then either updates an existing row or retires active duplicates through DeletePROPERTYSHOP and
 * inserts a new row, and finally logs the change through SQLStringLog or SQLStringFormatFun.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate.HighWay.Reports;
using SuperMap.RealEstate.HighWay.Storage;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Builders;
using SuperMap.RealEstate.HighWay.Storage.Interface;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.HighWay.Storage.Linq;

namespace AlsaRen.Common.GeneralMethod
{


    /// <summary>
    /// Holds only static methods and no fields, so calls share nothing except the Transaction
    /// passed in.
    /// </summary>
    public class PROPERTYSHOPHelper
    {
        /// <summary>
        /// 获取门店列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<PROPERTYSHOPModel> GetPROPERTYSHOPList(Transaction transaction, ref int TotalCount, SearchModel<PROPERTYSHOPModel> searchModel)
        {
            List<PROPERTYSHOPModel> _list = new List<PROPERTYSHOPModel>();
            string whereSQL = "";
            string keyWordSQl = "";
            if (searchModel.SearchParameter != null)
            {
                // The names passed here are the parameters that the blocks below turn into SQL
                // themselves.
                whereSQL = OperationDataHelper<PROPERTYSHOPModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS", "PROPERTYASSETS_IDS", "SERVERPARTSHOP_IDS", "STARTDATE_Start", "STARTDATE_End", "ENDDATE_Start", "ENDDATE_End", "PROPERTYSHOP_STATE");
                if (whereSQL != "")
                {
                    // The keyword is added only when the generic builder produced a condition.
                    // Each later clause checks whether whereSQL is still empty to choose between "
                    // WHERE " and " AND ".
                    whereSQL = " WHERE " + whereSQL;
                }
                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // The comma list is split into separate values, so "12,15" becomes an IN
                    // condition on SERVERPART_ID with the values 12 and 15.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPART_ID", searchModel.SearchParameter.SERVERPART_IDS.Split(',').ToList());
                }

                if (searchModel.SearchParameter.PROPERTYASSETS_IDS.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("PROPERTYASSETS_ID", searchModel.SearchParameter.PROPERTYASSETS_IDS.Split(',').ToList());
                }

                if (searchModel.SearchParameter.SERVERPARTSHOP_IDS.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("SERVERPARTSHOP_ID", searchModel.SearchParameter.SERVERPARTSHOP_IDS.Split(',').ToList());
                }
                // With no state given, rows whose state is 0 are hidden; DeletePROPERTYSHOP sets
                // that state when it retires a row. A given state, including 0, is matched
                // exactly.
                if (searchModel.SearchParameter.PROPERTYSHOP_STATE == null)
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROPERTYSHOP_STATE != 0";
                }
                else
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "PROPERTYSHOP_STATE = " + searchModel.SearchParameter.PROPERTYSHOP_STATE;
                }
                if (searchModel.SearchParameter.STARTDATE_Start.TryParseToString() != "")
                {
                    // Date bounds are parsed with DateTime.Parse and written as unquoted
                    // eight-digit yyyyMMdd numbers. Text that cannot be parsed throws
                    // FormatException before any query runs.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STARTDATE >= " + DateTime.Parse(searchModel.SearchParameter.STARTDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.STARTDATE_End.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "STARTDATE <= " + DateTime.Parse(searchModel.SearchParameter.STARTDATE_End).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.ENDDATE_Start.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "ENDDATE >= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_Start).ToString("yyyyMMdd");
                }
                if (searchModel.SearchParameter.ENDDATE_End.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "ENDDATE <= " + DateTime.Parse(searchModel.SearchParameter.ENDDATE_End).ToString("yyyyMMdd");
                }
            }

            // When SearchParameter is null, whereSQL stays empty and every row of the table is
            // selected.
            string propertyshopSQL = "SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP" + whereSQL;
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(propertyshopSQL, null);

            // Keyword filtering runs in memory through the DataView, not in SQL. Key is a comma
            // list of column names, each ORed with a LIKE on Value: Key
            // "STAFF_NAME,PROPERTYSHOP_DESC" with Value "x" gives "STAFF_NAME like '%x%' or
            // PROPERTYSHOP_DESC like '%x%'".
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] names = searchModel.keyWord.Key.Split(',');
                foreach (string _name in names)
                {
                    keyWordSQl += (keyWordSQl == "" ? "" : " or ") + _name + " like '%" + EscapeSql(searchModel.keyWord.Value) + "%'";
                }
            }

            if (keyWordSQl != "")
            {
                // RowFilter expressions also use doubled single quotes inside literals, so the
                // EscapeSql output above fits this syntax.
                dt.DefaultView.RowFilter = keyWordSQl;
            }
            // ToTable builds a new table with the filter and sort applied. TotalCount is therefore
            // the number of rows after keyword filtering and before paging.
            dt.DefaultView.Sort = searchModel.SortStr;
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Only the requested page is mapped into models; TotalCount still reports the full
            // filtered count.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow _propertyshop in dt.Rows)
            {

                PROPERTYSHOPModel propertyshopModel = new PROPERTYSHOPModel();
                BindDataRowToModel(_propertyshop, propertyshopModel);
                _list.Add(propertyshopModel);



            }
            return _list;
        }



        /// <summary>
        /// 转换到模型
        /// </summary>
        /// <param name="drPROPERTYSHOP"></param>
        /// <param name="propertyshopModel"></param>
        public static void BindDataRowToModel(DataRow drPROPERTYSHOP, PROPERTYSHOPModel propertyshopModel)
        {
            // A DBNull value prints as "", so each non-empty check skips null columns and leaves
            // the model's property as it was. Every column named here must exist in the row,
            // otherwise the DataRow indexer throws.
            if (drPROPERTYSHOP["PROPERTYSHOP_ID"].ToString() != "")
            {
                propertyshopModel.PROPERTYSHOP_ID = drPROPERTYSHOP["PROPERTYSHOP_ID"].TryParseToInt();
            }
            if (drPROPERTYSHOP["SERVERPART_ID"].ToString() != "")
            {
                propertyshopModel.SERVERPART_ID = drPROPERTYSHOP["SERVERPART_ID"].TryParseToInt();
            }
            if (drPROPERTYSHOP["PROPERTYASSETS_ID"].ToString() != "")
            {
                propertyshopModel.PROPERTYASSETS_ID = drPROPERTYSHOP["PROPERTYASSETS_ID"].TryParseToInt();
            }
            if (drPROPERTYSHOP["SERVERPARTSHOP_ID"].ToString() != "")
            {
                propertyshopModel.SERVERPARTSHOP_ID = drPROPERTYSHOP["SERVERPARTSHOP_ID"].TryParseToInt();
            }
            // STARTDATE and ENDDATE stay strings on the model, converted by TranslateDateTime.
            // Whitespace-only values are skipped as well as empty ones.
            if (!String.IsNullOrWhiteSpace(drPROPERTYSHOP["STARTDATE"].ToString()))
            {
                propertyshopModel.STARTDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROPERTYSHOP["STARTDATE"].ToString());
            }
            if (!String.IsNullOrWhiteSpace(drPROPERTYSHOP["ENDDATE"].ToString()))
            {
                propertyshopModel.ENDDATE = HZQR.Common.Common.Common.TranslateDateTime(drPROPERTYSHOP["ENDDATE"].ToString());
            }
            if (drPROPERTYSHOP["PROPERTYSHOP_STATE"].ToString() != "")
            {
                propertyshopModel.PROPERTYSHOP_STATE = drPROPERTYSHOP["PROPERTYSHOP_STATE"].TryParseToInt();
            }
            if (drPROPERTYSHOP["STAFF_ID"].ToString() != "")
            {
                propertyshopModel.STAFF_ID = drPROPERTYSHOP["STAFF_ID"].TryParseToInt();
            }
            // Text columns are assigned without a check, so a DBNull becomes an empty string
            // rather than null.
            propertyshopModel.STAFF_NAME = drPROPERTYSHOP["STAFF_NAME"].ToString();
            if (drPROPERTYSHOP["CREATE_DATE"].ToString() != "")
            {
                propertyshopModel.CREATE_DATE = drPROPERTYSHOP["CREATE_DATE"].TryParseToDateTime();
            }
            if (drPROPERTYSHOP["OPERATOR_ID"].ToString() != "")
            {
                propertyshopModel.OPERATOR_ID = drPROPERTYSHOP["OPERATOR_ID"].TryParseToInt();
            }
            propertyshopModel.OPERATOR_NAME = drPROPERTYSHOP["OPERATOR_NAME"].ToString();
            if (drPROPERTYSHOP["OPERATE_DATE"].ToString() != "")
            {
                propertyshopModel.OPERATE_DATE = drPROPERTYSHOP["OPERATE_DATE"].TryParseToDateTime();
            }
            propertyshopModel.PROPERTYSHOP_DESC = drPROPERTYSHOP["PROPERTYSHOP_DESC"].ToString();
            propertyshopModel.EXTENDJSON = drPROPERTYSHOP["EXTENDJSON"].ToString();
        }
        /// <summary>
        /// 获取门店详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PROPERTYSHOPId"></param>
        /// <returns></returns>
        public static PROPERTYSHOPModelDetail GetPROPERTYSHOPDetail(Transaction transaction, int PROPERTYSHOPId)
        {
            // Returns a new, empty model rather than null when no row has this id. Only the first
            // row is bound.
            PROPERTYSHOPModelDetail model = new PROPERTYSHOPModelDetail();
            string whereSql = "WHERE PROPERTYSHOP_ID = " + PROPERTYSHOPId;
            string cmdText = "SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP " + whereSql;
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(cmdText);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
                if (model != null)
                {
                    // The linked shop detail is loaded only for a positive SERVERPARTSHOP_ID;
                    // otherwise ServerpartShop is left unset.
                    if (model.SERVERPARTSHOP_ID != null && model.SERVERPARTSHOP_ID > 0)
                    {
                        SERVERPARTSHOPModel shop = AlsaRen.Common.GeneralMethod.ServerpartShopHelper.GetSERVERPARTSHOPDetail(transaction, model.SERVERPARTSHOP_ID.Value);
                        model.ServerpartShop = shop;
                    }
                }
            }
            return model;
        }

        /// <summary>
        /// 根据资产获取门店详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="AssetsId"></param>
        /// <param name="state">1：有效；0:无效；3未变更；多个状态用逗号分隔</param>
        /// <returns></returns>
        public static PROPERTYSHOPModelDetail GetPROPERTYSHOPDetailByAssetsId(Transaction transaction, int AssetsId, int state = 1)
        {
            // state is an int and is compared with "=", so one state is matched per call, 1 by
            // default. When several rows match, only the first row returned is bound, and an empty
            // model comes back when none match.
            PROPERTYSHOPModelDetail model = new PROPERTYSHOPModelDetail();
            string whereSql = "WHERE PROPERTYASSETS_ID = " + AssetsId + " AND PROPERTYSHOP_STATE = " + state;
            string cmdText = "SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP " + whereSql;
            DataTable dt = new HIGHWAYPROINST(transaction).ExecuteDataTable(cmdText);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
                if (model != null)
                {
                    if (model.SERVERPARTSHOP_ID != null && model.SERVERPARTSHOP_ID > 0)
                    {
                        SERVERPARTSHOPModel shop = AlsaRen.Common.GeneralMethod.ServerpartShopHelper.GetSERVERPARTSHOPDetail(transaction, model.SERVERPARTSHOP_ID.Value);
                        model.ServerpartShop = shop;
                    }
                }
            }
            return model;
        }
        /// <summary>
        /// 同步修改门店信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="propertyshopModel"></param>
        /// <returns></returns>
        public static JsonResult<PROPERTYSHOPModel> SynchroPROPERTYSHOP(Transaction transaction, PROPERTYSHOPModel propertyshopModel)
        {
            // The result starts as failed, and each early return sets Message; Success turns true
            // only after the write has run.
            JsonResult<PROPERTYSHOPModel> jr = new JsonResult<PROPERTYSHOPModel>() { Success = false };
            // Both SERVERPARTSHOP_ID and PROPERTYASSETS_ID are needed, since the duplicate check
            // and the log key are built from them.
            if (propertyshopModel == null || propertyshopModel.SERVERPARTSHOP_ID == null || propertyshopModel.PROPERTYASSETS_ID == null)
            {
                jr.Message = "必填参数不能为空";
                return jr;
            }

            PROPERTYSHOPModel oldModel = new PROPERTYSHOPModel();
            bool isRecord = true;
            int ret = 0;
            string cmdText = "";
            // These search-only names are the same ones the list query handles by hand, and they
            // are passed to GetTableExcuteSQL together with the model.
            List<string> filelds = new List<string>();
            Dictionary<string, string> SpecialColumn = new Dictionary<string, string>();
            string tableName = "HIGHWAY_STORAGE.T_PROPERTYSHOP";
            string colName = "PROPERTYSHOP_ID";
            string seqString = "SEQ_PROPERTYSHOP";
            HIGHWAYPROINST biz = new HIGHWAYPROINST(transaction);

            filelds.Add("SERVERPART_IDS");
            filelds.Add("PROPERTYASSETS_IDS");
            filelds.Add("SERVERPARTSHOP_IDS");
            filelds.Add("STARTDATE_Start");
            filelds.Add("STARTDATE_End");
            filelds.Add("ENDDATE_Start");
            filelds.Add("ENDDATE_End");
            int shopId = propertyshopModel.SERVERPARTSHOP_ID.Value;

            // Confirms that the shop exists. Only the presence of a result and its first element
            // are used, so a page size of 10 is enough.
            var listShop = ServerpartShopHelper.GetSERVERPARTSHOPList(transaction, new SearchModel<SERVERPARTSHOPModel>()
            {
                SearchParameter = new SERVERPARTSHOPModel()
                {
                    SERVERPARTSHOP_ID = shopId
                },
                PageIndex = 1,
                PageSize = 10
            });


            if (listShop == null || listShop.Count == 0)
            {
                jr.Message = "服务区门店Id不正确";
                return jr;
            }
            var currentShop = listShop.FirstOrDefault();
            if (currentShop != null)
            {
                // A requested state of 1 is stored as 2 when the shop's BUSINESS_STATE is 3000.
                // GetStates_Desc later describes a 2 as "无效".
                if (propertyshopModel.PROPERTYSHOP_STATE == 1 && currentShop.BUSINESS_STATE == 3000)
                {
                    propertyshopModel.PROPERTYSHOP_STATE = 2;
                }
            }
            //经营门店的起止日期自动获取
            if (string.IsNullOrEmpty(propertyshopModel.STARTDATE) || string.IsNullOrEmpty(propertyshopModel.ENDDATE))
            {
                // If either date is missing, the projects of the same service area (up to 10000)
                // are searched. Only projects whose comma-separated SERVERPARTSHOP_ID contains
                // this shop id as a whole item are kept, so "101,205" matches 205 but not 20.
                string strShopId = shopId.ToString();
                var listBusiness = BUSINESSPROJECTHelper.GetBusinessPROJECTList(transaction, new SearchModel<BUSINESSPROJECTModel>()
                {
                    SearchParameter = new BUSINESSPROJECTModel()
                    {
                        SERVERPART_IDS= propertyshopModel.SERVERPART_ID.ToString()
                    },
                    PageIndex = 1,
                    PageSize = 10000
                });
                if (listBusiness != null && listBusiness.Count > 0)
                {
                    listBusiness = listBusiness.Where(p => p.SERVERPARTSHOP_ID.Split(',').Contains(strShopId)).ToList();
                    if (listBusiness != null && listBusiness.Count > 0)
                    {

                        // Min and Max over nullable dates ignore nulls, so the range runs from the
                        // earliest project start to the latest project end. When matches exist,
                        // both dates are overwritten, even one the caller supplied; a date stays
                        // as given only when every match lacks it.
                        var minDate = listBusiness.Min(p => p.PROJECT_STARTDATE);
                        var maxDate = listBusiness.Max(p => p.PROJECT_ENDDATE);
                        if (minDate != null)
                            propertyshopModel.STARTDATE = minDate.Value.ToString("yyyyMMdd");
                        if (maxDate != null)
                            propertyshopModel.ENDDATE = maxDate.Value.ToString("yyyyMMdd");
                    }

                }
            }

            propertyshopModel.OPERATE_DATE = DateTime.Now;
            // Update path. The stored row must exist, and its STAFF_ID and STAFF_NAME are copied
            // over the caller's values, so this path never changes them.
            if (propertyshopModel.PROPERTYSHOP_ID != null)
            {

                string select_cmdText = " WHERE PROPERTYSHOP_ID = " + propertyshopModel.PROPERTYSHOP_ID;
                DataTable dt = biz.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP" + select_cmdText);
                if (dt.Rows.Count > 0)
                {
                    isRecord = false;
                    BindDataRowToModel(dt.Rows[0], oldModel);
                    propertyshopModel.STAFF_ID = oldModel.STAFF_ID;
                    propertyshopModel.STAFF_NAME = oldModel.STAFF_NAME;
                    propertyshopModel.OPERATE_DATE = DateTime.Now;
                    cmdText = OperationDataHelper<PROPERTYSHOPModel>.GetTableExcuteSQL(propertyshopModel, 1, tableName, colName, seqString, SpecialColumn, filelds, select_cmdText);
                    //更新
                }
                else
                {
                    jr.Message = "操作记录不存在";
                    return jr;
                }
            }
            else
            {

                // Insert path. Any active row (state not 0) for the same asset and shop is retired
                // first. Passing a null shop-row id makes DeletePROPERTYSHOP retire every such
                // row, not only the first. OPERATOR_ID must be set, because .Value on null throws
                // InvalidOperationException.
                string select_cmdText = " WHERE PROPERTYSHOP_STATE!=0 AND  PROPERTYASSETS_ID = " + propertyshopModel.PROPERTYASSETS_ID + " AND SERVERPARTSHOP_ID=" + propertyshopModel.SERVERPARTSHOP_ID;
                DataTable dt = biz.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP" + select_cmdText);
                if (dt.Rows.Count > 0)
                {
                    BindDataRowToModel(dt.Rows[0], oldModel);
                    // With isRecord false, the difference between the retired row and the new one
                    // is logged by SQLStringLog below. DeletePROPERTYSHOP is called with isLog
                    // false so it writes no log of its own.
                    isRecord = false;
                    string returType = "";
                    PROPERTYSHOPHelper.DeletePROPERTYSHOP(transaction, oldModel.PROPERTYASSETS_ID, null, oldModel.SERVERPARTSHOP_ID, propertyshopModel.OPERATOR_ID.Value, propertyshopModel.OPERATOR_NAME, null, ref returType, false);
                }

                //新增
                ret = biz.ExecuteDataTable("SELECT " + seqString + ".NEXTVAL FROM DUAL").Rows[0][0].TryParseToInt();
                
                propertyshopModel.PROPERTYSHOP_ID = ret;
                propertyshopModel.CREATE_DATE = DateTime.Now;
                cmdText = OperationDataHelper<PROPERTYSHOPModel>.GetTableExcuteSQL(propertyshopModel, 0, tableName, colName, seqString, SpecialColumn, filelds);

            }

            // Exactly one statement runs here: the update or the insert built above.
            biz.ExecuteNonQuery(cmdText);

            // A diff log is written when an earlier row existed, whether updated or replaced, and
            // only if something changed. A fresh insert logs "更新:[Create]改为[]，", keyed by the
            // asset id, with OPERATE_TYPE "新增".
            if (!isRecord)
            {
                string log = SQLStringLog(oldModel, propertyshopModel);
                if (!String.IsNullOrEmpty(log))
                {
                    biz.ExecuteNonQuery(log);
                }
            }
            else if (ret > 0)
            {
                string log = SQLStringFormatFun(propertyshopModel.PROPERTYASSETS_ID.Value, "更新", "更新", "Create", "", propertyshopModel.OPERATOR_ID.Value, propertyshopModel.OPERATOR_NAME, 1);
                biz.ExecuteNonQuery(log);
            }

            jr.Data = propertyshopModel;
            jr.Success = true;
            return jr;
        }
        /// <summary>
        /// 删除门店
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="PROPERTYSHOPId"></param>
        /// <returns></returns>
        public static bool DeletePROPERTYSHOP(Transaction transaction, int? PROPERTYASSETSID, int? PROPERTYSHOPId, int? SERVERPARTSHOP_ID, int operateId, string operateName, int? state, ref string message, bool isLog = true)
        {
            // Soft delete: matching rows get state 0 and the operator fields instead of being
            // removed. The asset id is required and must be non-zero; the shop-row id and shop id
            // narrow the match only when positive.
            bool result = false;
            HIGHWAYPROINST biz = new HIGHWAYPROINST(transaction);
            string whereSql = "";
            if (!PROPERTYASSETSID.HasValue || PROPERTYASSETSID.Value == 0)
            {
                message = "资产内码不能为空";
                return false;
            }

            whereSql = " WHERE PROPERTYASSETS_ID = " + PROPERTYASSETSID;
            if (PROPERTYSHOPId.HasValue && PROPERTYSHOPId.Value > 0)
            {
                whereSql += " AND PROPERTYSHOP_ID = " + PROPERTYSHOPId;
            }
            if (SERVERPARTSHOP_ID.HasValue && SERVERPARTSHOP_ID.Value > 0)
            {
                whereSql += " AND SERVERPARTSHOP_ID = " + SERVERPARTSHOP_ID;
            }
            // A null or 0 state means "every row not already retired", so calling twice never
            // touches rows that are already 0.
            if (state.HasValue && state.Value != 0)
            {
                whereSql += " AND PROPERTYSHOP_STATE = " + state;
            }
            else
            {
                whereSql += " AND PROPERTYSHOP_STATE !=0 ";
            }

            // operateId is written as a quoted literal, and the operator name is escaped.
            string cmdText = "UPDATE HIGHWAY_STORAGE.T_PROPERTYSHOP SET PROPERTYSHOP_STATE = 0,OPERATOR_ID='" + operateId + "',OPERATOR_NAME='" + EscapeSql(operateName) + "' " + whereSql;
            // The result is true only when rows changed and isLog is set, so with isLog false it
            // returns false even after a successful update. The log always records "有效" to "无效",
            // whatever the earlier state was.
            if (biz.ExecuteNonQuery(cmdText) > 0 && isLog)
            {
                string cmdLog = SQLStringFormatFun(PROPERTYASSETSID.Value, "PROPERTYSHOP_STATE", "状态", "有效", "无效", operateId, operateName, 2);
                biz.ExecuteNonQuery(cmdLog);
                result = true;
            }
            return result;
        }

        public static bool UpdatePROPERTYSHOPStatus(Transaction transaction, int operateId, string operateName, int? ServerpartID, int? ServerpartShopID, int state = 0)
        {
            // Both ids must be positive, otherwise the method returns false without touching the
            // database. The lookup has no state filter, and only the first row found is updated,
            // by its own PROPERTYSHOP_ID.
            bool result = false;
            if (ServerpartID.HasValue && ServerpartShopID.HasValue && ServerpartID.Value > 0 && ServerpartShopID.Value > 0)
            {
                HIGHWAYPROINST biz = new HIGHWAYPROINST(transaction);
                PROPERTYSHOPModel oldModel = new PROPERTYSHOPModel();
                string cmdText = " WHERE SERVERPART_ID = " + ServerpartID + " AND SERVERPARTSHOP_ID=" + ServerpartShopID;
                DataTable dt = biz.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PROPERTYSHOP " + cmdText);
                if (dt.Rows.Count > 0)
                {
                    BindDataRowToModel(dt.Rows[0], oldModel);
                    string updateCmd = "UPDATE HIGHWAY_STORAGE.T_PROPERTYSHOP SET PROPERTYSHOP_STATE = " + state + ",OPERATOR_ID='" + operateId + "',OPERATOR_NAME='" + EscapeSql(operateName) + "'  WHERE PROPERTYSHOP_ID = " + oldModel.PROPERTYSHOP_ID;
                    if (biz.ExecuteNonQuery(updateCmd) > 0)
                    {

                        // The stored row's PROPERTYASSETS_ID and PROPERTYSHOP_STATE must be
                        // non-null, because .Value is read on both. Old and new states are logged
                        // as text through GetStates_Desc.
                        string cmdLog = SQLStringFormatFun(oldModel.PROPERTYASSETS_ID.Value, "PROPERTYSHOP_STATE", "状态", GetStates_Desc(oldModel.PROPERTYSHOP_STATE.Value), GetStates_Desc(state), operateId, operateName, 2);
                        biz.ExecuteNonQuery(cmdLog);
                        result = true;
                    }
                }
                else
                {
                    // No matching row counts as success: there is nothing whose status needs
                    // changing.
                    result = true;
                }

            }


            return result;
        }
        #region Log


        /// <summary>
        /// InsertData原表
        /// </summary>
        /// <param name="id">原表ID</param>
        /// <param name="opType">操作类型 如：更新</param>
        /// <param name="desc">信息描述 如：更新了名称</param>
        /// <param name="opValue">字段操作前信息 如：用户名：["UserName":"admin"]</param>
        /// <param name="opNewValue">字段操作后信息  如：用户名：["UserName":"admin1"]</param>     
        /// <param name="operateId">操作员ID</param>
        /// <param name="operateName">操作员姓名</param>
        /// <param name="changeType">操作类型  1:新增、2:修改 3：删除</param>
        public static string SQLStringFun(int id, string opType, string desc, string opValue, string opNewValue, int operateId, string operateName, int changeType = 2)
        {
            // The sequence value and SYSDATE come from the database. id, changeType and operateId
            // are inserted as quoted text. TABLE_ID holds whatever id the caller passes; every
            // caller here passes a PROPERTYASSETS_ID.
            return string.Format(@"INSERT INTO HIGHWAY_STORAGE.T_PROPERTYASSETSLOG 
                        (PROPERTYASSETSLOG_ID,TABLE_NAME,TABLE_ID,CHANGE_TYPE,OPERATE_DATE,OPERATE_DESC,OPERATE_TYPE,OPERATE_VALUE,OPERATE_NEWVALUE,OPERATE_ID,OPERATE_NAME)
                    VALUES 
                        (HIGHWAY_STORAGE.SEQ_PROPERTYASSETSLOG.NEXTVAL,'{0}','{1}','{2}',SYSDATE,'{3}','{4}','{5}','{6}','{7}','{8}')",
                 "T_PROPERTYSHOP", id, changeType, EscapeSql(desc), EscapeSql(opType), EscapeSql(opValue), EscapeSql(opNewValue), operateId, EscapeSql(operateName));
        }
        /// <summary>
        /// 变更INSERT INTO表语句
        /// </summary>
        /// <param name="id">一般为主键</param>
        /// <param name="opField">字段</param>
        /// <param name="desc">字段信息</param>
        /// <param name="opValue">操作前的值</param>
        /// <param name="opNewValue">操作后的值</param>
        /// <param name="changeType">操作状态 1:新增、2:修改 3：删除</param>
        private static string SQLStringFormatFun(int id, string opField, string desc, string opValue, string opNewValue, int operateId, string operateName, int changeType = 2)
        {
            // Builds a one-field log. For example, field "PROPERTYSHOP_STATE", desc "状态", values
            // "有效" and "无效" give the description "状态:[有效]改为[无效]，" and the JSON
            // {"PROPERTYSHOP_STATE":"有效"} and {"PROPERTYSHOP_STATE":"无效"}.
            Dictionary<string, string> dictOldValue = new Dictionary<string, string>();
            Dictionary<string, string> dictNewValue = new Dictionary<string, string>();
            desc += ":[" + opValue + "]改为[" + opNewValue + "]，";

            dictOldValue.Add(opField, opValue);
            dictNewValue.Add(opField, opNewValue);
            string emName = "修改";
            if (changeType == 1)
            {
                emName = "新增";
            }
            else if (changeType == 3)
            {
                emName = "删除";
            }
            // changeType only chooses the OPERATE_TYPE text. It is not forwarded, so the
            // CHANGE_TYPE column gets SQLStringFun's default of 2.
            return SQLStringFun(id, emName, desc, JsonConvert.SerializeObject(dictOldValue), JsonConvert.SerializeObject(dictNewValue), operateId, operateName);
        }

        /// <summary>
        /// 获取变更信息
        /// </summary>
        /// <param name="opField"></param>
        /// <param name="desc"></param>
        /// <param name="opValue"></param>
        /// <param name="opNewValue"></param>
        /// <param name="logMessage"></param>
        /// <param name="oldList"></param>
        /// <param name="newList"></param>
        /// <returns></returns>
        private static string GetLogMessage(string opField, string desc, string opValue, string opNewValue, ref string logMessage, ref Dictionary<string, string> oldList, ref Dictionary<string, string> newList)
        {
            // Appends one "desc:[old]改为[new]，" fragment and records the field in both
            // dictionaries. Dictionary.Add throws on a repeated key, so each field may be passed
            // only once per log.
            logMessage = logMessage + desc + ":[" + opValue + "]改为[" + opNewValue + "]，";

            oldList.Add(opField, opValue);
            newList.Add(opField, opNewValue);
            return logMessage;
        }

        /// <summary>
        /// 对象变更时生成INSERT INTO 日志表的语句
        /// </summary>
        /// <param name="model"></param>
        /// <param name="newModel"></param>
        /// <returns></returns>
        private static string SQLStringLog(PROPERTYSHOPModel model, PROPERTYSHOPModel newModel)
        {
            Dictionary<string, string> dictOldValue = new Dictionary<string, string>();
            Dictionary<string, string> dictNewValue = new Dictionary<string, string>();
            string logMessage = string.Empty;
            // The old row's PROPERTYASSETS_ID and the new model's OPERATOR_ID must be set, because
            // .Value throws on null.
            int id = model.PROPERTYASSETS_ID.Value;
            int operateId = newModel.OPERATOR_ID.Value;
            string operateName = newModel.OPERATOR_NAME;
            if (model.PROPERTYASSETS_ID != newModel.PROPERTYASSETS_ID)
            {
                GetLogMessage("PROPERTYASSETS_ID", "资产编码", model.PROPERTYASSETS_ID.ToString(), newModel.PROPERTYASSETS_ID.ToString(), ref logMessage, ref dictOldValue, ref dictNewValue);
            }

            if (model.SERVERPARTSHOP_ID != newModel.SERVERPARTSHOP_ID)
            {
                GetLogMessage("SERVERPARTSHOP_ID", "门店编码", model.SERVERPARTSHOP_ID.ToString(), newModel.SERVERPARTSHOP_ID.ToString(), ref logMessage, ref dictOldValue, ref dictNewValue);
            }

            // Dates that differ as text are compared again as parsed dates, so two spellings of
            // the same day are not logged. A failed TryParse yields DateTime.MinValue, so two
            // different unparseable strings compare equal and are not logged either.
            if (model.STARTDATE != newModel.STARTDATE)
            {
                DateTime d = DateTime.Now.Date;
                DateTime dNew = d;
                DateTime.TryParse(model.STARTDATE, out d);
                DateTime.TryParse(newModel.STARTDATE, out dNew);
                if (d.Date != dNew.Date)
                {
                    GetLogMessage("STARTDATE", "开始时间", model.STARTDATE, newModel.STARTDATE, ref logMessage, ref dictOldValue, ref dictNewValue);
                }
            }
            if (model.ENDDATE != newModel.ENDDATE)
            {
                DateTime d = DateTime.Now.Date;
                DateTime dNew = d;
                DateTime.TryParse(model.ENDDATE, out d);
                DateTime.TryParse(newModel.ENDDATE, out dNew);
                if (d.Date != dNew.Date)
                {
                    GetLogMessage("ENDDATE", "结束时间", model.ENDDATE, newModel.ENDDATE, ref logMessage, ref dictOldValue, ref dictNewValue);
                }
            }

            if (model.PROPERTYSHOP_STATE != newModel.PROPERTYSHOP_STATE)
            {
                GetLogMessage("PROPERTYSHOP_STATE", "状态", GetStates_Desc(model.PROPERTYSHOP_STATE), GetStates_Desc(newModel.PROPERTYSHOP_STATE), ref logMessage, ref dictOldValue, ref dictNewValue);
            }
            if (model.PROPERTYSHOP_DESC != newModel.PROPERTYSHOP_DESC)
            {
                // A remark change is logged only when both old and new remarks are non-empty, so
                // adding or clearing a remark leaves no log entry.
                if (!String.IsNullOrEmpty(model.PROPERTYSHOP_DESC) && !String.IsNullOrEmpty(newModel.PROPERTYSHOP_DESC))
                {
                    GetLogMessage("PROPERTYSHOP_DESC", "备注", model.PROPERTYSHOP_DESC, newModel.PROPERTYSHOP_DESC, ref logMessage, ref dictOldValue, ref dictNewValue);
                }
            }
            // Returns an empty string when no field changed; SynchroPROPERTYSHOP then runs no log
            // statement.
            if (dictOldValue.Count > 0 || dictNewValue.Count > 0)
            {
                return SQLStringFun(id, "修改", logMessage, JsonConvert.SerializeObject(dictOldValue), JsonConvert.SerializeObject(dictNewValue), operateId, operateName, 2);
            }
            return "";
        }

        /// <summary>
        /// Only 1 maps to "有效". Null, 0 and every other value, such as the 2 set in
        /// SynchroPROPERTYSHOP, map to "无效".
        /// </summary>
        private static string GetStates_Desc(int? states)
        {
            string desc = "无效";
            if (states == null) return desc;

            switch (states.Value)
            {
                case 0: desc = "无效"; break;
                case 1: desc = "有效"; break;
            }

            return desc;
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // null becomes an empty string, and each single quote is doubled, so a'b becomes a''b
            // inside a quoted SQL literal.
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}

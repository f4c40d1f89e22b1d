/*
 * Reads, maps, saves and deletes rows of the SHOPROYALTY table through storage objects created on
 * the passed Transaction, building the SQL text by string concatenation. The list method combines
 * a generated WHERE clause with ID lists and a date-range overlap test. It then filters by
 * keyword, sorts and pages in memory, maps each row with BindDataRowToModel and sets
 * SEPARATE_STATE from matching SHOPROYALTYDETAIL rows. The save method first recomputes NATUREDAY
 * and DAILY_AMOUNT on the model, then issues an update or an insert keyed by a sequence value. The
 * delete method copies the row to a history table and zeroes a state flag in three related tables
 * before removing the row.
 */
using AlsaRen.Common.Model;
using SuperMap.RealEstate;
using SuperMap.RealEstate.Contract.Storage.Business;
using SuperMap.RealEstate.Contract.Storage.Interface;
using SuperMap.RealEstate.Contract.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.Linq;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Stateless static helpers; every method works only on the Transaction and the models or IDs
    /// it is given.
    /// </summary>
    public class SHOPROYALTYHelper
    {
        /// <summary>
        /// 获取统计辅助分开界面查询信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<SHOPROYALTYModel> GetSHOPROYALTYList(SuperMap.RealEstate.ServiceModel.Transaction transaction, AlsaRen.Common.Model.SearchModel<SHOPROYALTYSearchModel> searchModel)
        {
            // Delegates to the counting overload and discards the total row count it reports.
            int tempTotalCount = 0;
            return GetSHOPROYALTYList(transaction, ref tempTotalCount, searchModel);
        }

        public static List<SHOPROYALTYModel> GetSHOPROYALTYList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, AlsaRen.Common.Model.SearchModel<SHOPROYALTYSearchModel> searchModel)
        {
            List<SHOPROYALTYModel> objList = new List<SHOPROYALTYModel>();
            string whereSql = "";
            string keyWord = "";
            // isSeparate enables the SEPARATE_STATE lookup further down; it is set only together
            // with splitlist, so splitlist is non-null whenever isSeparate is true.
            bool isSeparate = false;
            //获取登记特约关联分成集合
            List<SHOPROYALTYDETAILModel> splitlist = null;
            // With no SearchParameter the query has no WHERE clause and every row's SEPARATE_STATE
            // ends up false.
            if (searchModel.SearchParameter != null)
            {

                //where条件
                whereSql = OperationDataHelper<SHOPROYALTYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SHOPROYALTY_IDS", "BUSINESSPROJECT_IDS","SEPARATE_STATE" });
                //添加IN查询
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.SHOPROYALTY_IDS))
                {
                    // The three names excluded from GetWhereSQL are handled here by hand or not at
                    // all; the ID string goes through FilterIdList, so "3, 7,x" becomes
                    // "SHOPROYALTY_ID IN (3,7)".
                    whereSql += (whereSql == "" ? "" : " AND ") + "SHOPROYALTY_ID IN (" + FilterIdList(searchModel.SearchParameter.SHOPROYALTY_IDS) + ")";
                }
                if (!string.IsNullOrWhiteSpace(searchModel.SearchParameter.BUSINESSPROJECT_IDS))
                {
                    whereSql += (whereSql == "" ? "" : " AND ") + "BUSINESSPROJECT_ID IN (" + FilterIdList(searchModel.SearchParameter.BUSINESSPROJECT_IDS) + ")";
                }
                //执行日期
                if (searchModel.SearchParameter.STARTDATESearch.HasValue)
                {
                    // The two search dates select records whose STARTDATE..ENDDATE range overlaps
                    // the searched range: a record that ends on or after the search start and
                    // starts on or before the search end qualifies. The date text comes from
                    // ToShortDateString and Oracle reads it with the mask YYYY/MM/DD.
                    whereSql += (whereSql == "" ? "" : " AND ") + "ENDDATE >= TO_DATE('" + searchModel.SearchParameter.STARTDATESearch.Value.ToShortDateString() + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.ENDDATESearch.HasValue)
                {
                    whereSql += (whereSql == "" ? "" : " AND ") + "STARTDATE <= TO_DATE('" + searchModel.SearchParameter.ENDDATESearch.Value.ToShortDateString() + "','YYYY/MM/DD')";
                }
                if (whereSql != "")
                {
                    // The " WHERE " prefix is added only after all conditions are joined, so an
                    // empty parameter set yields a bare SELECT.
                    whereSql = " WHERE " + whereSql;
                }
                //如果查询项里面有关联BUSINESSPROJECT_ID，REGISTERCOMPACT_ID
                if (searchModel.SearchParameter.BUSINESSPROJECT_ID != null || searchModel.SearchParameter.REGISTERCOMPACT_ID != null)
                {
                    // Loads up to 9999 active (state 1) detail rows for the given business project
                    // or register compact; a royalty row is marked separated when any of them
                    // points to its SHOPROYALTY_ID.
                    isSeparate = true;
                    SearchModel<SHOPROYALTYDETAILSearchModel> detailSearchModel = new SearchModel<SHOPROYALTYDETAILSearchModel>()
                    {
                        SearchParameter = new SHOPROYALTYDETAILSearchModel
                        {
                            BUSINESSPROJECT_ID = searchModel.SearchParameter.BUSINESSPROJECT_ID,
                            REGISTERCOMPACT_ID = searchModel.SearchParameter.REGISTERCOMPACT_ID,
                            SHOPROYALTYDETAIL_STATE = 1
                        },
                        PageIndex = 1,
                        PageSize = 9999
                    };
                    splitlist = SHOPROYALTYDETAILHelper.GetSHOPROYALTYDETAILList(transaction, detailSearchModel);
                }
            }
            //查询条件生成
            SHOPROYALTY objShoproyalty = new SHOPROYALTY(transaction);
            // All matching rows are fetched here; keyword filtering, sorting and paging happen
            // afterwards on the DataTable in memory.
            DataTable dt = objShoproyalty.ExecuteDataTable("SELECT * FROM " + SHOPROYALTY.METADATA.FULL_NAME + whereSql, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string strField in searchModel.keyWord.Key.Split(','))
                {
                    // Key holds comma-separated column names, and each one is tested with LIKE
                    // against Value with its single quotes doubled. For example, Key
                    // "EXPENSE_NAME,SERVERPARTSHOP_NAME" and Value "rent" give "EXPENSE_NAME like
                    // '%rent%' or SERVERPARTSHOP_NAME like '%rent%'". A null Value turns into an
                    // empty string through the + "" concatenation.
                    keyWord += (keyWord == "" ? "" : " or ") + strField + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (keyWord != "")
            {
                dt.DefaultView.RowFilter = keyWord;
            }
            if (string.IsNullOrWhiteSpace(searchModel.SortStr))
            {
                // Without a sort string the rows are ordered by business project and then by end
                // date; the default is written back into searchModel, so the caller sees it
                // afterwards.
                searchModel.SortStr = "BUSINESSPROJECT_ID,ENDDATE";
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view, so TotalCount counts rows after
            // the keyword filter but before paging.
            dt = dt.DefaultView.ToTable();
            TotalCount = dt.Rows.Count;
            // Paging is delegated to CommonHelper with the caller's PageSize and PageIndex; only
            // the returned page is mapped to models.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                //赋值
                SHOPROYALTYModel item = new SHOPROYALTYModel();
                BindDataRowToModel(dr, item);
                //判断业务项目是否已登记
                if (isSeparate && splitlist.Exists(o => o.SHOPROYALTY_ID == item.SHOPROYALTY_ID))
                {
                    item.SEPARATE_STATE = true;
                }
                else
                {
                    item.SEPARATE_STATE = false;
                }
                objList.Add(item);
            }
            return objList;
        }

        /// <summary>
        /// 过滤逗号分隔的ID串，只保留整数
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string FilterIdList(string ids)
        {
            List<string> idList = new List<string>();
            foreach (string strId in ids.Split(','))
            {
                int tempId;
                // Each piece is trimmed and kept only if it parses as an int, and it is re-emitted
                // from the parsed value, so " 05" becomes "5" and "a" is dropped.
                if (int.TryParse(strId.Trim(), out tempId))
                {
                    idList.Add(tempId.ToString());
                }
            }
            // When nothing parses, the result is "NULL" and the clause becomes "IN (NULL)", which
            // matches no row in SQL, rather than an empty "IN ()".
            return idList.Count > 0 ? string.Join(",", idList) : "NULL";
        }

        /// <summary>
        /// 辅助分成实体
        /// </summary>
        /// <param name="drSHOPROYALTY"></param>
        /// <param name="shoproyaltyModel"></param>
        public static void BindDataRowToModel(DataRow drSHOPROYALTY, SHOPROYALTYModel shoproyaltyModel)
        {


            // DBNull.ToString() returns an empty string, so a null numeric or date column leaves
            // the matching model property untouched instead of reaching Convert, while string
            // columns below receive "" for null. Every column named here must exist in the row,
            // because the DataRow indexer throws for an unknown column name.
            if (drSHOPROYALTY["SHOPROYALTY_ID"].ToString() != "")
            {
                shoproyaltyModel.SHOPROYALTY_ID = Convert.ToInt32(drSHOPROYALTY["SHOPROYALTY_ID"]);
            }
            if (drSHOPROYALTY["REGISTERCOMPACT_ID"].ToString() != "")
            {
                shoproyaltyModel.REGISTERCOMPACT_ID = Convert.ToInt32(drSHOPROYALTY["REGISTERCOMPACT_ID"]);
            }
            if (drSHOPROYALTY["BUSINESSPROJECT_ID"].ToString() != "")
            {
                shoproyaltyModel.BUSINESSPROJECT_ID = Convert.ToInt32(drSHOPROYALTY["BUSINESSPROJECT_ID"]);
            }
            if (drSHOPROYALTY["MERCHANTS_ID"].ToString() != "")
            {
                shoproyaltyModel.MERCHANTS_ID = Convert.ToInt32(drSHOPROYALTY["MERCHANTS_ID"]);
            }
            shoproyaltyModel.SERVERPARTSHOP_ID = drSHOPROYALTY["SERVERPARTSHOP_ID"].ToString();
            shoproyaltyModel.SERVERPARTSHOP_NAME = drSHOPROYALTY["SERVERPARTSHOP_NAME"].ToString();
            shoproyaltyModel.FEWTHYEAR = drSHOPROYALTY["FEWTHYEAR"].ToString();
            if (drSHOPROYALTY["BUSINESS_TYPE"].ToString() != "")
            {
                // BUSINESS_TYPE and SHOPROYALTY_STATE are converted to Int16, the other integer
                // columns to Int32, and the amounts and ratios to Double.
                shoproyaltyModel.BUSINESS_TYPE = Convert.ToInt16(drSHOPROYALTY["BUSINESS_TYPE"]);
            }
            if (drSHOPROYALTY["SETTLEMENT_MODES"].ToString() != "")
            {
                shoproyaltyModel.SETTLEMENT_MODES = Convert.ToInt32(drSHOPROYALTY["SETTLEMENT_MODES"]);
            }
            if (drSHOPROYALTY["SETTLEMENT_CYCLE"].ToString() != "")
            {
                shoproyaltyModel.SETTLEMENT_CYCLE = Convert.ToInt32(drSHOPROYALTY["SETTLEMENT_CYCLE"]);
            }
            if (drSHOPROYALTY["STARTDATE"].ToString() != "")
            {
                shoproyaltyModel.STARTDATE = Convert.ToDateTime(drSHOPROYALTY["STARTDATE"]);
            }
            if (drSHOPROYALTY["ENDDATE"].ToString() != "")
            {
                shoproyaltyModel.ENDDATE = Convert.ToDateTime(drSHOPROYALTY["ENDDATE"]);
            }
            if (drSHOPROYALTY["EXPENSE_TYPE"].ToString() != "")
            {
                shoproyaltyModel.EXPENSE_TYPE = Convert.ToInt32(drSHOPROYALTY["EXPENSE_TYPE"]);
            }
            shoproyaltyModel.EXPENSE_NAME = drSHOPROYALTY["EXPENSE_NAME"].ToString();
            if (drSHOPROYALTY["EXPENSE_AMOUNT"].ToString() != "")
            {
                shoproyaltyModel.EXPENSE_AMOUNT = Convert.ToDouble(drSHOPROYALTY["EXPENSE_AMOUNT"]);
            }
            if (drSHOPROYALTY["SHOPROYALTY_STATE"].ToString() != "")
            {
                shoproyaltyModel.SHOPROYALTY_STATE = Convert.ToInt16(drSHOPROYALTY["SHOPROYALTY_STATE"]);
            }
            if (drSHOPROYALTY["RENTFEE"].ToString() != "")
            {
                shoproyaltyModel.RENTFEE = Convert.ToDouble(drSHOPROYALTY["RENTFEE"]);
            }
            if (drSHOPROYALTY["MINTURNOVER"].ToString() != "")
            {
                shoproyaltyModel.MINTURNOVER = Convert.ToDouble(drSHOPROYALTY["MINTURNOVER"]);
            }
            if (drSHOPROYALTY["GUARANTEERATIO"].ToString() != "")
            {
                shoproyaltyModel.GUARANTEERATIO = Convert.ToDouble(drSHOPROYALTY["GUARANTEERATIO"]);
            }
            if (drSHOPROYALTY["EXCESSRATIO"].ToString() != "")
            {
                shoproyaltyModel.EXCESSRATIO = Convert.ToDouble(drSHOPROYALTY["EXCESSRATIO"]);
            }
            if (drSHOPROYALTY["SMOKERATIO"].ToString() != "")
            {
                shoproyaltyModel.SMOKERATIO = Convert.ToDouble(drSHOPROYALTY["SMOKERATIO"]);
            }
            if (drSHOPROYALTY["NATUREDAY"].ToString() != "")
            {
                shoproyaltyModel.NATUREDAY = Convert.ToDouble(drSHOPROYALTY["NATUREDAY"]);
            }
            if (drSHOPROYALTY["PROPERTY_FEE"].ToString() != "")
            {
                shoproyaltyModel.PROPERTY_FEE = Convert.ToDouble(drSHOPROYALTY["PROPERTY_FEE"]);
            }
            if (drSHOPROYALTY["DAILY_AMOUNT"].ToString() != "")
            {
                shoproyaltyModel.DAILY_AMOUNT = Convert.ToDouble(drSHOPROYALTY["DAILY_AMOUNT"]);
            }
        }
        /// <summary>
        /// Returns a fresh model with no fields set, not null, when no row has the given ID.
        /// </summary>
        public static SHOPROYALTYModel GetSHOPROYALTYDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SHOPROYALTYId)
        {
            SHOPROYALTYModel shoproyaltyModel = new SHOPROYALTYModel();
            // The same WHERE text is reused for the detail query below, with the state condition
            // appended.
            string whereSql = "WHERE SHOPROYALTY_ID = " + SHOPROYALTYId.ToString();
            BUSINESSPROJECT objSHOPROYALTY = new BUSINESSPROJECT(transaction);
            // The query runs through a BUSINESSPROJECT storage object's ExecuteDataTable while
            // selecting from the SHOPROYALTY table.
            DataTable dt = objSHOPROYALTY.ExecuteDataTable("SELECT * FROM " + SHOPROYALTY.METADATA.FULL_NAME + " " + whereSql, null);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], shoproyaltyModel);
                //绑定分成
                string strDriSql = "SELECT * FROM " + SHOPROYALTYDETAIL.METADATA.FULL_NAME + " " + whereSql + " AND " + SHOPROYALTYDETAIL.FIELDS.SHOPROYALTYDETAIL_STATE + " = 1";
                DataTable dtDetail = objSHOPROYALTY.ExecuteDataTable(strDriSql, null);
                // SEPARATE_STATE is true when at least one active (state 1) detail row references
                // this royalty.
                if (dtDetail.Rows.Count > 0)
                {
                    shoproyaltyModel.SEPARATE_STATE = true;
                }
                else
                {
                    shoproyaltyModel.SEPARATE_STATE = false;
                }
            }
            return shoproyaltyModel;
        }

        /// <summary>
        /// 编辑辅助分成-集团租/商户租/转铺
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="shoproyaltyModel"></param>
        /// <returns></returns>
        public static bool SynchroSHOPROYALTY(SuperMap.RealEstate.ServiceModel.Transaction transaction, SHOPROYALTYModel shoproyaltyModel)
        {
            //重算天数
            if (shoproyaltyModel.ENDDATE != null && shoproyaltyModel.STARTDATE != null)
            {
                // NATUREDAY counts both end days, so an ENDDATE 400 days after STARTDATE gives
                // 401. It is recomputed from the dates on every save, overriding any value the
                // caller set.
                shoproyaltyModel.NATUREDAY = (shoproyaltyModel.ENDDATE - shoproyaltyModel.STARTDATE).Value.Days + 1;
                //天数大于一年验证
                if(shoproyaltyModel.NATUREDAY>366)
                {
                    // Only spans over 366 days look up the register compact sub-record, so that a
                    // decoration period can be taken out of the day count.
                    var rc = REGISTERCOMPACTSUBHelper.GetRegisterCompactSubDetail(transaction,null, shoproyaltyModel.REGISTERCOMPACT_ID);
                    //判断是否有装修
                    if (rc != null)
                    {
                        // The deduction applies only when the decoration end falls inside the
                        // royalty range; with a null DECORATE_ENDDATE the lifted comparisons are
                        // false and nothing is subtracted.
                        if (rc.DECORATE_ENDDATE >= shoproyaltyModel.STARTDATE && rc.DECORATE_ENDDATE <= shoproyaltyModel.ENDDATE)
                        {
                            // The deducted days run inclusively from the later of
                            // DECORATE_STARTDATE and STARTDATE through DECORATE_ENDDATE. For a
                            // 401-day span where decoration began earlier and ends 30 days after
                            // STARTDATE, 31 days are removed, leaving 370.
                            shoproyaltyModel.NATUREDAY -= (rc.DECORATE_ENDDATE - ((rc.DECORATE_STARTDATE > shoproyaltyModel.STARTDATE) ? rc.DECORATE_STARTDATE : shoproyaltyModel.STARTDATE)).Value.Days + 1;
                        }
                    }
                }
            }

            //租金除以天数重算日租金
            if (shoproyaltyModel.NATUREDAY != null)
            {
                if (shoproyaltyModel.RENTFEE != null)
                {
                    // RENTFEE is multiplied by 10000 before being spread over the days. For
                    // example, RENTFEE 36.5 over 365 days gives 365000 / 365 = 1000 per day, which
                    // is then passed to RealEstate_Extend.Round with 2.
                    shoproyaltyModel.DAILY_AMOUNT = RealEstate_Extend.Round((shoproyaltyModel.RENTFEE * 10000 / shoproyaltyModel.NATUREDAY).Value, 2);
                }
                else if (shoproyaltyModel.MINTURNOVER != null && shoproyaltyModel.GUARANTEERATIO != null)
                {
                    // Without RENTFEE, the minimum turnover is grossed up by the guarantee ratio,
                    // read as a percentage, before the division. MINTURNOVER 10 with
                    // GUARANTEERATIO 20 over 365 days gives 100000 / 0.2 / 365 ≈ 1369.86. If
                    // neither branch applies, DAILY_AMOUNT keeps its incoming value.
                    shoproyaltyModel.DAILY_AMOUNT = RealEstate_Extend.Round((shoproyaltyModel.MINTURNOVER * 10000 / (shoproyaltyModel.GUARANTEERATIO / 100) / shoproyaltyModel.NATUREDAY).Value, 2);
                }
            }

            //拼接所需实体赋值类容
            List<string> unValiKeyList = new List<string>();
            // These three property names go to the SQL generator as its key list; they are the
            // same names excluded from GetWhereSQL in the list method.
            unValiKeyList.Add("SEPARATE_STATE");
            unValiKeyList.Add("SHOPROYALTY_IDS");
            unValiKeyList.Add("BUSINESSPROJECT_IDS");

            //方法参数
            string tableName = SHOPROYALTY.METADATA.FULL_NAME;
            string fieldPrimaryKey = SHOPROYALTY.FIELDS.SHOPROYALTY_ID;
            string tablePrimarySequence = SHOPROYALTY.METADATA.SEQUENCE_NAME;
            // validateIdDic is passed to the generator empty.
            Dictionary<string, string> validateIdDic = new Dictionary<string, string>();

            SuperMap.RealEstate.Contract.Storage.Business.BUSINESSPROJECT objBUSINESSPROJECT = new BUSINESSPROJECT(transaction);

            string strOperateSql;
            // A set SHOPROYALTY_ID means update, and the row must already exist; otherwise the
            // method returns false without writing anything.
            if (shoproyaltyModel.SHOPROYALTY_ID != null)
            {
                string whereSql = " WHERE " + SHOPROYALTY.FIELDS.SHOPROYALTY_ID + " = " + shoproyaltyModel.SHOPROYALTY_ID;
                DataTable dt = objBUSINESSPROJECT.ExecuteDataTable("SELECT * FROM " + SHOPROYALTY.METADATA.FULL_NAME + whereSql, null);
                //如果已存在
                if (dt.Rows.Count > 0)
                {
                    // The update SQL reuses the WHERE clause from the existence check just above.
                    strOperateSql = OperationDataHelper<SHOPROYALTYModel>.GetTableExcuteSQL(shoproyaltyModel, ExcuteType.Update, tableName, fieldPrimaryKey, tablePrimarySequence, validateIdDic, unValiKeyList, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a new record the next value of the table's sequence is fetched first and
                // stored in the model, so the insert SQL carries it and the caller can read the
                // new ID afterwards.
                DataTable dtId = objBUSINESSPROJECT.ExecuteDataTable("SELECT " + tablePrimarySequence + ".NEXTVAL FROM DUAL", null);
                shoproyaltyModel.SHOPROYALTY_ID = Convert.ToInt32(dtId.Rows[0][0]);
                strOperateSql = OperationDataHelper<SHOPROYALTYModel>.GetTableExcuteSQL(shoproyaltyModel, ExcuteType.Save, tableName, fieldPrimaryKey, tablePrimarySequence, validateIdDic, unValiKeyList);
            }



            //执行SQL
            objBUSINESSPROJECT.ExecuteNonQuery(strOperateSql, null);
            // Returns true once the statement has run; the method catches nothing, so an exception
            // from ExecuteNonQuery reaches the caller.
            return true;
        }
        /// <summary>
        /// 删除辅助分成
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SHOPROYALTYId"></param>
        /// <returns></returns>
        public static bool DeleteSHOPROYALTY(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SHOPROYALTYId)
        {
            // Stays false for a null ID or when Select finds no row, and nothing is changed in
            // either case.
            var result = false;
            if (SHOPROYALTYId != null)
            {
                SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY objShoproyalty = new SuperMap.RealEstate.Contract.Storage.Business.SHOPROYALTY(transaction);
                objShoproyalty.SHOPROYALTY_ID = SHOPROYALTYId;
                // Select loads the stored row, and its BUSINESSPROJECT_ID is then used in the
                // three UPDATE statements below.
                if (objShoproyalty.Select())
                {
                    //保存历史
                    string strSql = "INSERT INTO CONTRACT_HISTORY.T_SHOPROYALTY SELECT * FROM CONTRACT_STORAGE.T_SHOPROYALTY WHERE SHOPROYALTY_ID = " + SHOPROYALTYId.ToString();
                    // The history copy is taken before any update or delete, so the archived row
                    // holds the values as they were.
                    objShoproyalty.ExecuteNonQuery(strSql, null);
                    //将登记特约关联分成状态设为作废
                    strSql = string.Format(@"UPDATE CONTRACT_STORAGE.T_SHOPROYALTYDETAIL SET SHOPROYALTYDETAIL_STATE = 0 
                        WHERE BUSINESSPROJECT_ID = {0} AND SHOPROYALTY_ID = "
                        , objShoproyalty.BUSINESSPROJECT_ID) + SHOPROYALTYId.ToString();
                    // Each of the following updates matches on both the loaded BUSINESSPROJECT_ID
                    // and this SHOPROYALTY_ID, and sets a state or validity flag to 0 rather than
                    // deleting the related rows.
                    objShoproyalty.ExecuteNonQuery(strSql, null);
                    //将自动计算免租免息清0
                    strSql = string.Format(@"UPDATE CONTRACT_STORAGE.T_REVENUECONFIRM SET REVENUE_VALID = 0 
                        WHERE BUSINESSPROJECT_ID = {0} AND SHOPROYALTY_ID = "
                        , objShoproyalty.BUSINESSPROJECT_ID) + SHOPROYALTYId.ToString();
                    objShoproyalty.ExecuteNonQuery(strSql, null);
                    //分摊作废类型
                    strSql = string.Format(@"UPDATE PLATFORM_DASHBOARD.T_BUSINESSPROJECTSPLIT SET BUSINESSPROJECTSPLIT_STATE = 0 
                        WHERE BUSINESSPROJECT_ID = {0} AND SHOPROYALTY_ID = "
                        , objShoproyalty.BUSINESSPROJECT_ID) + SHOPROYALTYId.ToString();
                    objShoproyalty.ExecuteNonQuery(strSql, null);

                    // The royalty row itself is removed last, after its history copy and the
                    // related updates have run on the same transaction.
                    objShoproyalty.Delete();
                    result = true;
                }
            }
            return result;
        }
    }
}

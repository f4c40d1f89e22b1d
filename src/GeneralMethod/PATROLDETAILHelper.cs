/*
 * Reads, writes and soft-deletes rows of HIGHWAY_STORAGE.T_PATROLDETAIL through a HIGHWAYPROINST
 * built on the caller's transaction, so every statement joins whatever transaction the caller
 * opened. GetPATROLDETAILList filters in the database through the generic WHERE builder, then
 * applies the keyword filter, sort and paging in memory. Both it and GetPATROLDETAILDetail map
 * rows with BindDataRowToModel. SynchroPATROLDETAIL updates when PATROLDETAIL_ID is set and the
 * row exists, and otherwise inserts with a key drawn from SEQ_PATROLDETAIL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using RealEstate = SuperMap.RealEstate;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and share no fields, so calls need no set-up and can be made in any
    /// order.
    /// </summary>
    public class PATROLDETAILHelper
    {
        #region 获取列表
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<PATROLDETAILModel> GetPATROLDETAILList(RealEstate.ServiceModel.Transaction transaction, ref int TotalCount,
            SearchModel<PATROLDETAILModel> searchModel)
        {
            List<PATROLDETAILModel> list = new List<PATROLDETAILModel>();
            string whereSql = "";
            string keyWordSql = "";
            if (searchModel.SearchParameter != null)
            {
                // Every database filter comes from the generic builder, and the WHERE prefix is
                // added only when it returns a non-empty condition.
                whereSql = OperationDataHelper<PATROLDETAILModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "");
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }

            string sql = "SELECT * FROM HIGHWAY_STORAGE.T_PATROLDETAIL" + whereSql;
            DataTable dt = new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(sql);

            #region 关键字查询
            // Each comma-separated column name in Key becomes a LIKE test on the same Value,
            // joined with or, and single quotes in Value are doubled for the RowFilter literal.
            // For example, Key PATROL_POSITION,PATROL_SITUATION with Value x gives PATROL_POSITION
            // like '%x%' or PATROL_SITUATION like '%x%'.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    keyWordSql += (keyWordSql == "" ? "" : " or ") + key + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            #endregion

            if (keyWordSql != "")
            {
                dt.DefaultView.RowFilter = keyWordSql;
            }

            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable on the filtered, sorted view builds a new table in that order.
            dt = dt.DefaultView.ToTable();

            // Counted before paging, so TotalCount is the number of all matching rows, not just
            // those on the returned page.
            TotalCount = dt.Rows.Count;

            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dt.Rows)
            {
                PATROLDETAILModel patroldetailModel = new PATROLDETAILModel();
                BindDataRowToModel(dr, patroldetailModel);
                list.Add(patroldetailModel);
            }
            return list;
        }
        #endregion

        #region 实体赋值
        /// <summary>
        /// Integer columns go through TryParseToInt, index and state through TryParseToShort, and
        /// RECORD_DATE through TryParseToDateTime. Each is parsed only when the cell text is
        /// non-empty, so a DBNull leaves the property unset. Text columns are copied directly, and
        /// a DBNull becomes an empty string. Every column read here must exist in the row, or the
        /// indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drPATROLDETAIL, PATROLDETAILModel patroldetailModel)
        {
            if (drPATROLDETAIL["PATROLDETAIL_ID"].ToString() != "")
            {
                patroldetailModel.PATROLDETAIL_ID = drPATROLDETAIL["PATROLDETAIL_ID"].TryParseToInt();
            }
            if (drPATROLDETAIL["PATROL_ID"].ToString() != "")
            {
                patroldetailModel.PATROL_ID = drPATROLDETAIL["PATROL_ID"].TryParseToInt();
            }
            patroldetailModel.PATROL_POSITION = drPATROLDETAIL["PATROL_POSITION"].ToString();
            patroldetailModel.PATROL_SITUATION = drPATROLDETAIL["PATROL_SITUATION"].ToString();
            patroldetailModel.RECTIFICATION_PERIOD = drPATROLDETAIL["RECTIFICATION_PERIOD"].ToString();
            patroldetailModel.RECTIFICATION_RESULT = drPATROLDETAIL["RECTIFICATION_RESULT"].ToString();
            patroldetailModel.PATROLDETAIL_URL = drPATROLDETAIL["PATROLDETAIL_URL"].ToString();
            patroldetailModel.PATROLDEAL_URL = drPATROLDETAIL["PATROLDEAL_URL"].ToString();
            if (drPATROLDETAIL["PATROLDETAIL_INDEX"].ToString() != "")
            {
                patroldetailModel.PATROLDETAIL_INDEX = drPATROLDETAIL["PATROLDETAIL_INDEX"].TryParseToShort();
            }
            if (drPATROLDETAIL["PATROLDETAIL_STATE"].ToString() != "")
            {
                patroldetailModel.PATROLDETAIL_STATE = drPATROLDETAIL["PATROLDETAIL_STATE"].TryParseToShort();
            }
            if (drPATROLDETAIL["RECORD_DATE"].ToString() != "")
            {
                patroldetailModel.RECORD_DATE = drPATROLDETAIL["RECORD_DATE"].TryParseToDateTime();
            }
            patroldetailModel.PATROLDETAIL_DESC = drPATROLDETAIL["PATROLDETAIL_DESC"].ToString();
        }
        #endregion


        #region 获取对象
       /// <summary>
        /// 获取对象
        /// </summary>
        /// <param name="PATROLDETAILId"></param>
        /// <returns></returns>
        public static PATROLDETAILModel GetPATROLDETAILDetail(RealEstate.ServiceModel.Transaction transaction, int PATROLDETAILId)
        {
            // A new, empty model is returned when no row matches, never null, so callers should
            // check PATROLDETAIL_ID.
            PATROLDETAILModel patroldetailModel = new PATROLDETAILModel();
            string whereSql = "WHERE PATROLDETAIL_ID = " + PATROLDETAILId;
            string sql = "SELECT * FROM HIGHWAY_STORAGE.T_PATROLDETAIL " + whereSql;
            DataTable dt = new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteDataTable(sql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], patroldetailModel);
            }
            return patroldetailModel;
        }

        #endregion

        #region 同步数据
        /// <summary>
        /// 同步数据
        /// </summary>
        /// <param name="patroldetailModel"></param>
        /// <returns>成功结果</returns>
        public static bool SynchroPATROLDETAIL(RealEstate.ServiceModel.Transaction transaction, PATROLDETAILModel patroldetailModel)
        {
            // Stays true throughout; the only false return is the missing-row case in the update
            // branch below.
            bool IsSuccess = true;
            string strSql;
            #region 初始化
            List<string> listSearchKey = new List<string>();
            // Both collections stay empty for this table and are passed to GetTableExcuteSQL as
            // they are.
            Dictionary<string, string> controlNeedTranslate = new Dictionary<string, string>();

            string tableName = "HIGHWAY_STORAGE.T_PATROLDETAIL";
            string keyName = "PATROLDETAIL_ID";
            string seqName = "SEQ_PATROLDETAIL";

            RealEstate.HighWay.Storage.Business.HIGHWAYPROINST highwayproinstBLL =
                new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            #endregion

            // A set ID means update: the row is looked up, and an update (mode 1) is built with
            // the same WHERE clause. If the row is missing, the method returns false without
            // writing.
            if (patroldetailModel.PATROLDETAIL_ID.HasValue)
            {
                string whereSql = " WHERE PATROLDETAIL_ID = " + patroldetailModel.PATROLDETAIL_ID.ToString();
                DataTable dt = highwayproinstBLL.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_PATROLDETAIL" + whereSql);
                if (dt.Rows.Count > 0)
                {
                    strSql = OperationDataHelper<PATROLDETAILModel>.GetTableExcuteSQL(patroldetailModel, 1, tableName,
                        keyName, seqName, controlNeedTranslate, listSearchKey, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A missing ID means insert: the next SEQ_PATROLDETAIL value is read and written
                // to the model before the insert (mode 0) is built, so the caller's model ends up
                // with the new key.
                DataTable dtSeq = highwayproinstBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL");
                patroldetailModel.PATROLDETAIL_ID = dtSeq.Rows[0][0].TryParseToInt();
                strSql = OperationDataHelper<PATROLDETAILModel>.GetTableExcuteSQL(patroldetailModel, 0, tableName,
                    keyName, seqName, controlNeedTranslate, listSearchKey, "");
            }

            highwayproinstBLL.ExecuteNonQuery(strSql);

            return IsSuccess;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        public static bool DeletePATROLDETAIL(RealEstate.ServiceModel.Transaction transaction, int? PATROLDETAILId)
        {
            bool IsSuccess = false;
            if (PATROLDETAILId.HasValue)
            {
                // Soft delete: the row stays and PATROLDETAIL_STATE is set to 0. Returns true only
                // if an ID was given and at least one row changed.
                string sql = "UPDATE HIGHWAY_STORAGE.T_PATROLDETAIL SET PATROLDETAIL_STATE = 0 WHERE PATROLDETAIL_ID = " + PATROLDETAILId;
                if (new RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction).ExecuteNonQuery(sql) > 0)
                {
                    IsSuccess = true;
                }
            }
            return IsSuccess;
        }
        #endregion
    }

}

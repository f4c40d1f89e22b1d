/*
 * Reads rows of HIGHWAY_STORAGE.T_SERVERPARTSHOPCRT into SERVERPARTSHOPCRTModel objects and saves
 * one model as an insert or an update, using a HIGHWAYPROINST on the caller's transaction. The
 * list query builds a WHERE clause from the search parameter, then filters by keyword, sorts and
 * pages in memory, with every row mapped by BindDataRowToModel. The save path updates only an
 * existing row and takes new ids from SEQ_SERVERPARTSHOPCRT.
 */
using AlsaRen.Common.Model;
using System;
using System.Collections.Generic;
using System.Data;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using AlsaRen.Common.GeneralMethod;
// SERVERPARTSHOPCRT表
namespace AlsaRen.Common.GeneralMethod
{
    public class SERVERPARTSHOPCRTHelper
    {
        /// <summary>
        /// 根据查询条件查询并转化为List类型
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<SERVERPARTSHOPCRTModel> GetSERVERPARTSHOPCRTList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTSHOPCRTModel> searchModel)
        {
            List<SERVERPARTSHOPCRTModel> serverpartshopcrtlist = new List<SERVERPARTSHOPCRTModel>();
            string tmpWhere = "", Filter = "";
            if (searchModel.SearchParameter != null)
            {
                // Every condition comes from GetWhereSQL here; unlike the service-part info query
                // there is no extra IN list added.
                tmpWhere = OperationDataHelper<SERVERPARTSHOPCRTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);

                if (tmpWhere != "")
                    tmpWhere = " WHERE " + tmpWhere;
            }
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // tmpWhere starts with a space when set, so it is joined straight onto the table name.
            DataTable tbSERVERPARTSHOPCRT = HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOPCRT" + tmpWhere, null);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string k in searchModel.keyWord.Key.Split(','))
                {
                    // Each name in the comma list adds one LIKE term joined by "or", with single
                    // quotes in the value doubled, for example Key "NODENAME,SHOPCODE" and Value
                    // "a" give "NODENAME like '%a%' or SHOPCODE like '%a%'".
                    Filter += (Filter == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (Filter != "")
            {
                tbSERVERPARTSHOPCRT.DefaultView.RowFilter = Filter;
            }
            tbSERVERPARTSHOPCRT.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered, sorted rows into a new table for the count and the
            // paging.
            tbSERVERPARTSHOPCRT = tbSERVERPARTSHOPCRT.DefaultView.ToTable();

            // The count covers all rows that pass the keyword filter, taken before paging trims
            // them to one page.
            TotalCount = tbSERVERPARTSHOPCRT.Rows.Count;

            tbSERVERPARTSHOPCRT = CommonHelper.GetDataTableWithPageSize(tbSERVERPARTSHOPCRT, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drSERVERPARTSHOPCRTRow in tbSERVERPARTSHOPCRT.Rows)
            {
                SERVERPARTSHOPCRTModel serverpartshopcrtModel = new SERVERPARTSHOPCRTModel();

                BindDataRowToModel(drSERVERPARTSHOPCRTRow, serverpartshopcrtModel);

                serverpartshopcrtlist.Add(serverpartshopcrtModel);
            }

            return serverpartshopcrtlist;
        }

        /// <summary>
        /// 获取模型内容
        /// </summary>
        /// <param name="drSERVERPARTSHOPCRT"></param>
        /// <param name="serverpartshopcrtModel"></param>
        public static void BindDataRowToModel(DataRow drSERVERPARTSHOPCRT, SERVERPARTSHOPCRTModel serverpartshopcrtModel)
        {
            //将DataRow赋值给serverpartshopcrtModel
            if (drSERVERPARTSHOPCRT["SERVERPARTSHOPCRT_ID"].ToString() != "")
            {
                // The id is copied only when the column has text, so a DBNull leaves it null, and
                // unparsable text becomes 0.
                serverpartshopcrtModel.SERVERPARTSHOPCRT_ID = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTSHOPCRT["SERVERPARTSHOPCRT_ID"], 0);
            }
            // Text columns are copied without a check, so a DBNull becomes an empty string.
            serverpartshopcrtModel.NODECODE = (drSERVERPARTSHOPCRT["NODECODE"]).ToString();
            serverpartshopcrtModel.NODENAME = (drSERVERPARTSHOPCRT["NODENAME"]).ToString();
            serverpartshopcrtModel.COUNTERCODE = (drSERVERPARTSHOPCRT["COUNTERCODE"]).ToString();
            serverpartshopcrtModel.COUNTERNAME = (drSERVERPARTSHOPCRT["COUNTERNAME"]).ToString();
            serverpartshopcrtModel.SERVERPART_CODE = (drSERVERPARTSHOPCRT["SERVERPART_CODE"]).ToString();
            serverpartshopcrtModel.SHOPCODE = (drSERVERPARTSHOPCRT["SHOPCODE"]).ToString();
            if (drSERVERPARTSHOPCRT["DATA_TYPE"].ToString() != "")
            {
                serverpartshopcrtModel.DATA_TYPE = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTSHOPCRT["DATA_TYPE"], 0);
            }
            if (drSERVERPARTSHOPCRT["STAFF_ID"].ToString() != "")
            {
                serverpartshopcrtModel.STAFF_ID = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTSHOPCRT["STAFF_ID"], 0);
            }
            serverpartshopcrtModel.STAFF_NAME = (drSERVERPARTSHOPCRT["STAFF_NAME"]).ToString();
            if (drSERVERPARTSHOPCRT["OPERATE_DATE"].ToString() != "")
            {
                // OPERATE_DATE is parsed only when it has text, so a NULL date leaves the property
                // at its default.
                serverpartshopcrtModel.OPERATE_DATE = TypeParseExtenions.TryParseToDateTime(drSERVERPARTSHOPCRT["OPERATE_DATE"]);
            }
        }

        /// <summary>
        /// 根据SERVERPARTSHOPCRT_ID查询各节点明细模型数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static SERVERPARTSHOPCRTModel GetSERVERPARTSHOPCRTDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SERVERPARTSHOPCRTId)
        {
            // A new model is returned even when no row matches, so a missing row shows up as a
            // null SERVERPARTSHOPCRT_ID.
            SERVERPARTSHOPCRTModel serverpartshopcrtModel = new SERVERPARTSHOPCRTModel();

            // The id is an int, so the clause can only contain a number.
            string tmpWhere = "WHERE SERVERPARTSHOPCRT_ID = " + SERVERPARTSHOPCRTId;
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            DataTable tbSERVERPARTSHOPCRT = HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOPCRT " + tmpWhere, null);

            // Only the first row is mapped; the id condition is expected to match at most one row.
            if (tbSERVERPARTSHOPCRT.Rows.Count > 0)
            {
                DataRow drSERVERPARTSHOPCRT = tbSERVERPARTSHOPCRT.Rows[0];

                BindDataRowToModel(drSERVERPARTSHOPCRT, serverpartshopcrtModel);
            }
            return serverpartshopcrtModel;
        }


        /// <summary>
        /// 插入/更新
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool SynchroSERVERPARTSHOPCRT(SuperMap.RealEstate.ServiceModel.Transaction transaction, SERVERPARTSHOPCRTModel serverpartshopcrtModel)
        {
            bool result = true;

            //定义Table元素值
            List<string> lstIgnoreUpdateCols = new List<string>();
            Dictionary<string, string> dicColumnReplace = new Dictionary<string, string>();
            // No column is put in the ignore list here, so the generator is given an empty list
            // and an empty replace map.
            string tablename = "HIGHWAY_STORAGE.T_SERVERPARTSHOPCRT", primarykey = "SERVERPARTSHOPCRT_ID", seq = "SEQ_SERVERPARTSHOPCRT", sqlStr;
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            //意外情况（不存在ID报错）
            if (serverpartshopcrtModel.SERVERPARTSHOPCRT_ID.HasValue)
            {
                //如果有ID，判断Table是否存在该数据、数据行数不等于0，则为更新操作
                string tmpWhere = " WHERE SERVERPARTSHOPCRT_ID = " + serverpartshopcrtModel.SERVERPARTSHOPCRT_ID.ToString();
                // An update is built only when the row exists; an id with no matching row returns
                // false and nothing is written.
                if (HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTSHOPCRT" + tmpWhere, null).Rows.Count > 0)
                {
                    sqlStr = OperationDataHelper<SERVERPARTSHOPCRTModel>.GetTableExcuteSQL(serverpartshopcrtModel, ExcuteMode.Update, tablename, primarykey, seq, dicColumnReplace, lstIgnoreUpdateCols, tmpWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //根据序列获取下个值
                DataTable tbSEQ_SERVERPARTSHOPCRT = HIGHWAYPROINST.ExecuteDataTable("SELECT " + seq + ".NEXTVAL FROM DUAL", null);
                // The new sequence value is stored in the model before the INSERT is built, so the
                // caller sees the assigned id afterwards; an unparsable value becomes 0.
                serverpartshopcrtModel.SERVERPARTSHOPCRT_ID = (int?)TypeParseExtenions.TryParseToInt(tbSEQ_SERVERPARTSHOPCRT.Rows[0][0], 0);

                sqlStr = OperationDataHelper<SERVERPARTSHOPCRTModel>.GetTableExcuteSQL(serverpartshopcrtModel, ExcuteMode.Insert, tablename, primarykey, seq, dicColumnReplace, lstIgnoreUpdateCols);
            }
            // Both branches reach here with sqlStr set; true is returned after the statement runs
            // on the caller's transaction.
            HIGHWAYPROINST.ExecuteNonQuery(sqlStr, null);
            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool DeleteSERVERPARTSHOPCRT(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SERVERPARTSHOPCRTId)
        {
            bool result = false;
            return result;
        }

    }
}

/*
 * Reads and writes rows of SELLER_STORAGE.T_BID_GOODS through a SELLERPROINST bound to the
 * caller's Transaction. The list query filters in SQL with a WHERE clause built from the search
 * parameter, then narrows, sorts and pages the rows in memory before mapping each one with
 * BindDataRowToModel, which the detail lookup also uses. The write method chooses update or insert
 * by whether the model carries an id, and an insert first draws the id from a sequence.
 */
using System.Collections.Generic;
using System.Data;
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// BIDGOODSHelper 数据操作类
    /// </summary>
    public class BIDGOODSHelper
    {
        #region 操作接口
        /// <summary>
        /// 得到投标产品分页列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount">总行数（返回值）</param>
        /// <param name="searchModel">查询条件模型</param>
        /// <returns>投标产品列表</returns>
        public static List<BIDGOODSModel> GetBID_GOODSList(Transaction transaction, ref int TotalCount, SearchModel<BIDGOODSModel> searchModel)
        {
            List<BIDGOODSModel> list = new List<BIDGOODSModel>();
            string condition = "";
            string keyFilter = "";
            if (searchModel.SearchParameter != null)
            {
                // The WHERE keyword is added only when the generated condition is non-empty, so an
                // empty parameter model selects the whole table.
                condition = OperationDataHelper<BIDGOODSModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType);
                if (condition != "")
                {
                    condition = " WHERE " + condition;
                }
            }
            // The table name has no trailing space because the condition, when present, already
            // starts with one.
            DataTable dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_BID_GOODS" + condition, null);
            // The keyword search runs in memory on the DataView after the database query, not in
            // SQL.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] key = searchModel.keyWord.Key.Split(',');
                // Doubling single quotes stops a quote in the keyword, such as in it's, from
                // ending the filter's string literal. Prefixing "" turns a null Value into an
                // empty string.
                string keyValue = ("" + searchModel.keyWord.Value).Replace("'", "''");

                for (int i = 0; i < key.Length; i++)
                {
                    // With Key "COMMODITY_NAME,COMMODITY_BARCODE" and Value "milk", the filter
                    // becomes "COMMODITY_NAME like '%milk%' or COMMODITY_BARCODE like '%milk%'",
                    // so a row passes if any one listed column matches.
                    keyFilter += (keyFilter == "" ? "" : " or ") + key[i] + " like '%" + keyValue + "%'";
                }
            }
            if (keyFilter != "")
            {
                dt.DefaultView.RowFilter = keyFilter;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies only the filtered rows in sorted order, so the count below and the
            // paging both see the narrowed, ordered set.
            dt = dt.DefaultView.ToTable();
            // The count is taken before paging, so TotalCount is the number of all matching rows
            // rather than the size of one page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dt.Rows)
            {
                BIDGOODSModel model = new BIDGOODSModel();
                BindDataRowToModel(dr, model);
                list.Add(model);
            }

            return list;
        }
        /// <summary>
        /// 将数据行绑定到实体上
        /// </summary>
        /// <param name="drBID_GOODS">数据行</param>
        public static void BindDataRowToModel(DataRow drBID_GOODS, BIDGOODSModel bid_goodsModel)
        {
            // DBNull.ToString() yields "", so these checks leave the model's id fields unset when
            // the column is null.
            if (drBID_GOODS["BID_GOODS_ID"].ToString() != "")
            {
                bid_goodsModel.BID_GOODS_ID = drBID_GOODS["BID_GOODS_ID"].TryParseToInt();
            }
            if (drBID_GOODS["BID_ID"].ToString() != "")
            {
                bid_goodsModel.BID_ID = drBID_GOODS["BID_ID"].TryParseToInt();
            }
            if (drBID_GOODS["SELLERCOMMODITY_ID"].ToString() != "")
            {
                bid_goodsModel.SELLERCOMMODITY_ID = drBID_GOODS["SELLERCOMMODITY_ID"].TryParseToInt();
            }
            // Text columns are copied as strings, and a null column becomes "".
            bid_goodsModel.COMMODITY_NAME = drBID_GOODS["COMMODITY_NAME"].ToString();
            bid_goodsModel.COMMODITY_UNIT = drBID_GOODS["COMMODITY_UNIT"].ToString();
            bid_goodsModel.COMMODITY_RULE = drBID_GOODS["COMMODITY_RULE"].ToString();
            bid_goodsModel.IMAGE_URL = drBID_GOODS["IMAGE_URL"].ToString();
            bid_goodsModel.COMMODITY_DESC = drBID_GOODS["COMMODITY_DESC"].ToString();
            bid_goodsModel.COMMODITY_BARCODE = drBID_GOODS["COMMODITY_BARCODE"].ToString();
            bid_goodsModel.SELLER_ID = drBID_GOODS["SELLER_ID"].TryParseToInt();

        }


        /// <summary>
        /// 获取投标产品详细信息
        /// </summary>
        /// <param name="transaction">事务ID</param>
        /// <param name="BID_GOODSId">投标产品ID</param>
        /// <returns></returns>
        public static BIDGOODSModel GetBID_GOODSDetail(Transaction transaction, int BID_GOODSId)
        {
            BIDGOODSModel model = new BIDGOODSModel();
            // The id is an int, so the concatenated condition can contain only digits and an
            // optional minus sign.
            string condition = "WHERE BID_GOODS_ID = " + BID_GOODSId;
            DataTable dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_BID_GOODS " + condition, null);
            // When no row matches, an empty model with no id is returned instead of null, so
            // callers must check BID_GOODS_ID.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }

        /// <summary>
        /// 插入/更新投标产品
        /// </summary>
        /// <param name="transaction">事务对象</param>
        /// <param name="bid_goodsModel">投标产品实体</param>
        /// <returns></returns>
        public static bool SynchroBID_GOODS(Transaction transaction, BIDGOODSModel bid_goodsModel)
        {
            bool MethodResult = true;
            string sql;
            List<string> ModelFilters = new List<string>();
            Dictionary<string, string> ModelFeildRelation = new Dictionary<string, string>();
            //数据表
            string tablename = "SELLER_STORAGE.T_BID_GOODS";
            // 主键名称
            string keyName = "BID_GOODS_ID";
            // 主键值
            int keyValue = 0;
            //Seq名称
            string seqName = "SEQ_BID_GOODS";
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST myBLL = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            // These names go to GetTableExcuteSQL as the filter list. They include "children" and
            // other names that BindDataRowToModel never reads from a column.
            ModelFilters.Add("SELLERCOMMODITYTYPE_ID");
            ModelFilters.Add("SELLERCOMMODITYTYPE_IDS");
            ModelFilters.Add("SELLERCOMMODITYTYPE_NAME");
            ModelFilters.Add("BID_SUPPLIER_ID");
            ModelFilters.Add("COMMODITY_OFFER");
            ModelFilters.Add("DUTY_PARAGRAPH");
            ModelFilters.Add("IMAGE_URL_1");
            ModelFilters.Add("BID_RESULT");
            ModelFilters.Add("COMMODITY_OFFER_WIN");
            ModelFilters.Add("children");

            // A model that carries an id is always treated as an update. It never falls back to an
            // insert, even if no row with that id exists.
            if (bid_goodsModel.BID_GOODS_ID.HasValue)
            {//更新
                //检测条件（如有不满足条件验证，直接return false）
                string condition = " WHERE BID_GOODS_ID = " + bid_goodsModel.BID_GOODS_ID;
                DataTable dtBIDNUM = myBLL.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_BID_GOODS" + condition, null);
                // The row must already exist. If it does not, the method returns false and writes
                // nothing.
                if (dtBIDNUM.Rows.Count > 0)
                {
                    // Mode 1 with the same WHERE condition builds the update statement, while the
                    // insert branch passes mode 0 and no condition.
                    sql = OperationDataHelper<BIDGOODSModel>.GetTableExcuteSQL(bid_goodsModel, 1, tablename, keyName, seqName, ModelFeildRelation, ModelFilters, condition);

                }
                else
                {
                    return false;
                }
            }
            else
            {//插入
                // NEXTVAL FROM DUAL draws one new value from the sequence on each insert call.
                DataTable dtGetSeq = myBLL.ExecuteDataTable("SELECT " + seqName + ".NEXTVAL FROM DUAL", null);
                keyValue = dtGetSeq.Rows[0][0].TryParseToInt();
                // The new id is written into the caller's model before the SQL is built, so the
                // insert carries the key and the caller can read the new id afterwards.
                bid_goodsModel.BID_GOODS_ID = keyValue;//得到主键
                sql = OperationDataHelper<BIDGOODSModel>.GetTableExcuteSQL(bid_goodsModel, 0, tablename, keyName, seqName, ModelFeildRelation, ModelFilters,"");
            }
            // The statement runs inside the caller's transaction, and committing it is left to the
            // caller.
            myBLL.ExecuteNonQuery(sql, null);
            return MethodResult;
        }
        /// <summary>
        /// 删除投标产品
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="BID_GOODSId">投标产品标识</param>
        /// <returns></returns>
        public static bool DeleteBID_GOODS(Transaction transaction, int? BID_GOODSId)
        {
            bool MethodResult = false;
            if (BID_GOODSId.HasValue)
            {
            }
            else
            {
                MethodResult = false;
            }
            return MethodResult;

        }
        #endregion
    }
}

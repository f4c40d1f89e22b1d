/*
 * Reads, saves and matches bid supplier rows in SELLER_STORAGE.T_BID_SUPPLIER through a
 * SELLERPROINST bound to the caller's Transaction. All reads end in BindDataRowToModel, and all
 * writes go through SynchroBID_SUPPLIER, which inserts or updates depending on whether
 * BID_SUPPLIER_ID is set. SupplierSetBidSupplier and OwnerSubmitBidSupplier save a batch of rows
 * first and only then move a related record forward: the RT bid supplier record gets state 2000,
 * or the bid gets state 9000. ImportBidSupplier only fills commodity ids from barcodes and writes
 * nothing.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class BIDSUPPLIERHelper
    {
        #region T_BID_SUPPLIER
        /// <summary>
        /// 查询竞标供应商表信息列表
        /// </summary>
        public static List<BIDSUPPLIERModel> GetBID_SUPPLIERList(Transaction transaction, ref int TotalCount, SearchModel<BIDSUPPLIERModel> searchModel)
        {
            List<BIDSUPPLIERModel> recordList = new List<BIDSUPPLIERModel>();
            SELLERPROINST sellerProinstBLL = new SELLERPROINST(transaction);
            string whereSql = "";
            string keyWordSql = "";
          
            if (searchModel.SearchParameter != null)
            {
                // The search parameters become a SQL condition, with MinimumPrice left out; if no
                // condition results, no WHERE is added and the whole table is loaded.
                whereSql = OperationDataHelper<BIDSUPPLIERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "MinimumPrice" });
                if (whereSql != "")
                {
                    whereSql = " WHERE " + whereSql;
                }
            }
            string sql = "SELLER_STORAGE.T_BID_SUPPLIER";
            DataTable dt = sellerProinstBLL.ExecuteDataTable("SELECT * FROM " + sql + whereSql);

            // Key holds comma-separated column names, and each one becomes a LIKE clause joined by
            // "or". For example, Key "SUPPLIER_NAME,IMAGE_URL" with Value "abc" gives
            // "SUPPLIER_NAME like '%abc%' or IMAGE_URL like '%abc%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] lstLike = searchModel.keyWord.Key.Split(',');
                foreach (string like in lstLike)
                {
                    keyWordSql = keyWordSql + ((keyWordSql == "") ? "" : " or ") + like + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keyWordSql != "")
            {
                // The keyword filter runs in memory on the DataView, after the database query, so
                // its syntax is DataView expression syntax and not SQL.
                dt.DefaultView.RowFilter = keyWordSql;
            }
            dt.DefaultView.Sort = searchModel.SortStr;
            // ToTable materializes the filtered and sorted view, so the count and paging below see
            // only matching rows in the requested order.
            dt = dt.DefaultView.ToTable();
            // The total is taken before paging, so it counts every matching row and not just the
            // returned page.
            TotalCount = dt.Rows.Count;
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drBID_SUPPLIER in dt.Rows)
            {
                BIDSUPPLIERModel bid_supplierModel = new BIDSUPPLIERModel();
                BindDataRowToModel(drBID_SUPPLIER, bid_supplierModel);
                recordList.Add(bid_supplierModel);
            }
            return recordList;
        }
        /// <summary>
        /// DBNull.ToString() is an empty string, so each empty check leaves a nullable field unset
        /// for NULL columns; every named column must exist in the row or the indexer throws.
        /// </summary>
        public static void BindDataRowToModel(DataRow drBID_SUPPLIER, BIDSUPPLIERModel bid_supplierModel)
        {
            if (drBID_SUPPLIER["BID_SUPPLIER_ID"].ToString() != "")
            {
                bid_supplierModel.BID_SUPPLIER_ID = drBID_SUPPLIER["BID_SUPPLIER_ID"].TryParseToInt();
            }
            if (drBID_SUPPLIER["BID_ID"].ToString() != "")
            {
                bid_supplierModel.BID_ID = drBID_SUPPLIER["BID_ID"].TryParseToInt();
            }
            if (drBID_SUPPLIER["SUPPLIER_ID"].ToString() != "")
            {
                bid_supplierModel.SUPPLIER_ID = drBID_SUPPLIER["SUPPLIER_ID"].TryParseToInt();
            }
            // String columns are copied without a check, so NULL values become empty strings.
            bid_supplierModel.SUPPLIER_NAME = drBID_SUPPLIER["SUPPLIER_NAME"].ToString();
            if (drBID_SUPPLIER["SELLERCOMMODITY_ID"].ToString() != "")
            {
                bid_supplierModel.SELLERCOMMODITY_ID = drBID_SUPPLIER["SELLERCOMMODITY_ID"].TryParseToInt();
            }
            if (drBID_SUPPLIER["COMMODITY_OFFER"].ToString() != "")
            {
                bid_supplierModel.COMMODITY_OFFER = drBID_SUPPLIER["COMMODITY_OFFER"].TryParseToDouble();
            }
            if (drBID_SUPPLIER["DUTY_PARAGRAPH"].ToString() != "")
            {
                bid_supplierModel.DUTY_PARAGRAPH = drBID_SUPPLIER["DUTY_PARAGRAPH"].TryParseToDouble();
            }
            if (drBID_SUPPLIER["STAFF_ID"].ToString() != "")
            {
                bid_supplierModel.STAFF_ID = drBID_SUPPLIER["STAFF_ID"].TryParseToInt();
            }
            if (drBID_SUPPLIER["OPERATE_DATE"].ToString() != "")
            {
                bid_supplierModel.OPERATE_DATE = drBID_SUPPLIER["OPERATE_DATE"].TryParseToDateTime();
            }
            bid_supplierModel.IMAGE_URL = drBID_SUPPLIER["IMAGE_URL"].ToString();
            bid_supplierModel.SELLER_ID = drBID_SUPPLIER["SELLER_ID"].TryParseToInt();
            if (drBID_SUPPLIER["BID_RESULT"].ToString() != "")
            {
                bid_supplierModel.BID_RESULT = drBID_SUPPLIER["BID_RESULT"].TryParseToInt();
            }
            if (drBID_SUPPLIER["COMMODITY_OFFER_WIN"].ToString() != "")
            {
                bid_supplierModel.COMMODITY_OFFER_WIN = drBID_SUPPLIER["COMMODITY_OFFER_WIN"].TryParseToInt();
            }

        }

        /// <summary>
        /// 查询竞标供应商表信息
        /// </summary>
        public static BIDSUPPLIERModel GetBID_SUPPLIERDetail(Transaction transaction, int BID_SUPPLIERId)
        {
            // When no row matches, the result is a new, empty model and not null, so callers must
            // check BID_SUPPLIER_ID to detect absence.
            BIDSUPPLIERModel bid_supplierModel = new BIDSUPPLIERModel();
            SELLERPROINST sellerProinstBLL = new SELLERPROINST(transaction);
            string whereSql = "WHERE BID_SUPPLIER_ID = " + BID_SUPPLIERId;
            string sql = "SELLER_STORAGE.T_BID_SUPPLIER";
            DataTable dt = sellerProinstBLL.ExecuteDataTable("SELECT * FROM " + sql + " " + whereSql);
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], bid_supplierModel);
            }
            return bid_supplierModel;
        }

        /// <summary>
        /// 添加竞标供应商表信息
        /// </summary>
        public static bool SynchroBID_SUPPLIER(Transaction transaction, BIDSUPPLIERModel bid_supplierModel)
        {
            // Stays true unless an update targets a missing row; exceptions from the queries
            // propagate to the caller.
            bool resultValue = true;

            List<string> needExceptColumn = new List<string>();
            Dictionary<string, string> typeChangedColumn = new Dictionary<string, string>();
            string tableName = "SELLER_STORAGE.T_BID_SUPPLIER";
            string idColumn = "BID_SUPPLIER_ID";
            string sequence = "SEQ_BID_SUPPLIER";
            SELLERPROINST sellerProinstBLL = new SELLERPROINST(transaction);
            // These model properties are kept out of the generated SQL.
            needExceptColumn.Add("MinimumPrice");
            needExceptColumn.Add("COMMODITY_BARCODE");
            string sql = "";
            // With an id set, the row must already exist; a missing row returns false and nothing
            // is written.
            if (bid_supplierModel.BID_SUPPLIER_ID != null)
            {
                string whereSql = " WHERE BID_SUPPLIER_ID = " + bid_supplierModel.BID_SUPPLIER_ID;
                DataTable dt = sellerProinstBLL.ExecuteDataTable("SELECT * FROM " + tableName + whereSql);//看看数据库中是否存在该条记录
                if (dt.Rows.Count > 0)//存在
                {
                    // Mode 1 builds an update limited by the same WHERE used in the existence
                    // check.
                    sql = OperationDataHelper<BIDSUPPLIERModel>.GetTableExcuteSQL(bid_supplierModel, 1, tableName, idColumn, sequence, typeChangedColumn, needExceptColumn, whereSql);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // With no id, the next value of SEQ_BID_SUPPLIER is read from DUAL and written
                // back into the model before the insert, so the caller's object holds the new key
                // afterwards.
                DataTable dt = sellerProinstBLL.ExecuteDataTable("SELECT " + sequence + ".NEXTVAL FROM DUAL");//生成序列
                bid_supplierModel.BID_SUPPLIER_ID = dt.Rows[0][0].TryParseToInt();
                // Mode 0 builds an insert that uses the id just assigned.
                sql = OperationDataHelper<BIDSUPPLIERModel>.GetTableExcuteSQL(bid_supplierModel, 0, tableName, idColumn, sequence, typeChangedColumn, needExceptColumn);
            }
            sellerProinstBLL.ExecuteNonQuery(sql);
            return resultValue;
        }

        /// <summary>
        ///  获取某竞标下某商品的供应商列表
        /// </summary>
        public static List<BIDSUPPLIERModel> GetBID_SUPPLIERList(Transaction transaction, int BID_ID, int? SUPPLIER_ID, int? SELLERCOMMODITY_ID)
        {
            // Null filters are left out. For example, BID_ID 5, SUPPLIER_ID 3 and a null commodity
            // give "WHERE BID_ID = 5 AND SUPPLIER_ID =3".
            string whereSql = "WHERE BID_ID = " + BID_ID + (SUPPLIER_ID == null ? "" : " AND SUPPLIER_ID =" + SUPPLIER_ID) + (SELLERCOMMODITY_ID == null ? "" : " AND SELLERCOMMODITY_ID =" + SELLERCOMMODITY_ID); ;
            List<BIDSUPPLIERModel> listResult = new List<BIDSUPPLIERModel>();
            SELLERPROINST sellerProinstBLL = new SELLERPROINST(transaction);
            DataTable dt = sellerProinstBLL.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_BID_SUPPLIER " + whereSql);
            foreach (DataRow drBID_SUPPLIER in dt.Rows)
            {
                BIDSUPPLIERModel m_BID_SUPPLIERModel = new BIDSUPPLIERModel();
                BindDataRowToModel(drBID_SUPPLIER, m_BID_SUPPLIERModel);
                listResult.Add(m_BID_SUPPLIERModel);
            }
            return listResult;
        }


        /// <summary>
        /// 供应商列表设定竞标供应商
        /// </summary>
        public static bool SupplierSetBidSupplier(Transaction transaction, List<BIDSUPPLIERModel> bid_supplierModel_list)
        {
            bool resultValue = true;
            // The first element's BID_ID and SUPPLIER_ID stand for the whole list, so the list
            // must be non-empty, or index 0 throws.
            List<BIDSUPPLIERModel> oldBidSupplierModelList = GetBID_SUPPLIERList(transaction, bid_supplierModel_list[0].BID_ID.TryParseToInt(), bid_supplierModel_list[0].SUPPLIER_ID.TryParseToInt(), null);
            bid_supplierModel_list.ForEach(m =>
            {
                // Matching on BID_ID and SELLERCOMMODITY_ID reuses an existing row's key, so
                // saving a commodity again updates that row instead of inserting a second one.
                var model = oldBidSupplierModelList.Where(w => w.BID_ID == m.BID_ID && w.SELLERCOMMODITY_ID == m.SELLERCOMMODITY_ID).FirstOrDefault();
                if (model != null)
                {
                    m.BID_SUPPLIER_ID = model.BID_SUPPLIER_ID;
                }
                if (!SynchroBID_SUPPLIER(transaction, m))//BID_SUPPLIER_ID为主键，若为空则新增，否则为修改
                {
                    resultValue = false;
                    // This return leaves only the current lambda call; ForEach still saves the
                    // remaining items, but the overall result stays false.
                    return;
                }
            });
            if (resultValue == true)
            {
                // Only after every row saved does the RT bid supplier record for this bid and
                // supplier get state 2000; if that record is missing the result is false, although
                // the supplier rows are already written within the transaction.
                RTBIDSUPPLIERModel rtbid_supplierModel = RTBIDSUPPLIERHelper.GetRTBID_SUPPLIERDetail(transaction, bid_supplierModel_list[0].BID_ID.TryParseToInt(), bid_supplierModel_list[0].SUPPLIER_ID.TryParseToInt());
                if (rtbid_supplierModel != null)
                {
                    rtbid_supplierModel.RTBID_SUPPLIER_STATE = 2000;
                    resultValue = RTBIDSUPPLIERHelper.SynchroRTBID_SUPPLIER(transaction, rtbid_supplierModel);
                }
                else
                {
                    resultValue = false;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// 业主提交竞标供应商
        /// </summary>
        public static bool OwnerSubmitBidSupplier(Transaction transaction, int BIDId, int SupplierID)
        {
            // Each of this supplier's rows for the bid is marked BID_RESULT 1 and saved.
            List<BIDSUPPLIERModel> bid_supplierModel_list = GetBID_SUPPLIERList(transaction, BIDId, SupplierID, null);
            bool resultValue = true;
            bid_supplierModel_list.ForEach(m =>
            {
                m.BID_RESULT = 1;
                // One query per row loads every supplier's offer for the same commodity in this
                // bid; the lowest COMMODITY_OFFER becomes the winning offer, and with the default
                // comparer a null offer sorts before any number.
                var minOfferBidSupplierModel = GetBID_SUPPLIERList(transaction, BIDId, null, m.SELLERCOMMODITY_ID).OrderBy(o => o.COMMODITY_OFFER).FirstOrDefault();
                if (minOfferBidSupplierModel != null)
                {
                    m.COMMODITY_OFFER_WIN = minOfferBidSupplierModel.COMMODITY_OFFER;
                }
                // As in SupplierSetBidSupplier, a failed save sets false but does not stop the
                // loop.
                if (!SynchroBID_SUPPLIER(transaction, m))
                {
                    resultValue = false;
                    return;
                }
            });
            if (resultValue == true)
            {
                // The bid itself moves to state 9000 only if all rows saved; a missing bid gives
                // false.
                BIDModel bidModel = BIDHelper.GetBIDDetail(transaction, BIDId, null);
                if (bidModel != null)
                {
                    bidModel.BID_STATE = 9000;
                    resultValue = BIDHelper.SynchroBID(transaction, bidModel);
                }
                else
                {
                    resultValue = false;
                }
            }
            return resultValue;
        }

        /// <summary>
        /// 删除竞标供应商信息表信息
        /// </summary>
        public static bool DeleteBID_SUPPLIER(Transaction transaction, int? BID_SUPPLIERId)
        {
            bool resultValue = false;
            return resultValue;
        }

        //导入供应商报价
        public static List<BIDSUPPLIERModel> ImportBidSupplier(Transaction transaction, int BID_Id, List<BIDSUPPLIERModel> bid_supplierModel_list, out string msg)
        {
            msg = string.Empty;

            int total = 0;

            // All goods of the bid are fetched as one page of up to 9999 rows.
            List<BIDGOODSModel> list = BIDGOODSHelper.GetBID_GOODSList(transaction, ref total
                , new SearchModel<BIDGOODSModel> { SearchParameter = new BIDGOODSModel { BID_ID = BID_Id }, PageIndex = 1, PageSize = 9999 }
                );

            List<string> noBarCode = new List<string>();
            for (int i = 0; i < bid_supplierModel_list.Count; i++)
            {
                BIDSUPPLIERModel supplierModel = bid_supplierModel_list[i];

                // Matching needs exact barcode equality, and goods with an empty barcode never
                // match.
                BIDGOODSModel goodsModel = list.Where(g => !string.IsNullOrEmpty(g.COMMODITY_BARCODE) && g.COMMODITY_BARCODE == supplierModel.COMMODITY_BARCODE).FirstOrDefault();

                if (goodsModel != null)
                {
                    supplierModel.SELLERCOMMODITY_ID = goodsModel.SELLERCOMMODITY_ID;
                }
                else
                {
                    // For an unknown barcode, SELLERCOMMODITY_ID keeps whatever the caller set.
                    noBarCode.Add(supplierModel.COMMODITY_BARCODE);
                }
            }

            if (noBarCode.Count > 0)
            {
                // msg stays empty when every barcode matched; otherwise it lists the unknown
                // barcodes separated by commas.
                msg = "不存在条码为:" + string.Join(",", noBarCode) + "的商品";
            }
            // The same list instance is returned after being changed in place; nothing is saved
            // here, so a caller must save it separately.
            return bid_supplierModel_list;
        }
        #endregion
    }
}

/*
 * Reads, saves and soft-deletes goods custom categories in SELLER_STORAGE.T_GOODSAUTOTYPE. Every
 * method builds a SELLERPROINST on the caller's transaction, so all statements run inside that
 * transaction. Rows are mapped to GOODSAUTOTYPEModel by BindDataRowToModel, except in the tree
 * method, which copies fields inline. Deleting sets GOODSAUTOTYPE_STATUS to 0, and most reads keep
 * only status-1 rows. GetGoodsListByType loads categories through GetGoodsAutoTypeDetailList, then
 * fills each category's CommodityList from normal warehouses (type 1) and raw-material warehouses
 * (type 2).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;

namespace AlsaRen.Common.GeneralMethod.Seller
{
    /// <summary>
    /// 商品自定义类别操作类
    /// </summary>
    public class GOODSAUTOTYPEHelper
    {
        #region 获取商品自定义类别
        /// <summary>
        /// 获取商品自定义类别
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel> GetGOODSAUTOTYPEList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, Model.SearchModel<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel> searchModel)
        {
            List<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel> tempGOODSAUTOTYPEList = new List<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel>();
            //拼接SQL
            string tempSearch = "  ";
            string keyWord = "";
            // When SearchParameter is null, tempSearch stays blank, so the SQL returns every
            // status-1 row before the in-memory keyword filter, sort and paging.
            if (searchModel.SearchParameter != null)
            {
                // SUPPLIER_IDS is excluded from GetWhereSQL because it is a comma list handled
                // below as an IN clause; a non-empty result is prefixed with AND so it joins the
                // fixed status condition.
                tempSearch = OperationDataHelper<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SUPPLIER_IDS" });
                if (tempSearch != "") tempSearch = " AND " + tempSearch;
                // Example: SUPPLIER_IDS "3, x,7" becomes "3,7", giving SUPPLIER_ID IN (3,7); if no
                // piece parses, " AND 1=0" makes the query return no rows instead of silently
                // dropping the filter.
                if (searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString() != "")
                {
                    string supplierIds = JoinIntegerIds(searchModel.SearchParameter.SUPPLIER_IDS.TryParseToString());
                    tempSearch += supplierIds != "" ? " AND SUPPLIER_ID IN (" + supplierIds + ")" : " AND 1=0";
                }
            }
            // Query on the caller's transaction; only GOODSAUTOTYPE_STATUS=1 rows are read, so
            // categories soft-deleted by DeleteGOODSAUTOTYPE never appear here.
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            DataTable dtGOODSAUTOTYPE = sellerprodb.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSAUTOTYPE WHERE GOODSAUTOTYPE_STATUS=1 " + tempSearch);

            //模糊查询多个字段
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key is a comma list of column names, each tested with LIKE on the same
                // Value and joined by OR; Key "GOODSAUTOTYPE_NAME,GOODSAUTOTYPE_CODE" with Value
                // "tea" gives "GOODSAUTOTYPE_NAME like '%tea%' or GOODSAUTOTYPE_CODE like
                // '%tea%'". This is a DataView RowFilter evaluated in memory, not SQL, so each
                // name must be a column of the loaded table.
                foreach (string item in searchModel.keyWord.Key.Split(','))
                {
                    keyWord += (keyWord == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value + "%'";
                }
            }
            if (keyWord != "")
                dtGOODSAUTOTYPE.DefaultView.RowFilter = keyWord;
            //排序
            dtGOODSAUTOTYPE.DefaultView.Sort = searchModel.SortStr;
            dtGOODSAUTOTYPE = dtGOODSAUTOTYPE.DefaultView.ToTable();
            // TotalCount is taken before paging, so it counts all matching rows, not just the
            // returned page.
            TotalCount = dtGOODSAUTOTYPE.Rows.Count;
            // GetDataTableWithPageSize cuts one page out of the sorted table using PageSize and
            // PageIndex.
            dtGOODSAUTOTYPE = CommonHelper.GetDataTableWithPageSize(dtGOODSAUTOTYPE, searchModel.PageSize, searchModel.PageIndex);

            // Rows are mapped in page order, so the list keeps the requested sort.
            foreach (DataRow drGOODSAUTOTYPE in dtGOODSAUTOTYPE.Rows)
            {
                Model.Seller.GOODSAUTOTYPEModel goodsautotype = new Model.Seller.GOODSAUTOTYPEModel();
                BindDataRowToModel(drGOODSAUTOTYPE, goodsautotype);
                tempGOODSAUTOTYPEList.Add(goodsautotype);
            }
            return tempGOODSAUTOTYPEList;
        }

        /// <summary>
        /// Keeps only comma-separated pieces that parse as int after trimming and rewrites them
        /// from the parsed values, so the joined list holds only numbers and commas. Returns an
        /// empty string when nothing parses, which the caller turns into 1=0.
        /// </summary>
        private static string JoinIntegerIds(string ids)
        {
            List<string> values = new List<string>();
            foreach (string item in ids.Split(','))
            {
                int value;
                if (int.TryParse(item.Trim(), out value))
                    values.Add(value.ToString());
            }
            return string.Join(",", values);
        }
        #endregion


        #region 用datarow给商品自定义类别模型赋值
        /// <summary>
        /// 用datarow给商品自定义类别模型赋值
        /// </summary>
        /// <param name="goodsautotypeModel"></param>
        /// <param name="drGOODSAUTOTYPE"></param>
        public static void BindDataRowToModel(System.Data.DataRow drGOODSAUTOTYPE, Model.Seller.GOODSAUTOTYPEModel goodsautotypeModel)
        {
            // Nullable columns are assigned only when their text is non-empty, so a DBNull leaves
            // that model property as it was. String columns are always assigned, and DBNull
            // becomes an empty string.
            if (drGOODSAUTOTYPE["GOODSAUTOTYPE_ID"].ToString() != "")
            {
                goodsautotypeModel.GOODSAUTOTYPE_ID = drGOODSAUTOTYPE["GOODSAUTOTYPE_ID"].TryParseToInt();
            }
            goodsautotypeModel.GOODSAUTOTYPE_CODE = drGOODSAUTOTYPE["GOODSAUTOTYPE_CODE"].ToString();
            goodsautotypeModel.GOODSAUTOTYPE_NAME = drGOODSAUTOTYPE["GOODSAUTOTYPE_NAME"].ToString();
            if (drGOODSAUTOTYPE["GOODSAUTOTYPE_STATUS"].ToString() != "")
            {
                goodsautotypeModel.GOODSAUTOTYPE_STATUS = drGOODSAUTOTYPE["GOODSAUTOTYPE_STATUS"].TryParseToShort();
            }
            if (drGOODSAUTOTYPE["SUPPLIER_ID"].ToString() != "")
            {
                goodsautotypeModel.SUPPLIER_ID = drGOODSAUTOTYPE["SUPPLIER_ID"].TryParseToInt();
            }
            if (drGOODSAUTOTYPE["SELLER_ID"].ToString() != "")
            {
                goodsautotypeModel.SELLER_ID = drGOODSAUTOTYPE["SELLER_ID"].TryParseToInt();
            }
            if (drGOODSAUTOTYPE["GOODSAUTOTYPE_PID"].ToString() != "")
            {
                goodsautotypeModel.GOODSAUTOTYPE_PID = drGOODSAUTOTYPE["GOODSAUTOTYPE_PID"].TryParseToInt();
            }
            if (drGOODSAUTOTYPE["GOODSAUTOTYPE_LEVEL"].ToString() != "")
            {
                goodsautotypeModel.GOODSAUTOTYPE_LEVEL = drGOODSAUTOTYPE["GOODSAUTOTYPE_LEVEL"].TryParseToShort();
            }
            if (drGOODSAUTOTYPE["GOODSAUTOTYPE_ADDTIME"].ToString() != "")
            {
                goodsautotypeModel.GOODSAUTOTYPE_ADDTIME = drGOODSAUTOTYPE["GOODSAUTOTYPE_ADDTIME"].TryParseToDateTime();
            }
            if (drGOODSAUTOTYPE["STAFF_ID"].ToString() != "")
            {
                goodsautotypeModel.STAFF_ID = drGOODSAUTOTYPE["STAFF_ID"].TryParseToInt();
            }
            goodsautotypeModel.STAFF_NAME = drGOODSAUTOTYPE["STAFF_NAME"].ToString();
            if (drGOODSAUTOTYPE["OPERATE_DATE"].ToString() != "")
            {
                goodsautotypeModel.OPERATE_DATE = drGOODSAUTOTYPE["OPERATE_DATE"].TryParseToDateTime();
            }
            goodsautotypeModel.GOODSAUTOTYPE_DESC = drGOODSAUTOTYPE["GOODSAUTOTYPE_DESC"].ToString();
        }
        #endregion

        #region 获取自定义商品类别基本信息
        /// <summary>
        /// 获取自定义商品类别基本信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsAutoTypeId"></param>
        /// <returns></returns>
        public static Model.Seller.GOODSAUTOTYPEModel GetGoodsAutoTypeDetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int goodsAutoTypeId)
        {
            // The model is returned even when no active row has this id, so a missing or deleted
            // category yields a model with nothing bound rather than null.
            Model.Seller.GOODSAUTOTYPEModel model = new Model.Seller.GOODSAUTOTYPEModel();

            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            DataTable dt = sellerprodb.ExecuteDataTable(string.Format("SELECT * FROM SELLER_STORAGE.T_GOODSAUTOTYPE WHERE GOODSAUTOTYPE_STATUS=1 AND GOODSAUTOTYPE_ID={0}", goodsAutoTypeId));
            // Only the first row is bound if several match.
            if (dt.Rows.Count > 0)
            {
                BindDataRowToModel(dt.Rows[0], model);
            }
            return model;
        }
        #endregion

        #region 获取商品类型
        /// <summary>
        /// 获取商品类型
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsAutoTypeCodes"></param>
        /// <returns></returns>
        public static List<Model.Seller.GOODSAUTOTYPEModel> GetGoodsAutoTypeDetailList(SuperMap.RealEstate.ServiceModel.Transaction transaction, string goodsAutoTypeCodes)
        {
            // Unlike the other reads, this query has no status filter, so soft-deleted categories
            // are included.
            List<Model.Seller.GOODSAUTOTYPEModel> dt = new List<Model.Seller.GOODSAUTOTYPEModel>();
            string tempSQL = string.Empty;
            // Blank input leaves tempSQL empty, so the query has no WHERE clause and returns every
            // row of the table.
            if (!string.IsNullOrWhiteSpace(goodsAutoTypeCodes))
            {
                // Quotes are doubled and each comma becomes ',' so "A01,B'2" yields
                // IN('A01','B''2'). Pieces are not trimmed, so "A01, B02" searches for " B02" with
                // the leading space.
                goodsAutoTypeCodes = goodsAutoTypeCodes.Replace("'", "''").Replace(",", "','");
                tempSQL = " WHERE GOODSAUTOTYPE_CODE IN('" + goodsAutoTypeCodes + "')";
            }

            string sql = "SELECT * FROM SELLER_STORAGE.T_GOODSAUTOTYPE " + tempSQL;

            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            DataTable dtGoodsAutoType = sellerprodb.ExecuteDataTable(sql);
            foreach (DataRow drGoodsAutoType in dtGoodsAutoType.Rows)
            {
                Model.Seller.GOODSAUTOTYPEModel model = new Model.Seller.GOODSAUTOTYPEModel();
                BindDataRowToModel(drGoodsAutoType, model);
                dt.Add(model);
            }
            return dt;
        }
        #endregion

        #region 新增或编辑商品自定义类别
        /// <summary>
        /// 新增或编辑商品自定义类别
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsautotypeModel"></param>
        /// <returns></returns>
        public static bool SynchroGOODSAUTOTYPE(SuperMap.RealEstate.ServiceModel.Transaction transaction, Model.Seller.GOODSAUTOTYPEModel goodsautotypeModel)
        {
            bool blnResult = true;
            string tabelExecuteSQL;
            List<string> ExceptParameters = new List<string>();
            Dictionary<string, string> parametersConversion = new Dictionary<string, string>();
            // Table, key column and sequence names are passed to GetTableExcuteSQL for both the
            // insert and the update statement.
            string tableName = "SELLER_STORAGE.T_GOODSAUTOTYPE";
            string primaryTableField = "GOODSAUTOTYPE_ID";
            string seqField = "SEQ_GOODSAUTOTYPE";

            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            // These two model properties are listed as excepted, so GetTableExcuteSQL leaves them
            // out of the generated statement.
            ExceptParameters.Add("CommodityList");
            ExceptParameters.Add("SUPPLIER_IDS");

            // A non-null id means edit. The existence check has no status filter, so a
            // soft-deleted category can still be edited. If no row has that id, false is returned
            // and nothing is written.
            if (goodsautotypeModel.GOODSAUTOTYPE_ID != null)//修改
            {
                string strWhere = " WHERE GOODSAUTOTYPE_ID = " + goodsautotypeModel.GOODSAUTOTYPE_ID.ToString();

                if (sellerprodb.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_GOODSAUTOTYPE" + strWhere).Rows.Count > 0)//存在该类别
                {
                    // The argument 1 together with strWhere is the edit form; the insert path
                    // below passes 0 and an empty where clause.
                    tabelExecuteSQL = OperationDataHelper<Model.Seller.GOODSAUTOTYPEModel>.GetTableExcuteSQL(goodsautotypeModel, 1, tableName, primaryTableField, seqField, parametersConversion, ExceptParameters, strWhere);
                }
                else
                {
                    return false;//无编辑
                }
            }
            else//新增
            {
                //设置状态为有效
                goodsautotypeModel.GOODSAUTOTYPE_STATUS = 1;
                // On insert the status is forced to 1 so the row shows up in the status-filtered
                // reads. A missing parent becomes -1, the root marker GetGoodsAutoTypeNestList
                // looks for.
                if (goodsautotypeModel.GOODSAUTOTYPE_PID == null)
                    goodsautotypeModel.GOODSAUTOTYPE_PID = -1;

                // The id is drawn from the Oracle sequence before the insert, so the caller's
                // model carries the new id after the call returns. The sequence value is consumed
                // even if the insert later fails.
                DataTable tempdtsequence = sellerprodb.ExecuteDataTable("SELECT " + seqField + ".NEXTVAL FROM DUAL");
                goodsautotypeModel.GOODSAUTOTYPE_ID = tempdtsequence.Rows[0][0].TryParseToInt();

                tabelExecuteSQL = OperationDataHelper<Model.Seller.GOODSAUTOTYPEModel>.GetTableExcuteSQL(goodsautotypeModel, 0, tableName, primaryTableField, seqField, parametersConversion, ExceptParameters, "");
            }

            // The return value of ExecuteNonQuery is not checked; blnResult stays true, so true is
            // returned whenever this line completes.
            sellerprodb.ExecuteNonQuery(tabelExecuteSQL);

            return blnResult;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="GOODSAUTOTYPEId"></param>
        public static bool DeleteGOODSAUTOTYPE(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? GOODSAUTOTYPEId)
        {
            bool result = false;
            // A null id returns false without touching the database. Otherwise the row is kept and
            // its status set to 0, and true means at least one row was updated. Repeating the call
            // on an already-deleted id still updates the row and returns true.
            if (GOODSAUTOTYPEId != null)
            {
                string strSQL = string.Format("UPDATE SELLER_STORAGE.T_GOODSAUTOTYPE SET GOODSAUTOTYPE_STATUS = 0 WHERE GOODSAUTOTYPE_ID={0}", GOODSAUTOTYPEId);
                SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
                if (sellerprodb.ExecuteNonQuery(strSQL) > 0)
                {
                    result = true;
                }
            }
            return result;
        }
        #endregion

        #region 获取商品类型树
        /// <summary>
        ///获取商品类型树
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="goodsAutoTypeId">指定的类型id</param>
        /// <returns></returns>
        public static List<Model.NestingModel<Model.Seller.GOODSAUTOTYPEModel>> GetGoodsAutoTypeNestList(SuperMap.RealEstate.ServiceModel.Transaction transaction,int? goodsAutoTypeId)
        {
            List<Model.NestingModel<Model.Seller.GOODSAUTOTYPEModel>> goodsAutoTypelist = new List<Model.NestingModel<Model.Seller.GOODSAUTOTYPEModel>>();
            string str = string.Empty;
            // With an id, the WHERE becomes STATUS=1 OR ID=x OR PID=x. The table then holds every
            // active row plus the given row and its direct children, whatever their status; the
            // LINQ below picks out the given row.
            if (goodsAutoTypeId.HasValue)
            {
                str += string.Format(" OR GOODSAUTOTYPE_ID = {0} OR GOODSAUTOTYPE_PID = {1}", goodsAutoTypeId, goodsAutoTypeId);
            }
            string sql = "SELECT * FROM SELLER_STORAGE.T_GOODSAUTOTYPE WHERE GOODSAUTOTYPE_STATUS=1 " + str;
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            DataTable dtGoodsAutoType = sellerprodb.ExecuteDataTable(sql);
            // An empty table returns an empty list.
            if (dtGoodsAutoType.Rows.Count > 0)
            {
                if (goodsAutoTypeId.HasValue)
                {
                    // With an id, the list holds the row whose id equals it, with its direct
                    // children. Children are matched by comparing PID text with the parent's ID
                    // text. Children get no children of their own, so only two levels are built.
                    // Only seven columns are copied, unlike BindDataRowToModel.
                    goodsAutoTypelist = dtGoodsAutoType.AsEnumerable().Where(t => t["GOODSAUTOTYPE_ID"].TryParseToInt() == goodsAutoTypeId).Select(t => new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel>()
                    {
                        node = new Model.Seller.GOODSAUTOTYPEModel
                        {
                            GOODSAUTOTYPE_ID = t["GOODSAUTOTYPE_ID"].TryParseToInt(),
                            GOODSAUTOTYPE_CODE = t["GOODSAUTOTYPE_CODE"].ToString(),
                            GOODSAUTOTYPE_NAME = t["GOODSAUTOTYPE_NAME"].ToString(),
                            GOODSAUTOTYPE_PID = t["GOODSAUTOTYPE_PID"].TryParseToInt(),
                            GOODSAUTOTYPE_LEVEL = t["GOODSAUTOTYPE_LEVEL"].TryParseToShort(),
                            GOODSAUTOTYPE_STATUS = t["GOODSAUTOTYPE_STATUS"].TryParseToShort(),
                            GOODSAUTOTYPE_DESC = t["GOODSAUTOTYPE_DESC"].ToString()
                        },
                        children = dtGoodsAutoType.AsEnumerable().Where(x => x["GOODSAUTOTYPE_PID"].ToString() == t["GOODSAUTOTYPE_ID"].ToString()).Select(x => new Model.NestingModel<Model.Seller.GOODSAUTOTYPEModel>
                        {
                            node = new Model.Seller.GOODSAUTOTYPEModel
                            {
                                GOODSAUTOTYPE_ID = x["GOODSAUTOTYPE_ID"].TryParseToInt(),
                                GOODSAUTOTYPE_CODE = x["GOODSAUTOTYPE_CODE"].ToString(),
                                GOODSAUTOTYPE_NAME = x["GOODSAUTOTYPE_NAME"].ToString(),
                                GOODSAUTOTYPE_PID = x["GOODSAUTOTYPE_PID"].TryParseToInt(),
                                GOODSAUTOTYPE_LEVEL = x["GOODSAUTOTYPE_LEVEL"].TryParseToShort(),
                                GOODSAUTOTYPE_STATUS = x["GOODSAUTOTYPE_STATUS"].TryParseToShort(),
                                GOODSAUTOTYPE_DESC = x["GOODSAUTOTYPE_DESC"].ToString()
                            }
                        }).ToList()
                    }).ToList();
                }
                else
                {
                    // Without an id, roots are rows whose PID text is "-1", the value
                    // SynchroGOODSAUTOTYPE stores when no parent is given. Each root gets only its
                    // direct children, e.g. a row with PID "12" under the row with ID "12";
                    // grandchildren are not nested.
                    goodsAutoTypelist = dtGoodsAutoType.AsEnumerable().Where(t => t["GOODSAUTOTYPE_PID"].ToString() == "-1").Select(t => new AlsaRen.Common.Model.NestingModel<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel>()
                    {
                        node = new Model.Seller.GOODSAUTOTYPEModel
                        {
                            GOODSAUTOTYPE_ID = t["GOODSAUTOTYPE_ID"].TryParseToInt(),
                            GOODSAUTOTYPE_CODE = t["GOODSAUTOTYPE_CODE"].ToString(),
                            GOODSAUTOTYPE_NAME = t["GOODSAUTOTYPE_NAME"].ToString(),
                            GOODSAUTOTYPE_PID = t["GOODSAUTOTYPE_PID"].TryParseToInt(),
                            GOODSAUTOTYPE_LEVEL = t["GOODSAUTOTYPE_LEVEL"].TryParseToShort(),
                            GOODSAUTOTYPE_STATUS = t["GOODSAUTOTYPE_STATUS"].TryParseToShort(),
                            GOODSAUTOTYPE_DESC = t["GOODSAUTOTYPE_DESC"].ToString()
                        },
                        children = dtGoodsAutoType.AsEnumerable().Where(x => x["GOODSAUTOTYPE_PID"].ToString() == t["GOODSAUTOTYPE_ID"].ToString()).Select(x => new Model.NestingModel<Model.Seller.GOODSAUTOTYPEModel>
                        {
                            node = new Model.Seller.GOODSAUTOTYPEModel
                            {
                                GOODSAUTOTYPE_ID = x["GOODSAUTOTYPE_ID"].TryParseToInt(),
                                GOODSAUTOTYPE_CODE = x["GOODSAUTOTYPE_CODE"].ToString(),
                                GOODSAUTOTYPE_NAME = x["GOODSAUTOTYPE_NAME"].ToString(),
                                GOODSAUTOTYPE_PID = x["GOODSAUTOTYPE_PID"].TryParseToInt(),
                                GOODSAUTOTYPE_LEVEL = x["GOODSAUTOTYPE_LEVEL"].TryParseToShort(),
                                GOODSAUTOTYPE_STATUS = x["GOODSAUTOTYPE_STATUS"].TryParseToShort(),
                                GOODSAUTOTYPE_DESC = x["GOODSAUTOTYPE_DESC"].ToString()
                            }
                        }).ToList()
                    }).ToList();
                }
            }
            return goodsAutoTypelist;
        }
        #endregion

        #region 根据商品类型获取商品
        public static List<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel> GetGoodsListByType(SuperMap.RealEstate.ServiceModel.Transaction transaction, string goodsAutoTypeCodes, string warehouseIds, int? businessApprovelId = null,string searchKeyName = "",string searchKeyValue = "")
        {
            // Categories come from GetGoodsAutoTypeDetailList, so blank codes load every category,
            // including status-0 ones. Goods linked to a category outside this list are dropped.
            List<AlsaRen.Common.Model.Seller.GOODSAUTOTYPEModel> goodsAutoTypelist = GetGoodsAutoTypeDetailList(transaction, goodsAutoTypeCodes);
            // Warehouse type decides which query runs below: type 1 by WAREHOUSE_ID, type 2 by
            // SERVERPART_ID.
            var warehouseList = WAREHOUSEHelper.GetWarehouseListByIds(transaction, warehouseIds);
            string tempSearch = string.Empty;
            // Only one column is searched, so tempSearch is a single LIKE RowFilter or stays
            // empty. An empty RowFilter keeps all rows. searchKeyName must be a column of the
            // query result, or the filter expression fails.
            if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
            {
                tempSearch += (tempSearch == "" ? "" : " or ") + searchKeyName + " like '%" + searchKeyValue + "%'";
            }

            // With no warehouses, the categories are returned with CommodityList as loaded.
            if (warehouseList.Any())
            {
                #region 查询普通商品
                // Distinct keeps repeated warehouse ids out of the IN list.
                var normalwarehouse = warehouseList.Where(t => t.WAREHOUSE_TYPE == 1).Select(t => t.WAREHOUSE_ID).Distinct().ToList();
                if (normalwarehouse.Any())
                {
                    // A row appears only if the commodity has a price in that warehouse, a
                    // category link for the same warehouse, and all three state flags (link
                    // status, UPPER_STATE, COMMODITY_STATE) set to 1.
                    string sql = @"SELECT 
                            T.SELLERCOMMODITY_ID,T.SELLERCOMMODITYTYPE_ID,T3.COMMODITYTYPE_NAME ,T.COMMODITY_NAME, T.COMMODITY_CODE, 
                            T.COMMODITY_BARCODE,T.COMMODITY_UNIT,T.COMMODITY_RULE,T1.COSTTAXPRICE, T1.SUPPLIER_ID, T1.WAREHOUSE_ID,T2.GOODSAUTOTYPE_ID,
                            T4.WAREHOUSE_NAME,T2.RTGOODSAUTOTYPE_ID
                        FROM 
                            SELLER_STORAGE.T_SELLERCOMMODITY T, --管理中心_商品基础信息
                            SELLER_STORAGE.T_ROLEPRICE T1,      --商品价格
                            SELLER_STORAGE.T_RTGOODSAUTOTYPE T2, --商品自定义类别关联关系
                            HIGHWAY_STORAGE.T_COMMODITYTYPE T3, --商品类型表
                            SELLER_STORAGE.T_WAREHOUSE T4 --仓库表
                        WHERE 
                            T.SELLERCOMMODITY_ID = T2.SELLERCOMMODITY_ID AND 
                            T.SELLERCOMMODITYTYPE_ID = T3.COMMODITYTYPE_ID AND
                            T1.WAREHOUSE_ID = T4.WAREHOUSE_ID AND
                            T1.WAREHOUSE_ID = T2.WAREHOUSE_ID AND T2.RTGOODSAUTOTYPE_STATUS = 1 AND 
                            T.SELLERCOMMODITY_ID = T1.SELLERCOMMODITY_ID AND T1.UPPER_STATE = 1 AND 
                            T.COMMODITY_STATE = 1 AND T1.WAREHOUSE_ID IN(" + string.Join(",", normalwarehouse) + ") ";

                    // With an approval id, links are filtered by that approval instead of
                    // APPROVE_STATUS=1, so links of that approval appear whatever their approval
                    // status.
                    if (businessApprovelId.HasValue)
                    {
                        sql += string.Format(" AND T2.BUSINESSAPPROVAL_ID = {0}", businessApprovelId);
                    }
                    else{
                        sql += " AND T2.APPROVE_STATUS=1 ";
                    }

                    SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
                    DataTable dtGoodsList = sellerprodb.ExecuteDataTable(sql);
                    // The keyword filter is applied in memory, and ToTable materializes the result
                    // so the image lookup and projection see only matching rows.
                    dtGoodsList.DefaultView.RowFilter = tempSearch;
                    dtGoodsList = dtGoodsList.DefaultView.ToTable();
                    // IMAGE_PATH below uses this table: it takes the IMAGE_URL of the newest
                    // IMAGE_DATE row whose TABLE_ID equals SELLERCOMMODITY_ID, or an empty string
                    // when there is none.
                    var dtImage = IMAGEHelper.GetBillImageTable(transaction, dtGoodsList, (short)1);
                    if (dtGoodsList.Rows.Count > 0)
                    {
                        // For each category, rows with its GOODSAUTOTYPE_ID are projected and
                        // appended to an existing CommodityList or assigned as a new one, so
                        // results from both sections accumulate. A commodity linked to several
                        // categories appears under each of them.
                        foreach (var goodsAutoType in goodsAutoTypelist)
                        {
                            var query = dtGoodsList.AsEnumerable().Where(t => { return t["GOODSAUTOTYPE_ID"].TryParseToInt() == goodsAutoType.GOODSAUTOTYPE_ID; })
                              .Select(t => { return new AlsaRen.Common.Model.TypeAndGoodModel { SELLERCOMMODITYTYPE_ID = t["SELLERCOMMODITYTYPE_ID"].TryParseToInt(), SELLERCOMMODITYTYPE_NAME = t["COMMODITYTYPE_NAME"].ToString(), SELLERCOMMODITY_ID = t["SELLERCOMMODITY_ID"].TryParseToInt(), COMMODITY_NAME = t["COMMODITY_NAME"].ToString(), COMMODITY_CODE = t["COMMODITY_CODE"].ToString(), COMMODITY_BARCODE = t["COMMODITY_BARCODE"].ToString(), COMMODITY_RULE = t["COMMODITY_RULE"].ToString(), COMMODITY_UNIT = t["COMMODITY_UNIT"].ToString(), COSTTAXPRICE = t["COSTTAXPRICE"].TryParseToDecimal(), SUPPLIER_ID = t["SUPPLIER_ID"].TryParseToInt(), WAREHOUSE_ID = t["WAREHOUSE_ID"].TryParseToInt(), WAREHOUSE_NAME = t["WAREHOUSE_NAME"].ToString(), RTGOODSAUTOTYPE_ID = t["RTGOODSAUTOTYPE_ID"].TryParseToInt(), IMAGE_PATH = dtImage.Select(string.Format("TABLE_ID = {0}", t["SELLERCOMMODITY_ID"].TryParseToInt())).Length == 0 ? "" : dtImage.Select(string.Format("TABLE_ID = {0}", t["SELLERCOMMODITY_ID"]), "IMAGE_DATE desc")[0]["IMAGE_URL"].ToString() };
                              }).ToList();
                            if (goodsAutoType.CommodityList != null)
                            {
                                goodsAutoType.CommodityList.AddRange(query);
                            }
                            else
                            {
                                goodsAutoType.CommodityList = query;
                            }
                        }
                    }
                }
                #endregion

                #region 查询原材料
                // Raw materials are filtered by T.SERVERPART_ID, so type-2 warehouses contribute
                // their SERVERPART_ID, deduplicated, instead of WAREHOUSE_ID.
                var matrialwarehouse = warehouseList.Where(t => t.WAREHOUSE_TYPE == 2).Select(t => t.SERVERPART_ID).Distinct().ToList();
                if (matrialwarehouse.Any())
                {
                    // Columns are aliased to the commodity query's names so the same projection
                    // works. NVL substitutes '500g' for a null RAWMATERIAL_DESC.
                    // RAWMATERIALBASE_ID is exposed as TABLE_ID for the image lookup, and the
                    // warehouse name is the service area's name.
                    string sql = @"SELECT 
                            T.RAWMATERIAL_ID AS SELLERCOMMODITY_ID,T.RAWMATERIAL_NAME AS COMMODITY_NAME,T.RAWMATERIAL_TYPEID AS SELLERCOMMODITYTYPE_ID,
                            T2.COMMODITYTYPE_NAME,T.RAWMATERIAL_CODE AS COMMODITY_CODE, T.RAWMATERIAL_BARCODE AS COMMODITY_BARCODE,
                            T.RAWMATERIAL_RULE AS COMMODITY_UNIT,NVL(T.RAWMATERIAL_DESC,'500g') AS COMMODITY_RULE,
                            T.MARKET_PRICE AS COSTTAXPRICE,T.SUPPLIER_ID,T1.GOODSAUTOTYPE_ID,T.SERVERPART_ID,T.RAWMATERIALBASE_ID AS TABLE_ID,
                            T3.SERVERPART_NAME AS WAREHOUSE_NAME,T1.RTGOODSAUTOTYPE_ID
                        FROM 
                            SENDREC_STORAGE.T_RAWMATERIAL T,
                            SELLER_STORAGE.T_RTGOODSAUTOTYPE T1,
                            HIGHWAY_STORAGE.T_COMMODITYTYPE T2,
                            HIGHWAY_STORAGE.T_SERVERPART T3
                        WHERE 
                            T.RAWMATERIAL_ID = T1.SELLERCOMMODITY_ID AND T.RAWMATERIAL_TYPEID = T2.COMMODITYTYPE_ID AND
                            T.SERVERPART_ID = T3.SERVERPART_ID AND
                            T1.RTGOODSAUTOTYPE_STATUS = 1 AND T.RAWMATERIAL_STATE = 1 AND T.DELIVER_TYPE = 2000 AND 
                            T.SERVERPART_ID IN(" + string.Join(",", matrialwarehouse) + ") ";

                    // Same approval rule as the commodity query: a given approval id replaces the
                    // APPROVE_STATUS=1 condition.
                    if (businessApprovelId.HasValue)
                    {
                        sql += string.Format(" AND T1.BUSINESSAPPROVAL_ID = {0}", businessApprovelId);
                    }
                    else
                    {
                        sql += " AND T1.APPROVE_STATUS=1 ";
                    }

                    SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST sellerprodb = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
                    DataTable dtGoodsList = sellerprodb.ExecuteDataTable(sql);
                    dtGoodsList.DefaultView.RowFilter = tempSearch;
                    dtGoodsList = dtGoodsList.DefaultView.ToTable();
                    // Images are fetched for the filtered raw-material rows and matched below on
                    // TABLE_ID rather than SELLERCOMMODITY_ID.
                    var dtImage = IMAGEHelper.GetBillImageTable(transaction, dtGoodsList, (short)2);
                    if (dtGoodsList.Rows.Count > 0)
                    {
                        foreach (var goodsAutoType in goodsAutoTypelist)
                        {
                            // This query has no WAREHOUSE_ID, so it is recovered from the first
                            // type-2 warehouse whose SERVERPART_ID text matches, or null if none
                            // does. The newest image per TABLE_ID supplies IMAGE_PATH.
                            var query = dtGoodsList.AsEnumerable().Where(t => { return t["GOODSAUTOTYPE_ID"].TryParseToInt() == goodsAutoType.GOODSAUTOTYPE_ID; })
                              .Select(t => { return new AlsaRen.Common.Model.TypeAndGoodModel { SELLERCOMMODITYTYPE_ID = t["SELLERCOMMODITYTYPE_ID"].TryParseToInt(), SELLERCOMMODITYTYPE_NAME = t["COMMODITYTYPE_NAME"].ToString(), SELLERCOMMODITY_ID = t["SELLERCOMMODITY_ID"].TryParseToInt(), COMMODITY_NAME = t["COMMODITY_NAME"].ToString(), COMMODITY_CODE = t["COMMODITY_CODE"].ToString(), COMMODITY_BARCODE = t["COMMODITY_BARCODE"].ToString(), COMMODITY_RULE = t["COMMODITY_RULE"].ToString(), COMMODITY_UNIT = t["COMMODITY_UNIT"].ToString(), COSTTAXPRICE = t["COSTTAXPRICE"].TryParseToDecimal(), SUPPLIER_ID = t["SUPPLIER_ID"].TryParseToInt(), WAREHOUSE_ID = warehouseList.FirstOrDefault(x => x.SERVERPART_ID == t["SERVERPART_ID"].ToString() && x.WAREHOUSE_TYPE == 2)?.WAREHOUSE_ID, WAREHOUSE_NAME = t["WAREHOUSE_NAME"].ToString(), RTGOODSAUTOTYPE_ID = t["RTGOODSAUTOTYPE_ID"].TryParseToInt(), IMAGE_PATH = dtImage.Select(string.Format("TABLE_ID = {0}", t["TABLE_ID"].TryParseToInt())).Length == 0 ? "" : dtImage.Select(string.Format("TABLE_ID = {0}", t["TABLE_ID"]), "IMAGE_DATE desc")[0]["IMAGE_URL"].ToString() };
                              }).ToList();
                            if (goodsAutoType.CommodityList != null)
                            {
                                goodsAutoType.CommodityList.AddRange(query);
                            }
                            else
                            {
                                goodsAutoType.CommodityList = query;
                            }
                        }
                    }
                }
                #endregion
            }
            // These are the list objects loaded at the start, now with CommodityList filled where
            // goods matched. Categories with no matching goods keep CommodityList as loaded, which
            // may be null.
            return goodsAutoTypelist;

        }
        #endregion
    }
}

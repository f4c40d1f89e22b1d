/*
 * Reads, writes and shapes commodity records from SELLER_STORAGE.T_SELLERCOMMODITY and related
 * Oracle tables by building SQL text and running it through accessors created from the caller's
 * Transaction. The list and detail readers turn each row into a SELLERCOMMODITYModel through
 * BindDataRowToModel, then add the type name and, for lists, the first image URL. Keyword
 * filtering, sorting and paging happen in memory on DataTable views after the database query
 * returns. Saving copies an existing row into a history table before overwriting it, or draws a
 * new key from a sequence for a new row. The two type-and-goods readers return commodities grouped
 * under their types for a set of warehouses, and the state and type id lists they put into SQL are
 * first reduced to numbers by GetSafeIdList.
 */
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Seller.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HZQR.Common;
using AlsaRen.Common.Model;
using AlsaRen.Common.GeneralMethod.Seller;
namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// All members are static and the class holds no state; each method builds its SELLERPROINST or
    /// SELLERCOMMODITY accessor from the Transaction it is given, so every query in one call runs
    /// through that same transaction object.
    /// </summary>
    public class SELLERCOMMODITYHelper
    {
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<SELLERCOMMODITYModel> GetSELLERCOMMODITYList(Transaction transaction, ref int TotalCount, SearchModel<SELLERCOMMODITYModel> searchModel)
        {
            // The result holds at most one page of rows. TotalCount, passed by ref, receives the
            // row count after keyword filtering but before paging, so callers can size a pager. A
            // null SearchParameter skips all column conditions and reads the whole table.
            List<SELLERCOMMODITYModel> ModelList = new List<SELLERCOMMODITYModel>();

            // WhereSQL starts empty so the later clauses can tell whether they need to add WHERE
            // or AND.
            string WhereSQL = "";
            string keyWordWhere = "";
            if (searchModel.SearchParameter != null)
            {
                // The three excluded property names are not handed to the generic builder.
                // COMMODITY_STATES and SELLERCOMMODITYTYPE_IDS are turned into IN clauses just
                // below, and IMAGE_PATH is not used as a condition in this method.
                WhereSQL = OperationDataHelper<SELLERCOMMODITYModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "COMMODITY_STATES", "SELLERCOMMODITYTYPE_IDS", "IMAGE_PATH" });
                if (WhereSQL != "")
                {
                    // The builder returns bare conditions, so WHERE is added only when there is at
                    // least one.
                    WhereSQL = " WHERE " + WhereSQL;
                }
                //
                string commodityStates = GetSafeIdList(searchModel.SearchParameter.COMMODITY_STATES.TryParseToString());
                if (commodityStates != "")
                {
                    // The ternary picks WHERE when no earlier condition exists and AND otherwise,
                    // so the three kinds of condition can appear in any combination.
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "COMMODITY_STATE IN (" + commodityStates + ")";
                }

                //
                string commodityTypeIds = GetSafeIdList(searchModel.SearchParameter.SELLERCOMMODITYTYPE_IDS.TryParseToString());
                if (commodityTypeIds != "")
                {
                    WhereSQL += (WhereSQL == "" ? " WHERE " : " AND ") + "SELLERCOMMODITYTYPE_ID IN (" + commodityTypeIds + ")";
                }
            }
            //
            DataTable SELLERCOMMODITYTable = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITY" + WhereSQL, null);
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // keyWord.Key may name several columns separated by commas. Each one becomes a
                // LIKE test on the same value, and the tests are joined with OR. Example: Key
                // "COMMODITY_NAME,COMMODITY_CODE" and Value "tea" give COMMODITY_NAME like '%tea%'
                // or COMMODITY_CODE like '%tea%'. Single quotes in the value are doubled so they
                // stay inside the DataView string literal.
                foreach (var item in searchModel.keyWord.Key.Split(','))
                {
                   keyWordWhere = keyWordWhere + (keyWordWhere == "" ? "" : " or ") + item + " like '%" + searchModel.keyWord.Value.TryParseToString().Replace("'", "''") + "%'";
                }
            }

            // RowFilter is set only when a keyword produced a condition; otherwise the view stays
            // unfiltered.
            if (keyWordWhere != "") { SELLERCOMMODITYTable.DefaultView.RowFilter = keyWordWhere; }
            //分页加排序
            SELLERCOMMODITYTable.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the view with both the filter and the sort applied, so counting and
            // paging below work on ordered, filtered rows.
            SELLERCOMMODITYTable = SELLERCOMMODITYTable.DefaultView.ToTable();
            //总记录数
            TotalCount = SELLERCOMMODITYTable.Rows.Count;
            // The count above is taken before this call replaces the table with a single page,
            // which is why TotalCount can be larger than the number of models returned.
            SELLERCOMMODITYTable = CommonHelper.GetDataTableWithPageSize(SELLERCOMMODITYTable, searchModel.PageSize, searchModel.PageIndex);

            //绑定数据
            if (SELLERCOMMODITYTable.Rows.Count > 0)
            {
                #region //绑定类型
                // The page rows' type ids are joined into one comma list so all type names come
                // from a single call. When the page has no type ids, "0" is sent in place of an
                // empty list. PageIndex 1 with PageSize 9999 asks for the matching types in one
                // page.
                string epp_ids = CommonHelper.JoinStrFromDataTable(SELLERCOMMODITYTable, "SELLERCOMMODITYTYPE_ID", ",");
                //获取商品类型对象列表
                SearchModel<SELLERCOMMODITYTYPEModel> TypeSearchModel = new SearchModel<SELLERCOMMODITYTYPEModel>
                {
                    SearchParameter = new SELLERCOMMODITYTYPEModel
                    {
                        SELLERCOMMODITYTYPE_IDS = epp_ids == "" ? "0" : epp_ids
                    },
                    PageIndex = 1,
                    PageSize = 9999
                };
                List<SELLERCOMMODITYTYPEModel> TypeModelList = SELLERCOMMODITYTYPEHelper.GetSELLERCOMMODITYTYPEList(transaction, TypeSearchModel);
                #endregion

                #region //绑定图片
                // SELLERCOMMODITY_ID is read as a non-nullable decimal, so each page row must
                // carry an id. The ids become strings for the image lookup, which loads images for
                // the whole page in one call.
                var _SELLERCOMMODITYIDList = SELLERCOMMODITYTable.AsEnumerable().Select(p => p.Field<decimal>("SELLERCOMMODITY_ID").TryParseToString()).ToList();

                //获取所有图片
                DataTable dtImage = IMAGEHelper.GetBillImageTable(transaction, _SELLERCOMMODITYIDList);

                #endregion

                // Each row is bound and then given its type name and image from the two lookups
                // loaded above, so no query runs per row.
                foreach (DataRow dr in SELLERCOMMODITYTable.Rows)
                {
                    //数据绑定
                    var model = new SELLERCOMMODITYModel();
                    BindDataRowToModel(dr, model);

                    //类型绑定
                    if (model.SELLERCOMMODITYTYPE_ID.HasValue && TypeModelList.Exists(o => o.SELLERCOMMODITYTYPE_ID == model.SELLERCOMMODITYTYPE_ID))
                    {
                        // The name is set only when the type list contains the row's type id.
                        // Otherwise SELLERCOMMODITYTYPE_NAME keeps the value the new model starts
                        // with.
                        model.SELLERCOMMODITYTYPE_NAME = TypeModelList.Find(o => o.SELLERCOMMODITYTYPE_ID == model.SELLERCOMMODITYTYPE_ID).TYPE_NAME;
                    }

                    //附件绑定
                    dtImage.DefaultView.RowFilter = "TABLE_ID = " + model.SELLERCOMMODITY_ID.ToString();
                    // The shared image view is refiltered to this commodity's TABLE_ID on each
                    // pass. The first matching row's IMAGE_URL is used, and an empty string is
                    // stored when the commodity has no image.
                    model.IMAGE_URL = dtImage.DefaultView.ToTable().Rows.Count > 0 ? dtImage.DefaultView.ToTable().Rows[0]["IMAGE_URL"].TryParseToString() : string.Empty;

                    ModelList.Add(model);
                }
            }

            // An empty list comes back when the page holds no rows.
            return ModelList;
        }

        /// <summary>
        /// 格式化商品列表数据
        /// </summary>
        /// <param name="drSELLERCOMMODITY"></param>
        /// <param name="sellercommodityModel"></param>
        public static void BindDataRowToModel(DataRow drSELLERCOMMODITY, SELLERCOMMODITYModel sellercommodityModel)
        {

            //商品编号
            if (drSELLERCOMMODITY["SELLERCOMMODITY_ID"].ToString() != "")
            {
                // Numeric, date and id columns are assigned only when the cell's text is
                // non-empty. A DBNull cell prints as an empty string, so a null column leaves the
                // model property untouched instead of parsing an empty value. Text columns are
                // copied with ToString, so a null text column becomes an empty string. The row
                // must contain every column named here, or the DataRow indexer throws.
                sellercommodityModel.SELLERCOMMODITY_ID = drSELLERCOMMODITY["SELLERCOMMODITY_ID"].TryParseToInt();
            }
            //商品名称
            sellercommodityModel.COMMODITY_NAME = drSELLERCOMMODITY["COMMODITY_NAME"].ToString();
            //商品条码
            sellercommodityModel.COMMODITY_BARCODE = drSELLERCOMMODITY["COMMODITY_BARCODE"].ToString();
            //箱码
            sellercommodityModel.COMMODITY_BOXCODE = drSELLERCOMMODITY["COMMODITY_BOXCODE"].ToString();
            //单位码
            sellercommodityModel.COMMODITY_UNITCODE = drSELLERCOMMODITY["COMMODITY_UNITCODE"].ToString();
            //商品全名
            sellercommodityModel.COMMODITY_ALLNAME = drSELLERCOMMODITY["COMMODITY_ALLNAME"].ToString();
            //商品简称
            sellercommodityModel.COMMODITY_EN = drSELLERCOMMODITY["COMMODITY_EN"].ToString();
            //商品单位
            sellercommodityModel.COMMODITY_UNIT = drSELLERCOMMODITY["COMMODITY_UNIT"].ToString();
            //商品规则
            sellercommodityModel.COMMODITY_RULE = drSELLERCOMMODITY["COMMODITY_RULE"].ToString();
            //商品产地
            sellercommodityModel.COMMODITY_ORI = drSELLERCOMMODITY["COMMODITY_ORI"].ToString();
            //商品等级
            sellercommodityModel.COMMODITY_GRADE = drSELLERCOMMODITY["COMMODITY_GRADE"].ToString();
            //是否散装
            if (drSELLERCOMMODITY["ISBULK"].ToString() != "")
            {
                sellercommodityModel.ISBULK = drSELLERCOMMODITY["ISBULK"].TryParseToInt();
            }
            //计量方式
            if (drSELLERCOMMODITY["METERINGMETHOD"].ToString() != "")
            {
                sellercommodityModel.METERINGMETHOD = drSELLERCOMMODITY["METERINGMETHOD"].TryParseToInt();
            }
            //配送方式
            if (drSELLERCOMMODITY["DELIVER_TYPE"].ToString() != "")
            {
                // DELIVER_TYPE and PURCHASE_STATE are parsed to short, unlike the int-parsed flags
                // and ids around them.
                sellercommodityModel.DELIVER_TYPE = drSELLERCOMMODITY["DELIVER_TYPE"].TryParseToShort();
            }
            //采购方式
            if (drSELLERCOMMODITY["PURCHASE_STATE"].ToString() != "")
            {
                sellercommodityModel.PURCHASE_STATE = drSELLERCOMMODITY["PURCHASE_STATE"].TryParseToShort();
            }
            //商品类型
            if (drSELLERCOMMODITY["SELLERBUSINESSTYPE"].ToString() != "")
            {
                sellercommodityModel.SELLERBUSINESSTYPE = drSELLERCOMMODITY["SELLERBUSINESSTYPE"].TryParseToInt();
            }
            //商品编码
            sellercommodityModel.COMMODITY_CODE = drSELLERCOMMODITY["COMMODITY_CODE"].ToString();
            //箱售价格
            if (drSELLERCOMMODITY["COMMODITY_BOXSELLPRICE"].ToString() != "")
            {
                // Price and quantity columns are parsed as double, so decimal database values pass
                // through floating point on their way into the model.
                sellercommodityModel.COMMODITY_BOXSELLPRICE = drSELLERCOMMODITY["COMMODITY_BOXSELLPRICE"].TryParseToDouble();
            }
            //单位售价
            if (drSELLERCOMMODITY["SELLPRICE"].ToString() != "")
            {
                sellercommodityModel.SELLPRICE = drSELLERCOMMODITY["SELLPRICE"].TryParseToDouble();
            }
            //商品售价
            if (drSELLERCOMMODITY["COMMODITY_SELLPRICE"].ToString() != "")
            {
                sellercommodityModel.COMMODITY_SELLPRICE = drSELLERCOMMODITY["COMMODITY_SELLPRICE"].TryParseToDouble();
            }
            //出库计价
            if (drSELLERCOMMODITY["SELLDUTY_PARAGRAPH"].ToString() != "")
            {
                sellercommodityModel.SELLDUTY_PARAGRAPH = drSELLERCOMMODITY["SELLDUTY_PARAGRAPH"].TryParseToInt();
            }
            //进货箱价
            if (drSELLERCOMMODITY["PURCHASE_BOXPRICE"].ToString() != "")
            {
                sellercommodityModel.PURCHASE_BOXPRICE = drSELLERCOMMODITY["PURCHASE_BOXPRICE"].TryParseToDouble();
            }
            //进货售价
            if (drSELLERCOMMODITY["COMMODITY_CURRPRICE"].ToString() != "")
            {
                sellercommodityModel.COMMODITY_CURRPRICE = drSELLERCOMMODITY["COMMODITY_CURRPRICE"].TryParseToDouble();
            }
            //商品进价
            if (drSELLERCOMMODITY["COMMODITY_PURCHASEPRICE"].ToString() != "")
            {
                sellercommodityModel.COMMODITY_PURCHASEPRICE = drSELLERCOMMODITY["COMMODITY_PURCHASEPRICE"].TryParseToDouble();
            }
            //出库计价
            if (drSELLERCOMMODITY["DUTY_PARAGRAPH"].ToString() != "")
            {
                sellercommodityModel.DUTY_PARAGRAPH = drSELLERCOMMODITY["DUTY_PARAGRAPH"].TryParseToInt();
            }
            //平均售价
            if (drSELLERCOMMODITY["MOVING_AVERAGEPRICE"].ToString() != "")
            {
                sellercommodityModel.MOVING_AVERAGEPRICE = drSELLERCOMMODITY["MOVING_AVERAGEPRICE"].TryParseToDouble();
            }
            //移动进价
            if (drSELLERCOMMODITY["MOVING_PURCHASEPRICE"].ToString() != "")
            {
                sellercommodityModel.MOVING_PURCHASEPRICE = drSELLERCOMMODITY["MOVING_PURCHASEPRICE"].TryParseToDouble();
            }
            //商品状态
            if (drSELLERCOMMODITY["COMMODITY_STATE"].ToString() != "")
            {
                sellercommodityModel.COMMODITY_STATE = drSELLERCOMMODITY["COMMODITY_STATE"].TryParseToInt();
            }
            //商品描述
            sellercommodityModel.COMMODITY_DESC = drSELLERCOMMODITY["COMMODITY_DESC"].ToString();
            //添加时间
            if (drSELLERCOMMODITY["ADDTIME"].ToString() != "")
            {
                // ADDTIME is parsed to a date only when present; otherwise the model's ADDTIME
                // keeps its starting value.
                sellercommodityModel.ADDTIME = drSELLERCOMMODITY["ADDTIME"].TryParseToDateTime();
            }
            //供应商编号
            if (drSELLERCOMMODITY["SELLER_ID"].ToString() != "")
            {
                sellercommodityModel.SELLER_ID = drSELLERCOMMODITY["SELLER_ID"].TryParseToInt();
            }
            //商品类型编号
            if (drSELLERCOMMODITY["SELLERCOMMODITYTYPE_ID"].ToString() != "")
            {
                // The list and detail readers later use this type id to look up
                // SELLERCOMMODITYTYPE_NAME, so a row with a null type id gets no name.
                sellercommodityModel.SELLERCOMMODITYTYPE_ID = drSELLERCOMMODITY["SELLERCOMMODITYTYPE_ID"].TryParseToInt();
            }

            //箱装数量
            if (drSELLERCOMMODITY["BOXENTRY_COUNT"].ToString() != "")
            {
                sellercommodityModel.BOXENTRY_COUNT = drSELLERCOMMODITY["BOXENTRY_COUNT"].TryParseToDouble();
            }
            //供货商ID
            if (drSELLERCOMMODITY["SUPPLIER_ID"].ToString() != "")
            {
                sellercommodityModel.SUPPLIER_ID = drSELLERCOMMODITY["SUPPLIER_ID"].TryParseToInt();
            }
        }



        /// <summary>
        /// 获取商品详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SELLERCOMMODITYId"></param>
        /// <returns></returns>
        public static SELLERCOMMODITYModel GetSELLERCOMMODITYDetail(Transaction transaction, int SELLERCOMMODITYId)
        {
            // A new, empty model is returned when no row has this id, so a missing commodity is
            // not signalled by null. Its SELLERCOMMODITY_ID then stays null.
            SELLERCOMMODITYModel Model = new SELLERCOMMODITYModel();

            // The id is an int, so its text placed into the WHERE clause can only be digits and a
            // sign.
            string WhereSQL = "WHERE SELLERCOMMODITY_ID = " + SELLERCOMMODITYId.ToString();
            //
            DataTable SELLERCOMMODITYTable = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITY " + WhereSQL, null);
            //绑定数据
            if (SELLERCOMMODITYTable.Rows.Count > 0)
            {
                //数据绑定
                BindDataRowToModel(SELLERCOMMODITYTable.Rows[0], Model);

                #region //绑定类型
                if (Model.SELLERCOMMODITYTYPE_ID.HasValue)
                {
                    // Unlike the list reader, this fetches one type by id. The name is copied only
                    // when a type comes back and that type carries an id.
                    SELLERCOMMODITYTYPEModel TypeModel = SELLERCOMMODITYTYPEHelper.GetSELLERCOMMODITYTYPEDetail(transaction, Model.SELLERCOMMODITYTYPE_ID.Value);
                    if (TypeModel != null)
                    {
                        if (TypeModel.SELLERCOMMODITYTYPE_ID.HasValue)
                        {
                            Model.SELLERCOMMODITYTYPE_NAME = TypeModel.TYPE_NAME;
                        }
                    }
                }
                #endregion
            }

            return Model;
        }

        /// <summary>
        /// 同步商品信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="sellercommodityModel"></param>
        /// <returns></returns>
        public static bool SynchroSELLERCOMMODITY(Transaction transaction, SELLERCOMMODITYModel sellercommodityModel)
        {
            // IsSuccess stays true on both paths that reach the end. The only false result is an
            // update request whose id has no stored row.
            bool IsSuccess = true;

            string SQL;
            // RemoveColumn names the model properties handed to the SQL builder as exclusions: the
            // two filter lists used by the list reader, and the two values it fills in after
            // reading.
            List<string> RemoveColumn = new List<string>();
            Dictionary<string, string> Parameter = new Dictionary<string, string>();
            string TableName = "SELLER_STORAGE.T_SELLERCOMMODITY";
            string PKName = "SELLERCOMMODITY_ID";
            // The sequence supplies new keys on the insert path and is also passed to the builder
            // on both paths.
            string SequenceName = "SEQ_SELLERCOMMODITY";
            SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST SELLERPROINST = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction);
            RemoveColumn.Add("COMMODITY_STATES");
            RemoveColumn.Add("SELLERCOMMODITYTYPE_IDS");
            RemoveColumn.Add("SELLERCOMMODITYTYPE_NAME");
            RemoveColumn.Add("IMAGE_URL");
            // A non-null SELLERCOMMODITY_ID means update an existing row; a null one means insert
            // a new row.
            if (sellercommodityModel.SELLERCOMMODITY_ID != null)
            {
                string OldWhere = " WHERE SELLERCOMMODITY_ID = " + sellercommodityModel.SELLERCOMMODITY_ID.ToString();
                // The existence check uses the same WHERE clause the update will use.
                DataTable OldTable = SELLERPROINST.ExecuteDataTable("SELECT * FROM SELLER_STORAGE.T_SELLERCOMMODITY" + OldWhere, null);
                // When the row exists, the update statement is built with flag 1 and the old WHERE
                // clause. It is not run until the history copy below has been written.
                if (OldTable.Rows.Count > 0)
                {
                    //获取操作SQL
                    SQL = OperationDataHelper<SELLERCOMMODITYModel>.GetTableExcuteSQL(sellercommodityModel, 1, TableName, PKName, SequenceName, Parameter, RemoveColumn, OldWhere);
                    //备份历史表
                    string InsertHistorySQL = @"INSERT INTO SELLER_HISTORY.T_SELLERCOMMODITY (SELLERCOMMODITY_ID,
                            SELLERBUSINESSTYPE,COMMODITY_CODE,COMMODITY_NAME,COMMODITY_BARCODE,
                            COMMODITY_BOXCODE,COMMODITY_UNITCODE,COMMODITY_ALLNAME,COMMODITY_EN,
                            COMMODITY_UNIT,COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,
                            COMMODITY_BOXSELLPRICE,SELLPRICE,COMMODITY_SELLPRICE,SELLDUTY_PARAGRAPH,
                            PURCHASE_BOXPRICE,COMMODITY_CURRPRICE,COMMODITY_PURCHASEPRICE,DUTY_PARAGRAPH,
                            MOVING_AVERAGEPRICE,MOVING_PURCHASEPRICE,COMMODITY_STATE,COMMODITY_DESC,
                            ADDTIME,ISBULK,METERINGMETHOD,SELLER_ID,SELLERCOMMODITYTYPE_ID,
                            BOXENTRY_COUNT,SUPPLIER_ID,DELIVER_TYPE,PURCHASE_STATE) 
                        SELECT 
                            SELLERCOMMODITY_ID,SELLERBUSINESSTYPE,COMMODITY_CODE,COMMODITY_NAME,
                            COMMODITY_BARCODE,COMMODITY_BOXCODE,COMMODITY_UNITCODE,COMMODITY_ALLNAME,
                            COMMODITY_EN,COMMODITY_UNIT,COMMODITY_RULE,COMMODITY_ORI,COMMODITY_GRADE,
                            COMMODITY_BOXSELLPRICE,SELLPRICE,COMMODITY_SELLPRICE,SELLDUTY_PARAGRAPH,
                            PURCHASE_BOXPRICE,COMMODITY_CURRPRICE,COMMODITY_PURCHASEPRICE,DUTY_PARAGRAPH,
                            MOVING_AVERAGEPRICE,MOVING_PURCHASEPRICE,COMMODITY_STATE,COMMODITY_DESC,
                            ADDTIME,ISBULK,METERINGMETHOD,SELLER_ID,SELLERCOMMODITYTYPE_ID,
                            BOXENTRY_COUNT,SUPPLIER_ID,DELIVER_TYPE,PURCHASE_STATE 
                        FROM SELLER_STORAGE.T_SELLERCOMMODITY 
                        WHERE SELLERCOMMODITY_ID = " + sellercommodityModel.SELLERCOMMODITY_ID.ToString();
                    // The history insert runs before the update, so SELLER_HISTORY receives the
                    // values as they were before this save. Reversing the order would archive the
                    // new values instead. Only the listed columns are copied.
                    SELLERPROINST.ExecuteNonQuery(InsertHistorySQL, null);
                }
                else
                {
                    // An id with no stored row returns false before any statement runs, so this
                    // method never inserts a row under a caller-chosen id.
                    return false;
                }
            }
            else
            {
                //获取主键
                DataTable PKTable = SELLERPROINST.ExecuteDataTable("SELECT " + SequenceName + ".NEXTVAL FROM DUAL", null);
                // The next sequence value is read from DUAL and written back into the model, so
                // the caller sees the new key after the call. The insert SQL is then built with
                // flag 0 and no WHERE clause.
                sellercommodityModel.SELLERCOMMODITY_ID = PKTable.Rows[0][0].TryParseToInt();
                //获取操作SQL
                SQL = OperationDataHelper<SELLERCOMMODITYModel>.GetTableExcuteSQL(sellercommodityModel, 0, TableName, PKName, SequenceName, Parameter, RemoveColumn, "");
            }
            // Both paths share this one execution of the prepared statement.
            SELLERPROINST.ExecuteNonQuery(SQL, null);

            return IsSuccess;
        }

        /// <summary>
        /// 删除商品
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="SELLERCOMMODITYId"></param>
        /// <returns></returns>
        public static bool DeleteSELLERCOMMODITY(Transaction transaction, int? SELLERCOMMODITYId)
        {
            // This is a soft delete: the row stays and a state column is set to 0. A null id
            // returns false without touching the database. True is returned only when the UPDATE
            // reports at least one affected row, so an unknown id also gives false.
            bool IsSuccess = false;

            if (SELLERCOMMODITYId.HasValue)
            {
                string SQL = "UPDATE SELLER_STORAGE.T_SELLERCOMMODITY SET SELLERCOMMODITY_STATE = 0 WHERE SELLERCOMMODITY_ID = " + SELLERCOMMODITYId;
                if (new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteNonQuery(SQL, null) > 0)
                {
                    IsSuccess = true;
                }
            }

            return IsSuccess;
        }

        /// <summary>
        /// 获取八位数字的商品编码
        /// </summary>
        /// <returns></returns>
        public static string GetCommodityCode(Transaction transaction)
        {
            // Each call consumes one value from SEQ_COMMODITY_CODE_9, and an Oracle sequence does
            // not hand the same value out twice, so codes are not reused even when a caller
            // discards one.
            string SQL = "SELECT SELLER_STORAGE.SEQ_COMMODITY_CODE_9.NEXTVAL FROM DUAL";

            // The number is left-padded with zeros to eight characters, so 1234 becomes
            // "00001234". A value that already has eight or more digits is left unchanged by
            // PadLeft.
            return new SuperMap.RealEstate.Seller.Storage.Business.SELLERCOMMODITY(transaction).ExecuteDataTable(SQL, null).Rows[0][0].ToString().PadLeft(8, '0');
        }

        /// <summary>
        /// 根据商品编码获取26开头的条码
        /// </summary>
        /// <param name="_COMMODITY_CODE"></param>
        /// <returns></returns>
        public static string CreateBarCode(string _COMMODITY_CODE)
        {
            // The code builds a 13-digit EAN-13 style barcode: the prefix "2600", the eight-digit
            // commodity code, and then a check digit.
            string barCode = string.Empty;
            int sum = 0;
            if (_COMMODITY_CODE != "")
            {
                barCode = _COMMODITY_CODE;
                if (barCode.Length == 8)
                {
                    barCode = "2600" + barCode;

                    // Digits at odd positions from the left have weight 1 and digits at even
                    // positions have weight 3, which is the EAN-13 check rule. int.Parse requires
                    // every character to be a digit.
                    for (int i = 1; i <= 12; i++)
                    {
                        int c = int.Parse(barCode.Substring(i - 1, 1));
                        if (i % 2 == 0) //是偶数位
                        {
                            sum = sum + c * 3;
                        }
                        else
                        {
                            sum = sum + c;
                        }
                    }
                    // Worked example: "00000001" gives "260000000001". The odd positions sum to 2,
                    // the even positions give 6×3+1×3=21, and the total is 23. Then 10−3=7, so the
                    // barcode is "2600000000017". A total ending in 0 gives 10, which becomes
                    // check digit 0.
                    sum = 10 - (sum % 10);
                    if (sum == 10)
                    {
                        sum = 0;
                    }
                }
            }

            return barCode + sum.ToString();
        }
        
        /// <summary>
        /// 根据仓库编号及商品类型获取这些仓库下的商品或者商品类型列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="WareHouseIds"></param>
        /// <param name="WareHouseType">1:商城 2:销售 3:配送</param>
        /// <param name="GoodsTypeId"></param>
        /// <param name="GoodsTypePId"></param>
        /// <param name="searchKeyName"></param>
        /// <param name="searchKeyValue"></param>
        /// <returns></returns>
        public static List<SELLERCOMMODITYTYPEModel> GetTypeAndGoodsList(Transaction transaction, string WareHouseIds, int WareHouseType, string GoodsTypeId, string GoodsTypePId, string searchKeyName, string searchKeyValue, int? goodsAutoTypeId = null)
        {
            // Returns one entry per commodity type, each with its commodities, for the given
            // warehouses. The list comes back empty when no warehouse is found, when none has an
            // id, or, for WareHouseType 2, when none has a service part id.
            List<SELLERCOMMODITYTYPEModel> dataList = new List<SELLERCOMMODITYTYPEModel>();

            DataTable dt;

            //销售商品附加条件
            string addWhere = string.Empty;
            // Both type lists are reduced to numeric ids before they go into IN clauses, and an
            // empty result adds no condition.
            GoodsTypeId = GetSafeIdList(GoodsTypeId);
            GoodsTypePId = GetSafeIdList(GoodsTypePId);
            var warehouseList = WAREHOUSEHelper.GetWarehouseListByIds(transaction, WareHouseIds);

            if (!warehouseList.Any())
                return dataList;

            var warehouseIdList = warehouseList.Where(t => t.WAREHOUSE_ID.HasValue).Select(t => t.WAREHOUSE_ID).ToList();
            if (!warehouseIdList.Any())
                return dataList;
            // WareHouseType 2 reads raw materials of the warehouses' service parts, with their
            // HIGHWAY_STORAGE types. Every other value reads seller commodities priced for the
            // warehouses through T_ROLEPRICE. Both SELECT lists alias their columns to the same
            // names, so the filtering, grouping and mapping below work on either result.
            if (WareHouseType == 2)
            {
                // Service part ids are kept as strings, and blank ones are dropped before they are
                // joined into the IN list.
                var serverPartIdList = warehouseList.Where(t => !string.IsNullOrWhiteSpace(t.SERVERPART_ID)).Select(t => t.SERVERPART_ID).ToList();
                if (!serverPartIdList.Any())
                    return dataList;

                if (!string.IsNullOrWhiteSpace(GoodsTypeId))
                {
                    addWhere += " AND A.RAWMATERIAL_TYPEID IN(" + GoodsTypeId + " ) ";
                }
                if (!string.IsNullOrWhiteSpace(GoodsTypePId))
                {
                    addWhere += " AND C.COMMODITYTYPE_PID IN(" + GoodsTypePId + ") ";
                }

                // Only raw materials with state 1 and DELIVER_TYPE 2000 are read. WAREHOUSE_ID is
                // NULL for these rows, COMMODITY_RULE falls back to '500g' when the description is
                // null, and TABLE_ID comes from RAWMATERIALBASE_ID for the image lookup. The LEFT
                // JOIN keeps types whose parent row is missing and leaves their TYPE_PINDEX null.
                string SQL = string.Format(@"SELECT
                        A.RAWMATERIAL_ID AS SELLERCOMMODITY_ID,
                        A.RAWMATERIAL_NAME AS COMMODITY_NAME,
                        A.RAWMATERIAL_CODE AS COMMODITY_CODE, 
	                    A.RAWMATERIAL_BARCODE AS COMMODITY_BARCODE,
                        A.RAWMATERIAL_RULE AS COMMODITY_UNIT,
                        NVL(A.RAWMATERIAL_DESC,'500g') AS COMMODITY_RULE, 
	                    C.COMMODITYTYPE_NAME AS TYPE_NAME,
                        TO_NUMBER(C.COMMODITYTYPE_INDEX) AS TYPE_INDEX,
                        A.MARKET_PRICE AS COSTTAXPRICE,
                        A.SUPPLIER_ID,NULL AS WAREHOUSE_ID,
                        C.COMMODITYTYPE_ID AS SELLERCOMMODITYTYPE_ID,
                        TO_NUMBER(C.COMMODITYTYPE_PID) AS TYPE_PID,
                        TO_NUMBER(D.COMMODITYTYPE_INDEX) AS TYPE_PINDEX,
                        A.RAWMATERIALBASE_ID AS TABLE_ID 
                    FROM 
                        SENDREC_STORAGE.T_RAWMATERIAL A,
                        HIGHWAY_STORAGE.T_COMMODITYTYPE C 
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE D 
                    ON 
                        C.COMMODITYTYPE_PID = D.COMMODITYTYPE_ID 
                    WHERE 
                        A.RAWMATERIAL_TYPEID = C.COMMODITYTYPE_ID AND 
                        A.RAWMATERIAL_STATE = 1 AND A.DELIVER_TYPE = 2000 AND 
                        A.SERVERPART_ID IN ({0}){1}", string.Join(",", serverPartIdList), addWhere
                );

                dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(SQL, null); // 销售商品
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(GoodsTypeId))
                {
                    addWhere += " AND A.SELLERCOMMODITYTYPE_ID IN(" + GoodsTypeId + ") ";
                }
                if (!string.IsNullOrWhiteSpace(GoodsTypePId))
                {
                    addWhere += " AND C.TYPE_PID IN(" + GoodsTypePId + ") ";
                }
                // Only commodities in state 1 whose price row has UPPER_STATE 1 in one of the
                // listed warehouses are returned. A commodity priced in several listed warehouses
                // appears once per warehouse.
                string SQL = string.Format(@"SELECT
                        A.SELLERCOMMODITY_ID, A.COMMODITY_NAME, A.COMMODITY_CODE, 
	                    A.COMMODITY_BARCODE, A.COMMODITY_UNIT, A.COMMODITY_RULE, 
	                    C.TYPE_NAME, C.TYPE_INDEX, B.COSTTAXPRICE, B.SUPPLIER_ID, B.WAREHOUSE_ID,
                        C.SELLERCOMMODITYTYPE_ID, C.TYPE_PID, D.TYPE_INDEX AS TYPE_PINDEX,
                        A.SELLERCOMMODITY_ID AS TABLE_ID 
                    FROM 
                        SELLER_STORAGE.T_SELLERCOMMODITY A,
                        SELLER_STORAGE.T_ROLEPRICE B,
                        SELLER_STORAGE.T_SELLERCOMMODITYTYPE C 
                    LEFT JOIN 
                        SELLER_STORAGE.T_SELLERCOMMODITYTYPE D 
                    ON 
                        C.TYPE_PID = D.SELLERCOMMODITYTYPE_ID 
                    WHERE 
                        A.SELLERCOMMODITYTYPE_ID = C.SELLERCOMMODITYTYPE_ID AND 
                        A.SELLERCOMMODITY_ID = B.SELLERCOMMODITY_ID AND 
                        A.COMMODITY_STATE = 1 AND B.UPPER_STATE = 1 AND 
                        B.WAREHOUSE_ID IN( {0}) {1}", string.Join(",", warehouseIdList), addWhere
                );
                //
                dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(SQL, null);
            }

            // searchKeyName here is a single column name, and quotes in the value are doubled for
            // the DataView expression.
            string filter = string.Empty;
            if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
            {
                filter += (filter == "" ? "" : " or ") + searchKeyName + " like '%" + searchKeyValue.Replace("'", "''") + "%'";
            }
            //商品自动订货分类
            if (goodsAutoTypeId != null)
            {
                #region 数量太大 but 没办法
                // With an auto-order type id, commodities already assigned to that type in these
                // warehouses with status 1 are removed from the view by a NOT IN on their ids,
                // ANDed with any keyword condition. Without such an id, no commodity is excluded.
                var goodsAutoList = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(@"SELECT SELLERCOMMODITY_ID FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE WAREHOUSE_ID IN (" + string.Join(",", warehouseIdList)
                    + @") AND " + string.Format("GOODSAUTOTYPE_ID = {0} AND RTGOODSAUTOTYPE_STATUS = 1", goodsAutoTypeId), null);
                if (goodsAutoList.Rows.Count > 0)
                {
                    var goodsIdList = goodsAutoList.AsEnumerable().Select(t => t["SELLERCOMMODITY_ID"]).ToList(); //排除已经归类的商品
                    filter += (filter == "" ? "" : " AND ") + " SELLERCOMMODITY_ID NOT IN (" + string.Join(",", goodsIdList) + ")";
                }
                #endregion
            }
            // The filter and sort are applied in memory. The sort on TYPE_PINDEX, TYPE_PID,
            // TYPE_INDEX and COMMODITY_CODE fixes both the order in which types first appear in
            // the grouped result and the order of commodities within each type, since GroupBy
            // keeps first-appearance order.
            dt.DefaultView.RowFilter = filter;
            dt.DefaultView.Sort = "TYPE_PINDEX,TYPE_PID,TYPE_INDEX,COMMODITY_CODE"; // 按商品类型顶层INDEX进行排序
            dt = dt.DefaultView.ToTable();
            
            if (dt.Rows.Count > 0)
            {
                // Images are loaded once for the whole result, with WareHouseType passed along.
                // Each commodity then takes the IMAGE_URL of its newest matching image by
                // IMAGE_DATE, or an empty string when it has none.
                var dtImage = IMAGEHelper.GetBillImageTable(transaction, dt, WareHouseType);
                var commodityList = dt.AsEnumerable().Select(p => new TypeAndGoodModel
                {
                    SELLERCOMMODITYTYPE_ID = p.Field<decimal?>("SELLERCOMMODITYTYPE_ID").TryParseToInt(),
                    SELLERCOMMODITY_ID = p.Field<decimal?>("SELLERCOMMODITY_ID").TryParseToInt(),
                    COMMODITY_NAME = p.Field<string>("COMMODITY_NAME"),
                    COMMODITY_CODE = p.Field<string>("COMMODITY_CODE"),
                    COMMODITY_BARCODE = p.Field<string>("COMMODITY_BARCODE"),
                    COMMODITY_RULE = p.Field<string>("COMMODITY_RULE"),
                    TYPE_NAME = p.Field<string>("TYPE_NAME"),
                    COMMODITY_UNIT = p.Field<string>("COMMODITY_UNIT"),
                    COSTTAXPRICE = p.Field<decimal?>("COSTTAXPRICE"),
                    SUPPLIER_ID = p.Field<decimal?>("SUPPLIER_ID").TryParseToInt(),
                    WAREHOUSE_ID = p.Field<decimal?>("WAREHOUSE_ID").TryParseToInt(),
                    IMAGE_PATH = dtImage.Select("TABLE_ID = " + p.Field<decimal?>("TABLE_ID").ToString()).Count() > 0 ? dtImage.Select("TABLE_ID = " + p.Field<decimal?>("TABLE_ID").ToString(), "IMAGE_DATE desc")[0]["IMAGE_URL"].ToString() : ""
                }).ToList();
                // The grouping key is built from SELLERCOMMODITYTYPE_ID, TYPE_PID and TYPE_NAME
                // and read back as t1, t2 and t3. TYPE_PID is read as a non-nullable decimal, so
                // each row must carry a parent id. Each group's CommodityList holds the mapped
                // commodities with the same type id, in sorted order.
                dataList = dt.AsEnumerable().GroupBy(t => new bi<decimal?, decimal, string>(t.Field<decimal?>("SELLERCOMMODITYTYPE_ID"), t.Field<decimal>("TYPE_PID"), t.Field<string>("TYPE_NAME")))
                .Select(p => new SELLERCOMMODITYTYPEModel
                {
                    SELLERCOMMODITYTYPE_ID = p.Key.t1.TryParseToInt(),
                    TYPE_PID = p.Key.t2.TryParseToInt(),
                    TYPE_NAME = p.Key.t3,
                    CommodityList = commodityList.Where(l => l.SELLERCOMMODITYTYPE_ID == p.Key.t1).ToList()
                }
                ).ToList();
            }
            // The list stays empty when no row survives the query and the in-memory filter.
            return dataList;
        }

        /// <summary>
        /// 根据仓库编号及商品类型获取这些仓库下的商品或者商品类型列表（新）
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="WareHouseIds"></param>
        /// <param name="WareHouseType">1:商城 2:销售 3:配送</param>
        /// <param name="GoodsTypeId"></param>
        /// <param name="GoodsTypePId"></param>
        /// <param name="searchKeyName"></param>
        /// <param name="searchKeyValue"></param>
        /// <returns></returns>
        public static List<SELLERCOMMODITYTYPEModel> GetTypeAndGoodsListBy(Transaction transaction, string WareHouseIds, int WareHouseType, string GoodsTypeId, string GoodsTypePId, string searchKeyName, string searchKeyValue, int? goodsAutoTypeId = null)
        {
            // Takes the same inputs and returns the same shape as GetTypeAndGoodsList, and adds
            // WAREHOUSE_NAME to each commodity. Here the auto-order exclusion is done in SQL with
            // NOT EXISTS instead of in memory.
            List<SELLERCOMMODITYTYPEModel> dataList = new List<SELLERCOMMODITYTYPEModel>();

            DataTable dt;

            //销售商品附加条件
            string addWhere = string.Empty;
            GoodsTypeId = GetSafeIdList(GoodsTypeId);
            GoodsTypePId = GetSafeIdList(GoodsTypePId);
            var warehouseList = WAREHOUSEHelper.GetWarehouseListByIds(transaction, WareHouseIds);

            if (!warehouseList.Any())
                return dataList;

            var warehouseIdList = warehouseList.Where(t => t.WAREHOUSE_ID.HasValue).Select(t => t.WAREHOUSE_ID).ToList();
            if (!warehouseIdList.Any())
                return dataList;
            if (WareHouseType == 2)
            {
                var serverPartIdList = warehouseList.Where(t => !string.IsNullOrWhiteSpace(t.SERVERPART_ID)).Select(t => t.SERVERPART_ID).ToList();
                if (!serverPartIdList.Any())
                    return dataList;
                if (!string.IsNullOrWhiteSpace(GoodsTypeId))
                {
                    addWhere += " AND A.RAWMATERIAL_TYPEID IN(" + GoodsTypeId + " ) ";
                }
                if (!string.IsNullOrWhiteSpace(GoodsTypePId))
                {
                    addWhere += " AND C.COMMODITYTYPE_PID IN(" + GoodsTypePId + ") ";
                }
                // With goodsAutoTypeId set, the NOT EXISTS matches only that type. Without it, any
                // active auto-type row excludes the commodity, whereas in GetTypeAndGoodsList a
                // null id excludes nothing.
                string goodsAutoListWhere = goodsAutoTypeId != null ? string.Format("AND GOODSAUTOTYPE_ID = {0}", goodsAutoTypeId) : "";
                // For service-part goods, the NOT EXISTS looks only at auto-type rows with
                // WAREHOUSE_ID 0, and the join to T_SERVERPART supplies the service part name as
                // WAREHOUSE_NAME.
                string SQL = @"SELECT
                        A.RAWMATERIAL_ID AS SELLERCOMMODITY_ID,
                        A.RAWMATERIAL_NAME AS COMMODITY_NAME,
                        A.RAWMATERIAL_CODE AS COMMODITY_CODE, 
	                    A.RAWMATERIAL_BARCODE AS COMMODITY_BARCODE,
                        A.RAWMATERIAL_RULE AS COMMODITY_UNIT,
                        NVL(A.RAWMATERIAL_DESC,'500g') AS COMMODITY_RULE, 
	                    C.COMMODITYTYPE_NAME AS TYPE_NAME,
                        TO_NUMBER(C.COMMODITYTYPE_INDEX) AS TYPE_INDEX,
                        A.MARKET_PRICE AS COSTTAXPRICE,
                        A.SUPPLIER_ID,NULL AS WAREHOUSE_ID,
                        E.SERVERPART_NAME AS WAREHOUSE_NAME,
                        C.COMMODITYTYPE_ID AS SELLERCOMMODITYTYPE_ID,
                        TO_NUMBER(C.COMMODITYTYPE_PID) AS TYPE_PID,
                        TO_NUMBER(D.COMMODITYTYPE_INDEX) AS TYPE_PINDEX,
                        A.RAWMATERIALBASE_ID AS TABLE_ID 
                    FROM 
                        SENDREC_STORAGE.T_RAWMATERIAL A,
                        HIGHWAY_STORAGE.T_SERVERPART E, 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE C
                    LEFT JOIN 
                        HIGHWAY_STORAGE.T_COMMODITYTYPE D ON C.COMMODITYTYPE_PID = D.COMMODITYTYPE_ID
                    WHERE 
                        A.SERVERPART_ID = E.SERVERPART_ID AND A.RAWMATERIAL_TYPEID = C.COMMODITYTYPE_ID
			            AND NOT EXISTS(SELECT 1 FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE WAREHOUSE_ID = 0 
                        AND RTGOODSAUTOTYPE_STATUS = 1 AND SELLERCOMMODITY_ID = A.RAWMATERIAL_ID " + goodsAutoListWhere + @")
			            AND A.RAWMATERIAL_STATE = 1 AND A.DELIVER_TYPE = 2000 AND A.SERVERPART_ID IN (" + string.Join(",", serverPartIdList) + ")" + addWhere;
                
                dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(SQL, null);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(GoodsTypeId))
                {
                    addWhere += " AND A.SELLERCOMMODITYTYPE_ID IN(" + GoodsTypeId + ") ";
                }
                if (!string.IsNullOrWhiteSpace(GoodsTypePId))
                {
                    addWhere += " AND C.TYPE_PID IN(" + GoodsTypePId + ") ";
                }
                string goodsAutoListWhere = goodsAutoTypeId != null ? string.Format("AND GOODSAUTOTYPE_ID = {0}", goodsAutoTypeId) : "";
                // Here the NOT EXISTS is tied to the row's own warehouse, B.WAREHOUSE_ID, so a
                // commodity excluded in one warehouse can still be listed for another. T_WAREHOUSE
                // supplies WAREHOUSE_NAME.
                string SQL = @"SELECT 
                    A.SELLERCOMMODITY_ID, 
                    A.COMMODITY_NAME, 
                    A.COMMODITY_CODE,
                    A.COMMODITY_BARCODE, 
                    A.COMMODITY_UNIT, 
                    A.COMMODITY_RULE,
                    C.TYPE_NAME, 
                    C.TYPE_INDEX, 
                    B.COSTTAXPRICE, 
                    B.SUPPLIER_ID, 
                    B.WAREHOUSE_ID,
                    E.WAREHOUSE_NAME,
                    C.SELLERCOMMODITYTYPE_ID, 
                    C.TYPE_PID, 
                    D.TYPE_INDEX AS TYPE_PINDEX,
                    A.SELLERCOMMODITY_ID AS TABLE_ID
                FROM 
                    SELLER_STORAGE.T_SELLERCOMMODITY A,
                    SELLER_STORAGE.T_ROLEPRICE B,
                    SELLER_STORAGE.T_WAREHOUSE E,
                    SELLER_STORAGE.T_SELLERCOMMODITYTYPE C
                LEFT JOIN 
                    SELLER_STORAGE.T_SELLERCOMMODITYTYPE D ON C.TYPE_PID = D.SELLERCOMMODITYTYPE_ID
                WHERE 
                    A.SELLERCOMMODITY_ID = B.SELLERCOMMODITY_ID AND  B.WAREHOUSE_ID = E.WAREHOUSE_ID 
                    AND A.SELLERCOMMODITYTYPE_ID = C.SELLERCOMMODITYTYPE_ID 
 		            AND NOT EXISTS (SELECT 1 FROM SELLER_STORAGE.T_RTGOODSAUTOTYPE WHERE SELLERCOMMODITY_ID = A.SELLERCOMMODITY_ID 
                    AND WAREHOUSE_ID = B.WAREHOUSE_ID AND RTGOODSAUTOTYPE_STATUS = 1 " + goodsAutoListWhere + @") 
                    AND A.COMMODITY_STATE = 1 AND B.UPPER_STATE = 1 AND B.WAREHOUSE_ID IN( " + string.Join(",", warehouseIdList) + ") " + addWhere;

                dt = new SuperMap.RealEstate.Seller.Storage.Business.SELLERPROINST(transaction).ExecuteDataTable(SQL, null);
            }

            // Only the keyword filter runs in memory here, because the exclusion already happened
            // in SQL.
            string filter = string.Empty;
            if (!string.IsNullOrWhiteSpace(searchKeyName) && !string.IsNullOrWhiteSpace(searchKeyValue))
            {
                filter += (filter == "" ? "" : " or ") + searchKeyName + " like '%" + searchKeyValue.Replace("'", "''") + "%'";
            }
            dt.DefaultView.RowFilter = filter;
            dt.DefaultView.Sort = "TYPE_PINDEX,TYPE_PID,TYPE_INDEX,COMMODITY_CODE"; // 按商品类型顶层INDEX进行排序
            dt = dt.DefaultView.ToTable();
            
            if (dt.Rows.Count > 0)
            {
                // Image choice, mapping and grouping work as in GetTypeAndGoodsList;
                // WAREHOUSE_NAME is the only extra mapped field.
                var dtImage = IMAGEHelper.GetBillImageTable(transaction, dt, WareHouseType);
                var commodityList = dt.AsEnumerable().Select(p => new TypeAndGoodModel
                {
                    SELLERCOMMODITYTYPE_ID = p.Field<decimal?>("SELLERCOMMODITYTYPE_ID").TryParseToInt(),
                    SELLERCOMMODITY_ID = p.Field<decimal?>("SELLERCOMMODITY_ID").TryParseToInt(),
                    COMMODITY_NAME = p.Field<string>("COMMODITY_NAME"),
                    COMMODITY_CODE = p.Field<string>("COMMODITY_CODE"),
                    COMMODITY_BARCODE = p.Field<string>("COMMODITY_BARCODE"),
                    COMMODITY_RULE = p.Field<string>("COMMODITY_RULE"),
                    TYPE_NAME = p.Field<string>("TYPE_NAME"),
                    COMMODITY_UNIT = p.Field<string>("COMMODITY_UNIT"),
                    COSTTAXPRICE = p.Field<decimal?>("COSTTAXPRICE"),
                    SUPPLIER_ID = p.Field<decimal?>("SUPPLIER_ID").TryParseToInt(),
                    WAREHOUSE_ID = p.Field<decimal?>("WAREHOUSE_ID").TryParseToInt(),
                    WAREHOUSE_NAME = p.Field<string>("WAREHOUSE_NAME"),
                    IMAGE_PATH = dtImage.Select("TABLE_ID = " + p.Field<decimal?>("TABLE_ID").ToString()).Count() > 0 ? dtImage.Select("TABLE_ID = " + p.Field<decimal?>("TABLE_ID").ToString(), "IMAGE_DATE desc")[0]["IMAGE_URL"].ToString() : ""
                }).ToList();
                dataList = dt.AsEnumerable().GroupBy(t => new bi<decimal?, decimal, string>(t.Field<decimal?>("SELLERCOMMODITYTYPE_ID"), t.Field<decimal>("TYPE_PID"), t.Field<string>("TYPE_NAME")))
                .Select(p => new SELLERCOMMODITYTYPEModel
                {
                    SELLERCOMMODITYTYPE_ID = p.Key.t1.TryParseToInt(),
                    TYPE_PID = p.Key.t2.TryParseToInt(),
                    TYPE_NAME = p.Key.t3,
                    CommodityList = commodityList.Where(l => l.SELLERCOMMODITYTYPE_ID == p.Key.t1).ToList()
                }
                ).ToList();
                
            }
            return dataList;
        }

        /// <summary>
        /// 过滤编号列表，只保留数字编号
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string GetSafeIdList(string ids)
        {
            // Null, empty or whitespace input returns an empty string, which every caller here
            // treats as no condition.
            if (string.IsNullOrWhiteSpace(ids))
            {
                return "";
            }
            List<string> idList = new List<string>();
            // Each comma-separated part is trimmed and kept only if it parses as a long, and it is
            // rewritten from the parsed value, so " 07, x,12 " becomes "7,12". Anything else is
            // dropped, including the empty parts left by doubled commas.
            foreach (string item in ids.Split(','))
            {
                long value;
                if (long.TryParse(item.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            // If no part parses, the result is empty and callers build no IN clause from it.
            return string.Join(",", idList);
        }
    }
}

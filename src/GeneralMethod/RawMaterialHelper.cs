/*
 * Reads and writes raw material records in SENDREC_STORAGE.T_RAWMATERIAL, and turns purchase and
 * acceptance data into SENDRECPROINST records with APPLYDETAIL lines. GetRAWMATERIALList builds an
 * SQL WHERE clause from the search parameters, then filters by keyword, sorts and pages the loaded
 * DataTable in memory, mapping each row through BindDataRowToModel. The detail, save and delete
 * methods all work by RAWMATERIAL_ID, and delete only sets RAWMATERIAL_STATE to 0.
 * SynchroDataFromSPurchase creates or updates a type 6000 record from a purchase, calls
 * CreateDeliverBill, and then patches the type 7000 records linked to it from the caller's deliver
 * list. CombineDataFromSPurchase reworks an existing type 6000 record and its type 7000 children,
 * and falls back to SynchroDataFromSPurchase when none is found. SynchroDataFromSAcceptance builds
 * a type 1000 record from an acceptance, links it to the type 7000 record, and writes business,
 * stock and price-fluctuation logs, all on the caller's transaction.
 */
using HZQR.Common.Common;
using HZQR.Common;
using System.Linq;
using AlsaRen.Common.Enums;
using AlsaRen.Common.Model;
using Newtonsoft.Json;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Seller.Storage.Business;
using SuperMap.RealEstate.Personnel.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Data.OleDb;
using SuperMap.RealEstate.CoreFrameWork;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// 物料帮助类
    /// </summary>
    public class RawMaterialHelper
    {
        /// <summary>
        /// 获取物料列表
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="TotalCount">总行数</param>
        /// <param name="searchModel">高级检索实体  
        ///  searchModel.SearchParameter.RAWMATERIAL_IDS //物料ids，逗号隔开
        ///  searchModel.SearchParameter.RAWMATERIALBASE_IDS //物料基础信息表ids，逗号隔开
        ///  searchModel.SearchParameter.RAWMATERIAL_TYPEIDS //物料类型ids，逗号隔开（会查询该类型及其所有子类型物料）
        ///  searchModel.SearchParameter.SERVERPART_IDS //服务区ids，逗号隔开
        ///  searchModel.SearchParameter.OPERATE_DATE_Start //开始时间，包括起始时间的结果。格式：yyyy-MM-dd 
        ///  searchModel.SearchParameter.OPERATE_DATE_End //结束时间（会查询小于结束时间+1天的结果）
        /// </param>
        /// <returns></returns>
        public static List<RAWMATERIALModel> GetRAWMATERIALList(Transaction transaction, ref int TotalCount, SearchModel<RAWMATERIALModel> searchModel)
        {
            // Result list. It stays empty when the query or the paging step leaves no rows.
            List<RAWMATERIALModel> RAWMATERIALModelList = new List<RAWMATERIALModel>();

            // whereSQL is the SQL condition sent to the database. It is either empty or starts
            // with " WHERE ", so it can be appended directly to the SELECT.
            string whereSQL = "";
            // whereSQL2 holds a DataView RowFilter expression for the keyword search. That filter
            // is applied in memory after loading, not in SQL.
            string whereSQL2 = "";
            // With no SearchParameter, no SQL condition is built and every row of the table is
            // loaded before the keyword filter and paging.
            if (searchModel.SearchParameter != null)
            { 

                // The six names passed here are excluded from the generic condition builder,
                // because each of them is turned into SQL by hand below.
                whereSQL = OperationDataHelper<RAWMATERIALModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[]{
                    "RAWMATERIAL_IDS",
                    "RAWMATERIALBASE_IDS",
                    "RAWMATERIAL_TYPEIDS",
                    "SERVERPART_IDS",
                    "OPERATE_DATE_Start",
                    "OPERATE_DATE_End",
                });
                // The WHERE keyword is added only once. Each later clause checks whether whereSQL
                // is still empty to choose between " WHERE " and " AND ".
                if (whereSQL != "") whereSQL = " WHERE " + whereSQL;

                  
                // RAWMATERIAL_IDS is a comma-separated list. It is split and handed to
                // GetInString, which builds the IN-style condition on RAWMATERIAL_ID.
                if (searchModel.SearchParameter.RAWMATERIAL_IDS.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("RAWMATERIAL_ID", searchModel.SearchParameter.RAWMATERIAL_IDS.Split(',').ToList<string>());
                }

                // Same as above for RAWMATERIALBASE_IDS against the RAWMATERIALBASE_ID column.
                if (searchModel.SearchParameter.RAWMATERIALBASE_IDS.TryParseToString() != "")
                {
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("RAWMATERIALBASE_ID", searchModel.SearchParameter.RAWMATERIALBASE_IDS.Split(',').ToList<string>());
                }

                // Type filtering expands the given type ids to include their child types before
                // building an IN list.
                if (searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.TryParseToString() != "")
                {
                    // Only trimmed parts that parse as int are kept. For example, " 12, x,15"
                    // becomes "12,15".
                    string typeIds = string.Join(",", searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.Split(',').Select(o => o.Trim()).Where(o => int.TryParse(o, out int typeId)));
                    // The starting list is copied into a separate variable because
                    // GetSubCommodityType receives it by ref and may replace it with an expanded
                    // list.
                    string RAWMATERIAL_TYPEIDS = typeIds;
                    // The sub-type lookup runs only when at least one valid id survived. Otherwise
                    // RAWMATERIAL_TYPEIDS stays empty.
                    if (typeIds != "")
                    {
                        new COMMODITYTYPE(transaction).GetSubCommodityType(ref RAWMATERIAL_TYPEIDS, typeIds);
                    }
                    // The list coming back from the lookup is filtered to integers again, and a
                    // null result is treated as an empty string.
                    RAWMATERIAL_TYPEIDS = string.Join(",", (RAWMATERIAL_TYPEIDS ?? "").Split(',').Select(o => o.Trim()).Where(o => int.TryParse(o, out int typeId)));
                    // An empty list becomes "IN (NULL)", which no row satisfies. Ids that are all
                    // invalid therefore give an empty result instead of no type filter.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "RAWMATERIAL_TYPEID IN (" + (RAWMATERIAL_TYPEIDS == "" ? "NULL" : RAWMATERIAL_TYPEIDS) + ")";
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Server part ids are filtered the same way: " 5,a, 9" becomes "5,9", and an
                    // all-invalid list ends up as "IN (NULL)".
                    string SERVERPART_IDS = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Select(o => o.Trim()).Where(o => int.TryParse(o, out int serverpartId)));
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + (SERVERPART_IDS == "" ? "NULL" : SERVERPART_IDS) + ")";
                }

                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the part before the first space is used, so a value with a time after
                    // the date keeps just the date. Doubling single quotes keeps the value inside
                    // the SQL string literal.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }

                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 to the end date makes the bound exclusive at the start of the next
                    // day. An end date of day D therefore matches every time on day D.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }

            }

            // The full filtered result is loaded here. Keyword filtering, sorting, counting and
            // paging all work on this in-memory DataTable.
            DataTable dtTemp = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL" + whereSQL);
            // keyWord.Key is a comma-separated list of column names joined with OR. For example,
            // Key "RAWMATERIAL_NAME,RAWMATERIAL_CODE" with Value "ab" gives "RAWMATERIAL_NAME like
            // '%ab%' or RAWMATERIAL_CODE like '%ab%'".
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                whereSQL2 = "";
                // A null keyword value becomes an empty string, giving "like '%%'" for every
                // listed column.
                foreach (string strKey in searchModel.keyWord.Key.Split(',')) { whereSQL2 += (whereSQL2 == "" ? "" : " or ") + strKey + " like '%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'"; }
            }
            // The filter uses DataView RowFilter syntax, not Oracle SQL, so the column names in
            // Key must exist in the loaded table.
            if (whereSQL2 != "") { dtTemp.DefaultView.RowFilter = whereSQL2; }

            // SortStr is a DataView sort expression. ToTable then copies only the filtered rows,
            // in sorted order, into a new table.
            dtTemp.DefaultView.Sort = searchModel.SortStr;
            dtTemp = dtTemp.DefaultView.ToTable();
            // TotalCount is taken after the keyword filter but before paging, so it reports every
            // match rather than the size of one page.
            TotalCount = dtTemp.Rows.Count;
            // GetDataTableWithPageSize cuts out the requested page using PageSize and PageIndex.
            dtTemp = CommonHelper.GetDataTableWithPageSize(dtTemp, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtTemp.Rows)
            {
                RAWMATERIALModel rawmaterialModel = new RAWMATERIALModel();
                // Every row is mapped through BindDataRowToModel, so a column added to the model
                // must also be read there.
                BindDataRowToModel(dr, rawmaterialModel);
                RAWMATERIALModelList.Add(rawmaterialModel);
            }

            return RAWMATERIALModelList;
        }

        /// <summary>
        /// 绑定数据行到RAWMATERIAL实体
        /// </summary>
        /// <param name="drRAWMATERIAL">数据行</param>
        /// <param name="rawmaterialModel">初始化后的RAWMATERIALModel对象</param>
        public static void BindDataRowToModel(DataRow drRAWMATERIAL, RAWMATERIALModel rawmaterialModel)
        {

            // Numeric columns are assigned only when their text is non-empty, so a DBNull value,
            // whose ToString is "", leaves the model property untouched. Each column named below
            // must exist in the row, or the DataRow indexer throws.
            if (drRAWMATERIAL["RAWMATERIAL_ID"].ToString() != "")
            {
                rawmaterialModel.RAWMATERIAL_ID = drRAWMATERIAL["RAWMATERIAL_ID"].TryParseToInt();
            }
            if (drRAWMATERIAL["RAWMATERIALBASE_ID"].ToString() != "")
            {
                rawmaterialModel.RAWMATERIALBASE_ID = drRAWMATERIAL["RAWMATERIALBASE_ID"].TryParseToInt();
            }
            if (drRAWMATERIAL["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                rawmaterialModel.RAWMATERIAL_TYPEID = drRAWMATERIAL["RAWMATERIAL_TYPEID"].TryParseToInt();
            }
            // String columns are copied as they are. A DBNull value becomes an empty string rather
            // than null.
            rawmaterialModel.RAWMATERIAL_NAME = drRAWMATERIAL["RAWMATERIAL_NAME"].ToString();
            rawmaterialModel.RAWMATERIAL_CODE = drRAWMATERIAL["RAWMATERIAL_CODE"].ToString();
            rawmaterialModel.RAWMATERIAL_BARCODE = drRAWMATERIAL["RAWMATERIAL_BARCODE"].ToString();
            rawmaterialModel.RAWMATERIAL_RULE = drRAWMATERIAL["RAWMATERIAL_RULE"].ToString();
            rawmaterialModel.RAWMATERIAL_UNIT = drRAWMATERIAL["RAWMATERIAL_UNIT"].ToString();
            if (drRAWMATERIAL["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                // Price and ratio columns are parsed as double. The upper and lower limits and
                // both floating ratios are stored without any rounding.
                rawmaterialModel.RAWMATERIAL_PURCHASEPRICE = drRAWMATERIAL["RAWMATERIAL_PURCHASEPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL["FLOATING_RATIO"].ToString() != "")
            {
                rawmaterialModel.FLOATING_RATIO = drRAWMATERIAL["FLOATING_RATIO"].TryParseToDouble();
            }
            if (drRAWMATERIAL["RAWMATERIAL_MAXPRICE"].ToString() != "")
            {
                rawmaterialModel.RAWMATERIAL_MAXPRICE = drRAWMATERIAL["RAWMATERIAL_MAXPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL["DOWNWARDFLOATING_RATIO"].ToString() != "")
            {
                rawmaterialModel.DOWNWARDFLOATING_RATIO = drRAWMATERIAL["DOWNWARDFLOATING_RATIO"].TryParseToDouble();
            }
            if (drRAWMATERIAL["RAWMATERIAL_MINPRICE"].ToString() != "")
            {
                rawmaterialModel.RAWMATERIAL_MINPRICE = drRAWMATERIAL["RAWMATERIAL_MINPRICE"].TryParseToDouble();
            }
            if (drRAWMATERIAL["SERVERPART_ID"].ToString() != "")
            {
                rawmaterialModel.SERVERPART_ID = drRAWMATERIAL["SERVERPART_ID"].TryParseToInt();
            }
            if (drRAWMATERIAL["RAWMATERIAL_STATE"].ToString() != "")
            {
                // RAWMATERIAL_STATE is parsed as short. DeleteRAWMATERIAL writes the value 0 into
                // this column.
                rawmaterialModel.RAWMATERIAL_STATE = drRAWMATERIAL["RAWMATERIAL_STATE"].TryParseToShort();
            }
            // OPERATE_DATE stays a string in whatever form the column value's ToString produces.
            // Blank values leave the property unset.
            if (!string.IsNullOrWhiteSpace(drRAWMATERIAL["OPERATE_DATE"].ToString()))
            {
                rawmaterialModel.OPERATE_DATE = drRAWMATERIAL["OPERATE_DATE"].ToString();
            }
            rawmaterialModel.RAWMATERIAL_DESC = drRAWMATERIAL["RAWMATERIAL_DESC"].ToString();
            if (drRAWMATERIAL["UNIT_COUNT"].ToString() != "")
            {
                // UNIT_COUNT is read as an int here. The purchase-to-delivery code further down
                // reads the same column as a double rounded to 6 places.
                rawmaterialModel.UNIT_COUNT = drRAWMATERIAL["UNIT_COUNT"].TryParseToInt();
            }

        }

        /// <summary>
        /// 根据ID获取物料实体 
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="RAWMATERIALId">物料Id</param>
        /// <returns></returns>
        public static RAWMATERIALModel GetRAWMATERIALDetail(Transaction transaction, int RAWMATERIALId)
        {
            // A new model is returned even when no row matches. In that case none of its fields
            // are bound from the database.
            RAWMATERIALModel rawmaterialModel = new RAWMATERIALModel();
            string whereSQL = "WHERE RAWMATERIAL_ID = " + RAWMATERIALId.ToString();
            // The id is an int, so the WHERE clause is a plain numeric comparison, for example
            // "WHERE RAWMATERIAL_ID = 42".
            DataTable dtTemp = new SENDRECPROINST(transaction).ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL " + whereSQL);

            // Only the first row is bound. Any further rows with the same id are ignored.
            if (dtTemp.Rows.Count > 0)
            {
                BindDataRowToModel(dtTemp.Rows[0], rawmaterialModel);
            }

            return rawmaterialModel;
        }

        /// <summary>
        /// 添加或编辑物料
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="rawmaterialModel">物料实体</param>
        /// <returns></returns>
        public static bool SynchroRAWMATERIAL(Transaction transaction, RAWMATERIALModel rawmaterialModel)
        {
            // flag is never changed. The method returns false only when an update targets an id
            // that is not in the table.
            bool flag = true;
            string result;

            #region 实体对象映射Storage准备数据

            //需要进行引用处理的属性名数组
            List<String> RefStrs = new List<string>();
            // These six search-only names, the same ones excluded from the WHERE builder in
            // GetRAWMATERIALList, are passed to GetTableExcuteSQL as RefStrs.
            RefStrs.Add("RAWMATERIAL_IDS");
            RefStrs.Add("RAWMATERIALBASE_IDS");
            RefStrs.Add("RAWMATERIAL_TYPEIDS");
            RefStrs.Add("SERVERPART_IDS");
            RefStrs.Add("OPERATE_DATE_Start");
            RefStrs.Add("OPERATE_DATE_End");

            //属性名与数据库字段名对应Dictionary
            Dictionary<string, string> KeyMapStrs = new Dictionary<string, string>();
            // OPERATE_DATE is mapped to an SQL expression instead of a value. A text date with
            // time goes through TO_DATE with a time format, and a blank value becomes the NULL
            // literal.
            if (!string.IsNullOrWhiteSpace(rawmaterialModel.OPERATE_DATE))
            {
                KeyMapStrs.Add("OPERATE_DATE", "TO_DATE('" + rawmaterialModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                KeyMapStrs.Add("OPERATE_DATE", "NULL");
            }
            //主表数据准备
            string storageTableName = "SENDREC_STORAGE.T_RAWMATERIAL";
            // These are the key column and the sequence used to generate the statement. The insert
            // path draws the new id from the same sequence.
            string storageKeyName = "RAWMATERIAL_ID";
            string storageSeqName = "SEQ_RAWMATERIAL";
            string whereCalues;
            #endregion 实体对象映射Storage准备数据

            SENDRECPROINST sendrecproinstBLL = new SENDRECPROINST(transaction);

            // A non-null id means update. The row must already exist, because this method never
            // inserts under an id chosen by the caller.
            if (rawmaterialModel.RAWMATERIAL_ID != null)
            {
                whereCalues = " WHERE RAWMATERIAL_ID = " + rawmaterialModel.RAWMATERIAL_ID.ToString();
                // This existence check comes before the statement is built. A missing row returns
                // false without writing anything.
                if (sendrecproinstBLL.ExecuteDataTable("SELECT * FROM " + storageTableName + whereCalues).Rows.Count > 0)
                {
                    // Update path: the mode argument is 1 and the WHERE clause pins the statement
                    // to this id.
                    result = OperationDataHelper<RAWMATERIALModel>.GetTableExcuteSQL(rawmaterialModel, 1, storageTableName, storageKeyName, storageSeqName, KeyMapStrs, RefStrs, whereCalues);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Insert path: the next sequence value is read from DUAL before the statement is
                // built.
                DataTable dtRAWMATERIAL_ID = sendrecproinstBLL.ExecuteDataTable("SELECT " + storageSeqName + ".NEXTVAL FROM DUAL");

                // The new id is written back into the passed model, so the caller sees it after
                // the call.
                rawmaterialModel.RAWMATERIAL_ID = dtRAWMATERIAL_ID.Rows[0][0].TryParseToInt();
                // Insert path: the mode argument is 0 and there is no WHERE clause. The statement
                // uses the id just assigned.
                result = OperationDataHelper<RAWMATERIALModel>.GetTableExcuteSQL(rawmaterialModel, 0, storageTableName, storageKeyName, storageSeqName, KeyMapStrs, RefStrs, "");
            }
            // The generated statement runs on the caller's transaction. Commit or rollback is left
            // to the caller.
            sendrecproinstBLL.ExecuteNonQuery(result);

            return flag;
        }

        /// <summary>
        /// 通过ID删除物料
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="RAWMATERIALId">物料Id</param>
        /// <returns></returns>
        public static bool DeleteRAWMATERIAL(Transaction transaction, int? RAWMATERIALId)
        {
            // Deletion only sets RAWMATERIAL_STATE to 0; the row remains. A null id returns false
            // without touching the database.
            bool flag = false;

            if (RAWMATERIALId != null)
            {
                string result = "UPDATE SENDREC_STORAGE.T_RAWMATERIAL SET RAWMATERIAL_STATE = 0 WHERE RAWMATERIAL_ID = " + RAWMATERIALId;
                // ExecuteNonQuery gives the affected row count, so an id with no matching row also
                // returns false.
                if (new SENDRECPROINST(transaction).ExecuteNonQuery(result) > 0)
                {
                    flag = true;
                }
            }

            return flag;
        }

        #region 门店配送单的操作
        #region 采购业务采购单更改（采购转配送）
        /// <summary>
        /// 更新配送数据库从采购单(审核状态为1003)
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="PurchaseId">采购单ID</param>
        /// <param name="DeliverList">配送单列表</param>
        /// <returns></returns>
        public static bool SynchroDataFromSPurchase(Transaction transaction, int PurchaseId, List<GOODSDELIVERModel> DeliverList)
        {
            // flag is never set to false. The method returns true even when the purchase or the
            // shop is not found and nothing is written.
            bool flag = true;
            string strStaffName = "";
            // The AppSettings value "WJMerchantId" is parsed into the SUPPLIER_ID of a newly
            // created record.
            string WjCenterId = System.Configuration.ConfigurationManager.AppSettings["WJMerchantId"];
            #region 同步采购单
            PURCHASE purchaseBLL = new PURCHASE(transaction);
            purchaseBLL.PURCHASE_ID = PurchaseId;
            // Select loads the purchase by id. When it returns false, the whole method does
            // nothing.
            if (purchaseBLL.Select())
            {
                #region 采购信息插入到配送表
                SERVERPARTSHOP serverpartshopBLL = new SERVERPARTSHOP(transaction);
                // The purchase's SUPPLIER_ID is used as the shop id, and the new record's server
                // part and shop come from that shop.
                serverpartshopBLL.SERVERPARTSHOP_ID = purchaseBLL.SUPPLIER_ID;
                if (serverpartshopBLL.Select())
                {
                    SENDRECPROINST DeliverProinstSBLL = new SENDRECPROINST(transaction);
                    // The search looks for an existing type 6000 record with the same purchase
                    // code and shop. The values it finds are then read back from
                    // DeliverProinstSBLL.
                    DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_TYPE", 6000);
                    DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_CODE", purchaseBLL.PURCHASE_CODE);
                    DeliverProinstSBLL.AddSearchParameter("SERVERPARTSHOP_ID", purchaseBLL.SUPPLIER_ID);

                    if (DeliverProinstSBLL.Search())
                    {
                        // Existing record path: purchase state 1001 sets the record state to 2000,
                        // 1002 sets 4000 and 1003 sets 5000. Any other purchase state leaves it as
                        // it was.
                        switch (purchaseBLL.PURCHASE_STATE)
                        {
                            case 1001:
                                DeliverProinstSBLL.SENDRECPROINST_STATE = 2000;
                                DeliverProinstSBLL.Update();
                                break;
                            case 1002:
                                DeliverProinstSBLL.SENDRECPROINST_STATE = 4000;
                                DeliverProinstSBLL.Update();
                                break;
                            case 1003:
                                DeliverProinstSBLL.SENDRECPROINST_STATE = 5000;
                                DeliverProinstSBLL.Update();
                                break;
                        }
                        // Any purchase state of 1010 or more closes the record, unless its state
                        // is already 9000 or higher. For example, a record at 5000 becomes 9000
                        // with a finish date of now.
                        if (purchaseBLL.PURCHASE_STATE >= 1010 && DeliverProinstSBLL.SENDRECPROINST_STATE < 9000)
                        {
                            DeliverProinstSBLL.SENDRECPROINST_FINISHDATE = DateTime.Now;
                            DeliverProinstSBLL.SENDRECPROINST_STATE = 9000;
                            DeliverProinstSBLL.Update();
                        }

                        #region 数据更新库操作
                        // CreateDeliverBill runs only when no type 7000 record with DELIVER_TYPE
                        // 2000 points at this record through TARGETSERVERPART_ID. A repeated call
                        // therefore does not create a second set.
                        if (DeliverProinstSBLL.FillCollection("WHERE SENDRECPROINST_TYPE = 7000 AND TARGETSERVERPART_ID = " + DeliverProinstSBLL.SENDRECPROINST_ID + " AND DELIVER_TYPE = 2000").Count == 0)
                        {
                            // strStaffName is passed by ref to CreateDeliverBill. This method does
                            // not read it afterwards.
                            SENDRECPROINST.CreateDeliverBill(DeliverProinstSBLL, ref strStaffName);//生成总配送单

                            // Each generated type 7000 record whose SUPPLIER_ID matches an entry
                            // in DeliverList takes that entry's code and delivery date. The first
                            // matching entry wins.
                            foreach (SENDRECPROINST SPDeliver in DeliverProinstSBLL.FillCollection("WHERE TARGETSERVERPART_ID = " + DeliverProinstSBLL.SENDRECPROINST_ID + " AND SENDRECPROINST_TYPE = 7000 AND DELIVER_TYPE = 2000"))
                            {
                                if (DeliverList.Exists(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID))
                                {
                                    SPDeliver.SENDRECPROINST_CODE = DeliverList.Find(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID).GOODSDELIVER_CODE;
                                    SPDeliver.SENDRECPROINST_DATE = Convert.ToDateTime(DeliverList.Find(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID).DELIVER_DATE);
                                    SPDeliver.Update();
                                }
                            }
                        }
                        #endregion 数据更新库操作

                        // The existing record path ends here. Its APPLYDETAIL lines are not
                        // rebuilt from the purchase detail.
                        return flag;
                    }

                    // New record path: the purchase detail lines feed both the header totals and
                    // the APPLYDETAIL rows.
                    string sqlDetail = "SELECT * FROM SELLER_STORAGE.T_PURCHASEDETAIL WHERE PURCHASE_ID = " + PurchaseId.ToString();
                    DataTable dtDetail = purchaseBLL.ExecuteDataTable(sqlDetail);

                    #region 封装配送单实体
                    SENDRECPROINSTModel DeliverProinst = new SENDRECPROINSTModel();
                    DeliverProinst.SENDRECPROINST_CODE = purchaseBLL.PURCHASE_CODE;
                    // The name is built from the server part name with "服务区" removed, the shop
                    // name, a yyyyMMddHHmmss timestamp and a fixed suffix.
                    DeliverProinst.SENDRECPROINST_NAME = "【" + serverpartshopBLL.SERVERPART_NAME.Replace("服务区", "") + " " + serverpartshopBLL.SHOPNAME + "】" + DateTime.Now.ToString("yyyyMMddHHmmss") + " 采购业务";
                    DeliverProinst.SENDRECPROINST_TYPE = 6000;
                    DeliverProinst.SERVERPART_ID = serverpartshopBLL.SERVERPART_ID;
                    DeliverProinst.SERVERPARTSHOP_ID = serverpartshopBLL.SERVERPARTSHOP_ID;
                    // The supplier id comes from configuration and the supplier name is fixed
                    // text, not taken from the purchase.
                    DeliverProinst.SUPPLIER_ID = WjCenterId.TryParseToInt();
                    DeliverProinst.SUPPLIER_NAME = "示例配送商贸";
                    DeliverProinst.PASSPORT_NAME = purchaseBLL.PURCHASE_PERSON;
                    DeliverProinst.SENDRECPROINST_DATE = purchaseBLL.PURCHASE_DATE.ToString();
                    // Header totals are sums of the detail columns, each rounded to 2 decimals.
                    DeliverProinst.OPERATE_TOTALCOUNT = dtDetail.Compute("sum(PURCHASE_COUNT)", "").TryParseToDouble().Round(2);
                    DeliverProinst.TOTAL_COUNT = dtDetail.Compute("sum(TOTAL_COUNT)", "").TryParseToDouble().Round(2);
                    DeliverProinst.TOTAL_TAXPRICE = dtDetail.Compute("sum(TOTAL_TAXPRICE)", "").TryParseToDouble().Round(2);
                    DeliverProinst.TOTAL_PRICE = dtDetail.Compute("sum(TOTAL_PRICE)", "").TryParseToDouble().Round(2);
                    // New record state: purchase state 1002 gives 4000, 1003 gives 5000, and any
                    // other value, 1001 included, gives 9000.
                    DeliverProinst.SENDRECPROINST_STATE = (short)(purchaseBLL.PURCHASE_STATE == 1002 ? 4000 : (purchaseBLL.PURCHASE_STATE == 1003 ? 5000 : 9000));
                    DeliverProinst.SENDRECPROINST_DESC = purchaseBLL.PURCHASE_DESC;
                    DeliverProinst.DELIVER_TYPE = 2000;
                    // The finish date is set only for exactly 1010, even though other states also
                    // produce 9000 above.
                    if (purchaseBLL.PURCHASE_STATE == 1010) { DeliverProinst.SENDRECPROINST_FINISHDATE = DateTime.Now; }
                    #endregion

                    #region 数据库操作

                    // The header is saved first. The lines below read
                    // DeliverProinst.SENDRECPROINST_ID after this call to link each APPLYDETAIL to
                    // it.
                    SENDRECPROINSTHelper.SynchroSENDRECPROINST(transaction, DeliverProinst);

                    // Material rows of the same server part are loaded once. Each purchase line
                    // then looks up its type and unit count here.
                    string sqlRawmaterial = "SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL WHERE SERVERPART_ID = " + DeliverProinst.SERVERPART_ID;
                    DataTable dtRawmaterial = DeliverProinstSBLL.ExecuteDataTable(sqlRawmaterial);

                    SUPPLIER GoodsSupplierBLL1 = new SUPPLIER(transaction);
                    // The seller's suppliers are loaded once, and used only to fill in supplier
                    // names missing from purchase lines.
                    DataTable dtSupplier = GoodsSupplierBLL1.FillDataTable("WHERE SELLER_ID = " + purchaseBLL.SELLER_ID);

                    // Lines are inserted in PURCHASEDETAIL_ID order. The empty filter keeps every
                    // row.
                    DataRow[] drArray = dtDetail.Select("", "PURCHASEDETAIL_ID");
                    for (int i = 0; i < drArray.Length; i++)
                    {
                        DataRow drPurchaseDetail = drArray[i];
                        APPLYDETAIL APPLYDETAILS = new APPLYDETAIL(transaction);
                        APPLYDETAILS.SENDRECPROINST_ID = DeliverProinst.SENDRECPROINST_ID;                                                               //配送单ID
                        // SELLERCOMMODITY_ID is stored as RAWMATERIAL_ID. The material lookup and
                        // the later matching all key on this value.
                        APPLYDETAILS.RAWMATERIAL_ID = drPurchaseDetail["SELLERCOMMODITY_ID"].TryParseToInt();                                       //物料ID
                        APPLYDETAILS.RAWMATERIAL_NAME = drPurchaseDetail["COMMODITY_NAME"].ToString();            //物料名称
                        APPLYDETAILS.RAWMATERIAL_BARCODE = drPurchaseDetail["COMMODITY_BARCODE"].ToString();            //物料条码
                        APPLYDETAILS.RAWMATERIAL_CODE = drPurchaseDetail["COMMODITY_CODE"].ToString();            //物料编码
                        APPLYDETAILS.RAWMATERIAL_UNIT = drPurchaseDetail["PURCHASE_UNIT"].ToString();            //物料单位
                        APPLYDETAILS.APPLYDETAIL_DESC = drPurchaseDetail["COMMODITY_RULE"].ToString();            //物料规格
                        APPLYDETAILS.SUPPLIER_ID = drPurchaseDetail["SUPPLIER_ID"].TryParseToInt();                                         //供应商ID
                        APPLYDETAILS.SUPPLIER_NAME = drPurchaseDetail["SUPPLIER_NAME"].ToString(); //供应商名称
                        APPLYDETAILS.DUTY_PARAGRAPH = drPurchaseDetail["DUTY_PARAGRAPH"].TryParseToDouble().Round(2);                           //物料关税比例
                        APPLYDETAILS.PURCHASE_TAXPRICE = drPurchaseDetail["PURCHASE_TAXPRICE"].TryParseToDouble().Round(6);                           //物料税价
                        APPLYDETAILS.PURCHASE_PRICE = drPurchaseDetail["PURCHASE_PRICE"].TryParseToDouble().Round(6);                           //物料进货单价
                        APPLYDETAILS.TOTAL_TAXPRICE = drPurchaseDetail["TOTAL_TAXPRICE"].TryParseToDouble().Round(2);                               //物料税价总价
                        APPLYDETAILS.TOTAL_PRICE = drPurchaseDetail["TOTAL_PRICE"].TryParseToDouble().Round(2);                               //物料进货价格
                        // MATERIALFLOW keeps the source PURCHASEDETAIL_ID, linking each
                        // APPLYDETAIL row back to its purchase line.
                        APPLYDETAILS.MATERIALFLOW = drPurchaseDetail["PURCHASEDETAIL_ID"].TryParseToInt();                                       //物料关联ID

                        // When the material is known, its type and unit count are copied.
                        // Otherwise the unit count defaults to 1 and the type stays unset.
                        if (dtRawmaterial.Select("RAWMATERIAL_ID = " + APPLYDETAILS.RAWMATERIAL_ID).Length > 0)
                        {
                            DataRow drRAWMATERIAL = dtRawmaterial.Select("RAWMATERIAL_ID = " + APPLYDETAILS.RAWMATERIAL_ID)[0];
                            APPLYDETAILS.RAWMATERIAL_TYPEID = drRAWMATERIAL["RAWMATERIAL_TYPEID"].TryParseToInt();
                            APPLYDETAILS.UNIT_COUNT = drRAWMATERIAL["UNIT_COUNT"].TryParseToDouble().Round(6);                                    //物料换算率
                        }
                        else
                        {
                            APPLYDETAILS.UNIT_COUNT = 1;
                        }
                        // The purchase unit text is translated through the COMMODITY_UNIT
                        // dictionary. An empty result falls back to unit value 3.
                        string strOPERATE_UNIT = DictionaryHelper.GetFieldEnumValue("COMMODITY_UNIT", drPurchaseDetail["PURCHASE_UNIT"].ToString(), transaction);
                        if (strOPERATE_UNIT != "")
                        {
                            APPLYDETAILS.OPERATE_UNIT = strOPERATE_UNIT.TryParseToShort();          //物料进货单位
                        }
                        else
                        {
                            APPLYDETAILS.OPERATE_UNIT = 3;
                        }
                        APPLYDETAILS.OPERATE_COUNT = drPurchaseDetail["PURCHASE_COUNT"].TryParseToDouble().Round(2);                                 //物料数量
                        // Total count is the count times the unit count, rounded to 2 decimals.
                        // For example, 4 × 12 = 48, and 2.5 × 0.333333 = 0.8333325, which rounds
                        // to 0.83.
                        APPLYDETAILS.TOTAL_COUNT = (APPLYDETAILS.OPERATE_COUNT * APPLYDETAILS.UNIT_COUNT).Value.Round(2);                   //物料总数量
                        // The supplier name is taken from the seller's supplier table only when
                        // the line has none and does have a supplier id.
                        if (drPurchaseDetail["SUPPLIER_NAME"].ToString() == "" && APPLYDETAILS.SUPPLIER_ID != null)
                        {
                            if (dtSupplier.Select("SUPPLIER_ID = " + APPLYDETAILS.SUPPLIER_ID).Length > 0)
                            {
                                APPLYDETAILS.SUPPLIER_NAME = dtSupplier.Select("SUPPLIER_ID = " + APPLYDETAILS.SUPPLIER_ID)[0]["SUPPLIER_NAME"].ToString(); //供应商名称
                            }
                        }

                        APPLYDETAILS.Insert();
                    }

                    // The saved header is reloaded by id, so CreateDeliverBill works on the stored
                    // record that now has its detail lines.
                    DeliverProinstSBLL.ResetProperty();
                    DeliverProinstSBLL.SENDRECPROINST_ID = DeliverProinst.SENDRECPROINST_ID;
                    DeliverProinstSBLL.Select();

                    SENDRECPROINST.CreateDeliverBill(DeliverProinstSBLL, ref strStaffName);//生成总配送单

                    #region 数据更新库操作
                    // The new type 7000 records are patched the same way as on the existing record
                    // path: code and date come from the DeliverList entry with the same
                    // SUPPLIER_ID.
                    foreach (SENDRECPROINST SPDeliver in DeliverProinstSBLL.FillCollection("WHERE SENDRECPROINST_TYPE = 7000 AND TARGETSERVERPART_ID = " + DeliverProinstSBLL.SENDRECPROINST_ID + " AND DELIVER_TYPE = 2000"))
                    {
                        if (DeliverList.Exists(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID))
                        {
                            SPDeliver.SENDRECPROINST_CODE = DeliverList.Find(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID).GOODSDELIVER_CODE;
                            SPDeliver.SENDRECPROINST_DATE = Convert.ToDateTime(DeliverList.Find(o => o.SUPPLIER_ID == SPDeliver.SUPPLIER_ID).DELIVER_DATE);
                            SPDeliver.Update();
                        }
                    }
                    #endregion 数据更新库操作
                    #endregion 数据库操作
                }
                #endregion
            }
            #endregion

            return flag;
        }
        #endregion 采购业务采购单更改（采购转配送）

        #region 采购业务采购单更改（采购转配送）合单备选
        /// <summary>
        /// 更新配送数据库从采购单(审核状态为1003)
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="PurchaseId">采购单ID</param>
        /// <param name="DeliverList">配送单列表</param>
        /// <returns></returns>
        public static bool CombineDataFromSPurchase(Transaction transaction, int PurchaseId, List<GOODSDELIVERModel> DeliverList)
        {
            // As in SynchroDataFromSPurchase, flag is never set to false, and a missing purchase
            // or shop returns true with no changes.
            bool flag = true;
            string WjCenterId = System.Configuration.ConfigurationManager.AppSettings["WJMerchantId"];
            #region 同步采购单
            PURCHASE purchaseBLL = new PURCHASE(transaction);
            purchaseBLL.PURCHASE_ID = PurchaseId;
            if (purchaseBLL.Select())
            {
                #region 采购信息插入到配送表
                SERVERPARTSHOP serverpartshopBLL = new SERVERPARTSHOP(transaction);
                serverpartshopBLL.SERVERPARTSHOP_ID = purchaseBLL.SUPPLIER_ID;
                if (serverpartshopBLL.Select())
                {
                    SENDRECPROINST DeliverProinstSBLL = new SENDRECPROINST(transaction);
                    DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_TYPE", 6000);
                    DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_CODE", purchaseBLL.PURCHASE_CODE);
                    DeliverProinstSBLL.AddSearchParameter("SERVERPARTSHOP_ID", purchaseBLL.SUPPLIER_ID);
                    // The first search uses the exact purchase code. If that fails, the search
                    // runs again with "【合】" removed. For example, "P1【合】" is retried as "P1".
                    if (!DeliverProinstSBLL.Search())
                    {
                        // The object is reset before the second search, so the first attempt's
                        // parameters are not carried over.
                        DeliverProinstSBLL.ResetProperty();
                        DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_TYPE", 6000);
                        DeliverProinstSBLL.AddSearchParameter("SENDRECPROINST_CODE", purchaseBLL.PURCHASE_CODE.Replace("【合】", ""));
                        DeliverProinstSBLL.AddSearchParameter("SERVERPARTSHOP_ID", purchaseBLL.SUPPLIER_ID);
                        if (!DeliverProinstSBLL.Search())
                        {
                            // When neither code finds a type 6000 record, the plain
                            // synchronisation creates one. Its result is returned directly.
                            return SynchroDataFromSPurchase(transaction, PurchaseId, DeliverList);
                        }
                    }

                    string sqlDetail = "SELECT * FROM SELLER_STORAGE.T_PURCHASEDETAIL WHERE PURCHASE_ID = " + PurchaseId.ToString();
                    DataTable dtDetail = purchaseBLL.ExecuteDataTable(sqlDetail);

                    #region 封装配送单实体
                    // The found record takes the purchase's current code, which may carry "【合】",
                    // along with its person, date, totals and description. Its state is not
                    // changed here.
                    DeliverProinstSBLL.SENDRECPROINST_CODE = purchaseBLL.PURCHASE_CODE;
                    DeliverProinstSBLL.PASSPORT_NAME = purchaseBLL.PURCHASE_PERSON;
                    DeliverProinstSBLL.SENDRECPROINST_DATE = purchaseBLL.PURCHASE_DATE;
                    if (purchaseBLL.PURCHASE_STATE == 1010) { DeliverProinstSBLL.SENDRECPROINST_FINISHDATE = DateTime.Now; }
                    DeliverProinstSBLL.OPERATE_TOTALCOUNT = dtDetail.Compute("sum(PURCHASE_COUNT)", "").TryParseToDouble().Round(2);
                    DeliverProinstSBLL.TOTAL_COUNT = dtDetail.Compute("sum(TOTAL_COUNT)", "").TryParseToDouble().Round(2);
                    DeliverProinstSBLL.TOTAL_TAXPRICE = dtDetail.Compute("sum(TOTAL_TAXPRICE)", "").TryParseToDouble().Round(2);
                    DeliverProinstSBLL.TOTAL_PRICE = dtDetail.Compute("sum(TOTAL_PRICE)", "").TryParseToDouble().Round(2);
                    DeliverProinstSBLL.SENDRECPROINST_DESC = purchaseBLL.PURCHASE_DESC;
                    // The header is updated before the lines are reconciled. Its totals come from
                    // the purchase detail, not from the APPLYDETAIL rows.
                    DeliverProinstSBLL.Update();
                    #endregion

                    #region 数据库操作

                    // The material lookup uses the found record's own SERVERPART_ID, which was
                    // loaded by the search.
                    string sqlRawmaterial = "SELECT * FROM SENDREC_STORAGE.T_RAWMATERIAL WHERE SERVERPART_ID = " + DeliverProinstSBLL.SERVERPART_ID;
                    DataTable dtRawmaterial = DeliverProinstSBLL.ExecuteDataTable(sqlRawmaterial);

                    SUPPLIER GoodsSupplierBLL1 = new SUPPLIER(transaction);
                    DataTable dtSupplier = GoodsSupplierBLL1.FillDataTable("WHERE SELLER_ID = " + purchaseBLL.SELLER_ID);


                    List<APPLYDETAIL> APPLYDETAILSModelList = new List<APPLYDETAIL>();
                    // The record's existing lines are held in a list. They are matched to purchase
                    // lines by RAWMATERIAL_ID, and lines inserted below are added to the same
                    // list.
                    APPLYDETAILSModelList = new APPLYDETAIL(transaction).FillCollection("WHERE SENDRECPROINST_ID = " + DeliverProinstSBLL.SENDRECPROINST_ID);

                    DataRow[] drArray = dtDetail.Select("", "PURCHASEDETAIL_ID");
                    for (int i = 0; i < drArray.Length; i++)
                    {
                        DataRow drPurchaseDetail = drArray[i];
                        // An existing line updates only its count, total count and total prices.
                        // Its unit count, unit prices and descriptive fields are kept.
                        if (APPLYDETAILSModelList.Exists(o => o.RAWMATERIAL_ID == drPurchaseDetail["SELLERCOMMODITY_ID"].TryParseToInt()))
                        {
                            APPLYDETAIL APPLYDETAILSModel = APPLYDETAILSModelList.Find(o => o.RAWMATERIAL_ID == drPurchaseDetail["SELLERCOMMODITY_ID"].TryParseToInt());
                            APPLYDETAILSModel.OPERATE_COUNT = drPurchaseDetail["PURCHASE_COUNT"].TryParseToDouble().Round(2);                               //物料数量
                            // The total count reuses the stored unit count. For example, a new
                            // count of 3 with a unit count of 6 gives 18.
                            APPLYDETAILSModel.TOTAL_COUNT = (APPLYDETAILSModel.OPERATE_COUNT * APPLYDETAILSModel.UNIT_COUNT).Value.Round(2);                 //物料总数量
                            APPLYDETAILSModel.TOTAL_TAXPRICE = drPurchaseDetail["TOTAL_TAXPRICE"].TryParseToDouble().Round(2);                              //物料税价总价
                            APPLYDETAILSModel.TOTAL_PRICE = drPurchaseDetail["TOTAL_PRICE"].TryParseToDouble().Round(2);                              //物料进货价格
                            APPLYDETAILSModel.Update();
                        }
                        else
                        {
                            // A purchase line with no existing line is inserted with the same
                            // field mapping as in SynchroDataFromSPurchase.
                            APPLYDETAIL APPLYDETAILS = new APPLYDETAIL(transaction);
                            APPLYDETAILS.SENDRECPROINST_ID = DeliverProinstSBLL.SENDRECPROINST_ID;                                                      //配送单ID
                            APPLYDETAILS.RAWMATERIAL_ID = drPurchaseDetail["SELLERCOMMODITY_ID"].TryParseToInt();                                        //物料ID
                            APPLYDETAILS.RAWMATERIAL_NAME = drPurchaseDetail["COMMODITY_NAME"].ToString();            //物料名称
                            APPLYDETAILS.RAWMATERIAL_BARCODE = drPurchaseDetail["COMMODITY_BARCODE"].ToString();            //物料条码
                            APPLYDETAILS.RAWMATERIAL_CODE = drPurchaseDetail["COMMODITY_CODE"].ToString();            //物料编码
                            APPLYDETAILS.RAWMATERIAL_UNIT = drPurchaseDetail["PURCHASE_UNIT"].ToString();            //物料单位
                            APPLYDETAILS.APPLYDETAIL_DESC = drPurchaseDetail["COMMODITY_RULE"].ToString();            //物料规格
                            APPLYDETAILS.SUPPLIER_ID = drPurchaseDetail["SUPPLIER_ID"].TryParseToInt();                                          //供应商ID
                            APPLYDETAILS.SUPPLIER_NAME = drPurchaseDetail["SUPPLIER_NAME"].ToString(); //供应商名称
                            APPLYDETAILS.DUTY_PARAGRAPH = drPurchaseDetail["DUTY_PARAGRAPH"].TryParseToDouble().Round(2);                            //物料关税比例
                            APPLYDETAILS.PURCHASE_TAXPRICE = drPurchaseDetail["PURCHASE_TAXPRICE"].TryParseToDouble().Round(6);                            //物料税价
                            APPLYDETAILS.PURCHASE_PRICE = drPurchaseDetail["PURCHASE_PRICE"].TryParseToDouble().Round(6);                            //物料进货单价
                            APPLYDETAILS.TOTAL_TAXPRICE = drPurchaseDetail["TOTAL_TAXPRICE"].TryParseToDouble().Round(2);                                //物料税价总价
                            APPLYDETAILS.TOTAL_PRICE = drPurchaseDetail["TOTAL_PRICE"].TryParseToDouble().Round(2);                                //物料进货价格
                            APPLYDETAILS.MATERIALFLOW = drPurchaseDetail["PURCHASEDETAIL_ID"].TryParseToInt();                                        //物料关联ID

                            if (dtRawmaterial.Select("RAWMATERIAL_ID = " + APPLYDETAILS.RAWMATERIAL_ID).Length > 0)
                            {
                                DataRow drRAWMATERIAL = dtRawmaterial.Select("RAWMATERIAL_ID = " + APPLYDETAILS.RAWMATERIAL_ID)[0];
                                APPLYDETAILS.RAWMATERIAL_TYPEID = drRAWMATERIAL["RAWMATERIAL_TYPEID"].TryParseToInt();
                                APPLYDETAILS.UNIT_COUNT = drRAWMATERIAL["UNIT_COUNT"].TryParseToDouble().Round(6);                                  //物料换算率
                            }
                            else
                            {
                                APPLYDETAILS.UNIT_COUNT = 1;
                            }
                            string strOPERATE_UNIT = DictionaryHelper.GetFieldEnumValue("COMMODITY_UNIT", drPurchaseDetail["PURCHASE_UNIT"].ToString(), transaction);
                            if (strOPERATE_UNIT != "")
                            {
                                APPLYDETAILS.OPERATE_UNIT = strOPERATE_UNIT.TryParseToShort();          //物料进货单位
                            }
                            else
                            {
                                APPLYDETAILS.OPERATE_UNIT = 3;
                            }
                            APPLYDETAILS.OPERATE_COUNT = drPurchaseDetail["PURCHASE_COUNT"].TryParseToDouble().Round(2);                            //物料数量
                            APPLYDETAILS.TOTAL_COUNT = (APPLYDETAILS.OPERATE_COUNT * APPLYDETAILS.UNIT_COUNT).Value.Round(2);              //物料总数量
                            if (drPurchaseDetail["SUPPLIER_NAME"].ToString() == "" && APPLYDETAILS.SUPPLIER_ID != null)
                            {
                                if (dtSupplier.Select("SUPPLIER_ID = " + APPLYDETAILS.SUPPLIER_ID).Length > 0)
                                {
                                    APPLYDETAILS.SUPPLIER_NAME = dtSupplier.Select("SUPPLIER_ID = " + APPLYDETAILS.SUPPLIER_ID)[0]["SUPPLIER_NAME"].ToString(); //供应商名称
                                }
                            }

                            APPLYDETAILS.Insert();
                            // The new line is appended so the per-supplier totals and copies
                            // further down include it.
                            APPLYDETAILSModelList.Add(APPLYDETAILS);
                        }
                    }

                    // These are the record's current type 7000 children with DELIVER_TYPE 2000,
                    // loaded once before the deliver list is walked.
                    List<SENDRECPROINST> DeliverProinstList = DeliverProinstSBLL.FillCollection("WHERE SENDRECPROINST_TYPE = 7000 AND TARGETSERVERPART_ID = " + DeliverProinstSBLL.SENDRECPROINST_ID + " AND DELIVER_TYPE = 2000");
                    foreach (GOODSDELIVERModel DeliverModel in DeliverList)
                    {
                        // A child matches when its code equals the deliver code, or when its code
                        // plus "【合】" does. For example, child "D1" matches deliver code "D1【合】".
                        if (DeliverProinstList.Exists(o => o.SENDRECPROINST_CODE == DeliverModel.GOODSDELIVER_CODE || o.SENDRECPROINST_CODE + "【合】" == DeliverModel.GOODSDELIVER_CODE))
                        {
                            #region 修改不合ID的值
                            SENDRECPROINST DeliverProinstSBLL2 = DeliverProinstList.Find(o => o.SENDRECPROINST_CODE == DeliverModel.GOODSDELIVER_CODE || o.SENDRECPROINST_CODE + "【合】" == DeliverModel.GOODSDELIVER_CODE);
                            // The matched child takes the deliver code, so a "D1" child becomes
                            // "D1【合】".
                            DeliverProinstSBLL2.SENDRECPROINST_CODE = DeliverModel.GOODSDELIVER_CODE;
                            APPLYDETAIL APPLYDETAILSBLL2 = new APPLYDETAIL(transaction);
                            List<APPLYDETAIL> APPLYDETAILSModel = APPLYDETAILSBLL2.FillCollection("WHERE SENDRECPROINST_ID = " + DeliverProinstSBLL2.SENDRECPROINST_ID);
                            // Each deliver detail is matched to the child's lines by material id.
                            // Lines with a different count are overwritten from the deliver
                            // detail.
                            foreach (GOODSDELIVERDETAIL _GOODSDELIVERDETAIL in new GOODSDELIVERDETAIL(transaction).FillCollection("WHERE GOODSDELIVER_ID = " + DeliverModel.GOODSDELIVER_ID))
                            {
                                if (APPLYDETAILSModel.Exists(o => o.RAWMATERIAL_ID == _GOODSDELIVERDETAIL.SELLERCOMMODITY_ID))
                                {
                                    APPLYDETAIL Applys = APPLYDETAILSModel.Find(o => o.RAWMATERIAL_ID == _GOODSDELIVERDETAIL.SELLERCOMMODITY_ID);
                                    if (Applys.OPERATE_COUNT != _GOODSDELIVERDETAIL.DELIVER_COUNT)
                                    {
                                        Applys.OPERATE_COUNT = _GOODSDELIVERDETAIL.DELIVER_COUNT;
                                        // Total count is recomputed with the line's stored unit
                                        // count. The totals and the description come directly from
                                        // the deliver detail.
                                        Applys.TOTAL_COUNT = (Applys.OPERATE_COUNT * Applys.UNIT_COUNT).Value.Round(2);                                 //物料总数量
                                        Applys.TOTAL_TAXPRICE = _GOODSDELIVERDETAIL.DELIVER_PRICE;                               //物料税价总价
                                        Applys.TOTAL_PRICE = _GOODSDELIVERDETAIL.DELIVER_SELLPRICE;                               //物料进货价格
                                        Applys.APPLYDETAIL_DESC = _GOODSDELIVERDETAIL.GOODSDELIVERDETAIL_DESC;                               //物料规格
                                        Applys.Update();
                                    }
                                }
                                else
                                {
                                    APPLYDETAIL ApplyDetail = new APPLYDETAIL(transaction);
                                    // A material missing from the child is copied from the parent
                                    // line with the same id. Clearing APPLYDETAIL_ID makes Insert
                                    // create a new row under the child.
                                    ApplyDetail.CopyFrom(APPLYDETAILSModelList.Find(o => o.RAWMATERIAL_ID == _GOODSDELIVERDETAIL.SELLERCOMMODITY_ID), true);
                                    ApplyDetail.APPLYDETAIL_ID = null;
                                    ApplyDetail.SENDRECPROINST_ID = DeliverProinstSBLL2.SENDRECPROINST_ID;
                                    ApplyDetail.Insert();
                                    APPLYDETAILSModel.Add(ApplyDetail);
                                }
                            }

                            // The child's header totals are recomputed from its full line list,
                            // including lines just added, each rounded to 2 decimals.
                            DeliverProinstSBLL2.OPERATE_TOTALCOUNT = APPLYDETAILSModel.Sum(o => o.OPERATE_COUNT).Value.Round(2);                        //物料总数量
                            DeliverProinstSBLL2.TOTAL_COUNT = APPLYDETAILSModel.Sum(o => o.TOTAL_COUNT).Value.Round(2);                                  //物料总数量
                            DeliverProinstSBLL2.TOTAL_TAXPRICE = APPLYDETAILSModel.Sum(o => o.TOTAL_TAXPRICE).Value.Round(2);                                //物料税价总价
                            DeliverProinstSBLL2.TOTAL_PRICE = APPLYDETAILSModel.Sum(o => o.TOTAL_PRICE).Value.Round(2);                                //物料进货价格

                            DeliverProinstSBLL2.Update();
                            #endregion
                        }
                        else
                        {
                            // An unmatched deliver entry gets a new type 7000 child copied from
                            // the parent. Clearing the id makes Insert create a new row.
                            SENDRECPROINST DeliverProinst = new SENDRECPROINST(transaction);
                            DeliverProinst.CopyFrom(DeliverProinstSBLL, true);
                            DeliverProinst.SENDRECPROINST_ID = null;
                            DeliverProinst.SENDRECPROINST_CODE = DeliverModel.GOODSDELIVER_CODE;
                            DeliverProinst.SENDRECPROINST_DESC = DeliverModel.GOODSDELIVER_DESC;
                            DeliverProinst.SENDRECPROINST_TYPE = 7000;
                            // TARGETSERVERPART_ID holds the parent's SENDRECPROINST_ID. This is
                            // the same link the type 7000 lookups above query.
                            DeliverProinst.TARGETSERVERPART_ID = DeliverProinstSBLL.SENDRECPROINST_ID;
                            // The name keeps the parent's bracketed prefix up to "】", then adds a
                            // fresh timestamp and a fixed suffix.
                            DeliverProinst.SENDRECPROINST_NAME = DeliverProinst.SENDRECPROINST_NAME.Split('】')[0] + "】" + DateTime.Now.ToString("yyyyMMddHHmmss") + " 配送业务";
                            DeliverProinst.SUPPLIER_ID = DeliverModel.SUPPLIER_ID;
                            DeliverProinst.SUPPLIER_NAME = DeliverModel.SUPPLIER_NAME;

                            // Child totals sum only the parent lines whose SUPPLIER_ID equals the
                            // deliver entry's supplier.
                            DeliverProinst.OPERATE_TOTALCOUNT = APPLYDETAILSModelList.Where(o => o.SUPPLIER_ID == DeliverProinst.SUPPLIER_ID).Sum(o => o.OPERATE_COUNT).Value.Round(2);                        //物料总数量
                            DeliverProinst.TOTAL_COUNT = APPLYDETAILSModelList.Where(o => o.SUPPLIER_ID == DeliverProinst.SUPPLIER_ID).Sum(o => o.TOTAL_COUNT).Value.Round(2);                                  //物料总数量
                            DeliverProinst.TOTAL_TAXPRICE = APPLYDETAILSModelList.Where(o => o.SUPPLIER_ID == DeliverProinst.SUPPLIER_ID).Sum(o => o.TOTAL_TAXPRICE).Value.Round(2);                                //物料税价总价
                            DeliverProinst.TOTAL_PRICE = APPLYDETAILSModelList.Where(o => o.SUPPLIER_ID == DeliverProinst.SUPPLIER_ID).Sum(o => o.TOTAL_PRICE).Value.Round(2);                                //物料进货价格

                            DeliverProinst.SENDRECPROINST_DATE = DateTime.Now;
                            // The copied finish date is cleared, and the new child starts at state
                            // 1000 with today's date.
                            DeliverProinst.SENDRECPROINST_FINISHDATE = default(DateTime?);
                            DeliverProinst.SENDRECPROINST_STATE = 1000;
                            DeliverProinst.Insert();
                            #region 将配送表的数据插入到DeliveDetail
                            // INSERT ... SELECT copies the parent's lines for this supplier under
                            // the new child, takes new ids from SEQ_APPLYDETAIL, and stores each
                            // source APPLYDETAIL_ID in MATERIALFLOW.
                            string sql = @"INSERT INTO SENDREC_STORAGE.T_APPLYDETAIL (
                                    APPLYDETAIL_ID,SENDRECPROINST_ID,RAWMATERIAL_ID,RAWMATERIAL_NAME,
                                    RAWMATERIAL_UNIT,RAWMATERIAL_UNITCOUNT,
                                    RAWMATERIAL_CODE,RAWMATERIAL_BARCODE,OPERATE_UNIT,UNIT_COUNT,
                                    OPERATE_COUNT,TOTAL_COUNT,PURCHASE_TAXPRICE,PURCHASE_PRICE,
                                    TOTAL_TAXPRICE,TOTAL_PRICE,DUTY_PARAGRAPH,MATERIALFLOW,
                                    SUPPLIER_ID,SUPPLIER_NAME,RAWMATERIAL_TYPEID,APPLYDETAIL_DESC) 
                                SELECT 
                                    SENDREC_STORAGE.SEQ_APPLYDETAIL.NEXTVAL,{0},
                                    RAWMATERIAL_ID,RAWMATERIAL_NAME,RAWMATERIAL_UNIT,RAWMATERIAL_UNITCOUNT,
                                    RAWMATERIAL_CODE,RAWMATERIAL_BARCODE,OPERATE_UNIT,UNIT_COUNT,
                                    OPERATE_COUNT,TOTAL_COUNT,PURCHASE_TAXPRICE,PURCHASE_PRICE,
                                    TOTAL_TAXPRICE,TOTAL_PRICE,DUTY_PARAGRAPH,APPLYDETAIL_ID,
                                    SUPPLIER_ID,SUPPLIER_NAME,RAWMATERIAL_TYPEID,APPLYDETAIL_DESC 
                                FROM 
                                    SENDREC_STORAGE.T_APPLYDETAIL A 
                                WHERE 
                                    A.SENDRECPROINST_ID = {1} AND A.SUPPLIER_ID = {2}";
                            // {0} is the new child's key, {1} the parent's key and {2} the
                            // supplier id. The child must already be inserted so its key is set.
                            sql = string.Format(sql, DeliverProinst.KeyID, DeliverProinstSBLL.KeyID, DeliverProinst.SUPPLIER_ID);
                            DeliverProinst.ExecuteNonQuery(sql);

                            #endregion
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion

            return flag;
        }
        #endregion 采购业务采购单更改（采购转配送）合单备选
        #endregion 门店配送单的操作

        #region 从门店验收中导入记录  SynchroDataFromSAcceptance
        /// <summary>
        /// 从门店验收中导入记录
        /// </summary>
        /// <param name="transaction">事务代理</param>
        /// <param name="ServerpartShopId">服务区门店Id</param>
        /// <param name="AcceptanceID">门店验收Id</param>
        /// <returns></returns>
        public static bool SynchroDataFromSAcceptance(Transaction transaction, int ServerpartShopId, int AcceptanceID)
        {
            bool flag = true;
            // goodsdeliverBLL is used only to run the acceptance detail query.
            GOODSDELIVER goodsdeliverBLL = new GOODSDELIVER(transaction);

            AlsaRen.Common.Model.ACCEPTANCEModel acceptanceModel = ACCEPTANCEHelper.GetACCEPTANCEDetail(transaction, AcceptanceID);
            // A missing acceptance, or one with no id, returns false before any write.
            if (acceptanceModel == null || acceptanceModel.ACCEPTANCE_ID == null) { return false; }

            SENDRECPROINST SPproinstBLL = new SENDRECPROINST(transaction);
            // The type 6000 record is found by the acceptance's PURCHASE_CODE within this shop.
            // Without it the method returns false.
            SPproinstBLL.AddSearchParameter("SENDRECPROINST_TYPE", 6000);
            SPproinstBLL.AddSearchParameter("SENDRECPROINST_CODE", acceptanceModel.PURCHASE_CODE);
            SPproinstBLL.AddSearchParameter("SERVERPARTSHOP_ID", ServerpartShopId);
            if (!SPproinstBLL.Search())
            {
                return false;
            }

            SENDRECPROINST DPproinstBLL = new SENDRECPROINST(transaction);
            // The type 7000 record is found by the acceptance's GOODSDELIVER_CODE within this
            // shop. It is later linked to the new record.
            DPproinstBLL.AddSearchParameter("SENDRECPROINST_TYPE", 7000);
            DPproinstBLL.AddSearchParameter("SENDRECPROINST_CODE", acceptanceModel.GOODSDELIVER_CODE);
            DPproinstBLL.AddSearchParameter("SERVERPARTSHOP_ID", ServerpartShopId);
            if (!DPproinstBLL.Search())
            {
                return false;
            }



            // The acceptance detail lines supply the quantities and prices for the new record and
            // its lines.
            string sqlDetail = "SELECT * FROM SELLER_STORAGE.T_ACCEPTANCEDETAIL WHERE ACCEPTANCE_ID = " + AcceptanceID.ToString();
            DataTable dtDetail = goodsdeliverBLL.ExecuteDataTable(sqlDetail);

            SENDRECPROINST ProinstModel = new SENDRECPROINST(transaction);
            // TARGETSHOP_ID is set at the end of this method to the id of the record it created.
            // If that record still exists, the method returns true without creating another, so
            // repeated calls are absorbed.
            if (DPproinstBLL.TARGETSHOP_ID != null) { ProinstModel.SENDRECPROINST_ID = DPproinstBLL.TARGETSHOP_ID; if (ProinstModel.Select()) { return flag; } }

            SERVERPARTSHOP SERVERPARTSHOPBLL = new SERVERPARTSHOP(transaction);
            SERVERPARTSHOPBLL.SERVERPARTSHOP_ID = ServerpartShopId;
            // The shop supplies the name, server part and shop id. An unknown shop returns false.
            if (SERVERPARTSHOPBLL.Select())
            {
                ProinstModel.ResetProperty();
                #region 封装配送单实体
                SENDRECPROINST ProinstModelSP = new SENDRECPROINST(transaction);
                // The name follows the same pattern as the purchase records but ends with the
                // inbound-business suffix.
                ProinstModelSP.SENDRECPROINST_NAME = "【" + SERVERPARTSHOPBLL.SERVERPART_NAME.Replace("服务区", "") + " " + SERVERPARTSHOPBLL.SHOPNAME + "】" + DateTime.Now.ToString("yyyyMMddHHmmss") + " 入库业务";
                ProinstModelSP.SENDRECPROINST_TYPE = 1000;
                ProinstModelSP.SERVERPART_ID = SERVERPARTSHOPBLL.SERVERPART_ID;
                ProinstModelSP.SERVERPARTSHOP_ID = SERVERPARTSHOPBLL.SERVERPARTSHOP_ID;
                // The supplier is taken from the type 6000 record, not from the acceptance.
                ProinstModelSP.SUPPLIER_ID = SPproinstBLL.SUPPLIER_ID;
                ProinstModelSP.SUPPLIER_NAME = SPproinstBLL.SUPPLIER_NAME;
                ProinstModelSP.PASSPORT_NAME = acceptanceModel.STAFF_NAME;
                ProinstModelSP.SENDRECPROINST_DATE = acceptanceModel.OPERATE_DATE;
                ProinstModelSP.SENDRECPROINST_FINISHDATE = DateTime.Now;
                // Totals come from the acceptance detail columns, each rounded to 2 decimals.
                // STORAGE_PRICE maps to the tax-price total and STORAGE_PURCHASEPRICE to the plain
                // total.
                ProinstModelSP.OPERATE_TOTALCOUNT = dtDetail.Compute("sum(STORAGE_COUNT)", "").TryParseToDouble().Round(2);
                ProinstModelSP.TOTAL_COUNT = dtDetail.Compute("sum(TOTAL_COUNT)", "").TryParseToDouble().Round(2);
                ProinstModelSP.TOTAL_TAXPRICE = dtDetail.Compute("sum(STORAGE_PRICE)", "").TryParseToDouble().Round(2);
                ProinstModelSP.TOTAL_PRICE = dtDetail.Compute("sum(STORAGE_PURCHASEPRICE)", "").TryParseToDouble().Round(2);
                // The record is created already at state 9000 with a finish date of now, and its
                // date is the acceptance's OPERATE_DATE.
                ProinstModelSP.SENDRECPROINST_STATE = 9000;
                ProinstModelSP.SENDRECPROINST_DESC = acceptanceModel.ACCEPTANCE_DESC;
                ProinstModelSP.DELIVER_TYPE = 2000;
                #endregion

                #region 数据库操作

                // The header is inserted first because each line needs its SENDRECPROINST_ID.
                ProinstModelSP.Insert();

                // The type 6000 record's lines are the source of the material attributes for each
                // accepted item.
                string sql = "SELECT * FROM SENDREC_STORAGE.T_APPLYDETAIL WHERE SENDRECPROINST_ID = " + SPproinstBLL.SENDRECPROINST_ID;
                DataTable dt = ProinstModelSP.ExecuteDataTable(sql);

                foreach (DataRow drProinstDetail in dtDetail.Rows)
                {
                    // An accepted item with no matching line on the type 6000 record returns
                    // false. The header and any lines already inserted are not removed here; their
                    // fate depends on how the caller ends the transaction.
                    if (dt.Select("RAWMATERIAL_ID = " + drProinstDetail["SELLERCOMMODITY_ID"]).Length == 0) { return false; }
                    DataRow dr = dt.Select("RAWMATERIAL_ID = " + drProinstDetail["SELLERCOMMODITY_ID"])[0];
                    APPLYDETAIL APPLYDETAILSModel = new APPLYDETAIL(transaction);
                    APPLYDETAILSModel.SENDRECPROINST_ID = ProinstModelSP.SENDRECPROINST_ID;                                                         //配送单ID
                    // The material fields, including unit and unit count, come from the
                    // purchase-side line. Quantities and prices come from the acceptance line.
                    APPLYDETAILSModel.RAWMATERIAL_ID = dr["RAWMATERIAL_ID"].TryParseToInt();                                            //物料ID
                    APPLYDETAILSModel.RAWMATERIAL_NAME = dr["RAWMATERIAL_NAME"].ToString();            //物料名称
                    APPLYDETAILSModel.RAWMATERIAL_BARCODE = dr["RAWMATERIAL_BARCODE"].ToString();            //物料条码
                    APPLYDETAILSModel.RAWMATERIAL_CODE = dr["RAWMATERIAL_CODE"].ToString();            //物料编码
                    APPLYDETAILSModel.RAWMATERIAL_TYPEID = dr["RAWMATERIAL_TYPEID"].TryParseToInt();                                    //物料节点  
                    APPLYDETAILSModel.RAWMATERIAL_UNIT = dr["RAWMATERIAL_UNIT"].ToString();            //物料单位
                    APPLYDETAILSModel.APPLYDETAIL_DESC = dr["APPLYDETAIL_DESC"].ToString();            //物料规格
                    APPLYDETAILSModel.OPERATE_UNIT = dr["OPERATE_UNIT"].TryParseToShort();                                       //物料进货单位
                    APPLYDETAILSModel.UNIT_COUNT = dr["UNIT_COUNT"].TryParseToDouble().Round(6);                                        //物料换算率
                    APPLYDETAILSModel.OPERATE_COUNT = drProinstDetail["STORAGE_COUNT"].TryParseToDouble().Round(2);                               //物料数量
                    // Total count is the accepted count times the purchase-side unit count. For
                    // example, 5 × 2.5 = 12.5.
                    APPLYDETAILSModel.TOTAL_COUNT = (APPLYDETAILSModel.OPERATE_COUNT * APPLYDETAILSModel.UNIT_COUNT).Value.Round(2);                 //物料总数量
                    APPLYDETAILSModel.SUPPLIER_ID = drProinstDetail["SUPPLIER_ID"].TryParseToInt();                                           //供应商ID
                    APPLYDETAILSModel.SUPPLIER_NAME = drProinstDetail["SUPPLIER_NAME"].ToString(); //供应商名称
                    APPLYDETAILSModel.DUTY_PARAGRAPH = drProinstDetail["DUTY_PARAGRAPH"].TryParseToDouble().Round(2);                             //物料关税比例
                    APPLYDETAILSModel.PURCHASE_TAXPRICE = drProinstDetail["AVERAGE_PRICE"].TryParseToDouble().Round(6);                             //物料税价
                    APPLYDETAILSModel.PURCHASE_PRICE = drProinstDetail["AVERAGE_PURCHASEPRICE"].TryParseToDouble().Round(6);                             //物料进货单价
                    APPLYDETAILSModel.TOTAL_TAXPRICE = drProinstDetail["STORAGE_PRICE"].TryParseToDouble().Round(2);                               //物料税价总价
                    APPLYDETAILSModel.TOTAL_PRICE = drProinstDetail["STORAGE_PURCHASEPRICE"].TryParseToDouble().Round(2);                               //物料进货价格
                    // MATERIALFLOW stores the ACCEPTANCEDETAIL_ID, linking each line back to its
                    // acceptance row.
                    APPLYDETAILSModel.MATERIALFLOW = drProinstDetail["ACCEPTANCEDETAIL_ID"].TryParseToInt();                                         //物料关联ID

                    APPLYDETAILSModel.Insert();
                }

                // The link is written back to the type 7000 record and its state is set to 9090.
                // The early-return check above relies on this TARGETSHOP_ID.
                DPproinstBLL.TARGETSHOP_ID = ProinstModelSP.SENDRECPROINST_ID;
                DPproinstBLL.SENDRECPROINST_STATE = 9090;
                DPproinstBLL.Update();

                SuperMap.RealEstate.ServiceModel.Transaction transSend2 = transaction;
                // The business log code is 700000 plus the record type. For type 1000 this gives
                // 701000.
                int transSend2Codes = 700000 + ProinstModelSP.SENDRECPROINST_TYPE.Value;

                // The business log names the new record's id with its table and schema. The other
                // arguments are passed as empty or zero.
                HZQR.Common.Common.BusinessHelper.RecordBusinessLog(transSend2, transSend2Codes, ProinstModelSP.SENDRECPROINST_ID.Value, "T_SENDRECPROINST", "SENDREC_STORAGE", "", 0, 0);


                // The stock log receives the record's type, id, shop and date, with a fixed value
                // of 2000.
                new STOCKLOG(transaction).AddStockLog(ProinstModelSP.SENDRECPROINST_TYPE.Value, ProinstModelSP.SENDRECPROINST_ID.Value, ProinstModelSP.SERVERPARTSHOP_ID.Value, 2000, ProinstModelSP.SENDRECPROINST_DATE.Value);



                SuperMap.RealEstate.ServiceModel.Transaction transLogTemp = transaction;
                int ProinstModelSPSENDRECPROINST_ID = ProinstModelSP.SENDRECPROINST_ID.Value;
                string SERVERPART_NAMETemp = SERVERPARTSHOPBLL.SERVERPART_NAME;
                // The price-fluctuation log takes the date as yyyyMMdd and the operate time as
                // yyyyMMddHHmmss, both from SENDRECPROINST_DATE, with reason value 0.
                string ProinstModelSPSENDRECPROINST_DATE = ProinstModelSP.SENDRECPROINST_DATE.Value.ToString("yyyyMMdd");
                int fluctuationReasonTemp = 0;
                string PersonTemp = ProinstModelSP.PASSPORT_NAME;
                string operateTimeTemp = ProinstModelSP.SENDRECPROINST_DATE.Value.ToString("yyyyMMddHHmmss");
                PRICEFLUCTUATION.RecordPriceFluctuation(transLogTemp, ProinstModelSPSENDRECPROINST_ID, SERVERPART_NAMETemp, ProinstModelSPSENDRECPROINST_DATE, fluctuationReasonTemp, PersonTemp, operateTimeTemp);

                #endregion 数据库操作
            }
            else
            {
                // Unknown shop: nothing has been written at this point, because every insert
                // happens inside the branch above.
                return false;
            }

            return flag;
        }
        #endregion SynchroDataFromSAcceptance
    }
}

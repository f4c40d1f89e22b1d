/*
 * Lists, reads, saves and voids rows of SENDREC_STORAGE.T_RAWMATERIALBASE through a SENDRECPROINST
 * bound to the caller's transaction, and BindDataRowToModel maps each DataRow to a
 * RAWMATERIALBASEModel. The list query builds its WHERE clause in SQL from the structured
 * parameters. It then applies the keyword filter, sorting and paging in memory on the returned
 * DataTable, so the total count covers the filtered rows before paging. Saving first rejects
 * duplicate names or barcodes, then either updates an existing row or takes a new ID from a
 * sequence, fills in a default date, code and barcode, and inserts. Deleting only sets
 * RAWMATERIAL_STATE to 0.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class RAWMATERIALBASEHelper
    {
        /// <summary>
        /// 获取原材料企业基础库列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        public static List<RAWMATERIALBASEModel> GetRAWMATERIALBASEList(Transaction transaction, ref int TotalCount, SearchModel<RAWMATERIALBASEModel> searchModel)
        {
            List<RAWMATERIALBASEModel> rawmaterialbaseList = new List<RAWMATERIALBASEModel>();
            string whereSQL = "";
            string keyWordSQL = "";
            if (searchModel.SearchParameter != null)
            {
                //自定义查询条件（除：指定ID、原材料类别、操作时间）
                whereSQL = OperationDataHelper<RAWMATERIALBASEModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "RAWMATERIALBASE_IDS", "RAWMATERIAL_TYPEIDS", "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                // The prefix is added only when conditions exist, so each later block can choose
                // between WHERE and AND by testing for an empty string.
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }
                //指定ID
                if (searchModel.SearchParameter.RAWMATERIALBASE_IDS.TryParseToString() != "")
                {
                    // The comma-separated ID text is split and handed to GetInString as a column
                    // IN-list.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + HZQR.Common.Common.Common.GetInString("RAWMATERIALBASE_ID", searchModel.SearchParameter.RAWMATERIALBASE_IDS.Split(',').ToList());
                }
                //原材料商品类别ID
                if (searchModel.SearchParameter.RAWMATERIAL_TYPEIDS.TryParseToString() != "")
                {
                    // Only entries that parse as numbers are kept before the list goes into SQL or
                    // to the commodity-type lookup.
                    string rawMaterialTypeIds = GetNumericIdList(searchModel.SearchParameter.RAWMATERIAL_TYPEIDS);
                    SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE commTypeBll = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE(transaction);
                    // The list is passed both as input and by ref, so GetSubCommodityType may
                    // replace it, and the result is filtered to numeric entries again.
                    commTypeBll.GetSubCommodityType(ref rawMaterialTypeIds, rawMaterialTypeIds);
                    rawMaterialTypeIds = GetNumericIdList(rawMaterialTypeIds);
                    // If no numeric ID survives, the clause becomes IN (NULL), which matches no
                    // row, so a type filter that parses to nothing returns an empty result instead
                    // of being dropped.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "RAWMATERIAL_TYPEID IN (" + (rawMaterialTypeIds == "" ? "NULL" : rawMaterialTypeIds) + ")";
                }
                //操作时间
                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used and read as YYYY/MM/DD, so any
                    // time part of the start value is ignored.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }
                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding one day to the end date and using a strict less-than includes every
                    // time on the end date itself.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }
            //查询所有记录
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST sendRecProInstBll = new SENDRECPROINST(transaction);
            // whereSQL is either empty or begins with a space, so it can be appended straight
            // after the table name.
            DataTable dtl2049Base = sendRecProInstBll.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALBASE" + whereSQL, null);

            //模糊查询
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                // Key holds comma-separated column names and Value holds the search text.
                string[] strFeilds = searchModel.keyWord.Key.Split(',');
                foreach (string feild in strFeilds)
                {
                    // The columns are ORed together, so Key "RAWMATERIAL_NAME,RAWMATERIAL_CODE"
                    // with Value "ab" gives RAWMATERIAL_NAME like '%ab%' or RAWMATERIAL_CODE like
                    // '%ab%'. A null Value becomes '%%'.
                    keyWordSQL += (keyWordSQL == "" ? "" : " or ") + feild + " like " + "'%" + (searchModel.keyWord.Value ?? "").Replace("'", "''") + "%'";
                }
            }
            if (keyWordSQL != "")//根据模糊查询条件模糊查询
            {
                // The keyword filter runs as a DataView RowFilter on rows already loaded, not in
                // the database query.
                dtl2049Base.DefaultView.RowFilter = keyWordSQL;
            }
            dtl2049Base.DefaultView.Sort = searchModel.SortStr;
            // ToTable turns the filtered and sorted view into a new table, so the count and the
            // paging below both see only matching rows in sorted order.
            dtl2049Base = dtl2049Base.DefaultView.ToTable();
            // The count is taken before paging, so callers get the full number of matches, not the
            // size of the page.
            TotalCount = dtl2049Base.Rows.Count;    //返回记录总数
            dtl2049Base = CommonHelper.GetDataTableWithPageSize(dtl2049Base, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow dr in dtl2049Base.Rows)
            {
                RAWMATERIALBASEModel rawmaterialbaseModel = new RAWMATERIALBASEModel();
                BindDataRowToModel(dr, rawmaterialbaseModel);
                rawmaterialbaseList.Add(rawmaterialbaseModel);
            }
            return rawmaterialbaseList;
        }

        /// <summary>
        /// Trims each comma-separated entry and keeps only those that parse as long, rejoined by
        /// commas, so " 5, x,007" becomes "5,7" and null gives "".
        /// </summary>
        private static string GetNumericIdList(string ids)
        {
            List<string> idList = new List<string>();
            foreach (string id in (ids ?? "").Split(','))
            {
                long value;
                if (long.TryParse(id.Trim(), out value))
                {
                    idList.Add(value.ToString());
                }
            }
            return string.Join(",", idList);
        }

        /// <summary>
        /// A DBNull column turns into "" through ToString, so each nullable numeric property is set
        /// only when its column has a value and otherwise keeps whatever the model already holds.
        /// String columns are always copied, so DBNull ends up as "".
        /// </summary>
        public static void BindDataRowToModel(DataRow drRAWMATERIALBASE, RAWMATERIALBASEModel rawmaterialbaseModel)
        {
            if (drRAWMATERIALBASE["RAWMATERIALBASE_ID"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIALBASE_ID = drRAWMATERIALBASE["RAWMATERIALBASE_ID"].TryParseToInt(0);
            }
            if (drRAWMATERIALBASE["RAWMATERIAL_TYPEID"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIAL_TYPEID = drRAWMATERIALBASE["RAWMATERIAL_TYPEID"].TryParseToInt(0);
            }
            rawmaterialbaseModel.RAWMATERIAL_NAME = drRAWMATERIALBASE["RAWMATERIAL_NAME"].ToString();
            rawmaterialbaseModel.RAWMATERIAL_CODE = drRAWMATERIALBASE["RAWMATERIAL_CODE"].ToString();
            rawmaterialbaseModel.RAWMATERIAL_BARCODE = drRAWMATERIALBASE["RAWMATERIAL_BARCODE"].ToString();
            rawmaterialbaseModel.RAWMATERIAL_RULE = drRAWMATERIALBASE["RAWMATERIAL_RULE"].ToString();
            rawmaterialbaseModel.RAWMATERIAL_UNIT = drRAWMATERIALBASE["RAWMATERIAL_UNIT"].ToString();
            if (drRAWMATERIALBASE["RAWMATERIAL_PURCHASEPRICE"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIAL_PURCHASEPRICE = drRAWMATERIALBASE["RAWMATERIAL_PURCHASEPRICE"].TryParseToDouble(0d);
            }
            if (drRAWMATERIALBASE["FLOATING_RATIO"].ToString() != "")
            {
                rawmaterialbaseModel.FLOATING_RATIO = drRAWMATERIALBASE["FLOATING_RATIO"].TryParseToDouble(0d);
            }
            if (drRAWMATERIALBASE["RAWMATERIAL_MAXPRICE"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIAL_MAXPRICE = drRAWMATERIALBASE["RAWMATERIAL_MAXPRICE"].TryParseToDouble(0d);
            }
            if (drRAWMATERIALBASE["DOWNWARDFLOATING_RATIO"].ToString() != "")
            {
                rawmaterialbaseModel.DOWNWARDFLOATING_RATIO = drRAWMATERIALBASE["DOWNWARDFLOATING_RATIO"].TryParseToDouble(0d);
            }
            if (drRAWMATERIALBASE["RAWMATERIAL_MINPRICE"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIAL_MINPRICE = drRAWMATERIALBASE["RAWMATERIAL_MINPRICE"].TryParseToDouble(0d);
            }
            if (drRAWMATERIALBASE["PROVINCE_ID"].ToString() != "")
            {
                rawmaterialbaseModel.PROVINCE_ID = drRAWMATERIALBASE["PROVINCE_ID"].TryParseToInt(0);
            }
            if (drRAWMATERIALBASE["PROVINCE_CODE"].ToString() != "")
            {
                rawmaterialbaseModel.PROVINCE_CODE = drRAWMATERIALBASE["PROVINCE_CODE"].TryParseToInt(0);
            }
            if (drRAWMATERIALBASE["RAWMATERIAL_STATE"].ToString() != "")
            {
                rawmaterialbaseModel.RAWMATERIAL_STATE = drRAWMATERIALBASE["RAWMATERIAL_STATE"].TryParseToShort((short)0);
            }
            // OPERATE_DATE is kept as the DataRow value's ToString text, so its format follows the
            // current culture.
            if (!string.IsNullOrWhiteSpace(drRAWMATERIALBASE["OPERATE_DATE"].ToString()))
            {
                rawmaterialbaseModel.OPERATE_DATE = drRAWMATERIALBASE["OPERATE_DATE"].ToString();
            }
            rawmaterialbaseModel.RAWMATERIAL_DESC = drRAWMATERIALBASE["RAWMATERIAL_DESC"].ToString();
            if (drRAWMATERIALBASE["UNIT_COUNT"].ToString() != "")
            {
                rawmaterialbaseModel.UNIT_COUNT = drRAWMATERIALBASE["UNIT_COUNT"].TryParseToInt(0);
            }
        }

        /// <summary>
        /// 根据ID获取原材料企业基础库详情
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RAWMATERIALBASEId"></param>
        public static RAWMATERIALBASEModel GetRAWMATERIALBASEDetail(Transaction transaction, int RAWMATERIALBASEId)
        {
            RAWMATERIALBASEModel rawmaterialbaseModel = new RAWMATERIALBASEModel();
            // The ID is an int, so concatenating it adds only digits to the SQL.
            string whereSQL = "WHERE RAWMATERIALBASE_ID = " + RAWMATERIALBASEId;

            //查询条数据
            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST sendRecProInstBll = new SENDRECPROINST(transaction);
            DataTable dtl2049Base = sendRecProInstBll.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALBASE " + whereSQL, null); ;

            // When no row matches, a new model with all properties unset is returned instead of
            // null.
            if (dtl2049Base.Rows.Count > 0)
            {
                BindDataRowToModel(dtl2049Base.Rows[0], rawmaterialbaseModel);
            }
            return rawmaterialbaseModel;
        }

        /// <summary>
        /// 新增/修改
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="rawmaterialbaseModel"></param>
        public static bool SynchroRAWMATERIALBASE(Transaction transaction, RAWMATERIALBASEModel rawmaterialbaseModel)
        {
            bool isSucceed = true;
            bool isAdd = false;
            string strExecSQL;
            List<string> RemoveParaList = new List<string>();
            Dictionary<string, string> filedList = new Dictionary<string, string>();

            string tableName = "SENDREC_STORAGE.T_RAWMATERIALBASE";
            string keyWord = "RAWMATERIALBASE_ID";
            //  序列
            string strSeq = "SEQ_RAWMATERIALBASE";
            //  序列查询表
            string strSeqSel = "SELECT " + strSeq + ".NEXTVAL FROM DUAL";

            SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST sendRecProInstBll = new SENDRECPROINST(transaction);

            strExecSQL = "";
            // On an edit, the record's own row is left out of the duplicate checks below, so
            // saving an unchanged name or barcode does not fail.
            if (rawmaterialbaseModel.RAWMATERIALBASE_ID != null)
            {
                strExecSQL = " AND RAWMATERIALBASE_ID <> " + rawmaterialbaseModel.RAWMATERIALBASE_ID;
            }
            // The name check counts only rows with DELIVER_TYPE = 1000, and a null name is
            // compared as ''.
            if (new RAWMATERIALBASE(transaction).GetCount("WHERE DELIVER_TYPE = 1000 AND RAWMATERIAL_NAME = '" + (rawmaterialbaseModel.RAWMATERIAL_NAME ?? "").Replace("'", "''") + "'" + strExecSQL, null) > 0)
            {
                throw new Exception("该原材料名称已存在于基础库中，请勿重复添加！");
            }
            // The barcode check runs only when a barcode is supplied, because a blank one is
            // generated later for new rows.
            if (!string.IsNullOrWhiteSpace(rawmaterialbaseModel.RAWMATERIAL_BARCODE) && new RAWMATERIALBASE(transaction).GetCount("WHERE RAWMATERIAL_BARCODE = '" + rawmaterialbaseModel.RAWMATERIAL_BARCODE.Replace("'", "''") + "' AND DELIVER_TYPE = 1000" + strExecSQL, null) > 0)
            {
                throw new Exception("该原材料条码已存在于基础库中，请勿重复添加！");
            }

            // These names are search-only properties, listed so the SQL generator leaves them out
            // of the column set.
            RemoveParaList.Add("RAWMATERIALBASE_IDS");
            RemoveParaList.Add("RAWMATERIAL_TYPEIDS");
            RemoveParaList.Add("OPERATE_DATE_Start");
            RemoveParaList.Add("OPERATE_DATE_End");

            // OPERATE_DATE goes to the generator as a ready SQL expression read with a
            // date-and-time format, so its text must match YYYY/MM/DD HH24:MI:SS. A blank date is
            // written as NULL.
            if (!string.IsNullOrWhiteSpace(rawmaterialbaseModel.OPERATE_DATE))
            {
                filedList.Add("OPERATE_DATE", "TO_DATE('" + rawmaterialbaseModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                filedList.Add("OPERATE_DATE", "NULL");
            }

            if (rawmaterialbaseModel.RAWMATERIALBASE_ID != null)
            {
                //修改
                strExecSQL = " WHERE RAWMATERIALBASE_ID = " + rawmaterialbaseModel.RAWMATERIALBASE_ID;
                DataTable dtl2010Available = sendRecProInstBll.ExecuteDataTable("SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALBASE" + strExecSQL, null);
                // The update is built only if the row exists; for a missing ID the method returns
                // false and writes nothing.
                if (dtl2010Available.Rows.Count > 0)
                {
                    // Mode 1 together with the WHERE clause makes the generator produce an update
                    // of that single row.
                    strExecSQL = OperationDataHelper<RAWMATERIALBASEModel>.GetTableExcuteSQL(rawmaterialbaseModel, 1, tableName, keyWord, strSeq, filedList, RemoveParaList, strExecSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //新增
                DataTable dtl2049Base = sendRecProInstBll.ExecuteDataTable(strSeqSel);
                // The ID is taken from the sequence before the insert SQL is built, so the
                // generated statement already carries the key.
                rawmaterialbaseModel.RAWMATERIALBASE_ID = TypeParseExtenions.TryParseToInt(dtl2049Base.Rows[0][0]);

                if (rawmaterialbaseModel.OPERATE_DATE == null)
                {
                    rawmaterialbaseModel.OPERATE_DATE = DateTime.Now.ToString();
                }
                if (string.IsNullOrEmpty(rawmaterialbaseModel.RAWMATERIAL_CODE))
                {
                    // Generating a code reads PROVINCE_ID.Value, so a new record without a code
                    // must have a province, or Nullable.Value throws InvalidOperationException.
                    rawmaterialbaseModel.RAWMATERIAL_CODE = new RAWMATERIALBASE(transaction).GetRawMaterialCode(rawmaterialbaseModel.PROVINCE_ID.Value);
                }
                if (string.IsNullOrWhiteSpace(rawmaterialbaseModel.RAWMATERIAL_BARCODE))
                {
                    // The barcode is derived from RAWMATERIAL_CODE, which is why the code is
                    // filled in first.
                    rawmaterialbaseModel.RAWMATERIAL_BARCODE = SELLERCOMMODITYHelper.CreateBarCode(rawmaterialbaseModel.RAWMATERIAL_CODE);
                }
                // Mode 0 makes the generator produce an insert statement.
                strExecSQL = OperationDataHelper<RAWMATERIALBASEModel>.GetTableExcuteSQL(rawmaterialbaseModel, 0, tableName, keyWord, strSeq, filedList, RemoveParaList);
                isAdd = true;
            }

            // One statement is run here, either the update or the insert, inside the caller's
            // transaction.
            sendRecProInstBll.ExecuteNonQuery(strExecSQL, null);

            //修改服务器表数据的ServerPart列的值
            if (!isAdd)
            {
                // After an update only, UpdateServerpartInfo receives the row ID and the model's
                // DELIVER_TYPE; inserts skip this step.
                RAWMATERIALBASE.UpdateServerpartInfo(transaction, rawmaterialbaseModel.RAWMATERIALBASE_ID.ToString(), rawmaterialbaseModel.DELIVER_TYPE);
            }
            return isSucceed;
        }

        /// <summary>
        /// 删除原材料企业基础库
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="RAWMATERIALBASEId"></param>
        public static bool DeleteRAWMATERIALBASE(Transaction transaction, int? RAWMATERIALBASEId)
        {
            // A null ID returns false without touching the database.
            bool isSucceed = false;
            if (RAWMATERIALBASEId != null)
            {
                //  作废
                string strDelSql = "UPDATE SENDREC_STORAGE.T_RAWMATERIALBASE SET RAWMATERIAL_STATE = 0 WHERE RAWMATERIALBASE_ID = " + RAWMATERIALBASEId;

                // Success means the update changed at least one row, so an unknown ID returns
                // false.
                if (new SuperMap.RealEstate.SendRec.Storage.Business.SENDRECPROINST(transaction).ExecuteNonQuery(strDelSql, null) > 0)
                {
                    isSucceed = true;
                }
            }
            return isSucceed;
        }
    }
}

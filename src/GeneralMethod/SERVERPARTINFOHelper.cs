/*
 * Reads rows of HIGHWAY_STORAGE.T_SERVERPARTINFO into SERVERPARTINFOModel objects and writes one
 * model back as an insert or an update, all through a HIGHWAYPROINST built on the caller's
 * transaction. The list query turns the search parameter into a SQL WHERE clause, then does
 * keyword filtering, sorting and paging in memory on the returned DataTable. The list and detail
 * reads both pass each DataRow through BindDataRowToModel, so the column-to-property mapping lives
 * in one place. The save path picks update or insert by whether SERVERPARTINFO_ID is set, and
 * draws a new id from SEQ_SERVERPARTINFO for inserts.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


// SERVERPARTINFO表
namespace AlsaRen.Common.GeneralMethod
{
    public class SERVERPARTINFOHelper
    {
        /// <summary>
        /// 根据查询条件查询返回List
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<SERVERPARTINFOModel> GetSERVERPARTINFOList(SuperMap.RealEstate.ServiceModel.Transaction transaction, SearchModel<SERVERPARTINFOModel> searchModel)
        {
            // The total count is taken into a local and thrown away; only the page of models is
            // returned.
            int TotalCount = 0;
            return GetSERVERPARTINFOList(transaction, ref TotalCount, searchModel);
        }

        /// <summary>
        /// 根据查询条件查询并转化为List类型
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static List<SERVERPARTINFOModel> GetSERVERPARTINFOList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<SERVERPARTINFOModel> searchModel)
        {
            List<SERVERPARTINFOModel> serverpartinfolist = new List<SERVERPARTINFOModel>();
            // tmpWhere is either empty or a SQL clause starting with " WHERE ", and Filter is a
            // DataView row-filter expression built later for the keyword search.
            string tmpWhere = "", Filter = "";
            // With no search parameter there is no WHERE clause, so the whole table is read before
            // the in-memory filtering and paging.
            if (searchModel.SearchParameter != null)
            {
                // SERVERPART_IDS is named in this call and is turned into its own IN condition
                // below, because it holds a comma list rather than one value.
                tmpWhere = OperationDataHelper<SERVERPARTINFOModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", "SERVERPART_IDS");

                // The prefix is added only when a condition exists, so an empty result leaves a
                // plain SELECT of the table.
                if (tmpWhere != "")
                    tmpWhere = " WHERE " + tmpWhere;

                // The IN condition is added only when SERVERPART_IDS has text; a null or empty
                // list adds no restriction.
                if ((TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS)) != "")
                {
                    // The list is split on commas, trimmed, and only the pieces that parse as long
                    // are kept, for example "12, 3a , 40" becomes "12,40".
                    string serverpartIds = string.Join(",", TypeParseExtenions.TryParseToString(searchModel.SearchParameter.SERVERPART_IDS)
                        .Split(',').Select(id => id.Trim()).Where(id => long.TryParse(id, out long parsedId)));
                    // The condition starts with WHERE or AND depending on whether GetWhereSQL
                    // produced anything; if no piece survived parsing, IN (NULL) matches no row,
                    // so an all-invalid list returns an empty page instead of the whole table.
                    tmpWhere += (tmpWhere == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + (serverpartIds == "" ? "NULL" : serverpartIds) + ")";
                }
            }
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // tmpWhere already starts with a space when set, which is why it is joined straight
            // onto the table name.
            DataTable tbSERVERPARTINFO = HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTINFO" + tmpWhere, null);


            // The keyword search runs on the fetched rows: Key is a comma list of column names and
            // Value is the text that each of those columns is matched against.
            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string k in searchModel.keyWord.Key.Split(','))
                {
                    // Each column adds one LIKE term joined by "or", for example Key "A,B" and
                    // Value "x'y" give "A like '%x''y%' or B like '%x''y%'"; the doubled quote
                    // keeps the text inside the literal, and a null Value becomes empty text.
                    Filter += (Filter == "" ? "" : " or ") + k + " like '%" + (searchModel.keyWord.Value + "").Replace("'", "''") + "%'";
                }
            }
            if (Filter != "")
            {
                // The row filter is set only when there is at least one term, so an empty keyword
                // keeps every fetched row.
                tbSERVERPARTINFO.DefaultView.RowFilter = Filter;
            }
            tbSERVERPARTINFO.DefaultView.Sort = searchModel.SortStr;
            // ToTable copies the filtered rows in sorted order into a new table, which the count
            // and the paging below both work on.
            tbSERVERPARTINFO = tbSERVERPARTINFO.DefaultView.ToTable();

            // The count is taken after keyword filtering but before paging, so it gives the number
            // of all matches, not only the rows on this page.
            TotalCount = tbSERVERPARTINFO.Rows.Count;

            // PageSize and PageIndex from the search model choose which slice of the sorted rows
            // is returned.
            tbSERVERPARTINFO = CommonHelper.GetDataTableWithPageSize(tbSERVERPARTINFO, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow drSERVERPARTINFORow in tbSERVERPARTINFO.Rows)
            {
                SERVERPARTINFOModel serverpartinfoModel = new SERVERPARTINFOModel();

                // Each row gets a fresh model, so properties for NULL columns stay at their
                // default values.
                BindDataRowToModel(drSERVERPARTINFORow, serverpartinfoModel);

                serverpartinfolist.Add(serverpartinfoModel);
            }

            return serverpartinfolist;
        }

        /// <summary>
        /// 获取模型内容
        /// </summary>
        /// <param name="drSERVERPARTINFO"></param>
        /// <param name="serverpartinfoModel"></param>
        public static void BindDataRowToModel(DataRow drSERVERPARTINFO, SERVERPARTINFOModel serverpartinfoModel)
        {
            //将DataRow赋值给serverpartinfoModel
            if (drSERVERPARTINFO["SERVERPARTINFO_ID"].ToString() != "") { serverpartinfoModel.SERVERPARTINFO_ID = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["SERVERPARTINFO_ID"], 0); }
            // Each numeric column is copied only when its text is not empty, so a DBNull leaves
            // the nullable property unset, while text that fails to parse becomes 0 through the
            // fallback argument; every column named here must exist in the row, or the indexer
            // throws.
            if (drSERVERPARTINFO["SERVERPART_ID"].ToString() != "") { serverpartinfoModel.SERVERPART_ID = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["SERVERPART_ID"], 0); }
            if (drSERVERPARTINFO["SMALLPARKING"].ToString() != "") { serverpartinfoModel.SMALLPARKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["SMALLPARKING"], 0); }
            if (drSERVERPARTINFO["PACKING"].ToString() != "") { serverpartinfoModel.PACKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["PACKING"], 0); }
            if (drSERVERPARTINFO["TRUCKPACKING"].ToString() != "") { serverpartinfoModel.TRUCKPACKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["TRUCKPACKING"], 0); }
            if (drSERVERPARTINFO["LONGPACKING"].ToString() != "") { serverpartinfoModel.LONGPACKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["LONGPACKING"], 0); }
            if (drSERVERPARTINFO["DANPACKING"].ToString() != "") { serverpartinfoModel.DANPACKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["DANPACKING"], 0); }
            if (drSERVERPARTINFO["LIVESTOCKPACKING"].ToString() != "") { serverpartinfoModel.LIVESTOCKPACKING = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["LIVESTOCKPACKING"], 0); }
            if (drSERVERPARTINFO["TOILETCOUNT"].ToString() != "") { serverpartinfoModel.TOILETCOUNT = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["TOILETCOUNT"], 0); }
            // String columns are copied without a check, so a DBNull arrives as an empty string
            // rather than null.
            serverpartinfoModel.BUSINESSTYPE = (drSERVERPARTINFO["BUSINESSTYPE"]).ToString();
            if (drSERVERPARTINFO["DININGROOMCOUNT"].ToString() != "") { serverpartinfoModel.DININGROOMCOUNT = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["DININGROOMCOUNT"], 0); }
            if (drSERVERPARTINFO["DININGBXCOUNT"].ToString() != "") { serverpartinfoModel.DININGBXCOUNT = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["DININGBXCOUNT"], 0); }
            // The HAS columns are read as short values and not as bool, so the stored number is
            // kept as it is.
            if (drSERVERPARTINFO["HASMOTHER"].ToString() != "") { serverpartinfoModel.HASMOTHER = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASMOTHER"], 0); }
            if (drSERVERPARTINFO["HASCHILD"].ToString() != "") { serverpartinfoModel.HASCHILD = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASCHILD"], 0); }
            if (drSERVERPARTINFO["HASSHOWERROOM"].ToString() != "") { serverpartinfoModel.HASSHOWERROOM = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASSHOWERROOM"], 0); }
            if (drSERVERPARTINFO["HASTHIRDTOILETS"].ToString() != "") { serverpartinfoModel.HASTHIRDTOILETS = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASTHIRDTOILETS"], 0); }
            if (drSERVERPARTINFO["HASWATERROOM"].ToString() != "") { serverpartinfoModel.HASWATERROOM = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASWATERROOM"], 0); }
            if (drSERVERPARTINFO["HASPILOTLOUNGE"].ToString() != "") { serverpartinfoModel.HASPILOTLOUNGE = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASPILOTLOUNGE"], 0); }
            // GREENSPACEAREA is the only column here read as a double; the other area columns
            // further down are read as int.
            if (drSERVERPARTINFO["GREENSPACEAREA"].ToString() != "") { serverpartinfoModel.GREENSPACEAREA = (double?)TypeParseExtenions.TryParseToDouble(drSERVERPARTINFO["GREENSPACEAREA"], 0); }
            if (drSERVERPARTINFO["POINTCONTROLCOUNT"].ToString() != "") { serverpartinfoModel.POINTCONTROLCOUNT = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["POINTCONTROLCOUNT"], 0); }
            if (drSERVERPARTINFO["HASBACKGROUNDRADIO"].ToString() != "") { serverpartinfoModel.HASBACKGROUNDRADIO = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASBACKGROUNDRADIO"], 0); }
            if (drSERVERPARTINFO["HASWIFI"].ToString() != "") { serverpartinfoModel.HASWIFI = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASWIFI"], 0); }
            if (drSERVERPARTINFO["HASMESSAGESEARCH"].ToString() != "") { serverpartinfoModel.HASMESSAGESEARCH = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASMESSAGESEARCH"], 0); }
            if (drSERVERPARTINFO["HASPANTRY"].ToString() != "") { serverpartinfoModel.HASPANTRY = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["HASPANTRY"], 0); }
            serverpartinfoModel.SCENICAREA = (drSERVERPARTINFO["SCENICAREA"]).ToString();
            if (drSERVERPARTINFO["SERVERPART_REGION"].ToString() != "") { serverpartinfoModel.SERVERPART_REGION = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["SERVERPART_REGION"], 0); }
            if (drSERVERPARTINFO["MICROWAVEOVEN"].ToString() != "") { serverpartinfoModel.MICROWAVEOVEN = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["MICROWAVEOVEN"], 0); }
            if (drSERVERPARTINFO["WASHERCOUNT"].ToString() != "") { serverpartinfoModel.WASHERCOUNT = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["WASHERCOUNT"], 0); }
            if (drSERVERPARTINFO["SLEEPINGPODS"].ToString() != "") { serverpartinfoModel.SLEEPINGPODS = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["SLEEPINGPODS"], 0); }
            if (drSERVERPARTINFO["REFUELINGGUN92"].ToString() != "") { serverpartinfoModel.REFUELINGGUN92 = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["REFUELINGGUN92"], 0); }
            if (drSERVERPARTINFO["REFUELINGGUN95"].ToString() != "") { serverpartinfoModel.REFUELINGGUN95 = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["REFUELINGGUN95"], 0); }
            if (drSERVERPARTINFO["REFUELINGGUN0"].ToString() != "") { serverpartinfoModel.REFUELINGGUN0 = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["REFUELINGGUN0"], 0); }
            if (drSERVERPARTINFO["STATEGRIDCHARGE"].ToString() != "") { serverpartinfoModel.STATEGRIDCHARGE = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["STATEGRIDCHARGE"], 0); }
            if (drSERVERPARTINFO["LIAUTOCHARGE"].ToString() != "") { serverpartinfoModel.LIAUTOCHARGE = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["LIAUTOCHARGE"], 0); }
            if (drSERVERPARTINFO["GACENERGYCHARGE"].ToString() != "") { serverpartinfoModel.GACENERGYCHARGE = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["GACENERGYCHARGE"], 0); }
            if (drSERVERPARTINFO["OTHERCHARGE"].ToString() != "") { serverpartinfoModel.OTHERCHARGE = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["OTHERCHARGE"], 0); }
            if (drSERVERPARTINFO["FLOORAREA"].ToString() != "") { serverpartinfoModel.FLOORAREA = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["FLOORAREA"], 0); }
            if (drSERVERPARTINFO["PARKINGAREA"].ToString() != "") { serverpartinfoModel.PARKINGAREA = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["PARKINGAREA"], 0); }
            if (drSERVERPARTINFO["BUILDINGAREA"].ToString() != "") { serverpartinfoModel.BUILDINGAREA = (int?)TypeParseExtenions.TryParseToInt(drSERVERPARTINFO["BUILDINGAREA"], 0); }
            if (drSERVERPARTINFO["VEHICLEWATERFILLING"].ToString() != "") { serverpartinfoModel.VEHICLEWATERFILLING = (short?)TypeParseExtenions.TryParseToShort(drSERVERPARTINFO["VEHICLEWATERFILLING"], 0); }
        }

        /// <summary>
        /// 根据SERVERPARTINFO_ID查询各节点明细模型数据
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static SERVERPARTINFOModel GetSERVERPARTINFODetail(SuperMap.RealEstate.ServiceModel.Transaction transaction, int SERVERPARTINFOId)
        {
            // A new model is returned even when no row matches, so callers must check
            // SERVERPARTINFO_ID for null rather than test the result for null.
            SERVERPARTINFOModel serverpartinfoModel = new SERVERPARTINFOModel();

            // The id is an int, so the concatenated clause can only contain a number.
            string tmpWhere = "WHERE SERVERPARTINFO_ID = " + SERVERPARTINFOId;
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            // This clause has no leading space, so the space is written after the table name
            // instead.
            DataTable tbSERVERPARTINFO = HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTINFO " + tmpWhere, null);

            if (tbSERVERPARTINFO.Rows.Count > 0)
            {
                // Only the first row is mapped; the id condition is expected to match at most one
                // row.
                DataRow drSERVERPARTINFO = tbSERVERPARTINFO.Rows[0];

                BindDataRowToModel(drSERVERPARTINFO, serverpartinfoModel);
            }
            return serverpartinfoModel;
        }


        /// <summary>
        /// 插入/更新
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool SynchroSERVERPARTINFO(SuperMap.RealEstate.ServiceModel.Transaction transaction, SERVERPARTINFOModel serverpartinfoModel)
        {
            // The result stays true on every path that writes; the only false return is the
            // missing-row case below.
            bool result = true;
            //定义Table元素值
            List<string> lstIgnoreUpdateCols = new List<string>();
            Dictionary<string, string> dicColumnReplace = new Dictionary<string, string>();
            // The table name, key column and sequence name are passed to GetTableExcuteSQL, which
            // builds the INSERT or UPDATE text from the model.
            string tablename = "HIGHWAY_STORAGE.T_SERVERPARTINFO", primarykey = "SERVERPARTINFO_ID", seq = "SEQ_SERVERPARTINFO", sqlStr;
            // SERVERPART_IDS is put in the ignore list handed to the SQL generator for both insert
            // and update; the read path treats it as a list filter rather than a single column
            // value.
            lstIgnoreUpdateCols.Add("SERVERPART_IDS");
            SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST HIGHWAYPROINST = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
            //意外情况（不存在ID报错）
            if (serverpartinfoModel.SERVERPARTINFO_ID.HasValue)
            {
                //如果有ID，判断Table是否存在该数据、数据行数不等于0，则为更新操作
                string tmpWhere = " WHERE SERVERPARTINFO_ID = " + serverpartinfoModel.SERVERPARTINFO_ID.ToString();
                // An id is taken as an update only when a row with that id exists; otherwise the
                // method returns false without writing, and no row is inserted with the caller's
                // id.
                if (HIGHWAYPROINST.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTINFO" + tmpWhere, null).Rows.Count > 0)
                {
                    // The same WHERE clause used for the existence check is passed on, so the
                    // update targets only that row.
                    sqlStr = OperationDataHelper<SERVERPARTINFOModel>.GetTableExcuteSQL(serverpartinfoModel, ExcuteMode.Update, tablename, primarykey, seq, dicColumnReplace, lstIgnoreUpdateCols, tmpWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //根据序列获取下个值
                DataTable tbSEQ_SERVERPARTINFO = HIGHWAYPROINST.ExecuteDataTable("SELECT " + seq + ".NEXTVAL FROM DUAL", null);
                // The sequence value is written into the model before the INSERT is built, so the
                // caller's model carries the new id after the call; a value that cannot be parsed
                // becomes 0.
                serverpartinfoModel.SERVERPARTINFO_ID = (int?)TypeParseExtenions.TryParseToInt(tbSEQ_SERVERPARTINFO.Rows[0][0], 0);

                sqlStr = OperationDataHelper<SERVERPARTINFOModel>.GetTableExcuteSQL(serverpartinfoModel, ExcuteMode.Insert, tablename, primarykey, seq, dicColumnReplace, lstIgnoreUpdateCols);
            }


            // Both branches reach this point with sqlStr set, and the statement runs on the same
            // transaction as the existence check or sequence read.
            HIGHWAYPROINST.ExecuteNonQuery(sqlStr, null);
            return result;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool DeleteSERVERPARTINFO(SuperMap.RealEstate.ServiceModel.Transaction transaction, int? SERVERPARTINFOId)
        {
            bool result = false;
            return result;
        }

    }
}

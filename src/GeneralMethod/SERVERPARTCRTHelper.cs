/*
 * Reads, writes and deletes rows of HIGHWAY_STORAGE.T_SERVERPARTCRT through a HIGHWAYPROINST
 * object bound to the caller's Transaction, building the SQL text by string concatenation. The
 * list query filters in SQL, then applies the keyword filter, sorting and paging in memory on the
 * returned DataTable. Both the list and detail reads turn rows into models through
 * BindDataRowToModel. Saving updates a row when an ID is given and that row exists; otherwise it
 * takes a new ID from a sequence, inserts, and then copies ACCOUNTTAX to T_SERVERPARTSHOP. The
 * tree query reuses the list and groups its records by region, taking order and names from
 * ServerpartHelper's service-area list.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json.Linq;
using SuperMap.RealEstate.Common;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.HighWay.Storage.Model;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Static helpers only; each call creates its own HIGHWAYPROINST from the transaction it
    /// receives, so no state is kept between calls.
    /// </summary>
    public class SERVERPARTCRTHelper
    {
        #region 获取SERVERPARTCRT

        /// 获取SERVERPARTCRT列表
        public static List<SERVERPARTCRTModel> GetSERVERPARTCRTList(Transaction transaction, SearchModel<SERVERPARTCRTModel> searchModel)
        {
            // The count is filled by the overload below and then dropped; only the current page of
            // records is returned.
            int TotalCount = 0;

            return GetSERVERPARTCRTList(transaction, out TotalCount, searchModel);
        }
        /// <summary>
        /// TotalCount receives the number of rows left after the SQL filter and the keyword filter,
        /// before the page is cut.
        /// </summary>
        public static List<SERVERPARTCRTModel> GetSERVERPARTCRTList(Transaction transaction, out int TotalCount, SearchModel<SERVERPARTCRTModel> searchModel)
        {
            List<SERVERPARTCRTModel> records = new List<SERVERPARTCRTModel>();
            string filterStr = "";
            string keyWordStr = "";

            if (searchModel.SearchParameter != null)
            {
                // These seven names are the same ones SynchroSERVERPARTCRT puts in its Exclusives
                // list; SERVERPART_CODES and SERVERPART_IDS are turned into IN clauses by hand
                // below.
                filterStr = OperationDataHelper<SERVERPARTCRTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "",
                     new string[]
                     {
                        "SERVERPART_CODES" , "SERVERPART_IDS", "SPREGIONTYPE_INDEX", "SERVERPART_INDEX",
                        "SPREGIONTYPE_ID", "SPREGIONTYPE_NAME", "SERVERPART_NAME"
                     });
                // WHERE is added only when the generic filter is non-empty, so the clauses below
                // can choose between WHERE and AND by checking whether filterStr is still empty.
                if (filterStr != "")
                {
                    filterStr = " WHERE " + filterStr;
                }

                // Quotes are doubled first, then each comma becomes a closing and reopening quote,
                // so "A,B" gives SERVERPART_CODE IN ('A','B'); spaces after commas are kept inside
                // the values.
                if (searchModel.SearchParameter.SERVERPART_CODES.TryParseToString() != "")
                {
                    filterStr = filterStr
                        + (filterStr == "" ? " WHERE " : " AND ") + "SERVERPART_CODE IN ('" + searchModel.SearchParameter.SERVERPART_CODES.Replace("'", "''").Replace(",", "','") + "')";
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Each ID is trimmed and kept only if it parses as an int, so "1, x,3" becomes
                    // "1,3" before it goes into the unquoted IN list.
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',')
                        .Select(id => id.Trim()).Where(id => int.TryParse(id, out int parsedId)));
                    filterStr = filterStr
                        + (filterStr == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + serverpartIds + ")";
                }
            }
            HIGHWAYPROINST highwayproinstBll = new HIGHWAYPROINST(transaction);
            // Only the SQL filter runs in the database; the whole matching set comes back and the
            // rest of the work is done on the DataTable.
            DataTable dtDoctor = highwayproinstBll.ExecuteDataTable(@"
SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTCRT" + filterStr, null);


            // Key is a comma-separated list of column names that are ORed together; Key "A,B" with
            // Value "x" gives the RowFilter "A like '%x%' or B like '%x%'". A null Value searches
            // for '%%'.
            if (searchModel.keyWord != null && !String.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                string[] arrKeys = searchModel.keyWord.Key.Split(',');
                string keyWordValue = (searchModel.keyWord.Value ?? "").Replace("'", "''");

                foreach (string ke in arrKeys)
                {
                    keyWordStr += (keyWordStr == "" ? "" : " or ") + ke + " like '%" + keyWordValue + "%'";
                }
                if (keyWordStr != "")
                {
                    dtDoctor.DefaultView.RowFilter = keyWordStr;
                }
            }
            // ToTable copies the rows that are filtered and sorted in the view into a new table,
            // so the count and paging below see the keyword result in sort order.
            dtDoctor.DefaultView.Sort = searchModel.SortStr;
            dtDoctor = dtDoctor.DefaultView.ToTable();
            TotalCount = dtDoctor.Rows.Count;

            // Paging happens after the count, so TotalCount reflects every matching row and not
            // just this page.
            dtDoctor = CommonHelper.GetDataTableWithPageSize(dtDoctor, searchModel.PageSize, searchModel.PageIndex);

            foreach (DataRow dr in dtDoctor.Rows)
            {
                SERVERPARTCRTModel serverparRtModel = new SERVERPARTCRTModel();

                BindDataRowToModel(dr, serverparRtModel);

                records.Add(serverparRtModel);
            }

            return records;
        }

        /// 设置SERVERPARTCRT
        public static void BindDataRowToModel(DataRow drSERVERPARTCRT, SERVERPARTCRTModel serverpartcrtModel)
        {
            // A DBNull cell gives "" from ToString, so nullable numeric and date properties are
            // set only when the column has a value and otherwise keep their defaults; string
            // properties receive "" instead.
            if (drSERVERPARTCRT["SERVERPARTCRT_ID"].ToString() != "")
            {
                serverpartcrtModel.SERVERPARTCRT_ID = drSERVERPARTCRT["SERVERPARTCRT_ID"].TryParseToInt();
            }
            serverpartcrtModel.ACCOUNTBODY_CODE = drSERVERPARTCRT["ACCOUNTBODY_CODE"].ToString();
            serverpartcrtModel.ACCOUNTBODY_NAME = drSERVERPARTCRT["ACCOUNTBODY_NAME"].ToString();
            serverpartcrtModel.DEPARTMENT_CODE = drSERVERPARTCRT["DEPARTMENT_CODE"].ToString();
            serverpartcrtModel.COSTCENTER_CODE = drSERVERPARTCRT["COSTCENTER_CODE"].ToString();
            serverpartcrtModel.COSTCENTER_NAME = drSERVERPARTCRT["COSTCENTER_NAME"].ToString();
            serverpartcrtModel.SERVERPART_CODE = drSERVERPARTCRT["SERVERPART_CODE"].ToString();
            if (drSERVERPARTCRT["SERVERPART_ID"].ToString() != "")
            {
                serverpartcrtModel.SERVERPART_ID = drSERVERPARTCRT["SERVERPART_ID"].TryParseToInt();
            }
            serverpartcrtModel.RESPONSIBLEDEP_CODE = drSERVERPARTCRT["RESPONSIBLEDEP_CODE"].ToString();
            if (drSERVERPARTCRT["STAYTAX"].ToString() != "")
            {
                serverpartcrtModel.STAYTAX = drSERVERPARTCRT["STAYTAX"].TryParseToDecimal();
            }
            if (drSERVERPARTCRT["ACCOUNTTAX"].ToString() != "")
            {
                serverpartcrtModel.ACCOUNTTAX = drSERVERPARTCRT["ACCOUNTTAX"].TryParseToDecimal();
            }
            if (drSERVERPARTCRT["PROPERTYTAX"].ToString() != "")
            {
                serverpartcrtModel.PROPERTYTAX = drSERVERPARTCRT["PROPERTYTAX"].TryParseToDecimal();
            }
            if (drSERVERPARTCRT["STAFF_ID"].ToString() != "")
            {
                serverpartcrtModel.STAFF_ID = drSERVERPARTCRT["STAFF_ID"].TryParseToInt();
            }
            serverpartcrtModel.STAFF_NAME = drSERVERPARTCRT["STAFF_NAME"].ToString();
            if (drSERVERPARTCRT["OPERATE_DATE"].ToString() != "")
            {
                serverpartcrtModel.OPERATE_DATE = drSERVERPARTCRT["OPERATE_DATE"].TryParseToDateTime();
            }
        }

        /// 获取SERVERPARTCRT详情
        public static SERVERPARTCRTModel GetSERVERPARTCRTDetail(Transaction transaction, int? SERVERPARTCRTId, int? SERVERPARTTId)
        {
            // A new, empty model is returned when no ID is given or no row matches, so callers
            // never receive null.
            SERVERPARTCRTModel serverparRtModel = new SERVERPARTCRTModel();

            string filterStr = "";

            // SERVERPARTCRTId takes priority; SERVERPARTTId is used only when the first ID is
            // null.
            if (SERVERPARTCRTId != null)
            {
                filterStr = "WHERE SERVERPARTCRT_ID = " + SERVERPARTCRTId;
            }
            else if (SERVERPARTTId != null)
            {
                filterStr = "WHERE SERVERPART_ID = " + SERVERPARTTId;
            }
            else
            {
                return serverparRtModel;
            }


            HIGHWAYPROINST highwayproinstBll = new HIGHWAYPROINST(transaction);
            DataTable dtDoctor = highwayproinstBll.ExecuteDataTable(@"
SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTCRT " + filterStr, null);

            // Several rows can share a SERVERPART_ID; only the first row returned is bound.
            if (dtDoctor.Rows.Count > 0)
            {
                BindDataRowToModel(dtDoctor.Rows[0], serverparRtModel);
            }

            return serverparRtModel;
        }

        /// SERVERPARTCRT-增改
        public static bool SynchroSERVERPARTCRT(Transaction transaction, SERVERPARTCRTModel serverpartcrtModel)
        {
            // Stays true; the only false result is the early return when an update targets a
            // missing row.
            bool rightNow = true;

            string strSQL = "";

            List<string> Exclusives = new List<string>();
            Dictionary<string, string> fieldMappings = new Dictionary<string, string>();
            //目标表
            string tableName = "HIGHWAY_STORAGE.T_SERVERPARTCRT";
            //目标表主键
            string primaryKeyColumnName = "SERVERPARTCRT_ID";
            //目标表自增列
            string tableSequenceName = "SEQ_SERVERPARTCRT";

            HIGHWAYPROINST highwayproinstBll = new HIGHWAYPROINST(transaction);

            // SERVERPART_NAME and the three region fields are filled only by the tree method and
            // are not read back by BindDataRowToModel; the two list fields drive the list filter.
            Exclusives.Add("SERVERPART_CODES");
            Exclusives.Add("SERVERPART_IDS");
            Exclusives.Add("SPREGIONTYPE_INDEX");
            Exclusives.Add("SERVERPART_INDEX");
            Exclusives.Add("SPREGIONTYPE_ID");
            Exclusives.Add("SPREGIONTYPE_NAME");
            Exclusives.Add("SERVERPART_NAME");

            // When an ID is given, the row must already exist; the update (mode 1) reuses the same
            // WHERE text, and a missing ID returns false with nothing written, so callers cannot
            // choose the ID of a new row.
            if (serverpartcrtModel.SERVERPARTCRT_ID != null)
            {
                string strWhere = " WHERE SERVERPARTCRT_ID = " + serverpartcrtModel.SERVERPARTCRT_ID;
                if (highwayproinstBll.ExecuteDataTable(@"
SELECT * FROM HIGHWAY_STORAGE.T_SERVERPARTCRT" + strWhere, null).Rows.Count > 0)
                {
                    strSQL = OperationDataHelper<SERVERPARTCRTModel>.GetTableExcuteSQL(serverpartcrtModel, 1, tableName, primaryKeyColumnName, tableSequenceName, fieldMappings, Exclusives, strWhere);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                //获取主键
                DataTable dtID = highwayproinstBll.ExecuteDataTable(@"SELECT " + tableSequenceName + ".NEXTVAL FROM DUAL", null);

                // The value from SEQ_SERVERPARTCRT.NEXTVAL is written back into the model before
                // the insert (mode 0), so the caller's model holds the new ID when the method
                // returns.
                serverpartcrtModel.SERVERPARTCRT_ID = dtID.Rows[0][0].TryParseToInt();
                strSQL = OperationDataHelper<SERVERPARTCRTModel>.GetTableExcuteSQL(serverpartcrtModel, 0, tableName, primaryKeyColumnName, tableSequenceName, fieldMappings, Exclusives, "");
            }

            highwayproinstBll.ExecuteNonQuery(strSQL, null);

            // After the main write, a non-null ACCOUNTTAX is copied into BUSINESSAREA of every
            // T_SERVERPARTSHOP row with the same SERVERPART_ID; both values must be set for this
            // to happen.
            if (serverpartcrtModel.SERVERPART_ID != null)
            {
                if (serverpartcrtModel.ACCOUNTTAX != null)
                {
                    strSQL = "UPDATE HIGHWAY_STORAGE.T_SERVERPARTSHOP SET BUSINESSAREA = " + serverpartcrtModel.ACCOUNTTAX + " WHERE SERVERPART_ID = " + serverpartcrtModel.SERVERPART_ID;
                    highwayproinstBll.ExecuteNonQuery(strSQL, null);
                }
            }

            return rightNow;
        }

        /// SERVERPARTCRT-删除
        public static bool DeleteSERVERPARTCRT(Transaction transaction, int? SERVERPARTCRTId, int operateId, string operateName)
        {
            // Returns true only when the DELETE affected at least one row; a null ID or an ID with
            // no row returns false.
            bool IsSearch = false;

            if (SERVERPARTCRTId != null)
            {
                HIGHWAYPROINST highwayproinstBll = new HIGHWAYPROINST(transaction);
                string strSQL = @"DELETE FROM HIGHWAY_STORAGE.T_SERVERPARTCRT WHERE SERVERPARTCRT_ID = " + SERVERPARTCRTId;
                if (highwayproinstBll.ExecuteNonQuery(strSQL, null) > 0)
                {
                    IsSearch = true;
                }
            }
            return IsSearch;
        }

        /// 获取SERVERPARTCRT-树
        public static List<NestingModel<SERVERPARTCRTModel>> GetSERVERPARTCRTTreeList(Transaction transaction, out int TotalCount, SearchModel<SERVERPARTCRTModel> searchModel)
        {
            List<NestingModel<SERVERPARTCRTModel>> records = new List<NestingModel<SERVERPARTCRTModel>>();
            // TotalCount is passed on by ref to GetSERVERPARTList below, so the value the caller
            // finally receives is whatever that call leaves in it.
            List<SERVERPARTCRTModel> psts = GetSERVERPARTCRTList(transaction, out TotalCount, searchModel);
            if (psts != null && psts.Count > 0)
            {
                // The SearchParameter of the incoming model is read here without a null check, so
                // callers must supply it. The same SERVERPART_IDS filter is applied, and the large
                // page size brings back every matching service area on one page.
                SearchModel<SERVERPARTModel> serverpartSearchModel = new SearchModel<SERVERPARTModel>()
                {
                    SearchParameter = new SERVERPARTModel()
                    {
                        SERVERPART_IDS = searchModel.SearchParameter.SERVERPART_IDS,
                    },
                    PageIndex = 1,
                    PageSize = 9999999,
                };
                List<SERVERPARTModel> sps = ServerpartHelper.GetSERVERPARTList(transaction, ref TotalCount, serverpartSearchModel);
                if (sps != null && sps.Count > 0)
                {
                    // This order fixes the output: regions by SPREGIONTYPE_INDEX, then ID, and
                    // within each region, children by SERVERPART_INDEX, then SERVERPART_ID.
                    List<SERVERPARTModel> spsLast = sps
                    .OrderBy(p => p.SPREGIONTYPE_INDEX)
                    .ThenBy(p => p.SPREGIONTYPE_ID)
                    .ThenBy(p => p.SERVERPART_INDEX)
                    .ThenBy(p => p.SERVERPART_ID)
                    .ToList();
                    // Distinct keeps the order in which regions are first seen in the sorted list,
                    // which gives one top-level node per region.
                    foreach (var regionId in spsLast.Select(p => p.SPREGIONTYPE_ID).Distinct().ToList())
                    {
                        List<SERVERPARTModel> spsLastList = spsLast.Where(p => p.SPREGIONTYPE_ID == regionId).ToList();
                        List<int?> serverparts = spsLastList.Select(p => p.SERVERPART_ID).ToList();

                        // The first service area of the region supplies the region fields for the
                        // parent node and for each child.
                        var spLastModel = spsLastList.FirstOrDefault();

                        var spModel = new NestingModel<SERVERPARTCRTModel>();
                        spModel.node = new SERVERPARTCRTModel();
                        spModel.node.SPREGIONTYPE_INDEX = spLastModel.SPREGIONTYPE_INDEX;
                        spModel.node.SPREGIONTYPE_NAME = spLastModel.SPREGIONTYPE_NAME;
                        spModel.node.SPREGIONTYPE_ID = spLastModel.SPREGIONTYPE_ID;
                        spModel.children = new List<NestingModel<SERVERPARTCRTModel>>();

                        foreach (var serverpartId in serverparts)
                        {
                            // Only service areas that have a CRT record on the current page become
                            // children; a region with none still gets a node, but its child list
                            // is empty.
                            var spCrtModel = psts.FirstOrDefault(p => p.SERVERPART_ID == serverpartId);
                            if (spCrtModel != null)
                            {
                                // The region and name fields are written directly onto the list
                                // model, so the same objects that the list query returned now
                                // carry these display values.
                                spCrtModel.SPREGIONTYPE_INDEX = spLastModel.SPREGIONTYPE_INDEX;
                                spCrtModel.SPREGIONTYPE_NAME = spLastModel.SPREGIONTYPE_NAME;
                                spCrtModel.SPREGIONTYPE_ID = spLastModel.SPREGIONTYPE_ID;
                                spCrtModel.SERVERPART_NAME = spLastModel.SERVERPART_NAME;

                                spModel.children.Add(new NestingModel<SERVERPARTCRTModel>()
                                {
                                    node = spCrtModel
                                });
                            }
                        }
                        records.Add(spModel);
                    }
                }
            }
            return records;
        }


        #endregion
    }
}

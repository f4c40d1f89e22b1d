/*
 * Moves a commodity approval workflow instance from the running schema into the storage schema,
 * and lists instances of both kinds for display. GetHIGHWAYPROINSTList joins running instances
 * with an active workflow step and stored instances of workflow state 4, then filters, sorts and
 * pages them in memory. EndProinst loads one running instance and picks PutInCommodityStorage or
 * PutInCommodityChange by accept code. Those copy the instance's commodities, change records,
 * attachments, opinions and header into storage. EndCommodityProcess then deletes the running
 * rows. Every business object is built from the instance or transaction passed in, so all the
 * writes share one transaction that EndProinst rolls back on a reported failure.
 */
using AlibabaCloud.SDK.Dysmsapi20170525.Models;
using AlsaRen.Common.Model;
using HZQR.Common;
using HZQR.Common.Common;
using Newtonsoft.Json;
using SuperMap.RealEstate;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.FrameWork.Platform.Business;
using SuperMap.RealEstate.HighWay.Running.Business;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.SendRec.Storage.Business;
using SuperMap.RealEstate.WorkFlow;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Util;
using HIGHWAYRUNNING = SuperMap.RealEstate.HighWay.Running.Business;
using HIGHWAYSTORAGE = SuperMap.RealEstate.HighWay.Storage.Business;
using HIGHWAYPROINST = SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST;
using MODIFYFROMSTORAGE = SuperMap.RealEstate.HighWay.Running.Business.MODIFYFROMSTORAGE;
using ATTACHMENT = SuperMap.RealEstate.HighWay.Running.Business.ATTACHMENT;
using ACTINSTOPINION = SuperMap.RealEstate.HighWay.Running.Business.ACTINSTOPINION;
using SERVERPART = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPART;
using SERVERPARTSHOP = SuperMap.RealEstate.HighWay.Storage.Business.SERVERPARTSHOP;

namespace AlsaRen.Common.GeneralMethod
{
    /// <summary>
    /// Holds no fields; each method is static and works only through the transaction or instance
    /// object it receives.
    /// </summary>
    public class HIGHWAYPROINSTHelper
    {
        /// <summary>
        /// 获取待办
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="TotalCount"></param>
        /// <param name="searchModel"></param>
        /// <returns></returns>
        public static List<HIGHWAYPROINSTModel> GetHIGHWAYPROINSTList(SuperMap.RealEstate.ServiceModel.Transaction transaction, ref int TotalCount, SearchModel<HIGHWAYPROINSTModel> searchModel)
        {
            // Result list for the requested page only; TotalCount carries the size before paging.
            List<HIGHWAYPROINSTModel> HIGHWAYPROINSTList = new List<HIGHWAYPROINSTModel>();
            string whereSql = "";
            string where = "";
            // A null SearchParameter means no SQL condition is added, so both halves of the union
            // return every row that matches their state.
            if (searchModel.SearchParameter != null)
            {
                // The "A." prefix qualifies columns against the instance table. That alias is A in
                // both halves of the union, so one fragment serves both.
                whereSql = OperationDataHelper<HIGHWAYPROINSTModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "A.");
                if (whereSql != "")
                {
                    whereSql = " AND " + whereSql;
                }
            }
            // The first half takes running instances in workflow state 1 that have a current
            // activity row. The second half takes stored instances in workflow state 4. The same
            // condition is placed into both halves.
            string builder = string.Format(@"SELECT 
                    A.HIGHWAYPROINST_ID,A.PROINST_ID,A.ACCEPT_CODE,
                    A.HIGHWAYPROINST_DESC,A.DEPT_ID,A.DEPT_NAME,
                    A.STAFF_ID,A.STAFF_NAME,A.HIGHWAYPROINST_CREATEDATE,
                    A.HIGHWAYPROINST_ENDDATE,A.HIGHWAYPROINST_NEXTID 
                FROM 
                    HIGHWAY_RUNNING.T_HIGHWAYPROINST A,
                    WORKFLOW_INSTANCE.T_PROINST B,
                    WORKFLOW_INSTANCE.T_NOWACTINST C 
                WHERE 
                    A.PROINST_ID = B.PROINST_ID AND 
                    B.PROINST_ID = C.PROINST_ID AND 
                    B.PROINST_STATE = 1{0} 
                UNION ALL 
                SELECT 
                    A.HIGHWAYPROINST_ID,A.PROINST_ID,A.ACCEPT_CODE,
                    A.HIGHWAYPROINST_DESC,A.DEPT_ID,A.DEPT_NAME,
                    A.STAFF_ID,A.STAFF_NAME,A.HIGHWAYPROINST_CREATEDATE,
                    A.HIGHWAYPROINST_ENDDATE,A.HIGHWAYPROINST_NEXTID 
                FROM 
                    HIGHWAY_STORAGE.T_HIGHWAYPROINST A,
                    WORKFLOW_INSTANCE.T_PROINST B 
                WHERE 
                    A.PROINST_ID = B.PROINST_ID AND B.PROINST_STATE = 4{0}",whereSql);
            // The HIGHWAYSTORAGE object is used only to run the raw SQL; the query names its
            // schemas itself.
            DataTable dt = new HIGHWAYSTORAGE.HIGHWAYPROINST(transaction).ExecuteDataTable(builder);
            // Keyword search runs on the loaded DataTable, not in SQL, so it applies after the
            // union has been fetched.
            if (searchModel.keyWord != null)
            {
                if (!string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
                {
                    // The value is escaped once and reused for every column in the list.
                    string likeValue = EscapeFilterLikeValue(Convert.ToString(searchModel.keyWord.Value));
                    // Key is a comma-separated list of columns, joined with OR. For example, Key
                    // "ACCEPT_CODE,STAFF_NAME" with Value "5%" gives "[ACCEPT_CODE] like '%5[%]%'
                    // or [STAFF_NAME] like '%5[%]%'".
                    foreach (string temp in searchModel.keyWord.Key.Split(','))
                    {
                        where += (where == "" ? "" : " or ") + EscapeFilterColumnName(temp) + " like '%" + likeValue + "%'";
                    }
                }
            }
            // An empty filter is left unset, so all rows stay visible.
            if (where != "")
            {
                dt.DefaultView.RowFilter = where;
            }
            // A caller's SortStr is passed straight to the DataView sort. The default puts the
            // lowest HIGHWAYPROINST_NEXTID first, then the newest end and create dates.
            dt.DefaultView.Sort = !string.IsNullOrWhiteSpace(searchModel.SortStr) ? searchModel.SortStr : "HIGHWAYPROINST_NEXTID,HIGHWAYPROINST_ENDDATE desc,HIGHWAYPROINST_CREATEDATE desc";
            // Copies the filtered, sorted view into a new table, so paging below sees rows in view
            // order.
            dt = dt.DefaultView.ToTable();
            // TotalCount counts rows after the keyword filter but before paging.
            TotalCount = dt.Rows.Count;
            // Cuts the sorted table down to the page given by PageSize and PageIndex.
            dt = CommonHelper.GetDataTableWithPageSize(dt, searchModel.PageSize, searchModel.PageIndex);
            foreach (DataRow row in dt.Rows)
            {
                HIGHWAYPROINSTModel h = new HIGHWAYPROINSTModel();
                h.HIGHWAYPROINST_ID = row["HIGHWAYPROINST_ID"].TryParseToInt();
                h.PROINST_ID = row["PROINST_ID"].TryParseToInt();
                h.ACCEPT_CODE = row["ACCEPT_CODE"].ToString();
                // A database null becomes an empty string through ToString. Guarding on it leaves
                // the nullable model fields unset instead of parsing empty text.
                if (!string.IsNullOrWhiteSpace(row["HIGHWAYPROINST_CREATEDATE"].ToString()))
                {
                    h.HIGHWAYPROINST_CREATEDATE = row["HIGHWAYPROINST_CREATEDATE"].TryParseToDateTime();
                }
                if (!string.IsNullOrWhiteSpace(row["STAFF_ID"].ToString()))
                {
                    h.STAFF_ID = row["STAFF_ID"].TryParseToInt();
                }
                h.STAFF_NAME = row["STAFF_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(row["DEPT_ID"].ToString()))
                {
                    h.DEPT_ID = row["DEPT_ID"].TryParseToInt();
                }
                h.DEPT_NAME = row["DEPT_NAME"].ToString();
                if (!string.IsNullOrWhiteSpace(row["HIGHWAYPROINST_ENDDATE"].ToString()))
                {
                    h.HIGHWAYPROINST_ENDDATE = row["HIGHWAYPROINST_ENDDATE"].TryParseToDateTime();
                }
                if (!string.IsNullOrWhiteSpace(row["HIGHWAYPROINST_NEXTID"].ToString()))
                {
                    h.HIGHWAYPROINST_NEXTID = row["HIGHWAYPROINST_NEXTID"].TryParseToInt();
                }
                h.HIGHWAYPROINST_DESC = row["HIGHWAYPROINST_DESC"].ToString();
                HIGHWAYPROINSTList.Add(h);
            }
            return HIGHWAYPROINSTList;
        }

        /// <summary>
        /// Builds a bracketed column reference for a DataView filter. Surrounding spaces are
        /// trimmed, and backslash and closing bracket are escaped with a backslash. For example, "
        /// STAFF_NAME " becomes "[STAFF_NAME]".
        /// </summary>
        private static string EscapeFilterColumnName(string columnName)
        {
            return "[" + columnName.Trim().Replace("\\", "\\\\").Replace("]", "\\]") + "]";
        }

        /// <summary>
        /// Makes a value literal inside a DataView LIKE pattern. Null gives an empty string, so the
        /// pattern becomes '%%'.
        /// </summary>
        private static string EscapeFilterLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                // The wildcards * and % and both bracket characters are wrapped in brackets, so
                // "a*b" becomes "a[*]b" and matches only a literal asterisk.
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    // A single quote is doubled, because the value sits inside a quoted filter
                    // literal.
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 结束流程，将修改信息修改到存储表中 包括 删除中间表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="ACCEPT_CODE"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static bool EndProinst(SuperMap.RealEstate.ServiceModel.Transaction transaction, int HIGHWAYPROINST_ID, string ACCEPT_CODE,string ProvinceCode)
        {
            // Stays true unless EndCommodityProcess fails below.
            bool result = true;
            HIGHWAYPROINST _HIGHWAYPROINST = new HIGHWAYPROINST(transaction);
            _HIGHWAYPROINST.HIGHWAYPROINST_ID = HIGHWAYPROINST_ID;
            // Loads the running instance by ID. If it is not found, the method returns false
            // without rolling back the transaction.
            if (_HIGHWAYPROINST.Select())
            {
                // Codes "100100" and "100200"/"100201" copy data into storage first. Any other
                // code goes straight to clearing the running rows.
                switch (ACCEPT_CODE)
                {
                    case "100100":
                        if (!PutInCommodityStorage(_HIGHWAYPROINST, ProvinceCode))
                        {
                            transaction.Rollback();
                            return false;
                        }
                        break;
                    case "100200"://修改商品原料信息
                    case "100201":
                        if (!PutInCommodityChange(_HIGHWAYPROINST, ProvinceCode))
                        {
                            transaction.Rollback();
                            return false;
                        }
                        break;
                }
                // Cleanup runs only after the copy step, because EndCommodityProcess deletes the
                // running rows the copy reads from.
                if (result)
                {
                    // A failed cleanup rolls back the shared transaction, which also discards the
                    // copies made above.
                    if (!EndCommodityProcess(_HIGHWAYPROINST))
                    {
                        transaction.Rollback();
                        result = false;
                    }
                }
            }
            else
            {//返回失败
                return false;
            }
            return result;
        }
        /// <summary>
        /// 商品入库
        /// </summary>
        /// <param name="_HIGHWAYPROINST"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static bool PutInCommodityStorage(HIGHWAYPROINST _HIGHWAYPROINST, string ProvinceCode)
        {//入库成功
            // Distinct commodity keys handled in this run; they are used later to find related
            // business links.
            List<string> lsCOMMODITY = new List<string>();
            HIGHWAYRUNNING.COMMODITY commodity_r = new HIGHWAYRUNNING.COMMODITY(_HIGHWAYPROINST);
            // The storage commodity table name gets ProvinceCode as a suffix. This snapshot holds
            // the commodities already stored for the instance's Dept_ID, and it decides below
            // whether each commodity is replaced or added.
            DataTable dt = new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST).FillDataTable("WHERE SERVERPART_ID = " + _HIGHWAYPROINST.Dept_ID, ProvinceCode);//得到当前服务窗下的商品表
            // Running commodities are those whose IDs appear as FIELD_VALUE in this instance's
            // change records for table 'T_COMMODITY'.
            foreach (HIGHWAYRUNNING.COMMODITY commodity in commodity_r.FillCollection("WHERE COMMODITY_ID IN(SELECT FIELD_VALUE FROM HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID + " AND TABLE_NAME = 'T_COMMODITY')",null))
            {//得到当前流程下的商品信息
                if (!lsCOMMODITY.Contains(commodity.KeyID))
                {
                    lsCOMMODITY.Add(commodity.KeyID);
                }
                HIGHWAYSTORAGE.COMMODITY commodity_s = new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST);
                // A commodity already in storage is replaced: the old row is deleted and a fresh
                // copy inserted, keeping its existing COMMODITY_SYMBOL from the running row.
                if (dt.Select("COMMODITY_ID = " + commodity.COMMODITY_ID).Length >0)
                {
                    commodity_s.COMMODITY_ID = commodity.COMMODITY_ID;
                    if (commodity_s.Select(ProvinceCode))
                    {
                        commodity_s.Delete(ProvinceCode);
                    }
                    // Clears the values loaded by Select, so the copy starts from an empty object
                    // before the insert.
                    commodity_s.ResetProperty();
                    commodity_s.CopyFrom(commodity,true);
                    commodity_s.Insert(ProvinceCode);
                }
                else
                {
                    // A new commodity of any business type except 9032 gets the next number in its
                    // server part and business type. The query strips one leading letter from each
                    // symbol, takes the largest number, or 0 if none exists, and adds 1. For
                    // example, symbols "A12" and "15" give "16", and no symbols gives "1".
                    if (commodity.BUSINESSTYPE != 9032)  //增域商品商品编码被存储为关联的APP的商品码上了，所以暂时做特殊处理
                    {
                        int i = int.Parse(new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST).ExecuteDataTable(string.Format(@"SELECT NVL(MAX(to_number(REGEXP_REPLACE(COMMODITY_SYMBOL, '^[[:alpha:]]'))),0) 
                            FROM HIGHWAY_STORAGE.T_COMMODITY{0} WHERE SERVERPART_ID = {1} AND BUSINESSTYPE = {2}", ProvinceCode, commodity.SERVERPART_ID, commodity.BUSINESSTYPE)).Rows[0][0].ToString()) + 1;
                        commodity.COMMODITY_SYMBOL = i.ToString();
                    }
                    commodity_s.CopyFrom(commodity,true);
                    commodity_s.Insert(ProvinceCode);
                    if (commodity_s.BUSINESSTYPE == 9032)//如果时出货，需要同步到出货报表
                    {
                        HIGHWAYSTORAGE.COMMODITYTYPE type = new HIGHWAYSTORAGE.COMMODITYTYPE(_HIGHWAYPROINST);
                        type.AddSearchParameter("COMMODITYTYPE_ID",commodity_s.COMMODITY_TYPE);
                        // For business type 9032, the commodity type is looked up by the
                        // commodity's COMMODITY_TYPE. A report row is added only when the type
                        // code starts with "51".
                        if (type.Search())
                        {
                            if (type.COMMODITYTYPE_CODE.ToString().StartsWith("51"))//农产品才显示出货报表
                            {
                                OUTCOMMODITY OUTCOMMODITY_S = new OUTCOMMODITY(_HIGHWAYPROINST);
                                OUTCOMMODITY_S.AddSearchParameter("SERVERPART_ID", commodity_s.SERVERPART_ID);
                                OUTCOMMODITY_S.AddSearchParameter("COMMODITY_ID", commodity_s.COMMODITY_ID);
                                // Inserts only when no row exists yet for the same server part and
                                // commodity, so running this again adds no duplicate.
                                if (!OUTCOMMODITY_S.Search())
                                {
                                    OUTCOMMODITY_S.ResetProperty();
                                    OUTCOMMODITY_S.SERVERPART_ID = commodity_s.SERVERPART_ID;
                                    OUTCOMMODITY_S.COMMODITY_BARCODE = commodity_s.COMMODITY_BARCODE;
                                    OUTCOMMODITY_S.COMMODITY_NAME = commodity_s.COMMODITY_NAME;
                                    OUTCOMMODITY_S.COMMODITYTYPE_ID = type.COMMODITYTYPE_NAME;
                                    OUTCOMMODITY_S.COMMODITY_CODE = commodity_s.COMMODITY_CODE;
                                    OUTCOMMODITY_S.COMMODITY_ID = commodity_s.COMMODITY_ID;
                                    OUTCOMMODITY_S.Insert();
                                }
                            }
                        }
                    }
                }
            }
            // Skipped when the instance has no commodities, so no empty IN list is built.
            if (lsCOMMODITY.Count > 0)
            {
                List<string> RTCOMMODITYBUSINESSList = new List<string>();
                // Link rows of these commodities with VALID_STATUS 0 are set to 1. Each distinct
                // COMMODITY_BUSINESS_ID is also collected.
                foreach (RTCOMMODITYBUSINESS rtCOMMODITYBUSINESS in new RTCOMMODITYBUSINESS(_HIGHWAYPROINST).FillCollection("WHERE " + HZQR.Common.Common.Common.GetInString("COMMODITY_ID", lsCOMMODITY),null))
                {
                    if (rtCOMMODITYBUSINESS.VALID_STATUS == 0)
                    {
                        rtCOMMODITYBUSINESS.VALID_STATUS = 1;
                        rtCOMMODITYBUSINESS.Update();
                    }
                    if (!RTCOMMODITYBUSINESSList.Contains(rtCOMMODITYBUSINESS.COMMODITY_BUSINESS_ID.ToString()))
                    {
                        RTCOMMODITYBUSINESSList.Add(rtCOMMODITYBUSINESS.COMMODITY_BUSINESS_ID.ToString());
                    }
                }
                // For each collected business ID, WM_CONCAT joins the names of every server part
                // that has a valid link to one of the business's commodities. For example, links
                // into parts X and Y give "X,Y".
                string strSql = string.Format(@"SELECT 
                            WM_CONCAT(D.SERVERPART_NAME) AS SERVERPART_NAME,A.COMMODITY_BUSINESS_ID 
                        FROM 
                            HIGHWAY_STORAGE.T_COMMODITY_BUSINESS A,
	                        HIGHWAY_STORAGE.T_SERVERPART D 
                        WHERE 
                            EXISTS (SELECT 1 FROM HIGHWAY_STORAGE.T_RTCOMMODITYBUSINESS B,
	                            HIGHWAY_STORAGE.T_COMMODITY{0} C 
                            WHERE A.COMMODITY_BUSINESS_ID = B.COMMODITY_BUSINESS_ID AND 
	                            B.COMMODITY_ID = C.COMMODITY_ID AND B.VALID_STATUS = 1 AND 
	                            C.SERVERPART_ID = D.SERVERPART_ID) AND {1} 
                        GROUP BY 
                            A.COMMODITY_BUSINESS_ID", ProvinceCode, HZQR.Common.Common.Common.GetInString("A.COMMODITY_BUSINESS_ID", RTCOMMODITYBUSINESSList));
                // The query runs on the instance's own connection, so it sees the VALID_STATUS
                // updates above made in the same transaction.
                DataTable dtCB = _HIGHWAYPROINST.ExecuteDataTable(strSql);
                foreach (COMMODITY_BUSINESS commodityBusiness in new COMMODITY_BUSINESS(_HIGHWAYPROINST).FillCollection("WHERE " + HZQR.Common.Common.Common.GetInString("COMMODITY_BUSINESS_ID", RTCOMMODITYBUSINESSList), null))
                {
                    // Businesses with no row in the result keep their old SERVERPART_NAME.
                    if (dtCB.Select("COMMODITY_BUSINESS_ID = " + commodityBusiness.KeyID).Length > 0)
                    {
                        commodityBusiness.SERVERPART_NAME = dtCB.Select("COMMODITY_BUSINESS_ID = " + commodityBusiness.KeyID)[0][0].ToString();
                        commodityBusiness.Update();
                    }
                }
            }
            //将HIGHWAYPROINST_ID 对应的 COMMODITY 对应的 中间表信息存储
            foreach (MODIFYFROMSTORAGE rs in new MODIFYFROMSTORAGE(_HIGHWAYPROINST).FillCollection("where HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID, null))
            {
                // Change records, attachments and opinions are copied to storage here, because
                // EndCommodityProcess deletes the running versions afterward.
                HIGHWAYSTORAGE.MODIFYFROMSTORAGE rt = new HIGHWAYSTORAGE.MODIFYFROMSTORAGE(_HIGHWAYPROINST);
                rt.CopyFrom(rs,true);
                rt.Insert();
            }
            //将HIGHWAYPROINST_ID 对应的 部分 中间表信息存储
            foreach (ATTACHMENT rs in new ATTACHMENT(_HIGHWAYPROINST).FillCollection("where PROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID, null))
            {
                HIGHWAYSTORAGE.ATTACHMENT rt = new HIGHWAYSTORAGE.ATTACHMENT(_HIGHWAYPROINST);
                rt.CopyFrom(rs,true);
                rt.Insert();
            }
            foreach (ACTINSTOPINION actinstopinion in new ACTINSTOPINION(_HIGHWAYPROINST).FillCollection("WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
            {
                SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION rt = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(_HIGHWAYPROINST);
                rt.CopyFrom(actinstopinion,true);
                rt.Insert();
            }
            //将HIGHWAYPROINST中的数据添加到已办当中
            HIGHWAYSTORAGE.HIGHWAYPROINST HIGHWAYPROINST_S = new HIGHWAYSTORAGE.HIGHWAYPROINST(_HIGHWAYPROINST);
            // The stored header is marked with HIGHWAYPROINST_NEXTID 9000 and the current time as
            // end date. It is the row the second half of GetHIGHWAYPROINSTList reads.
            HIGHWAYPROINST_S.CopyFrom(_HIGHWAYPROINST,true);
            HIGHWAYPROINST_S.HIGHWAYPROINST_NEXTID = 9000;
            HIGHWAYPROINST_S.HIGHWAYPROINST_ENDDATE = DateTime.Now;
            HIGHWAYPROINST_S.Insert();
            //如果还存在款项待办，则修改到下一个待办状态，下一个待办为已办
            BUSINESSAPPROVAL business = new BUSINESSAPPROVAL(_HIGHWAYPROINST);
            // Finds the approval record of operation type 6 for this instance and sets its state
            // to 9000. The end date is stored as a 14-digit number in year, month, day, hour,
            // minute, second order.
            business.AddSearchParameter("OPERATION_TYPE", 6);
            business.AddSearchParameter("BUSINESSPROCESS_ID", _HIGHWAYPROINST.KeyID);
            if (business.Search())
            {
                business.BUSINESSAPPROVAL_STATE = HIGHWAYPROINST_S.HIGHWAYPROINST_NEXTID;
                business.BUSINESS_ENDDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                business.Update();
            }
            // Stays empty if the server part is not found, and then no download command is sent.
            string sp_codes = "";
            SERVERPART server_S = new SERVERPART(_HIGHWAYPROINST);
            server_S.SERVERPART_ID = HIGHWAYPROINST_S.Dept_ID;
            if (server_S.Select())
            {
                // The data version of "T_COMMODITYEX_UNIT" is bumped for the server part's code,
                // and the codes of its shops are fetched.
                DataTransfer.UpdateDataVersion(_HIGHWAYPROINST.Transaction, server_S.SERVERPART_CODE, "T_COMMODITYEX_UNIT", DateTime.Now);
                sp_codes = SERVERPARTSHOP.GetSPShopCodeSBySPID(_HIGHWAYPROINST.Transaction, server_S.SERVERPART_ID.ToString(), "");
            }
            // Notifies the listed shops through the socket service to download the commodity table
            // again.
            if (!string.IsNullOrWhiteSpace(sp_codes))
                CommonHelper.PostCommandToSocketService(sp_codes, WebSocketEnum.DownloadTable.商品表.ToInt32().ToString(), DateTime.Now.ToString());
            return true;
        }

        /// <summary>
        /// 商情修改入库
        /// </summary>
        /// <param name="_HIGHWAYPROINST"></param>
        /// <param name="ProvinceCode"></param>
        /// <returns></returns>
        public static bool PutInCommodityChange(HIGHWAYPROINST _HIGHWAYPROINST, string ProvinceCode)
        {//入库成功
            // Unlike PutInCommodityStorage, every commodity here is replaced in storage, and no
            // business link or business name is updated.
            HIGHWAYRUNNING.COMMODITY commodity_r = new HIGHWAYRUNNING.COMMODITY(_HIGHWAYPROINST);
            // Uses the same change-record subquery as PutInCommodityStorage to find this
            // instance's running commodities.
            foreach (HIGHWAYRUNNING.COMMODITY commodity in commodity_r.FillCollection("WHERE COMMODITY_ID IN(SELECT FIELD_VALUE FROM HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID + " AND TABLE_NAME = 'T_COMMODITY')",null))
            {                
                // Business type 9032 keeps its symbol as it is. Other types may be renumbered
                // below.
                if (commodity.BUSINESSTYPE != 9032)  //增域商品商品编码被存储为关联的APP的商品码上了，所以暂时做特殊处理
                {
                    HIGHWAYSTORAGE.COMMODITY tempCommodity = new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST);
                    tempCommodity.COMMODITY_ID = commodity.COMMODITY_ID;
                    // A symbol is renumbered only when a stored row exists and its business type
                    // differs from the running row. The commodity then gets the next number in the
                    // new type's sequence, so moving a commodity to a type whose highest symbol is
                    // "30" gives it "31".
                    if (tempCommodity.Select(ProvinceCode))
                    {
                        if (commodity.BUSINESSTYPE != tempCommodity.BUSINESSTYPE)
                        {
                            HIGHWAYSTORAGE.COMMODITY commodity2 = new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST);
                            // This is the same largest-number-plus-one query as
                            // PutInCommodityStorage, with the province suffix joined into the
                            // table name.
                            int i = int.Parse(commodity2.ExecuteDataTable("SELECT NVL(MAX(to_number(REGEXP_REPLACE(COMMODITY_SYMBOL, '^[[:alpha:]]'))),0) FROM HIGHWAY_STORAGE.T_COMMODITY" + ProvinceCode + " WHERE SERVERPART_ID = " + commodity.SERVERPART_ID + " AND BUSINESSTYPE = " + commodity.BUSINESSTYPE)
                            .Rows[0][0].ToString()) + 1;
                            commodity.COMMODITY_SYMBOL = i.ToString();
                        }
                    }
                }
                // Replaces the stored row: delete it if present, clear the loaded values, copy
                // from the running row and insert.
                HIGHWAYSTORAGE.COMMODITY commodity_s = new HIGHWAYSTORAGE.COMMODITY(_HIGHWAYPROINST);
                commodity_s.COMMODITY_ID = commodity.COMMODITY_ID;
                if (commodity_s.Select(ProvinceCode))
                {
                    commodity_s.Delete(ProvinceCode);
                }
                commodity_s.ResetProperty();
                commodity_s.CopyFrom(commodity,true);
                commodity_s.Insert(ProvinceCode);
                // Same report sync as in PutInCommodityStorage: only for business type 9032 with a
                // type code starting "51", and only when no report row exists yet.
                if (commodity_s.BUSINESSTYPE == 9032)//如果时出货，需要同步到出货报表
                {
                    HIGHWAYSTORAGE.COMMODITYTYPE type = new HIGHWAYSTORAGE.COMMODITYTYPE(_HIGHWAYPROINST);
                    type.AddSearchParameter("COMMODITYTYPE_ID", commodity_s.COMMODITY_TYPE);
                    if (type.Search())
                    {
                        if (type.COMMODITYTYPE_CODE.ToString().StartsWith("51"))//农产品才显示出货报表
                        {
                            OUTCOMMODITY OUTCOMMODITY_S = new OUTCOMMODITY(_HIGHWAYPROINST);
                            OUTCOMMODITY_S.AddSearchParameter("SERVERPART_ID", commodity_s.SERVERPART_ID);
                            OUTCOMMODITY_S.AddSearchParameter("COMMODITY_ID", commodity_s.COMMODITY_ID);
                            if (!OUTCOMMODITY_S.Search())
                            {
                                OUTCOMMODITY_S.ResetProperty();
                                OUTCOMMODITY_S.SERVERPART_ID = commodity_s.SERVERPART_ID;
                                OUTCOMMODITY_S.COMMODITY_BARCODE = commodity_s.COMMODITY_BARCODE;
                                OUTCOMMODITY_S.COMMODITY_NAME = commodity_s.COMMODITY_NAME;
                                OUTCOMMODITY_S.COMMODITYTYPE_ID = type.COMMODITYTYPE_NAME;
                                OUTCOMMODITY_S.COMMODITY_CODE = commodity_s.COMMODITY_CODE;
                                OUTCOMMODITY_S.COMMODITY_ID = commodity_s.COMMODITY_ID;
                                OUTCOMMODITY_S.Insert();
                            }
                        }
                    }
                }
            }
            //将HIGHWAYPROINST_ID 对应的 COMMODITY 对应的 中间表信息存储
            foreach (MODIFYFROMSTORAGE rs in new MODIFYFROMSTORAGE(_HIGHWAYPROINST).FillCollection("WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID, null))
            {
                // As in PutInCommodityStorage, these copies must happen before EndCommodityProcess
                // deletes the running rows.
                HIGHWAYSTORAGE.MODIFYFROMSTORAGE rt = new HIGHWAYSTORAGE.MODIFYFROMSTORAGE(_HIGHWAYPROINST);
                rt.CopyFrom(rs,true);
                rt.Insert();
            }
            //将HIGHWAYPROINST_ID 对应的 部分 中间表信息存储
            foreach (ATTACHMENT rs in new ATTACHMENT(_HIGHWAYPROINST).FillCollection("where PROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
            {
                HIGHWAYSTORAGE.ATTACHMENT rt = new HIGHWAYSTORAGE.ATTACHMENT(_HIGHWAYPROINST);
                rt.CopyFrom(rs,true);
                rt.Insert();
            }
            foreach (ACTINSTOPINION actinstopinion in new ACTINSTOPINION(_HIGHWAYPROINST).FillCollection("WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
            {
                SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION rt = new SuperMap.RealEstate.HighWay.Storage.Business.ACTINSTOPINION(_HIGHWAYPROINST);
                rt.CopyFrom(actinstopinion,true);
                rt.Insert();
            }
            //将HIGHWAYPROINST中的数据添加到已办当中
            HIGHWAYSTORAGE.HIGHWAYPROINST HIGHWAYPROINST_S = new HIGHWAYSTORAGE.HIGHWAYPROINST(_HIGHWAYPROINST);
            // Same stored-header marking as in PutInCommodityStorage: HIGHWAYPROINST_NEXTID 9000
            // and end date now.
            HIGHWAYPROINST_S.CopyFrom(_HIGHWAYPROINST,true);
            HIGHWAYPROINST_S.HIGHWAYPROINST_NEXTID = 9000;
            HIGHWAYPROINST_S.HIGHWAYPROINST_ENDDATE = DateTime.Now;
            HIGHWAYPROINST_S.Insert();
            //如果还存在款项待办，则修改到下一个待办状态，下一个待办为已办
            BUSINESSAPPROVAL business = new BUSINESSAPPROVAL(_HIGHWAYPROINST);
            // Updates the operation-type-6 approval record for this instance, using the same
            // criteria as PutInCommodityStorage.
            business.AddSearchParameter("OPERATION_TYPE", 6);
            business.AddSearchParameter("BUSINESSPROCESS_ID", _HIGHWAYPROINST.KeyID);
            if (business.Search())
            {
                business.BUSINESSAPPROVAL_STATE = HIGHWAYPROINST_S.HIGHWAYPROINST_NEXTID;
                business.BUSINESS_ENDDATE = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
                business.Update();
            }
            // Same version bump and shop notification as PutInCommodityStorage, also skipped when
            // the server part is not found.
            string sp_codes = "";
            SERVERPART server_S = new SERVERPART(_HIGHWAYPROINST);
            server_S.SERVERPART_ID = HIGHWAYPROINST_S.Dept_ID;
            if (server_S.Select())
            {
                DataTransfer.UpdateDataVersion(_HIGHWAYPROINST.Transaction, server_S.SERVERPART_CODE, "T_COMMODITYEX_UNIT", DateTime.Now);
                sp_codes = SERVERPARTSHOP.GetSPShopCodeSBySPID(_HIGHWAYPROINST.Transaction, server_S.SERVERPART_ID.ToString(), "");
            }
            if (!string.IsNullOrWhiteSpace(sp_codes))
                CommonHelper.PostCommandToSocketService(sp_codes, WebSocketEnum.DownloadTable.商品表.ToInt32().ToString(), DateTime.Now.ToString());
            return true;
        }

        /// <summary>
        /// 清除流程中间表数据
        /// </summary>
        /// <param name="_HIGHWAYPROINST"></param>
        /// <returns></returns>
        public static bool EndCommodityProcess(HIGHWAYPROINST _HIGHWAYPROINST)
        {
            // Any exception is logged and turned into a false result. EndProinst then rolls back
            // the transaction.
            try
            {
                // Commodities are deleted first, because their IDs come from a subquery on the
                // change records deleted next. In the other order the commodity query would match
                // nothing.
                HIGHWAYRUNNING.COMMODITY commodity_r = new HIGHWAYRUNNING.COMMODITY(_HIGHWAYPROINST);
                foreach (HIGHWAYRUNNING.COMMODITY commodity in commodity_r.FillCollection("WHERE COMMODITY_ID IN(SELECT FIELD_VALUE FROM HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE WHERE HIGHWAYPROINST_ID = "
                    + _HIGHWAYPROINST.HIGHWAYPROINST_ID + " AND TABLE_NAME = 'T_COMMODITY')",null))
                {
                    commodity.Delete();
                }
                // Removes this instance's change records from the running schema.
                foreach (MODIFYFROMSTORAGE rs in new HIGHWAYRUNNING.MODIFYFROMSTORAGE(_HIGHWAYPROINST).FillCollection("where HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
                {
                    rs.Delete();
                }
                foreach (ACTINSTOPINION actinstopinion in new HIGHWAYRUNNING.ACTINSTOPINION(_HIGHWAYPROINST).FillCollection("WHERE HIGHWAYPROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
                {
                    actinstopinion.Delete();
                }
                // Each attachment's file is removed from the upload folder if it exists, then its
                // row is deleted. The file delete is not part of the database transaction, so a
                // later rollback does not restore the file.
                foreach (ATTACHMENT attachment in new HIGHWAYRUNNING.ATTACHMENT(_HIGHWAYPROINST).FillCollection("WHERE PROINST_ID = " + _HIGHWAYPROINST.HIGHWAYPROINST_ID,null))
                {
                    // HttpContext.Current is needed to map the path. Outside a web request it is
                    // null, the access throws, and the catch returns false.
                    if (System.IO.Directory.Exists(HttpContext.Current.Server.MapPath("~/UploadImageDir/CompactFile")) &&
                        System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/UploadImageDir/CompactFile/") + attachment.ATTACHMENT_NAME))
                    {
                        System.IO.File.Delete(HttpContext.Current.Server.MapPath("~/UploadImageDir/CompactFile/") + attachment.ATTACHMENT_NAME);
                    }
                    attachment.Delete();
                }
                // Deletes the operation-type-6 approval record found by the same criteria the
                // PutIn methods use.
                BUSINESSAPPROVAL business = new BUSINESSAPPROVAL(_HIGHWAYPROINST);
                business.AddSearchParameter("OPERATION_TYPE", 6);
                business.AddSearchParameter("BUSINESSPROCESS_ID", _HIGHWAYPROINST.KeyID);
                if (business.Search())
                {
                    business.Delete();
                }
                // The running instance header is deleted last, after every row keyed to it.
                _HIGHWAYPROINST.Delete();
                return true;
            }
            catch(Exception e)
            {
                // The log file name is the current date in yyyyMMdd form followed by
                // "_ProInst_100200".
                LogUtil.WriteLog(e, "", DateTime.Now.ToString("yyyyMMdd") + "_ProInst_100200");
                return false;
            }
        }
    }
}

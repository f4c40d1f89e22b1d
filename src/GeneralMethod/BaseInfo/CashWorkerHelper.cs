/*
 * Reads and writes cash-worker rows in HIGHWAY_STORAGE.T_CASHWORKER in two ways, and every method
 * works on the caller's Transaction. The first way builds SQL text by hand. GetCASHWORKERList and
 * GetCASHWORKERDetail load rows and map them with BindDataRowToModel, and SynchroCASHWORKER
 * inserts or updates from a CASHWORKERModel. The second way uses the CASHWORKER business entity.
 * GetCashWorkerList reads the workers of one service area, and SaveCashWorker checks each
 * CashWorkerModel, including login uniqueness through VerifyCashWorker, then updates or inserts it
 * through ChangCashWorker and AddCashWorker.
 */
using AlsaRen.Common.Model;
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System;
using SuperMap.RealEstate.HighWay.Storage.Business;
using SuperMap.RealEstate.ServiceModel;

namespace AlsaRen.Common.GeneralMethod.BaseInfo
{
    public class CashWorkerHelper
    {
        /// <summary>
        /// Returns one page of matching workers and sets TotalCount to the number of matches before
        /// paging. SearchParameter fields become a SQL WHERE clause. The keyword filter, sort and
        /// paging are then applied to the loaded DataTable, so every row that matches the WHERE is
        /// read from the database first.
        /// </summary>
        public static List<CASHWORKERModel> GetCASHWORKERList(Transaction transaction, ref int TotalCount, SearchModel<CASHWORKERModel> searchModel)
        {
            List<CASHWORKERModel> result = new List<CASHWORKERModel>();

            string whereSQL = "";

            string keyWordWhere = "";

            if (searchModel.SearchParameter != null)
            {
                // The four names passed here are left out of the generic clause because each gets
                // its own hand-built clause below.
                whereSQL = OperationDataHelper<CASHWORKERModel>.GetWhereSQL(searchModel.SearchParameter, searchModel.QueryType, "", new string[] { "SERVERPART_IDS", "SERVERPART_CODES", "OPERATE_DATE_Start", "OPERATE_DATE_End" });
                if (whereSQL != "")
                {
                    whereSQL = " WHERE " + whereSQL;
                }

                if (searchModel.SearchParameter.SERVERPART_IDS.TryParseToString() != "")
                {
                    // Entries that do not parse as integers are dropped, and the ones kept are not
                    // trimmed: "12, 7,x" becomes "12, 7".
                    string serverpartIds = string.Join(",", searchModel.SearchParameter.SERVERPART_IDS.Split(',').Where(id => int.TryParse(id.Trim(), out int serverpartId)));
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_ID IN (" + serverpartIds + ")";
                }

                if (searchModel.SearchParameter.SERVERPART_CODES.TryParseToString() != "")
                {
                    // Quotes are doubled first, then each comma becomes ',' so the value stays
                    // inside one literal list: "A01,B02" gives IN ('A01','B02').
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "SERVERPART_CODE IN ('" + searchModel.SearchParameter.SERVERPART_CODES.Replace("'", "''").Replace(",", "','") + "')";
                }

                if (searchModel.SearchParameter.OPERATE_DATE_Start.TryParseToString() != "")
                {
                    // Only the text before the first space is used and is read as YYYY/MM/DD, so
                    // the start bound includes the whole first day from midnight.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE >= TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_Start.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD')";
                }

                if (searchModel.SearchParameter.OPERATE_DATE_End.TryParseToString() != "")
                {
                    // Adding 1 moves the bound to the next midnight. An end day D therefore keeps
                    // rows stamped at any time on D, because the test is OPERATE_DATE < D + 1 day.
                    whereSQL += (whereSQL == "" ? " WHERE " : " AND ") + "OPERATE_DATE < TO_DATE('" + searchModel.SearchParameter.OPERATE_DATE_End.Split(' ')[0].Replace("'", "''") + "','YYYY/MM/DD') + 1";
                }
            }

            // When SearchParameter is null, whereSQL stays empty and the whole table is loaded.
            DataTable dtNews = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_CASHWORKER" + whereSQL);

            if (searchModel.keyWord != null && !string.IsNullOrWhiteSpace(searchModel.keyWord.Key))
            {
                foreach (string key in searchModel.keyWord.Key.Split(','))
                {
                    // Each comma-separated column name in Key gets a LIKE test against the same
                    // Value, and the tests are joined by OR. For example, Key
                    // "CASHWORKER_NAME,POST" with Value "li" gives CASHWORKER_NAME like '%li%' or
                    // POST like '%li%'. This is DataView filter syntax, not database SQL.
                    keyWordWhere += (keyWordWhere == "" ? "" : " or ") + key + " like '%" + searchModel.keyWord.Value?.Replace("'", "''") + "%'";
                }
            }

            if (keyWordWhere != "")
            {
                dtNews.DefaultView.RowFilter = keyWordWhere;
            }

            // SortStr is used as a DataView sort expression on the loaded columns.
            dtNews.DefaultView.Sort = searchModel.SortStr;

            // ToTable copies out only the rows that pass the filter, in sorted order, so the count
            // and the paging below see exactly those rows.
            dtNews = dtNews.DefaultView.ToTable();


            // The count is taken before paging so callers get the full number of matches, not the
            // page size.
            TotalCount = dtNews.Rows.Count;

            dtNews = CommonHelper.GetDataTableWithPageSize(dtNews, searchModel.PageSize, searchModel.PageIndex);

            // All service areas are loaded once and looked up in memory for each row, instead of
            // one query per worker.
            DataTable ServerpartTable = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT SERVERPART_ID,SERVERPART_NAME " + 
                "FROM HIGHWAY_STORAGE.T_SERVERPART");

            foreach (DataRow dr in dtNews.Rows)
            {
                CASHWORKERModel model = new CASHWORKERModel();
                BindDataRowToModel(dr, model);

                // If no service area has this SERVERPART_ID, Select returns an empty array,
                // FirstOrDefault gives null and ServerPart_Name stays null.
                model.ServerPart_Name = ServerpartTable.Select(string.Format("SERVERPART_ID = {0}", dr["SERVERPART_ID"]))?.FirstOrDefault()?["SERVERPART_NAME"].ToString();

                result.Add(model);
            }

            return result;
        }

        /// <summary>
        /// Copies one T_CASHWORKER row into the model column by column. Number and date columns are
        /// converted only when their text is non-empty, so a database NULL leaves the model's
        /// current value. Text columns are always set, and NULL becomes an empty string because
        /// DBNull.ToString() returns "". The row must hold every column read here, as SELECT * on
        /// this table does.
        /// </summary>
        public static void BindDataRowToModel(DataRow drCASHWORKER, CASHWORKERModel cashworkerModel)
        {
            if (drCASHWORKER["CASHWORKER_ID"].ToString() != "")
            {
                cashworkerModel.CASHWORKER_ID = drCASHWORKER["CASHWORKER_ID"].TryParseToInt();
            }
            if (drCASHWORKER["SERVERPART_ID"].ToString() != "")
            {
                cashworkerModel.SERVERPART_ID = drCASHWORKER["SERVERPART_ID"].TryParseToInt();
            }
            cashworkerModel.CASHWORKER_NAME = drCASHWORKER["CASHWORKER_NAME"].ToString();
            cashworkerModel.CASHWORKER_LOGINNAME = drCASHWORKER["CASHWORKER_LOGINNAME"].ToString();
            cashworkerModel.CASHWORKER_LOGINPWD = drCASHWORKER["CASHWORKER_LOGINPWD"].ToString();
            if (drCASHWORKER["CASHWORKER_TYPE"].ToString() != "")
            {
                cashworkerModel.CASHWORKER_TYPE = drCASHWORKER["CASHWORKER_TYPE"].TryParseToShort();
            }
            cashworkerModel.WORKER_OTHER = drCASHWORKER["WORKER_OTHER"].ToString();
            cashworkerModel.POST = drCASHWORKER["POST"].ToString();
            cashworkerModel.SERVERPART_CODE = drCASHWORKER["SERVERPART_CODE"].ToString();
            if (drCASHWORKER["WORKER_VALID"].ToString() != "")
            {
                cashworkerModel.WORKER_VALID = drCASHWORKER["WORKER_VALID"].TryParseToShort();
            }
            cashworkerModel.OPERATE_NAME = drCASHWORKER["OPERATE_NAME"].ToString();
            // OPERATE_DATE is kept as the text ToString gives for the column value, and values
            // made only of whitespace are skipped too.
            if (!string.IsNullOrWhiteSpace(drCASHWORKER["OPERATE_DATE"].ToString()))
            {
                cashworkerModel.OPERATE_DATE = drCASHWORKER["OPERATE_DATE"].ToString();
            }
            cashworkerModel.WORK_OLD = drCASHWORKER["WORK_OLD"].ToString();
            cashworkerModel.LINKTEL = drCASHWORKER["LINKTEL"].ToString();
            cashworkerModel.WORKER_ADDRESS = drCASHWORKER["WORKER_ADDRESS"].ToString();
            cashworkerModel.WORKER_CODE = drCASHWORKER["WORKER_CODE"].ToString();
            if (drCASHWORKER["BIRTH"].ToString() != "")
            {
                cashworkerModel.BIRTH = drCASHWORKER["BIRTH"].TryParseToDateTime();
            }
            if (drCASHWORKER["HEALTHCERT"].ToString() != "")
            {
                cashworkerModel.HEALTHCERT = drCASHWORKER["HEALTHCERT"].TryParseToShort();
            }
            cashworkerModel.PERSONCERT = drCASHWORKER["PERSONCERT"].ToString();
            if (drCASHWORKER["EDUCATIONAL"].ToString() != "")
            {
                cashworkerModel.EDUCATIONAL = drCASHWORKER["EDUCATIONAL"].TryParseToShort();
            }
            if (drCASHWORKER["DISCOUNT_RATE"].ToString() != "")
            {
                cashworkerModel.DISCOUNT_RATE = drCASHWORKER["DISCOUNT_RATE"].TryParseToDouble();
            }
            if (drCASHWORKER["OPERATE_ID"].ToString() != "")
            {
                cashworkerModel.OPERATE_ID = drCASHWORKER["OPERATE_ID"].TryParseToInt();
            }
        }

        /// <summary>
        /// 返回CASHWORKER
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="CASHWORKERId">CASHWORKER实体参数</param>
        /// <returns></returns>
        public static CASHWORKERModel GetCASHWORKERDetail(Transaction transaction, int CASHWORKERId)
        {
            CASHWORKERModel cashworkerModel = new CASHWORKERModel();

            string WhereSQL = "WHERE CASHWORKER_ID = " + CASHWORKERId;

            DataTable dtCASHWORKER = new HIGHWAYPROINST(transaction).ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_CASHWORKER "+ WhereSQL);

            // If no row has this id, the caller gets a new, unfilled model rather than null.
            if (dtCASHWORKER.Rows.Count > 0)
            {
                BindDataRowToModel(dtCASHWORKER.Rows[0], cashworkerModel);
            }
            return cashworkerModel;
        }

        /// <summary>
        /// 保存或更新工作人员
        /// </summary>
        /// <param name="transaction"></param>
        ///  <param name="cashworkerModel">cashworkermodel数据</param>
        /// <returns></returns>
        public static bool SynchroCASHWORKER(Transaction transaction, CASHWORKERModel cashworkerModel)
        {
            // The true result only shows that a statement was sent. The one false path is an
            // update whose id no longer exists.
            bool isSuccess = true;
            string sql;

            List<string> notExistsParmList = new List<string>();
            Dictionary<string, string> spParmList = new Dictionary<string, string>();
            string _TableName = "HIGHWAY_STORAGE.T_CASHWORKER";
            string _KeyID = "CASHWORKER_ID";
            string _SeqName = "SEQ_CASHWORKER";

            HIGHWAYPROINST entitys = new HIGHWAYPROINST(transaction);

            // These properties are search or display fields used elsewhere in this class, not
            // T_CASHWORKER columns. They are passed by name so GetTableExcuteSQL leaves them out.
            notExistsParmList.Add("SERVERPART_IDS");
            notExistsParmList.Add("SERVERPART_CODES");
            notExistsParmList.Add("OPERATE_DATE_Start");
            notExistsParmList.Add("OPERATE_DATE_End");
            notExistsParmList.Add("ServerPart_Name");

            if (!string.IsNullOrWhiteSpace(cashworkerModel.OPERATE_DATE))
            {
                // OPERATE_DATE is passed as a raw SQL expression, so its stored text must match
                // YYYY/MM/DD HH24:MI:SS. An empty date writes NULL instead.
                spParmList.Add("OPERATE_DATE", "TO_DATE('" + cashworkerModel.OPERATE_DATE.Replace("'", "''") + "','YYYY/MM/DD HH24:MI:SS')");
            }
            else
            {
                spParmList.Add("OPERATE_DATE", "NULL");
            }

            // A set id means update. The row is checked first, and if it is missing the method
            // returns false without writing. Mode 1 with WhereSQL asks for an update limited to
            // that id.
            if (cashworkerModel.CASHWORKER_ID != null)
            {
                string WhereSQL = " WHERE CASHWORKER_ID = " + cashworkerModel.CASHWORKER_ID;
                if (entitys.ExecuteDataTable("SELECT * FROM HIGHWAY_STORAGE.T_CASHWORKER" + WhereSQL).Rows.Count > 0)
                {
                    sql = OperationDataHelper<CASHWORKERModel>.GetTableExcuteSQL(cashworkerModel, 1, _TableName, _KeyID, _SeqName, spParmList, notExistsParmList, WhereSQL);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // For a new row, the id is taken from the sequence before the insert is built. It
                // is written back into the model, so the caller sees the new key after the call.
                DataTable _Seq = entitys.ExecuteDataTable("SELECT " + _SeqName + ".NEXTVAL FROM DUAL");

                cashworkerModel.CASHWORKER_ID = _Seq.Rows[0][0].TryParseToInt();

                sql = OperationDataHelper<CASHWORKERModel>.GetTableExcuteSQL(cashworkerModel, 0, _TableName, _KeyID, _SeqName, spParmList, notExistsParmList, "");
            }

            entitys.ExecuteNonQuery(sql);

            return isSuccess;
        }


        public static bool DeleteCASHWORKER(Transaction transaction, int? CASHWORKERId)
        {
            bool isSuccess = false;

            return isSuccess;
        }

        /// <summary>
        /// 根据服务区内码获取员工数据列表
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartID">服务区内码</param>
        /// <returns></returns>
        public static List<CashWorkerModel> GetCashWorkerList(Transaction transaction, int ServerpartID)
        {
            List<CashWorkerModel> result = new List<CashWorkerModel>();

            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER CASHWORKER = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(transaction);
            

            // Returns every worker of one service area as a CashWorkerModel. The filter is raw
            // WHERE text for FillCollection, and a null or empty collection gives an empty list.
            string WhereSQL = "WHERE SERVERPART_ID =" + ServerpartID;

            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER[] CASHWORKERs = CASHWORKER.FillCollection(WhereSQL);

            if (CASHWORKERs != null && CASHWORKERs.Length > 0)
            {
                foreach (SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER CASHWORKERentitys in CASHWORKERs)
                {
                    CashWorkerModel CASHWORKERmodel = new CashWorkerModel();
                    // Only identity, login, role, validity, discount and operator fields are
                    // copied. Address, contact and certificate columns are not carried over.
                    CASHWORKERmodel.CashWorker_Id = CASHWORKERentitys.CASHWORKER_ID;
                    CASHWORKERmodel.Serverpart_Id = CASHWORKERentitys.SERVERPART_ID;
                    CASHWORKERmodel.CashWorker_Name = CASHWORKERentitys.CASHWORKER_NAME;
                    CASHWORKERmodel.CashWorker_LoginName = CASHWORKERentitys.CASHWORKER_LOGINNAME;
                    CASHWORKERmodel.CashWorker_LoginPWD = CASHWORKERentitys.CASHWORKER_LOGINPWD;
                    CASHWORKERmodel.Worker_Other = CASHWORKERentitys.WORKER_OTHER;
                    CASHWORKERmodel.Worker_ValId = CASHWORKERentitys.WORKER_VALID;
                    CASHWORKERmodel.Post = CASHWORKERentitys.POST;
                    CASHWORKERmodel.CashWorker_Type = CASHWORKERentitys.CASHWORKER_TYPE;
                    CASHWORKERmodel.Discount_Rate = CASHWORKERentitys.DISCOUNT_RATE;
                    CASHWORKERmodel.Operate_Date = CASHWORKERentitys.OPERATE_DATE;
                    CASHWORKERmodel.Operate_Id = CASHWORKERentitys.OPERATE_ID;
                    CASHWORKERmodel.Operate_Name = CASHWORKERentitys.OPERATE_NAME;

                    result.Add(CASHWORKERmodel);
                }
            }

            return result;
        }

        /// <summary>
        /// Saves each submitted worker and returns the entity from the last insert or update, or
        /// the first empty entity if nothing was saved. Each item needs a service area, name,
        /// login, password and type, and must pass VerifyCashWorker. An item that fails a check is
        /// logged and skipped, so one bad item does not stop the rest.
        /// </summary>
        public static SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER SaveCashWorker(Transaction transaction, List<CashWorkerModel> cashWorkerList)
        {
            // Later items reuse whichever entity is current. An update sets CASHWORKER_ID on it
            // and calls Select to load that row before copying fields.
            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER cashworkermodel = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(transaction);

            int updateCount = 0;
            int insertCount = 0;

            foreach (CashWorkerModel cashWorker in cashWorkerList)
            {
                if (!cashWorker.Serverpart_Id.HasValue)
                {
                    // Logged payloads go through SerializeWithoutPassword, so the password is
                    // masked in the log.
                    LogUtil.WriteLog("数据保存失败，服务区内码为空！\r\n 提交的信息：" + SerializeWithoutPassword(cashWorker));

                    continue;
                }

                if (string.IsNullOrEmpty(cashWorker.CashWorker_Name))
                {
                    LogUtil.WriteLog("数据保存失败，人员名称为空！\r\n 提交的信息：" + SerializeWithoutPassword(cashWorker));

                    continue;
                }

                if (string.IsNullOrEmpty(cashWorker.CashWorker_LoginName))
                {
                    LogUtil.WriteLog("数据保存失败，人员账号为空！\r\n 提交的信息：" + SerializeWithoutPassword(cashWorker));

                    continue;
                }

                if (string.IsNullOrEmpty(cashWorker.CashWorker_LoginPWD))
                {
                    LogUtil.WriteLog("数据保存失败，人员密码为空！\r\n 提交的信息：" + SerializeWithoutPassword(cashWorker));

                    continue;
                }

                if (!cashWorker.CashWorker_Type.HasValue)
                {
                    LogUtil.WriteLog("数据保存失败，员工类型为空！\r\n 提交的信息：" + SerializeWithoutPassword(cashWorker));

                    continue;
                }


                // VerifyCashWorker refuses a login already held by a different worker in the same
                // service area. This log line records only the login, name and area.
                if (!VerifyCashWorker(transaction, cashWorker))
                {
                    LogUtil.WriteLog("数据保存失败，数据验证失败！\r\n 提交的工号信息：" + cashWorker.CashWorker_LoginName + ",提交的名称信息：" + cashWorker.CashWorker_Name + ",提交的服务区信息：" + cashWorker.Serverpart_Id);

                    continue;
                }

                if (cashWorker.CashWorker_Id != null)
                {
                    ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_ID = cashWorker.CashWorker_Id;

                    // Select reports whether a row with that id exists. If none does, the item is
                    // inserted as new rather than dropped, and ChangCashWorker does not copy
                    // CashWorker_Id onto the new entity.
                    if (cashworkermodel.Select())
                    {
                        cashworkermodel = ChangCashWorker(cashworkermodel, cashWorker);

                        cashworkermodel.Update();

                        updateCount++;
                        continue;
                    }
                    else
                    {
                        cashworkermodel = AddCashWorker(transaction, cashWorker);

                        insertCount++;
                        continue;
                    }

                }
                else
                {
                    cashworkermodel = AddCashWorker(transaction, cashWorker);

                    insertCount++;
                }
            }

            // The summary counts only saved items; skipped items appear only in their own log
            // lines.
            LogUtil.WriteLog("数据同步完成，数据更新" + updateCount + "条,数据插入" + insertCount + "条");

            return cashworkermodel;
        }

        /// <summary>
        /// Replaces the password property with *** in a JObject built from the model, so the model
        /// itself is left unchanged.
        /// </summary>
        private static string SerializeWithoutPassword(CashWorkerModel cashWorker)
        {
            JObject cashWorkerJson = JObject.FromObject(cashWorker);
            if (cashWorkerJson.Property("CashWorker_LoginPWD") != null)
            {
                cashWorkerJson["CashWorker_LoginPWD"] = "***";
            }
            return cashWorkerJson.ToString(Formatting.None);
        }

        /// <summary>
        /// Builds a fresh entity on the transaction, fills it through ChangCashWorker and inserts
        /// it.
        /// </summary>
        public static SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER AddCashWorker(Transaction transaction,CashWorkerModel cashWorker)
        {
            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER cashworkermodel = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(transaction);

            cashworkermodel = ChangCashWorker(cashworkermodel, cashWorker);

            cashworkermodel.Insert();

            return cashworkermodel;
        }

        /// <summary>
        /// Copies the submitted fields onto the given entity and returns that same entity. A
        /// missing validity flag becomes 1 and a missing operate date becomes the current local
        /// time. Other nullable fields are copied as they are, so a null overwrites a stored value
        /// on update.
        /// </summary>
        public static SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER ChangCashWorker(SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER cashworkermodel, CashWorkerModel cashWorker)
        {
            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).SERVERPART_ID = cashWorker.Serverpart_Id;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_NAME = cashWorker.CashWorker_Name;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_LOGINNAME = cashWorker.CashWorker_LoginName;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_LOGINPWD = cashWorker.CashWorker_LoginPWD;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).WORKER_OTHER = cashWorker.Worker_Other;

            if (!cashWorker.Worker_ValId.HasValue)
            {
                ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).WORKER_VALID = 1;
            }
            else
            {
                ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).WORKER_VALID = cashWorker.Worker_ValId;
            }


            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).POST = cashWorker.Post;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_TYPE = cashWorker.CashWorker_Type;

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).DISCOUNT_RATE = cashWorker.Discount_Rate;

            if (!cashWorker.Operate_Date.HasValue)
            {

                ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).OPERATE_DATE = DateTime.Now;
            }
            else
            {
                ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).OPERATE_DATE = cashWorker.Operate_Date;
            }

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).OPERATE_ID = cashWorker.Operate_Id; 

            ((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).OPERATE_NAME = cashWorker.Operate_Name;

            return cashworkermodel;
        }

        /// <summary>
        /// Returns true when the login is unused in this service area, or is held by the worker
        /// with the same id. Search with both parameters fills PropertyObject with a matching row.
        /// If one is found with a different CASHWORKER_ID, the method returns false; this includes
        /// a new worker with no id whose login already exists.
        /// </summary>
        public static bool VerifyCashWorker(Transaction transaction, CashWorkerModel cashWorker)
        {
            SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER cashworkermodel = new SuperMap.RealEstate.HighWay.Storage.Business.CASHWORKER(transaction);

            cashworkermodel.AddSearchParameter("SERVERPART_ID", cashWorker.Serverpart_Id);
            cashworkermodel.AddSearchParameter("CASHWORKER_LOGINNAME", cashWorker.CashWorker_LoginName);

            cashworkermodel.Search();

            if (cashworkermodel.PropertyObject != null)
            {
                if (((SuperMap.RealEstate.HighWay.Storage.References.CASHWORKER)cashworkermodel).CASHWORKER_ID == cashWorker.CashWorker_Id)
                {
                    return true;
                }

            }

            // No row found for this service area and login, so the login is free.
            if (cashworkermodel.PropertyObject == null)
            {
                return true;
            }
            return false;
        }
    }
}

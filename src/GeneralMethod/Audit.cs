/*
 * Reads and updates cash-check records (CHECKACCOUNT) in an Oracle sell-data schema for audit
 * screens. The paged GetAuditList lists flagged checks within a set of service-area codes, and
 * GetAuditDetils loads one check together with its end-of-account date and any '稽核补录'
 * supplementary rows. The model overload of GetAuditList turns checks into AuditInfoModel items
 * with a computed error rate. AddAuditReplenish writes a supplementary check row, a SUPPLEMENT
 * sale line and a T_COMMODITYSALE row, and adds the amount into the matching ENDACCOUNT and its
 * ENDACCOUNT_TEMP copy, all through the caller's transaction. String values pass through EscapeSql
 * before they are placed in SQL text.
 */
using HZQR.Common;
using SuperMap.RealEstate.HighWay.SellData.Business;
using SuperMap.RealEstate.MobileServicePlatform.Business;
using SuperMap.RealEstate.ServiceModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace AlsaRen.Common.GeneralMethod
{
    public class Audit
    {
        #region 稽核查询
        /// <summary>
        /// Returns one page of checks whose DIFFERENT_PRICE is non-zero, limited to
        /// userJurisdiction. AUDITSTATE is 1 when CHECKACCOUNT_DESC is empty, and those rows sort
        /// first, then by newest CHECK_ENDDATE.
        /// </summary>
        public static DataTable GetAuditList(Transaction transaction, string userJurisdiction, DateTime? startTime, DateTime? endTime, int pageSize, int pageIndex)
        {
            String strwhere = "";
            // A null DateTime? gives "" from ToString(), so a missing start or end time adds no
            // date filter.
            if (!String.IsNullOrEmpty(startTime.ToString()))
            {
                strwhere += " AND CHECK_ENDDATE >= TO_DATE('" + startTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!String.IsNullOrEmpty(endTime.ToString()))
            {
                // Oracle date arithmetic adds one day to the upper bound, and the comparison is
                // exclusive. A midnight endTime therefore takes in checks up to the end of that
                // day.
                strwhere += " AND CHECK_ENDDATE < TO_DATE('" + endTime + "','YYYY/MM/DD HH24:MI:SS') + 1";
            }
            string sql = string.Format(@"
                SELECT 
                    SERVERPART_NAME,SHOPNAME,WORKER_NAME,DIFFERENT_PRICE,TOTALSELLAMOUNT,
                    CASE WHEN CHECKACCOUNT_DESC IS NULL THEN 1 ELSE 0 END AS AUDITSTATE,
                    CHECK_TYPE,CHECKACCOUNT_ID,CHECK_ENDDATE,CASHIER_NAME,CASH 
                FROM 
                    HIGHWAY_SELLDATA.T_CHECKACCOUNT 
                WHERE 
                    (DIFFERENT_PRICE <> 0 OR (CASH != 0 AND ABS((DIFFERENT_PRICE/CASH) * 100) > 0.2)) AND 
                    VALID = 1 AND SERVERPARTCODE IN ('" + EscapeSql(userJurisdiction).Replace(" ", "','") + "') " + strwhere + @" 
                ORDER BY 
                    CASE WHEN CHECKACCOUNT_DESC IS NULL THEN 1 ELSE 0 END DESC,CHECK_ENDDATE DESC");
            // pageIndex is 1-based: page 2 with pageSize 20 passes bounds 20 and 40 to GetPageSql.
            sql = CommonHelper.GetPageSql(sql, (pageIndex - 1) * pageSize, pageIndex * pageSize);
            return new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction).ExecuteDataTable(sql, null, 0, 0);
        }
        /// <summary>
        /// 获取稽核详情
        /// </summary>
        /// <param name="CheckAccount_Id"></param>
        /// <returns></returns>
        public static DataTable GetAuditDetils(Transaction transaction, int CheckAccount_Id)
        {
            // A left join to T_ENDACCOUNT on the same area, province, shop, machine and start date
            // supplies ENDACCOUNT_DATE. A second left join picks up '稽核补录' rows that share the end
            // date, area code, shop and machine. Grouping by every A column lets SUM total those
            // rows, and ADDAMOUNT prefers A.REPLENISH_AMOUNT, falling back to that sum. If no
            // supplementary row matches, the sum is null.
            string sql = string.Format(string.Format(@"
                SELECT A.SERVERPART_ID,A.SERVERPARTCODE,A.SHOPCODE,
                    A.SERVERPART_NAME,A.SHOPNAME,A.CASHIER_NAME,A.DIFFERENT_PRICE,A.TOTALSELLAMOUNT,
                    A.CHECK_TYPE,A.CHECKACCOUNT_ID,A.CHECK_ENDDATE,A.TOTALSELLAMOUNT,A.CASHPAY,A.CHECKACCOUNT_DESC,
                    A.CHECK_STARTDATE,B.ENDACCOUNT_DATE,NVL(A.CHECK_STATE,0) AS CHECK_STATE,A.WORKER_NAME,A.CASH,
                    NVL(A.REPLENISH_AMOUNT,SUM(C.TOTALSELLAMOUNT)) AS ADDAMOUNT,A.CHECK_STATE,A.CALIBRATOR_NAME
                FROM
                    HIGHWAY_SELLDATA.T_CHECKACCOUNT A
                LEFT JOIN
                    HIGHWAY_SELLDATA.T_ENDACCOUNT B
                ON
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.PROVINCE_CODE = B.PROVINCE_CODE AND
                    A.SHOPCODE = B.SHOPCODE AND A.MACHINECODE = B.MACHINECODE AND A.CHECK_STARTDATE = 
                    B.ENDACCOUNT_STARTDATE
                LEFT JOIN
                    HIGHWAY_SELLDATA.T_CHECKACCOUNT C
                ON
                    C.CHECK_TYPE = '稽核补录' AND A.CHECK_ENDDATE = C.CHECK_ENDDATE AND
                    A.SERVERPARTCODE = C.SERVERPARTCODE AND A.SHOPCODE = C.SHOPCODE AND
                    A.MACHINECODE = C.MACHINECODE
                WHERE
                    A.VALID = 1 AND A.CHECKACCOUNT_ID = {0}
                GROUP BY A.SERVERPART_ID,A.SERVERPARTCODE,A.SHOPCODE,
                    A.SERVERPART_NAME,A.SHOPNAME,A.CASHIER_NAME,A.DIFFERENT_PRICE,A.TOTALSELLAMOUNT,
                    A.CHECK_TYPE,A.CHECKACCOUNT_ID,A.CHECK_ENDDATE,A.TOTALSELLAMOUNT,A.CASHPAY,
                    A.CHECKACCOUNT_DESC,A.CHECK_STARTDATE,B.ENDACCOUNT_DATE,NVL(A.CHECK_STATE,0),
                    A.WORKER_NAME,A.CASH,A.CHECK_STATE,A.CALIBRATOR_NAME,A.REPLENISH_AMOUNT", CheckAccount_Id));
            return new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction).ExecuteDataTable(sql, null, 0, 0);
        }
        /// <summary>
        /// 判断该账户是否是稽核管理员
        /// </summary>
        /// <param name="memberShipId"></param>
        /// <returns></returns>
        public static bool CheckAuditAdmin(Transaction transaction, int memberShipId)
        {
            // Finds the module with the fixed GUID, then checks for a MODULEAUTHORITY row linking
            // the membership to it. The method returns false if either lookup finds nothing.
            MODULE module = new MODULE(transaction);
            module.AddSearchParameter("MODULE_GUID", "b36d5cd6-17a1-4340-9ecf-0cd76add756c");
            if (module.Search())
            {
                MODULEAUTHORITY moduleAuthority = new MODULEAUTHORITY(transaction);
                moduleAuthority.AddSearchParameter("MEMBERSHIP_ID", memberShipId);
                // module.MODULE_ID is read after the successful Search above and serves as the key
                // for the authority lookup.
                moduleAuthority.AddSearchParameter("MODULE_ID", module.MODULE_ID);
                if (moduleAuthority.Search())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获取图片list
        /// </summary>
        /// <returns></returns>
        public static DataTable GetAuditImageList(Transaction transaction, int CheckAccount_Id)
        {
            // Images are linked to a check by TABLE_NAME naming the check table and TABLE_ID equal
            // to the check id.
            return new SuperMap.RealEstate.HighWay.Storage.Business.IMAGE(transaction).FillDataTable(" WHERE TABLE_NAME = 'HIGHWAY_SELLDATA.T_CHECKACCOUNT' AND TABLE_ID = " + CheckAccount_Id, null, 0, 0);
        }
        /// <summary>
        /// 稽核补录流水录入
        /// </summary>
        public static void AddAuditReplenish(Transaction transaction, CHECKACCOUNT _CHECKACCOUNT, string ReplenishName, double addAmout)
        {
            // Does nothing when a '稽核补录' row already exists for the same area code, shop, machine
            // and end date, so a repeated call adds the amount only once. The amount written
            // throughout is _CHECKACCOUNT.REPLENISH_AMOUNT.
            if (_CHECKACCOUNT.GetCount(string.Format(@"WHERE CHECK_TYPE = '稽核补录' AND SERVERPARTCODE = '{0}'AND 
                SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                CHECK_ENDDATE = TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS')", EscapeSql(_CHECKACCOUNT.SERVERPARTCODE), EscapeSql(_CHECKACCOUNT.SHOPCODE), EscapeSql(_CHECKACCOUNT.MACHINECODE), _CHECKACCOUNT.CHECK_ENDDATE)) == 0)
            {
                #region 添加流水至稽核表
                // The new check row copies location and period from the source check. It records
                // the replenish amount as one ticket paid fully in cash, with every other payment
                // type and the difference set to zero. This is the row GetAuditDetils sums through
                // its second join.
                CHECKACCOUNT checkAccount = new CHECKACCOUNT(transaction);

                checkAccount.SERVERPART_ID = _CHECKACCOUNT.SERVERPART_ID;
                checkAccount.SERVERPARTCODE = _CHECKACCOUNT.SERVERPARTCODE;
                checkAccount.SERVERPART_NAME = _CHECKACCOUNT.SERVERPART_NAME;
                checkAccount.PROVINCE_CODE = _CHECKACCOUNT.PROVINCE_CODE;

                checkAccount.CHECK_ENDDATE = _CHECKACCOUNT.CHECK_ENDDATE;
                checkAccount.CHECK_STARTDATE = _CHECKACCOUNT.CHECK_STARTDATE;
                checkAccount.SERVERPARTSHOP_ID = _CHECKACCOUNT.SERVERPARTSHOP_ID;
                checkAccount.SHOPCODE = _CHECKACCOUNT.SHOPCODE;
                checkAccount.SHOPNAME = _CHECKACCOUNT.SHOPNAME;
                checkAccount.MACHINECODE = _CHECKACCOUNT.MACHINECODE;
                checkAccount.CHECK_TYPE = "稽核补录";
                checkAccount.WORKER_NAME = ReplenishName;
                checkAccount.CASHIER_NAME = ReplenishName;
                checkAccount.TICKETCOUNT = 1;
                checkAccount.TOTALCOUNT = 1;
                checkAccount.TOTALSELLAMOUNT = _CHECKACCOUNT.REPLENISH_AMOUNT;
                checkAccount.TOTALOFFAMOUNT = 0;
                checkAccount.CASH = _CHECKACCOUNT.REPLENISH_AMOUNT;
                checkAccount.CREDITCARD = 0;
                checkAccount.TICKETBILL = 0;
                checkAccount.VIPPERSON = 0;
                checkAccount.COSTBILL = 0;
                checkAccount.OTHERPAY = 0;
                checkAccount.CASHPAY = _CHECKACCOUNT.REPLENISH_AMOUNT;
                checkAccount.REPLENISH_AMOUNT = _CHECKACCOUNT.REPLENISH_AMOUNT;
                checkAccount.DIFFERENT_PRICE = 0;
                checkAccount.DOWNLOAD_DATE = DateTime.Now;
                checkAccount.VALID = 1;

                checkAccount.Insert();
                #endregion
                // Looks for the end-of-account record whose start date equals the source check's
                // start date. Only the first match is used, and if none is found only the check
                // row above is written.
                List<ENDACCOUNT> listEntity = (new ENDACCOUNT(transaction)).FillCollection(string.Format(@"
                    WHERE SERVERPARTCODE = '{0}' AND 
                        SHOPCODE = '{1}' AND MACHINECODE = '{2}' AND 
                        ENDACCOUNT_STARTDATE = TO_DATE('{3}','YYYY/MM/DD HH24:MI:SS')", EscapeSql(_CHECKACCOUNT.SERVERPARTCODE), EscapeSql(_CHECKACCOUNT.SHOPCODE), EscapeSql(_CHECKACCOUNT.MACHINECODE), _CHECKACCOUNT.CHECK_STARTDATE), null);

                if (listEntity.Count > 0)
                {
                    // Adds one sale line for the replenish amount, using the encrypted end-account
                    // id as its ticket code.
                    SUPPLEMENT supplement = new SUPPLEMENT(transaction);

                    supplement.SERVERPART_ID = listEntity[0].SERVERPART_ID;
                    supplement.SERVERPARTCODE = listEntity[0].SERVERPARTCODE;
                    supplement.SERVERPART_NAME = listEntity[0].SERVERPART_NAME;
                    supplement.PROVINCE_CODE = listEntity[0].PROVINCE_CODE;
                    supplement.SHOPCODE = listEntity[0].SHOPCODE;
                    supplement.SHOPNAME = listEntity[0].SHOPNAME;
                    supplement.SELLDATA_DATE = listEntity[0].ENDACCOUNT_DATE;
                    supplement.MACHINECODE = listEntity[0].MACHINECODE;
                    supplement.TICKETCODE = listEntity[0].ENDACCOUNT_ID_Encrypt;
                    supplement.SELLDATA_DATE = listEntity[0].ENDACCOUNT_DATE;
                    supplement.COMMODITY_ID = 0;
                    supplement.COMMODITY_CODE = "00000000";
                    supplement.COMMODITY_NAME = "稽核补录流水";
                    supplement.SELLCOUNT = 1;
                    supplement.SELLPRICE = _CHECKACCOUNT.REPLENISH_AMOUNT;
                    supplement.FACTAMOUNT = _CHECKACCOUNT.REPLENISH_AMOUNT;
                    supplement.OFFPRICE = 0;
                    supplement.OPERATE_DATE = DateTime.Now;
                    supplement.COMMODITY_DESC = "补充销售流水";
                    supplement.SELLDESC = "单品数据冲正流水";
                    supplement.Insert();

                    // Inserts a matching commodity-sale row, with its id taken from the exchange
                    // sequence, covering the end-account's start-to-end period. Its amount is the
                    // supplement's FACTAMOUNT, so it equals the replenish amount.
                    string sqlAdd = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE (
                            COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,
                            COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_BARCODE,COMMODITY_NAME,
                            TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT) 
                        VALUES (HIGHWAY_EXCHANGE.SEQ_COMMODITYSALE.NEXTVAL,
                            TO_DATE('{0}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),
                            '{2}','{3}','{4}','{5}','{6}','{7}','{8}',{9},{10},{11},{12})", listEntity[0].ENDACCOUNT_STARTDATE,
                             listEntity[0].ENDACCOUNT_DATE, EscapeSql(listEntity[0].SERVERPARTCODE), EscapeSql(listEntity[0].SHOPCODE), EscapeSql(listEntity[0].MACHINECODE),
                             "统一定价类", "00000000", "00000000", "稽核补录流水", 1, 1, supplement.FACTAMOUNT, 0);

                    supplement.ExecuteNonQuery(sqlAdd, null);

                    // Null totals count as 0 before the supplement is added. For example,
                    // SELLCOUNT null and FACTAMOUNT 100 with a replenish of 50 become 1 and 150.
                    listEntity[0].SELLCOUNT = (listEntity[0].SELLCOUNT == null ? 0 : listEntity[0].SELLCOUNT) + supplement.SELLCOUNT;
                    listEntity[0].FACTAMOUNT = (listEntity[0].FACTAMOUNT == null ? 0 : listEntity[0].FACTAMOUNT) + supplement.FACTAMOUNT;
                    listEntity[0].CASHPAY = listEntity[0].CASHPAY + supplement.FACTAMOUNT;
                    listEntity[0].Update();
                    // The temp copy of the end-account is refreshed from the updated record only
                    // when a row with the same id already exists.
                    ENDACCOUNT_TEMP entity = new ENDACCOUNT_TEMP(transaction);
                    entity.ENDACCOUNT_ID = listEntity[0].ENDACCOUNT_ID;
                    if (entity.Select())
                    {
                        entity.CopyFrom(listEntity[0], true);
                        entity.Update();
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 获取最近稽核情况
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="StartDate"></param>
        /// <returns></returns>
        public static List<Model.AuditInfoModel> GetAuditList(Transaction transaction, string ServerpartCode, string ShopCode, String MachineCode, string StartDate)
        {
            List<Model.AuditInfoModel> listAuditInfo = new List<Model.AuditInfoModel>();
            // Supplementary '稽核补录' rows are left out, so only real checks are listed.
            string WhereSql = @"WHERE CHECK_TYPE <> '稽核补录'";
            if (ServerpartCode != "")
            {
                WhereSql += " AND SERVERPARTCODE = '" + EscapeSql(ServerpartCode) + "'";
                // ShopCode is applied only together with a non-empty ServerpartCode, while
                // MachineCode is applied on its own.
                if (!string.IsNullOrEmpty(ShopCode))
                {
                    WhereSql += " AND SHOPCODE = '" + EscapeSql(ShopCode) + "'";
                }
            }
            if (!string.IsNullOrEmpty(MachineCode))
            {
                WhereSql += " AND MACHINECODE = '" + EscapeSql(MachineCode) + "'";
            }
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // StartDate must be text in the YYYY/MM/DD HH24:MI:SS format, and it has to equal
                // CHECK_STARTDATE exactly.
                WhereSql += " AND CHECK_STARTDATE = TO_DATE('" + EscapeSql(StartDate) + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // DataTable.Select with an empty filter keeps every row and sorts them in memory,
            // newest CHECK_ENDDATE first.
            DataRow[] DataRowList = new SuperMap.RealEstate.HighWay.SellData.Business.CHECKACCOUNT(transaction).FillDataTable(WhereSql, null, 0, 0).Select("", "CHECK_ENDDATE desc");
            foreach (DataRow dr in DataRowList)
            {
                Model.AuditInfoModel auditModel = new Model.AuditInfoModel();
                auditModel.Audit_Id = dr["CHECKACCOUNT_ID"].TryParseToInt();
                auditModel.Audit_Date = dr["CHECK_ENDDATE"].ToString();
                auditModel.Audit_Type = dr["CHECK_TYPE"].ToString();
                auditModel.Difference_Amount = dr["DIFFERENT_PRICE"].TryParseToDecimal();
                // With zero cash, the rate is 0 when there is no difference and 100 otherwise.
                // Otherwise it is |difference / cash × 100| rounded to two places, so -3 on 1200
                // cash gives 0.25.
                if (dr["CASH"].TryParseToDecimal() == 0)
                {
                    if (auditModel.Difference_Amount == 0)
                    {
                        auditModel.Error_Rate = 0;
                    }
                    else
                    {
                        auditModel.Error_Rate = 100;
                    }
                }
                else
                {
                    auditModel.Error_Rate = 
                        Math.Round(Math.Abs(auditModel.Difference_Amount / dr["CASH"].TryParseToDecimal() * 100),2);
                }

                auditModel.Supplement_Amount = dr["REPLENISH_AMOUNT"].TryParseToDecimal();
                auditModel.Check_Staff = dr["CALIBRATOR_NAME"].ToString();
                auditModel.Check_Date = dr["CALIBRATOR_DATE"].ToString();
                auditModel.Check_Info = dr["CHECKACCOUNT_DESC"].ToString();
                // A DBNull state reads as "", so the model keeps its default Check_State in that
                // case.
                if (dr["CHECK_STATE"].ToString() != "")
                {
                    auditModel.Check_State = dr["CHECK_STATE"].TryParseToInt();
                }

                listAuditInfo.Add(auditModel);
            }
            return listAuditInfo;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a SQL string literal: a'b becomes
        /// a''b. A null value is returned as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}

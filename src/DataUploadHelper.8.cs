/*
 * Reports, for each server-part, shop and machine key, the latest end date found in an uploaded
 * batch of sales rows. Person-sale dates go only to the remote version service. Commodity-sale
 * dates are also written to HIGHWAY_EXCHANGE.T_DATAVERSION inside the caller's transaction before
 * the same remote post. Machine registration looks a machine up by MAC address, creating its base
 * record and a usage row on first sight. It then inserts or refreshes its usage record.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using SuperMap.RealEstate.FrameWork;
using SuperMap.RealEstate.HighWay.SellData.Business;
using HZQR.Common;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Enums;
using SuperMap.RealEstate.ExchangeData.Business;
using SuperMap.RealEstate.Coop.Merchant.Business;
using AlsaRen.Common.Model.Transfer;


namespace AlsaRen.Common
{
    public partial class DataUploadHelper
    {
       
        #region 发送最新日期的数据
        public static void PostPersonsellNewDate(List<PersonsellNew> _DataPersonsellNew)
        {
            // 按服务器点 机器编号分组 找最新日期
            var Key_NewDate = _DataPersonsellNew.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE })
                    .Select(grp => new { SERVERPARTCODE = grp.Key.SERVERPARTCODE, SHOPCODE = grp.Key.SHOPCODE, MACHINECODE = grp.Key.MACHINECODE, ENDDATE = grp.Max(t => t.ENDDATE) }).ToList();
            // Keys are joined as "code,shop,machine,date" and separated by '|', e.g. two keys give
            // "S1,A,M1,d1|S2,B,M2,d2|" before trimming; an empty input list leaves an empty string
            // that is still posted.
            string listPersonsells = "";
            foreach (var item in Key_NewDate)
            {
                listPersonsells = listPersonsells + item.SERVERPARTCODE + "," + item.SHOPCODE + "," + item.MACHINECODE + "," + item.ENDDATE.ToString() + "|";
            }
            // Trim('|') drops the trailing separator left by the loop, and would also drop a
            // leading one.
            listPersonsells = listPersonsells.Trim('|');

            #region 并发操作
            // The task is not awaited, so the method returns before the post finishes and the
            // returned JSON is never read.
            Task.Run(() =>
            {
                string returnJson = PostDataVersion(listPersonsells, "PERSONSELL_VERSION");//提交最新日期
                return returnJson;
            });
            #endregion
        }
        #endregion

        #region 发送最新日期的数据
        /// <summary>
        /// Does the same grouping as PostPersonsellNewDate, but first stores each key's latest date
        /// in the local version table using the supplied transaction.
        /// </summary>
        public static void PostCommoditySaleNewDate(Transaction _Transaction, List<CommoditySaleNew> _DataCommoditySale)
        {
            // The ENDACCOUNT instance serves only to run raw SQL on the caller's transaction.
            ENDACCOUNT mENDACCOUNT = new ENDACCOUNT(_Transaction);
            // 按服务器点 机器编号分组 找最新日期
            var Key_NewDate = _DataCommoditySale.GroupBy(t => new { t.SERVERPARTCODE, t.SHOPCODE, t.MACHINECODE })
                    .Select(grp => new { SERVERPARTCODE = grp.Key.SERVERPARTCODE, SHOPCODE = grp.Key.SHOPCODE, MACHINECODE = grp.Key.MACHINECODE, ENDDATE = grp.Max(t => t.ENDDATE) }).ToList();
            string listCommoditySales = "";
            foreach (var item in Key_NewDate)
            {
                listCommoditySales = listCommoditySales + item.SERVERPARTCODE + "," + item.SHOPCODE + "," + item.MACHINECODE + "," + item.ENDDATE.ToString() + "|";

                #region 更新数据版本表
                // Looks up the existing version row for this key, restricted to the
                // T_COMMODITYSALE table; each key value passes through EscapeSqlText before being
                // placed in the literal.
                string stmt = @"select DATAVERSION_ID,DATAVERSION from HIGHWAY_EXCHANGE.T_DATAVERSION where SERVERPARTCODE='" + EscapeSqlText(item.SERVERPARTCODE) + "' and SHOPCODE='" + EscapeSqlText(item.SHOPCODE) + "' and MACHINECODE='" + EscapeSqlText(item.MACHINECODE) + "' and TABLENAME='T_COMMODITYSALE'";
                var dt = mENDACCOUNT.ExecuteDataTable(stmt);
                // Set to 1 only when stmt holds an INSERT or UPDATE that must run; otherwise the
                // SELECT text left in stmt is not executed.
                int upsate = 0;
                if (dt == null || dt.Rows.Count == 0)
                {
                    upsate = 1;
                    // The date text from ENDDATE.ToString() must match the 'YYYY-MM-DD HH24:MI:SS'
                    // mask for Oracle to parse it.
                    stmt = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_DATAVERSION(DATAVERSION_ID,SERVERPARTCODE,SHOPCODE,MACHINECODE,TABLENAME,DATAVERSION)
                        VALUES(HIGHWAY_EXCHANGE.SEQ_DATAVERSION.NEXTVAL,'{0}','{1}','{2}','{3}',TO_DATE('{4}','YYYY-MM-DD HH24:MI:SS'))", EscapeSqlText(item.SERVERPARTCODE), EscapeSqlText(item.SHOPCODE), EscapeSqlText(item.MACHINECODE), "T_COMMODITYSALE", item.ENDDATE.ToString());
                }
                else
                {
                    // The stored version only moves forward: a batch whose latest date is equal to
                    // or older than the stored one leaves the row untouched.
                    if (item.ENDDATE != null && item.ENDDATE > Convert.ToDateTime(dt.Rows[0][1].ToString()))
                    {
                        upsate = 1;
                        stmt = string.Format(@"update HIGHWAY_EXCHANGE.T_DATAVERSION set DATAVERSION=TO_DATE('{0}','YYYY-MM-DD HH24:MI:SS') WHERE 
                        DATAVERSION_ID='{1}'", item.ENDDATE.ToString(), dt.Rows[0][0].ToString());
                    }
                }
                if (upsate == 1)
                    mENDACCOUNT.ExecuteNonQuery(stmt);
                // The table is cleared and disposed on each pass because a new one is fetched for
                // every key.
                if (dt != null)
                {
                    dt.Clear();
                    dt.Dispose();
                }
                #endregion
            }
            listCommoditySales = listCommoditySales.Trim('|');
            #region 并发操作
            Task.Run(() =>
            {
                string returnJson = PostDataVersion(listCommoditySales, "COMMODITYSALE_VERSION");//提交最新日期
                return returnJson;
            });
            #endregion
        }
        #endregion

        #region 上传机器编号
        /// <summary>
        /// Returns isSuccessed, which is never reassigned, so the result is always true.
        /// </summary>
        public static bool UploadMachineInfo(Transaction transaction, string Machine_MacAddress,
                                            int OwnerUnitID, string ServerpartCode, string ShopCode,
                                            string MachineCode, string MachineName, string ExpiryDate,
                                            string VersionNum, string PostDate, string MachineDesc)
        {
            #region ***判定机器编码[mac_address]是否注册***
            bool isSuccessed = true;
            MACHINEBASEINFO _MACHINEBASEINFO = new MACHINEBASEINFO(transaction);
            _MACHINEBASEINFO.AddSearchParameter("MACHINE_MACADDRESS", Machine_MacAddress);
            // When the MAC address is not found, a new base record is inserted.
            if (!_MACHINEBASEINFO.Search())
            {
                _MACHINEBASEINFO.ResetProperty();
                _MACHINEBASEINFO.MACHINE_MACADDRESS = Machine_MacAddress;
                _MACHINEBASEINFO.OPERATE_DATE = DateTime.Now;
                // MACHINEBASEINFO_ID.Value is read right after Insert, so Insert must have filled
                // the new ID.
                _MACHINEBASEINFO.Insert();
                // Writes a first row into T_MACHINEUSEAG and its history table, separate from the
                // MACHINEUSEAGERECORD handled below.
                AddMachineUsageInfo(transaction, _MACHINEBASEINFO.MACHINEBASEINFO_ID.Value, OwnerUnitID, ServerpartCode, ShopCode, MachineCode, MachineName, ExpiryDate, PostDate);
            }
            #endregion

            #region ***判定机器使用记录是否存在***
            MACHINEUSEAGERECORD _MACHINEUSEAGERECORD = new MACHINEUSEAGERECORD(transaction);
            // Uses MACHINEBASEINFO_ID from whichever path ran above: the found record or the one
            // just inserted.
            _MACHINEUSEAGERECORD.AddSearchParameter("MACHINEBASEINFO_ID", _MACHINEBASEINFO.MACHINEBASEINFO_ID);
            if (!_MACHINEUSEAGERECORD.Search())
            {
                // The object is reset and given the base ID before its fields are filled for a
                // fresh insert.
                _MACHINEUSEAGERECORD.ResetProperty();
                _MACHINEUSEAGERECORD.MACHINEBASEINFO_ID = _MACHINEBASEINFO.MACHINEBASEINFO_ID;
                RecordMachineUsage(_MACHINEUSEAGERECORD, OwnerUnitID, ServerpartCode, ShopCode, MachineCode, MachineName, ExpiryDate, VersionNum, PostDate, MachineDesc);
                _MACHINEUSEAGERECORD.Insert();
            }
            else
            {
                // An existing record has every field overwritten from the current arguments, not
                // merged.
                RecordMachineUsage(_MACHINEUSEAGERECORD, OwnerUnitID, ServerpartCode, ShopCode, MachineCode, MachineName, ExpiryDate, VersionNum, PostDate, MachineDesc);
                _MACHINEUSEAGERECORD.Update();
            }
            #endregion

            return isSuccessed;
        }
        /// <summary>
        /// 机器编号记录
        /// </summary>
        /// <param name="_MACHINEUSEAGERECORD"></param>
        /// <param name="OwnerUnitID"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="MachineName"></param>
        /// <param name="ExpiryDate"></param>
        /// <param name="VersionNum"></param>
        /// <param name="PostDate"></param>
        /// <param name="MachineDesc"></param>
        public static void RecordMachineUsage(MACHINEUSEAGERECORD _MACHINEUSEAGERECORD,
                                            int OwnerUnitID, string ServerpartCode, string ShopCode,
                                            string MachineCode, string MachineName, string ExpiryDate,
                                            string VersionNum, string PostDate, string MachineDesc)
        {
            // Fills fields only; nothing is saved here, so the caller must follow with Insert or
            // Update.
            _MACHINEUSEAGERECORD.OWNERUNIT_ID = OwnerUnitID;
            _MACHINEUSEAGERECORD.SERVERPARTCODE = ServerpartCode;
            _MACHINEUSEAGERECORD.SHOPCODE = ShopCode;
            _MACHINEUSEAGERECORD.MACHINECODE = MachineCode;
            _MACHINEUSEAGERECORD.MACHINENAME = MachineName;

            // A blank or whitespace expiry string clears EXPIRY_DATE rather than keeping a
            // previous value.
            if (!string.IsNullOrWhiteSpace(ExpiryDate))
            {
                _MACHINEUSEAGERECORD.EXPIRY_DATE = ExpiryDate.TryParseToDateTime();
            }
            else
            {
                _MACHINEUSEAGERECORD.EXPIRY_DATE = null;
            }
            // The version number is stored in the STAFF_NAME field.
            _MACHINEUSEAGERECORD.STAFF_NAME = VersionNum;
            if (!string.IsNullOrWhiteSpace(PostDate))
            {
                // PostDate is stored as RENT_DATE, and is cleared when blank.
                _MACHINEUSEAGERECORD.RENT_DATE = PostDate.TryParseToDateTime();
            }
            else
            {
                _MACHINEUSEAGERECORD.RENT_DATE = null;
            }
            // Status is set to 1 on every call, so an update also resets it to 1.
            _MACHINEUSEAGERECORD.MACHINEUSEAG_STATUS = 1;
            _MACHINEUSEAGERECORD.OPERATE_DATE = DateTime.Now;
            _MACHINEUSEAGERECORD.MACHINEUSEAGERECORD_DESC = MachineDesc;
        }
        /// <summary>
        /// 添加机器编号信息
        /// </summary>
        /// <param name="transaction"></param>
        /// <param name="MachineBaseinfoID"></param>
        /// <param name="OwnerUnitID"></param>
        /// <param name="ServerpartCode"></param>
        /// <param name="ShopCode"></param>
        /// <param name="MachineCode"></param>
        /// <param name="MachineName"></param>
        /// <param name="ExpiryDate"></param>
        /// <param name="PostDate"></param>
        public static void AddMachineUsageInfo(Transaction transaction, int MachineBaseinfoID,
                                               int OwnerUnitID, string ServerpartCode, string ShopCode,
                                               string MachineCode, string MachineName, string ExpiryDate, string PostDate)
        {
            // ExpiryDate and PostDate are inserted as escaped text and parsed by Oracle with the
            // 'YYYY/MM/DD HH24:MI:SS' mask, a different mask from the one used for T_DATAVERSION.
            string stmt = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_MACHINEUSEAG (
	                MACHINEUSEAG_ID,MACHINEBASEINFO_ID,OWNERUNIT_ID,SERVERPARTCODE,SHOPCODE,
	                MACHINECODE,MACHINENAME,EXPIRY_DATE,OPERATE_DATE) 
                VALUES (HIGHWAY_EXCHANGE.SEQ_MACHINEUSEAG.NEXTVAL,
                    {0},{1},'{2}','{3}','{4}','{5}',
                    TO_DATE('{6}','YYYY/MM/DD HH24:MI:SS'),
                    TO_DATE('{7}','YYYY/MM/DD HH24:MI:SS'))", MachineBaseinfoID,
                 OwnerUnitID, EscapeSqlText(ServerpartCode), EscapeSqlText(ShopCode), EscapeSqlText(MachineCode), EscapeSqlText(MachineName), EscapeSqlText(ExpiryDate), EscapeSqlText(PostDate));
            // OWNERUNIT is used only to run the SQL on the given transaction.
            new OWNERUNIT(transaction).ExecuteNonQuery(stmt);
            // Copies every T_MACHINEUSEAG row for this base ID into the history table with SELECT
            // *. The two tables therefore need matching column order.
            stmt = @"INSERT INTO HIGHWAY_EXCHANGE.T_MACHINEUSEAG_HIS SELECT * FROM HIGHWAY_EXCHANGE.T_MACHINEUSEAG WHERE MACHINEBASEINFO_ID = " + MachineBaseinfoID;
            new OWNERUNIT(transaction).ExecuteNonQuery(stmt);
        }
        #endregion
    }
}

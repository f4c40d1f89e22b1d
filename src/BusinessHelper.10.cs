/*
 * Copies an approved commodity workflow instance from the running schema into the storage schema,
 * with one method for changed commodities and one for new ones, both sharing the caller's
 * transaction. Each method first walks the commodities named by the instance's T_MODIFYFROMSTORAGE
 * rows, may give them a new COMMODITY_SYMBOL, and writes them into storage T_COMMODITY. A storage
 * OUTCOMMODITY row is added when the commodity type code starts with "51". Then the instance's
 * MODIFYFROMSTORAGE, APPROVED and HIGHWAYPROINST rows are copied across, the process instance
 * getting an end date and next ID 9000. The change method logs exceptions and returns false; the
 * new-commodity method lets them propagate.
 */
using SuperMap.RealEstate.HighWay.Storage.References;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.Utility;
using System;
using System.Collections.Generic;

namespace AlsaRen.Common
{
    /// <summary>
    /// 费用系统使用的静态方法帮助类
    /// </summary>
    public partial class BusinessHelper
    {
        /// <summary>
        /// 商品变更审批完成后写入正式库
        /// </summary>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="_SERVERPART_ID"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool PutInCommodityChange(int HIGHWAYPROINST_ID, string _SERVERPART_ID, Transaction transaction)
        {
            // Every exception from any step below, including parse and database errors, ends in
            // the catch block, so this method returns false rather than throwing.
            try
            {
                // Loads the running-schema commodities whose COMMODITY_ID appears as Field_Value
                // in T_MODIFYFROMSTORAGE rows for this instance with TABLE_NAME 'T_COMMODITY'; the
                // instance ID is placed directly into the where clause.
                foreach (SuperMap.RealEstate.HighWay.Running.Business.COMMODITY commodity in new SuperMap.RealEstate.HighWay.Running.Business.COMMODITY(transaction).FillCollection("where COMMODITY_ID in(select Field_Value from HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID + " AND TABLE_NAME = 'T_COMMODITY')", (Dictionary<string, object>)null))
                {
                    // Commodities of business type 9032 keep their symbol; for others the symbol
                    // may be renumbered below. A null BUSINESSTYPE counts as not equal to 9032
                    // here.
                    if (commodity.BUSINESSTYPE != new int?(9032))
                    {
                        // Loads the existing storage row for the same COMMODITY_ID so its business
                        // type can be compared with the running copy.
                        SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY commodity1 = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction);
                        ((COMMODITY)commodity1).COMMODITY_ID = commodity.COMMODITY_ID;
                        // When no storage row exists the symbol is left as it is in the running
                        // copy.
                        if (((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)commodity1).Select())
                        {
                            int? businesstype = commodity.BUSINESSTYPE;
                            int? nullable = ((COMMODITY)commodity1).BUSINESSTYPE;
                            // Nullable inequality: true when exactly one side is null or both have
                            // values that differ. Example: running 5 against storage null gives
                            // true, so a new symbol is made; 5 against 5 gives false and the
                            // symbol stays.
                            if (!(businesstype.GetValueOrDefault() == nullable.GetValueOrDefault() & businesstype.HasValue == nullable.HasValue))
                            {
                                // This HIGHWAYPROINST object only serves to run the query on the
                                // next lines; the query itself reads HIGHWAY_STORAGE.T_COMMODITY.
                                SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST highwayproinst = new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction);
                                // The nullable variable is reused here to hold the running
                                // commodity's SERVERPART_ID for the query text.
                                nullable = commodity.SERVERPART_ID;
                                // Finds the next symbol number for this server part and business
                                // type: one leading letter is stripped from each symbol, the rest
                                // is read as a number, the maximum is taken (0 if none) and 1 is
                                // added. Example: existing symbols "T12" and "7" give 12 and 7,
                                // max 12, so num is 13; with no rows NVL yields 0 and num is 1.
                                int num = int.Parse(((BusinessModelLogging<SuperMap.RealEstate.HighWay.Running.Model.HIGHWAYPROINST, SuperMap.RealEstate.HighWay.Running.References.ServiceClient, SuperMap.RealEstate.HighWay.Running.Interface.TableSchema_HIGHWAYPROINST>)highwayproinst).ExecuteDataTable("SELECT NVL(MAX(to_number(REGEXP_REPLACE(COMMODITY_SYMBOL, '^[[:alpha:]]'))),0) \r\n                                    FROM HIGHWAY_STORAGE.T_COMMODITY WHERE SERVERPART_ID = " + nullable + " AND BUSINESSTYPE = " + commodity.BUSINESSTYPE, (Dictionary<string, object>)null, 0, 0).Rows[0][0].ToString()) + 1;
                                // WholeServerpart_ID is compared as a string against the
                                // commodity's SERVERPART_ID.
                                string wholeServerpartId = WholeServerpart_ID;
                                int? nullable1 = commodity.SERVERPART_ID;
                                // A null SERVERPART_ID turns into an empty string through
                                // ToString, which decides the comparison in that case.
                                if (wholeServerpartId == nullable1.ToString())
                                {
                                    // Commodities of that server part get a "T" prefix, so num 13
                                    // becomes "T13"; the leading letter is what the query above
                                    // strips off again.
                                    commodity.COMMODITY_SYMBOL = "T" + num;
                                }
                                else
                                {
                                    // All other server parts get the bare number, for example
                                    // "13".
                                    commodity.COMMODITY_SYMBOL = num.ToString();
                                }
                            }
                        }
                    }
                    // A fresh storage object is used for the write, independent of the comparison
                    // object above.
                    SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY dest = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction);
                    ((COMMODITY)dest).COMMODITY_ID = commodity.COMMODITY_ID;
                    // Only commodities that already have a storage row are rewritten; when Select
                    // finds none, nothing is written to T_COMMODITY or OUTCOMMODITY for this
                    // commodity. The existing row is deleted, the object is reset, filled from the
                    // running copy (with any new symbol) and inserted again, replacing the whole
                    // row.
                    if (((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).Select())
                    {
                        ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).Delete();
                        ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).ResetProperty();
                        ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).CopyFrom((IBusinessModel)commodity, true);
                        ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).Insert();
                        // Looks up the commodity type by the COMMODITY_TYPE value just written, to
                        // read its COMMODITYTYPE_CODE.
                        SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE commoditytype = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE(transaction);
                        commoditytype.AddSearchParameter("COMMODITYTYPE_ID", (object)((COMMODITY)dest).COMMODITY_TYPE);
                        // Only when the type is found and its code, as a string, starts with "51"
                        // is an OUTCOMMODITY row considered; Search must succeed first, since the
                        // code is read from the searched object.
                        if (commoditytype.Search() && commoditytype.COMMODITYTYPE_CODE.ToString().StartsWith("51"))
                        {
                            // Searches the SendRec storage OUTCOMMODITY table by server part and
                            // commodity ID together.
                            SuperMap.RealEstate.SendRec.Storage.Business.OUTCOMMODITY outcommodity = new SuperMap.RealEstate.SendRec.Storage.Business.OUTCOMMODITY(transaction);
                            ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).AddSearchParameter("SERVERPART_ID", (object)((COMMODITY)dest).SERVERPART_ID);
                            ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).AddSearchParameter("COMMODITY_ID", (object)((COMMODITY)dest).COMMODITY_ID);
                            // A row is inserted only when none matches, so repeated runs do not
                            // add duplicates; an existing row is left unchanged, including its
                            // name and barcode. The new row takes server part, barcode, name, type
                            // and code from the storage commodity.
                            if (!((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).Search())
                            {
                                ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).ResetProperty();
                                ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).SERVERPART_ID = ((COMMODITY)dest).SERVERPART_ID;
                                ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_BARCODE = ((COMMODITY)dest).COMMODITY_BARCODE;
                                ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_NAME = ((COMMODITY)dest).COMMODITY_NAME;
                                ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITYTYPE_ID = ((COMMODITY)dest).COMMODITY_TYPE;
                                ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_CODE = ((COMMODITY)dest).COMMODITY_CODE;
                                ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).Insert();
                            }
                        }
                    }
                }
                // Copies every running MODIFYFROMSTORAGE row for this instance into the storage
                // schema as new inserts, with no check for rows already present.
                foreach (SuperMap.RealEstate.HighWay.Running.Business.MODIFYFROMSTORAGE modifyfromstorage in new SuperMap.RealEstate.HighWay.Running.Business.MODIFYFROMSTORAGE(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
                {
                    // CopyFrom with true is called the same way as for commodities; the storage
                    // row mirrors the running row's fields.
                    SuperMap.RealEstate.HighWay.Storage.Business.MODIFYFROMSTORAGE modifyfromstorage1 = new SuperMap.RealEstate.HighWay.Storage.Business.MODIFYFROMSTORAGE(transaction);
                    ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.MODIFYFROMSTORAGE, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_MODIFYFROMSTORAGE>)modifyfromstorage1).CopyFrom((IBusinessModel)modifyfromstorage, true);
                    ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.MODIFYFROMSTORAGE, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_MODIFYFROMSTORAGE>)modifyfromstorage1).Insert();
                }
                // Copies the instance's APPROVED rows into storage the same way, one insert per
                // running row.
                foreach (SuperMap.RealEstate.HighWay.Running.Business.APPROVED approved in new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
                {
                    // Each running row gets its own new storage object, so no values carry over
                    // from the previous iteration.
                    SuperMap.RealEstate.HighWay.Storage.Business.APPROVED approved1 = new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(transaction);
                    ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.APPROVED, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_APPROVED>)approved1).CopyFrom((IBusinessModel)approved, true);
                    ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.APPROVED, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_APPROVED>)approved1).Insert();
                }
                // Copies the process instance record itself; normally one row matches the ID, but
                // each matching row is inserted.
                foreach (SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST highwayproinst in new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
                {
                    // Built from a copy of the running row, then two fields are overwritten before
                    // the insert.
                    SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST highwayproinst1 = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                    // CopyFrom runs before the two assignments below, so the end date and next ID
                    // set there are the values that get stored.
                    highwayproinst1.CopyFrom((IBusinessModel)highwayproinst, true);
                    // The end date is the local time of the server running this code at the moment
                    // of copying.
                    highwayproinst1.HIGHWAYPROINST_ENDDATE = new DateTime?(DateTime.Now);
                    // The next ID is set to the fixed value 9000 for every copied instance.
                    highwayproinst1.HIGHWAYPROINST_NEXTID = new int?(9000);
                    // Inserted as a new storage row; no Select or Delete is done first, unlike the
                    // commodity rows.
                    highwayproinst1.Insert();
                }
                // Reached only when every query and insert above has finished without an
                // exception.
                return true;
            }
            catch (Exception ex)
            {
                // The exception is passed to ErrorLogHelper.Write; rows written before the failure
                // were written through the caller's transaction.
                ErrorLogHelper.Write(ex);
                // Callers learn of a failure only through this false result.
                return false;
            }
        }
        /// <summary>
        /// 商品新增审批完成后写入正式库
        /// </summary>
        /// <param name="HIGHWAYPROINST_ID"></param>
        /// <param name="_SERVERPART_ID"></param>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public static bool PutInCommodityStorage(int HIGHWAYPROINST_ID, string _SERVERPART_ID, Transaction transaction)
        {
            // Unlike PutInCommodityChange there is no try/catch here, so any exception reaches the
            // caller. The commodity set is chosen the same way, from this instance's
            // T_MODIFYFROMSTORAGE rows with TABLE_NAME 'T_COMMODITY'.
            foreach (SuperMap.RealEstate.HighWay.Running.Business.COMMODITY commodity in new SuperMap.RealEstate.HighWay.Running.Business.COMMODITY(transaction).FillCollection("where COMMODITY_ID in(select Field_Value from HIGHWAY_RUNNING.T_MODIFYFROMSTORAGE where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID + " AND TABLE_NAME = 'T_COMMODITY')", (Dictionary<string, object>)null))
            {
                // Here every commodity except business type 9032 gets a new symbol, with no
                // comparison against a storage row.
                if (commodity.BUSINESSTYPE != new int?(9032))
                {
                    // This storage object only runs the numbering query; it is not inserted.
                    SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY commodity1 = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction);
                    // The running commodity's server part feeds the query; with server part 3 and
                    // existing symbols "2" and "5" the result is 5, so num is 6.
                    int? nullable = commodity.SERVERPART_ID;
                    // Same numbering rule as in the change method: strip one leading letter, take
                    // the numeric maximum for the server part and business type, default 0, add 1.
                    int num = int.Parse(((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)commodity1).ExecuteDataTable("SELECT NVL(MAX(to_number(REGEXP_REPLACE(COMMODITY_SYMBOL, '^[[:alpha:]]'))),0) \r\n                        FROM HIGHWAY_STORAGE.T_COMMODITY WHERE SERVERPART_ID = " + nullable + " AND BUSINESSTYPE = " + commodity.BUSINESSTYPE, (Dictionary<string, object>)null, 0, 0).Rows[0][0].ToString()) + 1;
                    // The same WholeServerpart_ID comparison decides between a "T" prefix and a
                    // bare number.
                    string wholeServerpartId = WholeServerpart_ID;
                    int? nullable1 = commodity.SERVERPART_ID;
                    // Equality here is between strings, so a null SERVERPART_ID compares as an
                    // empty string.
                    if (wholeServerpartId == nullable1.ToString())
                    {
                        // With num 6 this server part gets "T6".
                        commodity.COMMODITY_SYMBOL = "T" + num;
                    }
                    else
                    {
                        // Any other server part gets "6".
                        commodity.COMMODITY_SYMBOL = num.ToString();
                    }
                }
                // New commodities are inserted straight into storage without a Select or Delete
                // first.
                SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY dest = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITY(transaction);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).CopyFrom((IBusinessModel)commodity, true);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.COMMODITY, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_COMMODITY>)dest).Insert();
                // The same "51" type-code rule as in the change method decides whether an
                // OUTCOMMODITY row is needed.
                SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE commoditytype = new SuperMap.RealEstate.HighWay.Storage.Business.COMMODITYTYPE(transaction);
                commoditytype.AddSearchParameter("COMMODITYTYPE_ID", (object)((COMMODITY)dest).COMMODITY_TYPE);
                // Search has to succeed before COMMODITYTYPE_CODE is read, because the code comes
                // from the searched object.
                if (commoditytype.Search() && commoditytype.COMMODITYTYPE_CODE.ToString().StartsWith("51"))
                {
                    // Matching is again by server part plus commodity ID.
                    SuperMap.RealEstate.SendRec.Storage.Business.OUTCOMMODITY outcommodity = new SuperMap.RealEstate.SendRec.Storage.Business.OUTCOMMODITY(transaction);
                    ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).AddSearchParameter("SERVERPART_ID", (object)((COMMODITY)dest).SERVERPART_ID);
                    ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).AddSearchParameter("COMMODITY_ID", (object)((COMMODITY)dest).COMMODITY_ID);
                    // Inserts the OUTCOMMODITY row only when none exists for this server part and
                    // commodity.
                    if (!((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).Search())
                    {
                        ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).ResetProperty();
                        ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).SERVERPART_ID = ((COMMODITY)dest).SERVERPART_ID;
                        ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_BARCODE = ((COMMODITY)dest).COMMODITY_BARCODE;
                        ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_NAME = ((COMMODITY)dest).COMMODITY_NAME;
                        ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITYTYPE_ID = ((COMMODITY)dest).COMMODITY_TYPE;
                        ((SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY)outcommodity).COMMODITY_CODE = ((COMMODITY)dest).COMMODITY_CODE;
                        ((BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>)outcommodity).Insert();
                    }
                }
            }
            // From here the copying of MODIFYFROMSTORAGE rows matches the change method.
            foreach (SuperMap.RealEstate.HighWay.Running.Business.MODIFYFROMSTORAGE modifyfromstorage in new SuperMap.RealEstate.HighWay.Running.Business.MODIFYFROMSTORAGE(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
            {
                // A separate storage object is created per running row, so each insert is
                // independent.
                SuperMap.RealEstate.HighWay.Storage.Business.MODIFYFROMSTORAGE modifyfromstorage1 = new SuperMap.RealEstate.HighWay.Storage.Business.MODIFYFROMSTORAGE(transaction);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.MODIFYFROMSTORAGE, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_MODIFYFROMSTORAGE>)modifyfromstorage1).CopyFrom((IBusinessModel)modifyfromstorage, true);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.MODIFYFROMSTORAGE, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_MODIFYFROMSTORAGE>)modifyfromstorage1).Insert();
            }
            // APPROVED rows for the instance are copied one by one into storage.
            foreach (SuperMap.RealEstate.HighWay.Running.Business.APPROVED approved in new SuperMap.RealEstate.HighWay.Running.Business.APPROVED(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
            {
                // Each copy uses a fresh storage object filled by CopyFrom before Insert.
                SuperMap.RealEstate.HighWay.Storage.Business.APPROVED approved1 = new SuperMap.RealEstate.HighWay.Storage.Business.APPROVED(transaction);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.APPROVED, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_APPROVED>)approved1).CopyFrom((IBusinessModel)approved, true);
                ((BusinessModelLogging<SuperMap.RealEstate.HighWay.Storage.Model.APPROVED, ServiceClient, SuperMap.RealEstate.HighWay.Storage.Interface.TableSchema_APPROVED>)approved1).Insert();
            }
            // The process instance rows are copied last, after all commodity and history rows.
            foreach (SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST highwayproinst in new SuperMap.RealEstate.HighWay.Running.Business.HIGHWAYPROINST(transaction).FillCollection("where HIGHWAYPROINST_ID = " + HIGHWAYPROINST_ID, (Dictionary<string, object>)null))
            {
                // The copy is taken from the running row, then its end date and next ID are
                // replaced.
                SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST highwayproinst1 = new SuperMap.RealEstate.HighWay.Storage.Business.HIGHWAYPROINST(transaction);
                // CopyFrom comes first so the assignments below are not overwritten.
                highwayproinst1.CopyFrom((IBusinessModel)highwayproinst, true);
                // The end date is set to DateTime.Now at the time of the copy.
                highwayproinst1.HIGHWAYPROINST_ENDDATE = new DateTime?(DateTime.Now);
                // The next ID is set to 9000, as in the change method.
                highwayproinst1.HIGHWAYPROINST_NEXTID = new int?(9000);
                // Each copied instance row is inserted as a new storage row.
                highwayproinst1.Insert();
            }
            // Always true when reached; failures surface only as exceptions.
            return true;
        }
    }
}

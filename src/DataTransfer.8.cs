/*
 * Takes JSON batches of sale-shift summaries, commodity sale summaries and extra commodity sale
 * records, and inserts each record into a HIGHWAY_EXCHANGE table unless a record with the same key
 * fields is already stored. Each upload method parses the JSON and takes the earliest and latest
 * ENDDATE of the batch as a time window. It then loads the rows already stored in that window for
 * the batch's SERVERPARTCODE values and checks every item against that DataTable before inserting.
 * After each insert the item is added to the same DataTable, so a repeat later in the batch is
 * skipped. GetPromotionRecord reads membership promotion records with the same window-and-code
 * filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.FrameWork;
using SuperMap.RealEstate.HighWay.SellData.Business;
using AlsaRen.Common.Model.Transfer;
using SuperMap.RealEstate.Web;
using SuperMap.RealEstate.MemberShip.Storage.Business;

namespace AlsaRen.Common
{
    public partial class DataTransfer
    {
        #region 售饭记录
        /// <summary>
        /// Flag is never changed, so a normal return is always true, even for blank JSON, a null
        /// list or an empty list; in those cases nothing is written.
        /// </summary>
        public static bool UploadTransferSale(Transaction _Transaction, string JsonString)
        {
            bool Flag = true;
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                // A null or empty result from the parser skips all work below, leaving the true
                // result.
                List<TransferSale> Data = JsonHelper.JSONStringToListUTC<TransferSale>(JsonString);
                if (Data != null && Data.Count > 0)
                {
                    // Min over the nullable ENDDATE ignores nulls and is null only when every item
                    // has none; then, or when the smallest is DateTime.MinValue, the current time
                    // is used. Example: ENDDATEs 08:00 and 20:00 on one day give a lower bound of
                    // 08:00.
                    DateTime? LastTime = Data.Min(p => p.ENDDATE);
                    if (!LastTime.HasValue || LastTime.Value == DateTime.MinValue)
                    {
                        LastTime = DateTime.Now;
                    }
                    // The largest ENDDATE closes the window; with the example above it is 20:00,
                    // so the lookup covers only rows whose stored end date falls between the
                    // batch's extremes.
                    DateTime? EndTime = Data.Max(p => p.ENDDATE);
                    if (!EndTime.HasValue || EndTime.Value == DateTime.MinValue)
                    {
                        EndTime = DateTime.Now;
                    }
                    // Duplicates are removed before the codes are combined, so each service code
                    // goes once into the lookup filter.
                    string ServerepartCode = GetServerpartCodeList(Data.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                    // The .NET pattern yyyy/MM/dd HH:mm:ss is written to line up with the Oracle
                    // mask YYYY/MM/DD HH24:MI:SS used by the query methods.
                    DataTable DataSale = GetTransferSaleData(_Transaction, ServerepartCode, LastTime.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndTime.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                    foreach (TransferSale Item in Data)
                    {
                        // When nothing is stored in the window every item is inserted; otherwise
                        // DataTable.Select looks for a row equal on six fields, with the dates
                        // compared as the item's default DateTime text, and a match means the item
                        // is skipped.
                        if (DataSale == null || DataSale.Rows.Count == 0
                            || DataSale.Select("SERVERPARTCODE = '" + ToSqlText(Item.SERVERPARTCODE) + "' AND SHOPCODE = '" + ToSqlText(Item.SHOPCODE) + "' AND MACHINECODE = '" + ToSqlText(Item.MACHINECODE)
                            + "' AND TRANSFER_FIRSTDATAS = '" + ToSqlText(Item.TRANSFER_FIRSTDATAS) + "' AND ENDDATE = '" + Item.ENDDATE.Value.ToString() + "' AND STARTDATE = '" + Item.STARTDATE.Value.ToString() + "'").Length == 0)
                        {
                            // Dates go through TO_DATE and every text column is quote-doubled by
                            // ToSqlText; TRANSFER_ID is placed unquoted, so it must format as a
                            // SQL number.
                            string Sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_TRANSFER_SALE (
                                    TRANSFER_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,MACHINECODE,
                                    TRANSFER_FIRSTDATAS,TRANSFER_SECONDDATAS,TRANSFER_THIRDDATAS,TRANSFER_FORTHDATAS,
                                    TRANSFER_FIFTHDATAS,TRANSFER_SIXTHDATAS,TRANSFER_SEVENTHDATAS,TRANSFER_EIGHTHDATAS,
                                    TRANSFER_NINTHTDATAS,TRANSFER_TENTHDATAS,TRANSFER_ELEVENTHDATAS,TRANSFER_TWELFTHDATAS,
                                    TRANSFER_THIRTEENTHDATAS,TRANSFER_FOURTEENTHDATAS,TRANSFER_FIFTEENTHDATAS)
                                VALUES ({0},TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS'),
                                    '{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}','{11}','{12}',
                                    '{13}','{14}','{15}','{16}','{17}','{18}','{19}','{20}')", Item.TRANSFER_ID, Item.STARTDATE,
                                    Item.ENDDATE, ToSqlText(Item.SERVERPARTCODE), ToSqlText(Item.SHOPCODE), ToSqlText(Item.MACHINECODE),
                                    ToSqlText(Item.TRANSFER_FIRSTDATAS), ToSqlText(Item.TRANSFER_SECONDDATAS), ToSqlText(Item.TRANSFER_THIRDDATAS),
                                    ToSqlText(Item.TRANSFER_FORTHDATAS), ToSqlText(Item.TRANSFER_FIFTHDATAS), ToSqlText(Item.TRANSFER_SIXTHDATAS),
                                    ToSqlText(Item.TRANSFER_SEVENTHDATAS), ToSqlText(Item.TRANSFER_EIGHTHDATAS), ToSqlText(Item.TRANSFER_NINTHTDATAS),
                                    ToSqlText(Item.TRANSFER_TENTHDATAS), ToSqlText(Item.TRANSFER_ELEVENTHDATAS), ToSqlText(Item.TRANSFER_TWELFTHDATAS),
                                    ToSqlText(Item.TRANSFER_THIRTEENTHDATAS), ToSqlText(Item.TRANSFER_FOURTEENTHDATAS), ToSqlText(Item.TRANSFER_FIFTEENTHDATAS));

                            // The insert runs inside the passed Transaction; its affected-row
                            // count is not read, so the method's result does not change.
                            new ENDACCOUNT(_Transaction).ExecuteNonQuery(Sql);

                            // Recording only the key columns of the new item in DataSale makes a
                            // later item with the same key in this batch match the Select above
                            // and be skipped.
                            DataRow Row = DataSale.NewRow();
                            Row["SERVERPARTCODE"] = Item.SERVERPARTCODE;
                            Row["SHOPCODE"] = Item.SHOPCODE;
                            Row["MACHINECODE"] = Item.MACHINECODE;
                            Row["ENDDATE"] = Item.ENDDATE;
                            Row["STARTDATE"] = Item.STARTDATE;
                            Row["TRANSFER_FIRSTDATAS"] = Item.TRANSFER_FIRSTDATAS;
                            DataSale.Rows.Add(Row);
                        }
                    }
                }
            }
            return Flag;
        }
        #endregion
        #region 商品销售汇总（老版本）
        /// <summary>
        /// Returns false for blank JSON, a null or empty list, or as soon as one insert affects
        /// zero rows; rows inserted before that point stay in the transaction's work. Returns true
        /// only after all items are handled and the post step runs.
        /// </summary>
        public static bool UploadCommodityOld(Transaction _Transaction, string JsonString)
        {
            bool Flag = false;
            if (string.IsNullOrWhiteSpace(JsonString))
            {
                return Flag;
            }
            List<CommoditySale> Data = JsonHelper.JSONStringToListUTC<CommoditySale>(JsonString);
            if (Data == null || Data.Count == 0)
            {
                return Flag;
            }
            // Same window rule as for transfer sales: nulls are ignored, and a missing or
            // DateTime.MinValue bound becomes the current time.
            DateTime? LastTime = Data.Min(p => p.ENDDATE);
            if (!LastTime.HasValue || LastTime.Value == DateTime.MinValue)
            {
                LastTime = DateTime.Now;
            }
            DateTime? EndTime = Data.Max(p => p.ENDDATE);
            if (!EndTime.HasValue || EndTime.Value == DateTime.MinValue)
            {
                EndTime = DateTime.Now;
            }
            string ServerepartCode = GetServerpartCodeList(Data.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
            DataTable DataSale = GetCommoditySaleData(_Transaction, ServerepartCode, LastTime.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndTime.Value.ToString("yyyy/MM/dd HH:mm:ss"));
            // One ENDACCOUNT bound to the transaction is reused for every insert in the loop.
            ENDACCOUNT Endaccount = new ENDACCOUNT(_Transaction);
            foreach (CommoditySale Item in Data)
            {
                // The duplicate key here is STARTDATE, ENDDATE, SERVERPARTCODE, SHOPCODE,
                // MACHINECODE and COMMODITY_CODE, so the same commodity in another shop, machine
                // or period is inserted.
                if (DataSale == null || DataSale.Rows.Count == 0
                            || DataSale.Select(" STARTDATE='" + Item.STARTDATE.Value.ToString() + "' and ENDDATE='" + Item.ENDDATE.Value.ToString()
                            + "' and SERVERPARTCODE='" + ToSqlText(Item.SERVERPARTCODE) + "' and SHOPCODE='" + ToSqlText(Item.SHOPCODE) + "' and "
                            + "MACHINECODE='" + ToSqlText(Item.MACHINECODE) + "' and COMMODITY_CODE='" + ToSqlText(Item.COMMODITY_CODE) + "'").Length == 0)
                {
                    // The placeholders carry no quotes; the quoting, TO_DATE wrapping and
                    // ToSqlText escaping are all built into the arguments below.
                    string Sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE(
                            COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,
                            MACHINECODE,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,
                            TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT) 
                        VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12})";
                    // The four numeric values are placed as their ToString text without quotes, so
                    // they must format as SQL numbers.
                    string exeSql = string.Format(Sql, Item.COMMODITYSALE_ID.ToString(), "TO_DATE('" + Item.STARTDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')",
                                                            "TO_DATE('" + Item.ENDDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')",
                                                            "'" + ToSqlText(Item.SERVERPARTCODE) + "'", "'" + ToSqlText(Item.SHOPCODE) + "'",
                                                            "'" + ToSqlText(Item.MACHINECODE) + "'", "'" + ToSqlText(Item.COMMODITY_TYPE) + "'",
                                                            "'" + ToSqlText(Item.COMMODITY_CODE) + "'", "'" + ToSqlText(Item.COMMODITY_NAME) + "'",
                                                            Item.TICKETCOUNT.ToString(), Item.TOTALCOUNT.ToString(),
                                                            Item.TOTALSELLAMOUNT.ToString(), Item.TOTALOFFAMOUNT.ToString());

                    // Zero affected rows ends the whole upload with false, skips the rest of the
                    // batch, and skips the post step.
                    if (Endaccount.ExecuteNonQuery(exeSql) == 0)
                    {
                        return Flag;
                    }

                    // The new row keeps later duplicates in the same batch from being inserted a
                    // second time.
                    DataRow Row = DataSale.NewRow();
                    Row["SERVERPARTCODE"] = Item.SERVERPARTCODE;
                    Row["SHOPCODE"] = Item.SHOPCODE;
                    Row["MACHINECODE"] = Item.MACHINECODE;
                    Row["ENDDATE"] = Item.ENDDATE;
                    Row["STARTDATE"] = Item.STARTDATE;
                    Row["COMMODITYSALE_ID"] = Item.COMMODITYSALE_ID;
                    Row["COMMODITY_CODE"] = Item.COMMODITY_CODE;
                    DataSale.Rows.Add(Row);
                }
            }

            // 上传商家端消费记录
            PostCommoditySaleDate(_Transaction, Data);

            // Reached only when every needed insert affected at least one row; the post step above
            // receives the full Data list, including items skipped as already stored.
            return true;
        }
        #endregion
        #region 商品销售汇总（新版本）
        /// <summary>
        /// Same flow and return rules as UploadCommodityOld, but reads CommoditySaleNew items.
        /// Their count and amount fields are mapped into the same T_COMMODITYSALE columns, so a
        /// record sent by either version counts as a duplicate for the other.
        /// </summary>
        public static bool UploadCommodityNew(Transaction _Transaction, string JsonString)
        {
            bool Flag = false;
            if (string.IsNullOrWhiteSpace(JsonString))
            {
                return Flag;
            }
            List<CommoditySaleNew> Data = JsonHelper.JSONStringToListUTC<CommoditySaleNew>(JsonString);
            if (Data == null || Data.Count == 0)
            {
                return Flag;
            }
            DateTime? LastTime = Data.Min(p => p.ENDDATE);
            if (!LastTime.HasValue || LastTime.Value == DateTime.MinValue)
            {
                LastTime = DateTime.Now;
            }
            DateTime? EndTime = Data.Max(p => p.ENDDATE);
            if (!EndTime.HasValue || EndTime.Value == DateTime.MinValue)
            {
                EndTime = DateTime.Now;
            }
            string ServerepartCode = GetServerpartCodeList(Data.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
            // The lookup is the same one the old version uses, over the same table.
            DataTable DataSale = GetCommoditySaleData(_Transaction, ServerepartCode, LastTime.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndTime.Value.ToString("yyyy/MM/dd HH:mm:ss"));
            ENDACCOUNT Endaccount = new ENDACCOUNT(_Transaction);
            foreach (CommoditySaleNew Item in Data)
            {
                if (DataSale == null || DataSale.Rows.Count == 0
                            || DataSale.Select(" STARTDATE='" + Item.STARTDATE.Value.ToString() + "' and ENDDATE = '" + Item.ENDDATE.Value.ToString()
                            + "' and SERVERPARTCODE = '" + ToSqlText(Item.SERVERPARTCODE) + "' and SHOPCODE = '" + ToSqlText(Item.SHOPCODE) + "' and "
                            + "MACHINECODE = '" + ToSqlText(Item.MACHINECODE) + "' and COMMODITY_CODE = '" + ToSqlText(Item.COMMODITY_CODE) + "'").Length == 0)
                {
                    string Sql = @"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE (
                            COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,SHOPCODE,
                            MACHINECODE,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,
                            TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT) 
                        VALUES ({0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12})";
                    // TICKTE_COUNT, TOTAL_COUNT, TOTAL_AMOUNT and TOTAL_OFFAMOUNT fill
                    // TICKETCOUNT, TOTALCOUNT, TOTALSELLAMOUNT and TOTALOFFAMOUNT in that order.
                    string exeSql = string.Format(Sql, Item.COMMODITYSALE_ID.ToString(), "TO_DATE('" + Item.STARTDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')",
                                                            "TO_DATE('" + Item.ENDDATE.ToString() + "','YYYY/MM/DD HH24:MI:SS')",
                                                            "'" + ToSqlText(Item.SERVERPARTCODE) + "'", "'" + ToSqlText(Item.SHOPCODE) + "'",
                                                            "'" + ToSqlText(Item.MACHINECODE) + "'", "'" + ToSqlText(Item.COMMODITY_TYPE) + "'",
                                                            "'" + ToSqlText(Item.COMMODITY_CODE) + "'", "'" + ToSqlText(Item.COMMODITY_NAME) + "'",
                                                            Item.TICKTE_COUNT.ToString(), Item.TOTAL_COUNT.ToString(),
                                                            Item.TOTAL_AMOUNT.ToString(), Item.TOTAL_OFFAMOUNT.ToString());

                    // As in the old version, a zero count returns false at once and the post step
                    // is not run.
                    if (Endaccount.ExecuteNonQuery(exeSql) == 0)
                    {
                        return Flag;
                    }

                    DataRow Row = DataSale.NewRow();
                    Row["SERVERPARTCODE"] = Item.SERVERPARTCODE;
                    Row["SHOPCODE"] = Item.SHOPCODE;
                    Row["MACHINECODE"] = Item.MACHINECODE;
                    Row["ENDDATE"] = Item.ENDDATE;
                    Row["STARTDATE"] = Item.STARTDATE;
                    Row["COMMODITYSALE_ID"] = Item.COMMODITYSALE_ID;
                    Row["COMMODITY_CODE"] = Item.COMMODITY_CODE;
                    DataSale.Rows.Add(Row);
                }
            }

            // 上传商家端消费记录
            PostCommoditySaleNewDate(_Transaction, Data);

            // The post step above gets the full parsed list, duplicates included.
            return true;
        }
        #endregion
        #region 商品售卖汇总
        /// <summary>
        /// ServerepartCode is pasted raw inside IN (...), so it must already be a valid SQL value
        /// list. A blank LastTime or EndTime drops that bound; with both blank, only the code
        /// filter applies.
        /// </summary>
        public static DataTable GetCommoditySale_Extra(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable DataSale = new DataTable();
            string Sql = "";
            string Where = "";
            Where += " AND SERVERPARTCODE IN (" + ServerepartCode + ")";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Where += " AND ENDDATE >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                Where += " AND ENDDATE <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // The 1 = 1 lets every condition above start with AND no matter which bounds were
            // added; FLAG is selected because the extra upload uses it as part of its key.
            Sql = string.Format(@"SELECT COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,
		            SHOPCODE,MACHINECODE,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,
		            TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,FLAG 
                FROM 
                    HIGHWAY_EXCHANGE.T_COMMODITYSALE_EXTAR 
                WHERE 
                    1 = 1{0}", Where);

            // The empty DataTable created first is replaced by the query result.
            DataSale = new ENDACCOUNT(_Transaction).ExecuteDataTable(Sql);
            return DataSale;
        }

        /// <summary>
        /// Flag is never changed, so a normal return is always true. Its duplicate key adds FLAG to
        /// the commodity key, so the same commodity, shop, machine and period with two different
        /// FLAG values gives two stored rows.
        /// </summary>
        public static bool UploadCommoditySale_Extra(Transaction _Transaction, string JsonString)
        {
            bool Flag = true;
            if (!string.IsNullOrWhiteSpace(JsonString))
            {
                List<CommoditySale_Extra> Data = JsonHelper.JSONStringToListUTC<CommoditySale_Extra>(JsonString);
                if (Data != null && Data.Count > 0)
                {
                    // Same window rule as the other uploads, applied to the extra records'
                    // ENDDATE.
                    DateTime? LastTime = Data.Min(p => p.ENDDATE);
                    if (!LastTime.HasValue || LastTime.Value == DateTime.MinValue)
                    {
                        LastTime = DateTime.Now;
                    }
                    DateTime? EndTime = Data.Max(p => p.ENDDATE);
                    if (!EndTime.HasValue || EndTime.Value == DateTime.MinValue)
                    {
                        EndTime = DateTime.Now;
                    }
                    string ServerepartCode = GetServerpartCodeList(Data.Select(p => p.SERVERPARTCODE).Distinct().ToArray());
                    // Unlike the commodity uploads, the lookup reads T_COMMODITYSALE_EXTAR, so
                    // these records are checked only against each other.
                    DataTable DataSale = GetCommoditySale_Extra(_Transaction, ServerepartCode, LastTime.Value.ToString("yyyy/MM/dd HH:mm:ss"), EndTime.Value.ToString("yyyy/MM/dd HH:mm:ss"));
                    foreach (CommoditySale_Extra Item in Data)
                    {
                        if (DataSale == null || DataSale.Rows.Count == 0
                            || DataSale.Select("SERVERPARTCODE = '" + ToSqlText(Item.SERVERPARTCODE) + "' AND SHOPCODE = '" + ToSqlText(Item.SHOPCODE) +
                                            "' AND MACHINECODE = '" + ToSqlText(Item.MACHINECODE) + "' AND COMMODITY_CODE = '" + ToSqlText(Item.COMMODITY_CODE) +
                                            "' AND FLAG = '" + Item.FLAG + "' AND ENDDATE = '" + Item.ENDDATE.Value.ToString() +
                                            "' AND STARTDATE = '" + Item.STARTDATE.Value.ToString() + "'").Length == 0)
                        {
                            // TICKETCOUNT, TOTALCOUNT, TOTALSELLAMOUNT, TOTALOFFAMOUNT and FLAG
                            // are placed unquoted, so each must format as a SQL number.
                            string Sql = string.Format(@"INSERT INTO HIGHWAY_EXCHANGE.T_COMMODITYSALE_EXTAR (
		                            COMMODITYSALE_ID,STARTDATE,ENDDATE,SERVERPARTCODE,
		                            SHOPCODE,MACHINECODE,COMMODITY_TYPE,COMMODITY_CODE,COMMODITY_NAME,
		                            TICKETCOUNT,TOTALCOUNT,TOTALSELLAMOUNT,TOTALOFFAMOUNT,FLAG) 
					            VALUES ({0},TO_DATE('{1}','YYYY/MM/DD HH24:MI:SS'),TO_DATE('{2}','YYYY/MM/DD HH24:MI:SS'),
                                    '{3}','{4}','{5}','{6}','{7}','{8}',{9},{10},{11},{12},{13})",
                                Item.COMMODITYSALE_ID, Item.STARTDATE, Item.ENDDATE, ToSqlText(Item.SERVERPARTCODE), ToSqlText(Item.SHOPCODE),
                                ToSqlText(Item.MACHINECODE), ToSqlText(Item.COMMODITY_TYPE), ToSqlText(Item.COMMODITY_CODE), ToSqlText(Item.COMMODITY_NAME), Item.TICKETCOUNT,
                                Item.TOTALCOUNT, Item.TOTALSELLAMOUNT, Item.TOTALOFFAMOUNT, Item.FLAG);
                            // The affected-row count is not read here, unlike in the two commodity
                            // uploads, so a zero count does not stop the batch.
                            new ENDACCOUNT(_Transaction).ExecuteNonQuery(Sql);

                            // FLAG is stored in the new row too, because the Select above compares
                            // it.
                            DataRow Row = DataSale.NewRow();
                            Row["SERVERPARTCODE"] = Item.SERVERPARTCODE;
                            Row["SHOPCODE"] = Item.SHOPCODE;
                            Row["MACHINECODE"] = Item.MACHINECODE;
                            Row["ENDDATE"] = Item.ENDDATE;
                            Row["STARTDATE"] = Item.STARTDATE;
                            Row["COMMODITY_CODE"] = Item.COMMODITY_CODE;
                            Row["FLAG"] = Item.FLAG;
                            DataSale.Rows.Add(Row);
                        }
                    }
                }
            }
            return Flag;
        }
        #endregion
        #region 优惠统计
        /// <summary>
        /// Returns promotion records whose SERVERPART_CODE is in the raw list ServerepartCode and
        /// whose PROMOTIONRECORD_DATE lies within the given bounds. A blank bound is left out. The
        /// query runs through a CONSUMPTIONRECORD bound to the passed transaction.
        /// </summary>
        public static DataTable GetPromotionRecord(Transaction _Transaction, string ServerepartCode, string LastTime, string EndTime)
        {
            DataTable DataSale = new DataTable();
            string Sql = "";
            string Where = "";
            Where += " AND SERVERPART_CODE IN (" + ServerepartCode + ")";
            if (!string.IsNullOrWhiteSpace(LastTime))
            {
                Where += " AND PROMOTIONRECORD_DATE >= TO_DATE('" + LastTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            if (!string.IsNullOrWhiteSpace(EndTime))
            {
                Where += " AND PROMOTIONRECORD_DATE <= TO_DATE('" + EndTime + "','YYYY/MM/DD HH24:MI:SS')";
            }
            // Only the code, location, machine and date columns are read.
            Sql = string.Format(@"SELECT PROMOTIONRECORD_CODE,
		            SERVERPART_CODE,SHOPCODE,MACHINECODE,PROMOTIONRECORD_DATE  
                FROM 
                    MEMBERSHIP_STORAGE.T_PROMOTIONRECORD 
                WHERE 
                    1 = 1{0}", Where);
            DataSale = new CONSUMPTIONRECORD(_Transaction).ExecuteDataTable(Sql);
            return DataSale;
        }
        #endregion

        /// <summary>
        /// Null stays null; anything else becomes its string with each single quote doubled, so A'B
        /// becomes A''B. A null placed into string.Format or string concatenation adds nothing, so
        /// a null shop code gives '' in the SQL.
        /// </summary>
        private static string ToSqlText(object Value)
        {
            return Value == null ? null : Value.ToString().Replace("'", "''");
        }
    }
}

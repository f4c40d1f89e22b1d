/*
 * Computes purchase-price statistics and stock balances with SQL run through entity objects bound
 * to the caller's transaction. CalculateDeviate deletes any earlier results for the statistics
 * day. It then derives each raw material's median, average, minimum and maximum unit price over a
 * date window into T_PRICEMEDIUM, and prices each finished instance's lines against those figures
 * into T_PRICEDEVIATE. CalculateSupplierDeviate reads those two tables for the same day, so it
 * only has input after CalculateDeviate has run for that day. It upserts per-supplier monthly
 * totals and per-material price ranks. CalculateCurStock is independent of both: it sums stock-log
 * movements per shop and material into T_RAWMATERIALSTOCK and rolls them up per serverpart into
 * T_CURSERVERPARTSTOCK, with committing left to the caller.
 */
using HZQR.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using SuperMap.RealEstate.ServiceModel;
using SuperMap.RealEstate.SendRec.Storage.Business;
using AlsaRen.Common.Model;
using SuperMap.RealEstate.HighWay.Storage.Business;

namespace AlsaRen.Common.GeneralMethod.SendRec
{
    /// <summary>
    /// Stateless helper: every method creates its own entity objects on the supplied transaction
    /// and works only through SQL strings and in-memory DataTable filters.
    /// </summary>
    public class PriceDeviateHelper
    {
        /// <summary>
        /// Returns true only when the price query finds rows and both insert phases have run;
        /// otherwise it returns false. Even then, the deletes of the day's existing rows have
        /// already been executed. StatisticsDate must be a parseable date because it is parsed
        /// before any check; StartDate and EndDate are optional.
        /// </summary>
        public static bool CalculateDeviate(Transaction transaction, string StartDate, string EndDate, string StatisticsDate)
        {
            PRICEFLUCTUATION PRICEFLUCTUATION = new PRICEFLUCTUATION(transaction);
            // The statistics day is written as yyyyMMdd and compared as a bare eight-digit number,
            // the same key used for PRICEMEDIUM_DATE in every later statement.
            string strSQL = "SELECT 1 FROM T_PRICEMEDIUM WHERE PRICEMEDIUM_DATE = " + DateTime.Parse(StatisticsDate).ToString("yyyyMMdd");
            // Earlier results for the day are removed first, so a rerun replaces them instead of
            // adding a second set. Deviate rows go too because they are built from the medians.
            if (PRICEFLUCTUATION.ExecuteDataTable(strSQL).Rows.Count > 0)
            {
                PRICEFLUCTUATION.ExecuteNonQuery("DELETE FROM T_PRICEMEDIUM WHERE PRICEMEDIUM_DATE = " + DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"));
                PRICEFLUCTUATION.ExecuteNonQuery("DELETE FROM T_PRICEDEVIATE WHERE PRICEMEDIUM_DATE = " + DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"));
            }

            string strWhere = "";
            string strWhere1 = "";
            if (!string.IsNullOrWhiteSpace(StartDate))
            {
                // OPERATE_DATE holds a fourteen-digit yyyyMMddHHmmss number, so the start bound
                // becomes the start day's value with a zero time part, inclusive.
                strWhere += " AND A.OPERATE_DATE >= " + DateTime.Parse(StartDate).ToString("yyyyMMddHHmmss");
            }
            if (!string.IsNullOrWhiteSpace(EndDate))
            {
                // One day is added and the bound is exclusive, so every time on the end day is
                // included: an end day D yields "< (D+1)000000".
                strWhere += " AND A.OPERATE_DATE < " + DateTime.Parse(EndDate).AddDays(1).ToString("yyyyMMddHHmmss");
            }
            COMMODITYTYPE COMMODITYTYPE = new COMMODITYTYPE(transaction);
            // Looks up one commodity type by fixed province and type codes; when it is not found,
            // no type exclusion is added and all types pass.
            COMMODITYTYPE.AddSearchParameter("PROVINCE_CODE", "340000");
            COMMODITYTYPE.AddSearchParameter("COMMODITYTYPE_CODE", "54");
            if(COMMODITYTYPE.Search())
            {
                string ID = COMMODITYTYPE.KeyID;
                // ID starts as the found key and is passed by ref; its value afterwards is spliced
                // into NOT IN, so it must come back as a comma-separated id list.
                COMMODITYTYPE.GetSubCommodityType(ref ID, COMMODITYTYPE.KeyID, "", true);
                strWhere += " AND C.RAWMATERIAL_TYPEID NOT IN (" + ID + ")";
            }

            if (!string.IsNullOrWhiteSpace(StatisticsDate))
            {
                // This is a DataTable.Compute filter, not SQL. It limits the later count and
                // amount sums to rows on the statistics day itself, while the price statistics use
                // the whole window.
                strWhere1 = "OPERATE_DATE >= " + DateTime.Parse(StatisticsDate).ToString("yyyyMMddHHmmss") + " and OPERATE_DATE < " + DateTime.Parse(StatisticsDate).AddDays(1).ToString("yyyyMMddHHmmss");
            }

            // Unit price is total tax price divided by count, rounded to six places. The
            // TOTAL_COUNT <> 0 condition keeps that division defined, a fixed cutoff sets an
            // earliest OPERATE_DATE regardless of StartDate, and only materials in state 1 are
            // read.
            string strSQL1 = @"SELECT 
                    C.RAWMATERIALBASE_ID,C.RAWMATERIAL_TYPEID,
                    C.RAWMATERIAL_NAME,C.RAWMATERIAL_BARCODE,C.RAWMATERIAL_UNIT,
                    ROUND(A.TOTAL_TAXPRICE / A.TOTAL_COUNT,6) AS RAWMATERIAL_PURCHASEPRICE,
                    A.OPERATE_UNIT,A.TOTAL_COUNT,A.TOTAL_TAXPRICE,
                    A.SENDRECPROINST_ID,A.SERVERPART_ID,A.SUPPLIER_ID,A.OPERATE_DATE 
                FROM 
                    SENDREC_STORAGE.T_PRICEFLUCTUATION A,
                    SENDREC_STORAGE.T_RAWMATERIAL B,
                    SENDREC_STORAGE.T_RAWMATERIALBASE C 
                WHERE 
                    A.RAWMATERIAL_ID = B.RAWMATERIAL_ID AND 
                    B.RAWMATERIALBASE_ID = C.RAWMATERIALBASE_ID AND 
                    A.OPERATE_DATE >= 20221201000000 AND 
                    A.TOTAL_COUNT <> 0 AND C.RAWMATERIAL_STATE = 1" + strWhere;

            // When the window has no usable price rows nothing is inserted and the method reports
            // false.
            DataTable dt = PRICEFLUCTUATION.ExecuteDataTable(strSQL1);
            if (dt.Rows.Count > 0)
            {
                // One T_PRICEMEDIUM row is written for each distinct combination of these five
                // columns, not just for each distinct RAWMATERIALBASE_ID.
                DataTable dta = dt.DefaultView.ToTable(true, new string[] { "RAWMATERIALBASE_ID", "RAWMATERIAL_TYPEID", "RAWMATERIAL_NAME", "RAWMATERIAL_BARCODE", "RAWMATERIAL_UNIT" });
                foreach (DataRow dr in dta.Rows)
                {
                    // The filter is set on dt's shared view, so it also narrows the three distinct
                    // counts taken in the insert below to this material. The ascending sort means
                    // the copy handed to getMedian is ordered by unit price.
                    dt.DefaultView.RowFilter = "RAWMATERIALBASE_ID = " + dr["RAWMATERIALBASE_ID"];
                    dt.DefaultView.Sort = "RAWMATERIAL_PURCHASEPRICE";
                    DataTable dtxr = dt.DefaultView.ToTable();
                    string strMedianPrice = CommonHelper.getMedian(dtxr, "RAWMATERIAL_PURCHASEPRICE");
                    // Average is formatted to six decimals to match the precision of the unit
                    // prices it averages.
                    string strAvgPrice = dtxr.Compute("avg(RAWMATERIAL_PURCHASEPRICE)", "").TryParseToDecimal(0).ToString("0.000000");
                    string strMinPrice = dtxr.Compute("min(RAWMATERIAL_PURCHASEPRICE)", "").ToString();
                    string strMaxPrice = dtxr.Compute("max(RAWMATERIAL_PURCHASEPRICE)", "").ToString();
                    // These sums apply the statistics-day filter. When no row of this material
                    // falls on that day, Compute returns DBNull and the string is empty, so the
                    // day's totals can be empty even though the material has window prices.
                    string strTOTALCOUNT = dtxr.Compute("sum(TOTAL_COUNT)", strWhere1).ToString();
                    string strTOTALTAXPRICE = dtxr.Compute("sum(TOTAL_TAXPRICE)", strWhere1).ToString();
                    // The id comes from the table's sequence. Text columns are quoted with single
                    // quotes doubled, and numeric values are inserted unquoted.
                    strSQL1 = @"INSERT INTO SENDREC_STORAGE.T_PRICEMEDIUM (
                            PRICEMEDIUM_ID,PRICEMEDIUM_DATE,RAWMATERIALBASE_ID,RAWMATERIAL_NAME,RAWMATERIAL_BARCODE,
                            RAWMATERIAL_UNIT,RAWMATERIAL_AVGPRICE,RAWMATERIAL_MEDIUMPRICE,RAWMATERIAL_MINPRICE,RAWMATERIAL_MAXPRICE,
                            SERVERPART_COUNT,SUPPLIER_COUNT,BUSINESS_COUNT,STORAGE_OPERATECOUNT,STORAGE_AMOUNT) 
                        VALUES (SENDREC_STORAGE.SEQ_PRICEMEDIUM.NEXTVAL,{0},{1},'{2}','{3}',
                            '{4}',{5},{6},{7},{8},{9},{10},{11},{12},{13})";
                    // Serverpart, supplier and instance counts are distinct values across the
                    // material's whole window. For example, rows with serverparts 5, 5 and 7 give
                    // SERVERPART_COUNT 2.
                    strSQL1 = string.Format(strSQL1, new object[] { DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"), dr["RAWMATERIALBASE_ID"], dr["RAWMATERIAL_NAME"].ToString().Replace("'", "''"), dr["RAWMATERIAL_BARCODE"].ToString().Replace("'", "''"), dr["RAWMATERIAL_UNIT"].ToString().Replace("'", "''"), strAvgPrice,strMedianPrice,strMinPrice,strMaxPrice, dt.DefaultView.ToTable(true, new string[] { "SERVERPART_ID" }).Rows.Count, dt.DefaultView.ToTable(true, new string[] { "SUPPLIER_ID" }).Rows.Count, dt.DefaultView.ToTable(true, new string[] { "SENDRECPROINST_ID" }).Rows.Count, strTOTALCOUNT.TryParseToDecimal(0), strTOTALTAXPRICE.TryParseToDecimal(0) });
                    PRICEFLUCTUATION.ExecuteNonQuery(strSQL1);
                }

                // One deviate row per finished instance, selected by fixed type and state codes,
                // whose finish date falls from one month before the statistics day up to the end
                // of that day and after a fixed cutoff. Each apply line is valued at count times
                // the day's average, median and minimum price, rounded to two places, then summed.
                // For example, 3 units at a median of 1.234567 add 3.70. Only materials that
                // received a median row for this day contribute, because the join requires
                // A.PRICEMEDIUM_DATE to match.
                strSQL1 = @"INSERT INTO SENDREC_STORAGE.T_PRICEDEVIATE (
	                    PRICEDEVIATE_ID,SENDRECPROINST_ID,SENDRECPROINST_CODE,PRICEMEDIUM_DATE,
	                    AVGPRICE_DEVIATE,MEDIUMPRICE_DEVIATE,MINPRICE_DEVIATE,
	                    TOTAL_TAXPRICE,SERVERPART_ID,SERVERPART_NAME,SUPPLIER_ID,SUPPLIER_NAME) 
                    SELECT 
	                    SENDREC_STORAGE.SEQ_PRICEDEVIATE.NEXTVAL,SENDRECPROINST_ID,SENDRECPROINST_CODE,
	                    PRICEMEDIUM_DATE,AVGPRICE_DEVIATE,MEDIUMPRICE_DEVIATE,MINPRICE_DEVIATE,
	                    TOTAL_TAXPRICE,SERVERPART_ID,SERVERPART_NAME,SUPPLIER_ID,SUPPLIER_NAME 
                    FROM (
                        SELECT
	                        B.SENDRECPROINST_ID,B.SENDRECPROINST_CODE,A.PRICEMEDIUM_DATE,
	                        SUM(ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_AVGPRICE,2)) AS AVGPRICE_DEVIATE,
	                        SUM(ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_MEDIUMPRICE,2)) AS MEDIUMPRICE_DEVIATE,
	                        SUM(ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_MINPRICE,2)) AS MINPRICE_DEVIATE,
	                        SUM(C.TOTAL_TAXPRICE) AS TOTAL_TAXPRICE,B.SERVERPART_ID,
                            E.SERVERPART_NAME,B.SUPPLIER_ID,B.SUPPLIER_NAME 
                        FROM 
	                        SENDREC_STORAGE.T_PRICEMEDIUM A,
	                        SENDREC_STORAGE.T_SENDRECPROINST B,
	                        SENDREC_STORAGE.T_APPLYDETAIL C,
	                        SENDREC_STORAGE.T_RAWMATERIAL D,
	                        HIGHWAY_STORAGE.T_SERVERPART E 
                        WHERE 
	                        A.RAWMATERIALBASE_ID = D.RAWMATERIALBASE_ID AND B.SENDRECPROINST_ID = C.SENDRECPROINST_ID AND 
	                        C.RAWMATERIAL_ID = D.RAWMATERIAL_ID AND B.SERVERPART_ID = E.SERVERPART_ID AND 
	                        B.SENDRECPROINST_TYPE = 1000 AND B.SENDRECPROINST_STATE >= 9000 AND 
	                        A.PRICEMEDIUM_DATE = {0} AND C.TOTAL_COUNT <> 0 AND C.PURCHASE_TAXPRICE <> 0 AND 
	                        B.SENDRECPROINST_FINISHDATE >= TO_DATE('2022/12/1','YYYY/MM/DD') AND 
	                        B.SENDRECPROINST_FINISHDATE >= ADD_MONTHS(TO_DATE({0},'YYYY/MM/DD'),-1) AND 
	                        B.SENDRECPROINST_FINISHDATE < TO_DATE({0},'YYYY/MM/DD') + 1
                        GROUP BY 
	                        B.SENDRECPROINST_ID,B.SENDRECPROINST_CODE,B.SERVERPART_ID,
	                        E.SERVERPART_NAME,B.SUPPLIER_ID,B.SUPPLIER_NAME,A.PRICEMEDIUM_DATE 
                    )";
                // All three {0} placeholders receive the same yyyyMMdd day value.
                strSQL1 = string.Format(strSQL1, DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"));
                PRICEFLUCTUATION.ExecuteNonQuery(strSQL1);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when T_PRICEDEVIATE has no rows for the day; otherwise it returns true
        /// even if no supplier ends up written. Rows are keyed by month (yyyyMM), so running it on
        /// several days of one month overwrites the month's figures with the latest run's values.
        /// </summary>
        public static bool CalculateSupplierDeviate(Transaction transaction, string StatisticsDate)
        {
            PRICEFLUCTUATION PRICEFLUCTUATION = new PRICEFLUCTUATION(transaction);

            string strMonth = DateTime.Parse(StatisticsDate).ToString("yyyyMM");
            //获取到部分需要的数据信息
            string strSQL = @"SELECT A.*,B.PASSPORT_NAME 
                FROM SENDREC_STORAGE.T_PRICEDEVIATE A,SENDREC_STORAGE.T_SENDRECPROINST B 
                WHERE A.SENDRECPROINST_ID = B.SENDRECPROINST_ID AND A.PRICEMEDIUM_DATE = " + DateTime.Parse(StatisticsDate).ToString("yyyyMMdd");
            // The day's deviate rows, with the instance's PASSPORT_NAME added, decide which
            // suppliers are processed and supply their serverpart and staff names.
            DataTable dtDevi = PRICEFLUCTUATION.ExecuteDataTable(strSQL);

            // The result columns have no aliases and are read by position. Column 1 is the total
            // tax price. Columns 2 and 3 sum, per line, the smaller of the actual amount and count
            // times the average or median price. Column 4 counts distinct materials, and column 5
            // counts materials where count times median is below the actual amount. For example, 4
            // units at median 2.5 against 12 paid adds 10.00 to column 3 and counts in column 5;
            // against 8 paid, it adds 8 and is not counted.
            strSQL = string.Format(@"SELECT 
                    B.SUPPLIER_ID,SUM(C.TOTAL_TAXPRICE),
                    SUM(CASE WHEN ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_AVGPRICE,2) > C.TOTAL_TAXPRICE 
                        THEN C.TOTAL_TAXPRICE ELSE ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_AVGPRICE,2) END),
                    SUM(CASE WHEN ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_MEDIUMPRICE,2) > C.TOTAL_TAXPRICE 
                        THEN C.TOTAL_TAXPRICE ELSE ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_MEDIUMPRICE,2) END),
                    COUNT(DISTINCT A.RAWMATERIALBASE_ID),
                    COUNT(DISTINCT CASE WHEN ROUND(C.TOTAL_COUNT * A.RAWMATERIAL_MEDIUMPRICE,2) < 
                        C.TOTAL_TAXPRICE THEN A.RAWMATERIALBASE_ID ELSE NULL END) 
                FROM 
	                SENDREC_STORAGE.T_PRICEMEDIUM A,
                    SENDREC_STORAGE.T_PRICEDEVIATE B,
	                SENDREC_STORAGE.T_APPLYDETAIL C,
	                SENDREC_STORAGE.T_RAWMATERIAL D 
                WHERE 
                    A.PRICEMEDIUM_DATE = B.PRICEMEDIUM_DATE AND 
                    B.SENDRECPROINST_ID = C.SENDRECPROINST_ID AND 
                    C.RAWMATERIAL_ID = D.RAWMATERIAL_ID AND 
                    A.RAWMATERIALBASE_ID = D.RAWMATERIALBASE_ID AND 
                    C.TOTAL_COUNT <> 0 AND A.PRICEMEDIUM_DATE = {0} 
                GROUP BY 
                    B.SUPPLIER_ID", DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"));
            DataTable dtSup = PRICEFLUCTUATION.ExecuteDataTable(strSQL);

            // For each merchant, counts state-1 base materials linked to it through
            // T_RTSUPPLIERRAW; column 0 holds the count.
            strSQL = @"SELECT COUNT(1),B.MERCHANTS_ID 
                FROM 
                    SENDREC_STORAGE.T_RAWMATERIALBASE A,
                    HIGHWAY_STORAGE.T_MERCHANTS B 
                WHERE 
                    EXISTS (SELECT 1 FROM SENDREC_STORAGE.T_RTSUPPLIERRAW C,
                            SENDREC_STORAGE.T_RAWMATERIAL D 
                        WHERE A.RAWMATERIALBASE_ID = D.RAWMATERIALBASE_ID AND 
                            B.MERCHANTS_ID = C.SUPPLIER_ID AND 
                            C.RAWMATERIAL_ID = D.RAWMATERIAL_ID) AND 
                    A.RAWMATERIAL_STATE = 1 
                GROUP BY 
                    B.MERCHANTS_ID";
            DataTable dtRawcount = PRICEFLUCTUATION.ExecuteDataTable(strSQL);

            // For each supplier and material, gives the average and highest unit price paid on
            // lines tied to the day's deviate rows, next to that material's median.
            strSQL = string.Format(@"SELECT 
                    ROUND(AVG(C.TOTAL_TAXPRICE / C.TOTAL_COUNT),6) AS AVG_PRICE,
                    ROUND(MAX(C.TOTAL_TAXPRICE / C.TOTAL_COUNT),6) AS MAX_PRICE,
                    A.RAWMATERIAL_MEDIUMPRICE,B.SUPPLIER_ID,D.RAWMATERIALBASE_ID,
                    D.RAWMATERIAL_NAME,D.RAWMATERIAL_BARCODE,D.RAWMATERIAL_UNIT 
                FROM 
	                SENDREC_STORAGE.T_PRICEMEDIUM A,
                    SENDREC_STORAGE.T_PRICEDEVIATE B,
                    SENDREC_STORAGE.T_APPLYDETAIL C,
	                SENDREC_STORAGE.T_RAWMATERIAL D 
                WHERE 
                    A.PRICEMEDIUM_DATE = B.PRICEMEDIUM_DATE AND 
                    B.SENDRECPROINST_ID = C.SENDRECPROINST_ID AND 
                    C.RAWMATERIAL_ID = D.RAWMATERIAL_ID AND 
                    A.RAWMATERIALBASE_ID = D.RAWMATERIALBASE_ID AND 
                    C.TOTAL_COUNT <> 0 AND B.PRICEMEDIUM_DATE = {0} 
                GROUP BY 
                    A.RAWMATERIAL_MEDIUMPRICE,B.SUPPLIER_ID,D.RAWMATERIALBASE_ID,
                    D.RAWMATERIAL_NAME,D.RAWMATERIAL_BARCODE,D.RAWMATERIAL_UNIT", DateTime.Parse(StatisticsDate).ToString("yyyyMMdd"));
            DataTable dtprice = PRICEFLUCTUATION.ExecuteDataTable(strSQL);

            // ToTable fixes the filter and sort into a new table, so only supplier/material pairs
            // whose highest price exceeds the median are ranked and written as goods rows.
            dtprice.DefaultView.RowFilter = "MAX_PRICE > RAWMATERIAL_MEDIUMPRICE";
            dtprice.DefaultView.Sort = "RAWMATERIALBASE_ID,RAWMATERIAL_MEDIUMPRICE desc";
            dtprice = dtprice.DefaultView.ToTable();

            if (dtDevi.Rows.Count > 0)
            {
                // Existing month and goods rows are loaded once before the loop and used only to
                // choose between UPDATE and INSERT. They are not refreshed, which works because
                // each supplier is visited once.
                strSQL = @"SELECT * FROM SENDREC_STORAGE.T_SUPPLIERMONTH WHERE STATISTICS_MONTH = " + DateTime.Parse(StatisticsDate).ToString("yyyyMM");
                DataTable dt = PRICEFLUCTUATION.ExecuteDataTable(strSQL);
                strSQL = @"SELECT * FROM SENDREC_STORAGE.T_SUPPLIERGOODSMONTH WHERE STATISTICS_MONTH = " + DateTime.Parse(StatisticsDate).ToString("yyyyMM");
                DataTable dt2 = PRICEFLUCTUATION.ExecuteDataTable(strSQL);
                // Each distinct supplier among the day's deviate rows is processed once.
                foreach (DataRow drSId in dtDevi.DefaultView.ToTable(true, new string[] { "SUPPLIER_ID" }).Rows)
                {
                    MERCHANTS MarchantsInfo = new MERCHANTS(transaction);
                    // The merchant is looked up by its encrypted id; a supplier without a matching
                    // merchant record gets no month or goods rows.
                    MarchantsInfo.MERCHANTS_ID_Encrypt = drSId[0].ToEncrypt();
                    if (MarchantsInfo.Select())
                    {
                        string strId = "";
                        // Narrowing dtDevi's view to this supplier makes the distinct name lists
                        // below contain only its rows.
                        dtDevi.DefaultView.RowFilter = "SUPPLIER_ID = " + drSId[0];
                        string strServerpartname = "";
                        string strPassportName = "";
                        string strrawCount = "0";
                        foreach (DataRow dr in dtDevi.DefaultView.ToTable(true, new string[] { "SERVERPART_NAME" }).Rows)
                        {
                            // Builds a comma-separated list of distinct names; for example, two
                            // serverparts A and B give "A,B".
                            strServerpartname += (strServerpartname == "" ? "" : ",") + dr[0];
                        }

                        foreach (DataRow dr in dtDevi.DefaultView.ToTable(true, new string[] { "PASSPORT_NAME" }).Rows)
                        {
                            strPassportName += (strPassportName == "" ? "" : ",") + dr[0];
                        }

                        // A merchant with no linked materials keeps the default count "0".
                        if (dtRawcount.Select("MERCHANTS_ID = " + drSId[0]).Length > 0)
                        {
                            strrawCount = dtRawcount.Select("MERCHANTS_ID = " + drSId[0])[0][0].ToString();
                        }

                        // A supplier missing from dtSup has no qualifying apply lines, so nothing
                        // is written for it and its old goods rows are not pruned.
                        if (dtSup.Select("SUPPLIER_ID = " + drSId[0]).Length > 0)
                        {
                            DataRow drS = dtSup.Select("SUPPLIER_ID = " + drSId[0])[0];

                            if (dt.Select("SUPPLIER_ID = " + drSId[0]).Length > 0)
                            {
                                // The existing row's id is kept because the goods rows and the
                                // pruning below are keyed by SUPPLIERMONTH_ID.
                                strId = dt.Select("SUPPLIER_ID = " + drSId[0])[0]["SUPPLIERMONTH_ID"].ToString();
                                strSQL = string.Format(@"UPDATE SENDREC_STORAGE.T_SUPPLIERMONTH 
                                    SET SERVERPART_NAME = '{0}',PURCHASE_STAFF = '{1}',
                                        STORAGE_AMOUNT = {2},STORAGE_AVGAMOUNT = {3},
                                        STORAGE_MEDIUMAMOUNT = {4},SUPPLIER_GOODSCOUNT = {5},
                                        SUPPLIER_GOODSCURCOUNT = {6},SUPPLIER_GOODSMEDIUMCOUNT = {7},
                                        RECORD_DATE = SYSDATE 
                                    WHERE SUPPLIERMONTH_ID = {8}", strServerpartname.Replace("'", "''"), strPassportName.Replace("'", "''"), drS[1], drS[2], drS[3], strrawCount, drS[4], drS[5], strId);
                            }
                            else
                            {
                                // The id is drawn from the sequence before the insert so that the
                                // goods rows written next can reference it.
                                strSQL = @"SELECT SENDREC_STORAGE.SEQ_SUPPLIERMONTH.NEXTVAL FROM DUAL";
                                strId = PRICEFLUCTUATION.ExecuteDataTable(strSQL).Rows[0][0].ToString();
                                // The id is placeholder {13} although it fills the first column.
                                // The name and phone fall back to an empty string when null before
                                // quotes are doubled.
                                strSQL = string.Format(@"INSERT INTO SENDREC_STORAGE.T_SUPPLIERMONTH (
                                        SUPPLIERMONTH_ID,STATISTICS_MONTH,SUPPLIER_ID,SUPPLIER_NAME,SUPPLIER_NATURE,
                                        SUPPLIER_MOBILEPHONE,SERVERPART_NAME,PURCHASE_STAFF,STORAGE_AMOUNT,
                                        STORAGE_AVGAMOUNT,STORAGE_MEDIUMAMOUNT,SUPPLIER_GOODSCOUNT,
                                        SUPPLIER_GOODSCURCOUNT,SUPPLIER_GOODSMEDIUMCOUNT) 
                                    VALUES ({13},{0},{1},'{2}',{3},'{4}','{5}','{6}',{7},{8},{9},{10},{11},{12})"
                                    , strMonth, MarchantsInfo.MERCHANTS_ID, (MarchantsInfo.MERCHANTS_NAME ?? "").Replace("'", "''"), MarchantsInfo.MERCHANTS_NATURE, (MarchantsInfo.MERCHANTS_MOBILEPHONE ?? "").Replace("'", "''")
                                    , strServerpartname.Replace("'", "''"), strPassportName.Replace("'", "''"), drS[1], drS[2], drS[3], strrawCount, drS[4], drS[5], strId);
                            }
                            PRICEFLUCTUATION.ExecuteNonQuery(strSQL);

                            string strRawIDs = "";
                            // Only this supplier's above-median materials are visited.
                            foreach (DataRow dr in dtprice.Select("SUPPLIER_ID = " + drSId[0]))
                            {
                                // Rank is one plus the number of above-median suppliers with a
                                // strictly higher maximum price for the same material. For
                                // example, maxima 9, 7 and 7 rank 1, 2 and 2, so ties share a
                                // rank.
                                int inum = dtprice.Select("RAWMATERIALBASE_ID = " + dr["RAWMATERIALBASE_ID"] + " AND MAX_PRICE > " + dr["MAX_PRICE"]).Length + 1;
                                // Collects the materials written in this run; the delete below
                                // keeps only these.
                                strRawIDs += (strRawIDs == "" ? "" : ",") + dr["RAWMATERIALBASE_ID"];
                                // For a month row inserted in this run, the preloaded dt2 has no
                                // goods rows, so every material is inserted.
                                if (dt2.Select("SUPPLIERMONTH_ID = " + strId + " AND RAWMATERIALBASE_ID = " + dr["RAWMATERIALBASE_ID"]).Length > 0)
                                {
                                    string strIDd = dt2.Select("SUPPLIERMONTH_ID = " + strId + " AND RAWMATERIALBASE_ID = " + dr["RAWMATERIALBASE_ID"])[0]["SUPPLIERGOODSMONTH_ID"].ToString();
                                    strSQL = string.Format(@"UPDATE SENDREC_STORAGE.T_SUPPLIERGOODSMONTH 
                                        SET RAWMATERIAL_AVGPRICE = {0},RAWMATERIAL_MAXPRICE = {1},
                                            RANK_NUM = {2},RECORD_DATE = SYSDATE 
                                        WHERE SUPPLIERGOODSMONTH_ID = {3}", dr["AVG_PRICE"], dr["MAX_PRICE"], inum, strIDd);
                                }
                                else
                                {
                                    strSQL = string.Format(@"INSERT INTO SENDREC_STORAGE.T_SUPPLIERGOODSMONTH (
                                            SUPPLIERGOODSMONTH_ID,SUPPLIERMONTH_ID,STATISTICS_MONTH,
                                            RAWMATERIALBASE_ID,RAWMATERIAL_NAME,RAWMATERIAL_BARCODE,RAWMATERIAL_UNIT,
                                            RAWMATERIAL_AVGPRICE,RAWMATERIAL_MAXPRICE,RANK_NUM) 
                                        VALUES (SENDREC_STORAGE.SEQ_SUPPLIERGOODSMONTH.NEXTVAL,
                                            {0},{1},{2},'{3}','{4}','{5}',{6},{7},{8})",
                                        strId, strMonth, dr["RAWMATERIALBASE_ID"], dr["RAWMATERIAL_NAME"].ToString().Replace("'", "''"),
                                        dr["RAWMATERIAL_BARCODE"].ToString().Replace("'", "''"), dr["RAWMATERIAL_UNIT"].ToString().Replace("'", "''"), dr["AVG_PRICE"], dr["MAX_PRICE"], inum);
                                }
                                PRICEFLUCTUATION.ExecuteNonQuery(strSQL);
                            }
                            // With no above-median materials, all goods rows of this supplier
                            // month are removed; otherwise only those not written in this run are
                            // removed.
                            if (strRawIDs == "")
                            {
                                strSQL = "DELETE FROM T_SUPPLIERGOODSMONTH WHERE SUPPLIERMONTH_ID = " + strId;
                            }
                            else
                            {
                                strSQL = "DELETE FROM T_SUPPLIERGOODSMONTH WHERE SUPPLIERMONTH_ID = " + strId + " AND RAWMATERIALBASE_ID NOT IN (" + strRawIDs + ")";
                            }
                            PRICEFLUCTUATION.ExecuteNonQuery(strSQL);
                        }
                    }
                }
                // Reached whenever the day had deviate rows, regardless of how many suppliers were
                // written.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Both filters are optional comma-separated id lists. Balances are computed shop by shop,
        /// written per shop and material, and summed into one row per serverpart.
        /// </summary>
        public static void CalculateCurStock(Transaction transaction, string SPRegionId, string ServerpartId)
        {
            STOCKLOG STOCKLOG = new STOCKLOG(transaction);

            string strWhere = "";

            if (!string.IsNullOrWhiteSpace(SPRegionId))
            {
                // Every character other than a digit or comma is stripped before splicing, so "12,
                // 34a" becomes "12,34".
                strWhere += " AND A.SPREGIONTYPE_ID IN (" + Regex.Replace(SPRegionId, "[^0-9,]", "") + ")";
            }

            if (!string.IsNullOrWhiteSpace(ServerpartId))
            {
                strWhere += " AND A.SERVERPART_ID IN (" + Regex.Replace(ServerpartId, "[^0-9,]", "") + ")";
            }

            // Selects serverpart and shop pairs under a fixed province code and fixed shop
            // attribute codes, narrowed by the optional filters.
            string strSQL = @"SELECT 
                    A.SERVERPART_ID,B.SERVERPARTSHOP_ID 
                FROM 
                    HIGHWAY_STORAGE.T_SERVERPART A,
                    HIGHWAY_STORAGE.T_SERVERPARTSHOP B 
                WHERE 
                    A.SERVERPART_ID = B.SERVERPART_ID AND A.PROVINCE_CODE = 3544 AND 
                    A.SPREGIONTYPE_ID IS NOT NULL AND B.BUSINESS_TYPE = 1000 AND 
                    B.INSALES_TYPE = 1 AND B.SHOPTRADE NOT IN ('1000')" + strWhere;
            DataTable dtServer = new SERVERPART(transaction).ExecuteDataTable(strSQL);

            // Existing serverpart and shop stock rows are loaded once and used only to choose
            // between INSERT and UPDATE.
            strSQL = "SELECT * FROM SENDREC_STORAGE.T_CURSERVERPARTSTOCK";
            DataTable dtCurSer = STOCKLOG.ExecuteDataTable(strSQL);
            strSQL = "SELECT * FROM SENDREC_STORAGE.T_RAWMATERIALSTOCK";
            DataTable dtRaw = STOCKLOG.ExecuteDataTable(strSQL);
            // CurServerStockModel collects totals over all shops of one serverpart and is created
            // fresh for each serverpart.
            foreach (DataRow dr in dtServer.DefaultView.ToTable(true, new string[] { "SERVERPART_ID" }).Rows)
            {
                CURSERVERPARTSTOCKModel CurServerStockModel = new CURSERVERPARTSTOCKModel();
                CurServerStockModel.SERVERPART_ID = dr[0].TryParseToInt();
                // Set once any shop of this serverpart yields log rows; only then is the
                // serverpart row written.
                bool imark = false;
                foreach (DataRow p in dtServer.Select("SERVERPART_ID = " + dr[0]))
                {
                    // strWhere is rebuilt for each shop, so it now filters the stock log by shop
                    // instead of holding the region and serverpart filter.
                    strWhere = " AND A.SERVERPARTSHOP_ID = " + p["SERVERPARTSHOP_ID"];
                    // The latest qualifying check record sets the start of the log window. With no
                    // such record, the log is read with no date bound at all.
                    DataTable jiuan = new CHECKRAWMATERIAL(transaction).FillDataTable("WHERE CHECK_STATE >= 1 AND CHECK_TYPE IN (1000,3000) AND SERVERPARTSHOP_ID = " + p["SERVERPARTSHOP_ID"]);
                    if (jiuan.Rows.Count > 0)
                    {
                        // Sorting by CHECKDATE descending puts the latest check first. If it does
                        // not parse, Ctime is null, the lifted comparison is false and the fixed
                        // cutoff applies.
                        DateTime? Ctime = jiuan.Select("", "CHECKDATE desc ")[0]["CHECKDATE"].TryParseToDateTime();
                        if (Ctime > DateTime.Parse("2022/11/29"))
                        {
                            // The bound is strict, so entries stamped exactly at the check time
                            // are excluded.
                            strWhere += " AND A.OPERATE_DATE > " + Ctime.Value.ToString("yyyyMMddHHmmss");
                        }
                        else
                        {
                            strWhere += " AND A.OPERATE_DATE >= 20221201000000";
                        }
                    }

                    // The first part sums count and amount per material and type, except for types
                    // 3000 and 5000. The second part sums only the count for type 3000 and leaves
                    // its amount NULL, to be priced below. Both parts use the same shop and date
                    // filter.
                    strSQL = string.Format(@"SELECT 
                            RAWMATERIAL_ID,SERVERPARTSHOP_ID,
                            SUM(OPERATE_COUNT) AS OPERATE_COUNT,
                            SUM(OPERATE_TAXAMOUNT) AS OPERATE_TAXAMOUNT,
                            OPERATE_TYPE 
                        FROM 
                            SENDREC_STORAGE.T_STOCKLOG A 
                        WHERE 
                            OPERATE_TYPE NOT IN (3000,5000){0} 
                        GROUP BY 
                            RAWMATERIAL_ID,SERVERPARTSHOP_ID,OPERATE_TYPE 
                        UNION ALL 
                        SELECT 
                            RAWMATERIAL_ID,SERVERPARTSHOP_ID,
                            SUM(OPERATE_COUNT) AS OPERATE_COUNT,
                            NULL,OPERATE_TYPE 
                        FROM 
                            SENDREC_STORAGE.T_STOCKLOG A 
                        WHERE 
                            OPERATE_TYPE = 3000{0} 
                        GROUP BY 
                            RAWMATERIAL_ID,SERVERPARTSHOP_ID,OPERATE_TYPE", strWhere);
                    DataTable dtLog = STOCKLOG.ExecuteDataTable(strSQL);

                    // Type-3000 amounts come from the prices on type 1000 and 6000 entries of the
                    // same shop and material. Replacing "A." with "B." points the same filter at
                    // the subquery alias.
                    if (dtLog.Select("OPERATE_TYPE = 3000").Length > 0)
                    {
                        strSQL = string.Format(@"SELECT 
                                RAWMATERIAL_ID,PURCHASE_TAXPRICE,MAX(OPERATE_DATE) AS OPERATE_DATE 
                            FROM 
                                SENDREC_STORAGE.T_STOCKLOG A 
                            WHERE 
                                EXISTS (SELECT 1 FROM SENDREC_STORAGE.T_STOCKLOG B 
                                WHERE A.SERVERPARTSHOP_ID = B.SERVERPARTSHOP_ID AND 
                                    A.RAWMATERIAL_ID = B.RAWMATERIAL_ID AND B.OPERATE_TYPE = 3000{0}) AND 
                                A.OPERATE_TYPE IN (1000,6000){1} 
                            GROUP BY 
                                RAWMATERIAL_ID,PURCHASE_TAXPRICE", strWhere.Replace("A.", "B."), strWhere);
                        DataTable dtdt = STOCKLOG.ExecuteDataTable(strSQL);
                        // For each material, the price group with the latest OPERATE_DATE wins;
                        // for example, a count of 4 at price 2.5 gives an amount of 10.00. A
                        // material with no such price keeps a NULL amount.
                        foreach (DataRow p2 in dtLog.Select("OPERATE_TYPE = 3000"))
                        {
                            if (dtdt.Select("RAWMATERIAL_ID = " + p2["RAWMATERIAL_ID"]).Length > 0)
                            {
                                DataRow p3 = dtdt.Select("RAWMATERIAL_ID = " + p2["RAWMATERIAL_ID"], "OPERATE_DATE desc")[0];
                                p2["OPERATE_TAXAMOUNT"] = (p2["OPERATE_COUNT"].TryParseToDouble(0) * p3["PURCHASE_TAXPRICE"].TryParseToDouble(0)).Round(2);
                            }
                        }
                    }

                    if (dtLog.Rows.Count > 0)
                    {
                        // Groups the log rows by type and material and sums them. Field<decimal?>
                        // requires the columns to be decimal, and Sum over nullable values skips
                        // nulls.
                        var sum = from row in dtLog.AsEnumerable()
                                  group row by new { OPERATE_TYPE = row.Field<Nullable<Decimal>>("OPERATE_TYPE"), RAWMATERIAL_ID = row.Field<Nullable<Decimal>>("RAWMATERIAL_ID") } into g
                                  select new
                                  {
                                      g.Key.OPERATE_TYPE,
                                      g.Key.RAWMATERIAL_ID,
                                      OPERATE_COUNT = g.Sum(n => n.Field<Nullable<Decimal>>("OPERATE_COUNT")),
                                      OPERATE_TAXAMOUNT = g.Sum(n => n.Field<Nullable<Decimal>>("OPERATE_TAXAMOUNT"))
                                  };

                        if (sum.ToList().Count > 0)
                        {
                            imark = true;
                            foreach (DataRow drRawMaterialID in dtLog.DefaultView.ToTable(true, new string[] { "RAWMATERIAL_ID" }).Rows)
                            {
                                RAWMATERIALSTOCKModel rawmaterialStockModel = new RAWMATERIALSTOCKModel();

                                // Each type fills its own pair of fields, and type 3000 and 4000
                                // values are sign-flipped. Any type not in the switch is ignored.
                                sum.ToList().FindAll(o => o.RAWMATERIAL_ID == drRawMaterialID[0].TryParseToDecimal(0)).ForEach(q =>
                                {
                                    switch (q.OPERATE_TYPE)
                                    {
                                        case 1000:
                                            rawmaterialStockModel.PURCHASE_COUNT = q.OPERATE_COUNT.TryParseToDouble(0).Round(2);
                                            rawmaterialStockModel.PURCHASE_TOTALTAXPRICE = q.OPERATE_TAXAMOUNT.TryParseToDouble(0).Round(2);
                                            break;
                                        case 3000:
                                            rawmaterialStockModel.RECEIVE_COUNT = q.OPERATE_COUNT.TryParseToDouble(0).Round(2) * -1;
                                            rawmaterialStockModel.RECEIVE_AMOUNT = q.OPERATE_TAXAMOUNT.TryParseToDouble(0).Round(2) * -1;
                                            break;
                                        case 4000:
                                            rawmaterialStockModel.BACK_COUNT = q.OPERATE_COUNT.TryParseToDouble(0).Round(2) * -1;
                                            rawmaterialStockModel.BACK_AMOUNT = q.OPERATE_TAXAMOUNT.TryParseToDouble(0).Round(2) * -1;
                                            break;
                                        case 6000:
                                            rawmaterialStockModel.LAST_OVERPLUSCOUNT = q.OPERATE_COUNT.TryParseToDouble(0).Round(2);
                                            rawmaterialStockModel.LAST_OVERPLUSAMOUNT = q.OPERATE_TAXAMOUNT.TryParseToDouble(0).Round(2);
                                            break;
                                    }
                                });
                                // When net purchase count and receive count are both nonzero, the
                                // unit price becomes net purchase amount divided by net count, and
                                // the receive amount is repriced with it. For example, purchases
                                // of 10 for 25.00 with returns of 2 for 5.00 give (25−5)/(10−2) =
                                // 2.5, so 4 received are worth 10.00.
                                if (rawmaterialStockModel.PURCHASE_COUNT.TryParseToDecimal(0) - rawmaterialStockModel.BACK_COUNT.TryParseToDecimal(0) != 0
                                    && rawmaterialStockModel.RECEIVE_COUNT.TryParseToDecimal(0) != 0)
                                {
                                    rawmaterialStockModel.PURCHASE_TAXPRICE = (rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDouble(0).Round(2)
                                        - rawmaterialStockModel.BACK_AMOUNT.TryParseToDouble(0).Round(2))
                                        / (rawmaterialStockModel.PURCHASE_COUNT.TryParseToDouble(0).Round(2) - rawmaterialStockModel.BACK_COUNT.TryParseToDouble(0).Round(2)).Round(6);

                                    rawmaterialStockModel.RECEIVE_AMOUNT = (rawmaterialStockModel.RECEIVE_COUNT * rawmaterialStockModel.PURCHASE_TAXPRICE).Value.Round(2);
                                }

                                // Remaining stock is purchase minus receive minus back plus the
                                // last remainder; for example, 10 − 4 − 2 + 1 = 5.
                                rawmaterialStockModel.OVERPLUSCOUNT = rawmaterialStockModel.PURCHASE_COUNT.TryParseToDouble(0).Round(2) - rawmaterialStockModel.RECEIVE_COUNT.TryParseToDouble(0).Round(2)
                                    - rawmaterialStockModel.BACK_COUNT.TryParseToDouble(0).Round(2) + rawmaterialStockModel.LAST_OVERPLUSCOUNT.TryParseToDouble(0).Round(2);
                                // A negative remainder means nothing is written for this material
                                // and it is left out of the serverpart totals.
                                if (rawmaterialStockModel.OVERPLUSCOUNT >= 0)
                                {
                                    // With nothing left, the remaining amount is zero and the
                                    // receive amount takes all the money: purchase minus back plus
                                    // the last amount, for example 25 − 5 + 3 = 23.
                                    if (rawmaterialStockModel.OVERPLUSCOUNT.TryParseToDecimal(0) == 0)
                                    {
                                        rawmaterialStockModel.OVERPLUS_AMOUNT = 0;

                                        rawmaterialStockModel.RECEIVE_AMOUNT = rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDouble(0).Round(2)
                                            - rawmaterialStockModel.BACK_AMOUNT.TryParseToDouble(0).Round(2) + rawmaterialStockModel.LAST_OVERPLUSAMOUNT.TryParseToDouble(0).Round(2);
                                    }
                                    else
                                    {
                                        // Otherwise the remaining amount is what the money does
                                        // not cover after receipts, for example 25 − 5 − 10 + 3 =
                                        // 13.
                                        rawmaterialStockModel.OVERPLUS_AMOUNT = rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDouble(0).Round(2)
                                            - rawmaterialStockModel.BACK_AMOUNT.TryParseToDouble(0).Round(2) - rawmaterialStockModel.RECEIVE_AMOUNT.TryParseToDouble(0).Round(2)
                                            + rawmaterialStockModel.LAST_OVERPLUSAMOUNT.TryParseToDouble(0).Round(2);
                                    }

                                    // The upsert decision uses the preloaded table keyed by shop
                                    // and material, and each pair is visited once per run.
                                    if (dtRaw.Select("SERVERPARTSHOP_ID = " + p["SERVERPARTSHOP_ID"] + " AND RAWMATERIAL_ID = " + drRawMaterialID[0]).Length == 0)
                                    {
                                        strSQL = string.Format(@"INSERT INTO SENDREC_STORAGE.T_RAWMATERIALSTOCK (
                                            RAWMATERIALSTOCK_ID,RAWMATERIAL_ID,SERVERPARTSHOP_ID,
                                            PURCHASE_COUNT,PURCHASE_TOTALTAXPRICE,RECEIVE_COUNT,
                                            RECEIVE_AMOUNT,BACK_COUNT,BACK_AMOUNT,LAST_OVERPLUSCOUNT,
                                            LAST_OVERPLUSAMOUNT,OVERPLUSCOUNT,OVERPLUS_AMOUNT) 
                                        VALUES (SENDREC_STORAGE.SEQ_RAWMATERIALSTOCK.NEXTVAL,
                                            {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11})",
                                                 drRawMaterialID[0].TryParseToDecimal(0), p["SERVERPARTSHOP_ID"].TryParseToDecimal(0),
                                                 rawmaterialStockModel.PURCHASE_COUNT.TryParseToDecimal(0), rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDecimal(0),
                                                 rawmaterialStockModel.RECEIVE_COUNT.TryParseToDecimal(0), rawmaterialStockModel.RECEIVE_AMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.BACK_COUNT.TryParseToDecimal(0), rawmaterialStockModel.BACK_AMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.LAST_OVERPLUSCOUNT.TryParseToDecimal(0), rawmaterialStockModel.LAST_OVERPLUSAMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.OVERPLUSCOUNT.TryParseToDecimal(0), rawmaterialStockModel.OVERPLUS_AMOUNT.TryParseToDecimal(0));
                                    }
                                    else
                                    {
                                        string strID = dtRaw.Select("SERVERPARTSHOP_ID = " + p["SERVERPARTSHOP_ID"] + " AND RAWMATERIAL_ID = " + drRawMaterialID[0])[0]["RAWMATERIALSTOCK_ID"].ToString();
                                        strSQL = string.Format(@"UPDATE SENDREC_STORAGE.T_RAWMATERIALSTOCK 
                                        SET 
                                            PURCHASE_COUNT = {0},PURCHASE_TOTALTAXPRICE = {1},
                                            RECEIVE_COUNT ={2},RECEIVE_AMOUNT = {3},
                                            BACK_COUNT = {4},BACK_AMOUNT = {5},
                                            LAST_OVERPLUSCOUNT = {6},LAST_OVERPLUSAMOUNT = {7},
                                            OVERPLUSCOUNT = {8},OVERPLUS_AMOUNT = {9},RECORD_DATE = SYSDATE 
                                        WHERE 
                                            RAWMATERIALSTOCK_ID = {10}",
                                                 rawmaterialStockModel.PURCHASE_COUNT.TryParseToDecimal(0), rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDecimal(0),
                                                 rawmaterialStockModel.RECEIVE_COUNT.TryParseToDecimal(0), rawmaterialStockModel.RECEIVE_AMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.BACK_COUNT.TryParseToDecimal(0), rawmaterialStockModel.BACK_AMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.LAST_OVERPLUSCOUNT.TryParseToDecimal(0), rawmaterialStockModel.LAST_OVERPLUSAMOUNT.TryParseToDecimal(0),
                                                 rawmaterialStockModel.OVERPLUSCOUNT.TryParseToDecimal(0), rawmaterialStockModel.OVERPLUS_AMOUNT.TryParseToDecimal(0), strID);
                                    }
                                    STOCKLOG.ExecuteNonQuery(strSQL);
                                    // Each total is rounded to two places after every addition, so
                                    // the serverpart figures are sums of rounded shop and material
                                    // values.
                                    CurServerStockModel.PURCHASE_COUNT = ((CurServerStockModel.PURCHASE_COUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.PURCHASE_COUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.PURCHASE_TOTALTAXPRICE = ((CurServerStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.RECEIVE_COUNT = ((CurServerStockModel.RECEIVE_COUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.RECEIVE_COUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.RECEIVE_AMOUNT = ((CurServerStockModel.RECEIVE_AMOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.RECEIVE_AMOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.BACK_COUNT = ((CurServerStockModel.BACK_COUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.BACK_COUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.BACK_AMOUNT = ((CurServerStockModel.BACK_AMOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.BACK_AMOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.LAST_OVERPLUSCOUNT = ((CurServerStockModel.LAST_OVERPLUSCOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.LAST_OVERPLUSCOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.LAST_OVERPLUSAMOUNT = ((CurServerStockModel.LAST_OVERPLUSAMOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.LAST_OVERPLUSAMOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.OVERPLUSCOUNT = ((CurServerStockModel.OVERPLUSCOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.OVERPLUSCOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                    CurServerStockModel.OVERPLUS_AMOUNT = ((CurServerStockModel.OVERPLUS_AMOUNT.TryParseToDouble(0).Round(2)) + rawmaterialStockModel.OVERPLUS_AMOUNT.TryParseToDouble(0).Round(2)).Round(2);
                                }
                            }
                        }
                    }
                }

                // The row is written once any shop had log rows, even if every material was
                // skipped for a negative remainder; in that case the totals hold nothing
                // accumulated.
                if (imark)
                {
                    // Insert or update is chosen against the preloaded serverpart stock rows,
                    // keyed by SERVERPART_ID.
                    if (dtCurSer.Select("SERVERPART_ID = " + dr[0]).Length == 0)
                    {
                        strSQL = string.Format(@"INSERT INTO SENDREC_STORAGE.T_CURSERVERPARTSTOCK (
                                CURSERVERPARTSTOCK_ID,SERVERPART_ID,PURCHASE_COUNT,PURCHASE_TOTALTAXPRICE,
                                RECEIVE_COUNT,RECEIVE_AMOUNT,BACK_COUNT,BACK_AMOUNT,
                                LAST_OVERPLUSCOUNT,LAST_OVERPLUSAMOUNT,OVERPLUSCOUNT,OVERPLUS_AMOUNT) 
                            VALUES (SENDREC_STORAGE.SEQ_CURSERVERPARTSTOCK.NEXTVAL,
                                {0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10})",
                                 CurServerStockModel.SERVERPART_ID.TryParseToDecimal(0), CurServerStockModel.PURCHASE_COUNT.TryParseToDecimal(0), CurServerStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDecimal(0),
                                 CurServerStockModel.RECEIVE_COUNT.TryParseToDecimal(0), CurServerStockModel.RECEIVE_AMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.BACK_COUNT.TryParseToDecimal(0), CurServerStockModel.BACK_AMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.LAST_OVERPLUSCOUNT.TryParseToDecimal(0), CurServerStockModel.LAST_OVERPLUSAMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.OVERPLUSCOUNT.TryParseToDecimal(0), CurServerStockModel.OVERPLUS_AMOUNT.TryParseToDecimal(0));
                    }
                    else
                    {
                        string strID = dtCurSer.Select("SERVERPART_ID = " + dr[0])[0]["CURSERVERPARTSTOCK_ID"].ToString();
                        strSQL = string.Format(@"UPDATE SENDREC_STORAGE.T_CURSERVERPARTSTOCK 
                            SET 
                                PURCHASE_COUNT = {0},PURCHASE_TOTALTAXPRICE = {1},
                                RECEIVE_COUNT ={2},RECEIVE_AMOUNT = {3},
                                BACK_COUNT = {4},BACK_AMOUNT = {5},
                                LAST_OVERPLUSCOUNT = {6},LAST_OVERPLUSAMOUNT = {7},
                                OVERPLUSCOUNT = {8},OVERPLUS_AMOUNT = {9},RECORD_DATE = SYSDATE 
                            WHERE 
                                CURSERVERPARTSTOCK_ID = {10}",
                                 CurServerStockModel.PURCHASE_COUNT.TryParseToDecimal(0), CurServerStockModel.PURCHASE_TOTALTAXPRICE.TryParseToDecimal(0),
                                 CurServerStockModel.RECEIVE_COUNT.TryParseToDecimal(0), CurServerStockModel.RECEIVE_AMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.BACK_COUNT.TryParseToDecimal(0), CurServerStockModel.BACK_AMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.LAST_OVERPLUSCOUNT.TryParseToDecimal(0), CurServerStockModel.LAST_OVERPLUSAMOUNT.TryParseToDecimal(0),
                                 CurServerStockModel.OVERPLUSCOUNT.TryParseToDecimal(0), CurServerStockModel.OVERPLUS_AMOUNT.TryParseToDecimal(0), strID);
                    }
                    STOCKLOG.ExecuteNonQuery(strSQL);
                }
            }
        }
    }
}

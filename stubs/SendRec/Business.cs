// Stand-in for the framework's generated table classes of SENDREC_STORAGE (SuperMap.RealEstate.SendRec.Storage.Business).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;
using System.Linq;

namespace SuperMap.RealEstate.SendRec.Storage.Business
{
    public class SENDRECPROINST : TableObject<SENDRECPROINST>
    {
        public SENDRECPROINST() { }
        public SENDRECPROINST(Transaction transaction) : base(transaction) { }
        public SENDRECPROINST(TableObject other) : base(other) { }
        public int? DELIVER_TYPE { get; set; }
        public double? OPERATE_TOTALCOUNT { get; set; }
        public string PASSPORT_NAME { get; set; }
        public string SENDRECPROINST_CODE { get; set; }
        public DateTime? SENDRECPROINST_DATE { get; set; }
        public string SENDRECPROINST_DESC { get; set; }
        public DateTime? SENDRECPROINST_FINISHDATE { get; set; }
        public int? SENDRECPROINST_ID { get; set; }
        public string SENDRECPROINST_NAME { get; set; }
        public int? SENDRECPROINST_STATE { get; set; }
        public int? SENDRECPROINST_TYPE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public int? TARGETSERVERPART_ID { get; set; }
        public int? TARGETSHOP_ID { get; set; }
        public double? TOTAL_COUNT { get; set; }
        public double? TOTAL_PRICE { get; set; }
        public double? TOTAL_TAXPRICE { get; set; }
        /// <summary>
        /// Splits a bill into delivery bills (type 7000, DELIVER_TYPE 2000): one for each supplier of its
        /// lines, pointing back at it through TARGETSERVERPART_ID, with copies of that supplier's lines and
        /// their totals. staffName gets the bill's operator.
        /// </summary>
        public static void CreateDeliverBill(SENDRECPROINST source, ref string staffName)
        {
            staffName = source.PASSPORT_NAME;
            var lines = new APPLYDETAIL(source).FillCollection("WHERE SENDRECPROINST_ID = @id ORDER BY APPLYDETAIL_ID",
                new Dictionary<string, object> { { "id", source.SENDRECPROINST_ID } });
            foreach (var group in lines.GroupBy(l => l.SUPPLIER_ID))
            {
                var bill = new SENDRECPROINST(source);
                bill.CopyFrom(source);
                bill.SENDRECPROINST_TYPE = 7000;
                bill.DELIVER_TYPE = 2000;
                bill.TARGETSERVERPART_ID = source.SENDRECPROINST_ID;
                bill.SUPPLIER_ID = group.Key;
                bill.SUPPLIER_NAME = group.First().SUPPLIER_NAME;
                bill.OPERATE_TOTALCOUNT = Math.Round(group.Sum(l => l.OPERATE_COUNT ?? 0), 2);
                bill.TOTAL_COUNT = Math.Round(group.Sum(l => l.TOTAL_COUNT ?? 0), 2);
                bill.TOTAL_TAXPRICE = Math.Round(group.Sum(l => l.TOTAL_TAXPRICE ?? 0), 2);
                bill.TOTAL_PRICE = Math.Round(group.Sum(l => l.TOTAL_PRICE ?? 0), 2);
                bill.Insert();
                foreach (var line in group)
                {
                    var copy = new APPLYDETAIL(source);
                    copy.CopyFrom(line);
                    copy.SENDRECPROINST_ID = bill.SENDRECPROINST_ID;
                    copy.Insert();
                }
            }
        }
    }

    public class APPLYDETAIL : TableObject<APPLYDETAIL>
    {
        public APPLYDETAIL() { }
        public APPLYDETAIL(Transaction transaction) : base(transaction) { }
        public APPLYDETAIL(TableObject other) : base(other) { }
        public string APPLYDETAIL_DESC { get; set; }
        public int? APPLYDETAIL_ID { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public int? MATERIALFLOW { get; set; }
        public double? OPERATE_COUNT { get; set; }
        public short? OPERATE_UNIT { get; set; }
        public double? PURCHASE_PRICE { get; set; }
        public double? PURCHASE_TAXPRICE { get; set; }
        public string RAWMATERIAL_BARCODE { get; set; }
        public string RAWMATERIAL_CODE { get; set; }
        public int? RAWMATERIAL_ID { get; set; }
        public string RAWMATERIAL_NAME { get; set; }
        public int? RAWMATERIAL_TYPEID { get; set; }
        public string RAWMATERIAL_UNIT { get; set; }
        public int? SENDRECPROINST_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
        public double? TOTAL_COUNT { get; set; }
        public double? TOTAL_PRICE { get; set; }
        public double? TOTAL_TAXPRICE { get; set; }
        public double? UNIT_COUNT { get; set; }
    }

    public class RAWMATERIALBASE : TableObject<RAWMATERIALBASE>
    {
        public RAWMATERIALBASE() { }
        public RAWMATERIALBASE(Transaction transaction) : base(transaction) { }
        public RAWMATERIALBASE(TableObject other) : base(other) { }
        public int? CHECK_STATE { get; set; }
        public short? DELIVER_TYPE { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public int? PROVINCE_ID { get; set; }
        public string RAWMATERIAL_BARCODE { get; set; }
        public string RAWMATERIAL_CODE { get; set; }
        public string RAWMATERIAL_DESC { get; set; }
        public string RAWMATERIAL_NAME { get; set; }
        public double? RAWMATERIAL_PURCHASEPRICE { get; set; }
        public string RAWMATERIAL_RULE { get; set; }
        public short? RAWMATERIAL_STATE { get; set; }
        public int? RAWMATERIAL_TYPEID { get; set; }
        public string RAWMATERIAL_UNIT { get; set; }
        public int? RAWMATERIALBASE_ID { get; set; }
        public double? UNIT_COUNT { get; set; }
        /// <summary>Copies the base raw materials (comma-separated IDs) into their history, the text put before each description.</summary>
        public static void CopyToHis(Transaction transaction, string rawmaterialbaseIds, string descPrefix)
        {
            string ids = RAWMATERIAL.NumberList(rawmaterialbaseIds);
            if (ids == "") return;
            new RAWMATERIALBASE(transaction).ExecuteNonQuery(@"INSERT INTO SENDREC_STORAGE.T_RAWMATERIALBASE_HIS (
                    RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,RAWMATERIAL_CODE,RAWMATERIAL_BARCODE,
                    RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,RAWMATERIAL_PURCHASEPRICE,DUTY_PARAGRAPH,
                    DELIVER_TYPE,CHECK_STATE,PROVINCE_ID,PROVINCE_CODE,RAWMATERIAL_STATE,OPERATE_DATE,RAWMATERIAL_DESC)
                SELECT
                    RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,RAWMATERIAL_CODE,RAWMATERIAL_BARCODE,
                    RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,RAWMATERIAL_PURCHASEPRICE,DUTY_PARAGRAPH,
                    DELIVER_TYPE,CHECK_STATE,PROVINCE_ID,PROVINCE_CODE,RAWMATERIAL_STATE,OPERATE_DATE,@prefix || RAWMATERIAL_DESC
                FROM SENDREC_STORAGE.T_RAWMATERIALBASE WHERE RAWMATERIALBASE_ID IN (" + ids + ")",
                new Dictionary<string, object> { { "prefix", descPrefix ?? "" } });
        }

        /// <summary>The next eight-digit raw-material code of a province: one above the highest numeric code it holds.</summary>
        public string GetRawMaterialCode(int provinceId)
        {
            long highest = 0;
            foreach (DataRow row in ExecuteDataTable("SELECT RAWMATERIAL_CODE FROM SENDREC_STORAGE.T_RAWMATERIALBASE WHERE PROVINCE_ID = @province",
                new Dictionary<string, object> { { "province", provinceId } }).Rows)
            {
                long code;
                if (long.TryParse(row[0].ToString(), out code) && code > highest) highest = code;
            }
            return (highest + 1).ToString().PadLeft(8, '0');
        }

        /// <summary>Carries a base raw material's name, codes, rule, unit and type, and the delivery type given, to the service areas' raw materials made from it.</summary>
        public static void UpdateServerpartInfo(Transaction transaction, string rawmaterialbaseId, short? deliverType)
        {
            var item = new RAWMATERIALBASE(transaction);
            item.RAWMATERIALBASE_ID = int.Parse(rawmaterialbaseId);
            if (!item.Select()) return;
            item.ExecuteNonQuery(@"UPDATE SENDREC_STORAGE.T_RAWMATERIAL SET RAWMATERIAL_NAME = @name, RAWMATERIAL_CODE = @code,
                    RAWMATERIAL_BARCODE = @barcode, RAWMATERIAL_RULE = @rule, RAWMATERIAL_UNIT = @unit, UNIT_COUNT = @unitCount,
                    RAWMATERIAL_TYPEID = @type, DELIVER_TYPE = @deliverType WHERE RAWMATERIALBASE_ID = @id",
                new Dictionary<string, object>
                {
                    { "name", item.RAWMATERIAL_NAME }, { "code", item.RAWMATERIAL_CODE }, { "barcode", item.RAWMATERIAL_BARCODE },
                    { "rule", item.RAWMATERIAL_RULE }, { "unit", item.RAWMATERIAL_UNIT }, { "unitCount", item.UNIT_COUNT },
                    { "type", item.RAWMATERIAL_TYPEID }, { "deliverType", deliverType }, { "id", item.RAWMATERIALBASE_ID }
                });
        }
    }

    public class RAWMATERIAL : TableObject<RAWMATERIAL>
    {
        public RAWMATERIAL() { }
        public RAWMATERIAL(Transaction transaction) : base(transaction) { }
        public RAWMATERIAL(TableObject other) : base(other) { }
        public short? DELIVER_TYPE { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public double? MARKET_PRICE { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public string RAWMATERIAL_BARCODE { get; set; }
        public string RAWMATERIAL_CODE { get; set; }
        public string RAWMATERIAL_DESC { get; set; }
        public int? RAWMATERIAL_ID { get; set; }
        public string RAWMATERIAL_NAME { get; set; }
        public string RAWMATERIAL_RULE { get; set; }
        public short? RAWMATERIAL_STATE { get; set; }
        public int? RAWMATERIAL_TYPEID { get; set; }
        public string RAWMATERIAL_UNIT { get; set; }
        public int? RAWMATERIALBASE_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public double? UNIT_COUNT { get; set; }
        /// <summary>Copies the raw materials (comma-separated IDs) into their history, the text put before each description.</summary>
        public static void CopyToHis(Transaction transaction, string rawmaterialIds, string descPrefix)
        {
            string ids = NumberList(rawmaterialIds);
            if (ids == "") return;
            new RAWMATERIAL(transaction).ExecuteNonQuery(@"INSERT INTO SENDREC_STORAGE.T_RAWMATERIAL_HIS (
                    RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,RAWMATERIAL_CODE,
                    RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                    RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                    DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                    MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                    DUTY_PARAGRAPH,OPERATE_DATE,RAWMATERIAL_DESC)
                SELECT
                    RAWMATERIAL_ID,RAWMATERIALBASE_ID,RAWMATERIAL_TYPEID,RAWMATERIAL_NAME,RAWMATERIAL_CODE,
                    RAWMATERIAL_BARCODE,RAWMATERIAL_RULE,RAWMATERIAL_UNIT,UNIT_COUNT,
                    RAWMATERIAL_PURCHASEPRICE,FLOATING_RATIO,RAWMATERIAL_MAXPRICE,
                    DOWNWARDFLOATING_RATIO,RAWMATERIAL_MINPRICE,SERVERPART_ID,
                    MARKET_PRICE,SUPPLIER_ID,DELIVER_TYPE,RAWMATERIAL_STATE,
                    DUTY_PARAGRAPH,OPERATE_DATE,@prefix || RAWMATERIAL_DESC
                FROM SENDREC_STORAGE.T_RAWMATERIAL WHERE RAWMATERIAL_ID IN (" + ids + ")",
                new Dictionary<string, object> { { "prefix", descPrefix ?? "" } });
        }

        /// <summary>The whole numbers of a comma-separated list, joined by commas ("" when there are none).</summary>
        internal static string NumberList(string list)
        {
            return string.Join(",", (list ?? "").Split(',').Select(v => v.Trim()).Where(v => long.TryParse(v, out _)));
        }
    }

    public class ATTACHMENT : TableObject<ATTACHMENT>
    {
        public ATTACHMENT() { }
        public ATTACHMENT(Transaction transaction) : base(transaction) { }
        public ATTACHMENT(TableObject other) : base(other) { }
        public int? ATTACHMENT_ID { get; set; }
        public string ATTACHMENT_NAME { get; set; }
        public string ATTACHMENT_PATH { get; set; }
        public string ATTACHMENT_URL { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }

    public class OUTCOMMODITY : SuperMap.RealEstate.SendRec.Storage.References.OUTCOMMODITY, BusinessModelLogging<SuperMap.RealEstate.SendRec.Storage.Model.OUTCOMMODITY, SuperMap.RealEstate.SendRec.Storage.References.ServiceClient, SuperMap.RealEstate.SendRec.Storage.Interface.TableSchema_OUTCOMMODITY>
    {
        public OUTCOMMODITY() { }
        public OUTCOMMODITY(Transaction transaction) : base(transaction) { }
        public OUTCOMMODITY(TableObject other) : base(other) { }
    }

    public class STOCKLOG : TableObject<STOCKLOG>
    {
        public STOCKLOG() { }
        public STOCKLOG(Transaction transaction) : base(transaction) { }
        public STOCKLOG(TableObject other) : base(other) { }
        public int? STOCKLOG_ID { get; set; }
        public int? SENDRECPROINST_ID { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public int? RAWMATERIAL_ID { get; set; }
        public string RAWMATERIAL_NAME { get; set; }
        public string RAWMATERIAL_BARCODE { get; set; }
        public int? RAWMATERIAL_TYPEID { get; set; }
        public int? OPERATE_TYPE { get; set; }
        public int? DELIVER_TYPE { get; set; }
        public double? OPERATE_COUNT { get; set; }
        public double? OPERATE_TAXAMOUNT { get; set; }
        public double? OPERATE_AMOUNT { get; set; }
        public double? PURCHASE_TAXPRICE { get; set; }
        public double? PURCHASE_PRICE { get; set; }
        public long? OPERATE_DATE { get; set; }
        public long? RECORD_DATE { get; set; }
        /// <summary>
        /// Logs the stock movement of a bill: one row for each of its lines, with the line's material,
        /// quantity in stock units and amounts, under the bill's type as operation type. Dates are kept
        /// as yyyyMMddHHmmss numbers.
        /// </summary>
        public void AddStockLog(int operateType, int sendrecproinstId, int serverpartshopId, int deliverType, DateTime operateDate)
        {
            var lines = new APPLYDETAIL(this).FillCollection("WHERE SENDRECPROINST_ID = @id ORDER BY APPLYDETAIL_ID",
                new Dictionary<string, object> { { "id", sendrecproinstId } });
            long now = long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            foreach (var line in lines)
            {
                var log = new STOCKLOG(this);
                log.SENDRECPROINST_ID = sendrecproinstId;
                log.SERVERPARTSHOP_ID = serverpartshopId;
                log.RAWMATERIAL_ID = line.RAWMATERIAL_ID;
                log.RAWMATERIAL_NAME = line.RAWMATERIAL_NAME;
                log.RAWMATERIAL_BARCODE = line.RAWMATERIAL_BARCODE;
                log.RAWMATERIAL_TYPEID = line.RAWMATERIAL_TYPEID;
                log.OPERATE_TYPE = operateType;
                log.DELIVER_TYPE = deliverType;
                log.OPERATE_COUNT = line.TOTAL_COUNT;
                log.OPERATE_TAXAMOUNT = line.TOTAL_TAXPRICE;
                log.OPERATE_AMOUNT = line.TOTAL_PRICE;
                log.PURCHASE_TAXPRICE = line.PURCHASE_TAXPRICE;
                log.PURCHASE_PRICE = line.PURCHASE_PRICE;
                log.OPERATE_DATE = long.Parse(operateDate.ToString("yyyyMMddHHmmss"));
                log.RECORD_DATE = now;
                log.Insert();
            }
        }
    }

    public class PRICEFLUCTUATION : TableObject<PRICEFLUCTUATION>
    {
        public PRICEFLUCTUATION() { }
        public PRICEFLUCTUATION(Transaction transaction) : base(transaction) { }
        public PRICEFLUCTUATION(TableObject other) : base(other) { }
        public int? PRICEFLUCTUATION_ID { get; set; }
        public long? FLUCTUATION_STARTDATE { get; set; }
        public long? FLUCTUATION_ENDDATE { get; set; }
        public int? FLUCTUATION_REASON { get; set; }
        public int? RAWMATERIAL_ID { get; set; }
        public string RAWMATERIAL_NAME { get; set; }
        public string RAWMATERIAL_BARCODE { get; set; }
        public int? RAWMATERIAL_TYPEID { get; set; }
        public double? RAWMATERIAL_PURCHASEPRICE { get; set; }
        public double? DUTY_PARAGRAPH { get; set; }
        public short? OPERATE_UNIT { get; set; }
        public double? TOTAL_COUNT { get; set; }
        public double? TOTAL_TAXPRICE { get; set; }
        public string STAFF_NAME { get; set; }
        public long? OPERATE_DATE { get; set; }
        public int? SENDRECPROINST_ID { get; set; }
        public string SENDRECPROINST_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_NAME { get; set; }
        /// <summary>
        /// Records the purchase price of each line of a bill from the day given (yyyyMMdd). The open
        /// record of the same material in the same service area is closed on that day, so each
        /// material's records run from one receipt to the next.
        /// </summary>
        public static void RecordPriceFluctuation(Transaction transaction, int sendrecproinstId, string serverpartName, string date, int fluctuationReason, string person, string operateTime)
        {
            var bill = new SENDRECPROINST(transaction);
            bill.SENDRECPROINST_ID = sendrecproinstId;
            if (!bill.Select()) return;
            long day = long.Parse(date);
            var lines = new APPLYDETAIL(transaction).FillCollection("WHERE SENDRECPROINST_ID = @id ORDER BY APPLYDETAIL_ID",
                new Dictionary<string, object> { { "id", sendrecproinstId } });
            foreach (var line in lines)
            {
                var record = new PRICEFLUCTUATION(transaction);
                record.ExecuteNonQuery("UPDATE SENDREC_STORAGE.T_PRICEFLUCTUATION SET FLUCTUATION_ENDDATE = @day WHERE RAWMATERIAL_ID = @material AND SERVERPART_ID = @serverpart AND FLUCTUATION_ENDDATE IS NULL",
                    new Dictionary<string, object> { { "day", day }, { "material", line.RAWMATERIAL_ID }, { "serverpart", bill.SERVERPART_ID } });
                record.FLUCTUATION_STARTDATE = day;
                record.FLUCTUATION_REASON = fluctuationReason;
                record.RAWMATERIAL_ID = line.RAWMATERIAL_ID;
                record.RAWMATERIAL_NAME = line.RAWMATERIAL_NAME;
                record.RAWMATERIAL_BARCODE = line.RAWMATERIAL_BARCODE;
                record.RAWMATERIAL_TYPEID = line.RAWMATERIAL_TYPEID;
                record.RAWMATERIAL_PURCHASEPRICE = line.TOTAL_COUNT > 0 ? Math.Round((line.TOTAL_TAXPRICE ?? 0) / line.TOTAL_COUNT.Value, 6) : line.PURCHASE_TAXPRICE;
                record.DUTY_PARAGRAPH = line.DUTY_PARAGRAPH;
                record.OPERATE_UNIT = line.OPERATE_UNIT;
                record.TOTAL_COUNT = line.TOTAL_COUNT;
                record.TOTAL_TAXPRICE = line.TOTAL_TAXPRICE;
                record.STAFF_NAME = person;
                record.OPERATE_DATE = long.Parse(operateTime);
                record.SENDRECPROINST_ID = sendrecproinstId;
                record.SENDRECPROINST_CODE = bill.SENDRECPROINST_CODE;
                record.SERVERPART_ID = bill.SERVERPART_ID;
                record.SERVERPART_NAME = serverpartName;
                record.SUPPLIER_ID = line.SUPPLIER_ID ?? bill.SUPPLIER_ID;
                record.SUPPLIER_NAME = string.IsNullOrEmpty(line.SUPPLIER_NAME) ? bill.SUPPLIER_NAME : line.SUPPLIER_NAME;
                record.Insert();
            }
        }
    }

    public class CHECKRAWMATERIAL : TableObject<CHECKRAWMATERIAL>
    {
        public CHECKRAWMATERIAL() { }
        public CHECKRAWMATERIAL(Transaction transaction) : base(transaction) { }
        public CHECKRAWMATERIAL(TableObject other) : base(other) { }
        public int? CHECKRAWMATERIAL_ID { get; set; }
    }

    public class RTSUPPLIERRAW : TableObject<RTSUPPLIERRAW>
    {
        public RTSUPPLIERRAW() { }
        public RTSUPPLIERRAW(Transaction transaction) : base(transaction) { }
        public RTSUPPLIERRAW(TableObject other) : base(other) { }
        public int? RTSUPPLIERRAW_ID { get; set; }
    }
}

namespace SuperMap.RealEstate.SendRec.Storage.References
{
    public abstract class OUTCOMMODITY : TableObject<SuperMap.RealEstate.SendRec.Storage.Business.OUTCOMMODITY>
    {
        protected OUTCOMMODITY() { }
        protected OUTCOMMODITY(Transaction transaction) : base(transaction) { }
        protected OUTCOMMODITY(TableObject other) : base(other) { }
        public int? OUTCOMMODITY_ID { get; set; }
        public string COMMODITY_BARCODE { get; set; }
        public string COMMODITY_CODE { get; set; }
        public int? COMMODITY_ID { get; set; }
        public string COMMODITY_NAME { get; set; }
        public string COMMODITYTYPE_ID { get; set; }
        public int? SERVERPART_ID { get; set; }
    }

    public class ServiceClient
    {
    }
}

namespace SuperMap.RealEstate.SendRec.Storage.Model
{
    public class OUTCOMMODITY
    {
    }
}

namespace SuperMap.RealEstate.SendRec.Storage.Interface
{
    public sealed class TableSchema_OUTCOMMODITY
    {
    }
}

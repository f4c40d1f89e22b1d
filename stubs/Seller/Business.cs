// Stand-in for the framework's generated table classes of SuperMap.RealEstate.Seller.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.Seller.Storage.Business
{
    public partial class GOODSDELIVER : TableObject<GOODSDELIVER>
    {
        public GOODSDELIVER() { }
        public GOODSDELIVER(Transaction transaction) : base(transaction) { }
        public GOODSDELIVER(TableObject other) : base(other) { }
        public int? GOODSDELIVER_ID { get; set; }

        /// <summary>A new delivery code: the date (yyyyMMdd) and the next four-digit serial of the day's codes in the table, which
        /// keeps it unique; the supplier does not change it.</summary>
        public string GetPurchaseStreamCode(int? supplierId)
        {
            return NextDailyCode("GOODSDELIVER_CODE");
        }
    }

    public partial class GOODSDELIVERDETAIL : TableObject<GOODSDELIVERDETAIL>
    {
        public GOODSDELIVERDETAIL() { }
        public GOODSDELIVERDETAIL(Transaction transaction) : base(transaction) { }
        public GOODSDELIVERDETAIL(TableObject other) : base(other) { }
        public int? GOODSDELIVERDETAIL_ID { get; set; }
        public double? DELIVER_COUNT { get; set; }
        public double? DELIVER_PRICE { get; set; }
        public double? DELIVER_SELLPRICE { get; set; }
        public string GOODSDELIVERDETAIL_DESC { get; set; }
        public int? SELLERCOMMODITY_ID { get; set; }
    }

    public partial class PURCHASE : TableObject<PURCHASE>
    {
        public PURCHASE() { }
        public PURCHASE(Transaction transaction) : base(transaction) { }
        public PURCHASE(TableObject other) : base(other) { }
        public int? PURCHASE_ID { get; set; }
        public string PROINST_ENDDATE { get; set; }
        public string PURCHASE_CODE { get; set; }
        public DateTime? PURCHASE_DATE { get; set; }
        public string PURCHASE_DESC { get; set; }
        public string PURCHASE_PERSON { get; set; }
        public int? PURCHASE_STATE { get; set; }
        public int? SELLER_ID { get; set; }
        public int? SUPPLIER_ID { get; set; }

        /// <summary>A new purchase code: the date (yyyyMMdd) and the next four-digit serial of the day's codes in the table, which
        /// keeps it unique; the seller and supplier do not change it.</summary>
        public string GetPurchaseStreamCode(int? sellerId, string supplierId)
        {
            return NextDailyCode("PURCHASE_CODE");
        }
    }

    public partial class ROLEPRICE : TableObject<ROLEPRICE>
    {
        public ROLEPRICE() { }
        public ROLEPRICE(Transaction transaction) : base(transaction) { }
        public ROLEPRICE(TableObject other) : base(other) { }
        public int? ROLEPRICE_ID { get; set; }
    }

    public partial class SELLER : TableObject<SELLER>
    {
        public SELLER() { }
        public SELLER(Transaction transaction) : base(transaction) { }
        public SELLER(TableObject other) : base(other) { }
        public int? SELLER_ID { get; set; }
        /// <summary>SELLER_ID of the seller 万佳, whose purchases the service areas' shops place.</summary>
        public const int 万佳 = 9;
    }

    public partial class SELLERCOMMODITY : TableObject<SELLERCOMMODITY>
    {
        public SELLERCOMMODITY() { }
        public SELLERCOMMODITY(Transaction transaction) : base(transaction) { }
        public SELLERCOMMODITY(TableObject other) : base(other) { }
        public int? SELLERCOMMODITY_ID { get; set; }
    }

    public partial class SELLERPROINST : TableObject<SELLERPROINST>
    {
        public SELLERPROINST() { }
        public SELLERPROINST(Transaction transaction) : base(transaction) { }
        public SELLERPROINST(TableObject other) : base(other) { }
        public int? SELLERPROINST_ID { get; set; }
    }

    public partial class SUPPLIER : TableObject<SUPPLIER>
    {
        public SUPPLIER() { }
        public SUPPLIER(Transaction transaction) : base(transaction) { }
        public SUPPLIER(TableObject other) : base(other) { }
        public int? SUPPLIER_ID { get; set; }
        public string SUPPLIER_MOBILE { get; set; }
        public string SUPPLIER_NAME { get; set; }
    }

    public partial class WAREHOUSE : TableObject<WAREHOUSE>
    {
        public WAREHOUSE() { }
        public WAREHOUSE(Transaction transaction) : base(transaction) { }
        public WAREHOUSE(TableObject other) : base(other) { }
        public int? WAREHOUSE_ID { get; set; }
        public string WAREHOUSE_NAME { get; set; }
    }
}

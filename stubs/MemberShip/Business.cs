// Stand-in for the framework's generated table classes of SuperMap.RealEstate.MemberShip.* (no registry serves them).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.MemberShip.Storage.Business
{
    public partial class COMPANY : TableObject<COMPANY>
    {
        public COMPANY() { }
        public COMPANY(Transaction transaction) : base(transaction) { }
        public COMPANY(TableObject other) : base(other) { }
        public int? COMPANY_ID { get; set; }
    }

    public partial class CONSUMPTIONRECORD : TableObject<CONSUMPTIONRECORD>
    {
        public CONSUMPTIONRECORD() { }
        public CONSUMPTIONRECORD(Transaction transaction) : base(transaction) { }
        public CONSUMPTIONRECORD(TableObject other) : base(other) { }
        public int? CONSUMPTIONRECORD_ID { get; set; }
    }

    public partial class MEMBERSHIP : TableObject<MEMBERSHIP>
    {
        public MEMBERSHIP() { }
        public MEMBERSHIP(Transaction transaction) : base(transaction) { }
        public MEMBERSHIP(TableObject other) : base(other) { }
        public int? MEMBERSHIP_ID { get; set; }
        public double? ACCOUNT_BALANCE { get; set; }
        public int? EXTERNALMEMBER_ID { get; set; }
        public string MEMBERSHIP_CARD { get; set; }
        public int? MEMBERSHIP_COMPANY { get; set; }
        public string MEMBERSHIP_MOBILEPHONE { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
    }

    public partial class PROMOTION : TableObject<PROMOTION>
    {
        public PROMOTION() { }
        public PROMOTION(Transaction transaction) : base(transaction) { }
        public PROMOTION(TableObject other) : base(other) { }
        public int? PROMOTION_ID { get; set; }
    }

    public partial class RECHARGERECORD : TableObject<RECHARGERECORD>
    {
        public RECHARGERECORD() { }
        public RECHARGERECORD(Transaction transaction) : base(transaction) { }
        public RECHARGERECORD(TableObject other) : base(other) { }
        public int? RECHARGERECORD_ID { get; set; }
        public string MACHINECODE { get; set; }
        public string MEMBERSHIP_CARD { get; set; }
        public int? MEMBERSHIP_ID { get; set; }
        public string MEMBERSHIP_NAME { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OPERATE_STATE { get; set; }
        public double? RECODE_AMOUNT { get; set; }
        public DateTime? RECODE_DATE { get; set; }
        public string RECODE_DESC { get; set; }
        public short? RECODE_TYPE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string TICKET_CODE { get; set; }
    }
}

// Stand-in for the framework's generated table classes of HIGHWAY_EXCHANGE (SuperMap.RealEstate.ExchangeData.Business).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.ExchangeData.Business
{
    public class CONFIGURATION : TableObject<CONFIGURATION>
    {
        public CONFIGURATION() { }
        public CONFIGURATION(Transaction transaction) : base(transaction) { }
        public CONFIGURATION(TableObject other) : base(other) { }
        public int? CONFIGURATION_ID { get; set; }
    }

    public class ABNORMALITY : TableObject<ABNORMALITY>
    {
        public ABNORMALITY() { }
        public ABNORMALITY(Transaction transaction) : base(transaction) { }
        public ABNORMALITY(TableObject other) : base(other) { }
        public int? ABNORMALITY_ID { get; set; }
    }

    public class ABNOEMALITYANALYSIS : TableObject<ABNOEMALITYANALYSIS>
    {
        public ABNOEMALITYANALYSIS() { }
        public ABNOEMALITYANALYSIS(Transaction transaction) : base(transaction) { }
        public ABNOEMALITYANALYSIS(TableObject other) : base(other) { }
        public int? ABNOEMALITYANALYSIS_ID { get; set; }
    }

    public class WINSYSTEMLOG : TableObject<WINSYSTEMLOG>
    {
        public WINSYSTEMLOG() { }
        public WINSYSTEMLOG(Transaction transaction) : base(transaction) { }
        public WINSYSTEMLOG(TableObject other) : base(other) { }
        public string ADMINNAME { get; set; }
        public string COMPUTERNAME { get; set; }
        public DateTime? CREATE_DATE { get; set; }
        public int? DATASTATE { get; set; }
        public string LOG_CATEGORY { get; set; }
        public string LOG_ENTRYTYPE { get; set; }
        public string LOG_EVENTID { get; set; }
        public string LOG_INDEX { get; set; }
        public string LOG_MESSAGE { get; set; }
        public DateTime? LOG_TIMEGENERATED { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SERVERSEQUENCE { get; set; }
        public string SHOPCODE { get; set; }
        public string WINSYSTEMLOG_DESC { get; set; }
        public int? WINSYSTEMLOG_ID { get; set; }
    }

    public class SELLDATA : TableObject<SELLDATA>
    {
        public SELLDATA() { }
        public SELLDATA(Transaction transaction) : base(transaction) { }
        public SELLDATA(TableObject other) : base(other) { }
        public int? SELLDATA_ID { get; set; }
    }

    public class MACHINEUSEAG : TableObject<MACHINEUSEAG>
    {
        public MACHINEUSEAG() { }
        public MACHINEUSEAG(Transaction transaction) : base(transaction) { }
        public MACHINEUSEAG(TableObject other) : base(other) { }
        public DateTime? EXPIRY_DATE { get; set; }
        public short? EXPIRY_DAY { get; set; }
        public int? MACHINEBASEINFO_ID { get; set; }
        public string MACHINECODE { get; set; }
        public string MACHINENAME { get; set; }
        public string MACHINEUSEAG_DESC { get; set; }
        public int? MACHINEUSEAG_ID { get; set; }
        public short? MACHINEUSEAG_STATUS { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public DateTime? RENT_DATE { get; set; }
        public short? RENT_REMIND_DAY { get; set; }
        public short? RENTPAY_STATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public DateTime? SETUP_DATE { get; set; }
        public string SHOPCODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public short? USING_TYPE { get; set; }
    }

    public class MACHINEUSEAGERECORD : TableObject<MACHINEUSEAGERECORD>
    {
        public MACHINEUSEAGERECORD() { }
        public MACHINEUSEAGERECORD(Transaction transaction) : base(transaction) { }
        public MACHINEUSEAGERECORD(TableObject other) : base(other) { }
        public DateTime? EXPIRY_DATE { get; set; }
        public int? EXPIRY_DAY { get; set; }
        public int? MACHINEBASEINFO_ID { get; set; }
        public string MACHINECODE { get; set; }
        public string MACHINENAME { get; set; }
        public int? MACHINEUSEAG_STATUS { get; set; }
        public string MACHINEUSEAGERECORD_DESC { get; set; }
        public int? MACHINEUSEAGERECORD_ID { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? OWNERUNIT_ID { get; set; }
        public DateTime? RENT_DATE { get; set; }
        public int? RENT_REMIND_DAY { get; set; }
        public int? RENTPAY_STATE { get; set; }
        public string SERVERPARTCODE { get; set; }
        public DateTime? SETUP_DATE { get; set; }
        public string SHOPCODE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
        public int? USING_TYPE { get; set; }
    }

    public class MACHINEBASEINFO : TableObject<MACHINEBASEINFO>
    {
        public MACHINEBASEINFO() { }
        public MACHINEBASEINFO(Transaction transaction) : base(transaction) { }
        public MACHINEBASEINFO(TableObject other) : base(other) { }
        public string MACHINE_MACADDRESS { get; set; }
        public string MACHINE_SERNO { get; set; }
        public string MACHINEBASEINFO_DESC { get; set; }
        public int? MACHINEBASEINFO_ID { get; set; }
        public short? MACHINEBASEINFO_STATUS { get; set; }
        public DateTime? OPERATE_DATE { get; set; }
        public int? STAFF_ID { get; set; }
        public string STAFF_NAME { get; set; }
    }

    public class MACHINEINFO : TableObject<MACHINEINFO>
    {
        public MACHINEINFO() { }
        public MACHINEINFO(Transaction transaction) : base(transaction) { }
        public MACHINEINFO(TableObject other) : base(other) { }
        public int? MACHINEINFO_ID { get; set; }
    }

    public class EXTRANET : TableObject<EXTRANET>
    {
        public EXTRANET() { }
        public EXTRANET(Transaction transaction) : base(transaction) { }
        public EXTRANET(TableObject other) : base(other) { }
        public int? EXTRANET_ID { get; set; }
        public string EXTRANET_IP { get; set; }
        public string LOGINPORT { get; set; }
        public string LOGPASSWORD { get; set; }
        public string LOGUSERNAME { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string VIDEOIP { get; set; }
        public string VIDEOPORT { get; set; }
    }

    public class EXTRANETDETAIL : TableObject<EXTRANETDETAIL>
    {
        public EXTRANETDETAIL() { }
        public EXTRANETDETAIL(Transaction transaction) : base(transaction) { }
        public EXTRANETDETAIL(TableObject other) : base(other) { }
        public int? EXTRANET_ID { get; set; }
        public string EXTRANETDETAIL_DESC { get; set; }
        public int? EXTRANETDETAIL_ID { get; set; }
        public string LOGINPORT { get; set; }
        public string LOGPASSWORD { get; set; }
        public string LOGUSERNAME { get; set; }
        public int? VEDIO_TYPE { get; set; }
        public string VIDEO_INTRANETIP { get; set; }
        public string VIDEO_PUBLICIP { get; set; }
        public string VIDEOIP { get; set; }
        public string VIDEOPORT { get; set; }
    }

    public class SHOPVIDEO : TableObject<SHOPVIDEO>
    {
        public SHOPVIDEO() { }
        public SHOPVIDEO(Transaction transaction) : base(transaction) { }
        public SHOPVIDEO(TableObject other) : base(other) { }
        public string CHANEL_NAME { get; set; }
        public int? EXTRANETDETAIL_ID { get; set; }
        public string MACHINE_IP { get; set; }
        public string MACHINENAME { get; set; }
        public string SERVERPARTCODE { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPVIDEO_DESC { get; set; }
        public int? SHOPVIDEO_ID { get; set; }
        public string VIDEO_IP { get; set; }
        public string VIDEOPORT { get; set; }
    }

    public class CUSTOMER_ANALYSIS : TableObject<CUSTOMER_ANALYSIS>
    {
        public CUSTOMER_ANALYSIS() { }
        public CUSTOMER_ANALYSIS(Transaction transaction) : base(transaction) { }
        public CUSTOMER_ANALYSIS(TableObject other) : base(other) { }
        public int? CUSTOMER_ANALYSIS_ID { get; set; }
        public string ANALYSIS_CONTENT { get; set; }
        public string KEY_CONTENT { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? STATISTICS_TYPE { get; set; }
    }

    public class YSCOUPONANALYSIS : TableObject<YSCOUPONANALYSIS>
    {
        public YSCOUPONANALYSIS() { }
        public YSCOUPONANALYSIS(Transaction transaction) : base(transaction) { }
        public YSCOUPONANALYSIS(TableObject other) : base(other) { }
        public int? YSCOUPONANALYSIS_ID { get; set; }
        public double? COUPONAMOUNT { get; set; }
        public string COUPONANALYSIS_CODE { get; set; }
        public long? COUPONANALYSIS_DATE { get; set; }
        public string COUPONANALYSIS_DESC { get; set; }
        public short? COUPONANALYSIS_TYPE { get; set; }
        public int? COUPONCOUNT { get; set; }
        public string COUPONNAME { get; set; }
        public double? COUPONTOTALAMOUNT { get; set; }
        public DateTime? DOWNLOAD_DATE { get; set; }
        public string MACHINECODE { get; set; }
        public int? PROVINCE_CODE { get; set; }
        public string SERVERPART_CODE { get; set; }
        public int? SERVERPART_ID { get; set; }
        public string SERVERPART_NAME { get; set; }
        public int? SERVERPARTSHOP_ID { get; set; }
        public string SHOPCODE { get; set; }
        public string SHOPNAME { get; set; }
        public int? TICKETCOUNT { get; set; }
        public double? TOTALAMOUNT { get; set; }
    }

    public class MOBILEPAYCODE : TableObject<MOBILEPAYCODE>
    {
        public MOBILEPAYCODE() { }
        public MOBILEPAYCODE(Transaction transaction) : base(transaction) { }
        public MOBILEPAYCODE(TableObject other) : base(other) { }
        public int? MOBILEPAYCODE_ID { get; set; }
        public string PAYMENT_CHANNEL { get; set; }
    }
}

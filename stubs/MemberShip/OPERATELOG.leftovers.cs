// Stand-in for the framework's MemberShip assemblies: the change log of member rows
// (MEMBERSHIP_STORAGE.T_OPERATELOG) and the code lists (TB_COD_*) that the balance changes use.
using System;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.MemberShip.Storage.Business
{
    public class OPERATELOG : TableObject<OPERATELOG>
    {
        public OPERATELOG() { }
        public OPERATELOG(Transaction transaction) : base(transaction) { }
        public OPERATELOG(TableObject other) : base(other) { }
        public int? OPERATELOG_ID { get; set; }
        public int? CHANGE_TYPE { get; set; }
        public DateTime? OPERATEDATE { get; set; }
        public string OPERATE_DESC { get; set; }
        public int? TABLE_ID { get; set; }
        public string TABLE_NAME { get; set; }
    }
}

namespace SuperMap.RealEstate.MemberShip.Storage.Model
{
    /// <summary>RECHARGERECORD.RECODE_TYPE: 2010 a member's purchase (it may take the balance below zero).</summary>
    public enum TB_COD_BALANCECHANGE_TYPE
    {
        会员消费 = 2010
    }

    /// <summary>RECHARGERECORD.OPERATE_STATE of a purchase, as MemberEnum.BalanceOperateState.消费.</summary>
    public enum TB_COD_OPERATE_RECODE_STATE
    {
        实付金额 = 1000
    }

    /// <summary>OPERATELOG.CHANGE_TYPE of a balance change, as MemberEnum.OperateLogType.余额变化.</summary>
    public enum TB_COD_LOG_CHANGE_TYPE
    {
        删除及修改 = 1000
    }
}

// Stand-in for the membership system's enums (namespace MemberEnum); values follow the literals that the files use for the same codes.
namespace MemberEnum
{
    // MEMBERSHIP_TYPE: 1000 an ordinary member.
    public enum MemberType
    {
        会员 = 1000,
        MemberShip = 会员
    }

    // CONSUMPTIONRECORD_TYPE: mall payments are 3000.
    public enum ConsumptionType
    {
        商城消费 = 3000
    }

    // POINT_TYPE: 1 points gained, 2 points exchanged.
    public enum MemberPointType
    {
        消费赠送 = 1,
        积分兑换 = 2,
        注册赠送 = 3
    }

    public enum PointType
    {
        现加 = 1
    }

    // Result_Code of a balance change.
    public enum BalanceChangeResult
    {
        成功 = 100,
        余额不足 = 300
    }

    public enum MemberRechargeResultCode
    {
        充值成功 = 100,
        充值失败 = 999
    }

    public enum MemberRechargeType
    {
        现金充值 = 1000
    }

    // MEMBERSHIP_STATE of the membership storage.
    public enum MemberShipState
    {
        Normal = 1
    }

    public enum BalanceOperateState
    {
        消费 = 1000
    }

    public enum OperateLogType
    {
        余额变化 = 1000
    }

    // BEHAVIORRECORD_TYPE: 1000 a page visit.
    public enum BehaviorType
    {
        页面访问 = 1000
    }

    // The Redis database that holds the members' cache.
    public enum UserType
    {
        会员 = 3
    }
}

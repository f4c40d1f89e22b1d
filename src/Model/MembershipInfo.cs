/*
 * Holds one member record as a block of private fields followed by properties that each read and
 * write one of them with no checks. Most fields are non-nullable ints and doubles, so a fresh
 * instance reports 0 for every code, balance and point total until set, while only the sex code
 * and the update time use nullable types. Birthday and mobile phone are kept as strings, and
 * nothing here parses or validates them.
 */
using System;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 会员信息类
    /// </summary>
    public class MembershipInfo
    {

        #region Model
        /// <summary>
        /// The fields are grouped ahead of the properties; each is touched only by the property
        /// with the matching name.
        /// </summary>
        private int _membership_vipid;
        private int _company_id;
        private string _company_name;
        private string _company_shortname;
        /// <summary>
        /// Default 0 lies outside the 1 to 4 category codes in the property comment, so an unset
        /// category shows up only as that 0.
        /// </summary>
        private int _membership_type;
        private int _membership_level;
        private string _membership_card;
        /// <summary>
        /// Likewise starts at 0, which is none of the card status codes 1 to 5.
        /// </summary>
        private int _iccard_statue;
        private string _membership_name;
        /// <summary>
        /// Nullable, so an unknown sex is null rather than 0; codes other than 1 and 2 are still
        /// accepted.
        /// </summary>
        private int? _membership_sex;
        /// <summary>
        /// A plain string, so any date format, or none, is accepted and returned unchanged.
        /// </summary>
        private string _membership_birthday;
        private string _membership_mobilephone;
        /// <summary>
        /// Points and balance are doubles, so fractional values are allowed and binary rounding
        /// applies; nothing prevents a negative balance.
        /// </summary>
        private double _membership_point;
        private double _account_balance;
        private string _membership_address;
        private DateTime? _operate_date;
        /// <summary>
        /// Starts at 0, outside the valid and invalid codes 1 and 2.
        /// </summary>
        private int _membership_state;
        private int _externalmember_id;
        /// <summary>
        /// Defaults to 0 like the other unit and company identifiers.
        /// </summary>
        private int _ownerunit_id;
        /// <summary>
        /// 会员Id
        /// </summary>
        public int Membership_VIPID
        {
            set { _membership_vipid = value; }
            get { return _membership_vipid; }
        }
        /// <summary>
        /// 共享平台ID
        /// </summary>
        public int Company_Id
        {
            set { _company_id = value; }
            get { return _company_id; }
        }
        /// <summary>
        /// 共享平台名称
        /// </summary>
        public string Company_Name
        {
            set { _company_name = value; }
            get { return _company_name; }
        }
        /// <summary>
        /// 共享平台简称
        /// </summary>
        public string Company_ShortName
        {
            set { _company_shortname = value; }
            get { return _company_shortname; }
        }
        /// <summary>
        /// 会员类别 1.银卡 2.金卡 3.钻卡 4.积分
        /// </summary>
        public int Membership_Type
        {
            set { _membership_type = value; }
            get { return _membership_type; }
        }
        /// <summary>
        /// 会员等级
        /// </summary>
        public int Membership_Level
        {
            set { _membership_level = value; }
            get { return _membership_level; }
        }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string Membership_Card
        {
            set { _membership_card = value; }
            get { return _membership_card; }
        }
        /// <summary>
        /// IC卡状态 1.正常 2.禁用 3.挂失 4.作废 5.结束
        /// </summary>
        public int ICCard_Statue
        {
            set { _iccard_statue = value; }
            get { return _iccard_statue; }
        }
        /// <summary>
        /// 会员姓名
        /// </summary>
        public string Membership_Name
        {
            set { _membership_name = value; }
            get { return _membership_name; }
        }
        /// <summary>
        /// 会员性别 1.男 2.女
        /// </summary>
        public int? Membership_Sex
        {
            set { _membership_sex = value; }
            get { return _membership_sex; }
        }
        /// <summary>
        /// 会员生日
        /// </summary>
        public string Membership_Birthday
        {
            set { _membership_birthday = value; }
            get { return _membership_birthday; }
        }
        /// <summary>
        /// 手机
        /// </summary>
        public string Membership_Mobilephone
        {
            set { _membership_mobilephone = value; }
            get { return _membership_mobilephone; }
        }
        /// <summary>
        /// 会员积分
        /// </summary>
        public double Membership_Point
        {
            set { _membership_point = value; }
            get { return _membership_point; }
        }
        /// <summary>
        /// 账户金额
        /// </summary>
        public double Account_Balance
        {
            set { _account_balance = value; }
            get { return _account_balance; }
        }
        /// <summary>
        /// 联系地址
        /// </summary>
        public string Membership_Address
        {
            set { _membership_address = value; }
            get { return _membership_address; }
        }
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? Operate_Date
        {
            // Not updated by any other setter; a caller must set it when the record changes.
            set { _operate_date = value; }
            get { return _operate_date; }
        }
        /// <summary>
        /// 会员状态 1.有效 2.无效
        /// </summary>
        public int Membership_state
        {
            set { _membership_state = value; }
            get { return _membership_state; }
        }
        /// <summary>
        /// 外部平台会员ID
        /// </summary>
        public int ExternalMember_Id
        {
            set { _externalmember_id = value; }
            get { return _externalmember_id; }
        }
        /// <summary>
        /// 所属单位ID 1.共享平台 2.融易购
        /// </summary>
        public int OwnerUnit_Id
        {
            set { _ownerunit_id = value; }
            get { return _ownerunit_id; }
        }
        #endregion Model
    }
}

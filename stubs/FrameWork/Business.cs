// Stand-in for the framework's user classes (SuperMap.RealEstate.FrameWork.Business, SuperMap.RealEstate.FrameWork.Permission.Business).
using System;
using System.Collections.Generic;
using System.Data;
using SuperMap.RealEstate.ServiceModel;

namespace SuperMap.RealEstate.FrameWork.Business
{
    public class User : TableObject<User>
    {
        public User() { }
        public User(Transaction transaction) : base(transaction) { }
        public User(TableObject other) : base(other) { }
        public int? User_ID { get; set; }
        public string User_Name { get; set; }
        public string User_Passport { get; set; }
        public int? UserType_ID { get; set; }
        public string User_ID_Encrypt { set { SetEncryptedKey(value); } }
    }

    public class UserType : TableObject<UserType>
    {
        public UserType() { }
        public UserType(Transaction transaction) : base(transaction) { }
        public UserType(TableObject other) : base(other) { }
        public int? UserType_ID { get; set; }
        public string UserType_Name { get; set; }
    }
}

namespace SuperMap.RealEstate.FrameWork.Permission.Business
{
    [Table("MOBILESERVICE_PLATFORM.T_RTPASSPORTINFO")]
    public class RTPASSPORTINFO : TableObject<RTPASSPORTINFO>
    {
        public RTPASSPORTINFO() { }
        public RTPASSPORTINFO(Transaction transaction) : base(transaction) { }
        public RTPASSPORTINFO(TableObject other) : base(other) { }
        public int? RTPASSPORTINFO_ID { get; set; }
        public int? USER_ID { get; set; }
        public string USER_NAME { get; set; }
        public string USER_PASSPORT { get; set; }
    }
}

namespace SuperMap.RealEstate.FrameWork.Interface
{
    public sealed class TableSchema_User
    {
        public const string USER_MOBILEPHONE = "USER_MOBILEPHONE";
    }
}

namespace SuperMap.RealEstate.FrameWork.Permission.Interface
{
    public sealed class TableSchema_RTPASSPORTINFO
    {
        public const string MEMBERSHIP_ID = "MEMBERSHIP_ID";
        public const string PROVINCE_CODE = "PROVINCE_CODE";
    }
}

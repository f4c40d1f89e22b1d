/*
 * Carries a signed-in user's details as plain data: account and password, a numeric and an
 * encrypted id, and profile text. It also holds province, owner unit, supplier and BusinessMan ids
 * with names, scope strings for cities, service areas and shops, flags, message counts and a tree
 * of menu modules. Each property wraps a private field; some setters store only when the value
 * changes and others assign directly, and since none raises an event both kinds behave the same.
 * No member checks, derives or links values, so callers fill the object and read it back in any
 * order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace AlsaRen.Common.Model
{
    /// <summary>
    /// No constructor is declared, so a new instance has only the two field initializers applied:
    /// EnabledRepeat is false and UserModuleList is an empty list, while every other field starts
    /// null.
    /// </summary>
    public class PassportInfo
    {
        private string _UserName;
        /// <summary>
        /// 登录账号
        /// </summary>
        [DataMember]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                if (_UserName != value)
                {
                    _UserName = value;
                }
            }
        }
        /// <summary>
        /// Stored and returned exactly as given; the class applies no transformation or comparison
        /// to it, so whatever form the caller passes is what the getter returns.
        /// </summary>
        private string _UserPassWord;
        /// <summary>
        /// 登录密码
        /// </summary>
        [DataMember]
        public string UserPassWord
        {
            get
            {
                return _UserPassWord;
            }
            set
            {
                if (_UserPassWord != value)
                {
                    _UserPassWord = value;
                }
            }
        }

        /// <summary>
        /// ID and ID_Encrypted are independent: setting one neither updates nor checks the other,
        /// so a caller that changes one leaves the other holding its earlier value.
        /// </summary>
        private int? _ID;
        /// <summary>
        /// 用户ID
        /// </summary>
        [DataMember]
        public int? ID
        {
            get
            {
                return _ID;
            }
            set
            {
                if (_ID != value)
                {
                    _ID = value;
                }
            }
        }

        private string _ID_Encrypted;
        /// <summary>
        /// 用户加密ID
        /// </summary>
        [DataMember]
        public string ID_Encrypted
        {
            get
            {
                return _ID_Encrypted;
            }
            set
            {
                if (_ID_Encrypted != value)
                {
                    _ID_Encrypted = value;
                }
            }
        }

        private string _Name;
        /// <summary>
        /// 姓名
        /// </summary>
        [DataMember]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                }
            }
        }

        private string _HeadImgUrl;
        /// <summary>
        /// 头像
        /// </summary>
        [DataMember]
        public string HeadImgUrl
        {
            get
            {
                return _HeadImgUrl;
            }
            set
            {
                if (_HeadImgUrl != value)
                {
                    _HeadImgUrl = value;
                }
            }
        }

        private string _DepartmentName;
        /// <summary>
        /// 所在部门
        /// </summary>
        [DataMember]
        public string DepartmentName
        {
            get
            {
                return _DepartmentName;
            }
            set
            {
                if (_DepartmentName != value)
                {
                    _DepartmentName = value;
                }
            }
        }

        /// <summary>
        /// Stored as given; no format, length or digit check runs here.
        /// </summary>
        private string _UserMobilephone;
        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember]
        public string UserMobilephone
        {
            get
            {
                return _UserMobilephone;
            }
            set
            {
                if (_UserMobilephone != value)
                {
                    _UserMobilephone = value;
                }
            }
        }

        private string _ProvinceCode;
        /// <summary>
        /// 省份编号
        /// </summary>
        [DataMember]
        public string ProvinceCode
        {
            get
            {
                return _ProvinceCode;
            }
            set
            {
                if (_ProvinceCode != value)
                {
                    _ProvinceCode = value;
                }
            }
        }

        private string _ProvinceUnit;
        /// <summary>
        /// 省份单位
        /// </summary>
        [DataMember]
        public string ProvinceUnit
        {
            get
            {
                return _ProvinceUnit;
            }
            set
            {
                if (_ProvinceUnit != value)
                {
                    _ProvinceUnit = value;
                }
            }
        }

        /// <summary>
        /// Lifted int? comparison treats null and 0 as distinct, so setting 0 after null stores 0
        /// and HasValue becomes true, which readers testing only for null will see as a real unit
        /// id.
        /// </summary>
        private int? _OwnerUnitId;
        /// <summary>
        /// 所属公司编号
        /// </summary>
        [DataMember]
        public int? OwnerUnitId
        {
            get
            {
                return _OwnerUnitId;
            }
            set
            {
                if (_OwnerUnitId != value)
                {
                    _OwnerUnitId = value;
                }
            }
        }

        private string _OwnerUnitName;
        /// <summary>
        /// 所属公司名称
        /// </summary>
        [DataMember]
        public string OwnerUnitName
        {
            get
            {
                return _OwnerUnitName;
            }
            set
            {
                if (_OwnerUnitName != value)
                {
                    _OwnerUnitName = value;
                }
            }
        }

        private int? _SupplierID;
        /// <summary>
        /// 供应商ID
        /// </summary>
        [DataMember]
        public int? SupplierID
        {
            get
            {
                return _SupplierID;
            }
            set
            {
                if (_SupplierID != value)
                {
                    _SupplierID = value;
                }
            }
        }

        private string _SupplierName;
        /// <summary>
        /// 供应商名称
        /// </summary>
        [DataMember]
        public string SupplierName
        {
            get
            {
                return _SupplierName;
            }
            set
            {
                if (_SupplierName != value)
                {
                    _SupplierName = value;
                }
            }
        }

        private int? _BusinessManID;
        /// <summary>
        /// 管家ID
        /// </summary>
        [DataMember]
        public int? BusinessManID
        {
            get
            {
                return _BusinessManID;
            }
            set
            {
                if (_BusinessManID != value)
                {
                    _BusinessManID = value;
                }
            }
        }

        private string _BusinessManName;
        /// <summary>
        /// 管家名称
        /// </summary>
        [DataMember]
        public string BusinessManName
        {
            get
            {
                return _BusinessManName;
            }
            set
            {
                if (_BusinessManName != value)
                {
                    _BusinessManName = value;
                }
            }
        }

        private string _UserToken;
        /// <summary>
        /// 用户标识
        /// </summary>
        [DataMember]
        public string UserToken
        {
            get
            {
                return _UserToken;
            }
            // Unlike the guarded setters above, this one assigns without comparing first. The
            // outcome is the same, because the guard only skips writing an equal value and
            // triggers nothing.
            set
            {
                _UserToken = value;
            }
        }

        /// <summary>
        /// CityAuthority, ServerpartIds and ServerpartShopIds are each one string; the class does
        /// not parse or validate them, so the separator and format are set by the code that fills
        /// them and must be matched by the code that reads them.
        /// </summary>
        private string _CityAuthority;
        /// <summary>
        /// 管辖城市
        /// </summary>
        [DataMember]
        public string CityAuthority
        {
            get
            {
                return _CityAuthority;
            }
            set
            {
                _CityAuthority = value;
            }
        }

        private string _ServerpartIds;
        /// <summary>
        /// 管辖服务中心
        /// </summary>
        [DataMember]
        public string ServerpartIds
        {
            get
            {
                return _ServerpartIds;
            }
            set
            {
                _ServerpartIds = value;
            }
        }

        private string _ServerpartShopIds;
        /// <summary>
        /// 管辖服务网点
        /// </summary>
        [DataMember]
        public string ServerpartShopIds
        {
            get
            {
                return _ServerpartShopIds;
            }
            set
            {
                _ServerpartShopIds = value;
            }
        }

        private int? _SellerId;
        /// <summary>
        /// 管辖经销商（金蝶使用）
        /// </summary>
        [DataMember]
        public int? SellerId
        {
            get
            {
                return _SellerId;
            }
            set
            {
                _SellerId = value;
            }
        }

        private string _WarehouseId;
        /// <summary>
        /// 管辖仓库（金蝶使用）
        /// </summary>
        [DataMember]
        public string WarehouseId
        {
            get
            {
                return _WarehouseId;
            }
            set
            {
                // String inequality here is ordinal, so two ids that differ only by case or
                // whitespace count as different and the new one is stored.
                if (_WarehouseId != value)
                {
                    _WarehouseId = value;
                }
            }
        }

        /// <summary>
        /// Int16? keeps the raw number; the class does not restrict it to the values named in the
        /// summary, so any short, or null, is accepted and returned.
        /// </summary>
        private Int16? _UserPattern;
        /// <summary>
        /// 用户归属（门户系统1,源点金融系统2）
        /// </summary>
        [DataMember]
        public Int16? UserPattern
        {
            get
            {
                return _UserPattern;
            }
            set
            {
                if (_UserPattern != value)
                {
                    _UserPattern = value;
                }
            }
        }

        /// <summary>
        /// The setter takes any Int16? value, including 0 or null, so a reader testing for 1 sees
        /// 0, null and 2 alike as not 1.
        /// </summary>
        private Int16? _SuperAdmin;
        /// <summary>
        /// 是否管理员（1-是   2-否）
        /// </summary>
        [DataMember]
        public Int16? SuperAdmin
        {
            get
            {
                return _SuperAdmin;
            }
            set
            {
                _SuperAdmin = value;
            }
        }

        private int? _TopSystemRoleId;
        /// <summary>
        /// 管理员角色（库管角色）
        /// </summary>
        [DataMember]
        public int? TopSystemRoleId
        {
            get
            {
                return _TopSystemRoleId;
            }
            set
            {
                _TopSystemRoleId = value;
            }
        }

        /// <summary>
        /// The explicit false matches the bool default; this is the only non-nullable field here,
        /// so it always has a value even when never set.
        /// </summary>
        private bool _EnabledRepeat = false;
        /// <summary>
        /// 是否允许重复登陆
        /// </summary>
        [DataMember]
        public bool EnabledRepeat
        {
            get
            {
                return _EnabledRepeat;
            }
            set
            {
                _EnabledRepeat = value;
            }
        }


        /// <summary>
        /// totalCount and unreadCount are independent: the class does not keep unreadCount at or
        /// below totalCount, nor update either from UserModuleList.
        /// </summary>
        private int? _totalCount;
        /// <summary>
        /// 消息总数
        /// </summary>
        [DataMember]
        public int? totalCount
        {
            get
            {
                return _totalCount;
            }
            set
            {
                _totalCount = value;
            }
        }

        private int? _unreadCount;
        /// <summary>
        /// 未读总数
        /// </summary>
        [DataMember]
        public int? unreadCount
        {
            get
            {
                return _unreadCount;
            }
            set
            {
                _unreadCount = value;
            }
        }

        /// <summary>
        /// Starts as an empty list, so a fresh instance can be enumerated or added to without a
        /// null check. The setter stores whatever reference it is given, including null, after
        /// which the getter returns null.
        /// </summary>
        private List<NestingModel<SYSTEMMENUModel>> _UserModuleList = new List<NestingModel<SYSTEMMENUModel>>();
        /// <summary>
        /// 用户模块集合
        /// </summary>
        [DataMember]
        public List<NestingModel<SYSTEMMENUModel>> UserModuleList
        {
            // Each entry is a NestingModel node whose children list has no initializer and may
            // itself be null, so walking the menu tree needs a null check at every level, not just
            // at the top.
            get
            {
                return _UserModuleList;
            }
            // Assigning shares the caller's list rather than copying it, so later adds or removes
            // on that list show through UserModuleList and the reverse.
            set
            {
                _UserModuleList = value;
            }
        }
    }
}

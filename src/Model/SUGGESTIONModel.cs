/*
 * Holds one suggestion or complaint message: the text, the store and member it concerns, the
 * contact details, the replies from the shop manager, supervisor and general manager, and the
 * customer's feedback score. Every property carries [DataMember], so all of them travel when the
 * object is serialized, and the class has no methods or validation. Each property wraps a private
 * field behind a setter that writes only when the new value differs. Nothing else happens on set,
 * so the object behaves like plain fields. Several single values have a string companion whose
 * name ends in S, and the creation time has separate start and end strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// [DataContract] sets no Name or Namespace, so the serialized member names are the property
    /// names themselves. Renaming a property changes the wire format for anything already reading
    /// or writing it. Only members marked [DataMember] are included, and the private backing fields
    /// are not.
    /// </summary>
    [DataContract]
    public class SUGGESTIONModel
    {
        /// <summary>
        /// Nullable, so an unset key reads null rather than 0. Every value-typed member of this
        /// class is nullable in the same way.
        /// </summary>
        private System.Nullable<System.Int32> _SUGGESTION_ID;

        /// <summary>
        /// 服务号留言表主键
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> SUGGESTION_ID
        {
            set
            {
                // On Nullable<int>, != is lifted: null against null counts as equal and skips the
                // write, while null against 5 differs and stores 5. No side effect depends on the
                // check, so skipping an equal write changes nothing observable.
                if (_SUGGESTION_ID != value)
                {
                    _SUGGESTION_ID = value;
                }
            }
            // Returns the stored value as it is, with no default filled in when it is null.
            get { return _SUGGESTION_ID; }
        }

        /// <summary>
        /// A short-typed category code. The summary lists 0 and 1, but the setter accepts any Int16
        /// or null, so other values pass through unchecked.
        /// </summary>
        private System.Nullable<System.Int16> _SUGGESTION_TYPE;

        /// <summary>
        /// 建议类别（0.建议；1.投诉)
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int16> SUGGESTION_TYPE
        {
            set
            {
                if (_SUGGESTION_TYPE != value)
                {
                    _SUGGESTION_TYPE = value;
                }
            }
            get { return _SUGGESTION_TYPE; }
        }

        /// <summary>
        /// A plain string kept beside the typed SUGGESTION_TYPE. The class neither parses it nor
        /// keeps the two in step, so setting one leaves the other unchanged.
        /// </summary>
        private string _SUGGESTION_TYPES;

        /// <summary>
        /// 建议类别s
        /// </summary>
        [DataMember]
        public string SUGGESTION_TYPES
        {
            set
            {
                // For strings, != compares contents, so assigning an equal string held in a
                // different instance keeps the old instance.
                if (_SUGGESTION_TYPES != value)
                {
                    _SUGGESTION_TYPES = value;
                }
            }
            get { return _SUGGESTION_TYPES; }
        }

        /// <summary>
        /// Stored as given, with no trimming or empty check, so an empty string and null remain
        /// distinct values.
        /// </summary>
        private string _WECHAT_OPENID;

        /// <summary>
        /// 微信用户标识OpenId
        /// </summary>
        [DataMember]
        public string WECHAT_OPENID
        {
            set
            {
                if (_WECHAT_OPENID != value)
                {
                    _WECHAT_OPENID = value;
                }
            }
            get { return _WECHAT_OPENID; }
        }

        /// <summary>
        /// Like the other IDs here it is int?, while the Transfer models carry SERVERPART_ID as
        /// decimal?. Moving values between them needs an explicit conversion.
        /// </summary>
        private System.Nullable<System.Int32> _SERVERPART_ID;

        /// <summary>
        /// 子场ID
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> SERVERPART_ID
        {
            set
            {
                if (_SERVERPART_ID != value)
                {
                    _SERVERPART_ID = value;
                }
            }
            get { return _SERVERPART_ID; }
        }

        /// <summary>
        /// Holds all IDs as one string, and this class enforces no separator or format. It is
        /// independent of SERVERPART_ID, so setting either leaves the other as it was.
        /// </summary>
        private string _SERVERPART_IDS;

        /// <summary>
        /// 子场ID所有对象
        /// </summary>
        [DataMember]
        public string SERVERPART_IDS
        {
            set
            {
                if (_SERVERPART_IDS != value)
                {
                    _SERVERPART_IDS = value;
                }
            }
            get { return _SERVERPART_IDS; }
        }

        private string _SERVERPART_CODE;

        /// <summary>
        /// 子场编码
        /// </summary>
        [DataMember]
        public string SERVERPART_CODE
        {
            set
            {
                if (_SERVERPART_CODE != value)
                {
                    _SERVERPART_CODE = value;
                }
            }
            get { return _SERVERPART_CODE; }
        }

        private string _SERVERPART_NAME;

        /// <summary>
        /// 子场名称
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            set
            {
                if (_SERVERPART_NAME != value)
                {
                    _SERVERPART_NAME = value;
                }
            }
            get { return _SERVERPART_NAME; }
        }

        /// <summary>
        /// The store ID is kept apart from SERVERPART_ID, and the model does not check that the
        /// store belongs to that sub-site.
        /// </summary>
        private System.Nullable<System.Int32> _SERVERPARTSHOP_ID;

        /// <summary>
        /// 门店ID
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> SERVERPARTSHOP_ID
        {
            set
            {
                if (_SERVERPARTSHOP_ID != value)
                {
                    _SERVERPARTSHOP_ID = value;
                }
            }
            get { return _SERVERPARTSHOP_ID; }
        }

        private string _SERVERPARTSHOP_IDS;

        /// <summary>
        /// 门店s
        /// </summary>
        [DataMember]
        public string SERVERPARTSHOP_IDS
        {
            set
            {
                if (_SERVERPARTSHOP_IDS != value)
                {
                    _SERVERPARTSHOP_IDS = value;
                }
            }
            get { return _SERVERPARTSHOP_IDS; }
        }

        /// <summary>
        /// SHOPCODE and SHOPNAME are held beside SERVERPARTSHOP_ID, and nothing here keeps them
        /// consistent with it.
        /// </summary>
        private string _SHOPCODE;

        /// <summary>
        /// 店铺编码
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            set
            {
                if (_SHOPCODE != value)
                {
                    _SHOPCODE = value;
                }
            }
            get { return _SHOPCODE; }
        }

        private string _SHOPNAME;

        /// <summary>
        /// 店铺名称
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            set
            {
                if (_SHOPNAME != value)
                {
                    _SHOPNAME = value;
                }
            }
            get { return _SHOPNAME; }
        }

        /// <summary>
        /// The summary describes client areas coded 1 to 3, while the name says province. The
        /// setter accepts any int or null, so neither meaning is enforced here.
        /// </summary>
        private System.Nullable<System.Int32> _PROVINCE_CODE;

        /// <summary>
        ///客户端区域： 1：冷冻; 2：水果生鲜； 3：熟食； 
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> PROVINCE_CODE
        {
            set
            {
                if (_PROVINCE_CODE != value)
                {
                    _PROVINCE_CODE = value;
                }
            }
            get { return _PROVINCE_CODE; }
        }

        private System.Nullable<System.Int32> _MEMBERSHIP_ID;

        /// <summary>
        /// 会员ID
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> MEMBERSHIP_ID
        {
            set
            {
                if (_MEMBERSHIP_ID != value)
                {
                    _MEMBERSHIP_ID = value;
                }
            }
            get { return _MEMBERSHIP_ID; }
        }

        private string _MEMBERSHIP_IDS;

        /// <summary>
        /// 会员IDs
        /// </summary>
        [DataMember]
        public string MEMBERSHIP_IDS
        {
            set
            {
                if (_MEMBERSHIP_IDS != value)
                {
                    _MEMBERSHIP_IDS = value;
                }
            }
            get { return _MEMBERSHIP_IDS; }
        }

        private string _SUGGESTION_NAME;

        /// <summary>
        /// 名字
        /// </summary>
        [DataMember]
        public string SUGGESTION_NAME
        {
            set
            {
                if (_SUGGESTION_NAME != value)
                {
                    _SUGGESTION_NAME = value;
                }
            }
            get { return _SUGGESTION_NAME; }
        }

        /// <summary>
        /// Held as a string, so leading zeros and a country prefix survive. No format or length
        /// check is applied.
        /// </summary>
        private string _PHONE_NUMBER;

        /// <summary>
        /// 手机号码
        /// </summary>
        [DataMember]
        public string PHONE_NUMBER
        {
            set
            {
                if (_PHONE_NUMBER != value)
                {
                    _PHONE_NUMBER = value;
                }
            }
            get { return _PHONE_NUMBER; }
        }

        /// <summary>
        /// Title, reason and content are three independent free-text strings, and no length limit
        /// is set on any of them here.
        /// </summary>
        private string _SUGGESTION_TITLE;

        /// <summary>
        /// 建议标题
        /// </summary>
        [DataMember]
        public string SUGGESTION_TITLE
        {
            set
            {
                if (_SUGGESTION_TITLE != value)
                {
                    _SUGGESTION_TITLE = value;
                }
            }
            get { return _SUGGESTION_TITLE; }
        }

        private string _SUGGESTION_REASON;

        /// <summary>
        /// 建议原因
        /// </summary>
        [DataMember]
        public string SUGGESTION_REASON
        {
            set
            {
                if (_SUGGESTION_REASON != value)
                {
                    _SUGGESTION_REASON = value;
                }
            }
            get { return _SUGGESTION_REASON; }
        }

        /// <summary>
        /// The reply and feedback times are DateTime?, but the creation time and its two bounds are
        /// strings, so the model neither parses nor orders them. Comparing them as text matches
        /// chronological order only if every value uses the same fixed-width format.
        /// </summary>
        private string _SUGGESTION_CREATEDATE;

        /// <summary>
        /// 建议时间
        /// </summary>
        [DataMember]
        public string SUGGESTION_CREATEDATE
        {
            set
            {
                if (_SUGGESTION_CREATEDATE != value)
                {
                    _SUGGESTION_CREATEDATE = value;
                }
            }
            get { return _SUGGESTION_CREATEDATE; }
        }

        /// <summary>
        /// Nothing checks that this start is not after SUGGESTION_CREATEDATE_End, or that either
        /// bound is set.
        /// </summary>
        private string _SUGGESTION_CREATEDATE_Start;

        /// <summary>
        /// 时间类型（建议时间的开始时间）
        /// </summary>
        [DataMember]
        public string SUGGESTION_CREATEDATE_Start
        {
            set
            {
                if (_SUGGESTION_CREATEDATE_Start != value)
                {
                    _SUGGESTION_CREATEDATE_Start = value;
                }
            }
            get { return _SUGGESTION_CREATEDATE_Start; }
        }

        private string _SUGGESTION_CREATEDATE_End;

        /// <summary>
        /// 时间类型（建议时间的结束时间）
        /// </summary>
        [DataMember]
        public string SUGGESTION_CREATEDATE_End
        {
            set
            {
                if (_SUGGESTION_CREATEDATE_End != value)
                {
                    _SUGGESTION_CREATEDATE_End = value;
                }
            }
            get { return _SUGGESTION_CREATEDATE_End; }
        }

        private string _SUGGESTION_INFO;

        /// <summary>
        /// 建议内容
        /// </summary>
        [DataMember]
        public string SUGGESTION_INFO
        {
            set
            {
                if (_SUGGESTION_INFO != value)
                {
                    _SUGGESTION_INFO = value;
                }
            }
            get { return _SUGGESTION_INFO; }
        }

        /// <summary>
        /// The listed codes skip 4 to 7, so a range check such as state &lt;= 3 does not cover 8
        /// and 9. The setter itself accepts any int or null.
        /// </summary>
        private System.Nullable<System.Int32> _SUGGESTION_STATE;

        /// <summary>
        /// 意见留言状态(0客户留言，1店长回复，2市场部主管回复，3市场部经理回复，9客户反馈评分，8经理回访或不满意回访)
        /// </summary>
        [DataMember]
        public System.Nullable<System.Int32> SUGGESTION_STATE
        {
            set
            {
                if (_SUGGESTION_STATE != value)
                {
                    _SUGGESTION_STATE = value;
                }
            }
            get { return _SUGGESTION_STATE; }
        }

        private string _SUGGESTION_STATES;

        /// <summary>
        /// 意见留言状态s
        /// </summary>
        [DataMember]
        public string SUGGESTION_STATES
        {
            set
            {
                if (_SUGGESTION_STATES != value)
                {
                    _SUGGESTION_STATES = value;
                }
            }
            get { return _SUGGESTION_STATES; }
        }

        private string _DISPOSITION_PERSON;

        /// <summary>
        /// 处置人
        /// </summary>
        [DataMember]
        public string DISPOSITION_PERSON
        {
            set
            {
                if (_DISPOSITION_PERSON != value)
                {
                    _DISPOSITION_PERSON = value;
                }
            }
            get { return _DISPOSITION_PERSON; }
        }

        /// <summary>
        /// Null is allowed, so a reply time need not be filled in together with its reply text.
        /// Nothing here ties this date to DISPOSITION_PERSON.
        /// </summary>
        private System.Nullable<System.DateTime> _OPERATE_DATE;

        /// <summary>
        /// 处置时间
        /// </summary>
         [DataMember]
        public System.Nullable<System.DateTime> OPERATE_DATE
        {
            set
            {
                if (_OPERATE_DATE != value)
                {
                    _OPERATE_DATE = value;
                }
            }
            get { return _OPERATE_DATE; }
        }

        private string _FEEDBACK_INFO;

        /// <summary>
        /// 反馈信息
        /// </summary>
       [DataMember]
        public string FEEDBACK_INFO
        {
            set
            {
                if (_FEEDBACK_INFO != value)
                {
                    _FEEDBACK_INFO = value;
                }
            }
            get { return _FEEDBACK_INFO; }
        }

        /// <summary>
        /// An Int16? read against the summary's 5, 3, 1 scale. No range is enforced, so 0, 2 or
        /// negative values are stored unchanged.
        /// </summary>
        private System.Nullable<System.Int16> _FEEDBACK_SCORE;

        /// <summary>
        /// 反馈评分（5,3,1相应对应非常满意，满意等）
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int16> FEEDBACK_SCORE
        {
            set
            {
                if (_FEEDBACK_SCORE != value)
                {
                    _FEEDBACK_SCORE = value;
                }
            }
            get { return _FEEDBACK_SCORE; }
        }

        private System.Nullable<System.DateTime> _FEEDBACK_DATE;

        /// <summary>
        /// 反馈时间
        /// </summary>
        [DataMember]
        public System.Nullable<System.DateTime> FEEDBACK_DATE
        {
            set
            {
                if (_FEEDBACK_DATE != value)
                {
                    _FEEDBACK_DATE = value;
                }
            }
            get { return _FEEDBACK_DATE; }
        }

        private string _SUGGESTION_DESC;

        /// <summary>
        /// 备注
        /// </summary>
         [DataMember]
        public string SUGGESTION_DESC
        {
            set
            {
                if (_SUGGESTION_DESC != value)
                {
                    _SUGGESTION_DESC = value;
                }
            }
            get { return _SUGGESTION_DESC; }
        }

        /// <summary>
        /// DISPOSITION_ID and MANAGER_STAFFID are separate ints, and the model keeps no link
        /// between a handler's ID and a staff ID.
        /// </summary>
        private System.Nullable<System.Int32> _DISPOSITION_ID;

        /// <summary>
        /// 超市处理人ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> DISPOSITION_ID
        {
            set
            {
                if (_DISPOSITION_ID != value)
                {
                    _DISPOSITION_ID = value;
                }
            }
            get { return _DISPOSITION_ID; }
        }

        private System.Nullable<System.Int32> _MANAGER_STAFFID;

        /// <summary>
        /// 超市处理人员工ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> MANAGER_STAFFID
        {
            set
            {
                if (_MANAGER_STAFFID != value)
                {
                    _MANAGER_STAFFID = value;
                }
            }
            get { return _MANAGER_STAFFID; }
        }

        /// <summary>
        /// The manager group has two IDs and a name. Unlike the supervisor and general manager
        /// groups, it has no reply date or reply text of its own in this class.
        /// </summary>
        private System.Nullable<System.Int32> _MANAGER_ID;

        /// <summary>
        /// 经理ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> MANAGER_ID
        {
            set
            {
                if (_MANAGER_ID != value)
                {
                    _MANAGER_ID = value;
                }
            }
            get { return _MANAGER_ID; }
        }

        private string _MANAGER_NAME;

        /// <summary>
        /// 经理员工姓名
        /// </summary>
         [DataMember]
        public string MANAGER_NAME
        {
            set
            {
                if (_MANAGER_NAME != value)
                {
                    _MANAGER_NAME = value;
                }
            }
            get { return _MANAGER_NAME; }
        }

        private System.Nullable<System.Int32> _DISPOSITION_STAFFID;

        /// <summary>
        /// 市场部员工id
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> DISPOSITION_STAFFID
        {
            set
            {
                if (_DISPOSITION_STAFFID != value)
                {
                    _DISPOSITION_STAFFID = value;
                }
            }
            get { return _DISPOSITION_STAFFID; }
        }

        /// <summary>
        /// ENUM_LABEL has no summary but is serialized like the rest. Nothing in this class sets it
        /// or derives it from SUGGESTION_TYPE or SUGGESTION_STATE, so it carries whatever the
        /// caller assigns.
        /// </summary>
        private string _ENUM_LABEL;

         [DataMember]
        public string ENUM_LABEL
        {
            set
            {
                if (_ENUM_LABEL != value)
                {
                    _ENUM_LABEL = value;
                }
            }
            get { return _ENUM_LABEL; }
        }

        /// <summary>
        /// The supervisor group has five parts: two IDs, a name, a date and reply text. No rule
        /// requires them to be set together, so any subset can be null.
        /// </summary>
        private System.Nullable<System.Int32> _LEADERSHIP_STAFFID;

        /// <summary>
        /// 主管员工ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> LEADERSHIP_STAFFID
        {
            set
            {
                if (_LEADERSHIP_STAFFID != value)
                {
                    _LEADERSHIP_STAFFID = value;
                }
            }
            get { return _LEADERSHIP_STAFFID; }
        }

        private System.Nullable<System.Int32> _LEADERSHIP_ID;

        /// <summary>
        /// 主管ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> LEADERSHIP_ID
        {
            set
            {
                if (_LEADERSHIP_ID != value)
                {
                    _LEADERSHIP_ID = value;
                }
            }
            get { return _LEADERSHIP_ID; }
        }

        private string _LEADERSHIP_NAME;

        /// <summary>
        /// 主管员工姓名
        /// </summary>
         [DataMember]
        public string LEADERSHIP_NAME
        {
            set
            {
                if (_LEADERSHIP_NAME != value)
                {
                    _LEADERSHIP_NAME = value;
                }
            }
            get { return _LEADERSHIP_NAME; }
        }

        private System.Nullable<System.DateTime> _LEADERSHIP_DATE;

        /// <summary>
        /// 主管回复时间
        /// </summary>
         [DataMember]
        public System.Nullable<System.DateTime> LEADERSHIP_DATE
        {
            set
            {
                if (_LEADERSHIP_DATE != value)
                {
                    _LEADERSHIP_DATE = value;
                }
            }
            get { return _LEADERSHIP_DATE; }
        }

        private string _LEADERSHIP_INFO;

        /// <summary>
        /// 主管回复
        /// </summary>
         [DataMember]
        public string LEADERSHIP_INFO
        {
            set
            {
                if (_LEADERSHIP_INFO != value)
                {
                    _LEADERSHIP_INFO = value;
                }
            }
            get { return _LEADERSHIP_INFO; }
        }

        /// <summary>
        /// The general manager group has the same five-part shape as the supervisor group, with the
        /// same lack of coupling between its members.
        /// </summary>
        private System.Nullable<System.Int32> _CHAIRMAN_ID;

        /// <summary>
        /// 总经理ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> CHAIRMAN_ID
        {
            set
            {
                if (_CHAIRMAN_ID != value)
                {
                    _CHAIRMAN_ID = value;
                }
            }
            get { return _CHAIRMAN_ID; }
        }

        private System.Nullable<System.Int32> _CHAIRMAN_STAFFID;

        /// <summary>
        /// 总经理员工ID
        /// </summary>
         [DataMember]
        public System.Nullable<System.Int32> CHAIRMAN_STAFFID
        {
            set
            {
                if (_CHAIRMAN_STAFFID != value)
                {
                    _CHAIRMAN_STAFFID = value;
                }
            }
            get { return _CHAIRMAN_STAFFID; }
        }

        private string _CHAIRMAN_NAME;

        /// <summary>
        /// 总经理姓名
        /// </summary>
         [DataMember]
        public string CHAIRMAN_NAME
        {
            set
            {
                if (_CHAIRMAN_NAME != value)
                {
                    _CHAIRMAN_NAME = value;
                }
            }
            get { return _CHAIRMAN_NAME; }
        }

        private string _CHAIRMAN_INFO;

        /// <summary>
        /// 总经理回复信息
        /// </summary>
         [DataMember]
        public string CHAIRMAN_INFO
        {
            set
            {
                if (_CHAIRMAN_INFO != value)
                {
                    _CHAIRMAN_INFO = value;
                }
            }
            get { return _CHAIRMAN_INFO; }
        }

        private System.Nullable<System.DateTime> _CHAIRMAN_DATE;

        /// <summary>
        /// 总经理回访时间
        /// </summary>
         [DataMember]
        public System.Nullable<System.DateTime> CHAIRMAN_DATE
        {
            set
            {
                if (_CHAIRMAN_DATE != value)
                {
                    _CHAIRMAN_DATE = value;
                }
            }
            get { return _CHAIRMAN_DATE; }
        }

        /// <summary>
        /// The only collection member. When the object is serialized its PictureModel items go with
        /// it, so PictureModel must itself be serializable by the same serializer.
        /// </summary>
        private List<PictureModel> _ImageList;

        /// <summary>
        /// 建议图片列表
        /// </summary>
        [DataMember]
        public List<PictureModel> ImageList
        {
            set
            {
                // For a List, != compares references. Setting a different list with the same items
                // still replaces it, while setting the same list back is skipped. The stored list
                // is the caller's own instance, so later changes to it show through this property.
                if (_ImageList != value)
                {
                    _ImageList = value;
                }
            }
            // Returns null until a list is assigned, because the class never creates an empty one.
            get { return _ImageList; }
        }
    }
}

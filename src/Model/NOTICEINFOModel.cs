/*
 * Holds one notice or announcement record for data-contract serialization: each value sits in a
 * private field and is read and written through a public property marked for the serializer. Every
 * setter compares the incoming value with the stored one and assigns only when they differ, so
 * after any set the stored value equals the new one. No property raises events, validates input or
 * reads another property, so properties can be set in any order. The validity dates and the issue
 * date are kept as free text, while the operate date is a nullable DateTime.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// Under DataContract only members marked DataMember are serialized; the private fields carry
    /// no such mark, so the serialized names come from the public properties, and renaming a
    /// property changes the name on the wire because no explicit Name is given.
    /// </summary>
    [DataContract]
    public class NOTICEINFOModel
    {
        /// <summary>
        /// 公共通知/公告发布ID
        /// </summary>
        private Nullable<int> _NOTICEINFO_ID;

        /// <summary>
        /// 发布类型：1 通知 2 公告
        /// </summary>
        private Nullable<int> _NOTICEINFO_TYPE;

        /// <summary>
        /// 发布单位ID
        /// </summary>
        private Nullable<int> _OWNERUNIT_ID;

        /// <summary>
        /// 服务区所属省Code
        /// </summary>
        private Nullable<int> _PROVINCE_CODE;

        /// <summary>
        /// 服务区ID
        /// </summary>
        private Nullable<int> _SERVERPART_ID;

        /// <summary>
        /// 服务区
        /// </summary>
        private string _SERVERPART_CODE;

        /// <summary>
        /// 服务区
        /// </summary>
        private string _SERVERPART_NAME;

        /// <summary>
        /// 档口ID
        /// </summary>
        private Nullable<int> _SERVERPARTSHOP_ID;

        /// <summary>
        /// 档口编码
        /// </summary>
        private string _SHOPCODE;

        /// <summary>
        /// 档口名称
        /// </summary>
        private string _SHOPNAME;

        /// <summary>
        /// 标题
        /// </summary>
        private string _NOTICEINFO_TITLE;

        /// <summary>
        /// 消息内容
        /// </summary>
        private string _NOTICEINFO_CONTENT;

        /// <summary>
        /// 有效期间开始时间
        /// </summary>
        private string _START_DATE;

        /// <summary>
        /// 有效期间结束时间
        /// </summary>
        private string _END_DATE;

        /// <summary>
        /// 发布日期
        /// </summary>
        private string _ISSUED_DATE;

        /// <summary>
        /// 反馈内容
        /// </summary>
        private string _FEEDBACK_CONTENT;

        /// <summary>
        /// 是否开屏提醒 开屏提醒官网
        /// </summary>
        private Nullable<short> _NOTICEINFO_OPENEFFECT;

        /// <summary>
        /// 是否滚动显示
        /// </summary>
        private Nullable<short> _NOTICEINFO_ISROLL;

        /// <summary>
        /// 公告发布状态：1 非草稿 0 已归档 3 已撤销
        /// </summary>
        private Nullable<short> _NOTICEINFO_STATE;

        /// <summary>
        /// 登记人ID
        /// </summary>
        private Nullable<int> _STAFF_ID;

        /// <summary>
        /// 登记人
        /// </summary>
        private string _STAFF_NAME;

        /// <summary>
        /// 操作日期
        /// </summary>
        private Nullable<System.DateTime> _OPERATE_DATE;
        /// <summary>
        /// 备注
        /// </summary>
        private string _NOTICEINFO_DESC;


        /// <summary>
        /// 相关通知编号
        /// </summary>
        private List<RTNOTICEINFOModel> _RelateInfo;


        /// <summary>
        /// 相关图片
        /// </summary>
        private List<PictureModel> _ImageList;

        /// <summary>
        /// 公共通知/公告发布ID
        /// </summary>
        [DataMember]
        public Nullable<int> NOTICEINFO_ID
        {
            // Returns the field as it is; null means no ID has been set, since a new instance
            // starts with every field at its default.
            get { return _NOTICEINFO_ID; }
            set
            {
                // The lifted != on int? treats two nulls as equal and null against a number as
                // different: stored null and value 7 differ, so 7 is stored; stored 7 and value 7
                // are equal, so the write is skipped and the result is the same.
                if ((_NOTICEINFO_ID != value))
                {
                    // Assignment is the only effect of a set; no notification or update of another
                    // field follows, so callers see the same state whether or not the comparison
                    // skipped the write.
                    _NOTICEINFO_ID = value;
                }
            }
        }
        /// <summary>
        /// 发布类型：1 通知 2 公告
        /// </summary>
        [DataMember]
        public Nullable<int> NOTICEINFO_TYPE
        {
            // The type is not limited to the listed codes; any int or null passes through the
            // setter and is stored.
            get { return _NOTICEINFO_TYPE; }
            set
            {
                if ((_NOTICEINFO_TYPE != value))
                {
                    _NOTICEINFO_TYPE = value;
                }
            }
        }
        /// <summary>
        /// 发布单位ID
        /// </summary>
        [DataMember]
        public Nullable<int> OWNERUNIT_ID
        {
            get { return _OWNERUNIT_ID; }
            set
            {
                if ((_OWNERUNIT_ID != value))
                {
                    _OWNERUNIT_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务区所属省Code
        /// </summary>
        [DataMember]
        public Nullable<int> PROVINCE_CODE
        {
            get { return _PROVINCE_CODE; }
            set
            {
                if ((_PROVINCE_CODE != value))
                {
                    _PROVINCE_CODE = value;
                }
            }
        }
        /// <summary>
        /// 服务区ID
        /// </summary>
        [DataMember]
        public Nullable<int> SERVERPART_ID
        {
            get { return _SERVERPART_ID; }
            set
            {
                if ((_SERVERPART_ID != value))
                {
                    _SERVERPART_ID = value;
                }
            }
        }
        /// <summary>
        /// 服务区
        /// </summary>
        [DataMember]
        public string SERVERPART_CODE
        {
            get { return _SERVERPART_CODE; }
            set
            {
                // String != compares content, not reference, so an equal string built elsewhere
                // skips the write; null and an empty string count as different, so setting an
                // empty string over null stores it.
                if ((_SERVERPART_CODE != value))
                {
                    _SERVERPART_CODE = value;
                }
            }
        }
        /// <summary>
        /// 服务区
        /// </summary>
        [DataMember]
        public string SERVERPART_NAME
        {
            get { return _SERVERPART_NAME; }
            set
            {
                if ((_SERVERPART_NAME != value))
                {
                    _SERVERPART_NAME = value;
                }
            }
        }
        /// <summary>
        /// 档口ID
        /// </summary>
        [DataMember]
        public Nullable<int> SERVERPARTSHOP_ID
        {
            get { return _SERVERPARTSHOP_ID; }
            set
            {
                if ((_SERVERPARTSHOP_ID != value))
                {
                    // The shop ID, shop code and shop name are set independently; nothing here
                    // keeps them consistent with one another or with the service area fields.
                    _SERVERPARTSHOP_ID = value;
                }
            }
        }
        /// <summary>
        /// 档口编码
        /// </summary>
        [DataMember]
        public string SHOPCODE
        {
            get { return _SHOPCODE; }
            set
            {
                if ((_SHOPCODE != value))
                {
                    _SHOPCODE = value;
                }
            }
        }
        /// <summary>
        /// 档口名称
        /// </summary>
        [DataMember]
        public string SHOPNAME
        {
            get { return _SHOPNAME; }
            set
            {
                if ((_SHOPNAME != value))
                {
                    _SHOPNAME = value;
                }
            }
        }
        /// <summary>
        /// 标题
        /// </summary>
        [DataMember]
        public string NOTICEINFO_TITLE
        {
            get { return _NOTICEINFO_TITLE; }
            set
            {
                if ((_NOTICEINFO_TITLE != value))
                {
                    _NOTICEINFO_TITLE = value;
                }
            }
        }
        /// <summary>
        /// 消息内容
        /// </summary>
        [DataMember]
        public string NOTICEINFO_CONTENT
        {
            get { return _NOTICEINFO_CONTENT; }
            set
            {
                if ((_NOTICEINFO_CONTENT != value))
                {
                    _NOTICEINFO_CONTENT = value;
                }
            }
        }
        /// <summary>
        /// 有效期间开始时间
        /// </summary>
        [DataMember]
        public string START_DATE
        {
            get { return _START_DATE; }
            set
            {
                // Any text is accepted, including text that is not a date; this type does not
                // check that the start comes before the end.
                if ((_START_DATE != value))
                {
                    _START_DATE = value;
                }
            }
        }
        /// <summary>
        /// 有效期间结束时间
        /// </summary>
        [DataMember]
        public string END_DATE
        {
            get { return _END_DATE; }
            set
            {
                // The end date is free text like the start; null and an empty string can both be
                // stored and stay distinct.
                if ((_END_DATE != value))
                {
                    _END_DATE = value;
                }
            }
        }

        /// <summary>
        /// 发布日期
        /// </summary>
        [DataMember]
        public string ISSUED_DATE
        {
            get { return _ISSUED_DATE; }
            set
            {
                if ((_ISSUED_DATE != value))
                {
                    _ISSUED_DATE = value;
                }
            }
        }
        /// <summary>
        /// 反馈内容
        /// </summary>
        [DataMember]
        public string FEEDBACK_CONTENT
        {
            get { return _FEEDBACK_CONTENT; }
            set
            {
                if ((_FEEDBACK_CONTENT != value))
                {
                    _FEEDBACK_CONTENT = value;
                }
            }
        }
        /// <summary>
        /// 是否开屏提醒 开屏提醒官网
        /// </summary>
        [DataMember]
        public Nullable<short> NOTICEINFO_OPENEFFECT
        {
            get { return _NOTICEINFO_OPENEFFECT; }
            set
            {
                // For short? the same lifted comparison applies: stored null and value 0 differ,
                // so 0 is stored, which keeps an explicit 0 apart from a value never set.
                if ((_NOTICEINFO_OPENEFFECT != value))
                {
                    _NOTICEINFO_OPENEFFECT = value;
                }
            }
        }
        /// <summary>
        /// 是否滚动显示
        /// </summary>
        [DataMember]
        public Nullable<short> NOTICEINFO_ISROLL
        {
            get { return _NOTICEINFO_ISROLL; }
            set
            {
                if ((_NOTICEINFO_ISROLL != value))
                {
                    _NOTICEINFO_ISROLL = value;
                }
            }
        }
        /// <summary>
        /// 公告发布状态：1 非草稿 0 已归档 3 已撤销
        /// </summary>
        [DataMember]
        public Nullable<short> NOTICEINFO_STATE
        {
            get { return _NOTICEINFO_STATE; }
            set
            {
                // State codes are not checked: a value outside the listed codes, such as 2, is
                // stored like any other.
                if ((_NOTICEINFO_STATE != value))
                {
                    _NOTICEINFO_STATE = value;
                }
            }
        }
        /// <summary>
        /// 登记人ID
        /// </summary>
        [DataMember]
        public Nullable<int> STAFF_ID
        {
            get { return _STAFF_ID; }
            set
            {
                if ((_STAFF_ID != value))
                {
                    _STAFF_ID = value;
                }
            }
        }
        /// <summary>
        /// 登记人
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            get { return _STAFF_NAME; }
            set
            {
                if ((_STAFF_NAME != value))
                {
                    _STAFF_NAME = value;
                }
            }
        }
        /// <summary>
        /// 操作日期
        /// </summary>
        [DataMember]
        public Nullable<System.DateTime> OPERATE_DATE
        {
            get { return _OPERATE_DATE; }
            set
            {
                // The DateTime? comparison is lifted and compares ticks only, so two times with
                // equal ticks but different Kind compare equal and the Kind of the value already
                // stored is kept.
                if ((_OPERATE_DATE != value))
                {
                    _OPERATE_DATE = value;
                }
            }
        }
        /// <summary>
        /// 备注
        /// </summary>
        [DataMember]
        public string NOTICEINFO_DESC
        {
            get { return _NOTICEINFO_DESC; }
            set
            {
                if ((_NOTICEINFO_DESC != value))
                {
                    _NOTICEINFO_DESC = value;
                }
            }
        }
        /// <summary>
        /// 相关通知编号
        /// </summary>
        [DataMember]
        public List<RTNOTICEINFOModel> RelateInfo
        {
            get { return _RelateInfo; }
            set
            {
                // For List the != is a reference comparison: a different list with the same items
                // is stored, while the same instance is skipped; the property then shares that
                // list with the caller, so later changes made through the caller's reference show
                // here.
                if ((_RelateInfo != value))
                {
                    _RelateInfo = value;
                }
            }
        }
        /// <summary>
        /// 相关图片
        /// </summary>
        [DataMember]
        public List<PictureModel> ImageList
        {
            get { return _ImageList; }
            set
            {
                // The image list follows the same reference rule; null is accepted and stays null,
                // so readers must check before iterating.
                if ((_ImageList != value))
                {
                    _ImageList = value;
                }
            }
        }
    }
}

/*
 * Holds one SCENICAREA record for DataContract serialization: identity, province code, type, name,
 * location and X/Y coordinates, descriptive text, ticket price, level, score and review count,
 * contact details, state, staff and operate date, plus a list of PictureModel images. Several
 * values come as a typed singular property beside a plural string property, such as PROVINCE_CODE
 * with PROVINCE_CODES, or SCENICAREA_STATE with SCENICAREA_STATES. The class never keeps a pair in
 * step, and no property is computed from another. Each setter only stores into its own private
 * field.
 */
using System;
using System.Runtime.Serialization;//序列化命名空间
using System.Collections.Generic;

namespace AlsaRen.Common.Model
{
	/// <summary>
	/// SCENICAREAModel:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[DataContract]
	public class SCENICAREAModel
    {
        #region Model
        /// <summary>
        /// All fields default to null, including the image list, until a caller or the serializer
        /// sets them.
        /// </summary>
        private int? _SCENICAREA_ID;
        private int? _PROVINCE_CODE;
        private string _PROVINCE_CODES;
        /// <summary>
        /// SCENICAREA_TYPE is an int? while SCENICAREA_TYPES is text. The codes listed on
        /// SCENICAREA_TYPES, from 10000 to 20000, all fit in an int, and nothing here checks that a
        /// value is one of them.
        /// </summary>
        private int? _SCENICAREA_TYPE;
        private string _SCENICAREA_TYPES;
        private string _SCENICAREA_NAME;
        private string _SCENICAREA_LOCATION;
        /// <summary>
        /// X and Y are separate double? values with no unit or range check. Either can be null on
        /// its own, so a record can carry one coordinate without the other.
        /// </summary>
        private double? _SCENICAREA_X;
        private double? _SCENICAREA_Y;
        private string _SCENICAREA_FACILITY;
        private string _SCENICAREA_INFO;
        private string _SCENICAREA_OPENHOURS;
        /// <summary>
        /// TICKET_PRICE is a double?, so decimal amounts are binary approximations; for example,
        /// assigning 0.1 + 0.2 stores 0.30000000000000004.
        /// </summary>
        private double? _TICKET_PRICE;
        /// <summary>
        /// The level codes in the summary are kept as strings, so "10000" and "010000" are
        /// different values here.
        /// </summary>
        private string _SCENICAREA_LEVEL;
        private string _SCENICAREA_LEVELS;
        private double? _SCENICAREA_SCORE;
        private int? _SCENICAREA_EVALUATENUM;
        private string _SCENICAREA_PHONE;
        private string _SCENICAREA_EMAIL;
        private string _SCENICAREA_WEBSITE;
        /// <summary>
        /// SCENICAREA_STATE is a short?, whose range is -32768 to 32767. The documented codes
        /// 10101, 10201 and 10209 fit, but a code of 32768 or more would not.
        /// </summary>
        private short? _SCENICAREA_STATE;
        private string _SCENICAREA_STATES;
        private int? _STAFF_ID;
        private string _STAFF_NAME;
        private DateTime? _OPERATE_DATE;
        private string _SCENICAREA_DESC;
        /// <summary>
        /// Nothing in this class creates this list, so ImageList stays null until assigned, and
        /// readers must allow for null before iterating.
        /// </summary>
        private List<PictureModel> _ImageList;

        [DataMember]
        public int? SCENICAREA_ID
        {
            set { if (_SCENICAREA_ID != value) { _SCENICAREA_ID = value; } }
            get { return _SCENICAREA_ID; }
        }
        /// <summary>
        /// 省份编码
        /// </summary>
        [DataMember]
        public int? PROVINCE_CODE
        {
            set { if (_PROVINCE_CODE != value) { _PROVINCE_CODE = value; } }
            get { return _PROVINCE_CODE; }
        }
        /// <summary>
        /// 省份编码
        /// </summary>
        [DataMember]
        public string PROVINCE_CODES
        {
            set { if (_PROVINCE_CODES != value) { _PROVINCE_CODES = value; } }
            get { return _PROVINCE_CODES; }
        }
        [DataMember]
        public int? SCENICAREA_TYPE
        {
            set { if (_SCENICAREA_TYPE != value) { _SCENICAREA_TYPE = value; } }
            get { return _SCENICAREA_TYPE; }
        }
        /// <summary>
        /// 景区类型: 10000 免费景区 10100 5A级景区 10200 4A级景区 10300 3A级景区 10400 2A级景区 10500 1A级景区 20000 收费景区
        /// </summary>
        [DataMember]
        public string SCENICAREA_TYPES
        {
            set { if (_SCENICAREA_TYPES != value) { _SCENICAREA_TYPES = value; } }
            get { return _SCENICAREA_TYPES; }
        }
        [DataMember]
        public string SCENICAREA_NAME
        {
            set { if (_SCENICAREA_NAME != value) { _SCENICAREA_NAME = value; } }
            get { return _SCENICAREA_NAME; }
        }
        [DataMember]
        public string SCENICAREA_LOCATION
        {
            set { if (_SCENICAREA_LOCATION != value) { _SCENICAREA_LOCATION = value; } }
            get { return _SCENICAREA_LOCATION; }
        }
        [DataMember]
        public double? SCENICAREA_X
        {
            // For double? the guard compares numerically. Because 0.0 and -0.0 count as equal, the
            // stored sign is kept, and because NaN never equals itself, a NaN is always written;
            // neither case changes the numeric meaning.
            set { if (_SCENICAREA_X != value) { _SCENICAREA_X = value; } }
            get { return _SCENICAREA_X; }
        }
        [DataMember]
        public double? SCENICAREA_Y
        {
            set { if (_SCENICAREA_Y != value) { _SCENICAREA_Y = value; } }
            get { return _SCENICAREA_Y; }
        }
        [DataMember]
        public string SCENICAREA_FACILITY
        {
            set { if (_SCENICAREA_FACILITY != value) { _SCENICAREA_FACILITY = value; } }
            get { return _SCENICAREA_FACILITY; }
        }
        [DataMember]
        public string SCENICAREA_INFO
        {
            set { if (_SCENICAREA_INFO != value) { _SCENICAREA_INFO = value; } }
            get { return _SCENICAREA_INFO; }
        }
        [DataMember]
        public string SCENICAREA_OPENHOURS
        {
            set { if (_SCENICAREA_OPENHOURS != value) { _SCENICAREA_OPENHOURS = value; } }
            get { return _SCENICAREA_OPENHOURS; }
        }
        [DataMember]
        public double? TICKET_PRICE
        {
            set { if (_TICKET_PRICE != value) { _TICKET_PRICE = value; } }
            get { return _TICKET_PRICE; }
        }
        /// <summary>
        /// 景区等级：10000省级 10100市级 10200区级 10300无级
        /// </summary>
        [DataMember]
        public string SCENICAREA_LEVEL
        {
            set { if (_SCENICAREA_LEVEL != value) { _SCENICAREA_LEVEL = value; } }
            get { return _SCENICAREA_LEVEL; }
        }
        /// <summary>
        /// 景区等级：10000省级 10100市级 10200区级 10300无级
        /// </summary>
        [DataMember]
        public string SCENICAREA_LEVELS
        {
            set { if (_SCENICAREA_LEVELS != value) { _SCENICAREA_LEVELS = value; } }
            get { return _SCENICAREA_LEVELS; }
        }
        /// <summary>
        /// 评分
        /// </summary>
        [DataMember]
        public double? SCENICAREA_SCORE
        {
            // The score is stored as given and is not computed from SCENICAREA_EVALUATENUM or any
            // other field, so the two can disagree.
            set { if (_SCENICAREA_SCORE != value) { _SCENICAREA_SCORE = value; } }
            get { return _SCENICAREA_SCORE; }
        }
        /// <summary>
        /// 评价数量
        /// </summary>
        [DataMember]
        public int? SCENICAREA_EVALUATENUM
        {
            set { if (_SCENICAREA_EVALUATENUM != value) { _SCENICAREA_EVALUATENUM = value; } }
            get { return _SCENICAREA_EVALUATENUM; }
        }
        [DataMember]
        public string SCENICAREA_PHONE
        {
            set { if (_SCENICAREA_PHONE != value) { _SCENICAREA_PHONE = value; } }
            get { return _SCENICAREA_PHONE; }
        }
        [DataMember]
        public string SCENICAREA_EMAIL
        {
            set { if (_SCENICAREA_EMAIL != value) { _SCENICAREA_EMAIL = value; } }
            get { return _SCENICAREA_EMAIL; }
        }
        [DataMember]
        public string SCENICAREA_WEBSITE
        {
            set { if (_SCENICAREA_WEBSITE != value) { _SCENICAREA_WEBSITE = value; } }
            get { return _SCENICAREA_WEBSITE; }
        }
        /// <summary>
        /// 10101未发布 10201已发布 10209已取消
        /// </summary>
        [DataMember]
        public short? SCENICAREA_STATE
        {
            set { if (_SCENICAREA_STATE != value) { _SCENICAREA_STATE = value; } }
            get { return _SCENICAREA_STATE; }
        }
        /// <summary>
        /// 10101未发布 10201已发布 10209已取消
        /// </summary>
        [DataMember]
        public string SCENICAREA_STATES
        {
            set { if (_SCENICAREA_STATES != value) { _SCENICAREA_STATES = value; } }
            get { return _SCENICAREA_STATES; }
        }
        /// <summary>
        /// 员工ID
        /// </summary>
        [DataMember]
        public int? STAFF_ID
        {
            set { if (_STAFF_ID != value) { _STAFF_ID = value; } }
            get { return _STAFF_ID; }
        }
        /// <summary>
        /// 员工姓名
        /// </summary>
        [DataMember]
        public string STAFF_NAME
        {
            set { if (_STAFF_NAME != value) { _STAFF_NAME = value; } }
            get { return _STAFF_NAME; }
        }
        /// <summary>
        /// OPERATE_DATE is not stamped when other properties change; it holds only what a caller or
        /// the serializer assigns.
        /// </summary>
        [DataMember]
        public DateTime? OPERATE_DATE
        {
            set { if (_OPERATE_DATE != value) { _OPERATE_DATE = value; } }
            get { return _OPERATE_DATE; }
        }
        [DataMember]
        public string SCENICAREA_DESC
        {
            set { if (_SCENICAREA_DESC != value) { _SCENICAREA_DESC = value; } }
            get { return _SCENICAREA_DESC; }
        }
        [DataMember]
        public List<PictureModel> ImageList
        {
            // The guard compares list references, not contents, so a new list with the same
            // pictures still replaces the old one. The getter returns the stored list itself, so
            // changes made through it alter this model.
            set { if (_ImageList != value) { _ImageList = value; } }
            get { return _ImageList; }
        }
        #endregion Model

    }
}

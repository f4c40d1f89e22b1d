/*
 * Defines two data shapes: a serializable record whose properties each wrap a private field with a
 * setter that writes only when the value changes, and a container that pairs a list of those
 * records with one BUSINESSAPPROVALModel. Neither class holds logic, so callers decide how the
 * list and the approval object relate.
 */
using System; using System.Collections.Generic; using System.Linq;
using System.Runtime.Serialization; using System.Text;
namespace AlsaRen.Common.Model.Seller { [DataContract()] public class RTGOODSAUTOTYPEModel
{ private Nullable<int> _RTGOODSAUTOTYPE_ID;
[DataMember()] public Nullable<int> RTGOODSAUTOTYPE_ID { get { return this._RTGOODSAUTOTYPE_ID; }
set { if ((this._RTGOODSAUTOTYPE_ID != value)) { this._RTGOODSAUTOTYPE_ID = value; } } }
private Nullable<int> _GOODSAUTOTYPE_ID;
[DataMember()] public Nullable<int> GOODSAUTOTYPE_ID { get { return this._GOODSAUTOTYPE_ID; }
set { if ((this._GOODSAUTOTYPE_ID != value)) { this._GOODSAUTOTYPE_ID = value; } } }
private Nullable<int> _SELLERCOMMODITY_ID;
[DataMember()] public Nullable<int> SELLERCOMMODITY_ID { get { return this._SELLERCOMMODITY_ID; }
set { if ((this._SELLERCOMMODITY_ID != value)) { this._SELLERCOMMODITY_ID = value; } } }
private Nullable<int> _WAREHOUSE_ID;
[DataMember()] public Nullable<int> WAREHOUSE_ID { get { return this._WAREHOUSE_ID; }
set { if ((this._WAREHOUSE_ID != value)) { this._WAREHOUSE_ID = value; } } }
private Nullable<int> _STAFF_ID;
[DataMember()] public Nullable<int> STAFF_ID { get { return this._STAFF_ID; }
set { if ((this._STAFF_ID != value)) { this._STAFF_ID = value; } } }
private string _STAFF_NAME;
[DataMember()] public string STAFF_NAME { get { return this._STAFF_NAME; }
set { if ((this._STAFF_NAME != value)) { this._STAFF_NAME = value; } } }
private Nullable<DateTime> _OPERATE_DATE;
[DataMember()] public Nullable<DateTime> OPERATE_DATE { get { return this._OPERATE_DATE; }
set { if ((this._OPERATE_DATE != value)) { this._OPERATE_DATE = value; } } }
private string _RTGOODSAUTOTYPE_DESC;
[DataMember()] public string RTGOODSAUTOTYPE_DESC { get { return this._RTGOODSAUTOTYPE_DESC; }
set { if ((this._RTGOODSAUTOTYPE_DESC != value)) { this._RTGOODSAUTOTYPE_DESC = value; } } }
private Nullable<short> _APPROVE_STATUS;
/// <summary>
/// The two status properties are Nullable&lt;short&gt;, not int like the identifiers, so a value
/// outside the short range cannot be stored here and their serialized type differs from the int
/// members.
/// </summary>
[DataMember()] public Nullable<short> APPROVE_STATUS { get { return this._APPROVE_STATUS; }
set { if ((this._APPROVE_STATUS != value)) { this._APPROVE_STATUS = value; } } }
private Nullable<short> _RTGOODSAUTOTYPE_STATUS;
[DataMember()] public Nullable<short> RTGOODSAUTOTYPE_STATUS { get { return this._RTGOODSAUTOTYPE_STATUS; }
set { if ((this._RTGOODSAUTOTYPE_STATUS != value)) { this._RTGOODSAUTOTYPE_STATUS = value; } } }
private Nullable<int> _BUSINESSAPPROVAL_ID;
[DataMember()] public Nullable<int> BUSINESSAPPROVAL_ID { get { return this._BUSINESSAPPROVAL_ID; }
set { if ((this._BUSINESSAPPROVAL_ID != value)) { this._BUSINESSAPPROVAL_ID = value; } } } }
/// <summary>
/// This container carries no DataContract or DataMember attributes, unlike the record above; both
/// auto-properties start as null until a caller assigns them.
/// </summary>
public class RTGoodsAutoTypeProinstModel
 { 
 /// <summary>
 /// A null list and an empty list are distinct states here; nothing in this class creates one.
 /// </summary>
 public List<RTGOODSAUTOTYPEModel> RtGoodsAutoTypeList {get;set;}
  public BUSINESSAPPROVALModel BusinessApprovalModel { get; set; } }
 }

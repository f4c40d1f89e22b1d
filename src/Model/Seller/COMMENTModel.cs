/*
 * Holds one record of comment data as a serializable bag of properties: each public property wraps
 * a private field, and only the properties marked DataMember take part in data-contract
 * serialization. No method reads or checks these values, so any range, state or identity rules
 * live with the code that fills and consumes the object.
 */
using System; using System.Collections.Generic; using System.Linq;
using System.Runtime.Serialization; using System.Text;
namespace AlsaRen.Common.Model.Seller { [DataContract()] public class COMMENTModel
{ private Nullable<int> _COMMENT_ID;
/// <summary>
/// Under DataContractSerializer the serialized member names default to the property names, so
/// renaming a property here changes the contract seen by anything that reads or writes this data.
/// </summary>
[DataMember()] public Nullable<int> COMMENT_ID { get { return this._COMMENT_ID; }
// The setter writes only when the new value differs by the lifted != of Nullable<int>; null to 5
// and 5 to null both count as different, and nothing else runs on set, so the getter always
// returns the last value assigned.
set { if ((this._COMMENT_ID != value)) { this._COMMENT_ID = value; } } }
private Nullable<int> _COMMENT_TYPE;
[DataMember()] public Nullable<int> COMMENT_TYPE { get { return this._COMMENT_TYPE; }
set { if ((this._COMMENT_TYPE != value)) { this._COMMENT_TYPE = value; } } }
private string _COMMENT_CONTENT;
[DataMember()] public string COMMENT_CONTENT { get { return this._COMMENT_CONTENT; }
set { if ((this._COMMENT_CONTENT != value)) { this._COMMENT_CONTENT = value; } } }
private Nullable<double> _COMMENT_SCORE;
/// <summary>
/// Nullable&lt;double&gt; allows null besides any double; NaN never compares equal to itself, so
/// assigning NaN always writes the field.
/// </summary>
[DataMember()] public Nullable<double> COMMENT_SCORE { get { return this._COMMENT_SCORE; }
set { if ((this._COMMENT_SCORE != value)) { this._COMMENT_SCORE = value; } } }
private Nullable<int> _SUPPLIER_ID;
[DataMember()] public Nullable<int> SUPPLIER_ID { get { return this._SUPPLIER_ID; }
set { if ((this._SUPPLIER_ID != value)) { this._SUPPLIER_ID = value; } } }
private Nullable<int> _ACCEPTANCE_ID;
[DataMember()] public Nullable<int> ACCEPTANCE_ID { get { return this._ACCEPTANCE_ID; }
set { if ((this._ACCEPTANCE_ID != value)) { this._ACCEPTANCE_ID = value; } } }
private Nullable<int> _MEMBERSHIP_ID;
[DataMember()] public Nullable<int> MEMBERSHIP_ID { get { return this._MEMBERSHIP_ID; }
set { if ((this._MEMBERSHIP_ID != value)) { this._MEMBERSHIP_ID = value; } } }
private Nullable<int> _ISANONYMOUS;
[DataMember()] public Nullable<int> ISANONYMOUS { get { return this._ISANONYMOUS; }
set { if ((this._ISANONYMOUS != value)) { this._ISANONYMOUS = value; } } }
private Nullable<int> _SELLER_ID;
[DataMember()] public Nullable<int> SELLER_ID { get { return this._SELLER_ID; }
set { if ((this._SELLER_ID != value)) { this._SELLER_ID = value; } } }
private Nullable<int> _WAREHOUSE_ID;
[DataMember()] public Nullable<int> WAREHOUSE_ID { get { return this._WAREHOUSE_ID; }
set { if ((this._WAREHOUSE_ID != value)) { this._WAREHOUSE_ID = value; } } }
private string _WAREHOUSE_NAME;
[DataMember()] public string WAREHOUSE_NAME { get { return this._WAREHOUSE_NAME; }
set { if ((this._WAREHOUSE_NAME != value)) { this._WAREHOUSE_NAME = value; } } }
private Nullable<int> _COMMENT_STATE;
[DataMember()] public Nullable<int> COMMENT_STATE { get { return this._COMMENT_STATE; }
set { if ((this._COMMENT_STATE != value)) { this._COMMENT_STATE = value; } } }
private Nullable<int> _STAFF_ID;
[DataMember()] public Nullable<int> STAFF_ID { get { return this._STAFF_ID; }
set { if ((this._STAFF_ID != value)) { this._STAFF_ID = value; } } }
private string _STAFF_NAME;
[DataMember()] public string STAFF_NAME { get { return this._STAFF_NAME; }
set { if ((this._STAFF_NAME != value)) { this._STAFF_NAME = value; } } }
private Nullable<DateTime> _OPERATE_DATE;
[DataMember()] public Nullable<DateTime> OPERATE_DATE { get { return this._OPERATE_DATE; }
set { if ((this._OPERATE_DATE != value)) { this._OPERATE_DATE = value; } } }
private string _COMMENT_DESC;
[DataMember()] public string COMMENT_DESC { get { return this._COMMENT_DESC; }
set { if ((this._COMMENT_DESC != value)) { this._COMMENT_DESC = value; } } } } }

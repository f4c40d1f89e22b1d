// Service-area facilities: one row of HIGHWAY_STORAGE.T_SERVERPARTINFO; SERVERPART_IDS is a search filter only.
using System.Runtime.Serialization;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// A DataContract with no Name or Namespace takes its contract namespace from the CLR namespace
    /// AlsaRen.Common.Model, so moving the class to another namespace changes what clients must
    /// send.
    /// </summary>
    [DataContract]
    public class SERVERPARTINFOModel
    {
        [DataMember]
        public int? SERVERPARTINFO_ID { get; set; }
        [DataMember]
        public int? SERVERPART_ID { get; set; }
        /// <summary>
        /// The parking members are int? counts. Null and 0 are different values on the wire: a null
        /// is written as a nil element, while 0 is written as a number.
        /// </summary>
        [DataMember]
        public int? SMALLPARKING { get; set; }
        [DataMember]
        public int? PACKING { get; set; }
        [DataMember]
        public int? TRUCKPACKING { get; set; }
        [DataMember]
        public int? LONGPACKING { get; set; }
        [DataMember]
        public int? DANPACKING { get; set; }
        [DataMember]
        public int? LIVESTOCKPACKING { get; set; }
        [DataMember]
        public int? TOILETCOUNT { get; set; }
        /// <summary>
        /// Text here, while SaleCommodityModel holds BUSINESSTYPE as int?.
        /// </summary>
        [DataMember]
        public string BUSINESSTYPE { get; set; }
        [DataMember]
        public int? DININGROOMCOUNT { get; set; }
        [DataMember]
        public int? DININGBXCOUNT { get; set; }
        /// <summary>
        /// The HAS* members are short?, not bool, so they accept any value from -32768 to 32767,
        /// not only 0 and 1.
        /// </summary>
        [DataMember]
        public short? HASMOTHER { get; set; }
        [DataMember]
        public short? HASCHILD { get; set; }
        [DataMember]
        public short? HASSHOWERROOM { get; set; }
        [DataMember]
        public short? HASTHIRDTOILETS { get; set; }
        [DataMember]
        public short? HASWATERROOM { get; set; }
        [DataMember]
        public short? HASPILOTLOUNGE { get; set; }
        /// <summary>
        /// The only area held as a double?; FLOORAREA, PARKINGAREA and BUILDINGAREA are whole
        /// numbers in int?.
        /// </summary>
        [DataMember]
        public double? GREENSPACEAREA { get; set; }
        [DataMember]
        public int? POINTCONTROLCOUNT { get; set; }
        [DataMember]
        public short? HASBACKGROUNDRADIO { get; set; }
        [DataMember]
        public short? HASWIFI { get; set; }
        [DataMember]
        public short? HASMESSAGESEARCH { get; set; }
        [DataMember]
        public short? HASPANTRY { get; set; }
        [DataMember]
        public string SCENICAREA { get; set; }
        /// <summary>
        /// A short? here, while SECTIONFLOWModel and SECTIONFLOWMONTHModel hold SERVERPART_REGION
        /// as text.
        /// </summary>
        [DataMember]
        public short? SERVERPART_REGION { get; set; }
        [DataMember]
        public int? MICROWAVEOVEN { get; set; }
        [DataMember]
        public int? WASHERCOUNT { get; set; }
        [DataMember]
        public int? SLEEPINGPODS { get; set; }
        /// <summary>
        /// The REFUELINGGUN and charge members are separate int? counts; this class keeps no total
        /// of them.
        /// </summary>
        [DataMember]
        public int? REFUELINGGUN92 { get; set; }
        [DataMember]
        public int? REFUELINGGUN95 { get; set; }
        [DataMember]
        public int? REFUELINGGUN0 { get; set; }
        [DataMember]
        public int? STATEGRIDCHARGE { get; set; }
        [DataMember]
        public int? LIAUTOCHARGE { get; set; }
        [DataMember]
        public int? GACENERGYCHARGE { get; set; }
        [DataMember]
        public int? OTHERCHARGE { get; set; }
        [DataMember]
        public int? FLOORAREA { get; set; }
        [DataMember]
        public int? PARKINGAREA { get; set; }
        [DataMember]
        public int? BUILDINGAREA { get; set; }
        /// <summary>
        /// Another short? flag rather than a bool.
        /// </summary>
        [DataMember]
        public short? VEHICLEWATERFILLING { get; set; }
        [DataMember]
        public string SERVERPART_IDS { get; set; }
    }
}


/*
 * Declares plain holders without [DataContract] that use auto-properties and no logic.
 * ChartSettingModel groups a chart's CHARTCONFIGModel rows with its ParamsDataModel parameter
 * descriptions. InterfaceCodeModel and InterfaceCodeResModel carry only strings. Both list
 * properties start null and must be assigned before items are added.
 */
namespace AlsaRen.Common.Model
{
    using System.Collections.Generic;

    /// <summary>
    /// 图形配置模型
    /// </summary>
    public class ChartSettingModel
    {
        /// <summary>
        /// 图形的各种配置项的列表
        /// </summary>
        public List<CHARTCONFIGModel> ChartConfigList { get; set; }
        /// <summary>
        /// 图形SQL执行参数说明列表
        /// </summary>
        public List<ParamsDataModel> ParamsDataList { get; set; }

        /// <summary>
        /// The interface id is a string here, while the entity ids elsewhere are Int32, and nothing
        /// here converts between the two.
        /// </summary>
        public string InterfaceId { get; set; }
    
    }

    /// <summary>
    /// SQL执行参数说明
    /// </summary>
    public class ParamsDataModel
    {
        /// <summary>
        /// SQL参数
        /// </summary>
        public string RequestParams { get; set; }

        /// <summary>
        /// 图形参数
        /// </summary>
        public string ChartParams { get; set; }

        /// <summary>
        /// The comment and format strings are free text with no parsing in this class.
        /// </summary>
        public string ParamsComment { get; set; }

        public string DataFormat { get; set; }
    }

    /// <summary>
    /// Every member is a string, so structured settings such as the str_-prefixed fields stay
    /// unparsed text here.
    /// </summary>
    public class InterfaceCodeModel
    {
        public string HostClassName { get; set; }

        public string HostnameSpace { get; set; }

        public string HostWholetableName { get; set; }

        public string SubWholetableName { get; set; }

        public string Hostfield {get;set;}
     
        public string Subfield {get;set;}
     
        public string SubclassName {get;set;}
     
        public string InterfaceController {get;set;}
     
        public string InterfaceRoute {get;set;}


        public string CombineModelField { get; set; }

        public string ListModelField { get; set; }

        public string InterfaceName { get; set; }    
     
        public string txtSearchParams {get;set;}
     
        public string txtSQLString {get;set;}
     
        public string str_dtInterfaceModel {get;set;}
     
        public string str_dtNewTable {get;set;}
     
        public string str_AdvancedConfig {get;set;}
     
        public string SubtableName {get;set;}
     
        public string HeaderRequest {get;set;}
    
        public string InterfaceDomainName {get;set;}
    
        public string InterfaceDesc { get; set; }



    }

    /// <summary>
    /// Shares the txtSearchParams and txtSQLString names with InterfaceCodeModel, but nothing here
    /// copies values between the two classes.
    /// </summary>
    public class InterfaceCodeResModel
    {
        public string Controller_cs { get; set; }

        public string Helper_cs { get; set; }

        public string Model_cs { get; set; }

        public string txtSearchParams { get; set; }

        public string txtSQLString { get; set; }
    }

}

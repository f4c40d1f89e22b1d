namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 商户门店编号
    /// </summary>
    public class BusinessShopCode
    {
        /// <summary>
        /// 省编号
        /// </summary>
        public int Province_Code { get; set; }

        /// <summary>
        /// 服务方名称
        /// </summary> 
        public string Serverpart_Name { get; set; }

        /// <summary>
        /// 门店名称
        /// </summary> 
        public string ServerpartShop_Name { get; set; }

        /// <summary>
        /// 门店id
        /// </summary> 
        public int ServerpartShop_ID { get; set; }

        /// <summary>
        /// 门店编码
        /// </summary> 
        public string ServerpartShop_Code { get; set; }

        /// <summary>
        /// 交易渠道
        /// </summary>  
        public int Transaction_Trench { get; set; }

        /// <summary>
        /// 商户代码
        /// </summary>  
        public string Business_Code { get; set; }

        /// <summary>
        /// 商户密钥
        /// </summary> 
        public string Business_Key { get; set; }

        /// <summary>
        /// 追回账户
        /// </summary>  
        public string Bank_Name { get; set; }
        /// <summary>
        /// 银行卡账户
        /// </summary> 
        public string Bank_Account { get; set; }
    }
}

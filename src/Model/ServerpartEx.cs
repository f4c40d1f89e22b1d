namespace  AlsaRen.Common.Model
{
    /// <summary>
    /// ServerpartEx
    /// </summary>
    public class ServerpartEx : Serverpart
    {
        /// <summary>
        /// 服务区简介
        /// </summary>
        public string ServerpartDesc { get; set; }
        /// <summary>
        /// 所属区域
        /// </summary>
        public string BusinessType { get; set; }
        /// <summary>
        /// 食堂数
        /// </summary>
        public decimal DiningRoomCount { get; set; }
        /// <summary>
        /// 盘餐数
        /// </summary>
        public int DiningBxCount { get; set; }
        /// <summary>
        /// 司乘数
        /// </summary>
        public int PointControlCount { get; set; }
        /// <summary>
        /// 卫生间数
        /// </summary>
        public int ToiletCount { get; set; }
        /// <summary>
        /// 充电桩
        /// </summary>
        public int HasChargingPile { get; set; }
        /// <summary>
        /// 母婴休息室
        /// </summary>
        public int HasMother { get; set; }
        /// <summary>
        /// 饮水处
        /// </summary>
        public int HasWaterRoom { get; set; }
        /// <summary>
        /// 检修站
        /// </summary>
        public int HasRepairShop { get; set; }
        /// <summary>
        /// 小食堂
        /// </summary>
        public int HasPantry { get; set; }
        /// <summary>
        /// 驾驶员休息室
        /// </summary>
        public int HasPilotLounge { get; set; }
        /// <summary>
        /// 第三卫生间
        /// </summary>
        public int HasThirdToilets { get; set; }
        /// <summary>
        /// 留言查询
        /// </summary>
        public int HasMessageSearch { get; set; }
        /// <summary>
        /// 儿童活动
        /// </summary>
        public int HasChild { get; set; }
        /// <summary>
        /// 淋浴室
        /// </summary>
        public int HasShowerRoom { get; set; }
        /// <summary>
        /// WIFI
        /// </summary>
        public int HasWifi { get; set; }
        /// <summary>
        /// Image路径
        /// </summary>
        public string ImagePath { get; set; }
    }
}

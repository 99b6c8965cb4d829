using Newtonsoft.Json;

namespace QUABERIX.Component.Community
{
    /// <summary>
    /// 公司概况接口返回
    /// </summary>
    public class CompanyDescription
    {
        /// <summary>
        /// 简介
        /// </summary>
        public string brief_intro { get; set; }
        /// <summary>
        /// 中文名称
        /// </summary>
        public string chi_name { get; set; }
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string email { get; set; }
        /// <summary>
        /// 英文名称
        /// </summary>
        public string eng_name { get; set; }
        /// <summary>
        /// 上市交易所
        /// </summary>
        public string exchange_name { get; set; }
        /// <summary>
        /// 总经理
        /// </summary>
        public string general_manager { get; set; }
        /// <summary>
        /// 所属行业
        /// </summary>
        public string indurstry { get; set; }
        /// <summary>
        /// 发行募集资金
        /// </summary>
        public string ipo_proceeds { get; set; }
        /// <summary>
        /// 发行价格
        /// </summary>
        public string issue_price { get; set; }
        /// <summary>
        /// 发行量
        /// </summary>
        public string issue_vol { get; set; }
        /// <summary>
        /// 主承销
        /// </summary>
        public string lead_underwriter { get; set; }
        /// <summary>
        /// 法人
        /// </summary>
        public string legal_repr { get; set; }
        /// <summary>
        /// 上市交易日期
        /// </summary>
        public string list_date { get; set; }
        /// <summary>
        /// 主营业务
        /// </summary>
        public string main_business { get; set; }
        /// <summary>
        /// 经营范围
        /// </summary>
        public string major_business { get; set; }
        /// <summary>
        /// 市盈率
        /// </summary>
        public string pe_ratio { get; set; }
        /// <summary>
        /// 招股书日期
        /// </summary>
        public string prospectus_date { get; set; }
        /// <summary>
        /// 公司注册地址
        /// </summary>
        public string reg_addr { get; set; }
        /// <summary>
        /// 公司秘书
        /// </summary>
        public string secretary { get; set; }
        /// <summary>
        /// 股票简称
        /// </summary>
        public string secu_abbr { get; set; }
        /// <summary>
        /// 证券事务代表
        /// </summary>
        public string secu_affairs_repr { get; set; }
        /// <summary>
        /// 省/直辖市
        /// </summary>
        public string state { get; set; }
        /// <summary>
        /// 电话
        /// </summary>
        public string tel { get; set; }
        /// <summary>
        /// 公司网站
        /// </summary>
        public string website { get; set; }
    }
}

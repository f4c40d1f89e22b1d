using System.Collections.Generic;

using Newtonsoft.Json;

namespace AlsaRen.Common.Model
{
    /// <summary>
    /// 嵌套模型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class NestingModel<T>
    {
        public T node { get; set; }

        /// <summary>
        /// Each child is itself a NestingModel, so depth has no fixed limit. children starts null,
        /// so a walker must treat null as no children.
        /// </summary>
        public List<NestingModel<T>> children { get; set; }
    }

    /// <summary>
    /// 自列表模型
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class SelfListModel<T>
    {
        public T node { get; set; }

        public List<T> children { get; set; }
    }
}

using System;

namespace Destiny.Framework
{
    /// <summary>
    /// Editor or display metadata for a source property: order, title, hint and serialization type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SourceField : Attribute
    {
        /// <summary>
        /// 序号
        /// </summary>
        public int Order;

        /// <summary>
        /// 显示标题
        /// </summary>
        public string Title;

        /// <summary>
        /// 描述或提示
        /// </summary>
        public string Note;

        /// <summary>
        /// 属性序列化类型
        /// </summary>
        public SerializeType SerializeType;

        /// <summary>
        /// 属性类型
        /// </summary>
        public Type Type;
    }
}

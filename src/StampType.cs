/*
 * Enumerates stamp kinds, with 未知 set to -1.
 */
namespace PdfSigner4JG
{
    /// <summary>
    /// 图章类型
    /// </summary>
    enum StampType
    {
        未知 = -1,
        /// <summary>
        /// Implicitly 0, one past 未知; each later member counts up by one.
        /// </summary>
        施工出图章,
        监理出图章,
        项目负责人图章,
        总监图章,
        设计出图章,
        注册建筑师章,
        注册结构师章,
        注册土木工程师章,
        注册公用设备工程师,
        注册电气工程师,
        勘察出图章,
        其他
    }
}

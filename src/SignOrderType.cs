/*
 * Seal kinds numbered 0 to 5 in order, with 未知 at -1.
 */
namespace PdfSigner4JG
{
    enum SignOrderType
    {
        未知 = -1,
        项目负责人图章,
        施工出图章,
        注册师,
        设计出图章,
        总监图章,
        监理出图章
    }
}

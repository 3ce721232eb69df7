/*
 * Int result codes for gateway POST responses: -500 stands apart from the consecutive codes 0 to
 * 3.
 */
namespace NetOrder.Models.Dentist
{
    public enum DentistGatewayPostResponseResultCode:int
    {
        服务器异常=-500,
        成功=0,
        登录失败=1,
        无效请求=2,
        未绑定公众号=3
    }
}

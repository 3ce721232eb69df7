/*
 * Int codes for gateway POST request kinds, with explicit values 0 through 3.
 */
namespace NetOrder.Models.Dentist
{
    public enum DentistGatewayPostRequestType:int
    {
        未指定=0,
        获取挂号单二维码=1,
        叫号提醒=2,
        获取永久二维码=3
    }
}

/*
 * Joins one shipment (OrderSendId) to one order (OrderId) that it contains.
 */
namespace DentistRepository.Model
{
    public class OrderSendDetail
    {
        public int ID { get; set; }
        public int OrderSendId { get; set; }
        public int OrderId { get; set; }
    }
}

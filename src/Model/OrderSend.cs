/*
 * Records one shipment of orders to a factory: the factory, send and arrival times, express
 * company, courier number, operator and an upload flag. SerialNumber, FactoryName and
 * ExpressCompanyName are marked NotMapped and carry display values beside the stored ids.
 */
using System;
using System.ComponentModel.DataAnnotations;
using DentistRepository.Model.DataAnotation;

namespace DentistRepository.Model
{
    /// <summary>
    /// 记录订单发送信息
    /// </summary>
    public class OrderSend:Notifier
    {
        [NotMapped]
        public int SerialNumber { get; set; }

        public int ID { get; set; }

        public int FactoryId { get; set; }

        [NotMapped]
        public string FactoryName { get; set; }

        public DateTime SendDate { get; set; }

        public int? ExpressCompanyId { get; set; }

        [NotMapped]
        public string ExpressCompanyName { get; set; }

        public string CourierNumber { get; set; }

        public int? OeprateId { get; set; }

        public int IsUpload { get; set; }

        public DateTime? ArriveDate { get; set; }

        /// <summary>
        /// SendDate defaults to the local time of construction, while ArriveDate stays null until
        /// it is set.
        /// </summary>
        public OrderSend()
        {
            SendDate = DateTime.Now;
        }
    }
}

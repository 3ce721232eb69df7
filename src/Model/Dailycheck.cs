/*
 * Records one check pairing a cashier and a financer, their departments, a StartTime to EndTime
 * window and the BillMoney and RealMoney amounts; every field but ID is nullable.
 */
namespace DentistRepository.Model
{
    using System;

    public partial class Dailycheck
    {
        public int ID { get; set; }
        public Nullable<int> CashierID { get; set; }
        public Nullable<int> FinancerID { get; set; }
        public Nullable<System.DateTime> OperateTime { get; set; }
        /// <summary>
        /// Both amounts are nullable, so an unset amount reads as null rather than 0.
        /// </summary>
        public Nullable<decimal> BillMoney { get; set; }
        public Nullable<decimal> RealMoney { get; set; }
        public Nullable<int> CashierDeptID { get; set; }
        public Nullable<int> FinancerDeptID { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
    }
}

/*
 * Records an amount with its operator and time, tied to a CureID and a ChargeDetailID; every field
 * but ID is nullable, so any of them may be absent.
 */
namespace DentistRepository.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public partial class Foundremind
    {
        public int ID { get; set; }
        public Nullable<int> OperatorID { get; set; }
        public Nullable<System.DateTime> OperateTime { get; set; }
        public Nullable<decimal> MoneyCount { get; set; }
        public Nullable<int> CureID { get; set; }
        public Nullable<int> ChargeDetailID { get; set; }
    }
}

/*
 * A named form that owns its query logs; the constructor starts PatientQueryLogs as an empty
 * HashSet, so logs can be added to a new form without a null check.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace DentistRepository.Model
{
    public class Operateform
    {
        public Operateform()
        {
            this.PatientQueryLogs = new HashSet<PatientQueryLog>();
        }

        public int ID { get; set; }
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<PatientQueryLog> PatientQueryLogs { get; set; }
    }
}

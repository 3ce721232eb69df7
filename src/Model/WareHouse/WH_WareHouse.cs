/*
 * A named warehouse and its WH_GoodsInWareHouse entries; the constructor starts that collection
 * empty, so it is not null on a new instance.
 */
using System.Collections.Generic;

namespace DentistRepository.Model.WareHouse
{
    public class WH_WareHouse
    {
        public WH_WareHouse()
        {
            this.WH_GoodsInWareHouse = new HashSet<WH_GoodsInWareHouse>();
        }

        public int ID { get; set; }
        public string Name { get; set; }

        public virtual ICollection<WH_GoodsInWareHouse> WH_GoodsInWareHouse { get; set; }
    }
}

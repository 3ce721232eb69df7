/*
 * Bindable goods class arranged as a tree: ParentId and Parent point up, Children points down, and
 * WH_Goods holds the goods in this class.
 */
using System.Collections.Generic;

namespace DentistRepository.Model.WareHouse
{
    public class WH_GoodsClass:Notifier
    {
        public WH_GoodsClass()
        {
            this.WH_Goods = new HashSet<WH_Goods>();
        }
        public int ID { get; set; }
        public int? ParentId { get; set; }
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }
        #region AppDataSource
        
        public virtual ICollection<WH_Goods> WH_Goods { get; set; }
        #region Method
        /// <summary>
        /// When Children is null, copies the given items into a new list; otherwise appends each
        /// one without checking for duplicates. Returns this so calls can be chained.
        /// </summary>
        public WH_GoodsClass AddChildren(ICollection<WH_GoodsClass> children) {
            
            if (Children == null)
            {
                Children = new List<WH_GoodsClass>(children);
            }
            else {
                foreach (var i in children)
                {
                    Children.Add(i);
                }
            }
            return this;
        }
        /// <summary>
        /// Sets only this side of the link; the parent's Children is not updated.
        /// </summary>
        public WH_GoodsClass AddParent(WH_GoodsClass parent) {
            this.Parent = parent;
            return this;
        }
        #endregion
        public virtual WH_GoodsClass Parent { get; set; }
        public virtual ICollection<WH_GoodsClass> Children { get; set; }

        #endregion
    }
}

/*
 * Links objects into a chain of change notifications. Each object subscribes its own handler when
 * it is constructed. Calling NotifyDataChanged on a child first runs that handler, which notifies
 * the parent, and the parent repeats the step upward until an object has no parent.
 */
using System;
using System.Collections.Generic;

namespace MainLogic
{
    public class IObject
    {
        protected IObject parent;
        protected List<IObject> childrens = new List<IObject>();

        event Action OnDataChanged;

        protected IObject()
        {
            // Added first, so the upward notification runs before any listener added later,
            // because multicast delegates run in subscription order.
            this.AddListener(this.OnMyDataChanged);
        }

        public void NotifyDataChanged()
        {
            if (this.OnDataChanged != null)
            {
                this.OnDataChanged();
            }
        }

        public void AddListener(Action listener)
        {
            this.OnDataChanged += listener;
        }

        public void RemoveListener(Action listener)
        {
            this.OnDataChanged -= listener;
        }

        // 设置绑定mdata的父类
        public void SetParent(IObject t)
        {
            this.parent = t;
            if (!this.childrens.Contains(t))
            {
                this.childrens.Add(t);
            }
        }

        // 如果自己改变了，则告诉父类
        void OnMyDataChanged()
        {
            if (this.parent != null)
            {
                this.parent.NotifyDataChanged();
            }
        }
    }

}

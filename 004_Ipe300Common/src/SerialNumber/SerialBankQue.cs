/*
 * Wraps a FIFO Queue<T> and raises Changed after each Enqueue and each Dequeue, so subscribers see
 * every change. Count reads the inner queue directly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net.NetworkInformation;

namespace Ipe300Common.SerialNumber
{
    class SerialBankQue<T>
    {
        readonly Queue<T> queue = new Queue<T>();
        public event EventHandler Changed;
        protected virtual void OnChanged()
        {
            if (Changed != null) Changed(this, EventArgs.Empty);
        }

        public virtual void Enqueue(T item)
        {
            queue.Enqueue(item);
            OnChanged();
        }

        //取得項目列的大小
        public int Count
        {
            get { return queue.Count; }
        }

        public virtual T Dequeue()
        {
            // On an empty queue, Queue<T>.Dequeue throws InvalidOperationException, and Changed is
            // not raised.
            var t = queue.Dequeue();
            OnChanged();
            return t;
        }
    };
}

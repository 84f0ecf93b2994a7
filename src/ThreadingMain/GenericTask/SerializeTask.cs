/*
 * Turns one data object into JSON by running a queue of conversion delegates and merging their
 * outputs, in order, into one result. The category, additional key and block index are stored
 * alongside for callers to read back.
 */
using System;
using CustomDataTypes;
using DataModel;
using ServerInit;
using UnityEngine;

namespace ThreadingMain.GenericTask
{
    public class SerializeTask<T1> : ITask where T1 : IBaseInit
    {
        public T1 data;
        public SerializationType st;
        public AdditionalKey ak;
        public int blockIndex;
        private System.Collections.Generic.List<Func<T1, JSON>> tasks = new System.Collections.Generic.List<Func<T1, JSON>>();
        public JSON result = new JSON();
        public ValidationCategory vc = ValidationCategory.AdvertisingFuel;

        /// <summary>
        /// The arguments replace the field initializers, so a null result means the first
        /// delegate's output becomes the base object that later outputs merge into. A null tasks
        /// list makes Execute return at once.
        /// </summary>
        public SerializeTask(T1 data, System.Collections.Generic.List<Func<T1, JSON>> tasks, int blockIndex, ValidationCategory vc, AdditionalKey ak, JSON result = null)
        {
            this.data = data;
            this.ak = ak;
            this.vc = vc;
            this.blockIndex = blockIndex;
            this.tasks = tasks;
            this.result = result;
        }
        public void Execute()
        {
            if (tasks == null)
            {
                return;
            }
            while (tasks.Count > 0)
            {
                Func<T1, JSON> task = tasks[0];
                // Removal before the call empties the list the caller handed in, so the task runs
                // its delegates once only.
                tasks.RemoveAt(0);
                if (task != null)
                {
                    JSON tmpResult = task(data);

                    if (result != null)
                    {
                        result.Merge(tmpResult, true);
                    }
                    else
                    {
                        result = tmpResult;
                    }
                }
            }
        }
    }
}

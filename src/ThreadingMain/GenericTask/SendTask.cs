/*
 * Pipes a JSON array through a queue of delegates, each one getting the previous delegate's output
 * plus the block index. The final array is exposed as results.
 */
using System;
using CustomDataTypes;
using ServerInit;
using UnityEngine;

namespace ThreadingMain.GenericTask
{
    public class SendTask : ITask
    {
        public JSON[] results;
        public JSON[] data;
        public int blockIndex;
        public System.Collections.Generic.List<Func<JSON[], int, JSON[]>> tasks = new System.Collections.Generic.List<Func<JSON[], int, JSON[]>>();
        public JSON staticJson = new JSON();

        public SendTask(System.Collections.Generic.List<Func<JSON[], int, JSON[]>> tasks, JSON[] data, int blockIndex)
        {
            if (tasks != null)
            {
                this.tasks = tasks;
            }

            this.data = data;
            this.blockIndex = blockIndex;
        }

        public void Execute()
        {
            if (tasks == null)
            {
                return;
            }
            while (tasks.Count > 0)
            {
                Func<JSON[], int, JSON[]> task = tasks[0];
                tasks.RemoveAt(0);
                if (task != null)
                {
                    // Output feeds the next input, so delegates A then B give results = B(A(data,
                    // blockIndex), blockIndex). Null entries are skipped without breaking the
                    // chain, and the list passed to the constructor is drained.
                    data = task(data, blockIndex);
                }
            }
            results = data;
        }
    }
}

/*
 * Runs a queue of delegates against one JSON object and keeps the string returned by the last
 * non-null delegate as result.
 */
using System;
using CustomDataTypes;
using ServerInit;
using UnityEngine;

namespace ThreadingMain.GenericTask
{
    public class SaveTask : ITask
    {
        public string result;
        public JSON data;
        public System.Collections.Generic.List<Func<JSON, string>> tasks = new System.Collections.Generic.List<Func<JSON, string>>();

        public SaveTask(System.Collections.Generic.List<Func<JSON, string>> tasks, JSON data)
        {
            if (tasks != null)
            {
                this.tasks = tasks;
            }
            this.data = data;
        }

        public void Execute()
        {
            if (tasks == null)
            {
                return;
            }
            // Each delegate is removed before it runs, so the caller's list is emptied rather than
            // copied, and a second Execute call does nothing.
            while (tasks.Count > 0)
            {
                Func<JSON, string> task = tasks[0];
                tasks.RemoveAt(0);
                if (task != null)
                {
                    result = task(data);
                }
            }
        }
    }
}

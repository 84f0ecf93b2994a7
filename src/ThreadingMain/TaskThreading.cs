/*
 * AddTask runs the given method on the calling thread, passes its result straight to the callback,
 * and then returns true.
 */
using System;
using ThreadingMain.GenericTask;
using UnityEngine;

namespace ThreadingMain
{
    public class TaskThreading : MonoBehaviour
    {
        public static bool AddTask<TResult, T1>(Func<T1, TResult> threadMethod, Action<TResult> callback, T1 p1)
            where TResult : ITask
            where T1 : ITask
        {
            callback(threadMethod(p1));
            return true;
        }
    }
}

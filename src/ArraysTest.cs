/*
 * Each frame, times two ways of zero-filling an int array and logs both tick counts: one reads
 * Length in the loop test, the other caches it.
 */
using UnityEngine;

public class ArraysTest : MonoBehaviour
{
	private void Update()
	{
		// This allocates about 400 MB every frame (100,000,000 × 4 bytes).
		int[] array = new int[100000000];
		System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
		stopwatch.Start();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = 0;
		}
		stopwatch.Stop();
		long elapsedTicks = stopwatch.ElapsedTicks;
		stopwatch.Reset();
		stopwatch.Start();
		int j = 0;
		for (int num = array.Length; j < num; j++)
		{
			array[j] = 0;
		}
		stopwatch.Stop();
		Debug.Log((object)(elapsedTicks + " " + stopwatch.ElapsedTicks));
	}
}

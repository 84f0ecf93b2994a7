using System.Collections.Generic;
using CustomDataTypes;

namespace ServerActions
{
	/// <summary>
	/// The serialization results of one block: it is full when every counted task has given its
	/// result, and then its results are sent once.
	/// </summary>
	public class QueryData
	{
		public int blockIndex;

		private int tasksCount = 0;

		private bool isSent;

		private List<JSON> results = new List<JSON>();

		public QueryData(int blockIndex, bool isSent)
		{
			this.blockIndex = blockIndex;
			this.isSent = isSent;
		}

		public void countTasksInc(bool isSent)
		{
			this.tasksCount++;
			this.isSent = isSent;
		}

		public void AddResult(JSON result)
		{
			this.results.Add(result);
		}

		public bool isFullDataCollected()
		{
			return !this.isSent && this.tasksCount > 0 && this.results.Count >= this.tasksCount;
		}

		public List<JSON> GetDataToSend()
		{
			this.isSent = true;
			return new List<JSON>(this.results);
		}
	}
}

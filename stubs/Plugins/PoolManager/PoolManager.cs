// Stand-in for PoolManager's PoolManager: the table of the scene's spawn pools by name. A
// SpawnPool adds itself when it wakes and leaves when it is destroyed.
using System.Collections.Generic;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict : Dictionary<string, SpawnPool>
	{
	}
}

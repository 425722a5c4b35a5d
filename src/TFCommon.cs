using System.Collections.Generic;
using UnityEngine;

public class TFCommon
{
	private static TFCommon _instance;

	public static TFCommon Instance()
	{
		if (_instance == null)
		{
			_instance = new TFCommon();
		}
		return _instance;
	}

	/// <summary>
	/// count distinct numbers from 0 to max-1 in random order; asking for all of them shuffles.
	/// </summary>
	public List<int> GetRandomNumbers(int max, int count)
	{
		List<int> pool = new List<int>();
		for (int i = 0; i < max; ++i)
		{
			pool.Add(i);
		}
		List<int> result = new List<int>();
		for (int i = 0; i < count && pool.Count > 0; ++i)
		{
			int index = Random.Range(0, pool.Count);
			result.Add(pool[index]);
			pool.RemoveAt(index);
		}
		return result;
	}
}

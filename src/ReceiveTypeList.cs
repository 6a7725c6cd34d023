/*
 * Holds eight lists of receive types, one per direction and distance pair, filled once by init;
 * getType returns a random entry from the pair's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReceiveTypeList
{
	/* static */
	public static List<int>[] typeList = new List<int>[]
	{
		new List<int>(),
		new List<int>(),
		new List<int>(),
		new List<int>(),
		new List<int>(),
		new List<int>(),
		new List<int>(),
		new List<int>()
	};

	private static bool isInit = false;

	public static void init()
	{
		if(isInit)
			return;

		typeList[0].Add(0);
		typeList[0].Add(1);
		typeList[0].Add(2);
		typeList[0].Add(3);
		typeList[0].Add(4);

		typeList[2].Add(0);

		typeList[4].Add(0);
		typeList[4].Add(4);

		typeList[6].Add(0);

		typeList[1].Add(5);
		typeList[1].Add(6);
		typeList[1].Add(7);
		typeList[1].Add(8);

		typeList[3].Add(5);
		typeList[3].Add(6);
		typeList[3].Add(7);
		typeList[3].Add(8);

		typeList[5].Add(5);
		typeList[5].Add(6);
		typeList[5].Add(7);
		typeList[5].Add(8);

		typeList[7].Add(6);
		typeList[7].Add(7);
		typeList[7].Add(8);

		isInit = true;
	}

	public static int getType(ReceiveDirectionType directionType, ReceiveDistanceType distanceType)
	{
		// The index is 2 * direction + distance, so direction 1 and distance 1 pick list 3, types
		// 5 to 8; Random.Range's upper bound is exclusive, so every entry can be drawn.
		List<int> getList = typeList[2 * (int) directionType + (int) distanceType];
		return getList[Random.Range(0, getList.Count)];
	}
}

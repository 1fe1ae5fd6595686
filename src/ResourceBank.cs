/*
 * Loads every ball prefab from Resources when the class is first used and keeps them in a static
 * dictionary keyed by BallPrefab, with one entry per member.
 */
using Bloodstone.Core;
using System.Collections.Generic;
using UnityEngine;

public class ResourceBank : Singleton<ResourceBank>
{
    /// <summary>
    /// The as cast gives null rather than throwing when a path is missing or is not a GameObject,
    /// so a bad path only shows up later as a null prefab.
    /// </summary>
    public static Dictionary<BallPrefab, GameObject> BallPrefabs = new Dictionary<BallPrefab, GameObject>{
		{BallPrefab.Default,	Resources.Load("Prefabs/Ball")			as GameObject},
		{BallPrefab.Smiley,		Resources.Load("Prefabs/Ball_smiley")	as GameObject},
		{BallPrefab.Ball2,		Resources.Load("Prefabs/Ball_2")		as GameObject},
		{BallPrefab.Ball3,		Resources.Load("Prefabs/Ball_3")		as GameObject},
		{BallPrefab.Ball4,		Resources.Load("Prefabs/Ball_4")		as GameObject},
		{BallPrefab.Ball5,		Resources.Load("Prefabs/Ball_5")		as GameObject},
		{BallPrefab.Ball6,		Resources.Load("Prefabs/Ball_6")		as GameObject},
		{BallPrefab.Ball7,		Resources.Load("Prefabs/Ball_7")		as GameObject},
		{BallPrefab.Ball8,		Resources.Load("Prefabs/Ball_8")		as GameObject},
		{BallPrefab.Ball9,		Resources.Load("Prefabs/Ball_9")		as GameObject},
    };
}

/*
 * Spawns obstacles on request and ignores requests once the game is over. ID 0 spawns a mountain,
 * ID 1 a robin, ID 2 spikes. Each clone is renamed to its prefab's name, dropping Unity's
 * "(Clone)" suffix, because other scripts match objects by name. Mountains follow the static
 * mountainType, which ObstacleBehaviour also reads: after type 1 or 2 the next comes from
 * mountain_arr (type 1) or mountain_arr4 (type 4); after type 3 or 4 it comes from mountain_arr2
 * (type 2) or mountain_arr3 (type 3).
 */
using System;


using UnityEngine;

[Serializable]
public partial class ObstacleMaster : MonoBehaviour
{
	public GameObject landscapeHolder;
	public GameObject airborneHolder;
	public GameObject ceilingHolder;
	[NonSerialized]
	public static int mountainType = 1;
	[NonSerialized]
	public static int obstacleCount = 2;
	public GameObject[] mountain_arr;
	public GameObject[] mountain_arr2;
	public GameObject[] mountain_arr3;
	public GameObject[] mountain_arr4;
	public GameObject[] robin_arr;
	public GameObject[] spikes_arr;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void SpawnObstacle(int obstacleID, float x)
	{
		if(!GameMaster.gameOver)
		{
			//Mountains
			if(obstacleID == 0)
			{
				// Mountains sit at the negated world y of the screen's top edge.
				var pPos = new Vector2(x, -Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y);
				
				if(mountainType == 1 || mountainType == 2)
				{
					// The set is chosen in proportion to array lengths; with 3 and 1 entries,
					// typeRand 0 to 2 gives type 1 and 3 gives type 4.
					var typeRand = UnityEngine.Random.Range(0, mountain_arr.Length + mountain_arr4.Length);
					if(0 <= typeRand && typeRand < mountain_arr.Length)
					{
						mountainType = 1;
						var rand = UnityEngine.Random.Range(0, mountain_arr.Length);
						(Instantiate(mountain_arr[rand], pPos, Quaternion.identity) as GameObject).name = mountain_arr[rand].name;
					}
					else if(mountain_arr.Length <= typeRand && typeRand < mountain_arr.Length + mountain_arr4.Length)
					{
						mountainType = 4;
						var rand1 = UnityEngine.Random.Range(0, mountain_arr4.Length);
						(Instantiate(mountain_arr4[rand1], pPos, Quaternion.identity) as GameObject).name = mountain_arr4[rand1].name;
					}
				}
				else if(mountainType == 4 || mountainType == 3)
				{
					// The same proportional choice is made between mountain_arr2 and
					// mountain_arr3.
					var typeRand = UnityEngine.Random.Range(0, mountain_arr2.Length + mountain_arr3.Length);
					if(0 <= typeRand && typeRand < mountain_arr2.Length)
					{
						mountainType = 2;
						var rand = UnityEngine.Random.Range(0, mountain_arr2.Length);
						(Instantiate(mountain_arr2[rand], pPos, Quaternion.identity) as GameObject).name = mountain_arr2[rand].name;
					}
					else if(mountain_arr2.Length <= typeRand && typeRand < mountain_arr2.Length + mountain_arr3.Length)
					{
						mountainType = 3;
						var rand1 = UnityEngine.Random.Range(0, mountain_arr3.Length);
						(Instantiate(mountain_arr3[rand1], pPos, Quaternion.identity) as GameObject).name = mountain_arr3[rand1].name;
					}
				}
			}
			
			//Robin
			else if (obstacleID == 1)
			{
				// A robin's y is random within 10 units inside both vertical bounds derived from
				// the screen top.
				var pYPos = UnityEngine.Random.Range(-Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y + 10, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y - 10);
				
				var rand = UnityEngine.Random.Range(0, robin_arr.Length);
				(Instantiate(robin_arr[rand], new Vector2(x, pYPos), Quaternion.identity) as GameObject).name = robin_arr[rand].name;
			}
			
			//Spikes
			else if (obstacleID == 2)
			{
				// Spikes are placed at the world y of the screen's top edge.
				var pPos = new Vector2(x, Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y);
				var rand = UnityEngine.Random.Range(0, spikes_arr.Length);
				(Instantiate(spikes_arr[rand], pPos, Quaternion.identity) as GameObject).name = spikes_arr[rand].name;
			}
		}
	}
}

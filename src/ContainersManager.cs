/*
 * Moves the MovingPlatform objects between the cells of a three by three grid during play. Start
 * marks the occupied cells, and a coroutine then periodically gives each idle platform a random
 * free neighbouring cell, but only while PlayerManager reports IN_GAME. After each round, a second
 * coroutine waits until every platform has stopped and then asks PlayerManager to recalculate
 * pathfinding.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ContainersManager : MonoBehaviour
{
	
	/// <summary>
	/// Column and row steps to the four neighbouring cells.
	/// </summary>
	private int[][] m_deltas = new int[][]
	{
		new int[]{0, -1},
		new int[]{1, 0},
		new int[]{0, 1},
		new int[]{-1, 0}
	};

	private bool[] m_Occupied;
	private PlayerManager playerManager;

	private WaitForEndOfFrame m_wait = new WaitForEndOfFrame();
	
	void Start()
	{
		playerManager = FindObjectOfType<PlayerManager>();

		m_Occupied = new bool[9];
		foreach(MovingPlatform MP in FindObjectsOfType<MovingPlatform>())
		{
			m_Occupied[MP.m_CurrentIndex] = true;
		}

		StartCoroutine(cr_manager());
	}

	private IEnumerator cr_manager()
	{
		while(true)
		{
			// The int overload of Random.Range excludes its maximum, so each wait lasts 6 to 9
			// whole seconds.
			yield return new WaitForSeconds(Random.Range(6, 10));

			if(playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
				moveCrates();
		}
	}

	private void moveCrates()
	{
		List<int> dest = new List<int>();
		List<int> origins = new List<int>();

		foreach(MovingPlatform MP in FindObjectsOfType<MovingPlatform>())
		{
			if(!MP.m_Moving)
			{
				int dir;

				// Cell index = column + 3 * row, so index 5 is column 2, row 1; a step right would
				// reach column 3 and is rejected.
				int origY = MP.m_CurrentIndex % 3;
				int origZ = MP.m_CurrentIndex / 3;
				int destX;
				int destY;
				int destIndex;

				int attempts = 0;
				do
				{
					dir = Random.Range(0, 4);

					destX = origY + m_deltas[dir][0];
					destY = origZ + m_deltas[dir][1];

					destIndex = destX + 3 * destY;

					if(destX >= 0 && destX <= 2 &&
					   destY >= 0 && destY <= 2 &&
					   !m_Occupied[destIndex] &&
					   dest.IndexOf(destIndex) == -1)
						break;

					attempts++;
				}
				while(attempts < 30) ;

				// After 30 failed tries the platform stays in place.
				if(attempts < 30)
				{
					dest.Add(destIndex);

					m_Occupied[destIndex] = true;
					origins.Add(MP.m_CurrentIndex);
					// Passes the index offset, for example 8 - 5 = 3 for a move to the next row.
					MP.MoveToNext(destIndex - MP.m_CurrentIndex);
				}
			}
		}
		
		// The cells left by the platforms that moved this round are freed afterwards, so their
		// chosen destinations stay marked occupied.
		foreach(int origin in origins)
		{
			m_Occupied[origin] = false;
		}

		// Restarting by name keeps a single waiter running; StopCoroutine with a string stops only
		// coroutines started with that string, as they are here.
		StopCoroutine("cr_recalculatePath");
		StartCoroutine("cr_recalculatePath");
	}

	private IEnumerator cr_recalculatePath()
	{
		bool anyMoving;

		do
		{
			yield return m_wait;

			anyMoving = false;
			foreach(MovingPlatform platform in FindObjectsOfType<MovingPlatform>())
			{
				if(platform.m_Moving)
				{
					anyMoving = true;
					break;
				}
			}
		}
		while(anyMoving);

		FindObjectOfType<PlayerManager>().RecalculatePathfinding();
	}
}

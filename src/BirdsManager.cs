using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps pooled birds on the perches that are its children. A bird flies off when a living fighter
/// comes within BIRD_PLAYER_DISTANCE, waits off screen and flies back to its perch once nobody is
/// near it. A shot bird is replaced by one flying in from off screen.
/// </summary>
public class BirdsManager : MonoBehaviour
{
	public string m_Bird = "Bird";
	public float m_Speed = 100f;
	public float m_OffscreenDistance = 400f;
	public float m_ReturnDelay = 5f;

	class Bird
	{
		public ShootableBirdScript script;
		public Transform perch;
		public int state;
		public Vector3 direction;
		public float offscreenTime;
	}

	List<Bird> m_birds = new List<Bird>();

	void Start()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			generateBird(false);
		}
	}

	/// <summary>
	/// Sends a new bird to the least used perch, sitting on it or, with a_offscreen, flying in.
	/// </summary>
	public void generateBird(bool a_offscreen)
	{
		removeShotBirds();
		Transform perch = null;
		int fewest = int.MaxValue;
		for (int i = 0; i < transform.childCount; i++)
		{
			int count = m_birds.FindAll(b => b.perch == transform.GetChild(i)).Count;
			if (count < fewest)
			{
				fewest = count;
				perch = transform.GetChild(i);
			}
		}

		Bird bird = new Bird();
		bird.perch = perch;
		bird.direction = new Vector3(Random.Range(0, 2) == 0 ? -1 : 1, 1, 0).normalized;
		Vector3 position = a_offscreen ? perch.position + bird.direction * m_OffscreenDistance : perch.position;
		bird.script = PoolManager.instance.InstantiatePooled(m_Bird, position, Quaternion.identity).GetComponent<ShootableBirdScript>();
		bird.script.Reset();
		setState(bird, a_offscreen ? ConstantDefs.BIRD_STATE_FLYIN : ConstantDefs.BIRD_STATE_IDLE);
		m_birds.Add(bird);
	}

	void Update()
	{
		removeShotBirds();
		PlayerControlScript[] players = FindObjectsOfType<PlayerControlScript>();

		foreach (Bird bird in m_birds)
		{
			Transform body = bird.script.transform;
			switch (bird.state)
			{
			case ConstantDefs.BIRD_STATE_IDLE:
			case ConstantDefs.BIRD_STATE_FLYIN:
				PlayerControlScript player = findPlayerNear(players, body.position);
				if (player != null)
				{
					// Up and away from the fighter.
					bird.direction = new Vector3(body.position.x >= player.transform.position.x ? 1 : -1, 1, 0).normalized;
					setState(bird, ConstantDefs.BIRD_STATE_FLYOUT);
				}
				else if (bird.state == ConstantDefs.BIRD_STATE_FLYIN)
				{
					Vector3 toPerch = bird.perch.position - body.position;
					if (toPerch.magnitude <= m_Speed * Time.deltaTime)
					{
						body.position = bird.perch.position;
						setState(bird, ConstantDefs.BIRD_STATE_IDLE);
					}
					else
					{
						body.position += toPerch.normalized * m_Speed * Time.deltaTime;
					}
				}
				break;

			case ConstantDefs.BIRD_STATE_FLYOUT:
				body.position += bird.direction * m_Speed * Time.deltaTime;
				if (Vector3.Distance(body.position, bird.perch.position) >= m_OffscreenDistance)
				{
					bird.offscreenTime = Time.time;
					setState(bird, ConstantDefs.BIRD_STATE_OFFSCREEN);
				}
				break;

			case ConstantDefs.BIRD_STATE_OFFSCREEN:
				if (Time.time - bird.offscreenTime >= m_ReturnDelay && findPlayerNear(players, bird.perch.position) == null)
				{
					setState(bird, ConstantDefs.BIRD_STATE_FLYIN);
				}
				break;
			}
		}
	}

	/// <summary>
	/// A shot bird loses its collider at once and goes back to the pool a little later.
	/// </summary>
	void removeShotBirds()
	{
		m_birds.RemoveAll(b => !b.script.gameObject.activeInHierarchy || !b.script.GetComponentInChildren<BoxCollider2D>().enabled);
	}

	void setState(Bird a_bird, int a_state)
	{
		a_bird.state = a_state;
		a_bird.script.GetComponent<tk2dSpriteAnimator>().Play(a_state == ConstantDefs.BIRD_STATE_IDLE ? ConstantDefs.ANM_BIRD_IDLE : ConstantDefs.ANM_BIRD_FLY);
		// Flying in heads back toward the perch, against the way the bird left.
		float heading = a_state == ConstantDefs.BIRD_STATE_FLYIN ? -a_bird.direction.x : a_bird.direction.x;
		a_bird.script.GetComponent<tk2dSprite>().FlipX = heading < 0;
	}

	PlayerControlScript findPlayerNear(PlayerControlScript[] a_players, Vector3 a_position)
	{
		foreach (PlayerControlScript player in a_players)
		{
			if (!player.isDead() && Vector3.Distance(player.transform.position, a_position) < ConstantDefs.BIRD_PLAYER_DISTANCE)
			{
				return player;
			}
		}
		return null;
	}
}

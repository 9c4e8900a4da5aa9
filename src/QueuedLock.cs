/*
 * A first-in, first-out lock for polling callers. AcquireToken hands out an unlocked token when
 * nothing holds the lock, otherwise a locked token that joins the queue. ReleaseToken unlocks the
 * oldest waiting token, or frees the lock when none wait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QueuedLock
{
	public class Token
	{
		public bool locked;
	}

	Token _activeToken;
	Queue<Token> _internal_queue;

	public QueuedLock()
	{
		_internal_queue = new Queue<Token>();
	}

	public bool hasTokens ()
	{
		return (_internal_queue.Count > 0);
	}

	/// <summary>
	/// Meant for the current holder: it passes the lock to the next waiter, who sees its locked
	/// flag turn false.
	/// </summary>
	public void ReleaseToken ()
	{
		if(_internal_queue.Count > 0)
		{

			Token token = _internal_queue.Dequeue ();
			token.locked = false;
			_activeToken = token;			
		}
		else
		{
			_activeToken = null;		
		}
	}

	public Token AcquireToken()
	{
		Token t = new Token ();

		if(_activeToken == null)
		{
			t.locked = false;
			_activeToken = t;
		}
		else
		{
			t.locked = true;
			_internal_queue.Enqueue(t);
		}
	
		return t;
	}
}

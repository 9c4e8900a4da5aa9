/*
 * Runs a scripted scene's branches of actions step by step. ResetAndCheckEligible rebuilds the
 * context from references and tests the requirements. Start creates the Local object and starts
 * the first branch. Execute is then called repeatedly: it advances one action on each non-running
 * result and climbs to parent sequences when a sequence ends, until it returns false. Branch
 * aliases, running and done are published as scene variables for conditions to read.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NEScene : NEObject, INEWeighted
{
	public NEContext m_context = new NEContext ();
	
	public string m_id;
	public string m_title;
	public string m_description;

	public int m_priority;
	public int m_intensity;

	public List<string> m_tags;
	public List<NEActor> m_actors;
	public List<NEReference> m_references;
	public List<NECondition> m_requirements;
	public List<NEBranch> m_branches;

	public bool m_running;

	private NEActionSequence m_nextActionSequence;
	private NEActionSequence m_currentActionSequence;
	private NEObject m_localNEObject;

	public bool m_done;
	
	private NEEventSceneResult m_eventResult;

	public override string ToString ()
	{
		return m_id;
	}

	public bool ResetAndCheckEligible ()
	{	
		// Clearing also removes the Local entry, so calling this during a run leaves [Local.x]
		// unresolved.
		m_context.Clear ();
		
		if (m_references != null) {
			foreach (NEReference reference in m_references) {
				// References register in list order, so a later reference's target can use a name
				// set by an earlier one.
				reference.Evaluate ();
			}
		}
		
		if (m_requirements != null) {
			foreach (NECondition condition in m_requirements) {		
				// The first failing requirement ends the check, and a null or empty list makes the
				// scene eligible.
				if (!condition.Evaluate (m_context))
					return false;
			}
		}
		
		return true;
	}

	public void Start ()
	{
		m_localNEObject = new NEObject ();
		
		m_context.Register (NEConstants.LOCAL, m_localNEObject);

		m_running = true;

		Set (NEConstants.FIELD_RUNNING, true);		
		
		m_eventResult = NEEventSceneResult.SUCCESS;

		// m_branches must hold at least one branch, and index 0 is the entry point.
		startActionSequence (m_branches [0]);
	}
	
	public void InitializeFields ()
	{
		Set (NEConstants.FIELD_RUNNING, false);
		Set (NEConstants.FIELD_DONE, false);
		
		foreach (NEBranch branch in m_branches) {
			Set (branch.m_alias, false);
		}
	}
	
	public void Stop ()
	{
		m_context.Unregister (NEConstants.LOCAL);

		m_running = false;
		m_done = true;

		Set (NEConstants.FIELD_RUNNING, false);
		Set (NEConstants.FIELD_DONE, true);
	}

	public void RerouteActionSequence (NEActionSequence a_sequence)
	{
		m_nextActionSequence = a_sequence;
	}

	public NEBranch GetBranchByName (string a_name)
	{
		return m_branches.Find (b => b.m_alias == a_name);
	}

	private void startActionSequence (NEActionSequence a_sequence)
	{
		// Only branches set their alias flag. Other sequences get the current sequence as parent,
		// so Execute resumes that sequence after they end. A branch keeps its existing parent,
		// which is null unless assigned.
		if (a_sequence.GetType () == typeof(NEBranch))
		{
			Set (((NEBranch)a_sequence).m_alias, true);
			
			if (NarrativeEngineManager.instance.m_Debug)
			{
				Debug.Log ("Rerouting to :" + ((NEBranch)a_sequence).m_alias);
			}
		}
		else
		{
			a_sequence.m_parent = m_currentActionSequence;
		}
		
		m_currentActionSequence = a_sequence;

		startAction (0);
	}

	private void startAction (int a_index)
	{
		INEAction action = m_currentActionSequence.startAction (a_index);

		if (action != null) {
			// Scene is set before Start so that the action can use m_scene.m_context there.
			action.Scene = this;
			action.Start ();

			if (NarrativeEngineManager.instance.m_Debug)
			{
				Debug.Log ("[" + (m_currentActionSequence.GetType () == typeof(NEBranch) ? ((NEBranch)m_currentActionSequence).m_alias : string.Empty) + "] Action : " + action.ToString ());
			}
		}
	}

	// Returns false if the scene should stop
	public bool Execute ()
	{
		// Current action
		INEAction action = m_currentActionSequence.m_actions == null ? null : m_currentActionSequence.m_actions [m_currentActionSequence.m_currentAction];

		// Nothing to update
		NEActionResult actionResult = action == null ? NEActionResult.SUCCESS : action.Update ();

		// ABORT ends the scene without calling the action's Stop.
		if (actionResult == NEActionResult.ABORT) {
			return false;
		} else if (actionResult == NEActionResult.REROUTE) {
			action.Stop ();
			// RerouteActionSequence must have set m_nextActionSequence before the action returns
			// REROUTE.
			startActionSequence (m_nextActionSequence);
		} else if (actionResult != NEActionResult.RUNNING) {
			// Succes, jump to next action
			if(action != null)
				action.Stop ();
			
			// Is there a next action?
			int nextActionIndex = m_currentActionSequence.GetNextActionIndex ();
			
			// Example: an inserted sequence finishes its second and last action and climbs to its
			// parent. If the parent's cursor is on action 1 of 3, action 2 starts, because the
			// cursor still points at the action that rerouted.
			if (nextActionIndex == -1) {
				// No, go up until a non-finished action sequence
				NEActionSequence parent = m_currentActionSequence;
				
				do {
					parent = parent.m_parent;
				} while (parent != null && parent.GetNextActionIndex () == -1);
				
				if (parent == null) {
					// Finished
					return false;
				} else {
					m_currentActionSequence = parent;
					startAction (m_currentActionSequence.GetNextActionIndex ());
				}
			} else {
				// Yes, go to next action
				startAction (nextActionIndex);
			}
		}

		// Continue
		return true;
	}
	
	// INEWeighted
	public float GetWeight ()
	{
		// Priority serves as the weight for NEUtils.GetRandomBetweenWeighted.
		return m_priority;
	}
	
	// Type
	public bool ContainsTag (string a_tag)
	{
		return m_tags == null ? false : m_tags.IndexOf (a_tag) == -1 ? false : true;
	}

	// Events only
	public NEEventSceneResult GetEventResult ()
	{
		return m_eventResult;
	}
	
	public void SetEventResult (NEEventSceneResult a_result)
	{
		m_eventResult = a_result;
	}

}

/*
 * Wraps one expression string, evaluated as a boolean against a context.
 */
using UnityEngine;

public class NECondition
{
	public string m_if;

	public bool Evaluate (NEContext a_context)
	{	
		return NEUtils.EvaluateConditionnalExpression (a_context, m_if);
	}
}

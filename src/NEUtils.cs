/*
 * Text interpretation and expression helpers for the narrative engine. Interpret replaces each
 * top-level [path] in a string with the result of InterpretTag. InterpretTag walks a dotted path
 * that starts in the scene context, falls back to the global one, and follows nested references
 * down to a variable or an object. Conditions and formulas pass through Interpret with quoting on
 * and are then evaluated by NCalc. GetRandomBetweenWeighted picks an item in proportion to its
 * weight.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

public static class NEUtils
{
	public static char m_delimiter = '\\';
	public static Regex m_regex = new Regex (@"\[(.*?)\]{1,}");

	public static char m_charEvaluationCompliant = '\'';

	public static string Interpret (NEContext a_context, string a_string, bool a_stringEvaluationCompliant = false)
	{
		if (string.IsNullOrEmpty (a_string))
			return a_string;

		string result = a_string;
		int index = 0;

		List<string> expressions = new List<string> ();
		
		int start = result.IndexOf ('[', index);
		do {
			if (start != -1)
			{
				int depth = 0;
				// Depth counts the nested '[' after the opener, so "[Game.[Local.key]]" is taken
				// whole and its inner part is left to InterpretTag.
				for (int i = start + 1; i < result.Length; i++) {
					if (result [i] == '[')
						depth++;
						
					if (result [i] == ']') {
						depth--;
		
						if (depth < 0) {
							expressions.Add(result.Substring (start, i - start + 1));
							index = i + 1;
							if (index < result.Length) {
								start = result.IndexOf ('[', index);
							} else {
								start = -1;
							}
							
							break;
						}
					}
				}
	
				// A depth of 0 or more here means no closing bracket was found.
				if (depth >= 0)
					break;
			}
		} while(start != -1);
				
		foreach (string expression in expressions) {
			// Replace swaps every occurrence, so a repeated tag is resolved the first time and
			// later entries for it find nothing left. For example, "Hi [Player.name]" calls
			// InterpretTag with "Player.name".
			result = result.Replace (expression, InterpretTag (a_context, expression.Substring (1, expression.Length - 2), a_stringEvaluationCompliant));
		}

		return result;
	}
	
	public static string InterpretTag (NEContext a_context, string a_tag, bool a_stringEvaluationCompliant = false)
	{
		// Try to find inner brackets
		MatchCollection matches = m_regex.Matches (a_tag);
		
		// A single inner bracket group is substituted first. With no group or with several, the
		// tag is split as written.
		if (matches.Count == 1) {
			string value = matches [0].Value;
			a_tag = a_tag.Replace (value, InterpretTag (a_context, value.Substring (1, value.Length - 2), a_stringEvaluationCompliant));
		}
		
		string[] arr1 = a_tag.Split (new char[] { '.' });
		
		string o1 = arr1 [0];
		INEHandled currentInstance = a_context.Get (o1);

		// An unknown first name logs a warning and yields an empty or quoted empty string.
		if (currentInstance == null) {
			currentInstance = NarrativeEngineManager.instance.Context.Get (o1);

			if (currentInstance == null) {			
				Debug.LogWarning ("No NEObject found with name '" + o1 + "'");
				
				return a_stringEvaluationCompliant ? NEUtils.MakeStringEvaluationCompliant (string.Empty) : string.Empty;
			}
		}

		string key = null;
		
		// Retrieve instance from tags
		int i = 1;
		// Each part that names a reference moves the walk into that object. The first part that
		// does not becomes the key read with GetAsString, and any parts after it are ignored. If
		// every part resolves, the result is the final object's ToString.
		while (i < arr1.Length) {
			key = arr1 [i];

			INEHandled subInstance = currentInstance.GetAsReference (key);

			if (subInstance == null) {
				break;
			} else {
				currentInstance = subInstance;
				key = null;
			}

			i++;
		}

		return string.IsNullOrEmpty (key) ? currentInstance.ToString (a_stringEvaluationCompliant) : currentInstance.GetAsString (key, a_stringEvaluationCompliant);
	}

	public static INEHandled InterpretTagAsReference (NEContext a_context, string a_tag)
	{
		// Try to find inner brackets
		MatchCollection matches = m_regex.Matches (a_tag);

		if (matches.Count == 1) {
			string value = matches [0].Value;
			a_tag = a_tag.Replace (value, InterpretTag (a_context, value.Substring (1, value.Length - 2)));
		}
		
		string[] arr1 = a_tag.Split (new char[] { '.' });

		string o1 = arr1 [0];
		INEHandled currentInstance = a_context.Get (o1);
		
		if (currentInstance == null) {
			currentInstance = NarrativeEngineManager.instance.Context.Get (o1);
			
			if (currentInstance == null) {
				return null;
			}
		}
		
		string key = null;
		
		// Retrieve instance from tags
		int i = 1;
		while (i < arr1.Length) {
			key = arr1 [i];
			
			INEHandled subInstance = currentInstance.GetAsReference (key);
			
			if (subInstance == null) {
				break;
			} else {
				currentInstance = subInstance;
				key = null;
			}
			
			i++;
		}
		
		// A trailing non-reference part was already tried as a reference, so in that case the
		// result is null.
		return string.IsNullOrEmpty (key) ? currentInstance : currentInstance.GetAsReference (key);
	}

	public static string MakeStringEvaluationCompliant (string a_string)
	{
		// Wraps the text in single quotes unless it already starts or ends with one. For example,
		// "abc" becomes "'abc'" and an empty string becomes "''".
		return a_string == string.Empty || (a_string [0] != m_charEvaluationCompliant && a_string [a_string.Length - 1] != m_charEvaluationCompliant) ? new StringBuilder ().Append (m_charEvaluationCompliant).Append (a_string).Append (m_charEvaluationCompliant).ToString () : a_string;
	}
	
	// CONDITIONS		
	public static bool EvaluateConditionnalExpression (NEContext a_context, string a_expression)
	{
		// Quoting turns string values into literals. After Awake, "[Game.lastFight] == 'WIN'"
		// becomes "'' == 'WIN'", which is false. A non-boolean result fails the cast.
		string expr = Interpret (a_context, a_expression, true);
		
		NCalc.Expression expression = new NCalc.Expression (expr);

		try {
			return (bool)expression.Evaluate ();
		} catch (NCalc.EvaluationException e) {
			// Logs both the raw and the interpreted text, then rethrows.
			Debug.Log ("Evaluating condition '" + a_expression + "' => '" + expr + "' exception!");
			throw e;
		}
	}
	
	// FORMULAS
	public static float EvaluateNumericExpression (NEContext a_context, string a_expression)
	{
		string expr = Interpret (a_context, a_expression, true);
		
		NCalc.Expression expression = new NCalc.Expression (expr);
		
		object result = expression.Evaluate ();
		
		float test = 0;
		
		// A double, int or float result becomes a float, and any other result type gives 0.
		if (result is double) {
			test = (float)(double)result;
		} else if (result is int) {
			test = (int)result;
		} else if (result is float) {
			test = (float)result;
		}
		
		return test;
	}
	
	// ALGO
	public static T GetRandomBetweenWeighted<T> (List<T> a_conditions)
	{
		float totalWeight = 0;
		
		foreach (T condition in a_conditions) {
			totalWeight += ((INEWeighted)condition).GetWeight ();
		}
		
		// Every item must implement INEWeighted. With weights 1 and 3 and r = 2.5, r drops to 1.5
		// and then to -1.5, so the second item is chosen. An empty list returns default.
		float r = Random.Range (0, totalWeight);
		
		foreach (T condition in a_conditions) {			
			r -= ((INEWeighted)condition).GetWeight ();
			
			if (r <= 0)
				return condition;
		}
		
		return default(T);
	}

}

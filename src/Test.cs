/*
 * Debug harness. Pressing T logs the narrative context's interpretation of a template with
 * bracketed Game fields, one of them nested, then evaluates each sample expression with NCalc and
 * logs the result cast to bool.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
    string[] expressions = new string[] {
        "2>=3",
        "2>=1 && 1>=2",
        "2>=1 || 1>=2",
        "'toto'=='toto'",
        "'toto'=='totu'",
        "'toto'",
        "''"
    };

	void Start () 
    {
	}
	
	void Update () 
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            Debug.Log(NEUtils.Interpret(NarrativeEngineManager.instance.Context, "Total bioronite : [Game.Bioronite] units or [Game.[Game.FieldBioronite]]", false));
            foreach (string e in expressions)
            {
                NCalc.Expression expr = new NCalc.Expression(e);
                Debug.Log("Evaluating '" + e + "':" + (bool)expr.Evaluate());
            }
        }
	}
}

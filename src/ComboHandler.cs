/*
 * Groups hits into combos. Each processCombo call adds hits and flags to the open combo and
 * restarts a comboWindowTime timer. When the timer runs out, endCombo scores the combo into the
 * super gauge, notifies onCombo and starts the on-screen display. Start caches the player and
 * super components that endCombo uses.
 */
using UnityEngine;
using System.Collections;

public class ComboHandler : MonoBehaviour
{
	public delegate void ComboEvent( Combo aCombo );

	private Combo _combo;
	public float comboWindowTime = 2;

    public float delayBtwComboFlags = 0.3f;

    private PlayerControlScript playerControlScript;
    private SuperHandler superHandler;

    public static bool[] buildComboFlagsFromSingle(int singleFlag)
    {
        // Only singleFlag is set. An index outside the tag range yields all false.
        bool[] flags = new bool[ConstantDefs.SPRITE_TAGS.Length];
        for(int i = 0; i < flags.Length; i++)
        {
	        flags[i] = (i == singleFlag);
        }
        return flags;
    }

    /// <summary>
    /// flags must be at least as long as SPRITE_TAGS, because appendToCombo indexes it over every
    /// tag.
    /// </summary>
    public void processCombo(int hits, bool[] flags)
    {
		if(_combo == null)
			openNewCombo();
		
        appendToCombo(hits, flags);
    }

	private void openNewCombo() {
		_combo = new Combo();
		Invoke("endCombo", comboWindowTime);
	}

    private void appendToCombo(int hits, bool[] flags)
    {
        // Cancelling and rescheduling makes the combo close comboWindowTime after its last hit,
        // not its first.
        CancelInvoke("endCombo");
        _combo.count += hits;

        for(int i = 0; i < _combo.comboFlags.Length; i++) {
            if(flags[i])
                _combo.comboFlags[i] += 1;
        }
		
        Invoke("endCombo", comboWindowTime);
    }

	private void endCombo() {
		// Exactly two or three counts on flag 3 are swapped for flag 8 or flag 9, and the main
		// player's matching kill counter goes up.
		if(_combo.comboFlags[3] == 2) {
			_combo.comboFlags[3] = 0;
			_combo.comboFlags[8] = 1;
			if(playerControlScript.IsMainPlayer())
			{
				ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALDOUBLEKILLS, 1);
			}
		}else if(_combo.comboFlags[3] == 3) {	
			_combo.comboFlags[3] = 0;
			_combo.comboFlags[9] = 1;
			if(playerControlScript.IsMainPlayer())
			{
				ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALTRIPLEKILLS, 1);
			}
		}

    	// Each hit after the first is worth 5. For example, 3 hits with no flags give 10 and pass
    	// the check below, while 2 hits alone give 5 and do not.
    	int totalPointGained = (_combo.count-1) * 5;

        for(int i = 0; i < _combo.comboFlags.Length; i++) {
            totalPointGained += _combo.comboFlags[i] * ConstantDefs.SUPER_POINT_FOR_FLAG[i];
        }

        if(totalPointGained > 5)
        {

            float realGauge = 0;
            if(!superHandler.IsSuperLevel2InCourse())
                realGauge = playerControlScript.superGaugeManager.reloadGauge(totalPointGained);

            if(realGauge > 0f)
            {
                GameObject drop = PoolManager.instance.InstantiatePooled("LifeDrop", transform.FindChild("HUD").position, Quaternion.identity, null);
                drop.GetComponent<AnimatedTextScript>().Play( playerControlScript.superGaugeManager.isFull() ? "FULL SP" : "+"+realGauge, ConstantDefs.COLOR_SUPER_POPUP );
            }
        }

	    if(onCombo != null)
	        onCombo(_combo);

	    Combo temp = _combo;
		// Cleared before the display starts, so the next hit opens a fresh combo while this one is
		// still on screen.
		_combo = null;
		
		StartCoroutine( displayCombo(temp) );
	}

    IEnumerator displayCombo(Combo aCombo)
    {
	    GameObject displayerObject= PoolManager.instance.InstantiatePooled("ComboDisplayer", UIManager.instance.GetDisplayPoint(transform.position + Vector3.up * 44f), Quaternion.identity, null);
		ComboDisplayer displayer = displayerObject.GetComponent<ComboDisplayer>();
	    displayer.m_target = transform.FindChild("ComboAnchor");
        Transform[] anchorPosition = displayer.transform.FindChild("TagAnchor").GetComponentsInChildren<Transform>();

        if(aCombo.count > 1)
        {
            displayer.Play(""+aCombo.count, Color.white );
            yield return new WaitForSeconds(delayBtwComboFlags);
        }
        else
        {
            // A single hit shows no count, so the displayer goes back to the pool after 1.4
            // seconds while its tags still appear.
            PoolManager.instance.DestroyPooled(displayer.gameObject, 1.4f, null);
        }

	    // Index 0 of GetComponentsInChildren is TagAnchor itself, so tags start at 1 and wrap back
	    // to 1, cycling through the child anchors.
	    int currentAnchor = 1;
        for (int i = 0; i<aCombo.comboFlags.Length; i++)
        {
            if(aCombo.comboFlags[i]>0)
            {
	            GameObject clone = PoolManager.instance.InstantiatePooled("Tag", displayer.transform.position + anchorPosition[currentAnchor].localPosition, Quaternion.identity, anchorPosition[currentAnchor]);
	            if(++currentAnchor == anchorPosition.Length)
		            currentAnchor = 1;
							
                clone.GetComponent<FadableTag>().setSprite(ConstantDefs.SPRITE_TAGS[i]);
                yield return new WaitForSeconds(0.1f);
            }
        }
        
    }

	// Use this for initialization
	void Start () {
        playerControlScript = gameObject.GetComponent<PlayerControlScript>();
        superHandler = gameObject.GetComponent<SuperHandler>();
	}

    public ComboEvent onCombo;
}

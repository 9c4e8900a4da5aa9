/*
 * Drives a player's layered sprite display. Awake collects the tintable child sprites with their
 * colors and caches the torso, legs, shotgun, head and jetpack animators, along with collider and
 * HUD defaults. PlayAnimation sends one clip name to every layer under priority rules that protect
 * shot, death, victory, counter and burst animations. Flash, blink and invisibility effects all go
 * through setColorToAllSprites and resetColorToAllSprites. A reset restores colorSprites, which
 * setInvisible fills with clear, so sprites stay hidden until revertInvisible copies
 * initColorSprites back. setSize scales the sprite, collider and HUD together, and the trail
 * coroutine spawns pooled snapshots of the current frames.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/*************************/
/* Classe gérant l'affichage des sprites :
/* flash en cas de dégâts, passage transparent...
/*************************/

public class PlayerSpriteHandler : MonoBehaviour
{

    private SuperHandler m_superHandler;
    /// <summary>
    /// childrenSprites, colorSprites and initColorSprites are parallel arrays that share one index.
    /// colorSprites holds the colors a reset goes back to, and initColorSprites keeps the
    /// originals.
    /// </summary>
    private tk2dSprite[] childrenSprites;
	private Color[]	initColorSprites;
    private Color[] colorSprites;
    private tk2dSprite playerSprite;
    private PlayerControlScript playerControlScript;
	/// <summary>
	/// Default seconds between trail snapshots.
	/// </summary>
	private float defaultFadeTime = 0.04f;
	public float currentFadeTime;

	/// <summary>
	/// -1 means the number is taken from PlayerControlScript in Start; any other value set
	/// beforehand is kept.
	/// </summary>
	public int m_PlayerNumber = -1;

	// Sprites
    private tk2dSpriteAnimator torsoAnimated;
    public tk2dSpriteAnimator shotgunAnimated;
    public tk2dSpriteAnimator legsAnimated;
    public tk2dSpriteAnimator jetpackAnimated;
    public tk2dSpriteAnimator headAnimated;
    private tk2dSprite shotgunSprite;
    private tk2dSprite legsSprite;
    private tk2dSprite jetpackSprite;
    private tk2dSprite headSprite;

    private BoxCollider2D m_collider;
    private Vector3 m_colliderOriginalSize;
    private Vector3 m_colliderOriginalCenter;

    private Vector3 m_defaultHUDPosition;
    private Vector3 m_defaultTeamPosition;
    private float m_defaultHUDHeight;

    private ShotgunFiringScript m_shotgunFiringScript;

    void Awake()
    {
        // Parallel lists of the sprites and their starting colors, turned into arrays below.
        ArrayList aList = new ArrayList();
        ArrayList bList = new ArrayList();


        playerSprite = transform.Find("Sprite").GetComponent<tk2dSprite>();
        m_superHandler = GetComponent<SuperHandler>();
		m_skillsHandler = GetComponent<SkillsHandler>();
        // gets all the sprites that are currently displayed
        // possibility to ease the display updates
        tk2dSprite[] sprites = gameObject.GetComponentsInChildren<tk2dSprite>(true);
        for (int i = 0; i < sprites.Length; i++)
        {
            // Leaves out sprites whose parent holds gauge or item HUD components, and sprites
            // tagged "Tag", so color effects never tint them.
            if (sprites[i].gameObject.transform.parent.gameObject.GetComponent<GaugeController>() == null
                && sprites[i].gameObject.transform.parent.gameObject.GetComponent<GaugeView>() == null
                && sprites[i].gameObject.transform.parent.gameObject.GetComponent<ItemView>() == null
                && sprites[i].gameObject.transform.parent.gameObject.GetComponent<ItemSmallView>() == null
                && !sprites[i].gameObject.CompareTag("Tag"))
            {
                aList.Add(sprites[i]);
                bList.Add(sprites[i].color);
            }
        }
        mainHud = transform.FindChild("HUD").gameObject;
        lifeBar = transform.FindChild("HUD/LifeGauge").gameObject;
        suddenDeath = transform.FindChild("HUD/SuddenDeath").gameObject;
        teamMarker = transform.FindChild("HUD/Team").gameObject;
        itemHud = transform.FindChild("Sprite/Head/ItemHUD").gameObject;
        childrenSprites = (tk2dSprite[])aList.ToArray(typeof(tk2dSprite));
        colorSprites = (Color[])bList.ToArray(typeof(Color));
        // A separate copy, so that setInvisible can overwrite colorSprites and revertInvisible can
        // still restore it.
        initColorSprites = (Color[])bList.ToArray(typeof(Color));
    
        // Animations
        torsoAnimated = transform.FindChild("Sprite").GetComponent<tk2dSpriteAnimator>();
        legsAnimated = transform.FindChild("Sprite/Legs/Sprite").GetComponent<tk2dSpriteAnimator>();
		shotgunAnimated = transform.FindChild("Sprite/Shotgun/Sprite").GetComponent<tk2dSpriteAnimator>();
        headAnimated = transform.FindChild("Sprite/Head/Sprite").GetComponent<tk2dSpriteAnimator>();
        jetpackAnimated = transform.FindChild("Sprite/Jetpack/Sprite").GetComponent<tk2dSpriteAnimator>();

        legsSprite = transform.FindChild("Sprite/Legs/Sprite").GetComponent<tk2dSprite>();
        shotgunSprite = transform.FindChild("Sprite/Shotgun/Sprite").GetComponent<tk2dSprite>();
        headSprite = transform.FindChild("Sprite/Head/Sprite").GetComponent<tk2dSprite>();
        jetpackSprite = transform.FindChild("Sprite/Jetpack/Sprite").GetComponent<tk2dSprite>();

        m_collider = transform.Find("Collider").GetComponent<BoxCollider2D>();

        m_defaultHUDPosition = transform.FindChild("HUD").localPosition;
        m_defaultTeamPosition = transform.FindChild("HUD/Team").localPosition;

        m_shotgunFiringScript = shotgunSprite.GetComponent<ShotgunFiringScript>();

        // Unscaled collider values; setSize multiplies them, so repeated resizing does not
        // compound.
        m_colliderOriginalSize = m_collider.size;
        m_colliderOriginalCenter = m_collider.offset;
    }

    void Start()
    {
        playerControlScript = GetComponent<PlayerControlScript>();

		if (m_PlayerNumber == -1)
		{
			m_PlayerNumber = playerControlScript.getPlayerNumber();
		}

		// The player's team index picks the color from the team color table.
		Color teamColor = PermanentGameProperties.instance.m_TeamColors[PermanentGameProperties.instance.playerTeams[m_PlayerNumber]];
        teamMarker.GetComponent<tk2dSprite>().color = teamColor;
        // Patches the team marker's saved colors as well, so that resets and revertInvisible
        // restore the team color rather than the prefab color.
        int index = Array.IndexOf(childrenSprites, teamMarker.GetComponent<tk2dSprite>());
        colorSprites[index] = teamColor;
		initColorSprites[index] = teamColor;
    }

    public void OverrideAnimation(string aClip)
    {
        // Only interrupts a "Talking" torso animation, and forces the clip on all five layers.
        if (torsoAnimated.IsPlaying("Talking"))
        {
            torsoAnimated.Play(aClip);
            legsAnimated.Play(aClip);
            shotgunAnimated.Play(aClip);
            headAnimated.Play(aClip);
            jetpackAnimated.Play(aClip);
        }
    }

    public void PlayAnimation(string aClip)
    {
        PlayAnimation(aClip, false);
    }
    
	public bool IsCurrentAnimationShootable()
	{
        // Shooting is allowed only while the shotgun layer plays "Idle".
        return shotgunAnimated.IsPlaying("Idle");
	}

    public void PlayAnimation(string aClip, bool a_forcePlay)
    {
        // While a Shot_left or Shot_right hit plays, only Dead*, Shot*, "Counter" and "Fire" clips
        // get through.
        if (torsoAnimated.IsPlaying("Shot_left") || torsoAnimated.IsPlaying("Shot_right"))
        {
            if (!aClip.StartsWith("Dead") && !aClip.StartsWith("Shot") && aClip != "Counter" && aClip != "Fire")
            {
                return;
            }
        }
        // A death animation can only be replaced by another Dead* clip or by "Counter".
        if (torsoAnimated.Playing && torsoAnimated.CurrentClip.name.StartsWith("Dead") && !aClip.StartsWith("Dead") && aClip != "Counter")
        {
            return;
        }

        if (torsoAnimated.IsPlaying("Victory")) { return; }

        // A running "Counter" keeps the torso, but the other layers still take the clip below.
        if (!torsoAnimated.IsPlaying("Victory") && !torsoAnimated.IsPlaying("Counter"))
        {
            // "Idle" does not restart a layer that is still playing unless forced, and a missing
            // clip falls back to "Idle". Example: Idle during Jump lets Jump finish.
            if (a_forcePlay || aClip != "Idle" || !torsoAnimated.Playing) { torsoAnimated.Play(torsoAnimated.Library.GetClipByName(aClip) != null ? aClip : "Idle"); }
        }

        if (a_forcePlay || aClip != "Idle" || !legsAnimated.Playing) { legsAnimated.Play(legsAnimated.Library.GetClipByName(aClip) != null ? aClip : "Idle"); }

        // Forced clips (Counter, forced Fire, Shot*, Dead*) always reach the shotgun. Other clips
        // need to exist there and find the shotgun stopped or idle, unless the clip is "Melee".
        if (aClip == "Counter" || (aClip == "Fire" && a_forcePlay) || aClip.StartsWith("Shot") || aClip.StartsWith("Dead") ||
           (shotgunAnimated.Library.GetClipByName(aClip) != null && (!shotgunAnimated.Playing || shotgunAnimated.IsPlaying("Idle") || aClip == "Melee")))
        {
            if (aClip != "Fire")
            {
                // Any clip other than "Fire" that reaches the shotgun re-arms firing.
                playerControlScript.readyToFire = true;
            }
            shotgunAnimated.Play(aClip);
        }

        if (headAnimated.Library.GetClipByName(aClip) != null)
        {
            // A running "Burst" on the head is kept unless a Shot* or Dead* clip arrives; the
            // jetpack below follows the same rule.
            if (!headAnimated.IsPlaying("Burst") || aClip.StartsWith("Shot") || aClip.StartsWith("Dead"))
            {
                if (aClip != "Idle" || !headAnimated.Playing || aClip == "Melee") { headAnimated.Play(aClip); }
            }
        }

        if (jetpackAnimated.Library.GetClipByName(aClip) != null)
        {
            if (!jetpackAnimated.IsPlaying("Burst") || aClip.StartsWith("Shot") || aClip.StartsWith("Dead"))
            {
                if (aClip != "Idle" || !jetpackAnimated.Playing) { jetpackAnimated.Play(aClip); }
            }
        }
    }

    public void flash(Color a_color)
    {
        // Tints every sprite with the color for 0.1 seconds, then resets.
        this.StartCoroutine(_startFlash(a_color));
    }

	public void showTrail()
	{
        showTrail(defaultFadeTime);
	}

	public void showTrail(float fadeTime)
    {
		// A new interval takes effect on the next loop even when the trail is already running; at
		// most one trail coroutine is started.
		currentFadeTime = fadeTime;
        if (crtrail == null)
        {
            crtrail = StartCoroutine("_showTrail");
        }
    }
    public void hideTrail()
    {
        if (crtrail != null)
        {
            StopCoroutine(crtrail);
        }
        crtrail = null;
    }

	public void blinkAndDisappear(float time)
	{
        // Same blinking as blink, but ends with the sprites clear.
        this.StartCoroutine(_startBlinking(Color.clear, time, 0.05f, 0.05f, true));
	}

	public void blink(float time)
    {
        this.StartCoroutine(_startBlinking(Color.clear, time, 0.05f, 0.05f, false));
    }

    public void blinkWhite()
    {
        this.StartCoroutine("cr_blinkingWhite");
    }

    /// <summary>
    /// Toggles white and the reset colors every 0.05 seconds until stopBlinkWhite. It is started by
    /// name so that StopCoroutine by name can end it.
    /// </summary>
    private IEnumerator cr_blinkingWhite()
    {
        while (true)
        {
            setColorToAllSprites(Color.white); 
            yield return new WaitForSeconds(0.05f);
            resetColorToAllSprites();
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void stopBlinkWhite()
    {
        StopCoroutine("cr_blinkingWhite");
        resetColorToAllSprites();
    }

    private Coroutine crtrail;

	private IEnumerator _showTrail()
  {
      while (true)
      {
          // While invisible, no snapshot is spawned but the loop keeps waiting. The interval is
          // reread on each pass.
          if (!invisible)
          {
			GameObject popup = PoolManager.instance.InstantiatePooled("PlayerTrail", transform.position, Quaternion.identity, null);
			PlayerTrailScript clone = popup.GetComponent<PlayerTrailScript>();
			clone.SetCollections(GetComponent<SkinHandler>().GetGenericSpriteCollectionName());
              clone.setSprite(this.playerSprite.FlipX, playerSprite.spriteId, headSprite.spriteId, legsSprite.spriteId, shotgunSprite.spriteId, jetpackSprite.spriteId);
          }
			yield return new WaitForSeconds(currentFadeTime);
      }
  }
	
    private IEnumerator _startFlash(Color a_color)
    {
        setColorToAllSprites(a_color);
        yield return new WaitForSeconds(0.1f);
        resetColorToAllSprites();
    }

    private IEnumerator _startBlinking(Color col, float time, float timeBetweenFlash1, float timeBetweenFlash2, bool endTransparent)
    {
        float startTime = Time.time;
        // The time is checked only at the start of each 0.1-second cycle. Example: time 0.25 runs
        // cycles starting at 0, 0.1 and 0.2, and ends near 0.3.
        while (Time.time - startTime < time)
        {
            setColorToAllSprites(col);
            yield return new WaitForSeconds(timeBetweenFlash1);
            resetColorToAllSprites();
            yield return new WaitForSeconds(timeBetweenFlash2);
        }
        if (endTransparent)
        {
            setColorToAllSprites(col);
        }
    }

    public void setColorToAllSprites(Color col)
    {   
        for (int i = 0; i < childrenSprites.Length; i++)
        {
            // Sprites with a GaugeController below them are skipped here and in the reset.
            if (null == ((tk2dSprite)childrenSprites[i]).gameObject.GetComponentInChildren<GaugeController>()) 
            {
                ((tk2dSprite)childrenSprites[i]).color = col;

            }
        }
    }

    public void resetColorToAllSprites()
    {
        for (int i = 0; i < childrenSprites.Length; i++)
        {
            if (null == ((tk2dSprite)childrenSprites[i]).gameObject.GetComponentInChildren<GaugeController>())
            {
                ((tk2dSprite)childrenSprites[i]).color = colorSprites[i];
            }
        }
    }

    public void reset()
    {
        // Stops every running effect, including trail, blink and smooth resize coroutines.
        StopAllCoroutines();
        resetColorToAllSprites();
        mainHud.SetActive(true);
		itemHud.SetActive(true);
        invisible = false;
        // The sudden death flag chooses between showing the life bar and showing the sudden death
        // display.
        lifeBar.SetActive(!PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_SUDDENTDEATH));
        suddenDeath.SetActive(PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_SUDDENTDEATH));
        teamMarker.SetActive(needTeamDisplay());
        torsoAnimated.Play("Idle");
        legsAnimated.Play("Idle");
        shotgunAnimated.Play("Idle");
        headAnimated.Play("Idle");
        jetpackAnimated.Play("Idle");
    }
   

    public void setSize(float size)
    {
        Vector3 scaleVector = new Vector3(size, size, 1);
        Vector3 newHudPos = m_defaultHUDPosition;
        // Sizes from 1 to 2 map the HUD height from its default up to five thirds of it.
        newHudPos.y = MathUtils.Map(1f, 2f, m_defaultHUDPosition.y, m_defaultHUDPosition.y * 5f / 3f, size);
        Vector3 teamHudPos = m_defaultTeamPosition;
        teamHudPos.y = MathUtils.Map(1f, 2f, m_defaultTeamPosition.y, m_defaultTeamPosition.y * 5f / 3f, size);
        transform.FindChild("HUD").localPosition = newHudPos;
        transform.FindChild("HUD/Team").localPosition = teamHudPos;
        // The old scale is read before it is overwritten, to tell whether the player grew.
        float oldScale = playerSprite.scale.x;
        playerSprite.scale = scaleVector;
        //Change in height of the collider
        Vector2 oldSize = m_collider.size;
        // Collider size and offset scale from the stored originals. Example: a size of 2 doubles
        // both.
        m_collider.size = m_colliderOriginalSize * size;
        m_collider.offset = m_colliderOriginalCenter * size;

        //Update the footrays and headrays lengths
        playerControlScript.ResetRays();

        //We translate the sprite to avoid the player to sink
        if (size > oldScale)
        {
            // Growing lifts the player by the collider height gained so it does not sink into the
            // ground. Example: height 1 growing to 2 lifts by 1.
            transform.Translate(0, Mathf.Abs(m_collider.size.y - oldSize.y), 0);
        }

        //Take off the sprite flipping if needed
        playerSprite.FlipX = playerControlScript.getPlayerDirection() == -1;
    }

    public void setSize(float size, float time)
    {
        StartCoroutine(setSizeSmooth(size, time));
    }

    private IEnumerator setSizeSmooth(float scale, float time)
    {
        float startTime = Time.time;
        // Interpolates linearly from the current absolute scale once per frame, then sets the
        // exact target. Example: from 1 to 2 over 1 second gives 1.5 at 0.5 seconds.
        float initScale = Mathf.Abs(playerSprite.scale.x);
        while (Time.time - startTime < time)
        {
            float t = Mathf.Clamp((Time.time - startTime) / time, 0.0f, 1.0f);
            setSize(initScale + t * (scale - initScale));
            yield return new WaitForEndOfFrame();
        }
        setSize(scale);
    }

	public string getCurrentPlayingAnimation()
	{
		return playerSprite.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
	}
	
	public void setInvisible()
	{
		if(!invisible)
		{
			// Clearing the saved colors makes any later flash or blink reset fall back to clear.
			// The invisible flag makes repeated calls do nothing.
			for(int i = 0 ; i < colorSprites.Length;i++)
			{
				colorSprites[i] = Color.clear;
			}
			setColorToAllSprites(Color.clear);
			itemHud.SetActive(false);
			invisible = true;
		}
	}
	
	public void revertInvisible()
	{
		if(invisible)
		{
			for(int i = 0 ; i < colorSprites.Length;i++)
			{
				// Restores the originals, including the team color patched in Start, and shows the
				// HUDs again.
				colorSprites[i] = initColorSprites[i];
			}
			resetColorToAllSprites();
            mainHud.SetActive(true);
			itemHud.SetActive(true);
			invisible = false;
		}
	}

	public bool IsHeadPlaying(string a_clip)
	{
		return headAnimated.IsPlaying(a_clip);
	}

    public void PlayMeleeAnimation()
    {
        PlayAnimation("Melee", true);
    }

    public void PlayShootAnimation(bool a_Force = false)
	{
        // A super shot speeds the Fire clip to 3.5 times the rate of fire (rate 4 gives 14 fps)
        // and saves skills before raising Damage to skill_fire plus one. It is counted only for
        // the main player.
        if(m_superHandler.canSuperShoot())
        {
            shotgunAnimated.GetClipByName("Fire").fps = playerControlScript.rateOfFire * 3.5f;
            m_shotgunFiringScript.count = 1;
            m_shotgunFiringScript.m_superShot = true;
			m_skillsHandler.saveSkills();
			m_skillsHandler.powerUpToAmount(new string[] {"Damage"}, new float[] {m_skillsHandler.skill_fire + 1.0f});
			if(playerControlScript.IsMainPlayer())
            {
                ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALSUPERSHOTS, 1);
            }
        }
        else
        {
            m_shotgunFiringScript.count = 1;
            m_shotgunFiringScript.m_superShot = false;
			shotgunAnimated.GetClipByName("Fire").fps = playerControlScript.rateOfFire;
        }
        PlayAnimation("Fire", a_Force);
	}
    public void StopAllBlinking()
    {
        this.StopAllCoroutines();
        resetColorToAllSprites();
    }

    public void SetSuddenDeath()
    {
        lifeBar.SetActive(false);
        suddenDeath.SetActive(true);
    }

    private bool needTeamDisplay()
    {
        // Team markers are needed as soon as any team has more than one member.
        for (int i = 0; i < PermanentGameProperties.instance.teams.Length; i++)
        {
            if (PermanentGameProperties.instance.teams[i] != null && PermanentGameProperties.instance.teams[i].Length > 1)
                return true;
        }
        return false;
    }

    public void ForceTeamMarker(int a_team)
    {
        // Only the live sprite color changes, not colorSprites, so a color reset brings back the
        // saved team color.
        teamMarker.GetComponent<tk2dSprite>().color = PermanentGameProperties.instance.m_TeamColors[a_team];
        teamMarker.SetActive(true);
    }

    public void HideTeamMarker()
    {
        teamMarker.SetActive(false);
    }

    private bool invisible;
    private GameObject mainHud;
    private GameObject itemHud;
    private GameObject lifeBar;
    private GameObject suddenDeath;
    private GameObject teamMarker;

	private SkillsHandler m_skillsHandler;
}

/*
 * Handles a player's reaction to weapon hits during a match. hit first filters out self-hits,
 * shields, invincibility and friendly fire. It then pools the damage of every hit landing inside a
 * short stun window, and Update spends the total on the life gauge once that window lapses. An
 * emptied gauge moves the player to dying, then to processToKill and the KO animation. Awake
 * caches scene and sibling components, but playerControlScript is fetched only in reset, so reset
 * must run before hit, Update or kill.
 */
using UnityEngine;
using System.Collections;

public class ShootablePlayerScript : ShootableScript {
	/// <summary>
	/// Listeners receive a damage amount and the signed horizontal impact offset. onBlock always
	/// passes 0 as the damage.
	/// </summary>
	public delegate void ShootablePlayerEvent(int damage, float direction);
	private ParticleSystem particleSistem;
	private Vector3 particleRotation;
	private float defaultXRotation;
	/// <summary>
	/// When set, processDamage skips the life loss and its popup, but the hit effects and the stun
	/// still play.
	/// </summary>
	public bool cancelAllDamageTaken;
	
	/// <summary>
	/// This is a nesting counter, not a flag. Each startInvicibility adds one and each
	/// endInvincibility removes one, so overlapping grants keep the player invincible until the
	/// last one ends.
	/// </summary>
	private int invincible = 0;
	/// <summary>
	/// True during the stun window in which hits are pooled. setShot keeps readyToFire as its
	/// inverse.
	/// </summary>
	private bool shot = false;
	private bool dead = false;
	private bool dying = false;
	/// <summary>
	/// Guards processToKill so the KO sequence starts once per life, even though Update keeps
	/// calling it while dying.
	/// </summary>
	private bool processedToKill = false;
	public Transform koAnimPrefab;

	private PlayerManager playerManager;
	private PlayerControlScript playerControlScript;
	private SoundManager soundManager;
	private Rigidbody2D body;

	/// <summary>
	/// Hits and damage pooled in the current stun window. hit divides each new hit by shotCount,
	/// and processDamage spends the sum.
	/// </summary>
	private int 	shotCount;
	private int 	totalDamage;
	private float 	shotStartTime;
	private float 	shotDuration;
	/// <summary>
	/// Own x minus the source's x at the latest hit, so the value is positive when the source stood
	/// to the left.
	/// </summary>
	private float 	impactDirection;
	private SuperHandler superHandler;
	private ShieldHandler shieldHandler;
	private PlayerSpriteHandler playerSpriteHandler;
	
	private float startDyingTime;
	
	public ShootablePlayerEvent onDamageDealt;
	public ShootablePlayerEvent onDamageHit;
	public ShootablePlayerEvent onBlock;
	
	/// <summary>
	/// Set on the first hit whose pooled damage reaches current life, so the lethal effects and the
	/// killer capture run once per life. cancelHit and reset clear it.
	/// </summary>
	private bool withoutLife = false;
	private bool m_cooldownHitfail = false;
	/// <summary>
	/// Origin of the hit that first pooled lethal damage. It is handed to the KO animation and
	/// credited with a combo in startDying.
	/// </summary>
	private PlayerControlScript killer;

	public bool isShot()
	{
		return shot;
	}

	public bool isDead()
	{
		return dead;
	}

	public bool isDying()
	{
		return dying;
	}

	public bool isReactive()
	{
		return !this.shot && !this.dying && !this.dead;
	}

	/// <summary>
	/// Runs the death follow-up once. It records the side of the fatal hit, schedules the KO
	/// animation 0.3 s later unless the match is in TIMEOUT, and stops the timer when
	/// GetRemainingTeamsExcept for this player returns 1.
	/// </summary>
	public void processToKill()
	{
		if (!processedToKill)
		{
			soundManager.stop(2);
			processedToKill = true;
			// Sign test: an impactDirection of 3 with a player direction of 1 gives 3 > 0, so the
			// flag is true. Flipping either sign makes it false.
			playerControlScript.deathImpactFromLeft = impactDirection * playerControlScript.getPlayerDirection() > 0;
			if (playerManager.getCurrentState() != ConstantDefs._MATCH_MAKING_STATES.TIMEOUT)
			{
				this.Invoke("launchKoAnim", 0.3f);
			}

			if (playerManager.GetRemainingTeamsExcept(playerControlScript.getPlayerNumber()) == 1)
			{
				playerManager.stopTimer();
			}
		}
	}

	/// <summary>
	/// Invoked by name from processToKill. It makes the body a kinematic trigger on the Decals
	/// layer so it stops colliding, then spawns the KO prefab tagged with this player's number and
	/// killer.
	/// </summary>
	private void launchKoAnim()
	{
		playerControlScript.m_Kinematic = true;
		playerControlScript._collider.isTrigger = true;
		playerControlScript._collider.gameObject.layer = LayerMask.NameToLayer("Decals");
		playerControlScript.HideArrow();

		Transform aKoAnim = (Transform)GameObject.Instantiate(koAnimPrefab, transform.position, Quaternion.identity);
		aKoAnim.GetComponent<KOAnimationScript>().playerNumber = playerControlScript.getPlayerNumber();
		aKoAnim.GetComponent<KOAnimationScript>().killer = killer;
	}

	/// <summary>
	/// Final state of a life. It cancels a pending KO launch and any scheduled endInvincibility,
	/// swaps dying for dead, and hides the sprite and HUD views.
	/// </summary>
	public void kill()
	{
		CancelInvoke("launchKoAnim");
		
		dying = false;
		dead = true;

		playerControlScript.m_Kinematic = true;
		playerControlScript._collider.isTrigger = true;
		playerControlScript.SetStatus(Status.NONE);
		
		playerSpriteHandler.blinkAndDisappear(0.5f);
		playerSpriteHandler.hideTrail();

		playerControlScript.m_superView.Hide();
		playerControlScript.m_lifeView.Hide();
		playerControlScript.playerItemSmallView.Hide();

		CancelInvoke("endInvincibility");
	}

	/// <summary>
	/// Applies the pooled damage when the stun window ends. It is skipped while invincible or when
	/// cancelAllDamageTaken is set. In every case resetHit empties the pool afterwards.
	/// </summary>
	private void processDamage()
	{
		if (invincible == 0 && !cancelAllDamageTaken)
		{
			playerControlScript.lifeGaugeManager.spendGauge(totalDamage);

			GameObject aLifeDropObject = PoolManager.instance.InstantiatePooled("LifeDrop", transform.position + (transform.FindChild("HUD").localPosition.y + 4) * Vector3.up, Quaternion.identity, transform);
			aLifeDropObject.GetComponent<AnimatedTextScript>().Play("-" + totalDamage, Color.red);
			// Popup scale grows with damage: 0 gives 0.75x, 50 gives 0.5*2+0.75 = 1.75x, and 100
			// or more caps at 2.75x because InverseLerp clamps to 0..1.
			aLifeDropObject.transform.localScale = aLifeDropObject.transform.localScale * (Mathf.InverseLerp(0, 100, totalDamage) * 2 + 0.75f);
			// Damage taken refills the super gauge by 35% of it, so 40 damage adds 14.
			playerControlScript.superGaugeManager.reloadGauge(totalDamage * 0.35f);


			if (onDamageDealt != null)
			{
				Debug.Log("calling on damagedealt");
				onDamageDealt.Invoke(totalDamage, impactDirection);
			}
		}

		resetHit();
	}

	/// <summary>
	/// Drops the pooled hit and its white life preview. It also clears withoutLife and killer, so a
	/// later lethal hit is handled afresh.
	/// </summary>
	public void cancelHit()
	{
		playerControlScript.m_lifeView.ResetWhite();
		withoutLife = false;
		killer = null;
		resetHit();
	}

	public void resetHit()
	{
		setShot(false);
		totalDamage = 0;
		shotCount = 0;
	}

	public override bool hit (WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition) {
        return hit(aSource, aSourcePosition, impactPosition, false, false);
	}

    /// <summary>
    /// True only when the FriendlyFire property exists and equals "0" and the source's origin
    /// shares this player's team. hit treats such hits like a block.
    /// </summary>
    private bool friendlyFireOff(WeaponScript aSource)
    {
        return PermanentGameProperties.instance.GetValue("FriendlyFire", false, null) != null &&
               PermanentGameProperties.instance.GetValue("FriendlyFire", false, null).Equals("0") &&
               playerManager.AreOnSameTeam(aSource.origin, playerControlScript);
    }

	private IEnumerator cr_cooldownHitFail()
	{
		yield return new WaitForSeconds(0.25f);
		m_cooldownHitfail = false;
	}

	/// <summary>
	/// bypassInvincibility and bypassShield let a caller push damage through those protections. The
	/// method returns false outside IN_GAME. It returns true once IsAffectedBy accepts the source
	/// and the source isn't the player's own, even when the hit is then blocked.
	/// </summary>
	public bool hit (WeaponScript aSource, Vector3 aSourcePosition, Vector3 impactPosition, bool bypassInvincibility, bool bypassShield) {
		bool result = false;

        if (playerManager.getCurrentState() == ConstantDefs._MATCH_MAKING_STATES.IN_GAME)
        {
            if (IsAffectedBy(aSource))
            {
                bool isShielding = shieldHandler != null && shieldHandler.isShielding && !bypassShield;

                if (aSource.GetType() == typeof(FlameWeaponScript))
                {
                    if (playerControlScript == aSource.origin) return false;
                }

                if (playerControlScript == aSource.origin) return false;

                bool friendlyFire = friendlyFireOff(aSource);

                bool invincibility = invincible > 0 && !bypassInvincibility;

                // A super shot from a particle weapon goes through a shield as long as neither
                // friendly fire nor invincibility applies. The block branch below then falls
                // through to the damage code.
                bool goOnExecution = !friendlyFire && !invincibility && isShielding && aSource.GetType() == typeof(ParticuleWeaponScript) && ((ParticuleWeaponScript)aSource).superShot;
				
				result = true;
				if (invincibility || isShielding || friendlyFire)
				{
					// The fail effect and its sound are skipped for a piercing super shot.
					// Otherwise they are held back for 0.25 s after each showing.
					if(!m_cooldownHitfail && !goOnExecution)
					{
						m_cooldownHitfail = true;
						PoolManager.instance.InstantiatePooled("ImpactFail", impactPosition + Vector3.back * 0.02f, Quaternion.identity, null).GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);
						soundManager.play(27);
						StartCoroutine(cr_cooldownHitFail());
					}

					if (isShielding && !friendlyFire)
					{
						// A perfect block against another player's weapon rewards the defender.
						// Any other shielded case ends the shield through stopShielding: an
						// imperfect block, a super shot or a hit with no origin.
						if (!goOnExecution && aSource.origin != null && aSource.origin != playerControlScript && shieldHandler.IsBlockPerfect())
						{
							GameObject aBlockTagObject = PoolManager.instance.InstantiatePooled("BlockTag", Vector3.zero, Quaternion.identity);
							aBlockTagObject.GetComponent<TagFlashScript>().m_target = this.transform.FindChild("BlockAnchor");
							if(!PermanentGameProperties.instance.m_demo && playerControlScript.IsMainPlayer()) ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBLOCKS, 1);
							if (onBlock != null)
							{
								onBlock.Invoke(0, getImpactDirection(aSourcePosition));
							}	

							// The popup appears only when reloadGauge(25) returns 25. Its text
							// then reads FULL SP if the gauge is now full, else +25.
							float additionalSP = playerControlScript.superGaugeManager.reloadGauge(25);
							if (additionalSP == 25) 
							{ // para el +XSP o FULL SP en un blockperfect
								GameObject lifeDropObject = PoolManager.instance.InstantiatePooled("LifeDrop", transform.position + transform.FindChild("HUD").localPosition.y * Vector3.up, Quaternion.identity, null);
								lifeDropObject.GetComponent<AnimatedTextScript>().Play(additionalSP < 25f || playerControlScript.superGaugeManager.isFull() ? "FULL SP" : "+" + additionalSP, ConstantDefs.COLOR_SUPER_POPUP);
							}
							soundManager.play(62);
							shieldHandler.BlockPerfectFeedback();
						}
						else
						{
							shieldHandler.stopShielding(true);
						}
					}

					if (!goOnExecution)
					{
						return result;
					}
				}

				// Damage requires that no invincibility is left or that the caller bypasses it.
				// The player must also not be dying, dead or in an active super.
				if (invincible == 0 || bypassInvincibility)
				{
					if (!dying && !dead && !superHandler.isSuperOn())
					{
						if (aSource.GetType() != typeof(ParticuleWeaponScript) || aSource.origin != playerControlScript)
						{
							int damage = aSource.getDamage(transform.position);

							if (damage > 0)
							{
								setShot(true);
								if (superHandler.isSuperLevel2Processing())
								{
									damage = superHandler.processHitOnSuperLevel2(damage, aSource);
								}
								impactDirection = getImpactDirection(aSourcePosition);

								soundManager.stop(2);
								soundManager.stop(12);

								shotStartTime = Time.time;

								PlayerControlScript origin = aSource.origin;

								shotCount++;

								// Each further hit in the same window counts for less. Integer
								// division runs before the CPU multiplier, so three hits of 10
								// give 10, 5 and 3. CPU-controlled targets are also scaled by
								// CPU_HIT_MULTIPLIER at their level.
								damage = Mathf.RoundToInt(damage / shotCount * (playerControlScript.GetType() == typeof(PlayerCPUControlScript) ? ConstantDefs.CPU_HIT_MULTIPLIER[(int)playerControlScript.m_level] : 1f));

								damage = PermanentGameProperties.instance.CheckFlag(ConstantDefs.FLAG_SUDDENTDEATH) || playerManager.m_SuddenDeathMode? 100 : damage;

								totalDamage += damage;

								// The white preview shows pending damage and is capped at current
								// life so it can't overshoot the bar.
								playerControlScript.m_lifeView.UpdateWhite((int)Mathf.Min(totalDamage, playerControlScript.lifeGaugeManager.gauge_current));
								GetComponent<PlayerSpriteHandler>().revertInvisible();
								
								// The stun shrinks as hits pile up and stays within 0.01..0.7 s.
								// With a base of 0.6, the second hit keeps 0.6 (divisor 1) and the
								// fourth gives 0.3.
								shotDuration = Mathf.Clamp(aSource.getShotDuration(transform.position) / (shotCount == 1? 1 : shotCount / 2f), 0.01f, 0.7f);
								playerSpriteHandler.flash(Color.white);

					            playerControlScript.ApplyHitVelocity(aSource.getImpactForce(body, transform.position));

								if (playerControlScript != null)
								{
									playerControlScript.currentMeleeTarget = null;
								}

								// Combo flags, killer capture and the impact effect need an origin
								// other than this player, and the source must not be a flame.
								if (origin && origin != playerControlScript && !friendlyFire)
								{
									if (aSource.GetType() != typeof(FlameWeaponScript))
									{
										// One flag per sprite tag, each set below from a property
										// of the hit, then passed to the attacker's ComboHandler.
										bool[] flags = new bool[ConstantDefs.SPRITE_TAGS.Length];
										for (int i=0; i<flags.Length; i++)
										{
											flags[i] = false;
										}
										
										if (playerManager && playerManager.isFirstBlood())
										{
											flags[5] = true;
										}
										if (aSource.GetType() == typeof(ExplosiveWeaponScript))
										{
											if(aSource.gameObject.GetComponentInParent<ExplosionCounterScript>() != null)
											{
												flags[4] = true;
											}else{
												flags[1] = true;
							                }
										}
										if (aSource.GetType() == typeof(MeleeWeaponScript))
										{
											soundManager.play(10);
											flags[0] = true;
										}
										if (aSource.GetType() == typeof(ShrinkingContactWeaponScript))
										{
											flags[6] = true;
										}
										if (!playerControlScript.m_CollisionFlags[2] && !origin.m_CollisionFlags[2])
										{

											if (aSource.GetType() == typeof(ParticuleWeaponScript) || aSource.GetType() == typeof(MeleeWeaponScript))
											{
												flags[2] = true;
											}
										}

										// Only the hit that first pools lethal damage records the
										// killer. withoutLife blocks any later one.
										if (playerControlScript.lifeGaugeManager.gauge_current <= totalDamage && !withoutLife)
										{
											killer = origin;
										}

										PoolManager.instance.InstantiatePooled("Impact", impactPosition+Vector3.back*0.02f, Quaternion.identity, null).GetComponent<tk2dSpriteAnimator>().PlayFromFrame(0);

										// FoxLaserBeam, zombie, bat and EVILTWIN_SUPER hits give
										// the attacker no combo. COUNTER explosions pass 0 to
										// processCombo and every other source passes 1.
										if (aSource.GetType() != typeof(FoxLaserBeamWeaponScript) && aSource.GetType() != typeof(ZombieContactScript) && aSource.GetType() != typeof(BatContactScript))
										{
											if (aSource.GetType() != typeof(ExplosiveWeaponScript) || ((ExplosiveWeaponScript)aSource).m_subtype != ExplosiveSubType.EVILTWIN_SUPER)
											{
												if (aSource.GetType() == typeof(ExplosiveWeaponScript) && ((ExplosiveWeaponScript)aSource).m_subtype == ExplosiveSubType.COUNTER)
	                                            	origin.GetComponent<ComboHandler>().processCombo(0, flags);
												else
													origin.GetComponent<ComboHandler>().processCombo(1, flags);
											}
										}
									}
								}

								// Lethal branch, run once per life because of withoutLife. Life
								// isn't spent here: Update spends it when the shortened stun ends.
								if (totalDamage >= playerControlScript.lifeGaugeManager.gauge_current && !withoutLife)
								{
									playerControlScript.Vibrate(ConstantDefs.VIB_DEATH_INTENSITY, ConstantDefs.VIB_DEATH_TIME);
									
									// aca van a ir los updates de achievements
									
									// una muerte en chou chou
									if (playerControlScript.IsMainPlayer() && (aSource.GetType() == typeof(ScrollableGroundPiece) || aSource.GetType() == typeof(TrainGroundDestroyingBound)))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALRAILROADDEATHS, 1);
									}
									
									if (playerControlScript.IsMainPlayer() && aSource.GetType() == typeof(AutoDestroyingBound))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALAIRDEATHS, 1);
									}
									
									if (playerControlScript.IsMainPlayer() && aSource.GetType() == typeof(TunnelDestroyingBound))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALTUNNELDEATHS, 1);
									}
									
									if (playerControlScript.IsMainPlayer() && aSource.GetType() == typeof(LaserbeamWeaponScript))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALLASERDEATHS, 1);
									}
									
									if (playerControlScript.IsMainPlayer() && aSource.GetType() == typeof(ZombieContactScript))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALZOMBIEDEATHS, 1);
									}
									
									if (playerControlScript.IsMainPlayer() && aSource.GetType() == typeof(BatContactScript))
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBATDEATHS, 1);
									}
									
									// un super de Cesar
									if (aSource.GetType() == typeof(FlameWeaponScript) && aSource.origin != null && aSource.origin.IsMainPlayer())
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALCESARSUPERKILLED, 1);
									}
									
									if (aSource.GetType() == typeof(BoomarangScript) && aSource.origin != null && aSource.origin.IsMainPlayer())
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBOOMARANGKILL, 1);
									}
									
									// un super de Breyvik
									if (aSource.GetType() == typeof(SuperBrutoStomper) && aSource.origin != null && aSource.origin.IsMainPlayer())
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBRUTOSTOMPKILL, 1);
									}

									// un super de Zero
									if (aSource.GetType() == typeof(FoxLaserBeamWeaponScript) && aSource.origin != null && aSource.origin.IsMainPlayer())
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBRUTOSTOMPKILL, 1);
									}



									if (aSource.GetType() == typeof(ParticuleWeaponScript) && aSource.origin != null && aSource.origin.IsMainPlayer() && aSource.origin.GetComponentInChildren<ShotgunFiringScript>().m_superShot)
									{
										ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALSUPERSHOTSKILLED, 1);
									}
									
									
									if (aSource.GetType() == typeof(ExplosiveWeaponScript) && aSource.origin != null && aSource.origin.IsMainPlayer())
									{
										switch(((ExplosiveWeaponScript)aSource).m_subtype)
										{
										case ExplosiveSubType.COUNTER:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALCOUNTERSKILL, 1);
											break;
										
										case ExplosiveSubType.ROCKET:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALCOUNTERSKILL, 1);
											break;
										
										case ExplosiveSubType.GRENADE:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALGRENADESKILL, 1);
											break;
										
										case ExplosiveSubType.DYNAMITE:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALDYNAMITEKILL, 1);
											break;
											
										case ExplosiveSubType.MINE:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALMINEKILL, 1);
											break;
											
										case ExplosiveSubType.STICKY:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALSTICKYKILL, 1);
											break;
											
										case ExplosiveSubType.BARREL:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALBARRELKILL, 1);
											break;
											
										case ExplosiveSubType.TELEPORT:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALTELEPORTKILL, 1);
											break;
										case ExplosiveSubType.EVILTWIN_SUPER:
											ProgressionManager.instance.UpdateVariable(ConstantDefs.VAR_TOTALEVILTWINKILL, 1);
											break;
											
										default:
											break;
										}
										
									}

									// Halving the stun brings the death sooner, for example from
									// 0.6 s to 0.3 s.
									shotDuration /= 2;
									withoutLife = true;
									soundManager.playIfStopped(playerControlScript.character.sound_death);
									if (particleSistem != null)
									{
										// Blood is mirrored for hits from the right. A default x
										// of 20 becomes 520, which is the same angle as 160 = 180
										// - 20.
										particleRotation.x = impactDirection < 0 ? 540 - defaultXRotation : defaultXRotation;
										particleSistem.transform.eulerAngles = particleRotation;
										particleSistem.Play();
									}
									if (playerControlScript.m_CollisionFlags[2])
									{
										playerControlScript.PlayAnimation(impactDirection * playerControlScript.getPlayerDirection() > 0 ? "Dead_right_fromground" : "Dead_left_fromground", false);
									}
									else
									{
										playerControlScript.PlayAnimation(impactDirection * playerControlScript.getPlayerDirection() > 0 ? "Dead_right_air" : "Dead_left_air", false);
									}

									PoolManager.instance.InstantiatePooled("DeadShotgun", transform.position + 0.2f * Vector3.back, Quaternion.identity, null);
	            
		                            StartCoroutine("slowmoFinish");
								}
								else
								{
									// Non-lethal hit: hurt feedback and a 50-particle blood burst.
									// onDamageHit reports the pooled total so far, not this hit
									// alone.
									playerControlScript.Vibrate(ConstantDefs.VIB_HURT_INTENSITY, ConstantDefs.VIB_HURT_TIME);
									playerControlScript.PlayAnimation(impactDirection * playerControlScript.getPlayerDirection() > 0 ? "Shot_left" : "Shot_right", false);
									soundManager.playIfStopped(playerControlScript.character.sound_hit);

									if (particleSistem != null)
									{
										particleRotation.x = impactDirection < 0 ? 540 - defaultXRotation : defaultXRotation;
										particleSistem.transform.eulerAngles = particleRotation;
										particleSistem.Emit(50);
									}

									if (onDamageHit != null)
									{
										onDamageHit.Invoke(totalDamage, impactDirection);
									}
								}
							}
						}
					}
				}
            }
		}

		return result;
	}
	
	/// <summary>
	/// Brief slow motion on a lethal hit. WaitForSeconds counts scaled time, so 0.12 s at scale 0.1
	/// lasts about 1.2 real seconds before the speed manager's time scale is restored.
	/// </summary>
	private IEnumerator slowmoFinish()
	{
		playerManager.pausePowerDown(0.8f);
		Time.timeScale = 0.1f;

		yield return new WaitForSeconds(0.12f);

		Time.timeScale = playerManager.speedManager.currentTimeScale;
	}

	/// <summary>
	/// Caches sibling components, plus the PlayerManager and SoundManager found on scene objects by
	/// name. The blood system's starting X rotation is kept for mirroring.
	/// </summary>
	void Awake()
	{
		particleSistem = transform.FindChild("Blood").GetComponent<ParticleSystem>();
		
		body = gameObject.GetComponent<Rigidbody2D>();

		playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();

		playerSpriteHandler = gameObject.GetComponent<PlayerSpriteHandler>();
		superHandler = gameObject.GetComponent<SuperHandler>();

		shieldHandler = gameObject.GetComponent<ShieldHandler>();

		if (particleSistem)
		{
			particleRotation = particleSistem.transform.eulerAngles;
			defaultXRotation = particleRotation.x;
		}
	}
	
	//Limpia las propiedades del jugador
    public void reset()
    {
        // This is the only place that assigns playerControlScript, so reset must run before
        // anything that uses it.
        playerControlScript = gameObject.GetComponent<PlayerControlScript>();

		CancelInvoke("launchKoAnim");

		setShot(false);
		invincible = 0;
		dead = false;
		dying = false;
		processedToKill = false;
		withoutLife = false;
		killer = null;
		totalDamage = 0;
		shotCount = 0;
	    playerSpriteHandler.reset();
    }

	/// <summary>
	/// Grants 0.8 × a_Factor seconds of blinking invincibility, so a factor of 2 gives 1.6 s. It
	/// adds one to the counter, and the scheduled endInvincibility removes it.
	/// </summary>
	public void LaunchInvincibilityAfterHit(float a_Factor = 1)
	{
		startInvicibility();
		playerSpriteHandler.blink(0.8f * a_Factor);
		this.Invoke("endInvincibility", 0.8f * a_Factor);
	}

	/// <summary>
	/// Starting 0.5 s after dying begins, Update calls processToKill every frame; its guard lets
	/// only the first call act. When the stun window lapses, Update applies the pooled damage and
	/// then either starts dying or grants post-hit invincibility.
	/// </summary>
	void Update()
	{
		if (dying && Time.time - startDyingTime >= 0.5f)
		{
			processToKill();
		}
		if (shot)
		{
			if(Time.time - shotStartTime >= shotDuration)
			{
				setShot(false);
				// Hay veces que una bala existente un poco más que las otras puede aparecer cuando el personaje está ya casi muerto.
                // Esto deja una bala de más siendo disparada por playerControlScript. Este if manda los dmg a la basura, proceder o no.
                if (playerControlScript.lifeGaugeManager.gauge_current > 0)
				{
					processDamage();
				}
				playerControlScript.matchCurrentSpeedToBody();
				
				if (playerControlScript.lifeGaugeManager.isEmpty())
				{
					startDying();
				}
				else
				{
					LaunchInvincibilityAfterHit();
	                playerControlScript.PlayAnimation("Idle", false);
				}
			}
		}
	}

	/// <summary>
	/// A player with collision flag 2 set goes straight to processToKill. Others wait for Update's
	/// 0.5 s delay. The recorded killer gets a combo credit.
	/// </summary>
	private void startDying()
	{
		dying = true;
		startDyingTime = Time.time;
		if (playerControlScript.m_CollisionFlags[2])
		{
			processToKill();
		}
		if (killer != null)
		{
			killer.GetComponent<ComboHandler>().processCombo(0, ComboHandler.buildComboFlagsFromSingle(3));
		}
	}
	
	public void startInvicibility()
	{
		invincible++;
	}
	
	/// <summary>
	/// Clamped at zero so an extra call, such as one left over after removeInviciblity, can't push
	/// the counter below zero.
	/// </summary>
	public void endInvincibility()
	{
		invincible--;
		if(invincible<0)
			invincible = 0;
	}

	public void removeInviciblity()
	{
		invincible = 0;
	}

	//Cuando llega el daño, el shot pasa a ser true, esto desactivar las mult inputs
	private void setShot(bool a_value)
	{
		shot = a_value;
		playerControlScript.readyToFire = !a_value;
	}
}

/*
 * Shows one achievement in a popup that drops in from four times its size and then shakes the
 * camera and plays a sound. Initialize fills the title, description and icon from localized text
 * and starts cr_Animate. cr_Animate counts the progress bar up one step at a time toward the
 * achievement's target. If the achievement counts as unlocked, it then plays particles and sounds,
 * and spawns one RewardPopup per listed unlock, waiting for a menu press before each. m_ready
 * turns true when cr_Animate finishes, so other code can poll it.
 */
using UnityEngine;
using System;
using System.Collections;

public class AchievementPopup : MonoBehaviour
{
	private tk2dTextMesh m_title;
	private LocalizedText m_windowTitle;
	private tk2dTextMesh m_description;
	private tk2dTextMesh m_unlocks;
	private tk2dSprite m_icon;
	private GameObject m_progress;
	private tk2dClippedSprite m_progressBar;
	private Rect m_progressBarRect;
	private tk2dTextMesh m_progressTm;

	/// <summary>
	/// Reward popup i is placed (i+1) times this offset from this popup and (i+1) units along -z,
	/// so the popups stack diagonally.
	/// </summary>
	private Vector3 achievementDelta = new Vector3(8,-8,0);
	private ParticleSystem[] particles;

	/// <summary>
	/// Reused on every frame of the input wait in cr_Animate instead of allocating a new wait each
	/// frame.
	/// </summary>
	private WaitForEndOfFrame m_wait = new WaitForEndOfFrame();

	/// <summary>
	/// Set only at the very end of cr_Animate, whether or not anything was unlocked.
	/// </summary>
	public bool m_ready = false;

	private void Awake()
	{
		m_title = transform.FindChild("Title").GetComponent<tk2dTextMesh>();
		m_windowTitle = transform.FindChild("WindowTitle").GetComponent<LocalizedText>();
		m_description = transform.FindChild("Description").GetComponent<tk2dTextMesh>();
		m_progress = transform.FindChild("Progress").gameObject;
		particles = transform.GetComponentsInChildren<ParticleSystem>();
		m_icon = transform.FindChild("Icon").GetComponent<tk2dSprite>();

		m_progressBar = m_progress.GetComponentInChildren<tk2dClippedSprite>();
		// A copy of the clip rectangle is kept so cr_Animate can change only its width, set to
		// progress divided by target (3 of 10 gives 0.3), and assign it back.
		m_progressBarRect = m_progressBar.ClipRect;
		m_progressTm = m_progress.GetComponentInChildren<tk2dTextMesh>();

		// Scale goes from 4 to 1 in 0.15 seconds regardless of time scale; the shake and sound
		// start only once the popup has landed.
		LeanTween.value(gameObject,(x)=>{
			transform.localScale = Vector3.one * x;
		}, 4, 1, 0.15f).setIgnoreTimeScale(true).setOnComplete(()=>{
			StartCoroutine(cr_sounds());
		});
	}

	private IEnumerator cr_sounds()
	{
		FindObjectOfType<ScrollingCameraShakingHandler>().shake(0.3f, 0.04f, false);
		SoundManager.instance.play(10);
		yield return 0;
	}

	public void Initialize(Achievement a_achievement, int a_progress)
	{
		m_title.text = LocalizationManager.instance.GetText(ConstantDefs.ACHIEVEMENT_PREFIX+a_achievement.m_title+ConstantDefs.TITLE_SUFFIX);
		m_title.Commit();

		string desc = LocalizationManager.instance.GetText(ConstantDefs.ACHIEVEMENT_PREFIX+a_achievement.m_title+ConstantDefs.DESC_SUFFIX);

		// A target of 0 leaves the text as is; otherwise each % becomes the target, so "Win %
		// games" with a target of 10 reads "Win 10 games".
		m_description.text = a_achievement.m_value == 0?desc:desc.Replace("%", string.Empty+a_achievement.m_value);
		m_description.Commit();

		m_progress.SetActive(false);

		// Uses the default icon when the sprite collection has no sprite named by the icon prefix
		// plus the title.
		if(m_icon.Collection.GetSpriteDefinition(ConstantDefs.ICON_PREFIX+a_achievement.m_title) != null)
		{
			m_icon.SetSprite(ConstantDefs.ICON_PREFIX+a_achievement.m_title);
		} else {
			m_icon.SetSprite (ConstantDefs.ICON_DEFAULT);
		}

		StartCoroutine (cr_Animate (a_achievement, a_progress));
	}

	private IEnumerator cr_Animate(Achievement a_achievement, int a_progress)
	{
		// A progress of -1 means no bar is shown and the popup always counts as unlocked;
		// otherwise it is unlocked once progress reaches the target or the achievement is no
		// longer locked.
		bool unlocked = a_progress == -1 || a_achievement.m_currentProgress >= a_achievement.m_value || !a_achievement.Locked;

		if(a_progress != -1)
		{
			m_windowTitle.UpdateParameters(ConstantDefs.TXT_ACHIEVEMENT);
			m_progress.SetActive (true);
			// m_currentProgress already includes the new progress, so the bar starts before it;
			// realProgress stops at the target. Example: current 12, target 10, progress 5 gives a
			// start of 7 and 5-(12-10)=3 steps, ending at 10/10.
			int currentProgress = a_achievement.m_currentProgress - a_progress;
			int realProgress = a_achievement.m_currentProgress > a_achievement.m_value?a_progress-(a_achievement.m_currentProgress-a_achievement.m_value):a_progress;

			m_progressBarRect.width = ((float)currentProgress/a_achievement.m_value);
			m_progressBar.ClipRect = m_progressBarRect;
			m_progressTm.text = currentProgress + "/" + a_achievement.m_value;
			m_progressTm.Commit();

			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps the real pause
			// at 0.3 seconds whatever the time scale is.
			yield return new WaitForSeconds (0.3f*Time.timeScale);

			for(int i = 0; i < realProgress; i++)
			{
				currentProgress++;

				m_progressTm.text = currentProgress + "/" + a_achievement.m_value;
				m_progressTm.Commit();
				m_progressBarRect.width = ((float)currentProgress/a_achievement.m_value);
				m_progressBar.ClipRect = m_progressBarRect;
				SoundManager.instance.play(41);

				// The full count takes about one real second split over a_progress steps; 5 steps
				// wait 0.2 seconds each, and fewer steps run when capped at the target.
				yield return new WaitForSeconds(1.0f/a_progress*Time.timeScale);
			}
		}

		if(unlocked)
		{
			m_windowTitle.UpdateParameters(ConstantDefs.TXT_ACHIEVEMENT_UNLOCKED);
			if(particles != null)
			{
				foreach(ParticleSystem particle in particles)
				{
					particle.Emit (25);
				}
			}

			yield return new WaitForSeconds(0.1f*Time.timeScale);
			SoundManager.instance.play (37);
			yield return new WaitForSeconds(0.2f*Time.timeScale);
			SoundManager.instance.play (17);
			yield return new WaitForSeconds(0.5f*Time.timeScale);

			if(a_achievement.m_unlocks != null && a_achievement.m_unlocks.Count > 0)
			{
				for(int i = 0; i < a_achievement.m_unlocks.Count; i++)
				{
					// Waits one frame at a time until any menu action is pressed, so the player
					// confirms each reward before it appears.
					while(true)
					{
						if(PermanentGameProperties.instance.menuActions.AnyActionWasPressed()){
							break;
						}else{
							yield return m_wait;
						}
					}

					GameObject clone = (GameObject)Instantiate (Resources.Load("RewardPopup"),transform.position+(i+1)*achievementDelta+(i+1)*Vector3.back,Quaternion.identity);
					clone.GetComponent<RewardPopup>().Initialize(ProgressionManager.instance.m_unlockables[a_achievement.m_unlocks[i]]);
					// Parenting the clone to this popup makes it move and be destroyed together
					// with the popup.
					clone.transform.parent = transform;

					yield return new WaitForSeconds(0.5f*Time.timeScale);


				}
			}
		}
		m_ready = true;
	}
}

/*
 * Collects per-player gameplay statistics that survive scene loads. registerEvents resets the
 * session counters and subscribes to a player's block, combo and jetpack events. Those handlers
 * add to both the session and global totals until unregisterEvents detaches them. applyRewards
 * separately turns queued reward strings into items and skill boosts on a player, and uses up the
 * list.
 */
using UnityEngine;
using System.Collections.Generic;

public class IngameStatsHandler : MonoBehaviour
{
    //Counters
    public int block_global;
    /// <summary>
    /// Session counters return to zero on each registerEvents call; this class never resets the
    /// global ones.
    /// </summary>
    public int block_session;
    public bool block_session_winner = false;

    public int kills_global;
    public int kills_session;
    public bool kills_session_winner = false;

    public int counter_global;
    public int counter_session;
    public bool counter_session_winner = false;

    public int combos_global;
    public int combos_session;
    public bool combos_session_winner = false;

    private float startingTimeJetpack;
    private bool recordingJetpack = false;
    public float jetpack_global;
    public float jetpack_session;
    public bool jetpack_session_winner= false;

    public int totalStars = 0;
    public int roundsWon = 0;
    public string[] rewards;

	static Dictionary<string, int> lm;

    void Awake()
    {
        // Keeps this object, and with it the global totals, alive across scene changes.
        DontDestroyOnLoad(gameObject);
    }

    public void resetSession()
    {
        block_session = 0;

        kills_session = 0;

        counter_session = 0;

        combos_session = 0;

        jetpack_session = 0;


        block_session_winner = false;

        kills_session_winner = false;

        counter_session_winner = false;

        combos_session_winner = false;

        jetpack_session_winner = false;
    }

    public void applyRewards(Transform aTransform)
    {
        //Apply rewards
        if (rewards != null && rewards.Length > 0) {
            for (int i = 0; i < rewards.Length; i++) {
                switch (rewards[i]) {
                    case "item_super": {
                            //Reload Super Gauge
                            aTransform.GetComponent<PlayerControlScript>().superGaugeManager.reloadGauge(SuperCollectibleItem.lifePoints);
                            break;
                        }
                    case "item_grenade":
                    case "item_mine":
                    case "item_sticky":
                    case "item_dynamite":
                    case "item_rocket":
                    {
                            //Apply one item
                            string itemName = rewards[i].Substring(rewards[i].IndexOf('_') + 1) + "Item";
                            itemName = char.ToUpper(itemName[0]) + itemName.Substring(1);
                            aTransform.GetComponent<PlayerControlScript>().attachItem(Resources.Load(itemName), 2);
                            break;
                        }
                    case "item_melee": {
                            // The melee, fire, speed, rate and range rewards each raise the
                            // SkillsHandler power of that name; fire maps to Damage.
                            aTransform.GetComponent<SkillsHandler>().powerUp("Melee");
                            break;
                        }
                    case "item_fire": {
                            aTransform.GetComponent<SkillsHandler>().powerUp("Damage");
                            break;
                        }
                    case "item_speed": {
                            aTransform.GetComponent<SkillsHandler>().powerUp("Speed");
                            break;
                        }
                    case "item_rate": {
                            aTransform.GetComponent<SkillsHandler>().powerUp("Rate");
                            break;
                        }
                    case "item_range": {
                            aTransform.GetComponent<SkillsHandler>().powerUp("Range");
                            break;
                        }
                }
            }

            // Clearing the list makes repeat calls do nothing until new rewards are assigned.
            rewards = new string[0];
        }
    }

    public void registerEvents(Transform aTransform)
    {
        // Each call adds another subscription, so registering twice without unregistering would
        // count every event twice.
        resetSession();
        aTransform.GetComponent<ShootablePlayerScript>().onBlock += recordBlock;
        aTransform.GetComponent<ComboHandler>().onCombo += recordCombo;
        aTransform.GetComponent<PlayerControlScript>().onJetpackStart += startRecordingJetpack;
        aTransform.GetComponent<PlayerControlScript>().onJetpackStop += stopRecordingJetpack;
    }

    public void unregisterEvents(Transform aTransform)
    {
        aTransform.GetComponent<ShootablePlayerScript>().onBlock -= recordBlock;
        aTransform.GetComponent<ComboHandler>().onCombo -= recordCombo;
        aTransform.GetComponent<PlayerControlScript>().onJetpackStart -= startRecordingJetpack;
        aTransform.GetComponent<PlayerControlScript>().onJetpackStop -= stopRecordingJetpack;
    }

    public void recordBlock(int damage, float direction)
    {
        block_session++;
        block_global++;
    }

    public void recordCombo(Combo aCombo)
    {
        // The value in comboFlags slot 3 is added to kills, and slot 4 to counters.
        if (aCombo.comboFlags[3] > 0)
        {
            kills_session+= aCombo.comboFlags[3];
            kills_global += aCombo.comboFlags[3];
        }

        if (aCombo.comboFlags[4] > 0)
        {
            counter_session += aCombo.comboFlags[4];
            counter_global += aCombo.comboFlags[4];
        }

        // Only a count above 1 is recorded, and the full count is added: a count of 3 adds 3.
        if (aCombo.count > 1)
        {
            combos_global += aCombo.count;
            combos_session += aCombo.count;
        }
    }

    public void startRecordingJetpack()
    {
        // A second start before a stop restarts the timing and drops the earlier interval.
        startingTimeJetpack = Time.time;
        recordingJetpack = true;
    }

    public void stopRecordingJetpack()
    {
        // A stop with no start before it is ignored.
        if (recordingJetpack)
        {
            float currentJetpack = Time.time - startingTimeJetpack;
            jetpack_global += currentJetpack;
            jetpack_session += currentJetpack;

            recordingJetpack = false;
        }
    }
}

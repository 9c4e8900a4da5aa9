/*
 * Shows one player's end-of-chapter results panel. display fills the labels and starts cr_display,
 * which reveals the session stats one at a time and adds a star for each category the player won,
 * plus two for winning the round. It then gathers the stars into a centred row while counting them
 * into statsHandler.totalStars and, outside the final chapter, rolls one to three bonus items. The
 * state field tells Update which ChapterResultsManager call the next Action1 press triggers.
 * finalResultsDisplay flips the stats panel away to show the global totals. Text meshes are looked
 * up by GameObject name through allTms, which Awake fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using InControl;
public class PlayerStatsViewHandler : MonoBehaviour
{
    /// <summary>
    /// Keyed by each child text mesh's GameObject name; two children with the same name would make
    /// Dictionary.Add throw in fillTmDictionary.
    /// </summary>
    Dictionary<string, tk2dTextMesh> allTms;

    /// <summary>
    /// World-unit spacing between neighbouring stars in the gathered row; rewardStep is the spacing
    /// between reward icons.
    /// </summary>
    float starStep = 1f;
    float rewardStep = 1.5f;
    tk2dSprite face;
    tk2dSprite player;
    IngameStatsHandler statsHandler;
    ArrayList stars;
    Transform panelStats;
    Transform panelFinals;
    /// <summary>
    /// 0 means idle, 1 waits for a press to quit, 2 means the quit press has been taken, and 3
    /// waits for a press to open the final results.
    /// </summary>
    int state;
    InputDevice device;

    SoundManager soundManager;

    /// <summary>
    /// Indexes 6 and up (item_grenade to item_mine) are limited by checkRewardForDuplicates to one
    /// per roll; indexes below 6 may repeat.
    /// </summary>
    string[] bonuses = {"item_super", "item_range","item_fire","item_melee","item_speed","item_rate","item_grenade","item_rocket","item_dynamite","item_sticky","item_mine"};

    /// <summary>
    /// Both panels start hidden and are shown only by display or finalResultsDisplay.
    /// </summary>
    void Awake()
    {
        soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        stars = new ArrayList();
        fillTmDictionary();
        face = transform.Find("Face").GetComponent<tk2dSprite>();
        player = transform.FindChild("SpritePlayer").GetComponent<tk2dSprite>();
        panelStats = transform.Find("Stats");
        panelFinals = transform.Find("Finals");
        panelStats.gameObject.SetActive(false);
        panelFinals.gameObject.SetActive(false);
    }

    /// <summary>
    /// numPlayer is zero-based, since the player sprite name uses numPlayer+1. A win increments
    /// roundsWon before the reveal starts.
    /// </summary>
    public void display(int numPlayer, int numCharacter, bool winner, IngameStatsHandler aStatsHandler, bool finalChapter, InputDevice aDevice)
    {
        statsHandler = aStatsHandler;
        panelStats.gameObject.SetActive(true);
        device = aDevice;
        
        if(winner)
        {
            aStatsHandler.roundsWon++;
        }
        setTm("WinnerTm",winner?"WINNER":"LOSER");
        setTm("TotalStarTm",aStatsHandler.totalStars.ToString("00"));
        face.SetSprite("dialoghead_"+numCharacter+"_"+(winner?"ok":"ko"));
        player.SetSprite("charac_"+(numPlayer+1)+"p");
        StartCoroutine(cr_display(winner,finalChapter));
    }

    void Update()
    {
        // IsPressed stays true while the button is held, so the state changes at once to keep a
        // held button from firing the handler on every frame.
        if(state==1 && device.Action1.IsPressed)
        {
            soundManager.play(17);
            setTm("PressAKey",string.Empty);
            state = 2;
            FindObjectOfType<ChapterResultsManager>().processReadyToQuit();
        }
        if(state==3 && device.Action1.IsPressed)
        {
            soundManager.play(17);
            setTm("PressAKey",string.Empty);
            // finalResultsDisplay later sets state to 1, so the next press after the final panel
            // goes to processReadyToQuit.
            state = 0;
            FindObjectOfType<ChapterResultsManager>().processReadyToFinal();
        }
    }

    public void finalResultsDisplay(bool isWinner)
    {
        StartCoroutine(cr_finalResultsDisplay(isWinner));
    }

    void addStar(Transform tr)
    {
        // The star is parented to the anchor so it sits on its label until cr_display moves it.
        // The stars list keeps the order in which they were earned.
        GameObject clone = (GameObject)Instantiate(Resources.Load("StatStar"), tr.position, Quaternion.identity);
        clone.transform.parent = tr;
        stars.Add(clone.GetComponent<StatStar>());
    }

    IEnumerator cr_finalResultsDisplay(bool isWinner)
    {
        // Turns at 100 degrees per second until the panel is edge-on at 90, about 0.9 s. The
        // panels are swapped at that point so the swap can't be seen.
        while (panelStats.eulerAngles.y < 90)
        {
            panelStats.eulerAngles += Vector3.up * Time.deltaTime * 100;
            yield return new WaitForEndOfFrame();
        }
        panelStats.eulerAngles = new Vector3(0, 90, 0);
        panelStats.gameObject.SetActive(false);
        panelFinals.gameObject.SetActive(true);
        // The finals panel starts edge-on at 270 and turns on through 360, where eulerAngles wraps
        // to 0. For example, 358.9 plus a step becomes 0.5, which ends the loop because it leaves
        // the open range from 1 to 359.
        panelFinals.eulerAngles = new Vector3(0, 270, 0);

        yield return new WaitForEndOfFrame();





        setTm("KillTmFinal","Kills");
        setTm("StatKillTmFinal",string.Empty+statsHandler.kills_global);
        setTm("ComboTmFinal","x Combos");
        setTm("StatComboTmFinal",string.Empty +statsHandler.combos_global);
        setTm("BlockTmFinal","Blocks");
        setTm("StatBlockTmFinal",string.Empty+statsHandler.block_global);
        setTm("CounterTmFinal","x Counter");
        setTm("StatCounterTmFinal",string.Empty+statsHandler.counter_global);
        setTm("FlightTmFinal","Flight");
        setTm("StatFlightTmFinal",statsHandler.jetpack_global.ToString("0.0")+"s");
        setTm("TotalStarTmFinal",statsHandler.totalStars.ToString("00"));

        if(isWinner)
        {
            // Only the winner's total star count pulses.
            panelFinals.FindChild("TotalStarFinal").gameObject.AddComponent<BubbleGrowScript>().setRanges(1f,2f);
            panelFinals.FindChild("TotalStarTmFinal").gameObject.AddComponent<BubbleGrowScript>().setRanges(1f,2f);
        }
        

        while (panelFinals.eulerAngles.y < 359 && panelFinals.eulerAngles.y > 1)
        {
            panelFinals.eulerAngles += Vector3.up * Time.deltaTime * 100;
            yield return new WaitForEndOfFrame();
        }
        soundManager.playIfStopped(37);
        panelFinals.eulerAngles = new Vector3(0, 0, 0);

        state = 1;
        setTm("PressAKey","} NEXT");

    }


    IEnumerator cr_display(bool winner, bool finalChapter)
    {
        yield return new WaitForSeconds(0.5f);
        if(winner)
        {
        // A round winner gets two stars before any category stars.
        addStar(allTms["WinnerTm"].transform.FindChild("StarAnchor1"));
        addStar(allTms["WinnerTm"].transform.FindChild("StarAnchor2"));
        }
        yield return new WaitForSeconds(0.5f);
        
        setTm("KillTm","Kills");
        setTm("StatKillTm",string.Empty +statsHandler.kills_session);
        soundManager.playIfStopped(10);         
        yield return new WaitForSeconds(0.4f);
        // Each session category won adds one star, so a round winner can hold at most seven stars.
        if(statsHandler.kills_session_winner)
        {
            addStar(allTms["StatKillTm"].transform.FindChild("StarAnchor"));
            soundManager.playIfStopped(36);
        }
        yield return new WaitForSeconds(0.4f);
        soundManager.playIfStopped(10);   
        
        setTm("ComboTm","x Combos");
        setTm("StatComboTm",string.Empty +statsHandler.combos_session);
        yield return new WaitForSeconds(0.4f);
        if(statsHandler.combos_session_winner)
        {
            addStar(allTms["StatComboTm"].transform.FindChild("StarAnchor"));
            soundManager.playIfStopped(36);
        }
        yield return new WaitForSeconds(0.4f);
        soundManager.playIfStopped(10);
        setTm("BlockTm","Blocks");
        setTm("StatBlockTm",string.Empty+statsHandler.block_session);
        yield return new WaitForSeconds(0.4f);
        if(statsHandler.block_session_winner)
        {
            addStar(allTms["StatBlockTm"].transform.FindChild("StarAnchor"));
            soundManager.playIfStopped(36);
        }
        yield return new WaitForSeconds(0.4f);
        soundManager.playIfStopped(10);
        setTm("CounterTm","x Counter");
        setTm("StatCounterTm",string.Empty+statsHandler.counter_session);
        yield return new WaitForSeconds(0.4f);
        if(statsHandler.counter_session_winner)
        {
            addStar(allTms["StatCounterTm"].transform.FindChild("StarAnchor"));
            soundManager.playIfStopped(36);
        }
        yield return new WaitForSeconds(0.4f);
        soundManager.playIfStopped(10);
        setTm("FlightTm","Flight");
        setTm("StatFlightTm",statsHandler.jetpack_session.ToString("0.0")+"s");
        yield return new WaitForSeconds(0.4f);
        if(statsHandler.jetpack_session_winner)
        {
            addStar(allTms["StatFlightTm"].transform.FindChild("StarAnchor"));
            soundManager.playIfStopped(36);
        }
        yield return new WaitForSeconds(0.4f);
        // The row is centred on StarsAnchor: leftmost = anchor - (n-1)*starStep/2. With 4 stars
        // and a step of 1 it starts 1.5 left, giving x offsets -1.5, -0.5, 0.5 and 1.5.
        Vector3 leftierPosition = transform.FindChild("StarsAnchor").position + Vector3.left* (stars.Count-1)*starStep/2f;
        for(int i=0;i<stars.Count;i++)
        {
            ((StatStar)stars[i]).translateTo( leftierPosition + Vector3.right *  i * starStep);
            yield return new WaitForSeconds(0.15f);
            // totalStars lives on statsHandler, so the count carries over to later chapters and to
            // the final panel.
            statsHandler.totalStars++;
            setTm("TotalStarTm",statsHandler.totalStars.ToString("00"));
        }

        if(!finalChapter)
        {
            // With no stars no reward is rolled, and the view goes straight to waiting for the
            // quit press.
            if(stars.Count > 0)
            {
                yield return new WaitForSeconds(0.3f);
                soundManager.playIfStopped(37);
                // Blinks the REWARD label four times, 0.1 s off and 0.1 s on each time.
                for(int i=0;i<4;i++)
                {
                    setTm("RewardTm",string.Empty);
                    yield return new WaitForSeconds(0.1f);
                    setTm("RewardTm","REWARD");
                    yield return new WaitForSeconds(0.1f);
                }
                yield return new WaitForSeconds(0.3f);
                setTm("RewardTm",string.Empty);
                // 6 or more stars give 3 bonuses, 3 to 5 give 2, and 1 or 2 give 1.
                int countBonuses = stars.Count>=6?3:(stars.Count>=3?2:1);
                leftierPosition = transform.FindChild("RewardsAnchor").position + Vector3.left* (countBonuses-1)*rewardStep/2f;
                string[] rewards_str = new string[countBonuses];
                // New int arrays are zero-filled, so slots not yet rolled hold index 0. Index 0 is
                // below 6 and is never counted by the duplicate check.
                int[] rewards = new int[countBonuses];
                
                for(int i=0;i<countBonuses;i++)
                {
                    int bonusIndex = -1;
                    // Rerolls only while the candidate would be a second item from index 6 upward.
                    // With 5 such items of 11 in total, the loop always ends.
                    do
                    {
                        bonusIndex = Random.Range(0,bonuses.Length);
                    }
                    while(checkRewardForDuplicates(rewards,bonusIndex,6));    
                    rewards[i] = bonusIndex;
                    rewards_str[i] = bonuses[rewards[i]];
                    GameObject clone = (GameObject) Instantiate (Resources.Load("Reward"), leftierPosition +(float) i *Vector3.right * rewardStep,Quaternion.identity);
                    clone.GetComponent<tk2dSprite>().SetSprite(rewards_str[i]);
                    yield return new WaitForSeconds(0.5f);
                }
                // Stores sprite names, not indexes.
                statsHandler.rewards = rewards_str;
            }
            state = 1;
            setTm("PressAKey","} NEXT");
        }
        else
        {
            state = 3;
            setTm("PressAKey","} NEXT");
        }
    }

    /// <summary>
    /// Returns true when indexToCheck is at or above startIndex and any stored entry also is. For
    /// example, rewards {7,0,0} with candidate 9 gives true, while candidate 2 gives false.
    /// </summary>
    bool checkRewardForDuplicates(int[] rewards, int indexToCheck, int startIndex)
    {
        if(indexToCheck>=startIndex)
        {
            for(int i=0;i<rewards.Length;i++)
            {
                if(rewards[i]>=startIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Collects every tk2dTextMesh in the hierarchy under its GameObject name.
    /// </summary>
    void fillTmDictionary()
    {
        allTms = new Dictionary<string, tk2dTextMesh>();
        tk2dTextMesh[] tab_tms = GetComponentsInChildren<tk2dTextMesh>();
        if(tab_tms != null && tab_tms.Length > 0)
        {
            foreach(tk2dTextMesh tm in tab_tms)
            {
                allTms.Add(tm.name, tm);
            }
        }
    }

    /// <summary>
    /// An unknown name throws KeyNotFoundException. Commit is called so the new text is rebuilt on
    /// the mesh.
    /// </summary>
    void setTm(string tm, string text)
    {
        allTms[tm].text = text;
        allTms[tm].Commit();
    }

}

/*
 * Picks and spawns loot items by weighted random choice, using item groups and situations read
 * from the "items" XML resource at Start. loadItems parses groups first and then situations, whose
 * weighted entries point at those groups by name. generateItem(player, position) picks a situation
 * from the game state, draws a group and then an item from it, and spawns that item through the
 * pool. The skills and powerdowns groups are weighted in special ways. Powerdown weights are
 * shared mutable state: each generated powerdown raises the weights of the others in its group for
 * every later draw.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

/// <summary>
/// Item generator.
/// </summary>
public class ItemGenerator : MonoBehaviour {

    //********* XML PARSING ***********
    //If you want a new item to appear in your items, just add it to the items.xml file :)
    //
    public class Weighted
    {
        //Loot weight
        public int weight;
    }

    public class ItemDef : Weighted
    {
        public string name;
        public string prefab;

        /// <summary>
        /// Returns a copy so the skills branch can overwrite weights without touching the ItemDef
        /// objects stored in the group list.
        /// </summary>
        public ItemDef Clone()
        {
            ItemDef itemDef = new ItemDef();
            itemDef.name = name;
            itemDef.prefab = prefab;
            itemDef.weight = weight;
            return itemDef;
        }
    }

    public class Itemgroup
    {
        public string name;
        public List<ItemDef> items;
    }

    /// <summary>
    /// One weighted entry of a situation; its weight is the chance of drawing this group relative
    /// to the situation's other entries.
    /// </summary>
    public class SituationGroup : Weighted
    {
        /// <summary>
        /// Resolved by name at load time; findItemGroup returns null when no loaded group has that
        /// name.
        /// </summary>
        public Itemgroup itemgroup;
    }

    public class Situation
    {
        public string name;
        public SituationGroup[] groups;
    }

    /// <summary>
    /// Both collections are filled by loadItems and read by every random generateItem call.
    /// </summary>
    private List<Itemgroup> itemgroups;
    private Situation[] situations;

    private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
        playerManager = GameObject.Find("SceneManager").GetComponent<PlayerManager>();
        // loadItems has to run before the first random generateItem call, because the draws read
        // itemgroups and situations.
        loadItems();
	}

    public Transform generateItem(string prefab, Vector3 position)
    {
        // Spawns the named prefab from the pool with identity rotation and no parent.
        Transform item = PoolManager.instance.InstantiatePooled(prefab, position, Quaternion.identity, null).transform;
        return item;
    }
    public Transform generateItem(string prefab, Vector3 position, int count)
    {
        Transform item = generateItem(prefab, position);
        // Expects the prefab to carry a CollectableItemScript and sets its count field.
        item.GetComponent<CollectableItemScript>().count = count;

        return (item);
    }

    /// <summary>
    /// Same as passing a null forced prefab, which makes the item a random pick.
    /// </summary>
    public void generateItem(PlayerControlScript player, Vector3 position)
    {
        generateItem(player, position, null);           
    }

    /// <summary>
    /// With forcedPrefab null the prefab is drawn at random. A forced value of "empty" spawns
    /// nothing, and any other forced value is spawned as given. player may be null, in which case
    /// the low-life situation and the skill-based weights are skipped.
    /// </summary>
    public void generateItem(PlayerControlScript player, Vector3 position, string forcedPrefab)
    {
        string prefab = null;
        if (forcedPrefab == null)
        {
            // Makes up to 101 draws. A draw that yields no prefab is retried: this covers an empty
            // group, a zero total weight or a blocked powerdown. If every draw fails, nothing is
            // spawned.
            for (int i = 0; i <= 100; i++)
            {
                Situation currentSituation;
                // Priority is sudden death, then low life, then game beginning, then default. The
                // situation is chosen again on each retry.
                if (playerManager.m_SuddenDeathMode)
                {
                    currentSituation = findSituation("sudden_death");
                }
                else if ((player != null) && player.lifeGaugeManager.getGaugeRatio() <= 0.40f)
                {
                    // Example: 40 out of 100 life gives a ratio of 0.40, which already counts as
                    // almost dead.
                    currentSituation = findSituation("player_almost_dead");
                }
                else if (playerManager.isGameStillBeginning())
                {
                    currentSituation = findSituation("game_beginning");
                }
                else
                {
                    currentSituation = findSituation("default");
                }

                SituationGroup sg = (SituationGroup)pickItem(currentSituation.groups);

                //Special case : skills
                if (sg.itemgroup.name.Equals("skills"))
                {
                    // Works on clones so the per-player weights below apply only to this draw.
                    ItemDef[] skills = new ItemDef[sg.itemgroup.items.Count];

                    //Update weights with user's skill ranks
                    for (int si = 0; si < sg.itemgroup.items.Count; si++)
                    {
                        skills[si] = sg.itemgroup.items[si].Clone();

                        // Weight becomes round((3 - skill rank) * 10): rank 0 gives 30, rank 1
                        // gives 20, rank 2 gives 10 and rank 3 gives 0, so a rank-3 skill is never
                        // drawn. Without a player the XML weights are kept.
                        if (player != null)
                        {
                            //The higher the skill, the lower the item weight
                            skills[si].weight = Mathf.RoundToInt((3f - player.GetComponent<SkillsHandler>().getSkill(skills[si].name)) * 10f);
                        }
                    }

                    ItemDef itemDef = (ItemDef)pickItem(skills);
                    prefab = itemDef == null ? null : itemDef.prefab;

                }
                else
                {
                    if (sg.itemgroup.name.Equals("powerdowns"))
                    {
                        // A powerdown is refused while one is in effect or a powerdown item is
                        // still active in the scene. continue restarts the whole draw, which may
                        // then land on another group.
                        if (playerManager.isPowerdownPerforming() || alreadyPowerDownGenerated())
                        {
                            prefab = null;
                            continue;
                        }
                    }
                    ItemDef itemDef = (ItemDef)pickItem(sg.itemgroup.items.ToArray());
                    prefab = itemDef == null ? null : itemDef.prefab;
                    if (sg.itemgroup.name.Equals("powerdowns") && prefab!=null)
                    {
                        // Only a successful powerdown pick changes the weights, raising the odds
                        // of the other powerdowns in later draws.
                        updatePowerDowns(itemDef.name);
                    }
                }

                if (prefab != null)
                {
                    break;
                }
            }
        }
        else
        {
            // The comparison ignores case, so "Empty" and "EMPTY" also spawn nothing.
            if (forcedPrefab.ToLower() != "empty")
            {
                prefab = forcedPrefab;
            }
        }
        
        if (prefab!=null)
        {
            Transform o = generateItem(prefab, position);

            // An item with an ExplosionScript is detonated as soon as it spawns:
            // reduceExplosionFactor(4) is called, scories are set to zero, and explode is called
            // with null.
            ExplosionScript e = o.GetComponent<ExplosionScript>();
            if (e)
            {
                e.reduceExplosionFactor(4f);
                e.setNbScories(0);
                e.explode(null);
            }
        }        
    }

    private bool alreadyPowerDownGenerated()
    {
        // Returns true when a PowerDownItemScript object is found and its GameObject is active in
        // the hierarchy.
        PowerDownItemScript pds = (PowerDownItemScript)FindObjectOfType(typeof(PowerDownItemScript));

        if ( (pds != null) && pds.gameObject.activeInHierarchy)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Linear search by exact, case-sensitive name. The first match wins, and null is returned when
    /// nothing matches or nothing is loaded.
    /// </summary>
    private Situation findSituation(string name)
    {
        Situation situationTemp = null;
        if ((situations != null) && (situations.Length > 0))
        {
            for (int i = 0; i < situations.Length; i++)
            {
                if (situations[i].name.Equals(name))
                {
                    situationTemp = situations[i];
                    break;
                }
            }
        }
        return situationTemp;
    }
    /// <summary>
    /// Same search as findSituation but over item groups; with duplicate names the first group
    /// wins.
    /// </summary>
    private Itemgroup findItemGroup(string name)
    {
        Itemgroup itemGroupTemp = null;
        if ((itemgroups != null) && (itemgroups.Count > 0))
        {
            for (int i = 0; i < itemgroups.Count; i++)
            {
                if (itemgroups[i].name.Equals(name))
                {
                    itemGroupTemp = itemgroups[i];
                    break;
                }
            }
        }
        return itemGroupTemp;
    }

    /// <summary>
    /// Roulette-wheel pick: it draws a value in [0, sum) and subtracts weights in order until the
    /// value turns negative. Example: weights 1, 3 and 6 sum to 10; a value of 3 becomes 2 and then
    /// -1, so the second entry is chosen. Zero-weight entries are never chosen, and a null array,
    /// an empty array or a zero sum returns null.
    /// </summary>
    private Weighted pickItem(Weighted[] weight)
    {
        int weight_sum = 0;
        Weighted choosen = null;

        if (weight != null && weight.Length > 0)
        {
            for (int i = 0; i < weight.Length; i++)
            {
                weight_sum += weight[i].weight;
            }

            // The integer Random.Range excludes its maximum, so the value runs from 0 to sum - 1.
            int value = Random.Range(0, weight_sum);

            for (int i = 0; i < weight.Length; i++)
            {
                value -= weight[i].weight;

                if (value < 0)
                {
                    choosen = weight[i];
                    break;
                }
            }
        }

        return choosen;
    }


    /// <summary>
    /// Loads items from xml file
    /// </summary>
    private void loadItems()
    {
        // Needs a text asset named "items" under a Resources folder. If the asset or any attribute
        // read below is missing, its .text or .Value access fails.
        TextAsset textAssetItems = (TextAsset)Resources.Load("items");

        XmlDocument doc = new XmlDocument();
        doc.LoadXml(textAssetItems.text);
        XmlNode aNode = doc.SelectSingleNode("/items");

        XmlNodeList itemgroupsParent = aNode.SelectNodes("itemgroups/itemgroup");

        itemgroups = new List<Itemgroup>();
        // Each itemgroup element becomes one Itemgroup, kept in document order.
        foreach (XmlNode item_group in itemgroupsParent)
        {
            //(itemgroup)
            // @name : uniwue name of the group
            string itemname = item_group.Attributes["name"].Value;

            XmlNodeList items = item_group.SelectNodes("item");

            Itemgroup itemgr = new Itemgroup();
            itemgr.name = itemname;
            itemgr.items = new List<ItemDef>();

            foreach (XmlNode item in items)
            {
                //(item)
                // @name : unique id
                // @weight : the bigger, the more probability to have it
                // @prefab : object that will be instantiated in game
                string itemid = item.Attributes["name"].Value;
                string itemprefab = item.Attributes["prefab"].Value;
                int itemweight = XMLHelpers.ReadIntAttribute(item, "weight");

                // A mandatory item is always kept. Any other item is kept only if it is not
                // forbidden and it either has no unlockable under ITEM_PREFIX plus its name or
                // that unlockable is not locked. A group can end up empty, and draws from an empty
                // group return null.
                if (PermanentGameProperties.instance.m_mandatoryItems.IndexOf(itemid) != -1 || (PermanentGameProperties.instance.m_forbiddenItems.IndexOf(itemid) == -1 && (!ProgressionManager.instance.m_unlockables.ContainsKey(ConstantDefs.ITEM_PREFIX + itemid) || !ProgressionManager.instance.m_unlockables[ConstantDefs.ITEM_PREFIX + itemid].Locked)))
                {
                    ItemDef itemDef = new ItemDef();
                    itemDef.name = itemid;
                    itemDef.prefab = itemprefab;
                    itemDef.weight = itemweight;

                    itemgr.items.Add(itemDef);
                }

            }

            itemgroups.Add(itemgr);
        }

        //------ Situations ------
        XmlNodeList situationsParent = aNode.SelectNodes("situations/situation");

        // The array is sized by the number of situation elements and filled in document order.
        situations = new Situation[situationsParent.Count];
        int indexTemp = 0;
        foreach (XmlNode situation in situationsParent)
        {
            //(situation)
            // @name : unique id
            string name = situation.Attributes["name"].Value;

            XmlNodeList modes = situation.SelectNodes("itemgroup");

            Situation sit = new Situation();
            sit.name = name;
            sit.groups = new SituationGroup[modes.Count];
            int indexModeTemp = 0;
            foreach (XmlNode mode in modes)
            {
                string itemgroup = mode.Attributes["name"].Value;
                int itemgroupweight = XMLHelpers.ReadIntAttribute(mode, "weight");

                SituationGroup sg = new SituationGroup();
                // Works only because groups are parsed first; an unknown group name leaves
                // itemgroup null.
                sg.itemgroup = findItemGroup(itemgroup);
                sg.weight = itemgroupweight;
                sit.groups[indexModeTemp] = sg;
                indexModeTemp++;
            }
            situations[indexTemp] = sit;
            indexTemp++;
        }
    }

    /// <summary>
    /// When a powerdown is generated, the other powerwons of the stack will have more chances to be generated
    /// </summary>
    /// <param name="a_Name"></param>
    private void updatePowerDowns(string a_Name)
    {
        foreach (Itemgroup itg in itemgroups)
        {
            if (itg.name=="powerdowns")
            {
                // The total is kept as a long so summing large int weights cannot overflow.
                long total = 0;
                foreach (ItemDef it in itg.items)
                {
                    total += it.weight;
                }
                // While the sum is above a quarter of int.MaxValue, every weight above 1 is
                // divided by 4 with a floor of 1. This keeps the sum in int range after the
                // multiplication by 4 below.
                while (total > int.MaxValue / 4)
                {
                    total = 0;
                    foreach (ItemDef it in itg.items)
                    {
                        it.weight = it.weight > 1 ? Mathf.Max(1, it.weight / 4) : it.weight;
                        total += it.weight;
                    }
                }
                // Example: weights 3, 5 and 8 after the first item is generated become 3, 20 and
                // 32.
                foreach (ItemDef it in itg.items)
                {
                    if (it.name != a_Name)
                    {
                        // Each other powerdown's weight is multiplied by 4 every time this runs.
                        // The group is scaled down first when needed so the sum stays within an int.
                        it.weight *= 4;
                    }
                }
                // Only the first group named "powerdowns" is updated. The changed weights live on
                // the shared ItemDef objects for the life of this component.
                break;
            }
        }
    }
}

/*
 * Holds one combo: its total hits and, for each sprite tag, how many times that tag was flagged.
 */
using UnityEngine;

public class Combo {
    public int count;
    public int[] comboFlags;

    public Combo() {
        count = 0;
        comboFlags = new int[ConstantDefs.SPRITE_TAGS.Length];

        for(int i = 0; i < comboFlags.Length; i++) {
            comboFlags[i] = 0;
        }
    }
}

/*
 * Extends the dialog manager with player portraits and gamepad advancing. The
 * displayDialogWithFaces overloads chain downward: missing faces become null, and missing sides
 * come from each speaker's facing direction. The last overload fills in each line's portraits,
 * side and input device, then shows the dialog.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDialogManager : DialogManager
{
    const float MAX_WAIT = 2.0f;

    protected override void Update()
    {
        if (activated)
        {
            // Input is ignored while the player manager is paused; with no player manager it is
            // always read.
            if (playerManager == null || !playerManager.paused)
            {
                if (currentDevice.Jump.WasPressed)
                {
                    cancelWriting();
                    nextDialogStep();
                    SoundManager.instance.play(SoundList.Enum.SFX_ADMIN_OKHIGH);
                }

                if (currentDevice.Shield.WasPressed)
                {
                    SoundManager.instance.play(SoundList.Enum.SFX_ADMIN_OKHIGH);
                    cancelWriting();
                    nextDialogStep();
                }
            }
        }
    }

    public void displayDialogWithFaces(int num,List<List<int>> order){
        displayDialogWithFaces(num,order,null);
    }

    public void displayDialogWithFaces(int num,List<List<int>> order, List<List<bool>> faces){
        if( dialogs == null ){
            initialize();
        }

        List<bool> isLefts = new List<bool>();
        for(int i=0;i<order.Count;i++){
            // A line goes on the left when its first player's direction is 1.
            isLefts.Add(playerManager.getPlayer(order[i][0]).getPlayerDirection() == 1);
        }
        displayDialogWithFaces(num,order,faces,isLefts);
    }

    public void displayDialogWithFaces(int num, List<List<int>> order, List<List<bool>> faces, List<bool> isLefts)
    {
        if (dialogs == null)
        {
            initialize();
        }

        PermanentGameProperties permanentGameProperties = GameObject.Find("_PermanentGameProperties").GetComponent<PermanentGameProperties>();
        Line[] lines = new Line[order.Count];
        Dialog dialog = getDialogById(num);
        
        for (int i = 0; i < order.Count; i++) {
            string[] faceNames = new string[order[i].Count];
			for (int j = 0; j < order[i].Count; j++) {
                // Each portrait is dialoghead_ plus that player's character, then _ok, or _ko when
                // faces[i][j] is false.
                faceNames[j] = "dialoghead_" + permanentGameProperties.playerCharacters[order[i][j]] + (faces == null || faces[i][j] ? "_ok" : "_ko");
        	}

            dialog.lines[i].face = faceNames;
			dialog.lines[i].isLeft = isLefts == null ? true : isLefts[i];
            // The first player of each group also supplies the input device for that line.
            dialog.lines[i].device = permanentGameProperties.playerActions[order[i][0]];
            
            lines[i] = dialog.lines[i];
        }
        
        // The line array is cut to order.Count, so the dialog must already hold at least that many
        // lines.
        dialog.lines = lines;
        displayDialog(num);
    }
}

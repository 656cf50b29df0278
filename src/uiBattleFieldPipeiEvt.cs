/*
 * Routes a button click to uiBattleFieldPipeiMag, with the sort value choosing the action. Cases
 * 0, 1, 3, 4 and 5 play sound effects before calling a mainMag method. A null mainMag or a sort
 * outside 0 to 5 makes the click do nothing.
 */
using UnityEngine;
using Battle;

public class uiBattleFieldPipeiEvt : MonoBehaviour
{
    public int sort;
    public uiBattleFieldPipeiMag mainMag;

    void OnClick()
    {
        if (mainMag == null)
            return;
        switch (sort)
        {
            case 0:
                SoundMag.Ins.Play("EUI4", false, PlayTrackKind.PT_Effect);
                mainMag.goinBattleFieldMag();
                break;
            case 1:
                SoundMag.Ins.Play("EUI7", false, PlayTrackKind.PT_Effect);
                SoundMag.Ins.Play("EUI5", false, PlayTrackKind.PT_Effect);
                mainMag.startPipeiduishou();
                break;
            case 2:
                // Case 2 plays no sound and calls no mainMag method. It prepares the kJDC
                // formation on BattleManager2, opens the camp window, then hands mainMag to
                // CampGrid.
                BattleManager2.Ins.formation = BattleManager2.FormationKind.kJDC;
                BattleManager2.Ins.PrepareFormation();
                PopInformationWindow.ins.ShowInitCamp();
                CampGrid.Ins.mainMag = mainMag;
                break;
            case 3:
                SoundMag.Ins.Play("EUI6", false, PlayTrackKind.PT_Effect);
                mainMag.goinBattle(1);
                break;
            case 4:
                SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);
                mainMag.lingqujiangli();
                break;
            case 5:
                SoundMag.Ins.Play("BUI1", false, PlayTrackKind.PT_Effect);
                mainMag.lingquliansheng();
                break;
        }
    }

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}

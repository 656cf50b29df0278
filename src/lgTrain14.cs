/*
 * Two tutorial sequencers with the same logic, each walking an array of step numbers and showing
 * one tip prefab per step. IniTrain shows step 0, and each tip-box click removes the current tip
 * and shows the next. Running past the last step, a missing prefab or an invalid step calls Exit,
 * which reports the end to the manager. DestroySelf tears down the current tip and the component's
 * own GameObject.
 */
using UnityEngine;

public class lgTrain13 : TrainRoot {
    /// <summary>
    /// Each entry is appended to TrainName to build the prefab name; with the defaults, entry 3
    /// loads "UI/Training/Button/lgTrain13/lgTrain133".
    /// </summary>
    public int[] StepS;
    private lgTrainingTipPrefabMag TipNow_;
    private bool IsIni = false;
    private int NowStep = -1;   

    public string TrainName = "lgTrain13";
    public string OneTrainPath = "UI/Training/Button/lgTrain13";
    /// <summary>
    /// When a click moves the index onto this value, the index panel's open function runs with 1
    /// before that step's tip appears; the default -1 never matches because the index starts at 0
    /// and only grows.
    /// </summary>
    public int ChangeToMainTeamStep = -1;
    public int PauseStep = -1;

    public override void IniTrain() {
        NowStep = 0;
        TipThisStep(NowStep);
    }

    public override void DoMessage(TrainMessage_ i) {
    }

    public override void Exit() {
        if (Manager != null)
            Manager.CB_EndTrain();
    }

    /// <summary>
    /// When j is true, the click position goes to the manager first; the old tip is then destroyed
    /// before advancing, so only one tip is alive at a time.
    /// </summary>
    public override void TipBoxOnClick(Vector3 i, bool j) {
        if (j) Manager.TipBoxOnClick(i);

        CloseNowStep();
        NowStep++;
        if (NowStep < StepS.Length) {
            if (NowStep == ChangeToMainTeamStep) {
                UIIndexPanelLogic.Ins.IniOpenFun(1);
            }
            TipThisStep(NowStep);
        }
        else
            Exit();
    }

    private void TipThisStep(int i) {
        // Exits on a null array, so an empty StepS ends the training right after IniTrain.
        if (StepS == null || i < 0 || i >= StepS.Length) { Exit(); return; }
        string ObjPath_ = TrainName + StepS[NowStep];
        GameObject TipObj_ = Resources.Load(OneTrainPath + "/" + ObjPath_, typeof(GameObject)) as GameObject;
        if (TipObj_ != null) {
            GameObject TipGameO = Instantiate(TipObj_) as GameObject;
            TipNow_ = TipGameO.GetComponent<lgTrainingTipPrefabMag>();

            // The prefab's side type, cast to int, picks the anchor in the manager's UI root that
            // the tip is attached to.
            int FatherSide_ = (int)TipNow_.FatherSideType;
            GameObject Father_ = Manager.lgTrainingUIRootCS.AddAnchorS[FatherSide_];
            TipNow_.IniTipPrefab(Father_, this);
        }
        else {
            Exit();
        }

    }
    private void CloseNowStep() {
        if (TipNow_ != null)
            TipNow_.DestroySelf();
    }

    public override void DestroySelf() {
        CloseNowStep();
        TipNow_ = null;
        // Clearing Manager after closing the tip makes any later Exit skip the end callback.
        Manager = null;
        Destroy(this.gameObject);
    }

}


public class lgTrain14 : TrainRoot {
    public int[] StepS;
    private lgTrainingTipPrefabMag TipNow_;
    private bool IsIni = false;
    private int NowStep = -1;

    public string TrainName = "lgTrain14";
    public string OneTrainPath = "UI/Training/Button/lgTrain14";
    public int ChangeToMainTeamStep = -1;
    public int PauseStep = -1;

    public override void IniTrain() {
        NowStep = 0;
        TipThisStep(NowStep);
    }

    public override void DoMessage(TrainMessage_ i) {

    }

    public override void Exit() {
        if (Manager != null)
            Manager.CB_EndTrain();
    }

    public override void TipBoxOnClick(Vector3 i, bool j) {
        if (j) Manager.TipBoxOnClick(i);

        CloseNowStep();
        NowStep++;
        // Reaching StepS.Length means the last tip was clicked, so the training ends.
        if (NowStep < StepS.Length) {
            if (NowStep == ChangeToMainTeamStep) {
                UIIndexPanelLogic.Ins.IniOpenFun(1);
            }
            TipThisStep(NowStep);
        }
        else
            Exit();
    }

    private void TipThisStep(int i) {
        if (StepS == null || i < 0 || i >= StepS.Length) { Exit(); return; }
        // With the defaults, entry 2 resolves to "UI/Training/Button/lgTrain14/lgTrain142".
        string ObjPath_ = TrainName + StepS[NowStep];
        GameObject TipObj_ = Resources.Load(OneTrainPath + "/" + ObjPath_, typeof(GameObject)) as GameObject;
        if (TipObj_ != null) {
            GameObject TipGameO = Instantiate(TipObj_) as GameObject;
            TipNow_ = TipGameO.GetComponent<lgTrainingTipPrefabMag>();

            int FatherSide_ = (int)TipNow_.FatherSideType;
            GameObject Father_ = Manager.lgTrainingUIRootCS.AddAnchorS[FatherSide_];
            TipNow_.IniTipPrefab(Father_, this);
        }
        else {
            Exit();
        }

    }
    private void CloseNowStep() {
        if (TipNow_ != null)
            TipNow_.DestroySelf();
    }

    public override void DestroySelf() {
        CloseNowStep();
        TipNow_ = null;
        Manager = null;
        Destroy(this.gameObject);
    }

}

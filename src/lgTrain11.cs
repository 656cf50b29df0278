/*
 * Shows one tip prefab per StepS entry and advances one entry on each tip click, ending through
 * the manager after the last entry or when a prefab is missing. The switch to IniOpenFun(2)
 * happens inside TipThisStep whenever the step being shown equals ChangeToDungeonStep.
 */
using UnityEngine;

public class lgTrain11 : TrainRoot 
{
	public string TrainName = "lgTrain11";
	public string OneTrainPath = "UI/Training/Button/lgTrain11";
	
	public int [] StepS;
	
	public int ChangeToDungeonStep = -1;
	public int PauseStep = -1; 
	
	private int CurrentStep = -1;
	
	private lgTrainingTipPrefabMag TipPrefabCS;
	
	private bool PauseNow = false;
	
	#region Unity 回调
	public override void IniTrain () 
	{
		CurrentStep = 0;
		TipThisStep(CurrentStep);
	}
	
	public override void DoMessage (TrainMessage_ mes)
	{
		
	}
	
	public override void Exit () 
	{
		if(Manager != null)
		{
			Manager.CB_EndTrain();
		}
		
	}
	
	public override void TipBoxOnClick(UnityEngine.Vector3 pos, bool b)
	{
		if(b)
		{
			Manager.TipBoxOnClick(pos);
		}
		
		CloseNowStep();
		CurrentStep ++;
		
		if(CurrentStep < StepS.Length)
		{
			TipThisStep(CurrentStep);
		}
		else
		{
			Exit();
		}
	}
	#endregion
	
	private void TipThisStep(int step)
	{
		if(StepS == null || step <0 || step >= StepS.Length)
		{
			Exit();
			return;
		}
		
		// Because this runs in TipThisStep, a ChangeToDungeonStep of 0 fires from IniTrain as well
		// as from clicks. It runs after the bounds check, so an out-of-range step never triggers
		// it.
		if(CurrentStep == ChangeToDungeonStep)
		{
			UIIndexPanelLogic.Ins.IniOpenFun(2);
		}
		
		string prefabName = TrainName+ StepS[CurrentStep].ToString();
		GameObject go = Resources.Load(OneTrainPath+"/"+ prefabName, typeof(GameObject)) as GameObject;
		if(go != null)
		{
			GameObject p =  Instantiate(go) as GameObject;
			TipPrefabCS = p.GetComponent<lgTrainingTipPrefabMag>();
			int index = (int)TipPrefabCS.FatherSideType;
			// The anchor is looked up after instantiation, so the prefab's own FatherSideType
			// decides where it attaches.
			GameObject father = Manager.lgTrainingUIRootCS.AddAnchorS[index];
			TipPrefabCS.IniTipPrefab(father, this);
		}
		else
		{
			Exit();
		}
	}
	
	private void CloseNowStep()
	{
		if(TipPrefabCS != null)
		{
			TipPrefabCS.DestroySelf();
		}
	}
	
	#region 销毁自己
	public override void DestroySelf()
	{
		CloseNowStep();
		TipPrefabCS = null;
		Manager = null;
		GameObject.Destroy(gameObject);
	}
	#endregion
	
	
}

/*
 * Runs a click-through tutorial where each StepS entry names a tip prefab loaded from Resources
 * and attached under an anchor of the manager's UI root. Each click on a tip closes it and shows
 * the next one. At one configured step the tutorial holds, re-showing the same tip on clicks,
 * until UpdateMeMeMe sees B() drop to zero or below. Going past the last step, or a missing
 * prefab, ends the sequence through the manager.
 */
using UnityEngine;

public class AchievementTrain : TrainRoot {
	public string TrainName = "Achievement";
	public string OneTrainPath = "UI/Training/Button/Achievement";
	
	public int [] StepS;
	
	private int CurrentStep = -1;
	
	private lgTrainingTipPrefabMag TipPrefabCS;
	
	public int PauseAtStep = -1;
	private bool PauseNow = false;
	
	#region Unity 回调
	public override void IniTrain () 
	{
		CurrentStep = 0;
		TipThisStep(CurrentStep);
		
		App.GameFlags.PlayerManager.Ins.From2Menu = 2;
		UIIndexPanelLogic.Ins.IniOpenFun(2);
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
		if(!PauseNow)
		{
			CurrentStep ++;
			// With PauseAtStep 3 the hold starts at index 2. The default -1 gives -2, which an
			// incremented index never reaches, so there is no hold.
			if(CurrentStep == PauseAtStep-1) 
			{
				PauseNow = true;
			}
		}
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
		
		
		string prefabName = TrainName+ StepS[CurrentStep].ToString();
		GameObject go = Resources.Load(OneTrainPath+"/"+ prefabName, typeof(GameObject)) as GameObject;
		if(go != null)
		{
			GameObject p =  Instantiate(go) as GameObject;
			TipPrefabCS = p.GetComponent<lgTrainingTipPrefabMag>();
			int index = (int)TipPrefabCS.FatherSideType;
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
	
	public override void UpdateMeMeMe ()
	{
		// Releasing the hold moves past the held step. If that index is beyond StepS, TipThisStep
		// exits instead.
		if(PauseNow && CurrentStep == (PauseAtStep-1))
		{
			if( App.Babies.MainlineCallbacks.Ins.B() <= 0)
			{
				PauseNow = false;
				CloseNowStep();
				CurrentStep ++;
				TipThisStep(CurrentStep);
			}
		}
	}
}

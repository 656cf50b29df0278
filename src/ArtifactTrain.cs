/*
 * Steps through a tutorial of tip prefabs named TrainName plus each StepS entry, advancing one
 * step per tip click and ending through the manager after the last step or on a missing prefab. At
 * one step it pauses: the full-screen box is hidden and the tip appears after a short timer.
 * Progress then waits until UpdateMeMeMe sees the backpack equip count fall and the equipped
 * heraldry count rise, compared with counts saved when the pause began.
 */
using UnityEngine;

public class ArtifactTrain : TrainRoot 
{
	public string TrainName = "Artifact";
	public string OneTrainPath = "UI/Training/Button/Artifact";
	
	public int [] StepS;
	
	public int ChangeToMainTeamStep = -1;
	public int PauseStep = -1; 
	
	private int CurrentStep = -1;
	
	private lgTrainingTipPrefabMag TipPrefabCS;
	
	/// <summary>
	/// Counts taken on entering the pause. Each frame compares against them to detect an item
	/// moving from the backpack into an equipped slot.
	/// </summary>
	private int beforeGetArtifact = -1;
	private int beforeGetEquip = -1;
	
	private bool PauseNow = false;
	private float PauseLeftTime;
	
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
			if(CurrentStep == ChangeToMainTeamStep) 
			{
				UIIndexPanelLogic.Ins.IniOpenFun(1);
			}
			// Pauses at index PauseStep-1. For example, PauseStep 4 pauses at index 3, whose tip
			// is shown 0.3 seconds later instead of here.
			if(CurrentStep == PauseStep-1) 
			{
				PauseNow = true;
				beforeGetArtifact = App.Inventory.BackpackManager.Instance.GetAllEquips().Count;
				beforeGetEquip = Equipment.HeraldryEquipManager.Instance.GetEquippedItems().Count;
				Manager.lgTrainingUIRootCS.SetFullScreenBoxActive(false);
				PauseLeftTime = 0.3f;
			}
			else
			{
				TipThisStep(CurrentStep);
			}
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
		if(PauseNow)
		{
			if(PauseLeftTime > 0)
			{
				PauseLeftTime -= Time.deltaTime;
				if(PauseLeftTime <= 0)
				{
					TipThisStep(CurrentStep);
				}
			}
			
			int nowGetArtifact = App.Inventory.BackpackManager.Instance.GetAllEquips().Count;
			int nowGetEquip = Equipment.HeraldryEquipManager.Instance.GetEquippedItems().Count;
			// For example, saved counts of 5 and 2 and current counts of 4 and 3 meet both
			// conditions, so the box is restored and the sequence moves on.
			if(nowGetArtifact < beforeGetArtifact && nowGetEquip > beforeGetEquip)
			{
				PauseNow = false;
				CloseNowStep();
				Manager.lgTrainingUIRootCS.SetFullScreenBoxActive(true);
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
		}
	}
}

using UnityEngine;

public class xd_ui_trainingPause_event : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	 	
	}

	void OnClick()
	{
		// Closes the training dialog first, then calls CB_TrainTipSomeReady.
		xdBattleUIMgr.inst.openTrainingDialog(false);
		lgByUseBattleScene.inst.CB_TrainTipSomeReady();
	}
}

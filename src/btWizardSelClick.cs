using UnityEngine;

public class btWizardSelClick : MonoBehaviour {

	/// <summary>
	/// Called when the object with the specified scriptName gets clicked like Button or Toggle.
	/// </summary>
	void OnClick()
	{{
		SoundMag.Ins.Play("BUI1", false, Battle.PlayTrackKind.PT_Effect);
		SoundMag.Ins.Play("EUI44", false, Battle.PlayTrackKind.PT_Effect);
		// Plays the click sound and the wizard's sound, then switches the selected job to wizard.
		App.Babies.RoleCreator.Ins.SelectRole(Attributes.JobKind.JI_wizard);
	}
	}
}

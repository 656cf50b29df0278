using UnityEngine;

public class versionDes : MonoBehaviour {


	// Use this for initialization
	void Start () {

	}
}

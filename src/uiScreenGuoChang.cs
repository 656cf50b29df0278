/*
 * Fades a full-screen NGUI panel over a set time, then sends funMsg to funObj. diaoyong starts a
 * run, Update advances the fade each frame, and closeDiaoyong hides the panel.
 */
using UnityEngine;

public class uiScreenGuoChang : MonoBehaviour
{
    private string funMsg = string.Empty;

    private UnityEngine.GameObject funObj;

    private float _displayTime = 0;

    private float _displayCurTime = 0;

    public static uiScreenGuoChang inst;

    private bool isOpen;

    private UIPanel cp;

    void Awake()
    {
        inst = this;

        cp = GetComponent<UIPanel>();

        gameObject.SetActive(false);
    }

    public void diaoyong(string _msg, GameObject _obj, float _time, bool _isOpen)
    {
        funMsg = _msg;
        funObj = _obj;
        gameObject.SetActive(true);

		if (!_isOpen) 
		{
			cp.alpha = 0;
		} else {
			cp.alpha = 1;
		}

        // A time of zero or less skips the fade, and the message is not sent.
        _displayTime = _time;
        _displayCurTime = 0;

        isOpen = _isOpen;
    }

    public void closeDiaoyong()
    {
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        float _dis = 0;


        if (_displayTime > 0)
        {
            _displayCurTime += Time.deltaTime;

            // At the end, alpha takes its final value and _displayTime is zeroed so later frames
            // do nothing; the message goes only if funObj and funMsg are both set.
            if (_displayCurTime >= _displayTime)
            {
                _dis = _displayCurTime / _displayTime;
                _dis = (_dis > 1.0f) ? 1.0f : _dis;

				cp.alpha = (isOpen) ? 1 - _dis : _dis;

				_displayTime = 0.0f;


                    if (funObj != null && funMsg != string.Empty)
                    {
                        funObj.SendMessage(funMsg);
                    }
                return;
            }
            else
            {
                _dis = _displayCurTime / _displayTime;
                _dis = (_dis > 1.0f) ? 1.0f : _dis;

				// With _isOpen, alpha falls from 1 to 0; otherwise it rises. For a 2-second run at
				// 0.5s, _dis is 0.25 and alpha is 0.75 or 0.25.
				cp.alpha = (isOpen) ? 1 - _dis : _dis;
            }
        }
    }
}

/*
 * Fills a scroll bar as a simulated loading progress over a random duration, holding at a random
 * fraction while the leader's async load is below 0.9.
 */
using UnityEngine;

public class loadingProcessBar : MonoBehaviour
{

    private UIScrollBar mUISB;

    public float time;

    public float lastPrc;

    private float firstPrc;

    public float timeTime = 3;

    // Use this for initialization
    void Awake()
    {
        mUISB = gameObject.GetComponent<UIScrollBar>();
        mUISB.barSize = 0;
        time = 0;
        firstPrc = Random.Range(0.2f, 0.53f);
        timeTime = Random.Range(0.9f, 2.1f);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        time = time + (Time.deltaTime);
        lastPrc = time / timeTime;

        if (lastPrc > 1)
        {
            lastPrc = 1;
        }

        // Pinning time to timeTime*firstPrc lets the bar resume from the held fraction: with
        // firstPrc 0.4 and timeTime 2, time sits at 0.8 and the bar then fills in 1.2 seconds.
        if (xdBattleSceneLeader.inst && xdBattleSceneLeader.inst.async != null && xdBattleSceneLeader.inst.async.progress < 0.9f)
        {
            mUISB.barSize = firstPrc;
            time = timeTime * firstPrc;
        }
        else
        {
            mUISB.barSize = lastPrc;
        }
    }
}

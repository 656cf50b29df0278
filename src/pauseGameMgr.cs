/*
 * Pausing sets Time.timeScale to 0 and resuming sets it to 1; pausing the battle logic is passed
 * to the current lgByUseBattleScene.
 */
using UnityEngine;

//暂停游戏 (时间缩放) 和暂停战斗逻辑
public static class pauseGameMgr
{
	public static void pauseGame(bool pause)
	{
		Time.timeScale = pause ? 0f : 1f;
	}

	public static void pauseGameLogic(bool pause)
	{
		lgByUseBattleScene.inst.PauseBattleSceneLogic(pause);
	}
}

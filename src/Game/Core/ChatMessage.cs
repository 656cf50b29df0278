/*
 * Plain data record for one received chat message, filled by the chat service.
 */
using UnityEngine;

namespace Game.Core{
public class ChatMessage
{
	public int Id;
	public LeaderboardScope Channel;
	public string speak_host;
	public string speak_target;
	public string msg;
	public int host_world_id;
	public int host_lvl;
	public int host_job;
}
}

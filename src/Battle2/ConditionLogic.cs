namespace Battle2
{
	// 战斗胜负条件: 订阅 MessageDispatcher 的消息, 满足时 Complete
	public class ConditionLogic
	{
		public virtual void Initialize()
		{
		}

		public virtual void Complete()
		{
		}

		public virtual void Deactivate()
		{
		}

		public virtual void OnMessage(MessageData_ message)
		{
		}

		// 派发来的消息
		public void a(MessageData_ message)
		{
			OnMessage(message);
		}

		// 派发器关闭
		public void B()
		{
			Deactivate();
		}
	}
}

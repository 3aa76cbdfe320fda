/*
 * One shared KxEventMachine keyed by UserEventId, created on first access to Instance.
 */
using KxTool;

/// <summary>
/// 游戏事件中心, 场景里的脚本都经它互相通知
/// </summary>
public class KxEventManager : KxEventMachine<UserEventId>
{
	private static KxEventManager instance = null;
	public static KxEventManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new KxEventManager();
			}
			return instance;
		}
	}
}

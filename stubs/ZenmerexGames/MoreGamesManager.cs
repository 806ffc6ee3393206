// Stand-in for the cross-promotion SDK (Zenmerex Games): a singleton helper and the "more games" page.
using System;

namespace ZenmerexGames.Common
{
	public class Singleton<T> where T : new()
	{
		static T instance;
		public static T GetInstance() { if (instance == null) instance = new T(); return instance; }
	}
}

public class MoreGamesManager
{
	public void Show() { Console.WriteLine("more games"); }
}

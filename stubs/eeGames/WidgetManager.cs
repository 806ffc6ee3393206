// Stand-in for eeGames' widget manager: a widget is the prefab Resources/Widgets/NAME, instantiated.
using UnityEngine;

namespace eeGames.Widget
{
	public enum WidgetName { popShopInMenu }

	public class WidgetManager
	{
		public static WidgetManager Instance = new WidgetManager();
		public GameObject Push(WidgetName name, bool b = false)
		{
			return (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Widgets/" + name));
		}
	}
}

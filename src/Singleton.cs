using UnityEngine;

namespace evravo.com.Framework.Patterns
{
	/// <summary>
	/// One live T: the one in the scene, else a new object named after T, kept across scene loads.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		/// <summary>
		/// The live T; a destroyed one counts as none, so it is looked up or made again.
		/// </summary>
		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Object.FindObjectOfType(typeof(T)) as T;
					if (instance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						instance = go.AddComponent<T>();
						DontDestroyOnLoad(go);
					}
				}
				return instance;
			}
		}
	}
}

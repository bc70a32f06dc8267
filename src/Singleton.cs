using UnityEngine;

/// <summary>
/// シーンに一つだけ置くマネージャの基底クラス
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// The scene's object of this type, looked up again once the cached one is destroyed by a scene
	/// change. Null when the scene has none.
	/// </summary>
	public static T Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}

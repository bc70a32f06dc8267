/*
 * Caches a component's Transform and GameObject and exposes the name, position, scale and parent
 * through them. Awake fills both caches, and the getters fill them on first use if they are called
 * before Awake.
 */
using UnityEngine;

/// <summary>
/// Transformとゲームオブジェクトをキャッシュする基底クラス
/// </summary>
public class BaseObject : MonoBehaviour
{
	private Transform cache_transform;
	private GameObject cache_gameobject;

	public Transform CacheTransform
	{
		get
		{
			if(cache_transform == null)
			{
				cache_transform = transform;
			}
			return cache_transform;
		}
	}

	public GameObject CacheGameObject
	{
		get
		{
			if(cache_gameobject == null)
			{
				cache_gameobject = gameObject;
			}
			return cache_gameobject;
		}
	}

	public string Name
	{
		get { return CacheGameObject.name; }
		set { CacheGameObject.name = value; }
	}

	public Vector3 Position
	{
		get { return CacheTransform.position; }
		set { CacheTransform.position = value; }
	}

	public Vector3 LocalPosition
	{
		get { return CacheTransform.localPosition; }
		set { CacheTransform.localPosition = value; }
	}

	public Vector3 LocalScale
	{
		get { return CacheTransform.localScale; }
		set { CacheTransform.localScale = value; }
	}

	public Transform Parent
	{
		get { return CacheTransform.parent; }
		set { CacheTransform.parent = value; }
	}

	/// <summary>
	/// 親を付け替えてからローカル座標をセットする
	/// </summary>
	public void SetTransForm(Transform parent, Vector3 localposition)
	{
		// The parent is set before the local position, because reparenting keeps the world
		// position and so changes the local one; set in the other order, the given local position
		// would be lost.
		Parent = parent;
		LocalPosition = localposition;
	}

	protected virtual void Awake()
	{
		cache_transform = transform;
		cache_gameobject = gameObject;
	}
}

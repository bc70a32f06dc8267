/*
 * Each StartUp overload leads to the three-argument form, which sets the world position, stores
 * the end callback, and reparents only when given a parent.
 */
using UnityEngine;

public class UI2DSpriteAnimationCompleted : EffectPool{
	
	[SerializeField]
	private		UI2DSprite	sprite			 = null;
	
	protected void StartUp(Vector3 world){
		StartUp(world, null, null);
	}
	
	protected void StartUp(Vector3 world, System.Action action){
		StartUp(world, null, action);
	}
	
	protected void StartUp(Vector3 world, Transform parent, System.Action action){
		Position = world;
		animaend = action;
		if(parent != null)Parent = parent;
	}
}

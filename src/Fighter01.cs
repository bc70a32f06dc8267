/*
 * Runs one fighter's timed attack cycle. When the interval, scaled by speed_rate, has passed, Run
 * starts a sequence: swap the sprite, fly to a random point beside the enemy, attack with a sound
 * and an effect, then fly back to initpos. The activestate flag from the base class blocks new
 * cycles until ActiveEnd clears it and restarts the timer, so each interval counts from the end of
 * the previous attack. Run does nothing until Init has run.
 */
using UnityEngine;
using System.Collections;

public class Fighter01 : BaseFighter
{
	public override void Awake()
	{
		base.Awake ();
	}

	public override void Init (FighterManager _manager, Data.FighterData.Data _data, Transform parent, Vector3 worldpos, Transform _enemy)
	{
		base.Init (_manager, _data, parent, worldpos, _enemy);

		starttime = Time.timeSinceLevelLoad;
		isinit = true;
	}

	public override void Run ()
	{
		if (!isinit) 	return;
		// With interval 3 and speed_rate 1.5, a cycle starts 2 seconds after starttime.
		// activestate is set before ActiveStart so later frames don't start a second cycle while
		// the coroutines run.
		if (Time.timeSinceLevelLoad - starttime >= (interval / speed_rate) && !activestate) {
			activestate = true;
			ActiveStart();
		}
	}

	private void ActiveStart()
	{
		ChangeEffectCrate (() => {
			texture.sprite = attack_texture[0];
			StartCoroutine(IActiveStart());
		});
	}

	private IEnumerator IActiveStart()
	{
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine (IEnemyPoint ());
		yield return StartCoroutine (IAttackAnimation ());
		yield return StartCoroutine (IReturnPoint ());
	}

	private IEnumerator IEnemyPoint()
	{
		float move_interavl = 1.0f;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;

		// The x offset is 0.6 times LocalScale.x, so a negative scale puts the target on the
		// enemy's other side. The height is random between 0.69 and 2.24.
		Vector3 range = ((Vector3.right * 0.6f) * LocalScale.x) + (Vector3.up * Random.Range (0.69f, 2.24f));
		move_point = enemy.position + range;

		// Each frame lerps from the current position with t = elapsed/1s, which eases the motion.
		// Once diff passes 1, t clamps to 1 and the last frame lands exactly on move_point.
		while (diff <= move_interavl) {
			diff = Time.timeSinceLevelLoad - starttime;
			Vector3 movepos = Vector3.Lerp(Position, move_point, diff / move_interavl);
			Position = movepos;
			yield return null;
		}
	}
	
	private IEnumerator IAttackAnimation()
	{
		AudioController.Play ("攻撃");
		this.texture.sprite = attack_texture [1];
		this.AttackEffectCrate ();
		yield return new WaitForSeconds (0.25f);
		this.texture.sprite = attack_texture [0];
		yield return new WaitForSeconds (0.1f);
	}

	private IEnumerator IReturnPoint()
	{
		float move_interavl = 1.0f;
		float starttime = Time.timeSinceLevelLoad;
		float diff = Time.timeSinceLevelLoad - starttime;
		while (diff <= move_interavl) {
			diff = Time.timeSinceLevelLoad - starttime;
			// Dividing by half the interval makes t reach 1 after 0.5 s. The fighter is then held
			// on initpos for the rest of the loop before ActiveEnd.
			Vector3 movepos = Vector3.Lerp(Position, initpos, diff / (move_interavl / 2.0f));
			Position = movepos;
			yield return null;
		}
		ActiveEnd ();
	}

	private void ActiveEnd()
	{
		ChangeEffectCrate (() => {
			starttime = Time.timeSinceLevelLoad;
			this.activestate = false;
			texture.sprite = cache_texture;
		});
	}
}

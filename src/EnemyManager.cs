/*
 * Applies the army's damage to the current enemy once per game turn and handles what happens when
 * an enemy unit's HP reaches zero. Turn-based damage hits only Boss and Stairs units, while
 * barrier units are damaged only through SetDamageOneShot. When HP reaches zero, EnemyClear either
 * advances Enemy.Phase to the next unit or, on the last unit, runs the victory coroutine. Every
 * visual and sound effect is requested through queued game tasks, not applied directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 敵マネージャ
/// </summary>
public class EnemyManager : MonoBehaviour , ITurn
{
	public EnemyState Enemy;
	public ArmyState Army;
	/// <summary>
	/// With an interval of 1, the countdown in UpdateTurn fires UpdateDamage on every turn.
	/// </summary>
	public const int DamageInterval = 1;
	public int DamageRemaining;


	public void InitBattle(int stage, int clearcount)
	{
		Enemy.Damage = 0;
		Enemy.Phase = 0;
		Enemy.InitUnit(stage, clearcount);
	}

	public void InitField()
	{
		var type = Enemy.CurrentEnemy.Type;
		switch (type)
		{
			case EnemyUnitState.Types.PhysicalBarrier:
			case EnemyUnitState.Types.MagicBarrier:
				GTFieldAnimation.Send((int)type, 0);
				break;
		}
	}

	//ステートセット
	public void SetState(EnemyState enemy)
	{
		Enemy = enemy;
		DamageRemaining = DamageInterval;
	}

	//ターン
	public void UpdateTurn(int turnnum = 1)
	{
		// turnnum lets several turns be applied at once; each one can deal damage.
		for (int i = 0; i < turnnum; i++)
		{
			DamageRemaining--;
			if (DamageRemaining <= 0)
			{
				DamageRemaining = DamageInterval;
				UpdateDamage();
			}
		}



	}

	//どーん
	public void UpdateDamage()
	{
		int damage = 0;
		int inum = 0;
		// Army units only contribute damage against Boss or Stairs; against a barrier, damage
		// stays 0, which only hides the balloon and sends the idle animation.
		if (Enemy.CurrentEnemy.Type == EnemyUnitState.Types.Boss || Enemy.CurrentEnemy.Type == EnemyUnitState.Types.Stairs)
		{
			for (int i = 0; i < Army.UnitStates.Length; i++)
			{
				var unit = Army.UnitStates[i];
				// inum counts every invading unit, even those still waiting to attack, so the hit
				// animation can play while damage is 0.
				inum += unit.InvasionNum;
				if (unit.AttackWaitRemaining <= 0)
				{
					// Each ready unit deals (attack + magic) × invaders; for example, attack 3,
					// magic 2 and 4 invaders give 20, doubled to 40 under power-up.
					damage += (unit.AttackPower + unit.MagicPower) * unit.InvasionNum;
				}
			}

		}

		if (Army.IsPowerUp)
		{
			damage *= 2;
		}

		if (inum > 0)
		{
			GTFieldAnimation.Send(0, 1);
			// Picks one of three hit sounds, SE_11, SE_12 or SE_13, since Random.Range's int upper
			// bound is exclusive.
			var seid = SE.IDs.SE_11 + UnityEngine.Random.Range(0, 3);
			SE.Play(seid);
		}
		else
		{
			GTFieldAnimation.Send(0, 0);
		}

		if (damage > 0)
		{
			SetFieldMessage();
		}
		else
		{
			GTSetBalloon.Send(-1);
		}

		Enemy.DecreaseHP(damage);
		if (Enemy.HP <= 0)
		{
			// A boss at zero HP is kept alive when unit 0 is not on the field, so the stage cannot
			// be cleared without it.
			if (IsBossSurvived())
			{
				return;
			}
			GTSetBalloon.Send(-1);
			EnemyClear();
		}



	}


	public void SetFieldMessage()
	{
		List<int> unitblist = new List<int>();
		// Seeding the list with 6 keeps it non-empty and gives a random chance of a generic
		// message even when units are attacking.
		unitblist.Add(6);
		for (int i = 0; i < Army.UnitStates.Length; i++)
		{
			var unit = Army.UnitStates[i];
			if (unit.InvasionNum > 0 && unit.AttackWaitRemaining <= 0)
			{
				unitblist.Add(unit.CharID);
			}
		}
		var order = 0;
		if (unitblist.Count <= 1)
		{
			order = GetFieldMessID(unitblist[0]);
		}
		else
		{
			// Every entry, the seeded 6 included, has an equal chance of supplying the balloon
			// message.
			order = GetFieldMessID(unitblist[UnityEngine.Random.Range(0, unitblist.Count)]);
		}
		GTSetBalloon.Send(order);
	}



	public int GetFieldMessID(int charaid)
	{

		switch (charaid)
		{
			case 1:
				return 13;

			case 2:
				return 17;

			case 3:
				return 14;

			case 4:
				return 18;

			case 5:
				return 15;

			case 9:
				return 16;

			default:
				// Any id without its own line, including the seeded 6, gets a random generic
				// balloon id from 0 to 8.
				return UnityEngine.Random.Range(0, 9);
		}


	}



	public bool IsBossSurvived()
	{
		if (Enemy.CurrentEnemy.Type == EnemyUnitState.Types.Boss)
		{
			if (Army.UnitStates[0].InvasionNum <= 0)
			{
				GTBossSurvived.Send();
				// HP is pinned at 1 so the boss stays alive until unit 0 invades.
				Enemy.HP = 1;
				return true;
			}

		}
		return false;
	}


	//一発攻撃
	public void SetDamageOneShot(UnitState Attacker)
	{
		// Only barrier units take one-shot damage: physical barriers take attack power, magic
		// barriers magic power, both doubled by power-up; other types take no damage here.
		switch (Enemy.CurrentEnemy.Type)
		{
			case EnemyUnitState.Types.PhysicalBarrier:
				int power = Attacker.AttackPower;
				if (Army.IsPowerUp)
				{
					power *= 2;
				}
				Enemy.DecreaseHP(power);
				GTFieldAnimation.Send(1, 2);
				break;
			case EnemyUnitState.Types.MagicBarrier:
				int magic = Attacker.MagicPower;
				if (Army.IsPowerUp)
				{
					magic *= 2;
				}
				Enemy.DecreaseHP(magic);
				GTFieldAnimation.Send(2, 2);
				break;
		}

		if (Enemy.HP <= 0)
		{
			EnemyClear();
		}
	}


	//回復
	public void Recovery(long val)
	{
		Enemy.HP += val;
		// Recovery is capped at the current unit's maximum, so healing cannot exceed HPMax.
		if (Enemy.HP > Enemy.HPMax)
		{
			Enemy.HP = Enemy.HPMax;
		}
	}


	//こわせー
	public void EnemyClear()
	{
		// Units is ordered with the boss last, so clearing the final phase ends the stage.
		if (Enemy.Phase >= Enemy.Units.Count - 1)
		{
			StartCoroutine(IEDestruction());
		}
		else
		{
			// eid remembers which barrier type just broke (1 physical, 2 magic) so the field can
			// animate its break alongside the next unit's appearance.
			int eid = -1;
			switch (Enemy.CurrentEnemy.Type)
			{
				case EnemyUnitState.Types.PhysicalBarrier:
					eid = 1;
					break;
				case EnemyUnitState.Types.MagicBarrier:
					eid = 2;
					break;
				default:
					break;

			}

			Enemy.Phase++;
			Enemy.SetEnemyUnit(Enemy.Phase);

			switch (Enemy.CurrentEnemy.Type)
			{
				case EnemyUnitState.Types.PhysicalBarrier:
				case EnemyUnitState.Types.MagicBarrier:

					// The new barrier's animation also carries the broken barrier's id, so both
					// are shown in one request.
					GTFieldAnimation.Send((int)Enemy.CurrentEnemy.Type, 1, eid);

					break;
				default:

					if (eid >= 1)
					{
						GTFieldAnimation.Send(eid, 1);
					}
					break;

			}
		}
	}


	public IEnumerator IEDestruction()
	{
		SE.Play(SE.IDs.SE_15);
		GTWin.Send();
		yield return new WaitForSeconds(0.5f);
		BGM.Stop();
		GTFieldAnimation.Send(0, 3);
		// The waits spread out the effects: win notice and sound at once, BGM stop and boss
		// animation after 0.5 s, result screen 4 s later.
		yield return new WaitForSeconds(4.0f);
		GTSetResult.Send();
		yield return null;
	}
}

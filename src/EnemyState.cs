/*
 * Holds the enemy lineup for one stage and the HP of whichever unit is active now. InitUnit
 * rebuilds the lineup from the stage's CSV row: shuffled physical and magic barriers first, then
 * stairs, then a single boss last, every HP scaled by the level. SetEnemyUnit activates the unit
 * at Phase, resets HP to that unit's maximum, and updates the target icon with a per-type progress
 * count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable()]
public class EnemyUnitState
{
	public enum Types
	{
		Boss,
		PhysicalBarrier,
		MagicBarrier,
		Stairs
	}

	public Types Type;
	public long HPMax;

}

/// <summary>
/// 敵ステート
/// </summary>
[Serializable()]
public class EnemyState
{
	/// <summary>
	/// Holds the active unit's maximum, overwritten by SetEnemyUnit whenever the unit changes.
	/// </summary>
	public long HPMax = 100000;
	public long HP;
	public long Damage;
	public int Level;
	public int Stage;
	public bool IsBarrier;
	public List<EnemyUnitState> Units;
	public int Phase;

	public EnemyUnitState CurrentEnemy
	{
		get
		{
			// Phase indexes Units directly, so it must stay within 0..Units.Count-1.
			return Units[Phase];
		}
		set
		{

		}
	}

	//敵固有ID
	public int[] EnemyIndexs;
	/// <summary>
	/// Both arrays are indexed by the Types value: EnemyIndexs counts how many units of each type
	/// have been activated, and EnemyIndexMaxs holds each type's total in the lineup.
	/// </summary>
	public int[] EnemyIndexMaxs;

	public void Init()
	{
		Units = new List<EnemyUnitState>();
		Phase = 0;
	}


	public void InitUnit(int stage, int clearcount)
	{
		Stage = stage;
		// Level grows with clears: clearcount 2 gives level 3, tripling every HP read from CSV.
		Level = clearcount + 1;
		Phase = 0;
		// Clear expects Units to already exist, so Init or a loaded state must have created the
		// list.
		Units.Clear();

		EnemyIndexs = new int[4];
		EnemyIndexMaxs = new int[4];

		InitUnitBarrier();
		InitUnitBoss();

		SetEnemyUnit(0);


	}


	public void InitUnitBarrier()
	{
		var csv = CSVManager.Instance();

		var data = csv.EnemyData.data[Stage];
		// CSV columns per stage: 1/2 physical count and HP, 3/4 magic count and HP, 5/6 stairs
		// count and HP, 7 boss HP.
		var physicalNum = int.Parse(data[1]);

		for (int i = 0; i < physicalNum; i++)
		{
			var unit = new EnemyUnitState();
			unit.Type = EnemyUnitState.Types.PhysicalBarrier;
			// For example, a column value of 500 at level 3 gives each physical barrier 1500 HP.
			unit.HPMax = int.Parse(data[2]) * Level;
			Units.Add(unit);
			EnemyIndexMaxs[(int)unit.Type]++;

		}

		var magicNum = int.Parse(data[3]);


		for (int i = 0; i < magicNum; i++)
		{
			var unit = new EnemyUnitState();
			unit.Type = EnemyUnitState.Types.MagicBarrier;
			unit.HPMax = int.Parse(data[4]) * Level;
			Units.Add(unit);
			EnemyIndexMaxs[(int)unit.Type]++;
		}

		// Only the barriers are shuffled (Fisher–Yates), since stairs and boss are appended
		// afterwards and so keep their positions at the end.
		if (Units.Count > 1)
		{
			System.Random rnd = new System.Random();
			int n = Units.Count;
			while (n > 1)
			{
				n--;
				int k = rnd.Next(n + 1);
				EnemyUnitState swap = Units[k];
				Units[k] = Units[n];
				Units[n] = swap;
			}
		}
	}

	public void InitUnitBoss()
	{
		var csv = CSVManager.Instance();
		var data = csv.EnemyData.data[Stage];
		var stairsNum = int.Parse(data[5]);
		for (int i = 0; i < stairsNum; i++)
		{
			var unit = new EnemyUnitState();
			unit.Type = EnemyUnitState.Types.Stairs;
			unit.HPMax = int.Parse(data[6]) * Level;
			Units.Add(unit);
			EnemyIndexMaxs[(int)unit.Type]++;
		}

		// The boss is not counted in EnemyIndexMaxs because its icon shows no progress count.
		var boss = new EnemyUnitState();
		boss.Type = EnemyUnitState.Types.Boss;
		boss.HPMax = int.Parse(data[7]) * Level;
		Units.Add(boss);

	}



	//敵のHP減らす
	public void DecreaseHP(long damage = 0)
	{
		HP -= damage;
		// HP is clamped at zero, so callers can test HP <= 0 after any amount of damage.
		if (HP <= 0)
		{
			HP = 0;
		}
	}

	public void SetEnemyUnit(int id)
	{
		HPMax = Units[id].HPMax;
		HP = HPMax;

		switch (CurrentEnemy.Type)
		{
			case EnemyUnitState.Types.PhysicalBarrier:
			case EnemyUnitState.Types.MagicBarrier:
				IsBarrier = true;
				break;
			default:
				IsBarrier = false;
				break;

		}

		// The count is increased before SetUI, so the first barrier of a type shows as 1 of its
		// total.
		EnemyIndexs[(int)Units[id].Type]++;
		SetUI(id);
	}

	public void SetUI(int id)
	{
		// Icon ids are indexed by the Types order: Boss, PhysicalBarrier, MagicBarrier, Stairs.
		var targeticons = new int[]
		{
		2003,
		2007,
		2006,
		2005
		};


		if (Units[id].Type == EnemyUnitState.Types.Boss)
		{
			GTSetTargetIcon.Send(targeticons[(int)Units[id].Type], 0, 0);
		}
		else
		{
			GTSetTargetIcon.Send(targeticons[(int)Units[id].Type], EnemyIndexs[(int)Units[id].Type], EnemyIndexMaxs[(int)Units[id].Type]);
		}

	}

}

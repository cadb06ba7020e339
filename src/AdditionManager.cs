/*
 * Combines bonuses from the player's role, the pet on the boat and the VIP buff strings into float
 * additions. The getters each start at zero and add the role value, plus the pet bonus where a
 * buff id is given. The VIP methods instead add into an accumulator the caller passes by ref.
 */
using System;
using ObscuredFramework;
using Random = UnityEngine.Random;


class AdditionManager
{

	static AdditionManager _instance;
	/// <summary>
	/// Created on the first read and reused afterwards.
	/// </summary>
	public static AdditionManager instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new AdditionManager();
			}
			return _instance;
		}
	}

	public float GetCoinPercentAddition()
	{
		float addition = 0;

		UnityEngine.Debug.Log(" role addition is "+RoleManager.instance.PlayerSingleRoundCoinAdd());
		
		UnityEngine.Debug.Log("");
		return addition;
	}

	public float GetScorePercentAddition()
	{
		float addition = 0;
		// role add
		addition += RoleManager.instance.PlayerScoreAdd();

		addition += GetPetBuffAdd(2);
		return addition;
	}

	/// <summary>
	/// Shield and magnet both take the role's prop-time value and differ only in the pet buff id, 3
	/// for shield and 4 for magnet.
	/// </summary>
	public float GetShieldTimeAddition()
	{
		float addition = 0;
		// role add
		addition += RoleManager.instance.PlayerUserPropTimeAdd();

		addition += GetPetBuffAdd(3);

		return addition;
	}

	public float GetMagnetTimeAddition()
	{
		float addition = 0;
		// role add
		addition += RoleManager.instance.PlayerUserPropTimeAdd();

		addition += GetPetBuffAdd(4);
		return addition;
	}

	public float ItemDropAddition()
	{
		float addition = 0;
		// role add
		addition += RoleManager.instance.PlayerItemDropAdd();
		return addition;
	}

	/// <summary>
	/// Gives a bonus only when a pet is on board (id not -1) and its buff id equals buffId, using
	/// the pet's current evolution level. Otherwise it returns 0, so a score call with id 2 gets
	/// nothing from a pet whose buff is 3.
	/// </summary>
	float GetPetBuffAdd(int buffId)
	{
		PetManager petManager = PetManager.SharedPetManager();
		int onBoatPetId = petManager.m_OnBoatPetId;
		if(onBoatPetId==-1 || petManager.GetPetBuff(onBoatPetId).m_Id!=buffId)
		{
			return 0;
		}
		return petManager.GetPetAttribute(onBoatPetId).GetBuffBonus(petManager.GetPetAttribute(onBoatPetId).m_EvoLevel);
	}


	/// <summary>
	/// A trailing % marks a percent, so 10% adds 0.1 when isPercent is true, while 5 adds 5 only
	/// when isPercent is false. A kind mismatch or an unparsable number adds nothing. The string
	/// must be non-empty, because its last character is read.
	/// </summary>
	public void AddVipCoinAddition(ref float additioner,bool isPercent)
	{
		string valueNum ="";
		bool valueIsPercent = false;
		string vipCoinBonus = VipManager.instance.getBuffCoinAdd();
		if (vipCoinBonus.Substring (vipCoinBonus.Length - 1) == "%") {
			valueNum = vipCoinBonus.Substring (0, vipCoinBonus.Length - 1);
			valueIsPercent = true;
		}
		else
		{
			valueNum = vipCoinBonus;
			valueIsPercent = false;
		}

		float vipBonus = 0;
		if (float.TryParse (valueNum, out vipBonus))
		{
			if (valueIsPercent == isPercent && isPercent)
			{
				additioner += vipBonus / 100;
			}
			else if(valueIsPercent==isPercent && isPercent == false)
			{
				additioner += vipBonus;
			}
		}
	}

	/// <summary>
	/// Uses the same parsing and kind matching as AddVipCoinAddition, applied to the VIP score buff
	/// string.
	/// </summary>
	public void AddVipScoreAddition(ref float additioner,bool isPercent)
	{
		string valueNum = "";
		bool valueIsPercent = false;
		string vipScoreBonus = VipManager.instance.getBuffScoreAdd();
		if (vipScoreBonus.Substring (vipScoreBonus.Length - 1) == "%") {
			valueNum = vipScoreBonus.Substring (0, vipScoreBonus.Length - 1);
			valueIsPercent = true;
		}
		else
		{
			valueNum = vipScoreBonus;
			valueIsPercent = false;
		}

		float vipBonus = 0;
		if (float.TryParse (valueNum, out vipBonus))
		{
			if (valueIsPercent == isPercent && isPercent) {
				additioner += vipBonus / 100;
			} else if (valueIsPercent == isPercent && isPercent == false) {
				additioner += vipBonus;
			}
		}
	}
}

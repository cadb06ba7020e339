/*
 * Parses each AttackPointIDs entry as comma-separated integers when enabled, resetting a cursor
 * per attack ID. For a 1-based attack ID, GetTransIDByAttackID returns the next number in that
 * list, stopping at the last one so it repeats, and that number is a 1-based index into
 * AttackPointTRs. Cursors exist for attack IDs 1 to 10.
 */
using UnityEngine;

public class BossAttackPointCtrl : MonoBehaviour {

    /// <summary>
    /// 排列方式为  第三个Boss技能，每50%血量击打范围红圈4个，每25%技能劈开波浪5个
    /// </summary>
    public string[] AttackPointIDs;
    //第一个为 攻击点组的ID   校长用  1，2，3
    //第二个为 width          波浪用  4，5，6，7，8
    public BossAttackPointData[] AttackPointTRs;

    public float attackPointShowGapTime = 0.5f;

    public int[][] apIds;
    private int[] curIds;
    public void OnEnable()
    {
        apIds = new int[AttackPointIDs.Length][];
        curIds = new int[10];
        //最多10种
        for (int i = 0; i < AttackPointIDs.Length; i++)
        {
            string[] ids = AttackPointIDs[i].Split(new char[] { ',' });
            apIds[i] = new int[ids.Length];
            for (int j = 0; j < ids.Length; j++)
                apIds[i][j] = int.Parse(ids[j]);
        }
    }
    public BossAttackPointData GetAttackPointDataByAttackID(int attackID)
    {
        int index = GetTransIDByAttackID(attackID);
        return AttackPointTRs[index - 1];
    }


    public Transform[] GetAttackPointTransforms(int attackID)
    {
        int index = GetTransIDByAttackID(attackID);
        return AttackPointTRs[index - 1].trans;
    }

    public int GetTransIDByAttackID(int attackID)
    {
        // With "1,2,3" successive calls return 1, 2, 3, 3 and so on, until OnEnable runs again.
        int index = curIds[attackID - 1];
        if (index < apIds[attackID - 1].Length - 1)
        {
            curIds[attackID - 1]++;
        }
        return apIds[attackID - 1][index];
    }
}

[System.Serializable]
public class BossAttackPointData
{
    public Transform[] trans;
    public float duration;
    public float damage;
    //这楞个变量目前没用上
    int totalNum;
    int destroyNum;
}

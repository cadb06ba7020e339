/*
 * Parses one underscore-separated record, pageId_count_percentage_type such as "3_2_50_1", into
 * four ints. Any other part count logs an error and leaves all fields at 0.
 */
using System;
using UnityEngine;


public class PushShowPage
{
	//要显示的pageid
	public int pageId;
	public int showCount;
	public int showPercentage;
	public int pageType;
   

	public PushShowPage(string pushdata)
    {
        string[] datas = pushdata.Split('_');
        if (datas.Length != 4)
        {
			HowinLog.Error("显示页面数据格式错误");
            return;
        }

        pageId = datas[0].ToInt();
        showCount = datas[1].ToInt();
        showPercentage = datas[2].ToInt();
        pageType = datas[3].ToInt();
    }
}

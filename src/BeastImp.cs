/*
 * Implements BeastInterface by passing coin-count tips and their start position to the
 * KillBeastPanel instance.
 */
using System;
using UnityEngine;
using ObscuredFramework;
using Random = UnityEngine.Random;


public class BeastImp : BeastInterface
{
	public void ShowCoinNumTips(int num,Vector3 fromPos){
		
		KillBeastPanel.instance.ShowCoinNumTips(num, fromPos);
	
	}
}

/*
 * Parses string rows into a plan of animations with effects. Each row becomes a step: an animation
 * name followed by repeating triples of effect name, effect index and time point.
 */
using UnityEngine;
using System.Collections.Generic;
 

namespace Game.Core{
	public class AnimFxStep{
		public string playAnimName;
		public List<float> playPotList = new List<float>(0);
		public List<string> playFxList = new List<string>(0);
		public List<int> playFxIdx = new List<int>(0);
	}
	public class AnimPlayData{
		public bool useRoot3 = false;
		public List<AnimFxStep> Steps = new List<AnimFxStep>(0);
		public bool playFirst = true;
		public float minTime = 0.8f;
		public float maxTime = 1.2f;
		public static AnimPlayData Parse (string[] values)
		{
			if(values == null || values.Length < 1){
				return null;
			}
			
			AnimPlayData d = new AnimPlayData();
 
			d.useRoot3 = true;

			for(int i = 0; i < values.Length; ++ i){
				// Null rows and rows of two or fewer characters are skipped. For example,
				// "run,fxA,3,0.5" gives name run, fx fxA, index 3 and point 0.5, and a second
				// triple appends to each list again.
				if(values[i] != null && values[i].Length > 2){
					AnimFxStep qun = new AnimFxStep();
					d.Steps.Add(qun);
					
					string[] array = values[i].Split(',');
					qun.playAnimName = array[0];
					
					int j = 0;
					for(int k = 1; k < array.Length; ++ k){
						switch (j){
						case 0:
							qun.playFxList.Add(array[k]);
							break;
						case 1:
							qun.playFxIdx.Add(int.Parse(array[k]));
							break;
						case 2:
							// Invariant culture makes "0.5" parse the same way whatever the device
							// locale.
							qun.playPotList.Add(float.Parse(array[k], System.Globalization.CultureInfo.InvariantCulture));
							break;
						}
						
						++ j;
						if(j > 2){
							j = 0;
						}
					}
				}
			}
			
			return d;
		}
	}
}

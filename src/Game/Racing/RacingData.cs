/*
 * Stores diffZ tables for a race. Each table maps a horse number to a diffZ value, with one table
 * per step order plus one final table. GetDiffZ also records the value it returns per horse, so
 * GetLastNomalDiffZ can give the most recent normal value. In GodHorse mode, both setters add an
 * entry for horse 7 to the dictionary the caller passed in.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Gamble;

namespace Game.Racing
{
    public class RacingData : MonoBehaviour
    {
        //串列資料
        private Dictionary<int, Dictionary<int, int>> diffZDatas = new Dictionary<int, Dictionary<int, int>>();
		//一般 diffZ 最後的資料-- 提供來當 fx 的估計
		private Dictionary<int, int> lastNomalDiffZ = new Dictionary<int, int>();
		//final diffZ
		private Dictionary<int, int> finalDiffZData = new Dictionary<int, int>();
		
		public void InitDiffDatas ()
		{
			// lastNomalDiffZ is not cleared here, so its values remain from the previous race
			// until they are overwritten.
			diffZDatas.Clear();
			finalDiffZData.Clear();
		}

        /// <summary>
        /// Add throws if the order is already present, or in GodHorse mode if horse 7 already has
        /// an entry. The caller's dictionary is stored by reference.
        /// </summary>
        public void SetDiffZData(int order ,  Dictionary<int, int> horsediffZData) 
        {
            if (Game.Core.Common.SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.GodHorse)
            {
                horsediffZData.Add(7, 50);
            }
            diffZDatas.Add( order,  horsediffZData);
        }
        /// <summary>
        /// Throws KeyNotFoundException if either the order or the horse number is missing.
        /// </summary>
        public int GetDiffZ(int order , int horseNumber) 
        {
            int diffZValue = diffZDatas[order][horseNumber];
			//替一般 diffZ 資料保存起來
			SaveLastNomalDiffZ (horseNumber, diffZValue);

			return diffZValue;
        }

        public int GetDiffZDataSize() 
        {
            int size = diffZDatas.Count;
            return size; 
        }
        
        //SetFinalDiffZData
        public void SetFinalDiffZData(Dictionary<int, int> diffZData) 
        {
            if (Game.Core.Common.SingletonBase<GambleData>.Instance.racingType == GambleData.RacingType.GodHorse)
            {
                diffZData.Add(7, 70);
            }
			// Replaces the previous table with the caller's dictionary instead of copying it.
			finalDiffZData =  diffZData;
        }
		//GetFinalDiffZ
		public int GetFinalDiffZ(int horseNumber)
		{
			int diffZValue = finalDiffZData[horseNumber];

			return diffZValue;
		}
		//SaveLastNomalDiffZ
		private void SaveLastNomalDiffZ(int horseNumber, int diffZValue)
		{
			bool hasContain = lastNomalDiffZ.ContainsKey ( horseNumber );
			if ( hasContain ) 
			{
				lastNomalDiffZ[ horseNumber ] = diffZValue;
			}
			else
			{
				lastNomalDiffZ.Add ( horseNumber, diffZValue );
			}
		}
		//GetLastNomalDiffZ
		public int GetLastNomalDiffZ(int horseNumber)
		{
			// Holds a value only after GetDiffZ has run for this horse; otherwise the indexer
			// throws.
			int diffZValue = lastNomalDiffZ[ horseNumber ];
			return diffZValue; 
		}
    }
}

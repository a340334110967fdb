/*
 * A singleton that keeps data and narrator components on its own GameObject. Awake adds RacingData
 * and both narrators. GetRacingSound returns the Taiwan narrator when Localization.language is
 * "Chinese" or "Simplified", and the English one for any other value. GetDataContainer is a typed
 * GetComponent on the same object.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Common;

namespace Game.Core.Data
{
    public class DataContainerManager : SingletonBase<DataContainerManager>
    {
        /// <summary>
        /// 放有所有的Manager的Dictionary，而<System.Type, UnityEngine.Object>裡面
        /// 第一個是用來當Key用，最後一個是用來放Value的。
        /// </summary>
        private Dictionary<System.Type, Object> _type2container;

        /// <summary>
        /// 傳入要得到的類別名稱，回傳類別。
        /// </summary>
        /// <typeparam name="T">要獲取的類別名稱</typeparam>
        /// <returns>類別。</returns>
        public T GetDataContainer<T>() where T : Component
        {
            return GetComponent<T>();
        }

        void Awake()
        {
            if (GetComponent<DataContainerManager>() == null)
            {


            }

            init();

            GetComponent(string.Empty);
        }

        private  void init()
        {
           // AddComponent runs on every Awake, so these components exist before any GetRacingSound
           // call made from another Start.
           gameObject.AddComponent<Game.Racing.RacingData>();

           gameObject.AddComponent<RacingSoundTaiwan>();
           gameObject.AddComponent<RacingSoundEnglish>();
        }

        public RacingSoundBase GetRacingSound()
        {
            // An exact, case-sensitive string comparison.
            if (Localization.language == "Chinese" || Localization.language == "Simplified")
            {
                return GetComponent<RacingSoundTaiwan>();
            }
            else
            {
                return GetComponent<RacingSoundEnglish>();
            }
        }
    }
}

using UnityEngine;
using Game.Utility;
using LitJson;
using Common.ResourceManagement;

namespace Game.Gamble
{
    public class PHRGamble : GambleBase
    {      

        public PHRGamble() {
        }
    }
}

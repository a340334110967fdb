/*
 * Declares a GambleBase subclass whose only member is an empty parameterless constructor, so it
 * adds no behavior of its own.
 */
using UnityEngine;
using LitJson;

namespace Game.Gamble
{
    public class PHRGamble : GambleBase
    {      

        public PHRGamble() {
        }
    }
}

/*
 * Base MonoBehaviour for game units, holding a features object and a description string; its Start
 * and Update are empty.
 */
using UnityEngine;

namespace BRIRETO {
    public class Unit : MonoBehaviour
    {
        public UnitFeatures features;
        public string description;
        
        void Start () {
        }
    
    	void Update () {
    	}
    }
}

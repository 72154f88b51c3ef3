/*
 * Holds two inspector references and a serialized count limited to 0 to 10. It exposes four public
 * button handlers, each of which only prints a vehicle label to the console. Start and Update do
 * nothing.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class PlayerModelAdjustment : MonoBehaviour
    {
        //assigned in inspector
        public PlayerModelAdjustment Data;
        public Transform bikeTransform;

        [SerializeField, Range(0f,10f)]
        private float count;

        // Use this for initialization
        void Start()
        {

        }


        // Update is called once per frame
        void Update()
        {
            


        }

        public void selectButtonResponse()
        {
            print("Bike");
        }

        public void SelectATVButtonResponse()
        {
            print("ATV Bike");
        }

        public void SelectATVTriButtonResponse()
        {
            print("ATV Tri-Bike");
        }

        public void SelectHoverBikeButtonResponse()
        {
            print("HoverBike");
        }
    }
}

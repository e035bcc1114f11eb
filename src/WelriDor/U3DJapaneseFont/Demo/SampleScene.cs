/*
 * Spins this object about its Y axis at RotateY degrees per second, independent of frame rate.
 */
using UnityEngine;

namespace WelriDor.U3DJapaneseFont.Demo
{
    public class SampleScene : MonoBehaviour
    {
        public float RotateY = 10.0f;

        private void Update()
        {
            transform.Rotate(0f, RotateY * Time.deltaTime, 0f);
        }
    }
}

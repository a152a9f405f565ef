using UnityEngine;

namespace SOLDERA.Sound
{
    /// <summary>
    /// DEV mode class for testing sounds.
    /// </summary>
    public class DEV_SoundTestCallbacks : MonoBehaviour
    {
        /// <summary>
        /// Empty handlers, meant to be wired to test buttons in development.
        /// </summary>
        public void PlaySound1() {
        }

        public void PlaySound2() {
        }

        public void PlaySound3() {
        }
    }
}

// Stand-in for the Xft weapon-trail package's XftWeapon.XWeaponTrail: records whether the trail is on and the
// fade time of the last smooth stop; draws nothing.
using UnityEngine;

namespace XftWeapon
{
    public class XWeaponTrail : MonoBehaviour
    {
        public bool active;
        public float lastFadeTime;

        public void Activate() { active = true; }

        public void Deactivate() { active = false; }

        // The real trail fades out over fadeTime; here it is simply off, and the fade time is kept.
        public void StopSmoothly(float fadeTime)
        {
            lastFadeTime = fadeTime;
            active = false;
        }
    }
}

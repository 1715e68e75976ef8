using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
    /// <summary>
    /// Registers this component as a bundle manager with the resource manager while it is enabled
    /// </summary>
    public class RegisterBundlesManager : MonoBehaviour, IResourceManager_Bundles
    {
        public void OnEnable()
        {
            // The Contains check keeps a single entry per component across repeated enables.
            if (!ResourceManager.pInstance.mBundleManagers.Contains(this))
                ResourceManager.pInstance.mBundleManagers.Add(this);
        }

        public void OnDisable()
        {
            ResourceManager.pInstance.mBundleManagers.Remove(this);
        }

        /// <summary>
        /// Virtual, and this base version always returns null.
        /// </summary>
        public virtual Object LoadFromBundle(string path, System.Type assetType)
        {
            return null;
        }
    }
}
